/* Stand-in for the handwriting recognizer HZRecog.dll (libHZRecog.so): it keeps its parameters and recognizes nothing,
   reporting zero candidates. */
#include <stdint.h>

static uint32_t params[32];

void HZSetParam(int32_t param, uint32_t value) { if (param >= 0 && param < 32) params[param] = value; }
int HZCharacterRecognize2(void *strokes, void *result, void *distance) { return 0; }
