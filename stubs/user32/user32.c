/*
 * Stand-in for user32.dll under Mono/X11 (Linux).
 *
 * miniAlert and update P/Invoke a few Windows user32 calls. Mono has no user32, so every such call
 * throws EntryPointNotFoundException. Mono loads a libuser32.so found next to the assembly, both for
 * DllImport("user32.dll") and DllImport("user32"); this file is that library, built with
 *     gcc -shared -fPIC -O2 -o bin/libuser32.so stubs/user32/user32.c -lX11 -lXss
 *
 * Callers and the signatures they declare:
 *     Form1.cs   bool ShowWindow(IntPtr hWnd, int nCmdShow)
 *                bool FlashWindow(IntPtr hwnd, bool bInvert)
 *                IntPtr FindWindowEx(IntPtr hParent, IntPtr hChildAfter, IntPtr pClassName, string title)
 *     WinQ.cs    bool GetLastInputInfo(ref LASTINPUTINFO plii)   (struct { uint cbSize; uint dwTime; })
 *     update     int EnumWindows(CallBack x, int y), with bool CallBack(int hwnd, int y)
 *                int GetWindowText(int hwnd, StringBuilder lptrString, int nMaxCount)
 * A C# bool is marshalled as a 4-byte Win32 BOOL, and strings (no CharSet given) as UTF-8 char*.
 *
 * Windows as Mono's WinForms X11 driver makes them: a Form is a top-level "whole" window that carries
 * the title (_NET_WM_NAME, UTF-8), with one child, the client window, whose id is Control.Handle.
 * Under a reparenting window manager the whole window sits inside a frame; it is then found as the
 * frame's descendant that has WM_STATE. "Top-level window" below means that title-carrying window.
 *
 * One X connection, opened from $DISPLAY on first use and kept; a mutex serialises its use (WinQ
 * calls GetLastInputInfo from a thread-pool timer). X errors on this connection (a window that went
 * away meanwhile) are ignored; errors on other connections go to the handler that was there before.
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <pthread.h>
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>
#include <X11/Xatom.h>
#include <X11/Xlib.h>
#include <X11/Xutil.h>
#include <X11/extensions/scrnsaver.h>

typedef int BOOL;
typedef BOOL (*WNDENUMPROC)(int hwnd, int lParam);

typedef struct {
    uint32_t cbSize;
    uint32_t dwTime;
} LASTINPUTINFO;

static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;
static Display *dpy;
static int triedOpen;
static Atom aNetWmName, aUtf8String, aWmState;
static XErrorHandler prevHandler;

static int on_x_error(Display *d, XErrorEvent *e)
{
    if (d == dpy)
        return 0;
    return prevHandler ? prevHandler(d, e) : 0;
}

/* Takes the lock and returns the display, or NULL (lock not held) when there is none. */
static Display *enter(void)
{
    XErrorHandler old;

    pthread_mutex_lock(&lock);
    if (!dpy && !triedOpen) {
        triedOpen = 1;
        dpy = XOpenDisplay(NULL);
        if (dpy) {
            aNetWmName = XInternAtom(dpy, "_NET_WM_NAME", False);
            aUtf8String = XInternAtom(dpy, "UTF8_STRING", False);
            aWmState = XInternAtom(dpy, "WM_STATE", False);
        }
    }
    if (!dpy) {
        pthread_mutex_unlock(&lock);
        return NULL;
    }
    /* Mono sets its own handler when its X11 driver starts, possibly after this library loaded. */
    old = XSetErrorHandler(on_x_error);
    if (old != on_x_error)
        prevHandler = old;
    return dpy;
}

static void leave(void)
{
    XSync(dpy, False);
    pthread_mutex_unlock(&lock);
}

static int has_property(Window w, Atom prop)
{
    Atom type = None;
    int format;
    unsigned long n, after;
    unsigned char *data = NULL;

    if (XGetWindowProperty(dpy, w, prop, 0, 0, False, AnyPropertyType, &type, &format, &n, &after,
                           &data) != Success)
        return 0;
    if (data)
        XFree(data);
    return type != None;
}

static Window find_wm_state(Window w, int depth)
{
    Window root, parent, *children = NULL, found = 0;
    unsigned int n, i;

    if (has_property(w, aWmState))
        return w;
    if (depth == 0 || !XQueryTree(dpy, w, &root, &parent, &children, &n))
        return 0;
    for (i = 0; i < n && !found; i++)
        found = find_wm_state(children[i], depth - 1);
    if (children)
        XFree(children);
    return found;
}

/* The top-level windows, topmost first (Windows' Z order). The caller frees the array. */
static Window *list_toplevels(unsigned int *count)
{
    Window root, parent, *children = NULL, *list, w;
    unsigned int n, i;

    *count = 0;
    if (!XQueryTree(dpy, DefaultRootWindow(dpy), &root, &parent, &children, &n))
        return NULL;
    list = malloc((n ? n : 1) * sizeof(Window));
    for (i = n; i-- > 0;) {
        w = find_wm_state(children[i], 3);
        list[(*count)++] = w ? w : children[i];
    }
    if (children)
        XFree(children);
    return list;
}

/* The Mono client window (Control.Handle) inside a top-level window: its child, else itself. */
static Window client_of(Window top)
{
    Window root, parent, *children = NULL, client = top;
    unsigned int n;

    if (XQueryTree(dpy, top, &root, &parent, &children, &n) && n > 0)
        client = children[0];
    if (children)
        XFree(children);
    return client;
}

/* The top-level window that holds w: w itself, or the nearest ancestor that is a child of the root
 * or has WM_STATE. */
static Window toplevel_of(Window w)
{
    Window root, parent, *children;
    unsigned int n;

    for (;;) {
        children = NULL;
        if (has_property(w, aWmState) || !XQueryTree(dpy, w, &root, &parent, &children, &n)) {
            if (children)
                XFree(children);
            return w;
        }
        if (children)
            XFree(children);
        if (parent == root || parent == None)
            return w;
        w = parent;
    }
}

static int valid_utf8(const unsigned char *s, unsigned long n)
{
    unsigned long i = 0;
    int k;

    while (i < n) {
        if (s[i] < 0x80)
            k = 0;
        else if ((s[i] & 0xE0) == 0xC0)
            k = 1;
        else if ((s[i] & 0xF0) == 0xE0)
            k = 2;
        else if ((s[i] & 0xF8) == 0xF0)
            k = 3;
        else
            return 0;
        if (i + k >= n && k > 0)
            return 0;
        for (i++; k > 0; k--, i++)
            if ((s[i] & 0xC0) != 0x80)
                return 0;
    }
    return 1;
}

/* The window's title as a malloc'd UTF-8 string: _NET_WM_NAME, else WM_NAME (kept as is when it is
 * valid UTF-8, which is how Mono stores it, else read as Latin-1). NULL when it has no title. */
static char *get_title(Window w)
{
    Atom type = None;
    int format;
    unsigned long n = 0, after, i;
    unsigned char *data = NULL;
    char *title = NULL, *p;

    if (XGetWindowProperty(dpy, w, aNetWmName, 0, 4096, False, aUtf8String, &type, &format, &n,
                           &after, &data) == Success && type == aUtf8String && format == 8 && data) {
        title = malloc(n + 1);
        memcpy(title, data, n);
        title[n] = 0;
    }
    if (data) {
        XFree(data);
        data = NULL;
    }
    if (title)
        return title;

    if (XGetWindowProperty(dpy, w, XA_WM_NAME, 0, 4096, False, AnyPropertyType, &type, &format, &n,
                           &after, &data) == Success && type != None && format == 8 && data) {
        if (valid_utf8(data, n)) {
            title = malloc(n + 1);
            memcpy(title, data, n);
            title[n] = 0;
        } else {
            title = p = malloc(2 * n + 1);
            for (i = 0; i < n; i++) {
                if (data[i] < 0x80) {
                    *p++ = data[i];
                } else {
                    *p++ = 0xC0 | (data[i] >> 6);
                    *p++ = 0x80 | (data[i] & 0x3F);
                }
            }
            *p = 0;
        }
    }
    if (data)
        XFree(data);
    return title;
}

int EnumWindows(WNDENUMPROC lpEnumFunc, int lParam)
{
    Window *list;
    unsigned int n, i;

    if (!lpEnumFunc || !enter())
        return 0;
    list = list_toplevels(&n);
    leave();
    /* The callback runs without the lock held: it calls GetWindowText. */
    for (i = 0; i < n; i++) {
        if (!lpEnumFunc((int)list[i], lParam)) {
            free(list);
            return 0;
        }
    }
    free(list);
    return 1;
}

/* The title goes out as UTF-8. Mono's native buffer for a StringBuilder holds Capacity + 1 bytes,
 * so nMaxCount (the caller passes the capacity) is taken as bytes, the terminator included; a
 * longer title is cut at a character boundary. Returns the number of (UTF-16) characters copied. */
int GetWindowText(int hWnd, char *lpString, int nMaxCount)
{
    char *title;
    int len = 0, units = 0, k;
    unsigned char c;

    if (!lpString || nMaxCount <= 0)
        return 0;
    lpString[0] = 0;
    if (!enter())
        return 0;
    title = get_title((Window)(unsigned int)hWnd);
    leave();
    if (!title)
        return 0;
    while (title[len]) {
        c = (unsigned char)title[len];
        k = c < 0x80 ? 1 : c < 0xE0 ? 2 : c < 0xF0 ? 3 : 4;
        if (len + k > nMaxCount - 1)
            break;
        len += k;
        units += k == 4 ? 2 : 1;
    }
    memcpy(lpString, title, len);
    lpString[len] = 0;
    free(title);
    return units;
}

/* Only the form used by Form1: FindWindowEx(0, after, 0, title). Returns the client window
 * (Control.Handle) of the next top-level window titled exactly `title` after the top-level window
 * that holds `after` (from the first when after is 0); 0 when there is none. */
void *FindWindowEx(void *hParent, void *hChildAfter, void *pClassName, const char *title)
{
    Window *list, after = (Window)hChildAfter, found = 0, client;
    unsigned int n, i;
    int passed = (after == 0);
    char *t;

    (void)hParent;
    (void)pClassName;
    if (!enter())
        return 0;
    list = list_toplevels(&n);
    for (i = 0; i < n && !found; i++) {
        client = client_of(list[i]);
        if (!passed) {
            passed = (list[i] == after || client == after);
            continue;
        }
        t = get_title(list[i]);
        if (t && title && strcmp(t, title) == 0)
            found = client;
        free(t);
    }
    free(list);
    leave();
    return (void *)found;
}

/* Mono's WinForms paints only windows it mapped itself (it keeps its own "mapped" flag and drops
 * Expose events otherwise), so an X map alone leaves a hidden form blank. On Windows, WinForms
 * makes a control visible when its window gets WM_SHOWWINDOW; here, when hWnd belongs to a WinForms
 * control of this process (Control.FromHandle finds it), its Visible is set through Mono's embedding
 * API, looked up in the running process. Other windows are left to the X calls of ShowWindow. */
typedef void *(*image_loaded_fn)(const char *name);
typedef void *(*class_from_name_fn)(void *image, const char *name_space, const char *name);
typedef void *(*method_from_name_fn)(void *klass, const char *name, int param_count);
typedef void *(*virtual_method_fn)(void *obj, void *method);
typedef void *(*runtime_invoke_fn)(void *method, void *obj, void **params, void **exc);

static void set_control_visible(void *hWnd)
{
    image_loaded_fn image_loaded = (image_loaded_fn)dlsym(RTLD_DEFAULT, "mono_image_loaded");
    class_from_name_fn class_from_name = (class_from_name_fn)dlsym(RTLD_DEFAULT, "mono_class_from_name");
    method_from_name_fn method_from_name =
        (method_from_name_fn)dlsym(RTLD_DEFAULT, "mono_class_get_method_from_name");
    virtual_method_fn virtual_method =
        (virtual_method_fn)dlsym(RTLD_DEFAULT, "mono_object_get_virtual_method");
    runtime_invoke_fn runtime_invoke = (runtime_invoke_fn)dlsym(RTLD_DEFAULT, "mono_runtime_invoke");
    void *image, *klass, *fromHandle, *setVisible, *control, *exc = NULL, *args[1];
    uint8_t value = 1;

    if (!image_loaded || !class_from_name || !method_from_name || !virtual_method || !runtime_invoke)
        return;
    if (!(image = image_loaded("System.Windows.Forms")) ||
        !(klass = class_from_name(image, "System.Windows.Forms", "Control")) ||
        !(fromHandle = method_from_name(klass, "FromHandle", 1)) ||
        !(setVisible = method_from_name(klass, "set_Visible", 1)))
        return;
    args[0] = &hWnd;
    control = runtime_invoke(fromHandle, NULL, args, &exc);
    if (!control || exc)
        return;
    args[0] = &value;
    runtime_invoke(virtual_method(control, setVisible), control, args, &exc);
}

/* Form1 only shows (SW_SHOWNOACTIVATE): a WinForms control of this process gets Visible set (above),
 * and the X windows from hWnd up to its top-level window are mapped and the top-level window raised.
 * Returns whether it was visible before. */
BOOL ShowWindow(void *hWnd, int nCmdShow)
{
    Window w = (Window)hWnd, top, root, parent, *children;
    unsigned int n;
    XWindowAttributes attr;
    BOOL wasVisible = 0;

    (void)nCmdShow;
    if (!w || !enter())
        return 0;
    top = toplevel_of(w);
    if (XGetWindowAttributes(dpy, top, &attr))
        wasVisible = attr.map_state == IsViewable;
    leave();

    /* Managed code runs without the lock held. */
    set_control_visible(hWnd);

    if (!enter())
        return wasVisible;
    while (w != top) {
        XMapWindow(dpy, w);
        children = NULL;
        if (!XQueryTree(dpy, w, &root, &parent, &children, &n))
            break;
        if (children)
            XFree(children);
        w = parent;
    }
    XMapRaised(dpy, top);
    leave();
    return wasVisible;
}

/* WinQ only flashes (bInvert true): sets the urgency hint on the top-level window. Returns whether
 * the window had the input focus. */
BOOL FlashWindow(void *hWnd, BOOL bInvert)
{
    Window w = (Window)hWnd, top, focus;
    XWMHints *old, hints;
    int revert;
    BOOL active;

    (void)bInvert;
    if (!w || !enter())
        return 0;
    top = toplevel_of(w);
    XGetInputFocus(dpy, &focus, &revert);
    active = (focus == top || focus == w);
    memset(&hints, 0, sizeof(hints));
    if ((old = XGetWMHints(dpy, top)) != NULL) {
        hints = *old;
        XFree(old);
    }
    hints.flags |= XUrgencyHint;
    XSetWMHints(dpy, top, &hints);
    leave();
    return active;
}

/* dwTime = now - idle time of the X screen saver extension, in milliseconds of CLOCK_MONOTONIC,
 * the clock of Mono's Environment.TickCount (both wrap modulo 2^32). */
BOOL GetLastInputInfo(LASTINPUTINFO *plii)
{
    XScreenSaverInfo *info;
    struct timespec ts;
    int ev, err;
    uint64_t now;
    BOOL ok = 0;

    if (!plii || plii->cbSize != sizeof(LASTINPUTINFO) || !enter())
        return 0;
    if (XScreenSaverQueryExtension(dpy, &ev, &err) && (info = XScreenSaverAllocInfo()) != NULL) {
        if (XScreenSaverQueryInfo(dpy, DefaultRootWindow(dpy), info)) {
            clock_gettime(CLOCK_MONOTONIC, &ts);
            now = (uint64_t)ts.tv_sec * 1000 + ts.tv_nsec / 1000000;
            plii->dwTime = (uint32_t)(now - info->idle);
            ok = 1;
        }
        XFree(info);
    }
    leave();
    return ok;
}
