/* Stand-in for kernel32.dll's INI functions GetPrivateProfileString and WritePrivateProfileString:
   real INI reading and writing of "[section]" and "key=value" lines, with backslashes in the path
   taken as separators as Windows does. Strings arrive as UTF-8. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

#define MAX_LINES 4096
#define LINE_LEN 2048

static void unix_path(const char *path, char *out, size_t size)
{
    size_t i;
    for (i = 0; path[i] && i < size - 1; i++)
        out[i] = path[i] == '\\' ? '/' : path[i];
    out[i] = '\0';
}

static char *trim(char *s)
{
    char *end;
    while (*s == ' ' || *s == '\t')
        s++;
    end = s + strlen(s);
    while (end > s && (end[-1] == ' ' || end[-1] == '\t' || end[-1] == '\r' || end[-1] == '\n'))
        *--end = '\0';
    return s;
}

/* Reads the file into lines (newlines stripped); returns the count, 0 when the file is missing. */
static int read_lines(const char *file, char lines[][LINE_LEN])
{
    char path[4096];
    int n = 0;
    FILE *f;
    unix_path(file, path, sizeof path);
    f = fopen(path, "r");
    if (!f)
        return 0;
    while (n < MAX_LINES && fgets(lines[n], LINE_LEN, f))
    {
        lines[n][strcspn(lines[n], "\r\n")] = '\0';
        n++;
    }
    fclose(f);
    return n;
}

static int is_section(const char *line, const char *section)
{
    char copy[LINE_LEN], *s, *close;
    strcpy(copy, line);
    s = trim(copy);
    if (*s != '[' || !(close = strchr(s, ']')))
        return 0;
    *close = '\0';
    return section == NULL || strcasecmp(trim(s + 1), section) == 0;
}

/* The value of the line when it holds the key, else NULL. */
static char *key_value(char *line, const char *key)
{
    char copy[LINE_LEN], *eq = strchr(line, '=');
    size_t len;
    if (!eq)
        return NULL;
    len = (size_t)(eq - line);
    memcpy(copy, line, len);
    copy[len] = '\0';
    return strcasecmp(trim(copy), key) == 0 ? trim(eq + 1) : NULL;
}

int GetPrivateProfileString(const char *section, const char *key, const char *def, char *result, int size, const char *file)
{
    static char lines[MAX_LINES][LINE_LEN];
    const char *value = def ? def : "";
    int n = read_lines(file, lines), i, inside = 0, len;
    for (i = 0; i < n; i++)
    {
        char *found;
        if (is_section(lines[i], NULL))
            inside = is_section(lines[i], section);
        else if (inside && (found = key_value(lines[i], key)))
        {
            value = found;
            break;
        }
    }
    if (size <= 0)
        return 0;
    len = (int)strlen(value);
    if (len > size - 1)
        len = size - 1;
    memcpy(result, value, len);
    result[len] = '\0';
    return len;
}

long WritePrivateProfileString(const char *section, const char *key, const char *value, const char *file)
{
    static char lines[MAX_LINES][LINE_LEN];
    char path[4096];
    int n = read_lines(file, lines), i, inside = 0, section_end = -1, key_line = -1;
    FILE *f;
    for (i = 0; i < n; i++)
    {
        if (is_section(lines[i], NULL))
        {
            inside = is_section(lines[i], section);
            if (inside)
                section_end = i + 1;
        }
        else if (inside)
        {
            if (key_value(lines[i], key))
                key_line = i;
            if (*trim(lines[i]))
                section_end = i + 1;
        }
    }
    unix_path(file, path, sizeof path);
    f = fopen(path, "w");
    if (!f)
        return 0;
    for (i = 0; i < n; i++)
    {
        if (i == key_line)
            fprintf(f, "%s=%s\n", key, value);
        else
            fprintf(f, "%s\n", lines[i]);
        if (i + 1 == section_end && key_line < 0)
            fprintf(f, "%s=%s\n", key, value);
    }
    if (section_end < 0)
        fprintf(f, "[%s]\n%s=%s\n", section, key, value);
    fclose(f);
    return 1;
}
