/* Stand-in for the Windows desktop (user32.dll, gdi32.dll) under Mono:
   only the functions that LayeredWindow.SetLayeredWindow calls.
   It keeps device contexts in memory and draws nothing on the screen. */
#include <stdlib.h>

typedef struct { void *object; } DC;

static DC screen;

int GdipDisposeImage(void *image);

void *GetDC(void *hwnd)
{
    return &screen;
}

int ReleaseDC(void *hwnd, void *hdc)
{
    return hdc == &screen;
}

void *CreateCompatibleDC(void *hdc)
{
    return calloc(1, sizeof(DC));
}

void *SelectObject(void *hdc, void *object)
{
    DC *dc = hdc;
    void *old = dc->object;
    dc->object = object;
    return old;
}

/* Mono's Bitmap.GetHbitmap gives a libgdiplus image */
int DeleteObject(void *object)
{
    return GdipDisposeImage(object) == 0;
}

int DeleteDC(void *hdc)
{
    free(hdc);
    return 1;
}

int UpdateLayeredWindow(void *hwnd, void *hdcDst, void *pptDst, void *psize, void *hdcSrc,
                        void *pptSrc, int crKey, void *pblend, int dwFlags)
{
    return hdcSrc != NULL && ((DC *)hdcSrc)->object != NULL;
}
