/*
 * Stand-in for the Windows kernel32 ini-file functions that the tool set calls through
 * DllImport("kernel32"): GetPrivateProfileString and WritePrivateProfileString.
 * Built as libkernel32.so beside the binaries, where Mono finds it.
 *
 * Ini files are handled as Windows does: section and key names match without regard to case,
 * blanks around names and values are dropped, a value in matching quotes loses them, a NULL
 * section (or key) lists the section (or key) names, a NULL key (or value) on writing deletes
 * the section (or key), and a file name matches without regard to case.
 *
 * Mono reports /usr/share for CommonApplicationData (C:\ProgramData on Windows), which the code
 * joins with "\PELTARO\XNET\config.ini"; such a path is read in the folder named by the
 * environment variable WINDOWS_COMMON_FOLDER instead, as SHGetSpecialFolderPath reports it.
 */
#include <ctype.h>
#include <dirent.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

#define MONO_COMMON_APPDATA "/usr/share\\"

/* Path of the file as it lies on this machine (malloc'ed). */
static char *map_path(const char *path)
{
    const char *folder = getenv("WINDOWS_COMMON_FOLDER");
    char *mapped;
    if (folder && *folder && strncmp(path, MONO_COMMON_APPDATA, strlen(MONO_COMMON_APPDATA)) == 0) {
        const char *rest = path + strlen(MONO_COMMON_APPDATA) - 1;
        mapped = malloc(strlen(folder) + strlen(rest) + 2);
        sprintf(mapped, "%s%s%s", folder, folder[strlen(folder) - 1] == '/' ? "" : "/", rest);
    } else {
        mapped = strdup(path);
    }
    FILE *f = fopen(mapped, "r");
    if (f) {
        fclose(f);
        return mapped;
    }
    /* Windows file names match without regard to case */
    char *slash = strrchr(mapped, '/');
    const char *name = slash ? slash + 1 : mapped;
    char *dir = slash ? strndup(mapped, slash - mapped + 1) : strdup(".");
    DIR *d = opendir(dir);
    struct dirent *e;
    while (d && (e = readdir(d)) != NULL) {
        if (strcasecmp(e->d_name, name) == 0) {
            char *found = malloc(strlen(dir) + strlen(e->d_name) + 1);
            sprintf(found, "%s%s", slash ? dir : "", e->d_name);
            free(mapped);
            mapped = found;
            break;
        }
    }
    if (d) closedir(d);
    free(dir);
    return mapped;
}

/* Whole file as lines (CR LF or LF); returns the line count, 0 if the file is missing. */
static int read_lines(const char *path, char ***lines)
{
    FILE *f = fopen(path, "rb");
    *lines = NULL;
    if (!f) return 0;
    fseek(f, 0, SEEK_END);
    long size = ftell(f);
    fseek(f, 0, SEEK_SET);
    char *text = malloc(size + 1);
    size = (long)fread(text, 1, size, f);
    text[size] = 0;
    fclose(f);
    int count = 0;
    char *line = text;
    while (*line) {
        char *end = strchr(line, '\n');
        if (end) *end = 0;
        size_t len = strlen(line);
        if (len && line[len - 1] == '\r') line[len - 1] = 0;
        *lines = realloc(*lines, sizeof(char *) * (count + 1));
        (*lines)[count++] = strdup(line);
        if (!end) break;
        line = end + 1;
    }
    free(text);
    return count;
}

static void free_lines(char **lines, int count)
{
    for (int i = 0; i < count; i++) free(lines[i]);
    free(lines);
}

/* Trimmed copy of s[0..len). */
static char *trimmed(const char *s, size_t len)
{
    while (len && isspace((unsigned char)*s)) { s++; len--; }
    while (len && isspace((unsigned char)s[len - 1])) len--;
    return strndup(s, len);
}

/* Section name of a "[name]" line (malloc'ed), else NULL. */
static char *section_of(const char *line)
{
    char *t = trimmed(line, strlen(line));
    char *close = strchr(t, ']');
    char *name = NULL;
    if (t[0] == '[' && close) name = trimmed(t + 1, close - t - 1);
    free(t);
    return name;
}

/* Key name of a "key=value" line (malloc'ed), else NULL. */
static char *key_of(const char *line)
{
    const char *eq = strchr(line, '=');
    if (!eq || line[0] == ';') return NULL;
    return trimmed(line, eq - line);
}

/* Index of the line "[section]", or -1. */
static int find_section(char **lines, int count, const char *section)
{
    for (int i = 0; i < count; i++) {
        char *name = section_of(lines[i]);
        int same = name && strcasecmp(name, section) == 0;
        free(name);
        if (same) return i;
    }
    return -1;
}

/* Index of the line after the section's last line. */
static int section_end(char **lines, int count, int start)
{
    int i = start + 1;
    while (i < count) {
        char *name = section_of(lines[i]);
        free(name);
        if (name) break;
        i++;
    }
    return i;
}

/* Index of the key's line in the section, or -1. */
static int find_key(char **lines, int count, int start, const char *key)
{
    int end = section_end(lines, count, start);
    for (int i = start + 1; i < end; i++) {
        char *name = key_of(lines[i]);
        int same = name && strcasecmp(name, key) == 0;
        free(name);
        if (same) return i;
    }
    return -1;
}

/* Copies a list of names, each ended by NUL, the list by another NUL. */
static int copy_list(char **names, int n, char *ret, int size)
{
    int used = 0;
    if (size < 2) { if (size == 1) ret[0] = 0; return 0; }
    for (int i = 0; i < n; i++) {
        int len = (int)strlen(names[i]);
        if (used + len + 1 > size - 1) {
            int room = size - 2 - used;
            if (room > 0) { memcpy(ret + used, names[i], room); used += room; }
            ret[used] = 0;
            ret[used + 1] = 0;
            return size - 2;
        }
        memcpy(ret + used, names[i], len + 1);
        used += len + 1;
    }
    ret[used] = 0;
    return used;
}

int GetPrivateProfileString(const char *section, const char *key, const char *def,
                            char *ret, int size, const char *file)
{
    char *path = map_path(file);
    char **lines;
    int count = read_lines(path, &lines);
    free(path);
    char **names = NULL;
    int n = 0, result;
    if (section == NULL || key == NULL) {
        int start = section ? find_section(lines, count, section) : -1;
        int end = section ? (start < 0 ? -1 : section_end(lines, count, start)) : count;
        for (int i = start + 1; i < end; i++) {
            char *name = section ? key_of(lines[i]) : section_of(lines[i]);
            if (name) { names = realloc(names, sizeof(char *) * (n + 1)); names[n++] = name; }
        }
        result = copy_list(names, n, ret, size);
        free_lines(names, n);
        free_lines(lines, count);
        return result;
    }
    char *value = NULL;
    int start = find_section(lines, count, section);
    int at = start < 0 ? -1 : find_key(lines, count, start, key);
    if (at >= 0) {
        const char *v = strchr(lines[at], '=') + 1;
        value = trimmed(v, strlen(v));
        size_t len = strlen(value);
        if (len >= 2 && (value[0] == '"' || value[0] == '\'') && value[len - 1] == value[0]) {
            memmove(value, value + 1, len - 2);
            value[len - 2] = 0;
        }
    } else {
        const char *d = def ? def : "";
        size_t len = strlen(d);
        while (len && isspace((unsigned char)d[len - 1])) len--;
        value = strndup(d, len);
    }
    free_lines(lines, count);
    if (size <= 0) { free(value); return 0; }
    result = (int)strlen(value);
    if (result > size - 1) result = size - 1;
    memcpy(ret, value, result);
    ret[result] = 0;
    free(value);
    return result;
}

int WritePrivateProfileString(const char *section, const char *key, const char *value, const char *file)
{
    if (section == NULL) return 0;
    char *path = map_path(file);
    char **lines;
    int count = read_lines(path, &lines);
    int start = find_section(lines, count, section);
    int from = -1, to = -1;          /* lines [from, to) are replaced by the new line (if any) */
    char *line = NULL;
    if (key == NULL) {
        if (start >= 0) { from = start; to = section_end(lines, count, start); }
    } else if (start < 0) {
        if (value != NULL) {
            line = malloc(strlen(section) + strlen(key) + strlen(value) + 8);
            sprintf(line, "[%s]\r\n%s=%s", section, key, value);
            from = to = count;
        }
    } else {
        int at = find_key(lines, count, start, key);
        if (value != NULL) {
            line = malloc(strlen(key) + strlen(value) + 2);
            sprintf(line, "%s=%s", key, value);
        }
        if (at >= 0) { from = at; to = at + 1; }
        else if (value != NULL) {
            from = section_end(lines, count, start);
            while (from > start + 1 && lines[from - 1][strspn(lines[from - 1], " \t")] == 0) from--;
            to = from;
        }
    }
    int ok = 1;
    if (from >= 0) {
        FILE *f = fopen(path, "wb");
        if (!f) ok = 0;
        else {
            for (int i = 0; i < count; i++) {
                if (i == from && line) fprintf(f, "%s\r\n", line);
                if (i < from || i >= to) fprintf(f, "%s\r\n", lines[i]);
            }
            if (from == count && line) fprintf(f, "%s\r\n", line);
            fclose(f);
        }
    }
    free(line);
    free(path);
    free_lines(lines, count);
    return ok;
}
