/*
 * Stand-in for com0com's setupc.exe, which ABox's VirtualSerialPort runs to make pairs of virtual serial ports
 * ("--silent install PortName=XNET0 PortName=IDLE0", "--silent change CNCB0 PortName=COM3", "--silent remove 0") and
 * whose ports it then looks for in the registry (HARDWARE\DEVICEMAP\SerialComm). A pair n is two pseudo-terminals
 * joined by socat, reached as the links named after its ports (CNCAn, CNCBn) in the folder of this program: what is
 * written to one port is read on the other, as on a com0com pair. The pairs are kept in setupc.state beside it, and
 * written as the values \Device\com0com1n / \Device\com0com2n of that registry key, in Mono's registry
 * (MONO_REGISTRY_PATH, else /etc/mono/registry).
 */
#include <libgen.h>
#include <limits.h>
#include <signal.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>
#include <unistd.h>

#define PAIRS 8

struct pair {
    int used;
    pid_t socat;
    char a[64], b[64];
};

static struct pair pairs[PAIRS];
static char folder[PATH_MAX], state_path[PATH_MAX + 16];

static void load(void)
{
    FILE *state = fopen(state_path, "r");
    int n, pid;
    char a[64], b[64];
    while (state && fscanf(state, "%d %d %63s %63s", &n, &pid, a, b) == 4) {
        if (n < 0 || n >= PAIRS) continue;
        pairs[n].used = 1;
        pairs[n].socat = pid;
        snprintf(pairs[n].a, sizeof pairs[n].a, "%s", a);
        snprintf(pairs[n].b, sizeof pairs[n].b, "%s", b);
    }
    if (state) fclose(state);
}

/* Writes the state and the registry key's values */
static void save(void)
{
    FILE *state = fopen(state_path, "w");
    for (int n = 0; state && n < PAIRS; n++)
        if (pairs[n].used) fprintf(state, "%d %d %s %s\n", n, (int)pairs[n].socat, pairs[n].a, pairs[n].b);
    if (state) fclose(state);

    const char *registry = getenv("MONO_REGISTRY_PATH");
    char key[PATH_MAX], command[PATH_MAX + 16], values[PATH_MAX + 16];
    snprintf(key, sizeof key, "%s/LocalMachine/hardware/devicemap/serialcomm", registry ? registry : "/etc/mono/registry");
    snprintf(command, sizeof command, "mkdir -p '%s'", key);
    if (system(command) != 0) return;
    snprintf(values, sizeof values, "%s/values.xml", key);
    FILE *xml = fopen(values, "w");
    if (!xml) return;
    fprintf(xml, "<values>\n");
    for (int n = 0; n < PAIRS; n++) {
        if (!pairs[n].used) continue;
        fprintf(xml, "<value name=\"\\Device\\com0com1%d\"\ntype=\"string\">%s</value>\n", n, pairs[n].a);
        fprintf(xml, "<value name=\"\\Device\\com0com2%d\"\ntype=\"string\">%s</value>\n", n, pairs[n].b);
    }
    fprintf(xml, "</values>\n");
    fclose(xml);
}

static void link_path(char *path, size_t size, const char *port)
{
    snprintf(path, size, "%s/%s", folder, port);
}

static int install(const char *a, const char *b)
{
    int n = 0;
    while (n < PAIRS && pairs[n].used) n++;
    if (n == PAIRS) return 1;
    char link_a[PATH_MAX + 80], link_b[PATH_MAX + 80], end_a[PATH_MAX + 120], end_b[PATH_MAX + 120];
    link_path(link_a, sizeof link_a, a);
    link_path(link_b, sizeof link_b, b);
    snprintf(end_a, sizeof end_a, "pty,raw,echo=0,link=%s", link_a);
    snprintf(end_b, sizeof end_b, "pty,raw,echo=0,link=%s", link_b);
    pid_t pid = fork();
    if (pid == 0) {
        setsid();
        freopen("/dev/null", "r", stdin);
        freopen("/dev/null", "w", stdout);
        execlp("socat", "socat", end_a, end_b, (char *)NULL);
        _exit(127);
    }
    for (int i = 0; i < 50 && (access(link_a, F_OK) != 0 || access(link_b, F_OK) != 0); i++) usleep(100000);
    pairs[n].used = 1;
    pairs[n].socat = pid;
    snprintf(pairs[n].a, sizeof pairs[n].a, "%s", a);
    snprintf(pairs[n].b, sizeof pairs[n].b, "%s", b);
    return 0;
}

static int change(int n, int side_b, const char *name)
{
    if (n < 0 || n >= PAIRS || !pairs[n].used) return 1;
    char *port = side_b ? pairs[n].b : pairs[n].a;
    char from[PATH_MAX + 80], to[PATH_MAX + 80];
    link_path(from, sizeof from, port);
    link_path(to, sizeof to, name);
    if (rename(from, to) != 0) return 1;
    snprintf(port, 64, "%s", name);
    return 0;
}

static int remove_pair(int n)
{
    if (n < 0 || n >= PAIRS || !pairs[n].used) return 0;
    char path[PATH_MAX + 80];
    kill(pairs[n].socat, SIGTERM);
    link_path(path, sizeof path, pairs[n].a);
    unlink(path);
    link_path(path, sizeof path, pairs[n].b);
    unlink(path);
    pairs[n].used = 0;
    return 0;
}

int main(int argc, char **argv)
{
    char self[PATH_MAX];
    ssize_t length = readlink("/proc/self/exe", self, sizeof self - 1);
    self[length < 0 ? 0 : length] = 0;
    snprintf(folder, sizeof folder, "%s", dirname(self));
    snprintf(state_path, sizeof state_path, "%s/setupc.state", folder);
    load();

    int at = 1, result = 1;
    if (at < argc && strcmp(argv[at], "--silent") == 0) at++;
    if (at + 2 < argc && strcmp(argv[at], "install") == 0 && strncmp(argv[at + 1], "PortName=", 9) == 0
        && strncmp(argv[at + 2], "PortName=", 9) == 0)
        result = install(argv[at + 1] + 9, argv[at + 2] + 9);
    else if (at + 2 < argc && strcmp(argv[at], "change") == 0 && strncmp(argv[at + 1], "CNC", 3) == 0
             && strncmp(argv[at + 2], "PortName=", 9) == 0)
        result = change(atoi(argv[at + 1] + 4), argv[at + 1][3] == 'B', argv[at + 2] + 9);
    else if (at + 1 < argc && strcmp(argv[at], "remove") == 0)
        result = remove_pair(atoi(argv[at + 1]));
    else
        fprintf(stderr, "usage: setupc [--silent] install PortName=A PortName=B | change CNCBn PortName=NAME | remove n\n");
    save();
    return result;
}
