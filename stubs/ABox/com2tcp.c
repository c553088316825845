/*
 * Stand-in for com0com's com2tcp.exe, which ABox's VirtualSerialPort starts as "com2tcp.exe --ignore-dsr \\.\XNET0
 * HOST PORT" to join a virtual serial port to the box's serial port service (ttyS0 on 1199, ttyS1 on 1200, through
 * frpc when linked remotely). It opens the port, a link of that name beside this program (see setupc.c; Mono drops
 * the '\' of the unquoted argument, so the name comes as ".XNET0" or "\.XNET0"), connects to HOST:PORT (retrying for
 * 10 s) and relays both ways until it is killed (VirtualSerialPort.com2tcpClose).
 */
#include <arpa/inet.h>
#include <fcntl.h>
#include <libgen.h>
#include <limits.h>
#include <netinet/in.h>
#include <poll.h>
#include <stdlib.h>
#include <stdio.h>
#include <string.h>
#include <sys/socket.h>
#include <termios.h>
#include <unistd.h>

int main(int argc, char **argv)
{
    int at = 1;
    while (at < argc && strncmp(argv[at], "--", 2) == 0) at++;
    if (at + 3 != argc) {
        fprintf(stderr, "usage: com2tcp [--ignore-dsr] \\\\.\\PORT HOST TCPPORT\n");
        return 1;
    }
    const char *name = argv[at];
    while (*name == '\\' || *name == '.') name++;
    char self[PATH_MAX], path[PATH_MAX + 80];
    ssize_t length = readlink("/proc/self/exe", self, sizeof self - 1);
    self[length < 0 ? 0 : length] = 0;
    snprintf(path, sizeof path, "%s/%s", dirname(self), name);
    int port = open(path, O_RDWR | O_NOCTTY);
    if (port < 0) {
        perror(path);
        return 1;
    }
    struct termios raw;
    if (tcgetattr(port, &raw) == 0) {
        cfmakeraw(&raw);
        tcsetattr(port, TCSANOW, &raw);
    }
    struct sockaddr_in address = { .sin_family = AF_INET, .sin_port = htons((unsigned short)atoi(argv[at + 2])) };
    inet_pton(AF_INET, argv[at + 1], &address.sin_addr);
    int tcp = -1;
    for (int i = 0; i < 100 && tcp < 0; i++) {
        tcp = socket(AF_INET, SOCK_STREAM, 0);
        if (connect(tcp, (struct sockaddr *)&address, sizeof address) < 0) {
            close(tcp);
            tcp = -1;
            usleep(100000);
        }
    }
    if (tcp < 0) {
        fprintf(stderr, "com2tcp: cannot connect to %s:%s\n", argv[at + 1], argv[at + 2]);
        return 1;
    }
    struct pollfd fds[2] = { { port, POLLIN, 0 }, { tcp, POLLIN, 0 } };
    char buffer[4096];
    for (;;) {
        if (poll(fds, 2, -1) < 0) continue;
        for (int i = 0; i < 2; i++) {
            if (!(fds[i].revents & (POLLIN | POLLHUP | POLLERR))) continue;
            ssize_t n = read(fds[i].fd, buffer, sizeof buffer);
            if (n <= 0) {
                if (i == 0) { usleep(100000); continue; }   /* no one on the other end of the pair yet */
                return 0;
            }
            if (write(fds[1 - i].fd, buffer, n) != n) return 0;
        }
    }
}
