/* Stand-in for the Windows window manager calls the parts import from user32.dll. Under Mono the
   windows are X11 windows that these handles do not reach, so each call only answers as the
   Windows call does when it has nothing to change. */
#include <stdint.h>

int EnableWindow(void *hwnd, int enable) { (void)hwnd; (void)enable; return 0; }
void *SetActiveWindow(void *hwnd) { return hwnd; }
void *SetFocus(void *hwnd) { return hwnd; }
intptr_t SendMessage(void *hwnd, unsigned int msg, intptr_t wparam, intptr_t lparam)
{ (void)hwnd; (void)msg; (void)wparam; (void)lparam; return 0; }
intptr_t SendMessageW(void *hwnd, unsigned int msg, intptr_t wparam, intptr_t lparam)
{ return SendMessage(hwnd, msg, wparam, lparam); }
intptr_t SendMessageA(void *hwnd, unsigned int msg, intptr_t wparam, intptr_t lparam)
{ return SendMessage(hwnd, msg, wparam, lparam); }
int SetProcessDPIAware(void) { return 1; }
