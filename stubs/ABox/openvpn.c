/*
 * Stand-in for the OpenVPN client (openvpn.exe in modules\ABox\element\OpenVPN), which ABox (007_ABox/src/OpenVPN.cs)
 * starts as "openvpn.exe --config client.ovpn" in that folder and stops by killing the processes named openvpn. Of
 * the config it reads "remote HOST PORT" (the frpc visitor of the box's VPN, 127.0.0.1:1194) and "log FILE". It
 * connects (retrying for 10 s while frpc comes up), reads the VPN that the box offers ("VPN gate mask"), logs it and
 * "Initialization Sequence Completed", and keeps the session until it is killed or the box ends it.
 */
#include <arpa/inet.h>
#include <netinet/in.h>
#include <stdio.h>
#include <string.h>
#include <sys/socket.h>
#include <time.h>
#include <unistd.h>

static FILE *logfile;

static void say(const char *text)
{
    time_t now = time(NULL);
    char stamp[32];
    strftime(stamp, sizeof stamp, "%Y-%m-%d %H:%M:%S", localtime(&now));
    fprintf(logfile, "%s %s\n", stamp, text);
    fflush(logfile);
}

int main(int argc, char **argv)
{
    if (argc != 3 || strcmp(argv[1], "--config") != 0) {
        fprintf(stderr, "usage: openvpn --config FILE\n");
        return 1;
    }
    FILE *config = fopen(argv[2], "r");
    if (!config) {
        perror(argv[2]);
        return 1;
    }
    char line[512], host[64] = "127.0.0.1", logname[256] = "";
    int port = 1194;
    while (fgets(line, sizeof line, config)) {
        sscanf(line, "remote %63s %d", host, &port);
        sscanf(line, "log %255s", logname);
    }
    fclose(config);
    logfile = *logname ? fopen(logname, "a") : stdout;
    if (!logfile) logfile = stdout;

    struct sockaddr_in address = { .sin_family = AF_INET, .sin_port = htons(port) };
    inet_pton(AF_INET, host, &address.sin_addr);
    int session = -1;
    for (int i = 0; i < 100 && session < 0; i++) {
        session = socket(AF_INET, SOCK_STREAM, 0);
        if (connect(session, (struct sockaddr *)&address, sizeof address) < 0) {
            close(session);
            session = -1;
            usleep(100000);
        }
    }
    if (session < 0) {
        say("Cannot connect to the VPN server");
        return 1;
    }
    char offer[128];
    int n = 0;
    while (n < (int)sizeof offer - 1 && read(session, &offer[n], 1) == 1 && offer[n] != '\n') n++;
    offer[n] = 0;
    if (strncmp(offer, "VPN ", 4) != 0) {
        say("Connection reset, the VPN server refused");
        return 1;
    }
    char text[200];
    snprintf(text, sizeof text, "VPN gate and mask %s", offer + 4);
    say(text);
    say("Initialization Sequence Completed");
    while (read(session, offer, sizeof offer) > 0) {
    }
    say("Connection reset by the VPN server");
    return 0;
}
