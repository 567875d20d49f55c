/* Stand-in for the handwriting recognizer HZRecog.dll (libHZRecog.so): it takes its parameters and recognizes
   nothing, reporting zero candidates. */
#include <stdint.h>

void HZSetParam(int32_t param, uint32_t value) { }
int HZCharacterRecognize2(void *strokes, void *result, void *distance) { return 0; }
