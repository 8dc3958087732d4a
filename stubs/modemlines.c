/* Stand-in for the modem lines of the stand-in board's pseudo-terminal (stubs/PSoC1Device).
 * Loaded into mono with LD_PRELOAD: Linux answers TIOCMGET and its kin on a pty with ENOTTY, so
 * Mono's SerialPort can't open it with DtrEnable. Where the real ioctl fails so, the lines are kept
 * here. A real serial port never reaches that branch.
 * Build: gcc -shared -fPIC -o modemlines.so modemlines.c -ldl */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>

static int lines;

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real)(int, unsigned long, ...);
    va_list ap;
    void *arg;
    int r;

    va_start(ap, request);
    arg = va_arg(ap, void *);
    va_end(ap);

    if (0 == real)
        real = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");

    r = real(fd, request, arg);
    if (-1 == r && ENOTTY == errno)
    {
        switch (request)
        {
        case TIOCMGET: *(int *)arg = lines;   return 0;
        case TIOCMSET: lines = *(int *)arg;   return 0;
        case TIOCMBIS: lines |= *(int *)arg;  return 0;
        case TIOCMBIC: lines &= ~*(int *)arg; return 0;
        }
    }
    return r;
}
