/*
 * serialpty.c - a stand-in fix, loaded with LD_PRELOAD, that lets Mono 6.8 open a
 * pseudo-terminal as a serial port.
 *
 * Mono's SerialPort.Open() asks for the modem signals (ioctl TIOCMGET, then TIOCMBIS or
 * TIOCMBIC for DTR and RTS). Since Linux 5.13 a pseudo-terminal answers these with ENOTTY,
 * which Mono 6.8 reports as "IOException: Inappropriate ioctl for device". This library wraps
 * ioctl and, only when the real call fails with ENOTTY for TIOCMGET, TIOCMSET, TIOCMBIS or
 * TIOCMBIC, answers success instead (with no signals set for TIOCMGET). Every other call, and
 * every other result, is passed through unchanged.
 *
 * Build: gcc -shared -fPIC -o stubs/serialpty/serialpty.so stubs/serialpty/serialpty.c -ldl
 * Use:   LD_PRELOAD=/path/to/serialpty.so mono ...
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <asm/ioctls.h>

typedef int (*ioctl_fn)(int, unsigned long, ...);

int ioctl(int a_iFd, unsigned long a_ulRequest, ...)
{
    static ioctl_fn s_pRealIoctl = 0;
    va_list args;
    void *pArg;
    int iResult;
    int iSavedErrno = errno;

    va_start(args, a_ulRequest);
    pArg = va_arg(args, void *);
    va_end(args);

    if (s_pRealIoctl == 0)
    {
        s_pRealIoctl = (ioctl_fn) dlsym(RTLD_NEXT, "ioctl");
        if (s_pRealIoctl == 0)
        {
            errno = ENOSYS;
            return -1;
        }
    }

    iResult = s_pRealIoctl(a_iFd, a_ulRequest, pArg);
    if (iResult == -1 && errno == ENOTTY)
    {
        switch (a_ulRequest)
        {
        case TIOCMGET:
            if (pArg != 0)
            {
                *(int *) pArg = 0;
            }
            errno = iSavedErrno;
            return 0;
        case TIOCMSET:
        case TIOCMBIS:
        case TIOCMBIC:
            errno = iSavedErrno;
            return 0;
        }
    }
    return iResult;
}
