/* Stand-in for the kernel32.dll entries Mono lacks (libkernel32.so): INI profile strings, in-process named events,
   the thread id and the performance counter. Windows paths ("C:\x\y.ini", "a\b") are used with '/' separators. */
#define _GNU_SOURCE
#include <ctype.h>
#include <errno.h>
#include <pthread.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/syscall.h>
#include <time.h>
#include <unistd.h>

static char *LocalPath(const char *path)
{
    char *p = strdup(path ? path : "");
    for (char *c = p; *c; c++)
        if (*c == '\\')
            *c = '/';
    return p;
}

static char *Trim(char *s)
{
    while (isspace((unsigned char)*s))
        s++;
    char *e = s + strlen(s);
    while (e > s && isspace((unsigned char)e[-1]))
        *--e = 0;
    return s;
}

/* The file's lines, each without its line end; NULL-terminated. */
static char **ReadLines(const char *file, int *count)
{
    char **lines = calloc(1, sizeof(char *));
    *count = 0;
    FILE *f = fopen(file, "r");
    if (!f)
        return lines;
    char *line = NULL;
    size_t cap = 0;
    ssize_t n;
    while ((n = getline(&line, &cap, f)) >= 0) {
        while (n > 0 && (line[n - 1] == '\n' || line[n - 1] == '\r'))
            line[--n] = 0;
        lines = realloc(lines, (*count + 2) * sizeof(char *));
        lines[(*count)++] = strdup(line);
        lines[*count] = NULL;
    }
    free(line);
    fclose(f);
    return lines;
}

static void FreeLines(char **lines, int count)
{
    for (int i = 0; i < count; i++)
        free(lines[i]);
    free(lines);
}

/* "[name]" gives name (trimmed) in out; "key=value" gives key in out and returns the value. */
static int IsSection(const char *line, char *out, size_t size)
{
    const char *s = line;
    while (isspace((unsigned char)*s))
        s++;
    const char *e = strchr(s, ']');
    if (*s != '[' || !e)
        return 0;
    snprintf(out, size, "%.*s", (int)(e - s - 1), s + 1);
    char *t = Trim(out);
    memmove(out, t, strlen(t) + 1);
    return 1;
}

static char *KeyOf(const char *line, char *out, size_t size)
{
    const char *eq = strchr(line, '=');
    if (!eq)
        return NULL;
    snprintf(out, size, "%.*s", (int)(eq - line), line);
    char *t = Trim(out);
    memmove(out, t, strlen(t) + 1);
    return (char *)eq + 1;
}

/* Copies into buf (size chars), returns the count copied without the final NUL; lists end with two NULs. */
static uint32_t Put(char *buf, uint32_t size, uint32_t at, const char *s, int list)
{
    if (!buf || size == 0)
        return at;
    uint32_t room = size - 1 - (list ? 1 : 0);
    size_t len = strlen(s);
    if (at + len > room)
        len = at < room ? room - at : 0;
    memcpy(buf + at, s, len);
    at += (uint32_t)len;
    buf[at] = 0;
    if (list) {
        at++;
        buf[at] = 0;
    }
    return at;
}

uint32_t GetPrivateProfileString(const char *section, const char *key, const char *def, char *buf, uint32_t size, const char *fileName)
{
    char *file = LocalPath(fileName);
    int count;
    char **lines = ReadLines(file, &count);
    free(file);
    char name[1024], k[1024];
    int in = 0, found = 0;
    uint32_t at = 0;
    if (buf && size)
        buf[0] = 0;
    for (int i = 0; i < count && !found; i++) {
        if (IsSection(lines[i], name, sizeof name)) {
            if (!section)
                at = Put(buf, size, at, name, 1);
            in = section && strcasecmp(name, section) == 0;
            continue;
        }
        char *value = in ? KeyOf(lines[i], k, sizeof k) : NULL;
        if (!value)
            continue;
        if (!key)
            at = Put(buf, size, at, k, 1);
        else if (strcasecmp(k, key) == 0) {
            char *v = Trim(value);
            size_t n = strlen(v);
            if (n >= 2 && (v[0] == '"' || v[0] == '\'') && v[n - 1] == v[0]) {
                v[n - 1] = 0;
                v++;
            }
            at = Put(buf, size, 0, v, 0);
            found = 1;
        }
    }
    FreeLines(lines, count);
    if (section && key && !found)
        at = Put(buf, size, 0, def ? def : "", 0);
    return at;
}

int64_t WritePrivateProfileString(const char *section, const char *key, const char *value, const char *fileName)
{
    if (!section)
        return 0;
    char *file = LocalPath(fileName);
    int count;
    char **lines = ReadLines(file, &count);
    FILE *f = fopen(file, "w");
    free(file);
    if (!f) {
        FreeLines(lines, count);
        return 0;
    }
    char name[1024], k[1024];
    int in = 0, seen = 0, done = 0;
    for (int i = 0; i <= count; i++) {
        int header = i < count && IsSection(lines[i], name, sizeof name);
        if ((header || i == count) && in && !done && key && value) {
            fprintf(f, "%s=%s\n", key, value);
            done = 1;
        }
        if (i == count)
            break;
        if (header) {
            in = strcasecmp(name, section) == 0;
            seen |= in;
            if (in && !key)
                continue;
        } else if (in) {
            if (!key)
                continue;
            if (KeyOf(lines[i], k, sizeof k) && strcasecmp(k, key) == 0) {
                if (value && !done)
                    fprintf(f, "%s=%s\n", key, value);
                done = 1;
                continue;
            }
        }
        fprintf(f, "%s\n", lines[i]);
    }
    if (!seen && key && value)
        fprintf(f, "[%s]\n%s=%s\n", section, key, value);
    FreeLines(lines, count);
    return fclose(f) == 0;
}

/* Events live in this process; one of the same name is shared. */
typedef struct Event { pthread_mutex_t lock; pthread_cond_t cond; int manual, signaled, refs; char *name; struct Event *next; } Event;
static Event *events;
static pthread_mutex_t eventsLock = PTHREAD_MUTEX_INITIALIZER;

intptr_t CreateEvent(void *attributes, int32_t manualReset, int32_t initialState, const char *name)
{
    pthread_mutex_lock(&eventsLock);
    Event *e;
    for (e = events; e; e = e->next)
        if (name && e->name && strcmp(e->name, name) == 0)
            break;
    if (e)
        e->refs++;
    else {
        e = calloc(1, sizeof *e);
        pthread_mutex_init(&e->lock, NULL);
        pthread_cond_init(&e->cond, NULL);
        e->manual = manualReset;
        e->signaled = initialState;
        e->refs = 1;
        e->name = name ? strdup(name) : NULL;
        e->next = events;
        events = e;
    }
    pthread_mutex_unlock(&eventsLock);
    return (intptr_t)e;
}

/* WAIT_OBJECT_0 0, WAIT_TIMEOUT 0x102, WAIT_FAILED 0xFFFFFFFF; INFINITE is 0xFFFFFFFF. */
uint32_t WaitForSingleObject(intptr_t handle, uint32_t milliseconds)
{
    Event *e = (Event *)handle;
    if (!e)
        return 0xFFFFFFFFu;
    struct timespec until;
    clock_gettime(CLOCK_REALTIME, &until);
    until.tv_sec += milliseconds / 1000;
    until.tv_nsec += (long)(milliseconds % 1000) * 1000000L;
    if (until.tv_nsec >= 1000000000L) {
        until.tv_sec++;
        until.tv_nsec -= 1000000000L;
    }
    int rc = 0;
    pthread_mutex_lock(&e->lock);
    while (!e->signaled && rc != ETIMEDOUT)
        rc = milliseconds == 0xFFFFFFFFu ? pthread_cond_wait(&e->cond, &e->lock) : pthread_cond_timedwait(&e->cond, &e->lock, &until);
    int ok = e->signaled;
    if (ok && !e->manual)
        e->signaled = 0;
    pthread_mutex_unlock(&e->lock);
    return ok ? 0 : 0x102;
}

int CloseHandle(intptr_t handle)
{
    Event *e = (Event *)handle, **p;
    if (!e)
        return 0;
    pthread_mutex_lock(&eventsLock);
    for (p = &events; *p && *p != e; p = &(*p)->next)
        ;
    int found = *p != NULL;
    if (found && --e->refs == 0) {
        *p = e->next;
        free(e->name);
        free(e);
    }
    pthread_mutex_unlock(&eventsLock);
    return found;
}

int32_t GetCurrentThreadId(void)
{
    return (int32_t)syscall(SYS_gettid);
}

/* Nanoseconds of the monotonic clock. */
int QueryPerformanceCounter(int64_t *count)
{
    struct timespec t;
    clock_gettime(CLOCK_MONOTONIC, &t);
    *count = (int64_t)t.tv_sec * 1000000000LL + t.tv_nsec;
    return 1;
}
