/* Stand-in for the gdi32.dll entries libgdiplus (Mono's gdi32) lacks (libgdi32.so): memory device contexts that hold
   the bitmap selected into them, and DeleteObject, which disposes a bitmap handle - under Mono a handle from
   Bitmap.GetHbitmap is a GDI+ image. */
#include <dlfcn.h>
#include <stdlib.h>
#include "standin_dc.h"

intptr_t CreateCompatibleDC(intptr_t hdc)
{
    standin_dc *dc = calloc(1, sizeof *dc);
    if (dc)
        dc->magic = STANDIN_DC_MAGIC;
    return (intptr_t)dc;
}

int DeleteDC(intptr_t hdc)
{
    standin_dc *dc = (standin_dc *)hdc;
    if (!dc || dc->magic != STANDIN_DC_MAGIC)
        return 0;
    dc->magic = 0;
    free(dc);
    return 1;
}

/* Returns the object selected before. */
intptr_t SelectObject(intptr_t hdc, intptr_t object)
{
    standin_dc *dc = (standin_dc *)hdc;
    if (!dc || dc->magic != STANDIN_DC_MAGIC)
        return 0;
    intptr_t previous = dc->selected;
    dc->selected = object;
    return previous;
}

int DeleteObject(intptr_t hObject)
{
    static int (*dispose)(void *);
    if (!dispose)
        dispose = (int (*)(void *))dlsym(RTLD_DEFAULT, "GdipDisposeImage");
    if (!hObject || !dispose)
        return 0;
    return dispose((void *)hObject) == 0;
}
