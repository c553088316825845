/*
 * Stand-in for the X-Net server program X_Net_Windows: the process that XNet (010) looks for by the name
 * X_Net_Windows, starts from config.ini's serverPath when it does not run, and connects to on 127.0.0.1:2323
 * 100 ms later. Mono needs longer than that to start a program, and names a Mono process after the runtime,
 * so this program, named X_Net_Windows, listens on 127.0.0.1:2323 at once and then runs the server itself
 * (stubs/XNetServer, X_Net_Windows.exe beside this program) in the Mono runtime of its own process, handing it
 * the listening socket. Started by a program (XNet starts it hidden) rather than from a terminal, it lets go of
 * that program's input and output, so that the program's readers do not wait on the server.
 */
#include <arpa/inet.h>
#include <fcntl.h>
#include <libgen.h>
#include <limits.h>
#include <netinet/in.h>
#include <stdio.h>
#include <sys/socket.h>
#include <unistd.h>

int mono_main(int argc, char **argv);

int main(int argc, char **argv)
{
    char self[PATH_MAX], server[PATH_MAX + 32], socket_text[16];
    ssize_t length = readlink("/proc/self/exe", self, sizeof self - 1);
    if (length < 0) {
        perror("X_Net_Windows");
        return 1;
    }
    self[length] = 0;
    snprintf(server, sizeof server, "%s/X_Net_Windows.exe", dirname(self));

    int listener = socket(AF_INET, SOCK_STREAM, 0), on = 1;
    struct sockaddr_in address = { 0 };
    address.sin_family = AF_INET;
    address.sin_port = htons(2323);
    address.sin_addr.s_addr = htonl(INADDR_LOOPBACK);
    setsockopt(listener, SOL_SOCKET, SO_REUSEADDR, &on, sizeof on);
    if (bind(listener, (struct sockaddr *)&address, sizeof address) != 0 || listen(listener, 16) != 0) {
        perror("X_Net_Windows: 127.0.0.1:2323");
        return 1;
    }
    if (!isatty(STDOUT_FILENO)) {
        int none = open("/dev/null", O_RDWR);
        dup2(none, STDIN_FILENO);
        dup2(none, STDOUT_FILENO);
        dup2(none, STDERR_FILENO);
    }
    snprintf(socket_text, sizeof socket_text, "%d", listener);
    char *args[] = { argv[0], server, socket_text, NULL };
    return mono_main(3, args);
}
