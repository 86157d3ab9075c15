/*
 * Stand-in for cdifcrepository.arx, the CAD-side IFC module of part 004 (CDIFCApp), with the
 * entry points CDIFCApp.cs imports.
 *
 * Export: keeps the elements it is given (type, CAD handle or layer or network name, the network
 * they belong to) and writes them as an IFC file (STEP, schema IFC4 or IFC4X1 from the settings):
 * project, site (placed at the translation vector), one element per handle named by it (its kind
 * in ObjectType), one group per network, the author and organization in the header.
 * It does NOT write geometry: it cannot read the drawing, so elements have no shape, and the
 * representation type, point and polyline thickness and the alignment offsets are not used.
 *
 * Import: reads an IFC file and lists the type names of its elements (rooted instances that are
 * not relationships, spatial structure, groups, property sets or type objects); the list can be
 * edited by index. unmanagedImportIfcModel prints what it would import and creates NO drawing
 * entity (the drawing is out of its reach).
 *
 * Strings come from Mono as UTF-16; bool results are 4-byte BOOL (int).
 */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>

typedef uint16_t wch;

typedef struct {
  int32_t representationType;
  int8_t isFull, isCDPunto;
  double pointThick, polyThick;
  int8_t isPolyPntSolid;
  const wch *givenName, *familyName, *organization, *ifcVer;
  int8_t importExistProp, importExistGeom, importNew, alignment_offset, isTraslazione;
  double X_vect, Y_vect, Z_vect;
  int32_t import3DRepresentionType;
} Settings;

/* IFCEXP_CDOBJ.Type and IFCELEMENT_TYPE (004_CDIFCApp/src) */
enum { T_DTM, T_SEWER, T_SEWER_JUNC, T_SEWER_COND, T_CULVERT, T_OBJ3D, T_POLYLINE, T_POINT,
       T_ALIGNMENT, T_NODE, T_BRANCH, T_NET_NODE, T_LINK, T_NET, T_COUNT };
static const char *nomiTipi[T_COUNT] = { "DTM", "SEWER", "SEWER_JUNC", "SEWER_COND", "CULVERT",
  "OBJ3D", "POLYLINE", "POINT", "ALIGNMENT", "NODE", "BRANCH", "NET_NODE", "LINK", "NET" };

typedef struct { int tipo; char *valore; int rete; } Elemento;

static char *nomeModello, *autore, *organizzazione, *schema;
static double traslazione[3];
static Elemento *elementi;
static int nElementi, capElementi, reteCorrente = -1, nGuid;

/* ---------- stringhe ---------- */

static size_t wlen(const wch *s) { size_t n = 0; while (s && s[n]) n++; return n; }

/* UTF-16 -> UTF-8 */
static char *utf8(const wch *s)
{
  size_t n = wlen(s), k = 0;
  char *o = malloc(n * 3 + 1);
  for (size_t i = 0; i < n; i++) {
    uint32_t c = s[i];
    if (c >= 0xD800 && c < 0xDC00 && i + 1 < n) c = 0x10000 + ((c - 0xD800) << 10) + (s[++i] - 0xDC00);
    if (c < 0x80) o[k++] = c;
    else if (c < 0x800) { o[k++] = 0xC0 | c >> 6; o[k++] = 0x80 | (c & 63); }
    else if (c < 0x10000) { o[k++] = 0xE0 | c >> 12; o[k++] = 0x80 | (c >> 6 & 63); o[k++] = 0x80 | (c & 63); }
    else { o = realloc(o, n * 3 + 2 + k); o[k++] = 0xF0 | c >> 18; o[k++] = 0x80 | (c >> 12 & 63); o[k++] = 0x80 | (c >> 6 & 63); o[k++] = 0x80 | (c & 63); }
  }
  o[k] = 0;
  return o;
}

/* stringa STEP: ' raddoppiato, \ raddoppiato, non ASCII come \X2\hhhh\X0\ */
static void scriviStringa(FILE *f, const char *s)
{
  fputc('\'', f);
  const unsigned char *p = (const unsigned char *)(s ? s : "");
  while (*p) {
    uint32_t c = *p;
    int n = c < 0x80 ? 0 : c < 0xE0 ? 1 : c < 0xF0 ? 2 : 3;
    if (n) c &= 0x3F >> n;
    for (int i = 0; i < n && p[1]; i++) c = c << 6 | (*++p & 63);
    p++;
    if (c == '\'') fputs("''", f);
    else if (c == '\\') fputs("\\\\", f);
    else if (c >= 0x20 && c < 0x7F) fputc(c, f);
    else if (c < 0x10000) fprintf(f, "\\X2\\%04X\\X0\\", c);
    else fprintf(f, "\\X4\\%08X\\X0\\", c);
  }
  fputc('\'', f);
}

/* GlobalId IFC: 22 caratteri dell'alfabeto IFC, da un valore di 128 bit */
static void guid(char out[23])
{
  static const char *alf = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz_$";
  uint64_t a = (uint64_t)time(NULL) * 6364136223846793005ULL + (uint64_t)(++nGuid) * 1442695040888963407ULL;
  uint64_t b = a ^ ((uint64_t)nGuid << 32) ^ 0x9E3779B97F4A7C15ULL;
  b = (b ^ (b >> 31)) * 0xBF58476D1CE4E5B9ULL;
  out[0] = alf[a >> 62];
  for (int i = 1; i < 22; i++) {
    out[i] = alf[b & 63];
    b = (b >> 6) | (a << 58);
    a >>= 6;
  }
  out[22] = 0;
}

static void libera(void)
{
  for (int i = 0; i < nElementi; i++) free(elementi[i].valore);
  free(elementi); elementi = NULL; nElementi = capElementi = 0; reteCorrente = -1;
  free(nomeModello); free(autore); free(organizzazione); free(schema);
  nomeModello = autore = organizzazione = schema = NULL;
}

/* ---------- esportazione ---------- */

int unmanagedInitIFCModel(const wch *name, Settings s)
{
  libera();
  nomeModello = utf8(name);
  char *given = utf8(s.givenName), *family = utf8(s.familyName);
  autore = malloc(strlen(given) + strlen(family) + 2);
  sprintf(autore, "%s%s%s", given, *given && *family ? " " : "", family);
  free(given); free(family);
  organizzazione = utf8(s.organization);
  schema = wlen(s.ifcVer) ? utf8(s.ifcVer) : strdup("IFC4");
  traslazione[0] = s.isTraslazione ? s.X_vect : 0;
  traslazione[1] = s.isTraslazione ? s.Y_vect : 0;
  traslazione[2] = s.isTraslazione ? s.Z_vect : 0;
  return 1;
}

/* un tipo SEWER o NET apre una rete (valore = nome della rete); gli altri sono elementi */
int unmanagedAddElementToIFCModel(int tipo, const wch *valore, Settings s)
{
  if (!nomeModello || tipo < 0 || tipo >= T_COUNT) return 0;
  if (nElementi == capElementi) {
    capElementi = capElementi ? capElementi * 2 : 64;
    elementi = realloc(elementi, capElementi * sizeof(Elemento));
  }
  Elemento *e = &elementi[nElementi];
  e->tipo = tipo;
  e->valore = utf8(valore);
  e->rete = (tipo == T_SEWER || tipo == T_NET) ? -1 : reteCorrente;
  if (tipo == T_SEWER || tipo == T_NET) reteCorrente = nElementi;
  nElementi++;
  return 1;
}

int unmanagedFinalizeIFCModel(int tipo)
{
  reteCorrente = -1;
  return 1;
}

int unmanagedWriteIFC(const wch *file)
{
  if (!nomeModello) return 0;
  char *nome = utf8(file);
  FILE *f = fopen(nome, "w");
  free(nome);
  if (!f) return 0;
  char g[23], data[32];
  time_t t = time(NULL);
  strftime(data, sizeof data, "%Y-%m-%dT%H:%M:%S", localtime(&t));
  fputs("ISO-10303-21;\nHEADER;\nFILE_DESCRIPTION(('ViewDefinition [ReferenceView]'),'2;1');\nFILE_NAME(", f);
  scriviStringa(f, nomeModello); fprintf(f, ",'%s',(", data);
  scriviStringa(f, autore); fputs("),(", f);
  scriviStringa(f, organizzazione); fputs("),'cdifcrepository','CIVIL Design','');\nFILE_SCHEMA((", f);
  scriviStringa(f, schema); fputs("));\nENDSEC;\nDATA;\n", f);
  fputs("#1=IFCSIUNIT(*,.LENGTHUNIT.,$,.METRE.);\n#2=IFCUNITASSIGNMENT((#1));\n", f);
  fprintf(f, "#3=IFCCARTESIANPOINT((%.6f,%.6f,%.6f));\n", traslazione[0], traslazione[1], traslazione[2]);
  fputs("#4=IFCAXIS2PLACEMENT3D(#3,$,$);\n#5=IFCGEOMETRICREPRESENTATIONCONTEXT($,'Model',3,1.E-05,#4,$);\n", f);
  guid(g); fprintf(f, "#6=IFCPROJECT('%s',$,", g); scriviStringa(f, nomeModello); fputs(",$,$,$,$,(#5),#2);\n", f);
  fputs("#7=IFCLOCALPLACEMENT($,#4);\n", f);
  guid(g); fprintf(f, "#8=IFCSITE('%s',$,'Sito',$,$,#7,$,$,.ELEMENT.,$,$,$,$,$);\n", g);
  guid(g); fprintf(f, "#9=IFCRELAGGREGATES('%s',$,$,$,#6,(#8));\n", g);
  /* elementi da #100, reti (gruppi) da #100+n */
  int base = 100, nProdotti = 0;
  for (int i = 0; i < nElementi; i++) {
    Elemento *e = &elementi[i];
    guid(g);
    if (e->tipo == T_SEWER || e->tipo == T_NET) {
      fprintf(f, "#%d=IFCGROUP('%s',$,", base + i, g); scriviStringa(f, e->valore);
      fprintf(f, ",$,'%s');\n", nomiTipi[e->tipo]);
      continue;
    }
    nProdotti++;
    if (e->tipo == T_POINT || e->tipo == T_POLYLINE)
      fprintf(f, "#%d=IFCANNOTATION('%s',$,", base + i, g);
    else
      fprintf(f, "#%d=IFCBUILDINGELEMENTPROXY('%s',$,", base + i, g);
    scriviStringa(f, e->valore);
    fprintf(f, ",$,'%s',#7,$", nomiTipi[e->tipo]);
    if (e->tipo == T_POINT || e->tipo == T_POLYLINE) fputs(");\n", f);
    else { fputc(',', f); scriviStringa(f, e->valore); fputs(",.NOTDEFINED.);\n", f); }
  }
  int n = base + nElementi;
  for (int i = 0; i < nElementi; i++) {
    if (elementi[i].tipo != T_SEWER && elementi[i].tipo != T_NET) continue;
    int membri = 0;
    for (int j = 0; j < nElementi; j++) membri += elementi[j].rete == i;
    if (!membri) continue;
    guid(g); fprintf(f, "#%d=IFCRELASSIGNSTOGROUP('%s',$,$,$,(", n++, g);
    for (int j = 0, k = 0; j < nElementi; j++)
      if (elementi[j].rete == i) fprintf(f, "%s#%d", k++ ? "," : "", base + j);
    fprintf(f, "),$,#%d);\n", base + i);
  }
  if (nProdotti) {
    guid(g); fprintf(f, "#%d=IFCRELCONTAINEDINSPATIALSTRUCTURE('%s',$,$,$,(", n++, g);
    for (int j = 0, k = 0; j < nElementi; j++)
      if (elementi[j].tipo != T_SEWER && elementi[j].tipo != T_NET) fprintf(f, "%s#%d", k++ ? "," : "", base + j);
    fputs("),#8);\n", f);
  }
  fputs("ENDSEC;\nEND-ISO-10303-21;\n", f);
  return fclose(f) == 0;
}

int unmanagedFreeModel(void)
{
  libera();
  return 1;
}

/* ---------- importazione ---------- */

typedef struct { char *tipo; int n, esistenti; } TipoLetto;
static TipoLetto *tipiLetti;
static int nTipiLetti;

static int escluso(const char *t)
{
  static const char *nomi[] = { "IFCPROJECT", "IFCSITE", "IFCBUILDING", "IFCBUILDINGSTOREY", "IFCGROUP",
    "IFCPROPERTYSET", "IFCELEMENTQUANTITY", "IFCDISTRIBUTIONSYSTEM", NULL };
  size_t l = strlen(t);
  if (!strncmp(t, "IFCREL", 6) || (l > 4 && !strcmp(t + l - 4, "TYPE"))) return 1;
  for (int i = 0; nomi[i]; i++) if (!strcmp(t, nomi[i])) return 1;
  return 0;
}

/* il campo n (da 0) di una lista di argomenti STEP, senza apici; "" se manca */
static void campo(const char *a, int n, char *out, size_t max)
{
  int liv = 0, k = 0; size_t o = 0;
  out[0] = 0;
  for (const char *p = a; *p; p++) {
    if (*p == '\'') {
      p++;
      while (*p && !(*p == '\'' && p[1] != '\'')) {
        if (*p == '\'') p++;
        if (k == n && liv == 0 && o + 1 < max) out[o++] = *p;
        p++;
      }
      if (!*p) break;
      continue;
    }
    if (*p == '(') liv++;
    else if (*p == ')') liv--;
    else if (*p == ',' && liv == 0) { if (k++ == n) break; continue; }
    else if (k == n && liv == 0 && o + 1 < max && *p != ' ') out[o++] = *p;
  }
  out[o] = 0;
}

static void liberaLetti(void)
{
  for (int i = 0; i < nTipiLetti; i++) free(tipiLetti[i].tipo);
  free(tipiLetti); tipiLetti = NULL; nTipiLetti = 0;
}

int unmanagedReadIFC(const wch *file, Settings s, int *numero)
{
  liberaLetti();
  char *nome = utf8(file);
  FILE *f = fopen(nome, "rb");
  free(nome);
  if (!f) return 0;
  fseek(f, 0, SEEK_END); long l = ftell(f); fseek(f, 0, SEEK_SET);
  char *testo = malloc(l + 1);
  l = fread(testo, 1, l, f); testo[l] = 0;
  fclose(f);
  char *dati = strstr(testo, "DATA;");
  if (!strstr(testo, "ISO-10303-21;") || !dati) { free(testo); return 0; }
  /* istruzioni "#n=TIPO(argomenti);" separate da ';' fuori dalle stringhe */
  char *p = dati + 5;
  while (*p) {
    char *inizio = p;
    while (*p && *p != ';') { if (*p == '\'') { p++; while (*p && !(*p == '\'' && p[1] != '\'')) p += *p == '\'' ? 2 : 1; } if (*p) p++; }
    if (*p) *p++ = 0;
    char *uguale = strchr(inizio, '='), *par = uguale ? strchr(uguale, '(') : NULL;
    if (!par || !strchr(inizio, '#')) continue;
    char tipo[128]; size_t k = 0;
    for (char *q = uguale + 1; q < par && k + 1 < sizeof tipo; q++) if (*q > ' ') tipo[k++] = *q;
    tipo[k] = 0;
    char gid[64], ogg[256];
    campo(par + 1, 0, gid, sizeof gid);
    if (strlen(gid) != 22 || escluso(tipo)) continue;
    campo(par + 1, 4, ogg, sizeof ogg);
    int i = 0;
    while (i < nTipiLetti && strcmp(tipiLetti[i].tipo, tipo)) i++;
    if (i == nTipiLetti) {
      tipiLetti = realloc(tipiLetti, ++nTipiLetti * sizeof(TipoLetto));
      tipiLetti[i].tipo = strdup(tipo); tipiLetti[i].n = tipiLetti[i].esistenti = 0;
    }
    tipiLetti[i].n++;
    /* un elemento scritto da questa esportazione (ObjectType uno dei suoi tipi) c'è già nel disegno */
    for (int t = 0; t < T_COUNT; t++) if (!strcmp(ogg, nomiTipi[t])) { tipiLetti[i].esistenti++; break; }
  }
  free(testo);
  *numero = nTipiLetti;
  return 1;
}

int unmanagedGetIfcImpElementName(int i, wch *buf)
{
  if (i < 0 || i >= nTipiLetti) return 0;
  int k = 0;
  for (const char *p = tipiLetti[i].tipo; *p && k < 255; p++) buf[k++] = (unsigned char)*p;
  buf[k] = 0;
  return 1;
}

int unmanagedRemoveIfcImpElementName(int i)
{
  if (i < 0 || i >= nTipiLetti) return 0;
  free(tipiLetti[i].tipo);
  memmove(&tipiLetti[i], &tipiLetti[i + 1], (nTipiLetti - i - 1) * sizeof(TipoLetto));
  nTipiLetti--;
  return 1;
}

int unmanagedSetIfcImpElementName(int i, const wch *nome)
{
  if (i < 0 || i >= nTipiLetti) return 0;
  free(tipiLetti[i].tipo);
  tipiLetti[i].tipo = utf8(nome);
  return 1;
}

int unmanagedGetIfcElementsCount(int *esistenti, int *nuovi)
{
  *esistenti = *nuovi = 0;
  for (int i = 0; i < nTipiLetti; i++) {
    *esistenti += tipiLetti[i].esistenti;
    *nuovi += tipiLetti[i].n - tipiLetti[i].esistenti;
  }
  return 1;
}

int unmanagedImportIfcModel(Settings s)
{
  int esistenti, nuovi;
  unmanagedGetIfcElementsCount(&esistenti, &nuovi);
  printf("Importazione IFC (nessuna entità creata dal sostituto): %d elementi esistenti (proprietà %s, geometria %s), %d nuovi (%s), rappresentazione %s\n",
         esistenti, s.importExistProp ? "aggiornate" : "invariate", s.importExistGeom ? "aggiornata" : "invariata",
         nuovi, s.importNew ? "da creare" : "ignorati", s.import3DRepresentionType ? "Tessellation" : "Brep");
  for (int i = 0; i < nTipiLetti; i++)
    printf("  %s: %d\n", tipiLetti[i].tipo, tipiLetti[i].n);
  fflush(stdout);
  return 1;
}
