/* Stand-in for GestioneSistemiQuote.dll, the geoid library of the drone survey part (015):
   gestioneQuote takes a geoid code ("EGM96", "EGM2008", or "ELLISSOIDE" for ellipsoidal heights)
   and fills its description, unit (0 metres) and grid name (none here: heights are not
   corrected); 1 done, 0 for a code it does not know, with the reason in msg. Strings are UTF-16
   buffers of at least 128 characters. */
#include <stdint.h>
#include <string.h>
#include <ctype.h>

static void to_wide(const char *s, uint16_t *w)
{
    int i = 0;
    for (; s[i] && i < 127; i++) w[i] = (uint16_t)(unsigned char)s[i];
    w[i] = 0;
}

int gestioneQuote(uint16_t *Descrizione, uint16_t *Codice, int *unita, uint16_t *nomeGriglia, int *tipoInterp, uint16_t *msg)
{
    static const char *codici[] = { "EGM96", "EGM2008", "ELLISSOIDE" };
    static const char *descrizioni[] = { "geoide EGM96", "geoide EGM2008", "ellissoide WGS84" };
    char s[32];
    int i = 0, k;
    for (; Codice && Codice[i] && i < 31; i++) s[i] = (char)toupper(Codice[i] & 0x7f);
    s[i] = 0;
    for (k = 0; k < 3; k++)
        if (strcmp(s, codici[k]) == 0) {
            if (Descrizione) to_wide(descrizioni[k], Descrizione);
            if (nomeGriglia) to_wide("", nomeGriglia);
            if (unita) *unita = 0;
            if (tipoInterp) *tipoInterp = 0;
            if (msg) to_wide("", msg);
            return 1;
        }
    if (msg) to_wide("Geoide sconosciuto", msg);
    return 0;
}
