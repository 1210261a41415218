/*
 * Stand-in help for the serial relay board, loaded with LD_PRELOAD. The board is a
 * pseudo-terminal made by socat, and Mono's SerialPort.Open sets DTR and RTS with the TIOCM
 * ioctls, which a pseudo-terminal refuses with ENOTTY, so the port never opens. Where the real
 * ioctl fails so for TIOCMGET, TIOCMSET, TIOCMBIS or TIOCMBIC, this answers with success
 * (TIOCMGET: no line set); every other call passes on unchanged.
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <stddef.h>
#include <sys/ioctl.h>

int ioctl(int fd, unsigned long request, ...)
{
  static int (*real_ioctl)(int, unsigned long, ...) = NULL;
  va_list args;
  void *arg;
  int result;

  va_start(args, request);
  arg = va_arg(args, void *);
  va_end(args);
  if (real_ioctl == NULL) real_ioctl = dlsym(RTLD_NEXT, "ioctl");
  result = real_ioctl(fd, request, arg);
  if (result == -1 && errno == ENOTTY &&
      (request == TIOCMGET || request == TIOCMSET || request == TIOCMBIS || request == TIOCMBIC))
  {
    if (request == TIOCMGET) *(int *)arg = 0;
    result = 0;
  }
  return result;
}
