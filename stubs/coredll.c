/*
 * Stand-in for Windows CE's coredll.dll, built into libcoredll.so beside PocketAlarm.exe, where
 * Mono finds it for [DllImport("coredll.dll")]. It holds only the calls the program makes:
 * FindWindow and SetForegroundWindow work on the X display's top-level windows, and
 * CeRunAppAtTime, which on the device starts the program at a given time, prints what it would do.
 */
#include <stdio.h>
#include <string.h>
#include <stdint.h>
#include <X11/Xlib.h>

typedef struct
{
	unsigned short wYear, wMonth, wDayOfWeek, wDay, wHour, wMinute, wSecond, wMilliseconds;
} SYSTEMTIME;

static Display *s_display = NULL;

static Display *_Display(void)
{
	if (s_display == NULL)
		s_display = XOpenDisplay(NULL);
	return s_display;
}

/* The window class is not looked at: the program always passes NULL. */
void *FindWindow(const char *classname, const char *title)
{
	Display *display = _Display();
	Window root, parent, *children = NULL, found = 0;
	unsigned int count, i;

	if (display == NULL || title == NULL)
		return NULL;

	if (!XQueryTree(display, DefaultRootWindow(display), &root, &parent, &children, &count))
		return NULL;

	for (i = 0; i < count && !found; i++)
	{
		char *name = NULL;
		if (XFetchName(display, children[i], &name) && name != NULL)
		{
			if (strcmp(name, title) == 0)
				found = children[i];
			XFree(name);
		}
	}
	if (children != NULL)
		XFree(children);

	return (void *) (uintptr_t) found;
}

int SetForegroundWindow(void *hwnd)
{
	Display *display = _Display();
	Window window = (Window) (uintptr_t) hwnd;
	XWindowAttributes attributes;

	if (display == NULL || window == 0)
		return 0;

	XRaiseWindow(display, window);
	/* Focus can only go to a window that is shown. */
	if (XGetWindowAttributes(display, window, &attributes) && attributes.map_state == IsViewable)
		XSetInputFocus(display, window, RevertToParent, CurrentTime);
	XFlush(display);
	return 1;
}

int CeRunAppAtTime(const char *appName, SYSTEMTIME *time)
{
	printf("CeRunAppAtTime: %s at %04u-%02u-%02u %02u:%02u:%02u\n", appName,
		time->wYear, time->wMonth, time->wDay, time->wHour, time->wMinute, time->wSecond);
	fflush(stdout);
	return 1;
}
