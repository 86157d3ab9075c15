/* Stand-in for TestDll2005.dll, the cartographic transformation library of the drone survey part
   (015): points converted between cartographic systems given by their codes, and the geoids set
   for origin and destination. Systems: "WGS84" (or EPSG 4326), geographic, x longitude and y
   latitude in degrees; UTM zones on WGS84, "UTM32N", "WGS84 UTM 33S", EPSG 326zz / 327zz, x east
   and y north in metres. Heights pass unchanged (no geoid grids here: the geoid settings are only
   recorded). Strings come as UTF-16. */
#include <math.h>
#include "sistemi.h"

typedef struct { double x, y, z; } PtMgd;

typedef struct { char code[64]; char grid[260]; int interp, unit, set; } Geoid;
static Geoid geoids[2];
static int loaded;

/* 0 geographic, +zone north, -zone south; 99 unknown */
static int parse_system_w(const uint16_t *w)
{
    char s[64];
    to_ascii(w, s, sizeof s);
    return parse_system(s);
}

/* Transverse Mercator on WGS84 (Krueger series, third order in n) */
static const double A_ = 6378137.0, F_ = 1 / 298.257223563, K0 = 0.9996;
#define DEG (M_PI / 180)

static void series(double *n, double *A, double al[3], double be[3], double de[3])
{
    double n1 = F_ / (2 - F_), n2 = n1 * n1, n3 = n2 * n1;
    *n = n1;
    *A = A_ / (1 + n1) * (1 + n2 / 4 + n2 * n2 / 64);
    al[0] = n1 / 2 - 2 * n2 / 3 + 5 * n3 / 16; al[1] = 13 * n2 / 48 - 3 * n3 / 5; al[2] = 61 * n3 / 240;
    be[0] = n1 / 2 - 2 * n2 / 3 + 37 * n3 / 96; be[1] = n2 / 48 + n3 / 15; be[2] = 17 * n3 / 480;
    de[0] = 2 * n1 - 2 * n2 / 3 - 2 * n3; de[1] = 7 * n2 / 3 - 8 * n3 / 5; de[2] = 56 * n3 / 15;
}

static void geo_to_utm(int zone, double lon, double lat, double *e, double *nn)
{
    double n, A, al[3], be[3], de[3], c, t, xi, eta, E, N;
    int j;
    series(&n, &A, al, be, de);
    c = 2 * sqrt(n) / (1 + n);
    t = sinh(atanh(sin(lat * DEG)) - c * atanh(c * sin(lat * DEG)));
    lon = (lon - (abs(zone) * 6 - 183)) * DEG;
    xi = atan(t / cos(lon));
    eta = atanh(sin(lon) / sqrt(1 + t * t));
    E = eta; N = xi;
    for (j = 1; j <= 3; j++) {
        E += al[j - 1] * cos(2 * j * xi) * sinh(2 * j * eta);
        N += al[j - 1] * sin(2 * j * xi) * cosh(2 * j * eta);
    }
    *e = 500000 + K0 * A * E;
    *nn = (zone < 0 ? 10000000 : 0) + K0 * A * N;
}

static void utm_to_geo(int zone, double e, double nn, double *lon, double *lat)
{
    double n, A, al[3], be[3], de[3], xi, eta, xi1, eta1, chi, phi;
    int j;
    series(&n, &A, al, be, de);
    xi = (nn - (zone < 0 ? 10000000 : 0)) / (K0 * A);
    eta = (e - 500000) / (K0 * A);
    xi1 = xi; eta1 = eta;
    for (j = 1; j <= 3; j++) {
        xi1 -= be[j - 1] * sin(2 * j * xi) * cosh(2 * j * eta);
        eta1 -= be[j - 1] * cos(2 * j * xi) * sinh(2 * j * eta);
    }
    chi = asin(sin(xi1) / cosh(eta1));
    phi = chi;
    for (j = 1; j <= 3; j++) phi += de[j - 1] * sin(2 * j * chi);
    *lat = phi / DEG;
    *lon = (abs(zone) * 6 - 183) + atan2(sinh(eta1), cos(xi1)) / DEG;
}

int LoadTrasLibs(void) { loaded = 1; return 1; }

int TrasformaPtArrayOnGeoids(const uint16_t *sistemaIn, const uint16_t *sistemaOut, int n, PtMgd *pts)
{
    int in = parse_system_w(sistemaIn), out = parse_system_w(sistemaOut), i;
    if (in == 99 || out == 99 || n < 0 || (n > 0 && !pts)) return 0;
    for (i = 0; i < n; i++) {
        double lon = pts[i].x, lat = pts[i].y;
        if (in != 0) utm_to_geo(in, pts[i].x, pts[i].y, &lon, &lat);
        if (out != 0) geo_to_utm(out, lon, lat, &pts[i].x, &pts[i].y);
        else { pts[i].x = lon; pts[i].y = lat; }
    }
    return 1;
}

/* records the geoid of the origin (0) or the destination (1): 1 done, -1 error */
int SetGeoid(int source, const uint16_t *geoidcode, const uint16_t *gridfullpath, int tipoInterp, int unita)
{
    Geoid *g;
    if (source < 0 || source > 1 || tipoInterp < 0 || tipoInterp > 4 || unita < 0 || unita > 2) return -1;
    g = &geoids[source];
    to_ascii(geoidcode, g->code, sizeof g->code);
    to_ascii(gridfullpath, g->grid, sizeof g->grid);
    g->interp = tipoInterp;
    g->unit = unita;
    g->set = 1;
    return 1;
}

void LiberaTutto(void) { memset(geoids, 0, sizeof geoids); loaded = 0; }
