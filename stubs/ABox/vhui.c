/*
 * Stand-in for the VirtualHere USB client vhui64.exe / vhui32.exe (modules\ABox\element\VirtualUSB), which ABox's
 * VirtualUsb / VirtualUsb32 run through cmd.exe and whose answers they read from the file named by -r:
 *   -i -r FILE                 install the client service
 *   -t "COMMAND" -r FILE       LIST, AUTOFIND, AUTO USE CLEAR ALL, USE,<address>, STOP USING,<address>,
 *                              LICENSE SERVER,<licence>, LIST LICENSES
 * The client's own settings (service installed, auto-find) are kept in vhui.state beside it. The USB server is the
 * box's (the box stand-in, stubs/XNetServer/ABoxDevice.cs, on 127.0.0.1:7575): it lists its USB devices, lends them
 * and takes (or refuses) licences.
 */
#include <arpa/inet.h>
#include <libgen.h>
#include <limits.h>
#include <netinet/in.h>
#include <stdio.h>
#include <string.h>
#include <sys/socket.h>
#include <unistd.h>

#define SERVER_PORT 7575

static char state_path[PATH_MAX + 16];
static int service, autofind;

static void load_state(void)
{
    char self[PATH_MAX];
    ssize_t n = readlink("/proc/self/exe", self, sizeof self - 1);
    self[n < 0 ? 0 : n] = 0;
    snprintf(state_path, sizeof state_path, "%s/vhui.state", dirname(self));
    FILE *state = fopen(state_path, "r");
    if (!state) return;
    if (fscanf(state, "service=%d autofind=%d", &service, &autofind) != 2) service = autofind = 0;
    fclose(state);
}

static void save_state(void)
{
    FILE *state = fopen(state_path, "w");
    if (!state) return;
    fprintf(state, "service=%d autofind=%d\n", service, autofind);
    fclose(state);
}

/* Sends one request line to the box's USB server; its answer goes to ANSWER. Returns -1 if no server answers. */
static int ask_server(const char *request, char *answer, size_t size)
{
    struct sockaddr_in address = { .sin_family = AF_INET, .sin_port = htons(SERVER_PORT) };
    inet_pton(AF_INET, "127.0.0.1", &address.sin_addr);
    int server = socket(AF_INET, SOCK_STREAM, 0);
    if (connect(server, (struct sockaddr *)&address, sizeof address) < 0) {
        close(server);
        return -1;
    }
    dprintf(server, "%s\n", request);
    size_t length = 0;
    ssize_t n;
    while (length < size - 1 && (n = read(server, answer + length, size - 1 - length)) > 0) length += n;
    answer[length] = 0;
    close(server);
    return 0;
}

int main(int argc, char **argv)
{
    const char *command = NULL, *result = NULL;
    int install = 0;
    for (int i = 1; i < argc; i++) {
        if (strcmp(argv[i], "-i") == 0) install = 1;
        else if (strcmp(argv[i], "-t") == 0 && i + 1 < argc) command = argv[++i];
        else if (strcmp(argv[i], "-r") == 0 && i + 1 < argc) result = argv[++i];
    }
    if ((!install && !command) || !result) {
        fprintf(stderr, "usage: vhui64 -i -r FILE | -t COMMAND -r FILE\n");
        return 1;
    }
    load_state();
    FILE *out = fopen(result, "w");
    if (!out) {
        perror(result);
        return 1;
    }
    char answer[8192];
    if (install) {
        fprintf(out, service ? "VirtualHere Client is already running as a service\r\n"
                             : "VirtualHere Client service installed and started successfully\r\n");
        service = 1;
    } else if (strcmp(command, "LIST") == 0) {
        fprintf(out, "VirtualHere Client IPC, below are the available devices:\n(Value in brackets = address, * = Auto-Use)\n\n");
        if (ask_server("LIST", answer, sizeof answer) == 0) {
            fprintf(out, "ABox Hub (127.0.0.1:%d)\n", SERVER_PORT);
            for (char *line = strtok(answer, "\n"); line; line = strtok(NULL, "\n")) {
                char address[64], name[128], user[32] = "";
                if (sscanf(line, "%63[^\t]\t%127[^\t]\t%31s", address, name, user) < 2) continue;
                fprintf(out, "   --> %s (%s)%s\n", name, address, strcmp(user, "you") == 0 ? " (In-use by you)" : "");
            }
        }
        fprintf(out, "\nAuto-Find currently %s\nAuto-Use All currently off\nReverse Lookup currently off\n%s\n",
                autofind ? "on" : "off", service ? "VirtualHere Client is running as a service" : "VirtualHere Client not running as a service");
    } else if (strcmp(command, "AUTOFIND") == 0) {
        autofind = !autofind;
        fprintf(out, "OK\r\n");
    } else if (strcmp(command, "AUTO USE CLEAR ALL") == 0) {
        fprintf(out, "OK\r\n");
    } else if (strncmp(command, "USE,", 4) == 0 || strncmp(command, "STOP USING,", 11) == 0
               || strncmp(command, "LICENSE SERVER,", 15) == 0 || strcmp(command, "LIST LICENSES") == 0) {
        if (ask_server(command, answer, sizeof answer) < 0) fprintf(out, "FAILED\r\n");
        else fprintf(out, "%s", answer);
    } else {
        fprintf(out, "ERROR: unknown command\r\n");
    }
    fclose(out);
    save_state();
    return 0;
}
