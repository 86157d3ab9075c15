using System;
using System.Runtime.InteropServices;
using System.Text;
using Quatania.CDTranslatorMgd;
using Quatania.GenericDatoMgd;

namespace MissionMgr {
    /// <summary>
    /// converte punti tra sistemi cartografici
    /// </summary>
    class CDCoordSys {
        private IDizionarioMgd _diz = null;
        protected MissionDataMgr _datamgr = null;

        protected StringBuilder _sistemaIn;
        protected StringBuilder _sistemaOut;

        /// <summary>
        /// Never assigned in this class, so it stays 0. It is passed as the source argument of
        /// SetGeoid, while the destination uses _destGeoid = 1.
        /// </summary>
        protected int _originGeoid;       //non interpolato -indica la presenza del geoide
        /// <summary>
        /// Null by default. The SetGeoid calls below pass a fresh empty 500-character buffer
        /// instead.
        /// </summary>
        private StringBuilder _originGeoidGridfullpath;
        
        public string Fullpathname { get => _fullpathname; set => _fullpathname = value; }
        private string _fullpathname = "";        //File percorso distanze origine
        public StringBuilder OriginGeoidCode { get => _originGeoidCode; set => _originGeoidCode = value; }
        private StringBuilder _originGeoidCode = new StringBuilder("EGM96");    //Geoide desc Ell WGS84
        public StringBuilder OriginGeoidDesc { get => _originGeoidDesc; set => _originGeoidDesc = value; }
        private StringBuilder _originGeoidDesc = new StringBuilder("geoide EGM96"); //Geoide Ellissoide WGS84
        public StringBuilder OriginGeoidGridfullpath { get => _originGeoidGridfullpath; set => _originGeoidGridfullpath = value; }
        public int OriginGeoidTipoInterp { get => _originGeoidTipoInterp; set => _originGeoidTipoInterp = value; }
        private int _originGeoidTipoInterp = 1;
        public int OriginGeoidUnit { get => _originGeoidUnit; set => _originGeoidUnit = value; }
        private int _originGeoidUnit = 2;

        protected int _destGeoid = 1;       //non interpolato - deve indicare la presenza del geoide anche se č zero
        protected StringBuilder _destGeoidCode = new StringBuilder("EGM96");    //non impostabile dall'utente
        protected int _destGeoidUnit = 2;   //0 metri, 1 gradi sessegesimali, 2 GON - anche questo non impostabile dall'utente
        protected int _destGeoidInterp = 2; //0 non interpolato, 1 Linear, 2 Bilinear, 3 Cubic, 4 Bilinear C.

        public string OriginCartSystCode { get => _originCartSystCode; set => _originCartSystCode = value; }
        private string _originCartSystCode = "";
        public string OriginCartSystDesc { get => _originCartSystDesc; set => _originCartSystDesc = value; }
        private string _originCartSystDesc = "";
        public string Codice { get => _codice; set => _codice = value; }
        private string _codice = "";
        public string Description { get => _description; set => _description = value; }
        private string _description = "";
        public string Cod_proj { get => _cod_proj; set => _cod_proj = value; }
        private string _cod_proj = "";

        /// <summary>
        /// Called from the constructor that takes arguments. Its return value is ignored.
        /// </summary>
        [DllImport("TestDll2005.dll", CharSet = CharSet.Unicode)]
        public static extern int LoadTrasLibs();

        /// <summary>
        /// TrasformaPtArrayOnGeoids 
        /// 
        /// Converte un SET di punti da sistema ORIGINE a sistema DESTINAZIONE, non č necessario ripetere
        /// la chiamata se i punti non sono stati modificate e non č necessario reimpostare i gridfullpath
        /// e i tipi di interpolazioni dei geoidi
        /// </summary>
        /// <param name="sistemaIn"> Codice del sistema cartografico di partenza</param>
        /// <param name="sistemaOut">Codice del sistema cartografico di destinazione</param>
        /// <param name="arraylen">Lunghezza array </param>
        /// <param name="ptArray">Array di punti in ingresso e in uscita</param>
        /// <returns></returns>
        [DllImport("TestDll2005.dll", CharSet = CharSet.Unicode)]
        private static extern int TrasformaPtArrayOnGeoids([MarshalAs(UnmanagedType.LPWStr)]StringBuilder sistemaIn,
            [MarshalAs(UnmanagedType.LPWStr)]StringBuilder sistemaOut,
            [MarshalAs(UnmanagedType.I4)] int arraylen,
            [In, Out]  PtMgd[] ptArray);

        /// <summary>
        /// Torna -1 nel caso di annulla
        /// del sistema cartografico di input
        /// </summary>
        /// <param name="Codice"></param>
        /// <param name="Descrizione"></param>
        /// <param name="cod_proj"></param>
        /// <returns></returns>
        [DllImport("GestSistCoordinate.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        public static extern int InizializzaDesc([In, Out]  [MarshalAs(UnmanagedType.LPWStr)]StringBuilder Codice,
                                            [In, Out]  [MarshalAs(UnmanagedType.LPWStr)]StringBuilder Descrizione,
                                            [In, Out]  [MarshalAs(UnmanagedType.LPWStr)]StringBuilder cod_proj);

        /// <summary>
        /// visualizza la finestra della scelta dei geoidi e la configurazione dei parametri
        /// </summary>
        /// <param name="Descrizione"></param>
        /// <param name="Codice"></param>
        /// <param name="unita"></param>
        /// <param name="nomeGriglia"></param>
        /// <param name="tipoInterp"></param>
        /// <param name="msg"></param>
        /// <returns>se fatto torna 1 se viene premuto annulla 0</returns>
        [DllImport("GestioneSistemiQuote.dll", CharSet = CharSet.Unicode)]
        public static extern int gestioneQuote([In, Out] [MarshalAs(UnmanagedType.LPWStr)]StringBuilder Descrizione,
                                               [In, Out] [MarshalAs(UnmanagedType.LPWStr)]StringBuilder Codice,
                                               [In, Out] [MarshalAs(UnmanagedType.I4)]ref int unita,
                                               [In, Out] [MarshalAs(UnmanagedType.LPWStr)]StringBuilder nomeGriglia,
                                               [In, Out] [MarshalAs(UnmanagedType.I4)]ref int tipoInterp,
                                               [In, Out] [MarshalAs(UnmanagedType.LPWStr)]StringBuilder msg);

        /// <summary>
        /// imposta i dati relativi ai geoidi da utilizzare nei calcoli
        /// </summary>
        /// <param name="source">indica se č d'origine o di destinazione</param>
        /// <param name="geoidcode">indica il codice del geoide </param>
        /// <param name="gridfullpath">indica il percorso completo del file bil o tif</param>
        /// <param name="tipoInterp">indica il tipo di interpolazione richiesto per il geoide
        /// 0 non interpolato, 1 Linear, 2 Billinear, 3 Cubic, 4 Billinear Center</param>
        /// <param name="unita">Unita nelle quali viene dato l'offset del geoide al dato
        /// 0=metri 1=deg, 2=gon</param>
        /// <returns>ritorna 1 se č ok, -1 in caso di errori</returns>
        [DllImport("TestDll2005.dll", CharSet = CharSet.Unicode)]
        public static extern int SetGeoid([MarshalAs(UnmanagedType.I4)]int source,
                                                [MarshalAs(UnmanagedType.LPWStr)]StringBuilder geoidcode,
                                                [MarshalAs(UnmanagedType.LPWStr)]StringBuilder gridfullpath,
                                                [MarshalAs(UnmanagedType.I4)]int tipoInterp,
                                                [MarshalAs(UnmanagedType.I4)]int unita);

        /// <summary>
        /// Called only from the finalizer.
        /// </summary>
        [DllImport("TestDll2005.dll", CharSet = CharSet.Unicode)]
        public static extern void LiberaTutto();

        public CDCoordSys() { }

        /// <summary>
        /// The arguments are destination first, then origin. The codes are held in 64-character
        /// buffers for the native calls.
        /// </summary>
        public CDCoordSys(IDizionarioMgd diz, string sistOut, string sistIn, MissionDataMgr datamgr) {
            _diz = diz;
            _datamgr = datamgr;
            _sistemaOut = new StringBuilder(sistOut, 64);
            _sistemaIn = new StringBuilder(sistIn, 64);
            LoadTrasLibs();
        }

        /// <summary>
        /// destructor
        /// </summary>
        ~CDCoordSys() {
            LiberaTutto();
        }

        // should be called if code is rejacted
        public void FreeUnmanagedMemory() {
        }

        /// <summary>
        /// requests destination and origin coord systems and geoids
        /// </summary>
        public bool requestSystemCoord(bool showdestfolder) {
            bool retVal = false;

            string cod = "";
            string desc = "";
            string prj = "";

            // Clears the origin code first, so a cancelled dialog leaves it empty.
            OriginCartSystCode = cod ?? "";

            CoordSysForm frm = new CoordSysForm(_diz, cod, desc, prj, OriginGeoidCode, showdestfolder,
                                                _datamgr.GetCruiseTimeInMin());

            if (frm.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
                // The wait cursor covers the geoid setup and is restored on the same OK path that
                // set it.
                System.Windows.Forms.Cursor tmp = System.Windows.Forms.Cursor.Current;
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

                retVal = true;
                if (frm.Codice.ToString() == "") {
                    retVal = false;
                    System.Windows.Forms.MessageBox.Show(_diz.TrMsg("Seleziona il sistema cartografico d'origine"), "Civil Design");
                }

                // The destination file is required only when showdestfolder is true. The &
                // operator evaluates both sides.
                if (frm.Fullpathfile == "" & showdestfolder) {
                    retVal = false;
                    System.Windows.Forms.MessageBox.Show(_diz.TrMsg("Seleziona il file destinazione"), "Civil Design");
                }

                // Results are stored and geoids set only when every check passed.
                if (retVal) {
                    Fullpathname = frm.Fullpathfile;
                    OriginCartSystCode = (frm.Codice.ToString()) ?? "";
                    OriginCartSystDesc = (frm.CartSystDesc.ToString());
                    // Rebuilds the origin buffer so later conversions use the chosen system.
                    _sistemaIn = new StringBuilder(OriginCartSystCode, 64);

                    StringBuilder strOriginGeoidGridfullpath = new StringBuilder("", 500);
                    // A geoid failure shows a message but leaves retVal true.
                    if (SetGeoid(_originGeoid, OriginGeoidCode, strOriginGeoidGridfullpath, 
                                 OriginGeoidTipoInterp, OriginGeoidUnit) != 1)
                        System.Windows.Forms.MessageBox.Show(_diz.TrMsg("Errore in geoide origine"));

                    StringBuilder strDestGeoidGridfullpath = new StringBuilder("", 500);
                    if (SetGeoid(_destGeoid, _destGeoidCode, strDestGeoidGridfullpath, 
                                 _destGeoidInterp, _destGeoidUnit) != 1)
                        System.Windows.Forms.MessageBox.Show(_diz.TrMsg("Errore in geoide destinazione"));
                }
                System.Windows.Forms.Cursor.Current = tmp;
            }
            return retVal;
        }

        /// <summary>
        /// set origin and destination geoids
        /// </summary>
        /// <returns></returns>
        public bool SetGeoids() {
                // Both geoids are set on every call. Only the destination result decides the
                // return value; the origin result just shows a message.
                StringBuilder strOriginGeoidGridfullpath = new StringBuilder("", 500);
                if (SetGeoid(_originGeoid, OriginGeoidCode, strOriginGeoidGridfullpath, 
                             OriginGeoidTipoInterp, OriginGeoidUnit) != 1)
                    System.Windows.Forms.MessageBox.Show(_diz.TrMsg("Errore in geoide origine"));

                StringBuilder strDestGeoidGridfullpath = new StringBuilder("", 500);
                int retVal = SetGeoid(_destGeoid, _destGeoidCode, strDestGeoidGridfullpath, 
                                      _destGeoidInterp, _destGeoidUnit);
                if (retVal != 1)
                    System.Windows.Forms.MessageBox.Show(_diz.TrMsg("Errore in geoide destinazione"));
                // True only when SetGeoid returns exactly 1.
                return (retVal == 1);
        }

        //----------------------------------------------------------------------
        /// <summary>
        /// convert points starting from a polyline
        /// </summary>
        /// <param name="routepoly3d"></param>
        /// <param name="routepoly"></param>
        /// <param name="missionElev"></param>
        /// <param name="arrayOfPt"></param>
        /// <returns></returns>
        public int ConvertPtArray(int routepoly3d, Quatania.CADInterfaceMgd.CADDatoArrayMgd routepoly, double missionElev, ref PtMgd[] arrayOfPt) {
            int retVal = 0;

            // An empty polyline returns 0 and leaves arrayOfPt untouched.
            if (routepoly.GetCount() <= 0)
                return retVal;

            Quatania.CADInterfaceMgd.CADDatoArrayMgd xArr = routepoly.GetArray(10);

            xArr.GetCount();
            // Replaces the caller's array with one sized to the vertex list.
            arrayOfPt = new PtMgd[xArr.GetCount()];

            for (int j = 0; j < xArr.GetCount(); j++) {
                Point3DMgd p3 = xArr[j].GetPunto();
                arrayOfPt[j].val_X = p3.x;
                arrayOfPt[j].val_Y = p3.y;
                arrayOfPt[j].val_Z = p3.z;
            }

            // The native call rewrites arrayOfPt in place, and 1 means success.
            retVal = TrasformaPtArrayOnGeoids(_sistemaIn, _sistemaOut, xArr.GetCount(), arrayOfPt);
            if (retVal == 1) {
                for (int j = 0; j < xArr.GetCount(); j++) {
                    // Converted heights are discarded: 3D polylines keep their source Z, and the
                    // others take missionElev. On any other result, Z stays as the native call
                    // returned it.
                    if (routepoly3d == 1) {
                        arrayOfPt[j].val_Z = xArr[j].GetPunto().z;
                    } else {
                        arrayOfPt[j].val_Z = missionElev;
                    }
                }
            }

            return retVal;
        }

        /// <summary>
        /// converts image centers to a new coord sys
        /// </summary>
        /// <param name="ptarray"></param>
        /// <returns></returns>
        public int ConvertImagePtArray(ref System.Collections.Generic.List<CenterData> ptarray) {
            int ret = 0;

            // An empty list returns 0, which the form treats as a failed conversion.
            if (System.Linq.Enumerable.Count(ptarray) <= 0)
                return ret;


            PtMgd[] arrayOfPt = new PtMgd[System.Linq.Enumerable.Count(ptarray)];

            for (int j = 0; j < System.Linq.Enumerable.Count(ptarray); j++) {
                Point3DMgd p3 = ptarray[j]._pt;
                arrayOfPt[j].val_X = p3.x;
                arrayOfPt[j].val_Y = p3.y;
                arrayOfPt[j].val_Z = p3.z;
            }

            // Converted in place through the [In, Out] array, and 1 means success.
            ret = TrasformaPtArrayOnGeoids(_sistemaIn, _sistemaOut, arrayOfPt.Length, arrayOfPt);
            if (ret == 1) {
                // On success the list is rebuilt. Only _pt and _num are set on the new objects,
                // and _num is renumbered 0..n-1. On failure the list keeps its input values.
                ptarray.Clear();
                for (int j = 0; j < System.Linq.Enumerable.Count(arrayOfPt); j++) {
                    CenterData cdat = new CenterData();
                    cdat._pt = new Point3DMgd(arrayOfPt[j].val_X, arrayOfPt[j].val_Y, arrayOfPt[j].val_Z);
                    cdat._num = j;
                    ptarray.Add(cdat);
                }
            }
            return ret;
        }
    }
}
