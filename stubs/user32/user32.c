/* Stand-in for GetActiveWindow of Windows' user32.dll, which Mono does not have: returns the X
 * window that has the input focus, which is what Mono's WinForms uses as a window handle, or 0.
 * Mapped by a <dllmap> in the app's app.config; built with gcc against libX11. */
#include <X11/Xlib.h>

int GetActiveWindow(void)
{
    Display *display = XOpenDisplay(NULL);
    Window window = None;
    int revertTo;

    if (display == NULL)
        return 0;
    XGetInputFocus(display, &window, &revertTo);
    XCloseDisplay(display);
    return window == None || window == PointerRoot ? 0 : (int)window;
}
