/*
 * Stand-in for Mono's shell-execute handler step, not part of the product. Loaded with LD_PRELOAD:
 *     gcc -shared -fPIC -O2 -o bin/libshellexec.so stubs/shellexec/shellexec.c -ldl
 *
 * Form1.openUrl opens a page with Process.Start(url), UseShellExecute = true. Mono (6.8, Debian) does that in
 * two steps: it first runs the "file" itself, looked up as <working directory>/<url>, then on PATH as
 * <dir>/<url>; when there is no such file it should hand the URL to xdg-open (or gnome-open, kfmclient). In this
 * build the second step is cut short: the handler is looked up on PATH and then dropped, and Process.Start throws
 * Win32Exception "Cannot find the specified file" whatever handler, environment or URL is given.
 *
 * This library makes the first step succeed instead: while an xdg-open is on PATH (stubs/bin/xdg-open, the
 * browser stand-in), for a path "<dir>/<scheme>://..." that does not exist access() and stat() answer as for an
 * executable regular file, and execve() of it runs that xdg-open with the URL and any further arguments. Every
 * other path, and any such path that does exist, is passed through unchanged.
 */
#define _GNU_SOURCE
#include <ctype.h>
#include <dlfcn.h>
#include <errno.h>
#include <limits.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>
#include <unistd.h>

/* The URL at the end of a path "<dir>/<scheme>://...", else NULL. */
static const char *url_in(const char *path)
{
    const char *p, *s, *q;

    if (path == NULL || (p = strstr(path, "://")) == NULL)
        return NULL;
    for (s = p; s > path && s[-1] != '/'; s--)
        ;
    if (s == path || s == p || !isalpha((unsigned char)*s))
        return NULL;
    for (q = s; q < p; q++)
        if (!isalnum((unsigned char)*q) && *q != '+' && *q != '-' && *q != '.')
            return NULL;
    return s;
}

static int (*real_access)(const char *, int);

/* The first xdg-open on PATH, as Mono looks it up, into handler; 0 if there is none. */
static int find_handler(char *handler, size_t size)
{
    const char *dirs, *end;

    if (real_access == NULL)
        real_access = (int (*)(const char *, int))dlsym(RTLD_NEXT, "access");
    for (dirs = getenv("PATH"); dirs != NULL && *dirs != '\0'; dirs = *end ? end + 1 : end)
    {
        end = strchrnul(dirs, ':');
        if (end == dirs || end - dirs + sizeof("/xdg-open") > size)
            continue;
        memcpy(handler, dirs, end - dirs);
        strcpy(handler + (end - dirs), "/xdg-open");
        if (real_access(handler, X_OK) == 0)
            return 1;
    }
    return 0;
}

int access(const char *path, int mode)
{
    char handler[PATH_MAX];
    int r, e;

    if (real_access == NULL)
        real_access = (int (*)(const char *, int))dlsym(RTLD_NEXT, "access");
    r = real_access(path, mode);
    e = errno;
    if (r != 0 && errno == ENOENT && url_in(path) != NULL && find_handler(handler, sizeof(handler)))
        return 0;
    errno = e;
    return r;
}

int stat(const char *path, struct stat *buf)
{
    static int (*real)(const char *, struct stat *);
    char handler[PATH_MAX];
    int r, e;

    if (real == NULL)
        real = (int (*)(const char *, struct stat *))dlsym(RTLD_NEXT, "stat");
    r = real(path, buf);
    e = errno;
    if (r != 0 && errno == ENOENT && url_in(path) != NULL && find_handler(handler, sizeof(handler)))
    {
        memset(buf, 0, sizeof(*buf));
        buf->st_mode = S_IFREG | 0755;
        buf->st_nlink = 1;
        buf->st_uid = getuid();
        buf->st_gid = getgid();
        return 0;
    }
    errno = e;
    return r;
}

int execve(const char *path, char *const argv[], char *const envp[])
{
    static int (*real)(const char *, char *const[], char *const[]);
    const char *url = url_in(path);
    char handler[PATH_MAX];
    int argc, i;

    if (real == NULL)
        real = (int (*)(const char *, char *const[], char *const[]))dlsym(RTLD_NEXT, "execve");
    if (url == NULL || !find_handler(handler, sizeof(handler)) || real_access(path, F_OK) == 0)
        return real(path, argv, envp);
    for (argc = 0; argv[argc] != NULL; argc++)
        ;
    {
        char *args[argc + 2];

        args[0] = handler;
        args[1] = (char *)url;
        for (i = 1; i < argc; i++)
            args[i + 1] = argv[i];
        args[argc > 0 ? argc + 1 : 2] = NULL;
        return real(handler, args, envp);
    }
}
