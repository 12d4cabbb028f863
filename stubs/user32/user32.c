/*
 * Stand-in for Windows' user32.dll, which does not exist under Mono.
 * It holds only the functions that vconf imports, so that its code runs:
 * there is no system menu and no other process's window to find here.
 * The build puts it beside vconf.exe as libuser32.so and libUSER32.so,
 * the names Mono looks up for "user32.dll" and "USER32".
 */
#include <stddef.h>
#include <stdint.h>

/* The window's system menu: the window handle stands for it. */
void *GetSystemMenu(void *hWnd, int bRevert)
{
    return bRevert ? NULL : hWnd;
}

/* Appending an item to the system menu succeeds; no menu is drawn. */
int AppendMenuW(void *hMenu, int uFlags, int uIDNewItem, const uint16_t *lpNewItem)
{
    return hMenu != NULL;
}

/* No window of another process is known here. */
void *FindWindow(const char *lpClassName, const char *lpWindowName)
{
    return NULL;
}

int SetForegroundWindow(void *hWnd)
{
    return 0;
}

int FlashWindow(void *hWnd, int bInvert)
{
    return 0;
}
