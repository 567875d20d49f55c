/* Stand-in native libraries: calls into the managed half (NativeStandIn.dll, beside this library in bin/) through
   the Mono embedding API of the running mono process. Every forwarded call returns a long (0 on a managed exception). */
#ifndef STANDIN_BRIDGE_H
#define STANDIN_BRIDGE_H
#define _GNU_SOURCE
#include <dlfcn.h>
#include <stdint.h>
#include <stdio.h>
#include <string.h>
#include <libgen.h>

typedef void MonoObject;
typedef struct { void *(*domain_get)(void); void *(*assembly_open)(void *, const char *); void *(*assembly_image)(void *);
    void *(*class_from_name)(void *, const char *, const char *); void *(*method)(void *, const char *, int);
    MonoObject *(*invoke)(void *, void *, void **, MonoObject **); void *(*unbox)(MonoObject *);
    void *(*string_new)(void *, const char *); void *domain, *image; } standin_mono;

static standin_mono standin;

/* The managed half is loaded once per application domain: the caller's domain is the one whose windows it sees. */
static int standin_init(void)
{
    if (!standin.domain_get) {
        standin.domain_get = dlsym(RTLD_DEFAULT, "mono_domain_get");
        standin.assembly_open = dlsym(RTLD_DEFAULT, "mono_domain_assembly_open");
        standin.assembly_image = dlsym(RTLD_DEFAULT, "mono_assembly_get_image");
        standin.class_from_name = dlsym(RTLD_DEFAULT, "mono_class_from_name");
        standin.method = dlsym(RTLD_DEFAULT, "mono_class_get_method_from_name");
        standin.invoke = dlsym(RTLD_DEFAULT, "mono_runtime_invoke");
        standin.unbox = dlsym(RTLD_DEFAULT, "mono_object_unbox");
        standin.string_new = dlsym(RTLD_DEFAULT, "mono_string_new");
    }
    if (!standin.domain_get || !standin.assembly_open || !standin.invoke)
        return 0;
    void *domain = standin.domain_get();
    if (standin.image && standin.domain == domain)
        return 1;
    Dl_info info;
    char path[4096], assembly[4200];
    if (!domain || !dladdr((void *)standin_init, &info) || !info.dli_fname)
        return 0;
    snprintf(path, sizeof path, "%s", info.dli_fname);
    snprintf(assembly, sizeof assembly, "%s/NativeStandIn.dll", dirname(path));
    void *a = standin.assembly_open(domain, assembly);
    if (!a)
        return 0;
    standin.domain = domain;
    standin.image = standin.assembly_image(a);
    return standin.image != NULL;
}

/* Arguments are pointers to the values (intptr_t, int32_t) or managed strings from standin_string. */
static long standin_call(const char *klass, const char *name, int argc, void **args)
{
    if (!standin_init())
        return 0;
    void *k = standin.class_from_name(standin.image, "NativeStandIn", klass);
    void *m = k ? standin.method(k, name, argc) : NULL;
    if (!m)
        return 0;
    MonoObject *exc = NULL;
    MonoObject *result = standin.invoke(m, NULL, args, &exc);
    if (exc || !result)
        return 0;
    return *(int64_t *)standin.unbox(result);
}

static void *standin_string(const char *s)
{
    if (!s || !standin_init())
        return NULL;
    return standin.string_new(standin.domain_get(), s);
}

/* FORWARD("User32", "PostMessage", &hWnd, &msg, ...): the managed method of that name taking these arguments. */
#define FORWARD(klass, name, ...) standin_call(klass, name, sizeof((void *[]){ __VA_ARGS__ }) / sizeof(void *), (void *[]){ __VA_ARGS__ })
#define FORWARD0(klass, name) standin_call(klass, name, 0, NULL)
#endif
