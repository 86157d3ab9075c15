/* Codes of the cartographic systems shared by the native stand-ins of part 015 (TestDll2005.c,
   GestSistCoordinate.c): "WGS84", EPSG 4326, UTM zones ("UTM32N", "WGS84 UTM 33S", EPSG 326zz /
   327zz). Strings come as UTF-16. */
#include <stdint.h>
#include <string.h>
#include <ctype.h>
#include <stdlib.h>

static void to_ascii(const uint16_t *w, char *s, int n)
{
    int i = 0;
    for (; w && w[i] && i < n - 1; i++) s[i] = (char)toupper(w[i] & 0x7f);
    s[i] = 0;
}

/* 0 geographic, +zone north, -zone south; 99 unknown */
static int parse_system(const char *s)
{
    const char *p = strncmp(s, "EPSG:", 5) == 0 ? s + 5 : s;
    if (*p && strspn(p, "0123456789") == strlen(p)) {
        long c = atol(p);
        if (c == 4326) return 0;
        if (c > 32600 && c <= 32660) return (int)(c - 32600);
        if (c > 32700 && c <= 32760) return -(int)(c - 32700);
        return 99;
    }
    if ((p = strstr(s, "UTM")) != NULL) {
        int zone;
        for (p += 3; *p && !isdigit((unsigned char)*p); p++) ;
        zone = atoi(p);
        if (zone < 1 || zone > 60) return 99;
        while (isdigit((unsigned char)*p) || *p == ' ') p++;
        return *p == 'S' ? -zone : zone;
    }
    return strcmp(s, "WGS84") == 0 ? 0 : 99;
}
