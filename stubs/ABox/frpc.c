/*
 * Stand-in for frp's client frpc (frpc_64.exe / frpc_32.exe in modules\ABox\element), which ABox (007_ABox/src/Frp.cs)
 * starts as "frpc_64.exe -c INI" to reach the services of a box through the frp server. For each visitor section of
 * the ini (role = visitor) it listens on bind_addr:bind_port; each connection there goes to the frp server at
 * server_addr, announced by one line "server_name sk", and is relayed both ways. The frp server and the box behind
 * it are the box stand-in (stubs/XNetServer/ABoxDevice.cs), which listens on port 7000 (frp's own default port: the
 * ini's server_port 540 is a port under 1024, which needs root). As frpc does, it first logs in to the frp server
 * ("login", answered "OK") and keeps that connection while it runs: the box stand-in serves its ports on its own IP,
 * which is 127.0.0.1 here as the visitors' bind_addr is, only while no frpc is logged in, so it lets go of them
 * before it answers. Runs until it is killed (Frp.FrpClose).
 * The ini's path holds '\' (…\PELTARO\XNET\modules\ABox\rsc\rscc.ini: one file name on Linux), and Mono splits a
 * program's arguments as a POSIX shell does, dropping each '\': the file read is the one of that folder whose name
 * without its '\' is the name given.
 */
#include <arpa/inet.h>
#include <dirent.h>
#include <libgen.h>
#include <netinet/in.h>
#include <poll.h>
#include <pthread.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/socket.h>
#include <unistd.h>

#define SERVER_PORT 7000
#define MAX_VISITORS 8

struct visitor {
    char server_name[128], sk[128], bind_addr[64];
    int bind_port, visitor, listener;
};

static char server_addr[64] = "127.0.0.1";
static struct visitor visitors[MAX_VISITORS];
static int count;

static char *trim(char *text)
{
    while (*text == ' ' || *text == '\t') text++;
    char *end = text + strlen(text);
    while (end > text && strchr(" \t\r\n", end[-1])) *--end = 0;
    return text;
}

/* Opens the file of the path's folder whose name without its '\' is the path's file name */
static FILE *open_without_backslashes(const char *path)
{
    char folder[4096], name[4096], stripped[4096], found[8192];
    snprintf(folder, sizeof folder, "%s", path);
    snprintf(name, sizeof name, "%s", path);
    DIR *dir = opendir(dirname(folder));
    const char *wanted = basename(name);
    struct dirent *entry;
    FILE *file = NULL;
    while (dir && !file && (entry = readdir(dir))) {
        int n = 0;
        for (const char *c = entry->d_name; *c && n < (int)sizeof stripped - 1; c++)
            if (*c != '\\') stripped[n++] = *c;
        stripped[n] = 0;
        if (strcmp(stripped, wanted) != 0) continue;
        snprintf(found, sizeof found, "%s/%s", folder, entry->d_name);
        file = fopen(found, "r");
    }
    if (dir) closedir(dir);
    return file;
}

static int read_ini(const char *path)
{
    FILE *ini = fopen(path, "r");
    if (!ini) ini = open_without_backslashes(path);
    if (!ini) return -1;
    char line[512];
    struct visitor *section = NULL;
    while (fgets(line, sizeof line, ini)) {
        char *text = trim(line);
        if (*text == '[') {
            section = strcmp(text, "[common]") == 0 || count == MAX_VISITORS ? NULL : &visitors[count++];
            continue;
        }
        char *equals = strchr(text, '=');
        if (!equals) continue;
        *equals = 0;
        char *key = trim(text), *value = trim(equals + 1);
        if (!section) {
            if (strcmp(key, "server_addr") == 0) snprintf(server_addr, sizeof server_addr, "%s", value);
        } else if (strcmp(key, "server_name") == 0) snprintf(section->server_name, sizeof section->server_name, "%s", value);
        else if (strcmp(key, "sk") == 0) snprintf(section->sk, sizeof section->sk, "%s", value);
        else if (strcmp(key, "bind_addr") == 0) snprintf(section->bind_addr, sizeof section->bind_addr, "%s", value);
        else if (strcmp(key, "bind_port") == 0) section->bind_port = atoi(value);
        else if (strcmp(key, "role") == 0) section->visitor = strcmp(value, "visitor") == 0;
    }
    fclose(ini);
    return 0;
}

/* Relays between the two sockets until one side closes */
static void relay(int a, int b)
{
    struct pollfd fds[2] = { { a, POLLIN, 0 }, { b, POLLIN, 0 } };
    char buffer[4096];
    for (;;) {
        if (poll(fds, 2, -1) < 0) return;
        for (int i = 0; i < 2; i++) {
            if (!(fds[i].revents & (POLLIN | POLLHUP | POLLERR))) continue;
            ssize_t n = read(fds[i].fd, buffer, sizeof buffer);
            if (n <= 0 || write(fds[1 - i].fd, buffer, n) != n) return;
        }
    }
}

struct connection {
    struct visitor *visitor;
    int client;
};

static void visit(struct visitor *v, int client);

/* One thread a connection: the stand-in stays one process, as frpc is (Frp.FrpClose kills every frpc_64 it lists) */
static void *connection(void *argument)
{
    struct connection *c = argument;
    visit(c->visitor, c->client);
    close(c->client);
    free(c);
    return NULL;
}

/* A connection to the frp server, or -1 */
static int connect_server(void)
{
    struct sockaddr_in address = { .sin_family = AF_INET, .sin_port = htons(SERVER_PORT) };
    int server = socket(AF_INET, SOCK_STREAM, 0);
    if (inet_pton(AF_INET, server_addr, &address.sin_addr) != 1 || connect(server, (struct sockaddr *)&address, sizeof address) < 0) {
        fprintf(stderr, "frpc: cannot reach the frp server %s:%d\n", server_addr, SERVER_PORT);
        close(server);
        return -1;
    }
    return server;
}

static void visit(struct visitor *v, int client)
{
    int server = connect_server();
    if (server < 0) return;
    char head[300];
    int length = snprintf(head, sizeof head, "%s %s\n", v->server_name, v->sk);
    if (write(server, head, length) == length) relay(client, server);
    close(server);
}

int main(int argc, char **argv)
{
    if (argc != 3 || strcmp(argv[1], "-c") != 0 || read_ini(argv[2]) < 0) {
        fprintf(stderr, "usage: frpc -c INI\n");
        return 1;
    }
    char answer[3];
    int login = connect_server();   /* kept open until the process ends */
    if (login >= 0 && (write(login, "login\n", 6) != 6 || read(login, answer, sizeof answer) != sizeof answer))
        fprintf(stderr, "frpc: the frp server did not answer the login\n");
    struct pollfd fds[MAX_VISITORS];
    int listening = 0;
    for (int i = 0; i < count; i++) {
        struct visitor *v = &visitors[i];
        if (!v->visitor) continue;
        struct sockaddr_in address = { .sin_family = AF_INET, .sin_port = htons(v->bind_port) };
        int on = 1;
        v->listener = socket(AF_INET, SOCK_STREAM, 0);
        setsockopt(v->listener, SOL_SOCKET, SO_REUSEADDR, &on, sizeof on);
        if (inet_pton(AF_INET, v->bind_addr, &address.sin_addr) != 1
            || bind(v->listener, (struct sockaddr *)&address, sizeof address) < 0 || listen(v->listener, 8) < 0) {
            fprintf(stderr, "frpc: cannot listen on %s:%d\n", v->bind_addr, v->bind_port);
            return 1;
        }
        fds[listening].fd = v->listener;
        fds[listening].events = POLLIN;
        listening++;
    }
    for (;;) {
        if (poll(fds, listening, -1) < 0) continue;
        for (int i = 0; i < listening; i++) {
            if (!(fds[i].revents & POLLIN)) continue;
            int client = accept(fds[i].fd, NULL, NULL);
            if (client < 0) continue;
            struct connection *c = malloc(sizeof *c);
            c->client = client;
            for (int j = 0; j < count; j++)
                if (visitors[j].listener == fds[i].fd) c->visitor = &visitors[j];
            pthread_t thread;
            if (pthread_create(&thread, NULL, connection, c) == 0) pthread_detach(thread);
            else {
                close(client);
                free(c);
            }
        }
    }
}
