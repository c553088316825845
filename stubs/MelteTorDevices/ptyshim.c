/* Stand-in for the modem-control lines of a real serial port (LD_PRELOAD library).
 * Mono's SerialPort.Open sets DTR/RTS with ioctl(TIOCMGET/TIOCMSET), which a pseudo-terminal refuses
 * (ENOTTY), so the port cannot be opened. For such a device this library answers those two requests
 * as a port with no lines set; every other request goes to the C library as is. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, ...);
    va_list ap;
    va_start(ap, request);
    void *arg = va_arg(ap, void *);
    va_end(ap);
    if (!real_ioctl)
        real_ioctl = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");
    int result = real_ioctl(fd, request, arg);
    if (result == -1 && errno == ENOTTY && (request == TIOCMGET || request == TIOCMSET)) {
        if (request == TIOCMGET)
            *(int *)arg = 0;
        result = 0;
    }
    return result;
}
