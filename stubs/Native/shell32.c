/* Stand-in for shell32.dll ShellExecute (libshell32.so): starts the program or opens the file named. A .exe runs
   under mono; anything else (documents, URLs) goes to xdg-open. Returns a value above 32 when started, as Windows
   does, or SE_ERR_FNF (2) when the file isn't there and SE_ERR_NOASSOC (31) when nothing can open it. */
#define _GNU_SOURCE
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <sys/stat.h>
#include <sys/wait.h>
#include <unistd.h>

static char *LocalPath(const char *path)
{
    char *p = strdup(path ? path : "");
    for (char *c = p; *c; c++)
        if (*c == '\\')
            *c = '/';
    return p;
}

static int InPath(const char *program)
{
    const char *path = getenv("PATH");
    if (!path)
        return 0;
    char *copy = strdup(path), *save = NULL;
    int found = 0;
    for (char *dir = strtok_r(copy, ":", &save); dir && !found; dir = strtok_r(NULL, ":", &save)) {
        char full[4096];
        snprintf(full, sizeof full, "%s/%s", dir, program);
        found = access(full, X_OK) == 0;
    }
    free(copy);
    return found;
}

/* Splits a Windows command line: blanks separate, double quotes group. */
static int Split(char *s, char **argv, int max)
{
    int n = 0;
    while (*s && n < max) {
        while (*s == ' ' || *s == '\t')
            s++;
        if (!*s)
            break;
        char *out = s;
        argv[n++] = out;
        int quoted = 0;
        for (; *s && (quoted || (*s != ' ' && *s != '\t')); s++)
            if (*s == '"')
                quoted = !quoted;
            else
                *out++ = *s;
        if (*s)
            s++;
        *out = 0;
    }
    return n;
}

intptr_t ShellExecute(intptr_t hwnd, const char *operation, const char *file, const char *parameters, const char *directory, int32_t showCmd)
{
    if (!file || !*file)
        return 2;
    char *path = LocalPath(file);
    char *dir = LocalPath(directory);
    int url = strstr(file, "://") != NULL || strncasecmp(file, "mailto:", 7) == 0;
    char *full = path;
    if (!url && path[0] != '/' && *dir) {
        full = malloc(strlen(dir) + strlen(path) + 2);
        sprintf(full, "%s/%s", dir, path);
    }
    size_t len = strlen(full);
    int exe = !url && len > 4 && strcasecmp(full + len - 4, ".exe") == 0;
    struct stat st;
    intptr_t result = 42;
    if (!url && stat(full, &st) != 0)
        result = 2;
    else if (!InPath(exe ? "mono" : "xdg-open"))
        result = 31;
    if (result == 42) {
        char *params = strdup(parameters ? parameters : "");
        char *argv[66];
        int argc = 0;
        argv[argc++] = exe ? "mono" : "xdg-open";
        argv[argc++] = full;
        if (exe)
            argc += Split(params, argv + argc, 63);
        argv[argc] = NULL;
        pid_t child = fork();
        if (child == 0) {
            if (fork() == 0) {
                setsid();
                if (*dir)
                    (void)!chdir(dir);
                execvp(argv[0], argv);
            }
            _exit(0);
        }
        if (child > 0)
            waitpid(child, NULL, 0);
        else
            result = 8;
        free(params);
    }
    if (full != path)
        free(full);
    free(path);
    free(dir);
    return result;
}
