/* Stand-in native libraries: a device context as libgdi32.so makes it and libuser32.so reads it - the screen's, or a
   memory one holding the object (a GDI+ bitmap handle under Mono) selected into it. */
#ifndef STANDIN_DC_H
#define STANDIN_DC_H
#include <stdint.h>

#define STANDIN_DC_MAGIC 0x44435354u
typedef struct { uint32_t magic; intptr_t selected; } standin_dc;
#endif
