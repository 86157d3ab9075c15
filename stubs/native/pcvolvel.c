/* Stand-in for pcvolvel.arx, the CAD-side module that computes the cut and fill volumes between a
   design MESH and a terrain model (DTM) made of the 3DFACEs of one layer (part 002, CDBIM_BIMVOL).
   CalculateMeshDTMVolume(mesh handle, DTM layer) reads the drawing through the CAD stand-in's
   programming interface (Quatania.CADFactoryMgd.CadArx, reached through the Mono runtime the module
   is loaded in), takes the upward-facing faces of the mesh as the design surface and, where they
   lie over DTM faces, integrates the height difference: design below terrain is cut ("Sterro"),
   above is fill ("Riporto"), within 1 cm is neutral ("Neutro"). For each kind with an area it draws a
   MESH of the pieces (at the design height) on layer CD-VOLUMI with xdata CD_BIM_VOLUME
   [1000 "Mesh", 1005 mesh handle, 1000 "DTM", 1000 layer, 1000 "Tipo", 1000 kind, 1000 "Volume",
   1040 m3, 1000 "Area", 1040 m2], and returns how many it drew; -1 when the mesh or the DTM has no
   faces, or they do not overlap.
   What it does NOT do: the mesh's downward and vertical faces (a closed solid's bottom and sides)
   are not used, terrain outside the DTM faces is not extrapolated, and no volume body (solid) is
   built: the pieces are flat-shaded faces of the design surface. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <math.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

typedef uint16_t wch;
typedef struct { double x, y, z; } P3;
typedef struct { P3 v[3]; } Tri;
typedef struct { Tri *t; int n, cap; } Tris;

/* ---- the CAD stand-in through the Mono embedding interface ---- */
static void *(*m_domain_get)(void);
static void *(*m_type_from_name)(char *, void *);
static void *(*m_class_from_type)(void *);
static void *(*m_method)(void *, const char *, int);
static void *(*m_invoke)(void *, void *, void **, void **);
static void *(*m_string_new)(void *, const char *);
static char *(*m_to_utf8)(void *);
static void (*m_free)(void *);
static void *cad_class;

static int cad_init(void)
{
  if (cad_class)
    return 1;
  m_domain_get = dlsym(RTLD_DEFAULT, "mono_domain_get");
  m_type_from_name = dlsym(RTLD_DEFAULT, "mono_reflection_type_from_name");
  m_class_from_type = dlsym(RTLD_DEFAULT, "mono_class_from_mono_type");
  m_method = dlsym(RTLD_DEFAULT, "mono_class_get_method_from_name");
  m_invoke = dlsym(RTLD_DEFAULT, "mono_runtime_invoke");
  m_string_new = dlsym(RTLD_DEFAULT, "mono_string_new");
  m_to_utf8 = dlsym(RTLD_DEFAULT, "mono_string_to_utf8");
  m_free = dlsym(RTLD_DEFAULT, "mono_free");
  if (!m_domain_get || !m_type_from_name || !m_class_from_type || !m_method || !m_invoke || !m_string_new || !m_to_utf8 || !m_free)
    return 0;
  char nome[] = "Quatania.CADFactoryMgd.CadArx, Quatania";
  void *t = m_type_from_name(nome, NULL);
  cad_class = t ? m_class_from_type(t) : NULL;
  return cad_class != NULL;
}

/* calls a static string method of CadArx with one string; the result is malloc'ed (or NULL) */
static char *cad(const char *metodo, const char *arg)
{
  void *m = m_method(cad_class, metodo, 1), *exc = NULL;
  if (!m)
    return NULL;
  void *args[1] = { m_string_new(m_domain_get(), arg) };
  void *r = m_invoke(m, NULL, args, &exc);
  if (exc || !r)
    return NULL;
  char *u = m_to_utf8(r), *s = strdup(u);
  m_free(u);
  return s;
}

static void a_utf8(const wch *s, char *out, int n)
{
  int k = 0;
  for (; s && *s && k + 4 < n; s++)
  {
    unsigned c = *s;
    if (c < 0x80) out[k++] = (char)c;
    else if (c < 0x800) { out[k++] = (char)(0xC0 | c >> 6); out[k++] = (char)(0x80 | (c & 63)); }
    else { out[k++] = (char)(0xE0 | c >> 12); out[k++] = (char)(0x80 | (c >> 6 & 63)); out[k++] = (char)(0x80 | (c & 63)); }
  }
  out[k] = 0;
}

/* ---- geometry ---- */
static void aggiungi(Tris *l, P3 a, P3 b, P3 c)
{
  if (l->n == l->cap)
    l->t = realloc(l->t, (l->cap = l->cap ? 2 * l->cap : 64) * sizeof(Tri));
  l->t[l->n].v[0] = a; l->t[l->n].v[1] = b; l->t[l->n].v[2] = c;
  l->n++;
}

/* faces "x y z x y z ..." one a line, as triangle fans; solo_su: only upward-facing faces */
static void leggi_facce(const char *testo, Tris *l, int solo_su)
{
  const char *r = testo;
  while (r && *r)
  {
    P3 p[64];
    int n = 0;
    char *fine;
    const char *eol = strchr(r, '\n');
    while (n < 64)
    {
      double x = strtod(r, &fine);
      if (fine == r || (eol && fine > eol)) break;
      p[n].x = x; r = fine;
      p[n].y = strtod(r, &fine); r = fine;
      p[n].z = strtod(r, &fine); r = fine;
      n++;
    }
    if (n > 3 && p[n - 1].x == p[n - 2].x && p[n - 1].y == p[n - 2].y && p[n - 1].z == p[n - 2].z)
      n--; /* 3DFACE with the fourth corner on the third */
    for (int i = 1; i + 1 < n; i++)
    {
      double nz = (p[i].x - p[0].x) * (p[i + 1].y - p[0].y) - (p[i].y - p[0].y) * (p[i + 1].x - p[0].x);
      if (fabs(nz) < 1e-12 || (solo_su && nz < 0))
        continue;
      if (nz > 0) aggiungi(l, p[0], p[i], p[i + 1]);
      else aggiungi(l, p[0], p[i + 1], p[i]); /* counter-clockwise in plan */
    }
    r = eol ? eol + 1 : NULL;
  }
}

/* z = a x + b y + c of the triangle's plane */
static void piano(const Tri *t, double *a, double *b, double *c)
{
  double ux = t->v[1].x - t->v[0].x, uy = t->v[1].y - t->v[0].y, uz = t->v[1].z - t->v[0].z;
  double vx = t->v[2].x - t->v[0].x, vy = t->v[2].y - t->v[0].y, vz = t->v[2].z - t->v[0].z;
  double nx = uy * vz - uz * vy, ny = uz * vx - ux * vz, nz = ux * vy - uy * vx;
  *a = -nx / nz; *b = -ny / nz; *c = t->v[0].z - *a * t->v[0].x - *b * t->v[0].y;
}

/* keeps the part of the polygon where a x + b y + c >= 0 */
static int taglia(P3 *p, int n, double a, double b, double c, P3 *out)
{
  int k = 0;
  for (int i = 0; i < n; i++)
  {
    P3 s = p[i], e = p[(i + 1) % n];
    double ds = a * s.x + b * s.y + c, de = a * e.x + b * e.y + c;
    if (ds >= 0) out[k++] = s;
    if ((ds >= 0) != (de >= 0))
    {
      double t = ds / (ds - de);
      out[k].x = s.x + t * (e.x - s.x); out[k].y = s.y + t * (e.y - s.y); out[k].z = 0; k++;
    }
  }
  return k;
}

static double area_centro(P3 *p, int n, double *cx, double *cy)
{
  double a = 0, x = 0, y = 0;
  for (int i = 0; i < n; i++)
  {
    P3 s = p[i], e = p[(i + 1) % n];
    double w = s.x * e.y - e.x * s.y;
    a += w; x += (s.x + e.x) * w; y += (s.y + e.y) * w;
  }
  a /= 2;
  if (fabs(a) > 1e-12) { *cx = x / (6 * a); *cy = y / (6 * a); }
  return a;
}

typedef struct { double volume, area; char *facce; size_t len, cap; } Esito;

static void scrivi_faccia(Esito *e, P3 *p, int n, double am, double bm, double cm)
{
  char buf[128];
  for (int i = -1; i <= n; i++)
  {
    int k = i < 0 ? snprintf(buf, sizeof buf, "94") : i == n ? snprintf(buf, sizeof buf, "\n")
          : snprintf(buf, sizeof buf, " %.6f %.6f %.6f", p[i].x, p[i].y, am * p[i].x + bm * p[i].y + cm);
    if (e->len + k + 1 > e->cap)
      e->facce = realloc(e->facce, e->cap = 2 * (e->cap + k + 256));
    memcpy(e->facce + e->len, buf, k + 1);
    e->len += k;
  }
}

int CalculateMeshDTMVolume(const wch *handleMesh, const wch *layerDTM)
{
  char handle[256], layer[1024];
  a_utf8(handleMesh, handle, sizeof handle);
  a_utf8(layerDTM, layer, sizeof layer);
  if (!cad_init())
    return -1;
  Tris mesh = { 0 }, dtm = { 0 };
  char *t = cad("Facce", handle);
  leggi_facce(t, &mesh, 1);
  free(t);
  t = cad("FacceLayer", layer);
  leggi_facce(t, &dtm, 0);
  free(t);
  Esito es[3] = { { 0 } }; /* Sterro, Riporto, Neutro */
  for (int i = 0; i < mesh.n; i++)
  {
    double am, bm, cm;
    piano(&mesh.t[i], &am, &bm, &cm);
    for (int j = 0; j < dtm.n; j++)
    {
      P3 poly[16], tmp[16];
      int n = 3;
      memcpy(poly, mesh.t[i].v, sizeof(Tri));
      for (int k = 0; k < 3 && n > 2; k++) /* inside each edge of the DTM triangle */
      {
        P3 s = dtm.t[j].v[k], e = dtm.t[j].v[(k + 1) % 3];
        n = taglia(poly, n, -(e.y - s.y), e.x - s.x, (e.y - s.y) * s.x - (e.x - s.x) * s.y, tmp);
        memcpy(poly, tmp, n * sizeof(P3));
      }
      if (n < 3)
        continue;
      double at, bt, ct;
      piano(&dtm.t[j], &at, &bt, &ct);
      double a = am - at, b = bm - bt, c = cm - ct; /* design minus terrain */
      double dmax = 0;
      for (int k = 0; k < n; k++)
        dmax = fmax(dmax, fabs(a * poly[k].x + b * poly[k].y + c));
      for (int segno = 1; segno >= -1; segno -= 2)
      {
        P3 parte[16];
        int m = dmax <= 0.01 ? (segno > 0 ? n : 0) : taglia(poly, n, segno * a, segno * b, segno * c, parte);
        if (dmax <= 0.01) memcpy(parte, poly, n * sizeof(P3));
        double cx = 0, cy = 0, ar = m > 2 ? area_centro(parte, m, &cx, &cy) : 0;
        if (ar < 1e-9)
          continue;
        Esito *e = &es[dmax <= 0.01 ? 2 : segno > 0 ? 1 : 0];
        e->area += ar;
        e->volume += ar * fabs(a * cx + b * cy + c);
        scrivi_faccia(e, parte, m, am, bm, cm);
      }
    }
  }
  free(mesh.t);
  free(dtm.t);
  static const char *tipi[3] = { "Sterro", "Riporto", "Neutro" };
  static const int colori[3] = { 1, 3, 8 };
  int disegnati = 0;
  for (int k = 0; k < 3; k++)
  {
    if (es[k].area <= 0)
      continue;
    size_t n = es[k].len + strlen(handle) + strlen(layer) + 512;
    char *s = malloc(n);
    snprintf(s, n, "0 10044\n8 CD-VOLUMI\n62 %d\n%s1001 CD_BIM_VOLUME\n1000 Mesh\n1005 %s\n1000 DTM\n1000 %s\n"
             "1000 Tipo\n1000 %s\n1000 Volume\n1040 %.6f\n1000 Area\n1040 %.6f\n",
             colori[k], es[k].facce, handle, layer, tipi[k], tipi[k] == tipi[2] ? 0.0 : es[k].volume, es[k].area);
    free(cad("Crea", s));
    free(s);
    free(es[k].facce);
    disegnati++;
  }
  return disegnati > 0 ? disegnati : -1;
}
