/*
 * Exports drawing entities to an IFC model, or imports an IFC file, by driving the native
 * cdifcrepository.arx functions. The static entry points WriteIFC and ImpIFC turn the project
 * activation type into two constructor flags, and the constructor then runs one whole workflow. An
 * import reads the file natively, fetches element names by index, lets the user filter them and
 * then calls the native import. An export first collects alignments, then sorts the BIM entities
 * into IFCManagerMgd lists by extended-data application name and graphic type, builds Settings
 * from FormMain and initialises the native model before WaitForm runs. Alignments are collected
 * first because culvert and 3D-object items look up their alignment by internal name.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Quatania.ProjectManager;
using Quatania.CADInterfaceMgd;
using Quatania.CADFactoryMgd;
using Quatania.GenericDatoMgd;
using Quatania.CDTranslatorMgd;
using WaitWnd;
using Quatania.CDEngineeringMix.Tracciato;
using BIM_REGAPPS_MGD;
using IFCEXP_CDOBJ;
using System.Drawing;
using System.Text;
using System.Runtime.InteropServices;
using System.IO;

namespace CDIFCApp
{
    /// <summary>
    /// All work happens inside the constructor, so the static entry points create an instance and
    /// never keep it.
    /// </summary>
    public class CDIFCApp
    {
        ITracciato tracciato;
        /// <summary>
        /// In this file, import calls unmanagedReadIFC, then unmanagedGetIfcImpElName for each
        /// index, then unmangedImportIfcModel. Export calls unmanagedInitIFCModel before WaitForm
        /// is shown.
        /// </summary>
        [DllImport("cdifcrepository.arx", CharSet = CharSet.Unicode)]
        public static extern int unmanagedInitIFCModel(string name, Settings settings);
        [DllImport("cdifcrepository.arx", CharSet = CharSet.Unicode)]
        public static extern bool unmanagedAddElementToIFCModel([MarshalAs(UnmanagedType.I4)] int elementType, [MarshalAs(UnmanagedType.LPWStr)] string value,
                                                                Settings settings);
        [DllImport("cdifcrepository.arx", CharSet = CharSet.Unicode)]
        public static extern bool unmanagedFinalizeIFCModel(int elementType);
        [DllImport("cdifcrepository.arx", CharSet = CharSet.Unicode)]
        public static extern bool unmanagedWriteIFC([MarshalAs(UnmanagedType.LPWStr)] string filename);
        [DllImport("cdifcrepository.arx", CharSet = CharSet.Unicode)]
        public static extern bool unmanagedReadIFC([MarshalAs(UnmanagedType.LPWStr)] string filename, Settings settings,
                                                    ref int elementTypeNumber);
        /// <summary>
        /// The native side writes the name into the caller's StringBuilder, so the caller must size
        /// its capacity beforehand, as the import loop does with 256.
        /// </summary>
        [DllImport("cdifcrepository.arx", EntryPoint = "unmanagedGetIfcImpElementName", CharSet = CharSet.Unicode)]
        public static extern bool unmanagedGetIfcImpElName(int index,
                                                            [MarshalAs(UnmanagedType.LPWStr), In, Out] StringBuilder elName);
        [DllImport("cdifcrepository.arx")]
        public static extern bool unmanagedRemoveIfcImpElementName(int index);
        [DllImport("cdifcrepository.arx")]
        public static extern bool unmanagedSetIfcImpElementName(int index, [MarshalAs(UnmanagedType.LPWStr)] string elName);
        /// <summary>
        /// The managed name differs from the native EntryPoint, and callers in this file use the
        /// managed spelling.
        /// </summary>
        [DllImport("cdifcrepository.arx", EntryPoint = "unmanagedImportIfcModel")]
        public static extern bool unmangedImportIfcModel(Settings settings);
        [DllImport("cdifcrepository.arx", CharSet = CharSet.Unicode)]
        public static extern bool unmanagedFreeModel();
        [DllImport("cdifcrepository.arx", CharSet = CharSet.Unicode)]
        public static extern bool unmanagedGetIfcElementsCount(ref int exists, ref int news);

        /// <summary>
        /// A classic 2D project gives a partial export (isFull false) and a CivilDesign project
        /// gives a full one. Any other activation type does nothing.
        /// </summary>
        public static void WriteIFC(int activationType)
        {
            if (activationType == (int)CDProjectManager.ActivationChoiceTypes.CLASSIC_2D_PROJECT)
                new CDIFCApp(false, true);
            else if (activationType == (int)CDProjectManager.ActivationChoiceTypes.CLASSIC_CIVILDESIGN_PROJECT)
                new CDIFCApp(true, true);
        }


        /// <summary>
        /// Nothing happens unless the project is initialised. write selects export (true) or import
        /// (false), and isFull is passed on to the forms and to Settings.
        /// </summary>
        public CDIFCApp(bool isFull, bool write)
        {
            if (!CDProjectManager.IsCDInizializzato())
                return;

            IDizionarioMgd diz = (IDizionarioMgd)IDizionarioFactoryMgd.getFactory().getDizionario("CDIFCApp.dll");

            // The object-name list must have exactly as many entries as BIM_OBJ.Type has names. If
            // the enum has N names and the list has N-1, the error is shown and neither import nor
            // export runs.
            if (Quatania.CDBIM_Objects.CdObjectsManager.ObjectsNames.Count != Enum.GetNames(typeof(BIM_OBJ.Type)).Length)
            {
                MessageBox.Show(diz.TrMsg("ERRORE INTERO!\n\n REINSTALLARE IL PRODOTTO."), "CIVIL Design", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            if (!write)
            {
                FormMain formIFC = new FormMain(new IFCManagerMgd(), diz, CDProjectManager.Utils().GetCDPath(), false, isFull);

                if (formIFC.ShowDialog() == DialogResult.OK)
                {
                    Settings settings = new Settings();
                    settings.isFull = isFull;
                    settings.representationType = formIFC.getSettings().RepresentationType;

                    // The native read fills this count through ref. If it stays 0, the name loop
                    // adds nothing and the empty-file warning below ends the command.
                    int elementTypeNumber = 0;
                    WaitWndFun wnd = new WaitWndFun(diz.TrMsg("Caricamento file IFC in corso..."), GIF_TYPE.Stile001, Color.AliceBlue, Color.Black);
                    wnd.Show();
                    // The wait window only covers the native read. The loop that follows depends
                    // only on the count written back, not on the returned bool.
                    unmanagedReadIFC(formIFC.GetIFCfile(), settings, ref elementTypeNumber);
                    wnd.Close();

                    List<Tuple<bool, string>> elList = new List<Tuple<bool, string>>();
                    for (int i = 0; i < elementTypeNumber; i++)
                    {
                        // The 256-character buffer is the space the native call can write the
                        // element name into.
                        StringBuilder name = new StringBuilder(256);
                        unmanagedGetIfcImpElName(i, name);
                        string elName = name.ToString();
                        // Every element enters the filter list with its flag already true.
                        Tuple<bool, string> elParam = new Tuple<bool, string>(true, elName);
                        elList.Add(elParam);
                    }

                    if (elList.Count == 0)
                    {
                        MessageBox.Show(diz.TrMsg("Il file IFC non contiene elementi importabili!"), "CIVIL Design", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    FormIfcElementImportFilter frm = new FormIfcElementImportFilter(elList, diz);
                    if (frm.ShowDialog() == DialogResult.OK)
                    {
                        // The four choices from the filter form are copied into the same Settings
                        // that already carry isFull and the representation type from FormMain.
                        settings.importExistProp = frm.IsExistProp;
                        settings.importExistGeom = frm.IsExistGeom;
                        settings.importNew = frm.IsNew;
                        settings.import3DRepresentionType = frm._3DRepresentationType;

                        // Any exception thrown by the native import is caught and discarded, so
                        // the command ends without a message either way.
                        try
                        {
                            unmangedImportIfcModel(settings);
                        }
                        catch
                        {}
                    }
                }
                // This return keeps the import path from falling through into the export code
                // below.
                return;
            }

            IFCManagerMgd ifcMan = new IFCManagerMgd();
            IEntityUtilsMgd entUt = CADFactory.GetEntityUtils();
            IGeneralUtilsMgd genUt = CADFactory.GetGeneralUtils();
            Point3DMgd pt = new Point3DMgd();

            WaitWndFun waitWnd = new WaitWndFun(diz.TrMsg("Caricamento oggetti..."), GIF_TYPE.Stile001, Color.AliceBlue, Color.Black);

            //Selezione modello intero o parziale
            int sceltaSel = -1;
            // A result of 0 or less from GetInt ends the command. 1 means the whole model and 2
            // means a partial selection.
            if (genUt.GetInt(diz.TrMsg("\nSelezione: Intero Modello(1) / Parziale(2):"), ref sceltaSel) <= 0)
                return;

            // Any other integer, such as 3, is rejected with a message before any entity is read.
            if (sceltaSel != 1 && sceltaSel != 2)
            {
                MessageBox.Show(diz.TrMsg("Selezione non valida!"), "CIVIL Design");
                return;
            }

            ITracciatoFactoryMgd tracFactoryMgd = ITracciatoFactoryMgd.getFactory(ITracciatoFactoryMgd.Tipologie.TRACCIATO_GENERALE);
            
            #region ALIGNMENT
            //ALIGNMENT - modello intero
            CADDatoArrayMgd fp = new CADDatoArrayMgd();
            // The filter is an OR of two conditions: the CD-CIVIL_DESIGN-CD-PD application name
            // together with POLYLINE, or CDTRACCIATO alone.
            fp.Add(-4, "<or");
            fp.Add(-4, "<and");
            fp.Add(1001, "CD-CIVIL_DESIGN-CD-PD");
            fp.Add(5020, "POLYLINE");
            fp.Add(-4, "and>");
            fp.Add(5020, "CDTRACCIATO");
            fp.Add(-4, "or>");
            CADDatoArrayMgd saveEnt = new CADDatoArrayMgd();
            // This search uses mode "_X" whatever sceltaSel holds, so the set of alignments does
            // not depend on the whole-or-partial choice.
            entUt.SSGetEntity(saveEnt, "_X", new CADDatoArrayMgd(), (Point3DMgd)null, fp);

            foreach (CADDatoArrayMgd.CADDato ent in saveEnt)
            {
                IEntityIDMgd id = ent.GetEntityID();

                // A new alignment object is created for each entity and released with liberaPtr on
                // both the skip path and the success path.
                ITracciato tracciato = (ITracciato)tracFactoryMgd.getTracciato(ITracciatoMgd.TipologiaTracciato.TRACCIATO_L_INF);
                // The filter also takes the other CD-PD polylines (plan sections); only those
                // that load as an alignment are exported.
                if (tracciato.caricaDaId(id) <= 0)
                {
                    tracciato.liberaPtr();
                    continue;
                }

                ALIGNMENT_Single_Element item = new ALIGNMENT_Single_Element();
                DatoMgd dMgd = new DatoMgd(22400);
                // Nome is the name shown in the export. NomeInterno is the key that culverts and
                // 3D objects match later to fill their Handled_TR.
                tracciato.getDato(dMgd); item.Nome = dMgd.stringa;
                dMgd = new DatoMgd(22403);
                tracciato.getDato(dMgd); item.NomeInterno = dMgd.stringa;
                // The pointer is released once both values are read; the handle below comes from
                // the entity ID, not from the alignment.
                tracciato.liberaPtr();

                string handle = "";
                id.GetAsciiHandle(ref handle);
                item.Handle = handle;
                item.ObjType = (int)BIM_OBJ.Type.ALIGNMENT;
                ifcMan.ALIGNMENT_elements.Add(item);

                // Entities that failed to load were skipped with continue before this line, so in
                // a partial export the first alignment that actually loads is the one kept.
                if (!isFull) break; //solo il primo ALIGNMENT viene esportato
            }

            #endregion


            CADDatoArrayMgd fp3 = new CADDatoArrayMgd(); 
            CADDatoArrayMgd saveEnt2 = new CADDatoArrayMgd();
            // The outer OR means an entity matches if it carries the CD_BIM application name or if
            // it is one of the three listed kinds.
            fp3.Add(-4, "<or");
            fp3.Add(1001, BIM_REGAPPS_MGD.BimRegApps.CD_BIM);
            fp3.Add(-4, "<or");
            fp3.Add(5020, "POLYLINE");
            fp3.Add(5020, "POINT");
            fp3.Add(5020, "INSERT");
            fp3.Add(-4, "or>");
            fp3.Add(-4, "or>");
            int numObj = 0;
            if (sceltaSel == 1)
            {
                // Only the mode and criteria arguments differ between the whole-model and partial
                // searches; the filter fp3 is the same.
                numObj = entUt.SSGetEntity(saveEnt2, "X", new CADDatoArrayMgd(), (Point3DMgd)null, fp3);
            }
            else
            {
                numObj = entUt.SSGetEntity(saveEnt2, null, null, (Point3DMgd)null, fp3);
            }
            // When nothing matches, the command ends here and the alignments gathered above are
            // dropped without showing the form.
            if (numObj <= 0)
                return;

            // The same request array is passed to every entity, and its element 0 is read back as
            // that entity's application name.
            CADDatoArrayMgd fp4 = new CADDatoArrayMgd(); fp4.Add((int)ET_Mgd.APP_NAME);

            foreach (CADDatoArrayMgd.CADDato ent in saveEnt2)
            {
                IEntityIDMgd id = ent.GetEntityID();

                numObj = id.GetDato(fp4);
                string appName = fp4[0].GetStringa();
                int entType = id.GetGraphicalType();
             
                // objType starts at -1 and flagExport at 0. Without CD_BIM data an item is
                // exported with type -1, and a nonzero flag read from index 3 excludes it.
                int objType = -1;
                int flagExport = 0;

                // The tests form a first-match chain. An application name that satisfies an
                // earlier test never reaches a later one, so the order of these tests decides how
                // an entity is classified.
                if (appName.StartsWith(BIM_OBJ.BIM_SEWER3D) && (entType == (int)TIPOLOGIA_ETD.ET_2DPOLY || entType == (int)TIPOLOGIA_ETD.ET_3DPOLY))
                {
                    CADDatoArrayMgd fp2 = new CADDatoArrayMgd();
                    numObj = id.GetXData(BimRegApps.CD_BIM, fp2);
                    // In CD_BIM data, index 1 holds the object type and index 3 holds the export
                    // flag.
                    if (fp2.GetCount() >= 2)
                    {
                        flagExport = fp2[3].GetIntero();
                        objType = fp2[1].GetIntero();
                    }

                    //caricamento nodo
                    fp2 = new CADDatoArrayMgd();
                    // Node data takes priority. Branch data is read only when the entity has no
                    // CD-C_SEWER_DATI_NODI values.
                    numObj = id.GetXData("CD-C_SEWER_DATI_NODI", fp2);
                    if (fp2.GetCount() > 0)
                    {
                        //NODE
                        SEWER_Single_Element item = new SEWER_Single_Element(fp2[2].GetStringa(), IFCEXP_CDOBJ.Type.NODE);
                        item.EntID = id;
                        
                        item.ObjType = objType;

                        //junction name
                        item.NomeJunc = fp2[1].GetStringa(); //junction name

                        // Index 5, the reference to the profile, is read only when there are at
                        // least six values. Otherwise Handled_TR is left as the item was
                        // constructed.
                        if (fp2.GetCount() >= 6)
                        { //riferimento prospetto 
                            item.Handled_TR = fp2[5].GetStringa();
                        }
                        if (flagExport == 0)
                            ifcMan.SEWER_Elements.Add(item);
                    }
                    else
                    {
                        //caricamento ramo
                        fp2 = new CADDatoArrayMgd();
                        numObj = id.GetXData("CD-C_SEWER_DATI_RAMI", fp2);
                        if (fp2.GetCount() > 0)
                        {
                            //BRANCH
                            SEWER_Single_Element item = new SEWER_Single_Element(fp2[1].GetStringa(), IFCEXP_CDOBJ.Type.BRANCH);
                            item.EntID = id;
                            
                            item.ObjType = objType;

                            //branch name
                            item.NomeRamo = fp2[2].GetStringa(); //branch name
                         
                            // For branches the reference sits one place later, at index 6, so at
                            // least seven values are needed.
                            if (fp2.GetCount() >= 7)
                            { //riferimento prospetto 
                                item.Handled_TR = fp2[6].GetStringa();
                            }

                            if (flagExport == 0)
                                ifcMan.SEWER_Elements.Add(item);
                        }
                    }
                }
                else if (appName.StartsWith(BIM_OBJ.BIM_CULVERT3D) && entType == (int)TIPOLOGIA_ETD.ET_2DPOLY)
                {
                    CADDatoArrayMgd fp2 = new CADDatoArrayMgd();
                    id.GetXData(BimRegApps.CD_BIM, fp2);
                    if (fp2.GetCount() >= 2)
                    {
                        flagExport = fp2[3].GetIntero();
                        objType = fp2[1].GetIntero();

                    }

                    //load3DLine
                    fp2 = new CADDatoArrayMgd();
                    numObj = id.GetXData("CD-C_CULVERTHY8", fp2);
                    // Index 1 is the culvert name. Index 2 is a string used below to look up
                    // another entity in the current database.
                    if (fp2.GetCount() >= 3)
                    {//object nome
                        CULVERT_Single_Element item = new CULVERT_Single_Element(fp2[1].GetStringa());
                        string guidCol = fp2[2].GetStringa();
                        IDatabaseMgd db = null;
                        CADFactory.GetGeneralUtils().GetCurDb(out db);
                        string inColName = "";
                        if (db != null)
                        {
                            IEntityIDMgd colEnt = null;
                            // The looked-up entity's own CD-C_CULVERTHY8 index 2 gives the
                            // alignment key. For example, culvert index 2 = "G", entity "G" index
                            // 2 = "AL1", and the alignment whose NomeInterno is "AL1" supplies its
                            // Nome.
                            db.GetEntityID(out colEnt, (guidCol));
                            fp2 = new CADDatoArrayMgd();
                            numObj = colEnt.GetXData("CD-C_CULVERTHY8", fp2);

                            if (fp2.GetCount() >= 3)
                            {
                                inColName = fp2[2].GetStringa();
                            }
                        }

                        // The loop does not stop at the first match, so if several alignments
                        // share a NomeInterno the last one in the list wins.
                        foreach (ALIGNMENT_Single_Element al in ifcMan.ALIGNMENT_elements)
                        {
                            if (inColName == al.NomeInterno)
                            {
                                item.Handled_TR = al.Nome;
                            }

                        }

                        //stringhe
                        string handle = "";
                        id.GetAsciiHandle(ref handle);
                        item.Handle = handle;                       

                        item.ObjType = objType;
                        if (flagExport == 0)
                            ifcMan.CULVERT_Elements.Add(item);

                    }
                }
                else if (appName.StartsWith("BIM_NET-") && (entType == (int)TIPOLOGIA_ETD.ET_2DPOLY || entType == (int)TIPOLOGIA_ETD.ET_3DPOLY))
                {
                    CADDatoArrayMgd fp2 = new CADDatoArrayMgd();
                    numObj = id.GetXData(BimRegApps.CD_BIM, fp2);
                    if (fp2.GetCount() >= 2)
                    {
                        flagExport = fp2[3].GetIntero();
                        objType = fp2[1].GetIntero();

                    }

                    fp2 = new CADDatoArrayMgd();
                    numObj = id.GetXData("CD-C_NETWORKS", fp2);
                    // At least five values are required. Index 4 decides between link and node,
                    // index 3 names the element, and index 1 fills NomeNodo for nodes or NomeRamo
                    // for links.
                    if (fp2.GetCount() >= 5)
                    {

                        //NODE
                        IFCEXP_CDOBJ.Type objIfcType = IFCEXP_CDOBJ.Type.NET_NODE;
                        if (fp2[4].GetStringa() == BIM_REGAPPS_MGD.BimRegApps.LINK)
                            objIfcType = IFCEXP_CDOBJ.Type.LINK;

                        NET_Single_Element item = new NET_Single_Element(fp2[3].GetStringa(), objIfcType);
                        item.EntID = id;
                        if (objIfcType == IFCEXP_CDOBJ.Type.NET_NODE)
                            item.NomeNodo = fp2[1].GetStringa(); //junction name
                        else
                            item.NomeRamo = fp2[1].GetStringa(); //junction name

                        string handle = "";
                        id.GetAsciiHandle(ref handle);
                        item.Handle = handle;
                        
                        item.ObjType = objType;
                        if (flagExport == 0)
                            ifcMan.NET_elements.Add(item);
                    }
                }
                else if (appName.StartsWith(BIM_OBJ.BIM_) && (entType == (int)TIPOLOGIA_ETD.ET_2DPOLY || entType == (int)TIPOLOGIA_ETD.ET_3DPOLY))
                {
                    CADDatoArrayMgd fp2 = new CADDatoArrayMgd();
                    numObj = id.GetXData(BimRegApps.CD_BIM, fp2);
                    // An object type of 0 skips the entity entirely through continue, before any
                    // item is built.
                    if (fp2.GetCount() > 0)
                    {
                        objType = fp2[1].GetIntero();
                        if (objType == 0)
                            continue;

                        //colonna guid che contiene riferimento all'allineamento
                        string guid = "";
                        // The alignment key at index 6 is read only when there are at least eight
                        // values; otherwise guid stays empty.
                        if (fp2.GetCount() >= 8)
                        {
                            guid = fp2[6].GetStringa();
                        }


                        OBJ3D_Single_Element item = new OBJ3D_Single_Element(appName);
                        item.ObjType = objType;

                        //serve a leggere il riferimento all'interno della colonna 7
                        foreach (ALIGNMENT_Single_Element al in ifcMan.ALIGNMENT_elements)
                        {
                            if (guid == al.NomeInterno)
                            {
                                item.Handled_TR = al.Nome;
                            }

                        }

                        //stringhe
                        string handle = "";
                        id.GetAsciiHandle(ref handle);
                        item.Handle = handle;
                       
                        // In this branch the export flag is read straight from index 3, and
                        // flagExport is not set.
                        if(fp2[3].GetIntero() == 0)
                            ifcMan.OBJ3D_Elements.Add(item);
                    }
                }
                else if (appName.StartsWith(BIM_PointUtils.BIM_PNT_) && entType == (int)TIPOLOGIA_ETD.ET_3DPOINT //NODI professionisti
                    || appName.StartsWith("CD-PX-BIM_") && (appName.EndsWith(diz.TrMsg("PUNTO"))) && entType == (int)TIPOLOGIA_ETD.ET_POINT) //NODI CIVIL
                {
                    objType = (int)BIM_OBJ.Type.POINT;

                    POINT_Single_Element item = new POINT_Single_Element(appName); //object type name
                    
                    item.ObjType = objType;

                    string handle = "";
                    id.GetAsciiHandle(ref handle);
                    item.Handle = handle;

                    // IsCDPunto is true only for the second alternative, the plain-point case.
                    // Points carry no export flag and are always added.
                    if (entType == (int)TIPOLOGIA_ETD.ET_POINT)
                        item.IsCDPunto = true;

                    ifcMan.POINT_elements.Add(item);
                }
                else if (appName.StartsWith(BIM_PointUtils.BIM_2DP_) //plines professionisti
                    || appName.StartsWith(BIM_PointUtils.BIM_3DP)) // + modello 3d professionisti
                {
                    // An entity with one of these prefixes whose type is neither of the two
                    // polyline types is ignored without any message.
                    if (entType == (int)TIPOLOGIA_ETD.ET_POLYLINE || entType == (int)TIPOLOGIA_ETD.ET_3DPOLYLINE)
                    {
                        // ET_POLYLINE maps to POLYLINE2D and Is2D true; ET_3DPOLYLINE maps to
                        // POLYLINE3D and Is2D false.
                        objType = (int)(entType == (int)TIPOLOGIA_ETD.ET_POLYLINE ? BIM_OBJ.Type.POLYLINE2D : BIM_OBJ.Type.POLYLINE3D);

                        POLYLINE_Single_Element item = new POLYLINE_Single_Element(appName); 
                       
                        item.ObjType = objType;

                        string handle = "";
                        id.GetAsciiHandle(ref handle);
                        item.Handle = handle;
                        if (entType == (int)TIPOLOGIA_ETD.ET_POLYLINE)
                            item.Is2D = true;
                        else
                            item.Is2D = false;

                        ifcMan.POLYLINE_elements.Add(item);
                    }
                }
            }

            string modelDir = CDProjectManager.Utils().GetCDPath();
            // The form receives the filled manager, and the export continues only if the user
            // confirms with OK.
            FormMain form = new FormMain(ifcMan, diz, modelDir, true, isFull);

            if (form.ShowDialog() == DialogResult.OK)
            {
                Settings settings = new Settings();
                settings.representationType = form.getSettings().RepresentationType;
                settings.isFull = isFull;
                settings.isCDPunto = false;
                settings.pointThick = form.getSettings().PointThick;
                settings.polyThick = form.getSettings().PolyThick;
                settings.isPolyPntSolid = form.getSettings().IsPolyPntSolid;

                settings.givenName = form.getSettings().GivenName;
                settings.familyName = form.getSettings().FamilyName;
                settings.organization = form.getSettings().Organization;
                settings.ifcVer = form.getSettings().IfcVer;
                // All three import flags are cleared because this Settings describes an export.
                settings.importExistGeom = settings.importExistProp = settings.importNew = false;
                settings.alignment_offset = form.getSettings().Alignment_offset; //export polilinee di offset allineamento
                settings.isTraslazione = form.getSettings().IsModelTraslation; //traslazioni modello
                Point3DMgd from = form.getSettings().PntFrom;
                Point3DMgd to = form.getSettings().PntTo;
                // The translation vector is to minus from. For example, from (10,20,0) and to
                // (110,20,5) give (100,0,5). With translation off, the vector is zero.
                if (settings.isTraslazione)
                {
                    settings.X_vect = to.x - from.x;
                    settings.Y_vect = to.y - from.y;
                    settings.Z_vect = to.z - from.z;
                }
                else
                {
                    settings.X_vect = 0;
                    settings.Y_vect = 0;
                    settings.Z_vect = 0;
                }

                // The model is named after the chosen file without its folder or extension, so
                // "ponte.ifc" gives "ponte". A return of 0 stops the export before WaitForm is
                // shown.
                if(unmanagedInitIFCModel(Path.GetFileNameWithoutExtension(form.GetIFCfile()), settings) == 0)
                {
                    MessageBox.Show(diz.TrMsg("ERRORE INTERNO!\n\nREINSTALLARE IL PRODOTTO!"), "CIVIL Design", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // WaitForm receives the manager, the target file path and the settings, so the
                // export steps that follow the native init run from there.
                WaitForm wait = new WaitForm(diz, ifcMan, form.GetIFCfile(), settings);
                wait.ShowDialog();
            }
        }

        /// <summary>
        /// This mirrors WriteIFC but passes write = false, so the constructor runs the import path.
        /// </summary>
        public static void ImpIFC(int activationType)
        {
            if (activationType == (int)CDProjectManager.ActivationChoiceTypes.CLASSIC_2D_PROJECT)
                new CDIFCApp(false, false);
            else if (activationType == (int)CDProjectManager.ActivationChoiceTypes.CLASSIC_CIVILDESIGN_PROJECT)
                new CDIFCApp(true, false);
        }


        #region TestCreteBlock

           /// <summary>
           /// Locks the current document and creates a block record named "*X" with its base point
           /// at the origin. It draws two lines owned by that block and inserts two references to
           /// it at (1000,1000,0) and (2000,2000,0), then unlocks the document.
           /// </summary>
           public static void TestCreateBlock()
        {
            CADFactory.GetGeneralUtils().LockCurDoc(true);
            IEntityUtilsMgd entUt = CADFactory.GetEntityUtils();
            ITableUtilsMgd tableUt = CADFactory.GetTableUtils();

            //Creo blocco e devo passare da qui ITableRecordIDMgd
            ITableRecordIDMgd blockID = null;
            CADDatoArrayMgd attr = new CADDatoArrayMgd();
            attr.Add(CD_Mgd.ATTR_BLOCK_BASEPOINT, new Point3DMgd(0, 0, 0));
            tableUt.AddTableRecord(out blockID, (int)TableRecordTypes.BLOCK_TABLE_RECORD, "*X",
                                                   attr, null);

            CADDatoArrayMgd ptSe2 = new CADDatoArrayMgd();
            ptSe2.Add(CD_Mgd.ATTR_LINE_FROMPOINT, new Point3DMgd(100, 100, 100));
            ptSe2.Add(CD_Mgd.ATTR_LINE_TOPOINT, new Point3DMgd(200, 200, 200));

            CADDatoArrayMgd ptSe3 = new CADDatoArrayMgd();
            ptSe3.Add(CD_Mgd.ATTR_LINE_FROMPOINT, new Point3DMgd(50, 100, 100));
            ptSe3.Add(CD_Mgd.ATTR_LINE_TOPOINT, new Point3DMgd(80, 200, 200));

            IEntityIDMgd line = null;
            IEntityIDMgd line2 = null;
            // Passing blockID as the owner puts the lines into the new block definition rather
            // than the drawing, so both references show them.
            entUt.DrawEntity(out line, (int)TIPOLOGIA_ETD.ET_LINE, ptSe2, blockID);
            entUt.DrawEntity(out line2, (int)TIPOLOGIA_ETD.ET_LINE, ptSe3, blockID);                    
            IBlockRefIDMgd blockRef = null;
            CADDatoArrayMgd bp= new CADDatoArrayMgd();
            bp.Add(CD_Mgd.ATTR_INSERT_BLOCKPOINT, new Point3DMgd(1000, 1000, 0));
            entUt.DrawBlockRef(out blockRef, blockID, bp);

            bp = new CADDatoArrayMgd();
            bp.Add(CD_Mgd.ATTR_INSERT_BLOCKPOINT, new Point3DMgd(2000, 2000, 0));
            // blockRef is overwritten here, so only the second reference's ID is kept.
            entUt.DrawBlockRef(out blockRef, blockID, bp);
            CADFactory.GetGeneralUtils().LockCurDoc(false);
        }

        #endregion
    }

    #region classi ausiliarie per la progressbar

    /// <summary>
    /// Adds a SetState extension that sends a window message to a ProgressBar's handle, passing the
    /// state as the message's first parameter. Reading pBar.Handle creates the window handle if it
    /// does not exist yet.
    /// </summary>
    internal static class ProgressBarUtil
    {
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern IntPtr SendMessage(IntPtr hWnd, uint Msg,
                                                 IntPtr w, IntPtr l);

        public static void SetState(this ProgressBar pBar, int state)
        {
            SendMessage(pBar.Handle, 0x410, (IntPtr)state, IntPtr.Zero);
        }
    }

    #endregion
}
