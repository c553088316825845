/*
 * Stand-in for the Windows command interpreter cmd.exe, as ABox's VirtualUsb / VirtualUsb32 start it: "cmd.exe /S /C
 * modules\ABox\element\VirtualUSB\vhui64.exe -t "LIST" -r "FILE"", found in the working folder. It runs the program
 * with the other arguments and returns its exit code. Mono splits the arguments as a POSIX shell does and drops each
 * '\' outside quotes, so the program arrives as "modulesABoxelementVirtualUSBvhui64.exe": it is found by walking the
 * working folder, one folder whose name starts the rest of that text at a time.
 */
#include <dirent.h>
#include <stdio.h>
#include <string.h>
#include <sys/stat.h>
#include <unistd.h>

/* Finds below FOLDER the path whose names, joined without separators, are REST */
static int find(const char *folder, const char *rest, char *found, size_t size)
{
    DIR *dir = opendir(folder);
    struct dirent *entry;
    int ok = 0;
    while (dir && !ok && (entry = readdir(dir))) {
        size_t n = strlen(entry->d_name);
        if (entry->d_name[0] == '.' || strncmp(rest, entry->d_name, n) != 0) continue;
        char path[4096];
        snprintf(path, sizeof path, "%s/%s", folder, entry->d_name);
        struct stat info;
        if (stat(path, &info) != 0) continue;
        if (rest[n] == 0 && S_ISREG(info.st_mode)) {
            snprintf(found, size, "%s", path);
            ok = 1;
        } else if (rest[n] != 0 && S_ISDIR(info.st_mode)) {
            ok = find(path, rest + n, found, size);
        }
    }
    if (dir) closedir(dir);
    return ok;
}

int main(int argc, char **argv)
{
    int at = 1;
    while (at < argc && (strcmp(argv[at], "/S") == 0 || strcmp(argv[at], "/s") == 0)) at++;
    if (at + 1 >= argc || (strcmp(argv[at], "/C") != 0 && strcmp(argv[at], "/c") != 0)) {
        fprintf(stderr, "usage: cmd.exe [/S] /C PROGRAM ARGUMENTS\n");
        return 1;
    }
    char program[4096];
    if (access(argv[at + 1], X_OK) == 0) snprintf(program, sizeof program, "%s", argv[at + 1]);
    else if (!find(".", argv[at + 1], program, sizeof program)) {
        fprintf(stderr, "'%s' is not recognized as an internal or external command\n", argv[at + 1]);
        return 1;
    }
    argv[at + 1] = program;
    execv(program, argv + at + 1);
    perror(program);
    return 1;
}
