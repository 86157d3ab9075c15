/*
 * Declares plain value types that the interop marshaler copies field by field into fixed-size
 * unmanaged blocks and back. Each type uses sequential layout with UTF-16 strings, so the order of
 * the fields, their marshaled kinds and each inline string's SizeConst together set the byte
 * offsets any unmanaged counterpart must match. The only field kinds are 32-bit ints, 64-bit
 * doubles and inline character buffers, and no type nests another, so each type can be marshaled
 * on its own. There is no logic here: callers fill the fields and the marshaler moves them.
 */
using System.Runtime.InteropServices;

namespace CDQtr

{
    /// <summary>
    /// Sequential layout means the order of the fields below is the binary layout, so inserting,
    /// removing or reordering one shifts every later offset. CharSet.Unicode makes each ByValTStr
    /// character two bytes wide.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]

    public struct C6_MGD

    {

        /// <summary>
        /// With the default packing of 8, the three ints take offsets 0, 4 and 8, and ym_sco_qy is
        /// padded up to offset 16 because a double aligns on 8 bytes.
        /// </summary>
        [MarshalAs(UnmanagedType.I4)] public int ym_disegna;

        [MarshalAs(UnmanagedType.I4)] public int ym_qy;

        [MarshalAs(UnmanagedType.I4)] public int ym_qa;

        /// <summary>
        /// Moving a double next to an odd number of ints changes the padding, and with it every
        /// offset after it.
        /// </summary>
        [MarshalAs(UnmanagedType.R8)] public double ym_sco_qy;

        [MarshalAs(UnmanagedType.R8)] public double ym_sco_qa;

        /// <summary>
        /// A 256-character inline buffer takes 512 bytes here, from offset 32 to 544. SizeConst
        /// counts the terminating null, so at most 255 characters reach unmanaged memory.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)] public string ym_tipolinea;

        [MarshalAs(UnmanagedType.I4)] public int ym_ab_dtroy;

        /// <summary>
        /// Follows ym_ab_dtroy at 544 and is padded from 548 up to 552.
        /// </summary>
        [MarshalAs(UnmanagedType.R8)] public double ym_dtroy;

        [MarshalAs(UnmanagedType.I4)] public int tg_disegna;

        [MarshalAs(UnmanagedType.I4)] public int tg_qtang;

        [MarshalAs(UnmanagedType.I4)] public int tg_qat;

        [MarshalAs(UnmanagedType.R8)] public double tg_sco_qtang;

        [MarshalAs(UnmanagedType.R8)] public double tg_sco_qat;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)] public string tg_tipolinea;

        [MarshalAs(UnmanagedType.R8)] public double tg_estt;

        /// <summary>
        /// qt_q stands alone. The q_ fields after it come in pairs: an int and then an 11-character
        /// string whose name adds t to the same stem.
        /// </summary>
        [MarshalAs(UnmanagedType.I4)] public int qt_q;

        [MarshalAs(UnmanagedType.I4)] public int q_qn;

        /// <summary>
        /// 11 UTF-16 characters take 22 bytes, and one of them is the terminator, so at most 10
        /// characters of text fit.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 11)] public string q_qnt;

        [MarshalAs(UnmanagedType.I4)] public int q_qa;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 11)] public string q_qat;

        [MarshalAs(UnmanagedType.I4)] public int q_ql;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 11)] public string q_qlt;

        [MarshalAs(UnmanagedType.I4)] public int q_qaf;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 11)] public string q_qaft;

        [MarshalAs(UnmanagedType.I4)] public int q_qs;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 11)] public string q_qst;

        /// <summary>
        /// Like qt_q, qt_tab has no text partner. From tab_tn to tab_tc every int is again followed
        /// by its t-suffixed string.
        /// </summary>
        [MarshalAs(UnmanagedType.I4)] public int qt_tab;

        [MarshalAs(UnmanagedType.I4)] public int tab_tn;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 11)] public string tab_tnt;

        [MarshalAs(UnmanagedType.I4)] public int tab_ta;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 11)] public string tab_tat;

        [MarshalAs(UnmanagedType.I4)] public int tab_tl;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 11)] public string tab_tlt;

        [MarshalAs(UnmanagedType.I4)] public int tab_taf;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 11)] public string tab_taft;

        [MarshalAs(UnmanagedType.I4)] public int tab_ts;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 11)] public string tab_tst;

        [MarshalAs(UnmanagedType.I4)] public int tab_ttl;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 11)] public string tab_ttlt;

        [MarshalAs(UnmanagedType.I4)] public int tab_ttc;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 11)] public string tab_ttct;

        [MarshalAs(UnmanagedType.I4)] public int tab_txi;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 11)] public string tab_txit;

        [MarshalAs(UnmanagedType.I4)] public int tab_tyi;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 11)] public string tab_tyit;

        [MarshalAs(UnmanagedType.I4)] public int tab_tx;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 11)] public string tab_txt;

        [MarshalAs(UnmanagedType.I4)] public int tab_ty;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 11)] public string tab_tyt;

        [MarshalAs(UnmanagedType.I4)] public int tab_txm;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 11)] public string tab_txmt;

        [MarshalAs(UnmanagedType.I4)] public int tab_tr;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 11)] public string tab_trt;

        [MarshalAs(UnmanagedType.I4)] public int tab_tf;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 11)] public string tab_tft;

        [MarshalAs(UnmanagedType.I4)] public int tab_tt;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 11)] public string tab_ttt;

        [MarshalAs(UnmanagedType.I4)] public int tab_tc;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 11)] public string tab_tct;

        /// <summary>
        /// tab_rif ends the tab_ group without a string partner. The struct's total size is rounded
        /// up to a multiple of its largest alignment, 8 bytes.
        /// </summary>
        [MarshalAs(UnmanagedType.I4)] public int tab_rif;

    }

    /// <summary>
    /// Same sequential UTF-16 layout rules as C6_MGD. d_dis and t_tab are lone ints, and every
    /// other int is paired with an 11-character string of the same stem plus t.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]

    public struct RET_MGD

    {

        [MarshalAs(UnmanagedType.I4)] public int d_dis;

        [MarshalAs(UnmanagedType.I4)] public int d_l;

        /// <summary>
        /// After d_dis at 0 and d_l at 4, this buffer spans bytes 8 to 30.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 11)] public string d_lt;

        /// <summary>
        /// Because the 22-byte string above ends at 30, this int is padded to offset 32. Each later
        /// int-plus-string pair also leaves 2 bytes of padding.
        /// </summary>
        [MarshalAs(UnmanagedType.I4)] public int d_ang;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 11)] public string d_angt;

        /// <summary>
        /// By the same pattern d_angt ends at 58, so t_tab sits at 60.
        /// </summary>
        [MarshalAs(UnmanagedType.I4)] public int t_tab;

        [MarshalAs(UnmanagedType.I4)] public int t_l;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 11)] public string t_lt;

        [MarshalAs(UnmanagedType.I4)] public int t_ang;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 11)] public string t_angt;

        [MarshalAs(UnmanagedType.I4)] public int t_xi;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 11)] public string t_xit;

        [MarshalAs(UnmanagedType.I4)] public int t_yi;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 11)] public string t_yit;

        [MarshalAs(UnmanagedType.I4)] public int t_xf;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 11)] public string t_xft;

        [MarshalAs(UnmanagedType.I4)] public int t_yf;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 11)] public string t_yft;

    }

    /// <summary>
    /// Holds only scalar and string fields in a fixed order. The string fields at the start and in
    /// the middle dominate its size: three 256-character buffers of 512 bytes each.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]

    public struct TR_MGD

    {

        /// <summary>
        /// Occupies bytes 0 to 512, so the three doubles that follow start at 512, 520 and 528
        /// without padding.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)] public string layer;

        [MarshalAs(UnmanagedType.R8)] public double h_testi_tab;

        [MarshalAs(UnmanagedType.R8)] public double h_sim;

        [MarshalAs(UnmanagedType.R8)] public double h_testi_tr;

        /// <summary>
        /// The run of ints from here through pa_vert_simb's neighbours packs at 4-byte steps,
        /// starting at 536.
        /// </summary>
        [MarshalAs(UnmanagedType.I4)] public int decimali;

        [MarshalAs(UnmanagedType.I4)] public int tipo_prog;

        [MarshalAs(UnmanagedType.I4)] public int solid_tab;

        [MarshalAs(UnmanagedType.I4)] public int tab_su_dis;

        [MarshalAs(UnmanagedType.I4)] public int tab_su_punto;

        [MarshalAs(UnmanagedType.I4)] public int pa_vert_quotav;

        /// <summary>
        /// SizeConst 2 leaves room for a single character and the terminator, so only the first
        /// character of a longer string reaches unmanaged memory.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 2)] public string pa_vert_simb;

        /// <summary>
        /// Takes 22 bytes after the 4-byte buffer above, which again leaves 2 bytes of padding
        /// before the next int.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 11)] public string pa_vert_prefisso;

        [MarshalAs(UnmanagedType.I4)] public int pa_vert_num_iniziale_OLD;

        [MarshalAs(UnmanagedType.I4)] public int pa_vert_primo_pt;   // la pv iniziale

        [MarshalAs(UnmanagedType.I4)] public int pa_vert_ultimo_pt;

        [MarshalAs(UnmanagedType.I4)] public int pa_vert_tab_coord;

        [MarshalAs(UnmanagedType.I4)] public int pa_tg_disegna;

        /// <summary>
        /// The doubles right after this 512-byte buffer align to 8 bytes, so the padding before
        /// pa_tg_estensione depends on how many ints and short strings precede the buffer.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)] public string pa_tg_tipolinea;

        [MarshalAs(UnmanagedType.R8)] public double pa_tg_estensione;

        [MarshalAs(UnmanagedType.I4)] public int pa_tg_punti_tan;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 2)] public string pa_tg_simb;

        [MarshalAs(UnmanagedType.I4)] public int pa_tg_quota_prog;

        [MarshalAs(UnmanagedType.R8)] public double pa_tg_progi;

        [MarshalAs(UnmanagedType.I4)] public int pa_quota_ang_vert;

        [MarshalAs(UnmanagedType.I4)] public int pa_quota_tangenti;

        [MarshalAs(UnmanagedType.I4)] public int pa_quota_rettifili;

        [MarshalAs(UnmanagedType.I4)] public int pa_quota_dist_vert;

        [MarshalAs(UnmanagedType.R8)] public double pa_quota_sco_ang_vert;

        [MarshalAs(UnmanagedType.R8)] public double pa_quota_sco_tanvert;

        [MarshalAs(UnmanagedType.R8)] public double pa_quota_sco_dist_vert;

        [MarshalAs(UnmanagedType.I4)] public int el_arco;

        [MarshalAs(UnmanagedType.I4)] public int el_clotoide;

        [MarshalAs(UnmanagedType.I4)] public int el_parabola;

        [MarshalAs(UnmanagedType.I4)] public int el_rettifilo;

        [MarshalAs(UnmanagedType.I4)] public int el_altimetria;

        [MarshalAs(UnmanagedType.I4)] public int el_curva_completa;

        [MarshalAs(UnmanagedType.I4)] public int el_intero_tracciato;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)] public string it_tipolinea;

        [MarshalAs(UnmanagedType.R8)] public double it_trunc_len;

        /// <summary>
        /// The four 64-character buffers hold up to 63 characters each and add 128 bytes apiece.
        /// Widening any of them moves nothing before it, only the struct's end.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]   public string it_rettRadius_prefix;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]   public string it_arcRadius_prefix;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]   public string it_clotA_prefix;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]   public string it_parLen_prefix;
    }

    /// <summary>
    /// Archi: centro (c_), raggio (r_), tangenti (t_), quote su disegno (dis) e in tabella (tab).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct AR_MGD
    {
        /// <summary>
        /// Field order fixes the layout as in the other types. Here c_qc sits at 0, and the
        /// 2-character c_simb takes bytes 4 to 8.
        /// </summary>
        [MarshalAs(UnmanagedType.I4)] public int c_qc;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 2)] public string c_simb;
        [MarshalAs(UnmanagedType.I4)] public int c_tabc;
        /// <summary>
        /// c_tabc sits at 8, and this buffer spans bytes 12 to 34, so r_drag is padded to 36 and
        /// r_qrag lands at 40.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 11)] public string c_prefisso;
        [MarshalAs(UnmanagedType.I4)] public int r_drag;
        [MarshalAs(UnmanagedType.I4)] public int r_qrag;
        /// <summary>
        /// After r_qrag ends at 44, this double is padded to offset 48.
        /// </summary>
        [MarshalAs(UnmanagedType.R8)] public double r_sco_qrag;
        [MarshalAs(UnmanagedType.I4)] public int r_qac;
        [MarshalAs(UnmanagedType.R8)] public double r_sco_qac;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)] public string r_tipolinea;
        [MarshalAs(UnmanagedType.I4)] public int r_ab_tror;
        [MarshalAs(UnmanagedType.R8)] public double r_tror;
        [MarshalAs(UnmanagedType.I4)] public int t_dtang;
        [MarshalAs(UnmanagedType.I4)] public int t_qtang;
        [MarshalAs(UnmanagedType.R8)] public double t_sco_qtang;
        [MarshalAs(UnmanagedType.I4)] public int t_qat;
        [MarshalAs(UnmanagedType.R8)] public double t_sco_qat;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)] public string t_tipolinea;
        [MarshalAs(UnmanagedType.R8)] public double t_estensione;
        /// <summary>
        /// dis and tab have no text partner. Each dis_ and tab_ int after them is followed by an
        /// 11-character string named with the same stem plus t.
        /// </summary>
        [MarshalAs(UnmanagedType.I4)] public int dis;
        [MarshalAs(UnmanagedType.I4)] public int dis_r;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 11)] public string dis_rt;
        [MarshalAs(UnmanagedType.I4)] public int dis_ac;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 11)] public string dis_act;
        [MarshalAs(UnmanagedType.I4)] public int dis_t;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 11)] public string dis_tt;
        [MarshalAs(UnmanagedType.I4)] public int dis_s;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 11)] public string dis_st;
        [MarshalAs(UnmanagedType.I4)] public int dis_f;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 11)] public string dis_ft;
        [MarshalAs(UnmanagedType.I4)] public int dis_corda;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 11)] public string dis_cordat;
        /// <summary>
        /// The tab_ group repeats the dis_ pairs and adds tab_H, tab_v1 and tab_f20m.
        /// </summary>
        [MarshalAs(UnmanagedType.I4)] public int tab;
        [MarshalAs(UnmanagedType.I4)] public int tab_r;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 11)] public string tab_rt;
        [MarshalAs(UnmanagedType.I4)] public int tab_ac;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 11)] public string tab_act;
        [MarshalAs(UnmanagedType.I4)] public int tab_t;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 11)] public string tab_tt;
        [MarshalAs(UnmanagedType.I4)] public int tab_s;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 11)] public string tab_st;
        [MarshalAs(UnmanagedType.I4)] public int tab_f;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 11)] public string tab_ft;
        [MarshalAs(UnmanagedType.I4)] public int tab_corda;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 11)] public string tab_cordat;
        [MarshalAs(UnmanagedType.I4)] public int tab_H;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 11)] public string tab_Ht;
        [MarshalAs(UnmanagedType.I4)] public int tab_v1;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 11)] public string tab_v1t;
        [MarshalAs(UnmanagedType.I4)] public int tab_f20m;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 11)] public string tab_f20mt;
        /// <summary>
        /// The three tab_rif ints close the struct with no strings between them, so they pack at
        /// consecutive 4-byte offsets.
        /// </summary>
        [MarshalAs(UnmanagedType.I4)] public int tab_rifn;
        [MarshalAs(UnmanagedType.I4)] public int tab_rifc;
        [MarshalAs(UnmanagedType.I4)] public int tab_rifv;
    }

    /// <summary>
    /// Altimetria: livellette (liv_) e vertici (vx_) del profilo.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct ALT_MGD
    {
        /// <summary>
        /// The two doubles come first at offsets 0 and 8, so no padding precedes them.
        /// </summary>
        [MarshalAs(UnmanagedType.R8)] public double offset;
        [MarshalAs(UnmanagedType.R8)] public double largTacca;
        /// <summary>
        /// Spans bytes 16 to 528, which leaves liv_dq at 528.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)] public string layer;
        [MarshalAs(UnmanagedType.I4)] public int liv_dq;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 11)] public string liv_dqt;
        [MarshalAs(UnmanagedType.I4)] public int liv_ll;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 11)] public string liv_llt;
        [MarshalAs(UnmanagedType.I4)] public int liv_pend;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 11)] public string liv_pendt;
        /// <summary>
        /// A single character plus terminator, 4 bytes. It comes straight after liv_pendt's 22
        /// bytes, so the next int is pushed to a 4-byte boundary.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 2)] public string vx_simb;
        [MarshalAs(UnmanagedType.I4)] public int vx_prog;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 11)] public string vx_progt;
        [MarshalAs(UnmanagedType.I4)] public int vx_quota;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 11)] public string vx_quotat;
        [MarshalAs(UnmanagedType.I4)] public int vx_pendEnt;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 11)] public string vx_pendEntt;
        [MarshalAs(UnmanagedType.I4)] public int vx_pendUsc;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 11)] public string vx_pendUsct;
        [MarshalAs(UnmanagedType.I4)] public int vx_varPend;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 11)] public string vx_varPendt;
        [MarshalAs(UnmanagedType.I4)] public int vx_r;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 11)] public string vx_rt;
        [MarshalAs(UnmanagedType.I4)] public int vx_tang;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 11)] public string vx_tangt;
        [MarshalAs(UnmanagedType.I4)] public int vx_freccia;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 11)] public string vx_frecciat;
        /// <summary>
        /// The last two pairs follow the same int-then-string pattern. The final 22-byte string
        /// leaves the struct's end to be rounded up to its 8-byte alignment.
        /// </summary>
        [MarshalAs(UnmanagedType.I4)] public int vx_progi_curva;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 11)] public string vx_progi_curvat;
        [MarshalAs(UnmanagedType.I4)] public int vx_progf_curva;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 11)] public string vx_progf_curvat;
    }
}
