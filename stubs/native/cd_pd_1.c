/* Stand-in for cd_pd_1.arx, the CAD-side module of the alignment dimensioning (part 010, CDQtr).
   It reads and writes the dimensioning styles, <style>.srt in its own folder (the CD folder), from
   the structures the managed side passes, and keeps the last style read or written as the one the
   dimensioning uses.
   What it does NOT do: it draws nothing. unmanagedQuotaTracciato takes the call, prints what it
   was asked (alignment, dimension style, layer of the style, start numbers), dimensions no element
   (returns 0) and gives the numbering counters back unchanged.
   The .srt format is this stand-in's own: text, a "[BLOCK]" line for each structure (TR, RET, AR,
   CLO, PAR, ALT), then one "field=value" line for each of its fields; fields that are missing keep
   the value the caller passed. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <locale.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

typedef uint16_t wch; /* UTF-16: the managed side marshals LPWStr and ByValTStr (Unicode) so */

/* The fields of the structures of MultiEntityQtr.cs, in order: name:i int, name:d double, name:sN
   N UTF-16 characters (the last one the terminating null). */
#define C6 \
  "ym_disegna:i ym_qy:i ym_qa:i ym_sco_qy:d ym_sco_qa:d ym_tipolinea:s256 ym_ab_dtroy:i " \
  "ym_dtroy:d tg_disegna:i tg_qtang:i tg_qat:i tg_sco_qtang:d tg_sco_qat:d " \
  "tg_tipolinea:s256 tg_estt:d qt_q:i q_qn:i q_qnt:s11 q_qa:i q_qat:s11 q_ql:i q_qlt:s11 " \
  "q_qaf:i q_qaft:s11 q_qs:i q_qst:s11 qt_tab:i tab_tn:i tab_tnt:s11 tab_ta:i tab_tat:s11 " \
  "tab_tl:i tab_tlt:s11 tab_taf:i tab_taft:s11 tab_ts:i tab_tst:s11 tab_ttl:i tab_ttlt:s11 " \
  "tab_ttc:i tab_ttct:s11 tab_txi:i tab_txit:s11 tab_tyi:i tab_tyit:s11 tab_tx:i " \
  "tab_txt:s11 tab_ty:i tab_tyt:s11 tab_txm:i tab_txmt:s11 tab_tr:i tab_trt:s11 tab_tf:i " \
  "tab_tft:s11 tab_tt:i tab_ttt:s11 tab_tc:i tab_tct:s11 tab_rif:i"

static const char *const blocchi[6] = { "TR", "RET", "AR", "CLO", "PAR", "ALT" };
static const char *const layout[6] = {
  "layer:s256 h_testi_tab:d h_sim:d h_testi_tr:d decimali:i tipo_prog:i solid_tab:i "
  "tab_su_dis:i tab_su_punto:i pa_vert_quotav:i pa_vert_simb:s2 pa_vert_prefisso:s11 "
  "pa_vert_num_iniziale_OLD:i pa_vert_primo_pt:i pa_vert_ultimo_pt:i pa_vert_tab_coord:i "
  "pa_tg_disegna:i pa_tg_tipolinea:s256 pa_tg_estensione:d pa_tg_punti_tan:i pa_tg_simb:s2 "
  "pa_tg_quota_prog:i pa_tg_progi:d pa_quota_ang_vert:i pa_quota_tangenti:i "
  "pa_quota_rettifili:i pa_quota_dist_vert:i pa_quota_sco_ang_vert:d pa_quota_sco_tanvert:d "
  "pa_quota_sco_dist_vert:d el_arco:i el_clotoide:i el_parabola:i el_rettifilo:i "
  "el_altimetria:i el_curva_completa:i el_intero_tracciato:i it_tipolinea:s256 "
  "it_trunc_len:d it_rettRadius_prefix:s64 it_arcRadius_prefix:s64 it_clotA_prefix:s64 "
  "it_parLen_prefix:s64",
  "d_dis:i d_l:i d_lt:s11 d_ang:i d_angt:s11 t_tab:i t_l:i t_lt:s11 t_ang:i t_angt:s11 "
  "t_xi:i t_xit:s11 t_yi:i t_yit:s11 t_xf:i t_xft:s11 t_yf:i t_yft:s11",
  "c_qc:i c_simb:s2 c_tabc:i c_prefisso:s11 r_drag:i r_qrag:i r_sco_qrag:d r_qac:i "
  "r_sco_qac:d r_tipolinea:s256 r_ab_tror:i r_tror:d t_dtang:i t_qtang:i t_sco_qtang:d "
  "t_qat:i t_sco_qat:d t_tipolinea:s256 t_estensione:d dis:i dis_r:i dis_rt:s11 dis_ac:i "
  "dis_act:s11 dis_t:i dis_tt:s11 dis_s:i dis_st:s11 dis_f:i dis_ft:s11 dis_corda:i "
  "dis_cordat:s11 tab:i tab_r:i tab_rt:s11 tab_ac:i tab_act:s11 tab_t:i tab_tt:s11 tab_s:i "
  "tab_st:s11 tab_f:i tab_ft:s11 tab_corda:i tab_cordat:s11 tab_H:i tab_Ht:s11 tab_v1:i "
  "tab_v1t:s11 tab_f20m:i tab_f20mt:s11 tab_rifn:i tab_rifc:i tab_rifv:i",
  C6, C6,
  "offset:d largTacca:d layer:s256 liv_dq:i liv_dqt:s11 liv_ll:i liv_llt:s11 liv_pend:i "
  "liv_pendt:s11 vx_simb:s2 vx_prog:i vx_progt:s11 vx_quota:i vx_quotat:s11 vx_pendEnt:i "
  "vx_pendEntt:s11 vx_pendUsc:i vx_pendUsct:s11 vx_varPend:i vx_varPendt:s11 vx_r:i "
  "vx_rt:s11 vx_tang:i vx_tangt:s11 vx_freccia:i vx_frecciat:s11 vx_progi_curva:i "
  "vx_progi_curvat:s11 vx_progf_curva:i vx_progf_curvat:s11"
};

typedef struct { char nome[40]; char tipo; int n; size_t off; } Campo;

/* the next field after *p; the offsets follow the sequential layout: each field at a multiple of
   its alignment (int 4, double 8, character 2). 0 at the end. */
static int prossimo(const char **p, Campo *c, size_t *fine)
{
  char t[8];
  int len;
  if (sscanf(*p, " %39[^:]:%7s%n", c->nome, t, &len) != 2)
    return 0;
  *p += len;
  c->tipo = t[0];
  c->n = c->tipo == 's' ? atoi(t + 1) : 1;
  size_t al = c->tipo == 'i' ? 4 : c->tipo == 'd' ? 8 : 2;
  c->off = (*fine + al - 1) / al * al;
  *fine = c->off + (c->tipo == 's' ? (size_t)(2 * c->n) : al);
  return 1;
}

static size_t dimensione(const char *l)
{
  Campo c;
  size_t fine = 0, al = strstr(l, ":d") ? 8 : 4;
  while (prossimo(&l, &c, &fine))
    ;
  return (fine + al - 1) / al * al;
}

static void a_utf8(const wch *s, int n, char *out)
{
  for (int i = 0; i < n && s[i]; i++)
  {
    unsigned c = s[i];
    if (c < 0x80)
      *out++ = (char)c;
    else if (c < 0x800)
    {
      *out++ = (char)(0xC0 | c >> 6);
      *out++ = (char)(0x80 | (c & 0x3F));
    }
    else
    {
      *out++ = (char)(0xE0 | c >> 12);
      *out++ = (char)(0x80 | (c >> 6 & 0x3F));
      *out++ = (char)(0x80 | (c & 0x3F));
    }
  }
  *out = 0;
}

static void da_utf8(const char *s, wch *out, int n)
{
  const unsigned char *u = (const unsigned char *)s;
  int i = 0;
  while (*u && i < n - 1)
  {
    unsigned c = *u++;
    int seguono = c >= 0xE0 ? 2 : c >= 0xC0 ? 1 : 0;
    c &= seguono == 2 ? 0x0F : seguono == 1 ? 0x1F : 0xFF;
    while (seguono-- > 0 && *u)
      c = c << 6 | (*u++ & 0x3F);
    out[i++] = (wch)c;
  }
  out[i] = 0;
}

/* <cartella di questo modulo><stile>.srt */
static int percorso(const wch *stile, char *out, size_t n)
{
  Dl_info info;
  char nome[1024];
  if (!stile || !dladdr((void *)percorso, &info) || !info.dli_fname)
    return 0;
  const char *barra = strrchr(info.dli_fname, '/');
  a_utf8(stile, 255, nome);
  snprintf(out, n, "%.*s%s.srt", barra ? (int)(barra - info.dli_fname + 1) : 0, info.dli_fname, nome);
  return nome[0] != 0;
}

/* lo stile usato dalla quotatura: l'ultimo letto o scritto */
static unsigned char stato[6][4096];
static int statoValido;

static void memorizza(void *const s[6])
{
  for (int b = 0; b < 6; b++)
    memcpy(stato[b], s[b], dimensione(layout[b]));
  statoValido = 1;
}

int unmanagedLeggiStile(const wch *stile, void *tr, void *ret, void *ar, void *clo, void *par, void *alt)
{
  void *const s[6] = { tr, ret, ar, clo, par, alt };
  char file[2048], riga[2048];
  FILE *f;
  if (!percorso(stile, file, sizeof file) || !(f = fopen(file, "r")))
    return 0;
  locale_t c = newlocale(LC_NUMERIC_MASK, "C", (locale_t)0), prima = uselocale(c);
  int b = -1;
  while (fgets(riga, sizeof riga, f))
  {
    riga[strcspn(riga, "\r\n")] = 0;
    char *uguale = strchr(riga, '=');
    if (riga[0] == '[')
    {
      b = -1;
      for (int i = 0; i < 6; i++)
        if (!strncmp(riga + 1, blocchi[i], strlen(blocchi[i])) && riga[1 + strlen(blocchi[i])] == ']')
          b = i;
    }
    else if (b >= 0 && uguale)
    {
      *uguale = 0;
      const char *l = layout[b];
      Campo k;
      size_t fine = 0;
      while (prossimo(&l, &k, &fine))
        if (!strcmp(k.nome, riga))
        {
          unsigned char *p = (unsigned char *)s[b] + k.off;
          if (k.tipo == 'i')
          {
            int v = (int)strtol(uguale + 1, NULL, 10);
            memcpy(p, &v, sizeof v);
          }
          else if (k.tipo == 'd')
          {
            double v = strtod(uguale + 1, NULL);
            memcpy(p, &v, sizeof v);
          }
          else
            da_utf8(uguale + 1, (wch *)p, k.n);
        }
    }
  }
  uselocale(prima);
  freelocale(c);
  fclose(f);
  memorizza(s);
  return 1;
}

int unmanagedSetStructures(const wch *stile, void *tr, void *ret, void *ar, void *clo, void *par, void *alt)
{
  void *const s[6] = { tr, ret, ar, clo, par, alt };
  char file[2048], testo[1024];
  FILE *f;
  if (!percorso(stile, file, sizeof file) || !(f = fopen(file, "w")))
    return 0;
  locale_t c = newlocale(LC_NUMERIC_MASK, "C", (locale_t)0), prima = uselocale(c);
  for (int b = 0; b < 6; b++)
  {
    const char *l = layout[b];
    Campo k;
    size_t fine = 0;
    fprintf(f, "[%s]\n", blocchi[b]);
    while (prossimo(&l, &k, &fine))
    {
      const unsigned char *p = (const unsigned char *)s[b] + k.off;
      if (k.tipo == 'i')
      {
        int v;
        memcpy(&v, p, sizeof v);
        fprintf(f, "%s=%d\n", k.nome, v);
      }
      else if (k.tipo == 'd')
      {
        double v;
        memcpy(&v, p, sizeof v);
        fprintf(f, "%s=%.15g\n", k.nome, v);
      }
      else
      {
        wch w[256];
        memcpy(w, p, 2 * k.n);
        a_utf8(w, k.n, testo);
        fprintf(f, "%s=%s\n", k.nome, testo);
      }
    }
  }
  uselocale(prima);
  freelocale(c);
  int ok = fclose(f) == 0;
  memorizza(s);
  return ok;
}

int unmanagedQuotaTracciato(const wch *handle, const wch *dimstyle, int *ni_vx, int *ni_cen)
{
  static const wch vuoto[1] = { 0 };
  char h[1024], d[1024], layer[1024];
  a_utf8(handle ? handle : vuoto, 255, h);
  a_utf8(dimstyle ? dimstyle : vuoto, 255, d);
  a_utf8((const wch *)stato[0], statoValido ? 256 : 0, layer);
  printf("cd_pd_1.arx (stand-in): tracciato %s, stile di quota \"%s\", layer \"%s\", vertici da %d, "
         "centri da %d: nessun elemento disegnato\n", h, d, layer, ni_vx ? *ni_vx : 0, ni_cen ? *ni_cen : 0);
  fflush(stdout);
  return 0;
}
