/* Stand-in for GestSistCoordinate.dll, the coordinate-system library of the drone survey part
   (015). InizializzaDesc takes a system code (see TestDll2005.c: "WGS84", "UTM32N", EPSG 4326,
   326zz, 327zz) and fills its description and projection string; -1 for a code it does not know.
   Strings are UTF-16 buffers of at least 128 characters. */
#include <stdio.h>
#include "sistemi.h"

static void to_wide(const char *s, uint16_t *w)
{
    int i = 0;
    for (; s[i] && i < 127; i++) w[i] = (uint16_t)(unsigned char)s[i];
    w[i] = 0;
}

int InizializzaDesc(uint16_t *Codice, uint16_t *Descrizione, uint16_t *cod_proj)
{
    char s[64], d[128], p[128];
    int sys;
    to_ascii(Codice, s, sizeof s);
    sys = parse_system(s);
    if (sys == 99) return -1;
    if (sys == 0) {
        snprintf(d, sizeof d, "WGS84 geografiche (longitudine, latitudine)");
        snprintf(p, sizeof p, "+proj=longlat +datum=WGS84");
    } else {
        snprintf(d, sizeof d, "WGS84 UTM fuso %d %s", abs(sys), sys < 0 ? "Sud" : "Nord");
        snprintf(p, sizeof p, "+proj=utm +zone=%d%s +datum=WGS84", abs(sys), sys < 0 ? " +south" : "");
    }
    if (Descrizione) to_wide(d, Descrizione);
    if (cod_proj) to_wide(p, cod_proj);
    return 1;
}
