/* Stand-in for MemShare.dll (libMemShare.so): the window table the tools share, kept in POSIX shared memory. */
#include <fcntl.h>
#include <stdint.h>
#include <sys/mman.h>
#include <unistd.h>

#define SLOTS 64
static intptr_t *table;

static intptr_t *Table(void)
{
    if (!table) {
        int fd = shm_open("/TRACE_MemShare", O_RDWR | O_CREAT, 0600);
        if (fd < 0)
            return 0;
        if (ftruncate(fd, SLOTS * sizeof(intptr_t)) == 0)
            table = mmap(0, SLOTS * sizeof(intptr_t), PROT_READ | PROT_WRITE, MAP_SHARED, fd, 0);
        close(fd);
        if (table == MAP_FAILED)
            table = 0;
    }
    return table;
}

int MapShareMem(void) { return Table() != 0; }
int StartShareMem(void) { return Table() != 0; }
void RegisterHwndInfo(int32_t index, intptr_t hWnd) { if (index >= 0 && index < SLOTS && Table()) table[index] = hWnd; }
void UnRegisterHwndInfo(int32_t index) { if (index >= 0 && index < SLOTS && Table()) table[index] = 0; }
int CloseShareMem(void) { if (!table) return 0; munmap(table, SLOTS * sizeof(intptr_t)); table = 0; return 1; }
