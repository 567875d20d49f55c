/* Stand-in for the Wintab tablet driver wintab32.dll (libwintab32.so): no tablet is present, so no context opens. */
#include <stdint.h>

intptr_t WTOpen(intptr_t hWnd, void *logContext, int32_t enable) { return 0; }
uint32_t WTInfo(uint32_t category, uint32_t index, void *output) { return 0; }
int WTClose(intptr_t hContext) { return 0; }
