/*
 * Stand-in for the KERNEL32 ini functions that Mono lacks (GetPrivateProfileString,
 * GetPrivateProfileInt, WritePrivateProfileString), mapped to KERNEL32.DLL by the dllmap in
 * the program's App.config. "[section]" and "key=value" lines, CRLF or LF, names matched
 * without case; '\' in the file name is taken as a path separator, as Windows does.
 */
#include <ctype.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

typedef struct
{
    char *text;
    size_t len;
} File;

static char *unix_path(const char *name)
{
    char *path = strdup(name);
    for (char *p = path; *p; p++)
    {
        if (*p == '\\')
        {
            *p = '/';
        }
    }
    return path;
}

static File read_file(const char *name)
{
    File f = { NULL, 0 };
    char *path = unix_path(name);
    FILE *fp = fopen(path, "rb");
    free(path);
    if (fp == NULL)
    {
        return f;
    }
    fseek(fp, 0, SEEK_END);
    long size = ftell(fp);
    fseek(fp, 0, SEEK_SET);
    f.text = calloc((size_t)size + 1, 1);
    f.len = fread(f.text, 1, (size_t)size, fp);
    fclose(fp);
    return f;
}

/* Trimmed span [*b, *e) of the line [b, e), without the line end. */
static void trim(const char **b, const char **e)
{
    while (*e > *b && isspace((unsigned char)(*e)[-1]))
    {
        (*e)--;
    }
    while (*b < *e && isspace((unsigned char)**b))
    {
        (*b)++;
    }
}

static int same(const char *b, const char *e, const char *name)
{
    return strlen(name) == (size_t)(e - b) && strncasecmp(b, name, (size_t)(e - b)) == 0;
}

/*
 * Finds the key in the section: sets *sec_end to where a new key of the section goes (NULL
 * without the section) and [*val, *val_end) to the key's value; returns 0 when it is missing.
 */
static int find(const File *f, const char *app, const char *key, const char **sec_end,
                const char **val, const char **val_end)
{
    const char *p = f->text, *end = f->text + f->len;
    int in_section = 0;
    *sec_end = NULL;
    while (p != NULL && p < end)
    {
        const char *nl = memchr(p, '\n', (size_t)(end - p));
        const char *next = nl ? nl + 1 : end;
        const char *b = p, *e = nl ? nl : end;
        trim(&b, &e);
        if (b < e && *b == '[')
        {
            const char *nb = b + 1, *ne = (e[-1] == ']') ? e - 1 : e;
            trim(&nb, &ne);
            in_section = same(nb, ne, app);
            if (in_section)
            {
                *sec_end = next;
            }
        }
        else if (in_section && b < e)
        {
            const char *eq = memchr(b, '=', (size_t)(e - b));
            if (eq != NULL)
            {
                const char *kb = b, *ke = eq, *vb = eq + 1, *ve = e;
                trim(&kb, &ke);
                trim(&vb, &ve);
                if (same(kb, ke, key))
                {
                    *val = vb;
                    *val_end = ve;
                    return 1;
                }
            }
            *sec_end = next;
        }
        p = next;
    }
    return 0;
}

unsigned int GetPrivateProfileString(const char *app, const char *key, const char *def,
                                     char *ret, unsigned int size, const char *name)
{
    File f = read_file(name);
    const char *sec_end, *vb = def ? def : "", *ve = vb + strlen(vb);
    if (f.text != NULL)
    {
        find(&f, app, key, &sec_end, &vb, &ve);
    }
    unsigned int n = 0;
    if (size > 0)
    {
        n = (unsigned int)(ve - vb) < size - 1 ? (unsigned int)(ve - vb) : size - 1;
        memcpy(ret, vb, n);
        ret[n] = '\0';
    }
    free(f.text);
    return n;
}

unsigned int GetPrivateProfileInt(const char *app, const char *key, int def, const char *name)
{
    char value[64];
    if (GetPrivateProfileString(app, key, "", value, sizeof value, name) == 0)
    {
        return (unsigned int)def;
    }
    return (unsigned int)strtol(value, NULL, 10);
}

unsigned int WritePrivateProfileString(const char *app, const char *key, const char *str,
                                       const char *name)
{
    File f = read_file(name);
    const char *sec_end = NULL, *vb, *ve;
    const char *eol = (f.text != NULL && strstr(f.text, "\r\n") == NULL && strchr(f.text, '\n')) ? "\n" : "\r\n";
    char *path = unix_path(name);
    FILE *fp = fopen(path, "wb");
    free(path);
    if (fp == NULL)
    {
        free(f.text);
        return 0;
    }
    if (f.text == NULL)
    {
        f.text = calloc(1, 1);
    }
    if (find(&f, app, key, &sec_end, &vb, &ve))
    {
        /* 値を置き換える */
        fwrite(f.text, 1, (size_t)(vb - f.text), fp);
        fputs(str, fp);
        fwrite(ve, 1, (size_t)(f.text + f.len - ve), fp);
    }
    else if (sec_end != NULL)
    {
        /* セクションの末尾にキーを足す */
        fwrite(f.text, 1, (size_t)(sec_end - f.text), fp);
        if (sec_end > f.text && sec_end[-1] != '\n')
        {
            fputs(eol, fp);
        }
        fprintf(fp, "%s=%s%s", key, str, eol);
        fwrite(sec_end, 1, (size_t)(f.text + f.len - sec_end), fp);
    }
    else
    {
        /* セクションごと足す */
        fwrite(f.text, 1, f.len, fp);
        if (f.len > 0 && f.text[f.len - 1] != '\n')
        {
            fputs(eol, fp);
        }
        fprintf(fp, "[%s]%s%s=%s%s", app, eol, key, str, eol);
    }
    fclose(fp);
    free(f.text);
    return 1;
}
