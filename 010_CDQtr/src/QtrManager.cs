using System;
using System.IO;
using System.Collections.Generic;
using Quatania.ProjectManager;
using Quatania.CDEngineeringMix.Tracciato;
using System.Runtime.InteropServices;
using Quatania.CADFactoryMgd;
using Quatania.CADInterfaceMgd;
using Quatania.GenericDatoMgd;
using System.Linq;

namespace CDQtr
{

    /// <summary>
    /// XmlSerializer needs the public parameterless constructor and public read/write properties
    /// kept here.
    /// </summary>
    [Serializable()]
    public class Settings
    {
        /// <summary>
        /// Used by ScriviStile when no style name is given.
        /// </summary>
        public string LastSelectedSRT { get; set; } = "Default";

    }

    public class QtrManager
    {
        private string cdpath = "";
        
        private List<string> stiliSRT = new List<string>(); // Contiene il nome dei file srt, ovvero dei sttili
                                                           // Ogni stile ha al suo interno le strutture TR, RET, AR, C6, PAR, ALT
        private Settings settings = new Settings();  // Ultima configurazione dell'utente , viene letta dall'xml

        public TR_MGD Tr;
        public RET_MGD Ret;
        public AR_MGD Arc;
        public C6_MGD  Clo;
        public C6_MGD  Par;
        public ALT_MGD Alt;


        [DllImport("cd_pd_1.arx", EntryPoint = "unmanagedLeggiStile", CharSet = CharSet.Unicode )]
        public static extern int unmanagedLeggiStile([MarshalAs(UnmanagedType.LPWStr)] string _fileSRT, IntPtr _trmgd, IntPtr _retmgd, IntPtr _armgd, IntPtr _clomgd, IntPtr _parmagd, IntPtr _altmgd);

        [DllImport("cd_pd_1.arx", EntryPoint = "unmanagedSetStructures", CharSet = CharSet.Unicode)]
        public static extern int unmanagedSetStructures([MarshalAs(UnmanagedType.LPWStr)] string _fileSRT, IntPtr _trmgd, IntPtr _retmgd, IntPtr _armgd, IntPtr _clomgd, IntPtr _parmagd, IntPtr _altmgd);


        [DllImport("cd_pd_1.arx", EntryPoint = "unmanagedQuotaTracciato", CharSet = CharSet.Unicode)]
        public static extern int unmanagedQuotaTracciato([MarshalAs(UnmanagedType.LPWStr)]  string handleTra,
                                                        [MarshalAs(UnmanagedType.LPWStr)]  string dimstyle,
                                                        ref System.Int32 ni_vx , ref System.Int32 ni_cen);


        public Settings Settings
        {
            get
            {
                return settings;
            }
        }

        public List<string> StiliSRT
        {
            get
            {
                return stiliSRT;
            }
        }

        // È il valore assegnato arbitrariamente al vertice quotato
        public int  NI_vx_polasse { get; set; }
        // È il valore assegnato arbitrariamente al centro dell'elemento circolare quotato.
        public int NI_Arc_Cen { get; set; }
        // È il valore di riferimento per ricominciare a quotare il tracciato dal primo elemento.
        public int NI_Restart { get; set; }


        /// <summary>
        /// Inizializza il qualificatore
        /// verifica la cartella di default e legge il file di configuazione
        /// verifica se ci sono dei file con estensione srt nella cartella di default
        /// ogni file srt corrisponde ad uno stile
        /// </summary>
        /// <returns>
        /// 1 tutto Ok, 
        /// 0 non ci sono stili o non c'è lo stile di default
        /// </returns>
        public int Init()
        {

            // cdpath is joined to "CDQrt.set" by plain concatenation, so it must end with a
            // directory separator.
            cdpath = CDProjectManager.Utils().GetCDPath();

            var files = Directory.GetFiles(cdpath, "*.srt");

            foreach (var f in files)
            {
                stiliSRT.Add(Path.GetFileNameWithoutExtension(f));
            }


            if (stiliSRT.Count == 0) return 0;



            // The check ignores case, so "DEFAULT.srt" also satisfies it. FirstOrDefault yields
            // null when no name matches.
            if (stiliSRT.FirstOrDefault(t => t.ToLower() == "default") == null ) return 0;




            // A missing or unreadable settings file falls back to a fresh Settings with "Default".
            settings = (Settings)ObjectSerializer.ReadXML(new Settings(), cdpath + "CDQrt.set") ?? new Settings();

         





            return 1;
        }

        public void SaveSettings()
        {
            if (settings != null) ObjectSerializer.WriteXML(settings, cdpath + "CDQrt.set");
        }


        public int LeggiStile(string stile , ITracciato trac)
        {

            Tr = new TR_MGD();
            Ret = new RET_MGD();
            Arc = new AR_MGD();
            Clo = new C6_MGD();
            Par = new C6_MGD();
            Alt = new ALT_MGD();
            // Each structure is copied to unmanaged memory so the native routine can fill it, then
            // read back below. The blocks must not be freed before PtrToStructure.
            IntPtr tmgd = Marshal.AllocHGlobal(Marshal.SizeOf(Tr)); 
            IntPtr retmgd = Marshal.AllocHGlobal(Marshal.SizeOf(Ret)); 
            IntPtr armgd = Marshal.AllocHGlobal(Marshal.SizeOf(Arc));
            IntPtr clomgd = Marshal.AllocHGlobal(Marshal.SizeOf(Clo));
            IntPtr parmgd = Marshal.AllocHGlobal(Marshal.SizeOf(Par));
            IntPtr altmgd = Marshal.AllocHGlobal(Marshal.SizeOf(Alt));
            Marshal.StructureToPtr(Tr, tmgd, false);
            Marshal.StructureToPtr(Ret, retmgd, false);
            Marshal.StructureToPtr(Arc, armgd, false);
            Marshal.StructureToPtr(Clo, clomgd, false);
            Marshal.StructureToPtr(Par, parmgd, false);
            Marshal.StructureToPtr(Alt, altmgd, false);
          
            int e= unmanagedLeggiStile(stile, tmgd, retmgd, armgd, clomgd, parmgd, altmgd);

            Tr= (TR_MGD) Marshal.PtrToStructure(tmgd, typeof(TR_MGD));
            Ret= (RET_MGD) Marshal.PtrToStructure(retmgd, typeof(RET_MGD));
            Arc = (AR_MGD) Marshal.PtrToStructure(armgd, typeof(AR_MGD));
            Clo= (C6_MGD) Marshal.PtrToStructure(clomgd, typeof(C6_MGD));
            Par = (C6_MGD) Marshal.PtrToStructure(parmgd, typeof(C6_MGD));
            Alt = (ALT_MGD) Marshal.PtrToStructure(altmgd, typeof(ALT_MGD));

           

            Marshal.FreeHGlobal(tmgd);
            Marshal.FreeHGlobal(retmgd);
            Marshal.FreeHGlobal(armgd);
            Marshal.FreeHGlobal(clomgd);
            Marshal.FreeHGlobal(parmgd);
            Marshal.FreeHGlobal(altmgd);

            // Loads the numbering counters stored with this alignment. Its result is ignored, and
            // the native return code is returned instead.
            DatiSuTracciato(false,trac);

            return e;


        }

        /// <summary>
        /// An empty name means the last selected style. Tr, Ret, Arc, Clo, Par and Alt must already
        /// be set, for example by LeggiStile.
        /// </summary>
        public int ScriviStile(string _stile="")
        {
            string stile = _stile;

            if (stile == "") stile = settings.LastSelectedSRT;

            IntPtr tmgd = Marshal.AllocHGlobal(Marshal.SizeOf(Tr));
            IntPtr retmgd = Marshal.AllocHGlobal(Marshal.SizeOf(Ret));
            IntPtr armgd = Marshal.AllocHGlobal(Marshal.SizeOf(Arc));
            IntPtr clomgd = Marshal.AllocHGlobal(Marshal.SizeOf(Clo));
            IntPtr parmgd = Marshal.AllocHGlobal(Marshal.SizeOf(Par));
            IntPtr altmgd = Marshal.AllocHGlobal(Marshal.SizeOf(Alt));
            Marshal.StructureToPtr(Tr, tmgd, false);
            Marshal.StructureToPtr(Ret, retmgd, false);
            Marshal.StructureToPtr(Arc, armgd, false);
            Marshal.StructureToPtr(Clo, clomgd, false);
            Marshal.StructureToPtr(Par, parmgd, false);
            Marshal.StructureToPtr(Alt, altmgd, false);

           

            int result = unmanagedSetStructures(stile, tmgd, retmgd, armgd, clomgd, parmgd, altmgd);

            Marshal.FreeHGlobal(tmgd);
            Marshal.FreeHGlobal(retmgd);
            Marshal.FreeHGlobal(armgd);
            Marshal.FreeHGlobal(clomgd);
            Marshal.FreeHGlobal(parmgd);
            Marshal.FreeHGlobal(altmgd);


            return result;

        }



        /// <summary>
        /// With salva false, counters are read from the drawing and the method returns 1 if found,
        /// 0 otherwise. With salva true, they are written. Every exit must call LockCurDoc(false)
        /// after the lock taken here.
        /// </summary>
        public int DatiSuTracciato(bool salva, ITracciato trac)
        {


            CADFactory.GetGeneralUtils().LockCurDoc(true);


            DatoMgd fidato = new DatoMgd(22403);
            trac.getDato(fidato);

            string anagrafa = fidato.stringa;

            IEntityUtilsMgd utils = CADFactory.GetEntityUtils();
            IEntityIDMgd intoWrite = null;
            CADDatoArrayMgd lookedCat = new CADDatoArrayMgd(); //fa una lista degli oggetti/entità presenti nel disegno
            CADDatoArrayMgd qleX = new CADDatoArrayMgd(); //vi salviamo i dati estesi da cercare  
            // Group code 1001 is the application name of the extended data and 8 is the layer, so
            // only entities on CD-RISERVATO carrying CD-QTR data are found.
            qleX.Add(1001, "CD-QTR");
            qleX.Add(8, "CD-RISERVATO");

            if (utils.SSGetEntity(lookedCat, "_X", null, null, qleX, 10000) > 0)
            {

                foreach (CADDatoArrayMgd.CADDato i in lookedCat)
                {
                    IEntityIDMgd tmp = i.GetEntityID(); //prendo un'entità alla volta
                    CADDatoArrayMgd arch = new CADDatoArrayMgd(); //vi salvo tutte le info trovate
                    tmp.GetXData("CD-QTR", arch); //uso xdata dell'app CD-QTR.
                    // Expected xdata layout is [0] application, [1] alignment identifier, [2]
                    // vertex counter, [3] arc-centre counter, [4] restart flag. Shorter records
                    // are skipped.
                    if (arch.GetCount() >= 5 && arch[1].GetStringa()==anagrafa) //c'è qualcosa e l'anagrafa in xdata[1] è uguale a quella del tracciato
                    {
                        intoWrite = tmp; //la salvo per scriverci i contatori della quotatura
                        // When saving, the first matching entity is reused so each alignment keeps
                        // one record.
                        if (salva) break; // Se dobbiamo modificare le impostazioni scriveremo qui dentro il cerchietto
                        else
                        {
                            NI_vx_polasse = (int)arch[2].GetIntero();
                            NI_Arc_Cen =(int) arch[3].GetIntero();
                            NI_Restart = arch[4].GetIntero();
                           

                            CADFactory.GetGeneralUtils().LockCurDoc(false);
                            return 1;
                        }
                    }
                    
                }
            }
            
            if(!salva)
            {
                CADFactory.GetGeneralUtils().LockCurDoc(false);
                return 0;
            }

            // With no record yet, a new entity is drawn at the origin on the reserved layer to
            // carry the xdata.
            if (intoWrite == null) // se non ho trovato cerchietti già presenti, creo il cerchietto che conterrà XDATA.
            {
                CADDatoArrayMgd circle = new CADDatoArrayMgd();
                circle.Add(8, "CD-RISERVATO");
                circle.Add(10, new Point3DMgd(0, 0, 0));
                utils.DrawEntity(out intoWrite, 10029, circle, null);
            }

            CADDatoArrayMgd info = new CADDatoArrayMgd(); //L'array da scrivere in xdata
            info.Add(1001, "CD-QTR"); // Applicazione in cui scrivere i dati
            info.Add(1000, anagrafa);
            // Group code 1070 holds a 16-bit integer in DXF xdata, so counters must stay within
            // that range.
            info.Add(1070, NI_vx_polasse);
            info.Add(1070, NI_Arc_Cen);
            info.Add(1070, NI_Restart);
            int scritto = intoWrite.SetXData(info); //Scriviamo il cerchietto e le info
            CADFactory.GetGeneralUtils().LockCurDoc(false);

            return scritto;

        }

        public int QuotaTracciato(ITracciato trac, string dimstyle)
        {
            int nelem = 0;
            if (trac == null) return nelem;
            IEntityIDMgd entityId = trac.getEntityID();

            // An alignment without a valid entity is not dimensioned and 0 is returned.
            if (!entityId.IsNull() && entityId.IsValid())
            {
                string handleTra = "";
                System.Int32 ni_vx = NI_vx_polasse;
                System.Int32 ni_cen = NI_Arc_Cen;
                // A restart flag of 1 renumbers vertices and arc centres from 1 instead of
                // continuing from the stored counters.
                if (NI_Restart == 1)
                {
                    ni_vx = 1;
                    ni_cen = 1;
                }

                entityId.GetAsciiHandle(ref handleTra);
                // The native routine advances both counters by reference. They are kept so the
                // next run continues from there, but they reach the drawing only through
                // DatiSuTracciato(true, ...).
                nelem=unmanagedQuotaTracciato(handleTra, dimstyle, ref ni_vx, ref ni_cen);
                NI_vx_polasse = ni_vx;
                NI_Arc_Cen = ni_cen;

            }

            return nelem;
        }
    }
}
