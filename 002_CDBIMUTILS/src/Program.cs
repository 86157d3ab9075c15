/*
 * Registers CAD commands that turn drawing geometry into classified BIM objects and report on
 * them. They project model and sewer elements to 3D, define and classify solids and meshes,
 * convert 3D faces to meshes or solids, insert objects on survey points, loft section curves and
 * compute volumes against a terrain. All commands except the two loft commands open the same way:
 * they fetch the translation dictionary and stop if it is missing or the project environment is
 * not initialised, and several then call CheckIfcObjDefinition before doing any work. Data flows
 * from user selections filtered by code/value pairs, through modal dialogs, into helper calls that
 * create entities. Results land on layers with a BIM_ or -PS prefix and carry extended data under
 * an application name, and the volume query finds meshes by such a tag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Quatania.CADInterfaceMgd;
using System.Runtime.InteropServices;
using Quatania.CADFactoryMgd;
using Quatania.CDTranslatorMgd;
using Quatania.ProjectManager;
using Quatania.GenericDatoMgd;
using Quatania.CDBIM_Classifications;
using System.Drawing;
using Quatania.CDBIM_Materials;
using Quatania.CDEngineeringMix.GestOggetto;
using Quatania.CDEngineeringMix.Sezione;
using Quatania.CDEngineeringMix.Tracciato;
using Quatania.CDEngineeringMix;
using Quatania.CDFoundationMix;
using Quatania.CDFoundationMix.Group;
using Quatania.CDGeometryMix;
using WaitWnd;
using Quatania.CDBIM_PQ_Set;
using System.Reflection.Emit;

namespace CDBIMUTILS
{
    /// <summary>
    /// Holds only static command handlers and one shared check; there are no fields, so nothing
    /// carries over between commands except what they store in the drawing.
    /// </summary>
    public class Program
    {
        /// <summary>
        /// Native entry point taking a mesh's ASCII handle and the layer name of the reference
        /// terrain. CDBimVol treats a return of -1 as a failed calculation for that mesh and
        /// ignores every other value.
        /// </summary>
        [DllImport("pcvolvel.arx", CharSet = CharSet.Unicode)]
        public static extern int CalculateMeshDTMVolume([MarshalAs(UnmanagedType.LPWStr)] string handleMesh, [MarshalAs(UnmanagedType.LPWStr)] string layerDTM);

        /// <summary>
        /// Projects model and hydraulic elements to 3D objects, or deletes the 3D objects already
        /// made, depending on what the dialog reports back. Cancelling the dialog does nothing.
        /// </summary>
        [CommandMethod("CDBIM_OBJPROJECT")]
        public static void ProjectTo3DObj()
        {
            // The dictionary translates every prompt and message; without it, or with the project
            // not initialised, the command returns without any notice.
            Quatania.CDTranslatorMgd.IDizionarioMgd idiz = IDizionarioFactoryMgd.getFactory().getDizionario("cdbimutils.dll");
            if (idiz == null)
                return;

            if (!CDProjectManager.IsCDInizializzato())
                return;

            Model3D oModel3D = new Model3D();
            Hydraulics oHydraulics = new Hydraulics();
            string sMsg = "";
            // The wait window surrounds only the two loading calls and is closed before any
            // message box or form opens.
            WaitWndFun wf = new WaitWndFun(idiz.TrMsg("Caricamento oggetti..."), GIF_TYPE.IMAGE_TAMBURO, Color.AliceBlue, Color.Black);
            wf.Show();
            // Both loaders fill the objects passed by ref, and a return of 0 marks failure. sMsg
            // collects the model loader's text so it can head the combined message below.
            int retVal = CadUtility.LoadModel3DElements(ref oModel3D, ref sMsg);
            int retValIdraulici = CadUtility.LoadHydraulics(ref oHydraulics);
            wf.Close();
            // The command stops only when both loads return 0; if just one fails, the dialog still
            // opens with whatever was loaded. The hydraulics sentence is appended after the model
            // loader's text.
            if (retVal == 0 && retValIdraulici == 0)
            {
                sMsg += idiz.TrMsg("\n\nProblemi nella lettura degli elementi idraulici.");
                System.Windows.Forms.MessageBox.Show(null, sMsg, "CIVIL Design", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                return;
            }
            FormProject3DObj oForm3DObj = new FormProject3DObj(idiz, oModel3D, oHydraulics);
            DialogResult dlgRes = oForm3DObj.ShowDialog();
            // DeleteObj3D chooses between the two OK branches: false builds geometry, true removes
            // it.
            if (dlgRes == DialogResult.OK && oForm3DObj.DeleteObj3D == false)
            {
                // Only pipes flagged IsUsed get their 3D geometry built, and this happens before
                // the progress form opens with the same model and hydraulics objects.
                List<Sewer> usedPipes = oHydraulics.RetiSewer.Where(t => t.IsUsed).ToList();
                usedPipes.ForEach(t => t.Create3D());
                FormCreating3DObj oFormCing3D = new FormCreating3DObj(idiz, oModel3D, oHydraulics);
                oFormCing3D.ShowDialog();
            }
            else if (dlgRes == DialogResult.OK && oForm3DObj.DeleteObj3D)
            {
                // GetAllUsedObjectsElements yields one list per used object, and each list is
                // handed to the delete helper as a unit.
                foreach (List<Model3DElement> listModel3DEl in oModel3D.GetAllUsedObjectsElements())
                    CadUtility.DeleteObj3D(listModel3DEl);

                System.Windows.Forms.MessageBox.Show(null, idiz.TrMsg("Ogetti 3D eliminati!"), "CIVIL Design");
            }
        }

        /// <summary>
        /// Opens the material dialog; a result of 0 is reported as a materials problem, and any
        /// other value ends silently.
        /// </summary>
        [CommandMethod("CDBIM_MANAGEMATERIALS")]
        public static void ManageMaterials()
        {
            IDizionarioMgd idiz = IDizionarioFactoryMgd.getFactory().getDizionario("cdbimutils.dll");
            if (idiz == null)
                return;

            if (!CDProjectManager.IsCDInizializzato())
                return;

            CDMaterialManager macManager = new CDMaterialManager();
            int retVal = macManager.ShowMaterialsDialog();
            if (retVal == 0)
                System.Windows.Forms.MessageBox.Show(null, idiz.TrMsg("Problemi nella gestione dei materiali!"), "CIVIL Design");
        }

        /// <summary>
        /// Defines classification and material for 3D objects in bulk. Classifications and
        /// materials must load first because LoadObjects3D and the dialog both take the managers;
        /// each failed step shows that manager's own error text and stops.
        /// </summary>
        [CommandMethod("CDBIM_DEFINE3DOBJ")]
        public static void Define3DObj()
        {
            Quatania.CDTranslatorMgd.IDizionarioMgd idiz = IDizionarioFactoryMgd.getFactory().getDizionario("cdbimutils.dll");
            if (idiz == null)
                return;
            if (!CDProjectManager.IsCDInizializzato())
                return;

            if (!CheckIfcObjDefinition(idiz))
                return;

            // The same true argument is passed in the single-object command; a zero result means
            // loading failed and MsgErr holds the reason.
            CdClassificationManager classMgr = new CdClassificationManager();
            if (classMgr.LoadClassifications(true) == 0)
            {
                System.Windows.Forms.MessageBox.Show(null, classMgr.MsgErr, "CIVIL Design");
                return;
            }

            CDMaterialManager macMgr = new CDMaterialManager();
            if (macMgr.LoadMaterials() == 0)
            {
                System.Windows.Forms.MessageBox.Show(null, macMgr.ErrMsg, "CIVIL Design");
                return;
            }

            Objects3D obj3Ds = new Objects3D(idiz);
            string errMsg = "";
            // Here the list starts empty and the last argument is false; the single-object command
            // pre-fills the list with the picked entity and passes true.
            if (CadUtility.LoadObjects3D(ref obj3Ds, classMgr, macMgr, ref errMsg, false) == 0)
            {
                System.Windows.Forms.MessageBox.Show(null, idiz.TrMsg(errMsg), "CIVIL Design");
                return;
            }

            FormDefine3DObj oForm3DObj = new FormDefine3DObj(idiz, obj3Ds, classMgr, macMgr);
            if (oForm3DObj.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // Definitions are written only after OK; errMsg is reused and passed through the
                // dictionary before display.
                if (CadUtility.DefineObjects3D(obj3Ds, classMgr, ref errMsg) == 0)
                    System.Windows.Forms.MessageBox.Show(null, idiz.TrMsg(errMsg), "CIVIL Design");
            }
        }

        /// <summary>
        /// Defines one picked solid or mesh, then optionally copies that definition onto further
        /// selected entities before writing all of them in one DefineObjects3D call.
        /// </summary>
        [CommandMethod("CDBIM_DEFINE3DOBJSINGLE")]
        public static void Define3DObjSingle()
        {
            Quatania.CDTranslatorMgd.IDizionarioMgd idiz = IDizionarioFactoryMgd.getFactory().getDizionario("cdbimutils.dll");
            if (idiz == null)
                return;
            if (!CDProjectManager.IsCDInizializzato())
                return;

            if (!CheckIfcObjDefinition(idiz))
                return;

            CdClassificationManager classMgr = new CdClassificationManager();
            if (classMgr.LoadClassifications(true) == 0)
            {
                System.Windows.Forms.MessageBox.Show(null, classMgr.MsgErr, "CIVIL Design");
                return;
            }

            CDMaterialManager macMgr = new CDMaterialManager();
            if (macMgr.LoadMaterials() == 0)
            {
                System.Windows.Forms.MessageBox.Show(null, macMgr.ErrMsg, "CIVIL Design");
                return;
            }

            IEntityUtilsMgd eUtils = CADFactory.GetEntityUtils();
            IEntityIDMgd entId = null;
            Point3DMgd pt = new Point3DMgd();
            // A result of 0 or less from the pick ends the command; entId is tested for null
            // separately after a positive result.
            if (eUtils.SelEntity(idiz.TrMsg("Selezionare un solido 3D o una Mesh..."), out entId, out pt) <= 0)
                return;

            if (entId.IsNull())
                return;

            int graphType = entId.GetGraphicalType();

            // Only these two graphical type codes are accepted, matching the prompt's request for
            // a solid or a mesh; anything else is rejected with a message.
            if (graphType != 10042 && graphType != 10044)
            {
                System.Windows.Forms.MessageBox.Show(null, idiz.TrMsg("Entità selezionata non valida!"), "CIVIL Design");
                return;
            }
            Objects3D obj3Ds = new Objects3D(idiz);
            // An empty ObjTypes right after construction is treated as a read error and stops the
            // command before any entity is added.
            if (obj3Ds.ObjTypes.Count == 0)
            {
                System.Windows.Forms.MessageBox.Show(null, idiz.TrMsg("Errore nella lettura dei tipi di oggetto 3D!"), "CIVIL Design", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                return;
            }
            // The picked entity becomes element 0 of Objs3D, and the extension code below reads it
            // from that index as the template for every copy.
            Obj3D obj3D = new Obj3D();
            obj3D.EntId = entId;
            obj3Ds.Objs3D.Add(obj3D);

            string errMsg = "";
            // Loads definition data for the pre-filled entry; a zero result shows the translated
            // errMsg and stops.
            if (CadUtility.LoadObjects3D(ref obj3Ds, classMgr, macMgr, ref errMsg, true) == 0)
            {
                System.Windows.Forms.MessageBox.Show(null, idiz.TrMsg(errMsg), "CIVIL Design");
                return;
            }
            // The final true flag goes to the single-object form; GetEstendiDefinizione later
            // tells whether the definition should be copied onto more entities.
            FormDefineSingle3DObj oForm3DObj = new FormDefineSingle3DObj(idiz, obj3Ds, classMgr, macMgr, true);
            if (oForm3DObj.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                if (oForm3DObj.GetEstendiDefinizione())
                {
                    // The two type names are wrapped in an <or ... or> pair so either kind of
                    // entity passes; the same pairing style is used by the other filters in this
                    // class.
                    CADDatoArrayMgd selectionSet = new CADDatoArrayMgd();
                    selectionSet.Add(-4, "<or");
                    selectionSet.Add(5020, "3DSOLID");
                    selectionSet.Add(5020, "MESH");
                    selectionSet.Add(-4, "or>");
                    CADDatoArrayMgd selectionSetOut = new CADDatoArrayMgd();
                    CADFactory.GetGeneralUtils().Prompt(idiz.TrMsg("\nSelezionare Solidi 3D o Mesh..."));
                    // Only a negative result aborts here, unlike the single pick above, where 0
                    // also aborts.
                    int retVal = eUtils.SSGetEntity(selectionSetOut, null, null, null, selectionSet, 10000);
                    if (retVal < 0)
                        return;

                    Obj3D dObj3D = obj3Ds.Objs3D[0];
                    foreach (CADDatoArrayMgd.CADDato entDato in selectionSetOut)
                    {
                        IEntityIDMgd idEnt = entDato.GetEntityID();
                        // Every selected entity that compares unequal to the first pick gets the
                        // template's classification, material, CAD material flag, type and style;
                        // Length is set to 0.0 rather than copied.
                        if (idEnt != entId)
                        {
                            Obj3D dupObj3D = new Obj3D();
                            dupObj3D.ClassificationElement = dObj3D.ClassificationElement;
                            dupObj3D.ClassificationName = dObj3D.ClassificationName;
                            dupObj3D.EntId = idEnt;
                            dupObj3D.HasCADMaterial = dObj3D.HasCADMaterial;
                            dupObj3D.Length = 0.0;
                            string layer = "";
                            idEnt.GetLayer(ref layer);
                            // The copy's layer keeps the entity's own layer name with BIM_ added
                            // only when missing: Walls becomes BIM_Walls, while BIM_Walls stays
                            // unchanged.
                            if (layer.StartsWith("BIM_"))
                                dupObj3D.Layer = layer;
                            else
                                dupObj3D.Layer = "BIM_" + layer;
                            dupObj3D.Material = dObj3D.Material;
                            dupObj3D.ObjType = dObj3D.ObjType;
                            dupObj3D.UserStyleName = dObj3D.UserStyleName;
                            obj3Ds.Objs3D.Add(dupObj3D);
                        }
                    }
                    // Shown once, after all copies are queued, when the template has
                    // HasCADMaterial set.
                    if (dObj3D.HasCADMaterial == true)
                        System.Windows.Forms.MessageBox.Show(null, idiz.TrMsg("Il materiale CAD dovrà essere assegnato successivamente dall'utente."), "CIVIL Design", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }

                // Runs whether or not the definition was extended, so the list holds either just
                // the picked entity or the picked entity plus its copies.
                if (CadUtility.DefineObjects3D(obj3Ds, classMgr, ref errMsg) == 0)
                    System.Windows.Forms.MessageBox.Show(null, idiz.TrMsg(errMsg), "CIVIL Design");
            }
        }

        /// <summary>
        /// Opens the classification manager dialog; a zero result shows the manager's MsgErr.
        /// </summary>
        [CommandMethod("CDBIM_CLASSIFFY")]
        public static void ClassificationManager()
        {
            Quatania.CDTranslatorMgd.IDizionarioMgd idiz = IDizionarioFactoryMgd.getFactory().getDizionario("cdbimutils.dll");
            if (idiz == null)
                return;
            if (!CDProjectManager.IsCDInizializzato())
                return;

            if (!CheckIfcObjDefinition(idiz))
                return;

            CdClassificationManager classMgr = new CdClassificationManager();
            if (classMgr.ShowClassificationManagerDialog() == 0)
                System.Windows.Forms.MessageBox.Show(null, classMgr.MsgErr, "CIVIL Design");
        }

        /// <summary>
        /// Starts the property set tool with the project path under the name CDBIMPQSET; PQman
        /// below differs only in the name passed.
        /// </summary>
        [CommandMethod("CDBIM_PQSETAS", CommandFlags.Session)]
        public static void PQset()
        {
            IDizionarioMgd idiz = IDizionarioFactoryMgd.getFactory().getDizionario("cdbimutils.dll");
            if (idiz == null)
                return;
            if (!CDProjectManager.IsCDInizializzato())
                return;

            if (!CheckIfcObjDefinition(idiz))
                return;

            PQ_Manager pqMgr = new PQ_Manager();
            pqMgr.Run(CDProjectManager.Utils().GetCDPath(), "CDBIMPQSET");
        }

        [CommandMethod("CDBIM_PQMAN", CommandFlags.Session)]
        public static void PQman()
        {
            IDizionarioMgd idiz = IDizionarioFactoryMgd.getFactory().getDizionario("cdbimutils.dll");
            if (idiz == null)
                return;
            if (!CDProjectManager.IsCDInizializzato())
                return;

            if (!CheckIfcObjDefinition(idiz))
                return;

            new PQ_Manager().Run(CDProjectManager.Utils().GetCDPath(), "CDBIMPQMAN");
        }

        /// <summary>
        /// Builds one mesh from selected 3D faces on a BIM_ copy of the first face's layer, then
        /// tags it with CD_BIM extended data whose first integer marks it as ground or not.
        /// </summary>
        [CommandMethod("CD3DFTOMESH")]
        public static void CD3dftomesh()
        {
            Quatania.CDTranslatorMgd.IDizionarioMgd idiz = IDizionarioFactoryMgd.getFactory().getDizionario("cdbimutils.dll");
            if (idiz == null)
                return;
            if (!CDProjectManager.IsCDInizializzato())
                return;

            IEntityUtilsMgd eUtils = CADFactory.GetEntityUtils();
            IModelingUtilsMgd mUtils = CADFactory.GetModelingUtils();
            ITableUtilsMgd tUtils = CADFactory.GetTableUtils();

            // Only 3DFACE entities pass the filter; a selection result of 0 or less ends the
            // command.
            CADDatoArrayMgd selectionSet = new CADDatoArrayMgd();
            selectionSet.Add(5020, "3DFACE");
            CADDatoArrayMgd selectionSetOut = new CADDatoArrayMgd();

            CADFactory.GetGeneralUtils().Prompt(idiz.TrMsg("\nSelezionare le 3d facce..."));
            if (eUtils.SSGetEntity(selectionSetOut, null, null, null, selectionSet, 10000) <= 0)
                return;

            // An empty set after a positive result also ends quietly, so selectionSetOut[0] below
            // always exists.
            if (selectionSetOut.GetCount() == 0)
                return;

            string originalLayer = "";
            string newLayer = "";

            // The layer of the first selected face alone decides the target layer for the whole
            // mesh, even when the faces come from several layers.
            selectionSetOut[0].GetEntityID().GetLayer(ref originalLayer);
            if (!originalLayer.StartsWith("BIM_"))
                newLayer = "BIM_" + originalLayer;
            else
                newLayer = originalLayer;

            // The test is a case-insensitive substring match on the source layer name:
            // Ground_Survey or DTM_TERRENO both set isGroundSurface to true.
            bool isGroundSurface = false;
            if (originalLayer.ToLower().Contains("terreno") || originalLayer.ToLower().Contains("ground") || originalLayer.ToLower().Contains("terrain"))
                isGroundSurface = true;

            // Group 62, the colour in DXF convention, is read from the source layer so the new
            // layer can be given the same value.
            ILayerIDMgd layIdOld = null;
            tUtils.FindLayerByName(out layIdOld, originalLayer, null);
            CADDatoArrayMgd arrDato = new CADDatoArrayMgd();
            arrDato.Add(62);
            layIdOld.GetDato(arrDato);

            ILayerIDMgd newLayId = null;
            // AddLayer reports the new layer through newLayId; the colour is copied only when an
            // ID came back.
            tUtils.AddLayer(out newLayId, newLayer, new CADDatoArrayMgd(), null);
            if (newLayId != null)
                newLayId.SetDato(arrDato);

            // The wait cursor covers mesh creation and tagging and is reset after SetXData on the
            // successful path.
            Cursor.Current = Cursors.WaitCursor;
            IEntityIDMgd id = null;
            if (mUtils.CreateMeshFromFaces(out id, selectionSetOut, newLayer, false) == 0 || id == null)
            {
                System.Windows.Forms.MessageBox.Show(null, idiz.TrMsg("Impossibile creare la mesh!"), "CIVIL Design", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                return;
            }

            // The record is an application name, an integer, a real, another integer, a string,
            // then a brace-delimited group holding one string; the other 3D-face commands write
            // the same layout.
            CADDatoArrayMgd xdata = new CADDatoArrayMgd();
            xdata.Add(1001, BIM_REGAPPS_MGD.BimRegApps.CD_BIM);
            // 1 marks a ground surface detected from the layer name and 0 anything else; no other
            // command in this class writes 1 in this slot.
            if (isGroundSurface)
                xdata.Add(1070, 1);
            else
                xdata.Add(1070, 0);
            xdata.Add(1040, 0.0);
            xdata.Add(1070, 0);
            xdata.Add(1000, "");
            xdata.Add(1002, "{");
            xdata.Add(1000, "");
            xdata.Add(1002, "}");
            id.SetXData(xdata);
            Cursor.Current = Cursors.Default;
            return;
        }

        /// <summary>
        /// Converts selected 3D faces into a mesh or a 3D solid, chosen by the CDBIMS3DMOD project
        /// setting, on a BIM_ copy of the first face's layer.
        /// </summary>
        [CommandMethod("CD3DFTOSOLID")]
        public static void CD3dftosolid()
        {
            Quatania.CDTranslatorMgd.IDizionarioMgd idiz = IDizionarioFactoryMgd.getFactory().getDizionario("cdbimutils.dll");
            if (idiz == null)
                return;
            if (!CDProjectManager.IsCDInizializzato())
                return;

            // MESH is the default; the setting overrides it only when GetSym returns exactly one
            // value, and any string other than MESH selects the solid path.
            string sType = "MESH";
            CADDatoArrayMgd ardatoType = new CADDatoArrayMgd();
            CDProjectManager.Utils().GetSym("CDBIMS3DMOD", ardatoType);
            if (ardatoType.GetCount() == 1)
                sType = ardatoType[0].GetStringa();

            IEntityUtilsMgd eUtils = CADFactory.GetEntityUtils();
            IModelingUtilsMgd mUtils = CADFactory.GetModelingUtils();
            ITableUtilsMgd tUtils = CADFactory.GetTableUtils();

            CADDatoArrayMgd selectionSet = new CADDatoArrayMgd();
            selectionSet.Add(5020, "3DFACE");
            CADDatoArrayMgd selectionSetOut = new CADDatoArrayMgd();

            CADFactory.GetGeneralUtils().Prompt(idiz.TrMsg("\nSelezionare le 3d facce..."));
            int retVal = eUtils.SSGetEntity(selectionSetOut, null, null, null, selectionSet, 10000);
            if (retVal <= 0)
                return;

            if (selectionSetOut.GetCount() == 0)
                return;

            string originalLayer = "";
            string newLayer = "";

            // retVal is overwritten by each call here; only the result of the creation call below
            // is inspected.
            retVal = selectionSetOut[0].GetEntityID().GetLayer(ref originalLayer);
            if (!originalLayer.StartsWith("BIM_"))
                newLayer = "BIM_" + originalLayer;
            else
                newLayer = originalLayer;

            ILayerIDMgd layIdOld = null;
            retVal = tUtils.FindLayerByName(out layIdOld, originalLayer, null);
            CADDatoArrayMgd arrDato = new CADDatoArrayMgd();
            arrDato.Add(62);
            layIdOld.GetDato(arrDato);

            ILayerIDMgd newLayId = null;
            retVal = tUtils.AddLayer(out newLayId, newLayer, new CADDatoArrayMgd(), null);
            if (newLayId != null)
                newLayId.SetDato(arrDato);

            Cursor.Current = Cursors.WaitCursor;

            // Both creation calls share one signature, and their result code drives the messages
            // at the end.
            IEntityIDMgd idSolid;
            if (sType == "MESH")
                retVal = mUtils.CreateMeshFromFaces(out idSolid, selectionSetOut, newLayer, true);
            else
                retVal = mUtils.CreateSolid3dFromFaces(out idSolid, selectionSetOut, newLayer, true);


            // The tag is written before the result is checked, so a mesh created when the solid
            // fails still carries it, provided an ID came back.
            CADDatoArrayMgd xdata = new CADDatoArrayMgd();
            xdata.Add(1001, BIM_REGAPPS_MGD.BimRegApps.CD_BIM);
            xdata.Add(1070, 0);
            xdata.Add(1040, 0.0);
            xdata.Add(1070, 0);
            xdata.Add(1000, "");
            xdata.Add(1002, "{");
            xdata.Add(1000, "");
            xdata.Add(1002, "}");
            if (idSolid != null)
                idSolid.SetXData(xdata);

            Cursor.Current = Cursors.Default;

            // 0 means neither solid nor mesh was made; 2 means the solid failed but a mesh was
            // created; any other value ends quietly.
            if (retVal == 0)
            {
                System.Windows.Forms.MessageBox.Show(null, idiz.TrMsg("Impossibile creare il solido 3D e la mesh!"), "CIVIL Design", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                return;
            }
            else if (retVal == 2)
            {
                System.Windows.Forms.MessageBox.Show(null, idiz.TrMsg("Impossibile creare il solido 3D.\nE' stata creata una mesh."), "CIVIL Design", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                return;
            }
            return;
        }

        /// <summary>
        /// Builds a thickened surface from selected 3D faces, using a thickness typed by the user,
        /// on a BIM_ copy of the first face's layer.
        /// </summary>
        [CommandMethod("CD3DFTOSOLIDTHICK")]
        public static void CD3dftosolidthick()
        {
            Quatania.CDTranslatorMgd.IDizionarioMgd idiz = IDizionarioFactoryMgd.getFactory().getDizionario("cdbimutils.dll");
            if (idiz == null)
                return;
            if (!CDProjectManager.IsCDInizializzato())
                return;

            IEntityUtilsMgd eUtils = CADFactory.GetEntityUtils();
            IModelingUtilsMgd mUtils = CADFactory.GetModelingUtils();
            ITableUtilsMgd tUtils = CADFactory.GetTableUtils();
            IGeneralUtilsMgd gUtils = CADFactory.GetGeneralUtils();

            double thickness = 0.0;

            // A result of 0 or less from the prompt cancels before any selection; thickness is
            // passed unchanged to the modeler.
            if (gUtils.GetReal(idiz.TrMsg("\nInserire lo spessore: "), ref thickness) <= 0)
                return;

            CADDatoArrayMgd selectionSet = new CADDatoArrayMgd();
            selectionSet.Add(5020, "3DFACE");
            CADDatoArrayMgd selectionSetOut = new CADDatoArrayMgd();

            gUtils.Prompt(idiz.TrMsg("\nSelezionare le 3d facce..."));
            int retVal = eUtils.SSGetEntity(selectionSetOut, null, null, null, selectionSet, 10000);
            int nCount = 0;
            if (retVal <= 0)
                return;

            if ((nCount = selectionSetOut.GetCount()) == 0)
                return;

            // Above 2500 faces the user must confirm; exactly 2500 proceeds without asking, and
            // answering No stops before any layer is created.
            if (nCount > 2500 &&
                System.Windows.Forms.MessageBox.Show(null, idiz.TrMsg("L'operazione potrebbe richiedere molto tempo!\nContinuare ugualmente?"), "CIVIL Design", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Error) == DialogResult.No)
                return;

            string originalLayer = "";
            string newLayer = "";

            selectionSetOut[0].GetEntityID().GetLayer(ref originalLayer);
            if (!originalLayer.StartsWith("BIM_"))
                newLayer = "BIM_" + originalLayer;
            else
                newLayer = originalLayer;

            ILayerIDMgd layIdOld = null;
            retVal = tUtils.FindLayerByName(out layIdOld, originalLayer, null);
            CADDatoArrayMgd arrDato = new CADDatoArrayMgd();
            arrDato.Add(62);
            layIdOld.GetDato(arrDato);

            ILayerIDMgd newLayId = null;
            retVal = tUtils.AddLayer(out newLayId, newLayer, new CADDatoArrayMgd(), null);
            if (newLayId != null)
                newLayId.SetDato(arrDato);

            Cursor.Current = Cursors.WaitCursor;

            IEntityIDMgd idSolid;
            // There is no mesh alternative here: only a 0 result is reported as failure below.
            retVal = mUtils.CreateSurfaceFromFaces(out idSolid, selectionSetOut, newLayer, thickness);

            CADDatoArrayMgd xdata = new CADDatoArrayMgd();
            xdata.Add(1001, BIM_REGAPPS_MGD.BimRegApps.CD_BIM);
            xdata.Add(1070, 0);
            xdata.Add(1040, 0.0);
            xdata.Add(1070, 0);
            xdata.Add(1000, "");
            xdata.Add(1002, "{");
            xdata.Add(1000, "");
            xdata.Add(1002, "}");
            if (idSolid != null)
                idSolid.SetXData(xdata);

            Cursor.Current = Cursors.Default;

            if (retVal == 0)
                System.Windows.Forms.MessageBox.Show(null, idiz.TrMsg("Impossibile creare il solido 3D!"), "CIVIL Design", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
        }

        /// <summary>
        /// Opens the sweep section dialog with the project path; all the work happens inside the
        /// form.
        /// </summary>
        [CommandMethod("CDBIM_SWEEPSEZ")]
        public static void CDSweepSez()
        {
            Quatania.CDTranslatorMgd.IDizionarioMgd idiz = IDizionarioFactoryMgd.getFactory().getDizionario("cdbimutils.dll");
            if (idiz == null)
                return;
            if (!CDProjectManager.IsCDInizializzato())
                return;

            if (!CheckIfcObjDefinition(idiz))
                return;

            string pathToLeg = CDProjectManager.Utils().GetCDPath();
            FormSweepSection oSweepForm = new FormSweepSection(idiz, pathToLeg);
            oSweepForm.ShowDialog();
        }

        /// <summary>
        /// Inserts 3D objects on points: mode 1 takes points or CD-PX-PUNTO blocks and inserts the
        /// chosen object, mode 2 takes only those blocks and finds the object through an attribute,
        /// and a special sleeper object is placed between two picked polylines.
        /// </summary>
        [CommandMethod("CDBIM_INS3DOBJ", CommandFlags.Session)]
        public static void CDInsert3DObj()
        {
            Quatania.CDTranslatorMgd.IDizionarioMgd idiz = IDizionarioFactoryMgd.getFactory().getDizionario("cdbimutils.dll");
            if (idiz == null)
                return;
            if (!CDProjectManager.IsCDInizializzato())
                return;

            if (!CheckIfcObjDefinition(idiz))
                return;

            // Initialize must run before the form, which lists pObjs; pObjs.Objs is later indexed
            // by the chosen key and by block attribute values.
            PointObjects pObjs = new PointObjects();
            pObjs.Initialize();

            FormInsert3dobj oFormIns3DObj = new FormInsert3dobj(idiz, pObjs);
            if (oFormIns3DObj.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
                return;

            // These four values fully describe the request; the form is not consulted again.
            int iPortMode = oFormIns3DObj.GetIportMode();
            int whereToFind = oFormIns3DObj.GetWhereToFind();
            string key = oFormIns3DObj.SelectedObjKey;
            SinglePointObject specObj = oFormIns3DObj.SelectedSpecialObj;

            IEntityUtilsMgd eUtils = CADFactory.GetEntityUtils();
            IGeneralUtilsMgd gUtils = CADFactory.GetGeneralUtils();

            CADDatoArrayMgd selectionSet = new CADDatoArrayMgd();

            string sPrompt = "";
            if (iPortMode == 1)
            {
                // The pairs read as: a POINT, or an INSERT whose block name is CD-PX-PUNTO.
                selectionSet.Add(-4, "<or");
                selectionSet.Add(5020, "POINT");
                selectionSet.Add(-4, "<and");
                selectionSet.Add(5020, "INSERT");
                selectionSet.Add(2, "CD-PX-PUNTO");
                selectionSet.Add(-4, "and>");
                selectionSet.Add(-4, "or>");
                sPrompt = idiz.TrMsg("\nSelezionare punti o blocchi...");
            }
            else if (iPortMode == 2)
            {
                selectionSet.Add(5020, "INSERT");
                selectionSet.Add(2, "CD-PX-PUNTO");
                sPrompt = idiz.TrMsg("\nSelezionare i punti di piano quotato...");
            }
            else if (specObj.SpecialType == SinglePointObject.SPECIAL_POINT_OBJ_TYPE.TRAVERSINA)
            {
                IPolylineIDMgd polyIdLeft = null;
                IPolylineIDMgd polyIdRight = null;
                Point3DMgd pt = new Point3DMgd();
                if (eUtils.SelPolyline(idiz.TrMsg("\nSelezionare la polilinea 3D di riferimento SINISTRA..."), out polyIdLeft, out pt) <= 0)
                    return;
                if (eUtils.SelPolyline(idiz.TrMsg("\nSelezionare la polilinea 3D di riferimento DESTRA..."), out polyIdRight, out pt) <= 0)
                    return;
                WaitWndFun wwf = new WaitWndFun(idiz.TrMsg("Importazione oggetti...\nAttendere..."), GIF_TYPE.IMAGE_SCRITTURA, Color.Empty, Color.Empty);
                wwf.Show();
                // -2 is reported as a vertex count mismatch between the two polylines. Other
                // results are not reported.
                if (CadUtility.InsertSpecialObject3D_Sleeper(specObj, polyIdLeft, polyIdRight) == -2)
                    System.Windows.Forms.MessageBox.Show(null, idiz.TrMsg("Le polilinee devono avere lo stesso numero di vertici!"), idiz.TrMsg("Attenzione"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                CADFactory.GetGeneralUtils().Prompt("");
                wwf.Close();
                CADFactory.GetGeneralUtils().UpdateDisplay();
                return;
            }
            // Modes below 3 share this selection loop; sPrompt and selectionSet were set by the
            // branch above.
            if (iPortMode < 3)
            {
                CADDatoArrayMgd selectionSetOut = new CADDatoArrayMgd();
                gUtils.Prompt(sPrompt);
                // Only a positive result proceeds; otherwise nothing is inserted and no wait
                // window appears.
                if (eUtils.SSGetEntity(selectionSetOut, null, null, null, selectionSet, 10003) > 0)
                {
                    WaitWndFun wwf = new WaitWndFun(idiz.TrMsg("Importazione oggetti...\nAttendere..."), GIF_TYPE.IMAGE_SCRITTURA, Color.Empty, Color.Empty);
                    wwf.Show();
                    foreach (CADDatoArrayMgd.CADDato entDato in selectionSetOut)
                    {
                        IEntityIDMgd idEnt = entDato.GetEntityID();
                        Point3DMgd ptOut = new Point3DMgd();
                        // This branch reads only the group 10 location and passes 0.0 as the third
                        // insertion argument, while the 10032 branch passes a value read from the
                        // entity.
                        if (idEnt.GetGraphicalType() == 10029)
                        {
                            CADDatoArrayMgd pDato = new CADDatoArrayMgd();
                            pDato.Add(10);
                            idEnt.GetDato(pDato);
                            ptOut = pDato[0].GetPunto();
                            CadUtility.InsertObject3DOnPoint(pObjs.Objs[key], ptOut, 0.0);
                        }
                        else if (idEnt.GetGraphicalType() == 10032)
                        {
                            // pDato is read as two entries: index 0 as the location, index 1 as
                            // dQuota, which becomes the third insertion argument.
                            CADDatoArrayMgd pDato = new CADDatoArrayMgd(10);
                            pDato.Add(50);
                            idEnt.GetDato(pDato);
                            ptOut = pDato[0].GetPunto();
                            double dQuota = pDato[1].GetDouble();
                            // In mode 1 every block gets the single object chosen in the form; in
                            // mode 2 the object is looked up per block from its attributes.
                            if (iPortMode == 1)
                            {
                                CadUtility.InsertObject3DOnPoint(pObjs.Objs[key], ptOut, dQuota);
                            }
                            else
                            {
                                // The cast yields null when the ID is not a block reference, and
                                // such entities are skipped silently.
                                IBlockRefIDMgd blkRef = idEnt as IBlockRefIDMgd;
                                if (blkRef != null)
                                {
                                    // Tags and values come back as two nested arrays in parallel,
                                    // so index nAttr in attrName matches the same index in
                                    // attrValue.
                                    CADDatoArrayMgd cAttr = new CADDatoArrayMgd();
                                    cAttr.Add(2);
                                    cAttr.Add(1);
                                    blkRef.GetAttributes(cAttr);
                                    CADDatoArrayMgd attrName = cAttr[0].GetArray();
                                    CADDatoArrayMgd attrValue = cAttr[1].GetArray();
                                    for (int nAttr = 0; nAttr < attrName.GetCount(); nAttr++)
                                    {
                                        string sAttrName = attrName[nAttr].GetStringa();
                                        string sAttrValue = attrValue[nAttr].GetStringa();
                                        // whereToFind selects which attribute holds the object
                                        // key: 0 reads PUNTO0, 5 reads PUNTO5, 6 reads PUNTO6.
                                        // With whereToFind 5 and PUNTO5 set to A12, the object
                                        // stored under A12 is inserted; a value absent from
                                        // pObjs.Objs is skipped.
                                        if (sAttrName == "PUNTO0" && whereToFind == 0)
                                        {
                                            if (pObjs.Objs.ContainsKey(sAttrValue))
                                                CadUtility.InsertObject3DOnPoint(pObjs.Objs[sAttrValue], ptOut, dQuota);
                                        }
                                        else if (sAttrName == "PUNTO5" && whereToFind == 5)
                                        {
                                            if (pObjs.Objs.ContainsKey(sAttrValue))
                                                CadUtility.InsertObject3DOnPoint(pObjs.Objs[sAttrValue], ptOut, dQuota);
                                        }
                                        else if (sAttrName == "PUNTO6" && whereToFind == 6 && pObjs.Objs.ContainsKey(sAttrValue))
                                        {
                                            CadUtility.InsertObject3DOnPoint(pObjs.Objs[sAttrValue], ptOut, dQuota);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // Runs once after the whole selection, clearing the prompt line and refreshing
                    // the view.
                    CADFactory.GetGeneralUtils().Prompt("");
                    wwf.Close();
                    CADFactory.GetGeneralUtils().UpdateDisplay();
                }
            }
        }

        /// <summary>
        /// One prompt picks the mode: i (in any case) queries existing volume meshes and reports
        /// totals per terrain model, an empty answer runs a new calculation, and any other text
        /// ends the command.
        /// </summary>
        [CommandMethod("CDBIM_BIMVOL")]
        public static void CDBimVol()
        {
            Quatania.CDTranslatorMgd.IDizionarioMgd idiz = IDizionarioFactoryMgd.getFactory().getDizionario("cdbimutils.dll");
            if (idiz == null)
                return;
            if (!CDProjectManager.IsCDInizializzato())
                return;

            IGeneralUtilsMgd gUtils = CADFactory.GetGeneralUtils();
            IEntityUtilsMgd eUtils = CADFactory.GetEntityUtils();

            string oper = "";
            // A result of 0 or less cancels; an empty oper selects a new calculation further down.
            if (gUtils.GetString(0, idiz.TrMsg("\nNuovo calcolo (INVIO) / Interroga (i + INVIO): "), out oper) <= 0)
                return;

            if (oper.ToLower() == "i")
            {
                CADDatoArrayMgd selectionSet = new CADDatoArrayMgd();
                CADDatoArrayMgd filterList = new CADDatoArrayMgd();
                // Filtering on the application name alone keeps only entities carrying
                // CD_BIM_VOLUME extended data.
                filterList.Add(1001, BIM_REGAPPS_MGD.BimRegApps.CD_BIM_VOLUME);

                gUtils.Prompt(idiz.TrMsg("\nSelezionare le mesh di calcolo dei volumi..."));
                if (eUtils.SSGetEntity(selectionSet, null, null, null, filterList, 10000) <= 0)
                    return;

                List<VolumeData> volData = new List<VolumeData>();
                List<string> dtms = new List<string>();

                foreach (CADDatoArrayMgd.CADDato cadDt in selectionSet)
                {
                    IEntityIDMgd id = cadDt.GetEntityID();
                    CADDatoArrayMgd xdata = new CADDatoArrayMgd();
                    // Records with fewer than 11 items are ignored. Slots 4, 6, 8 and 10 give the
                    // model name, the type label, the volume and the area; the type is translated
                    // at once so it can be compared with translated labels below.
                    id.GetXData(BIM_REGAPPS_MGD.BimRegApps.CD_BIM_VOLUME, xdata);
                    if (xdata.GetCount() >= 11)
                    {
                        VolumeData vod = new VolumeData();
                        vod.DTM = xdata[4].GetStringa();
                        vod.Tipo = idiz.TrMsg(xdata[6].GetStringa());
                        vod.Volume = xdata[8].GetDouble();
                        vod.Area = xdata[10].GetDouble();
                        // dtms keeps first-seen order without duplicates, which sets the order of
                        // the report rows.
                        if (!dtms.Contains(vod.DTM))
                            dtms.Add(vod.DTM);
                        volData.Add(vod);
                    }
                }

                List<VolumeReport> volRep = new List<VolumeReport>();
                // The lookup groups records by model; every name in dtms came from volData, so
                // each Contains test below succeeds.
                var dataLookup = volData.ToLookup(t => t.DTM);

                foreach (string model in dtms)
                {
                    if (dataLookup.Contains(model))
                    {
                        var allreports = dataLookup[model].ToList();
                        double totRiVol = 0.0, totStVol = 0.0, totRiA = 0.0, totStA = 0.0, totNeA = 0.0;
                        foreach (var rep in allreports)
                        {
                            // Sterro adds to the cut area and volume, Riporto to the fill area and
                            // volume, and Neutro only to the neutral area; other labels are left
                            // out. Two Sterro records with volumes 10 and 5 give TotStVolume 15.
                            if (rep.Tipo == idiz.TrMsg("Sterro"))
                            {
                                totStA += rep.Area;
                                totStVol += rep.Volume;
                            }
                            else if (rep.Tipo == idiz.TrMsg("Riporto"))
                            {
                                totRiA += rep.Area;
                                totRiVol += rep.Volume;
                            }
                            else if (rep.Tipo == idiz.TrMsg("Neutro"))
                                totNeA += rep.Area;
                        }

                        VolumeReport volRepThisDtm = new VolumeReport();
                        volRepThisDtm.Model = model;
                        volRepThisDtm.TotStArea = totStA;
                        volRepThisDtm.TotStVolume = totStVol;
                        volRepThisDtm.TotRiArea = totRiA;
                        volRepThisDtm.TotRiVolume = totRiVol;
                        volRepThisDtm.TotNeArea = totNeA;
                        volRep.Add(volRepThisDtm);
                    }
                }
                // An empty report means no selected entity had enough extended data, so the user
                // sees a warning instead of the form.
                if (volRep.Count > 0)
                {
                    FormReportVolumi oRepVolForm = new FormReportVolumi(idiz, volRep);
                    oRepVolForm.ShowDialog();
                }
                else
                    System.Windows.Forms.MessageBox.Show(null, idiz.TrMsg("Nessun volume di calcolo trovato!"), " CIVIL Design", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                return;
            }
            else if (oper != "")
                return;

            // Reaching here means oper was empty. Earlier calculations are found through the same
            // application name, queried with mode X rather than by picking.
            CADDatoArrayMgd selectionSetCalc = new CADDatoArrayMgd();
            selectionSetCalc.Add(1001, BIM_REGAPPS_MGD.BimRegApps.CD_BIM_VOLUME);

            CADDatoArrayMgd selecSetOutCalc = new CADDatoArrayMgd();
            eUtils.SSGetEntity(selecSetOutCalc, "X", new CADDatoArrayMgd(), null, selectionSetCalc, 10000);

            // Deletion happens only when some exist and the user answers Yes; otherwise old
            // results stay alongside the new ones.
            if (selecSetOutCalc.GetCount() > 0 && (System.Windows.Forms.MessageBox.Show(null, idiz.TrMsg("Cancellare tutti i calcoli precedenti?"), "CIVIL Design", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == DialogResult.Yes))
            {
                foreach (CADDatoArrayMgd.CADDato cadDato in selecSetOutCalc)
                    eUtils.EraseEntity(cadDato.GetEntityID());
            }

            IEntityIDMgd idEntRef = null;
            Point3DMgd pt = new Point3DMgd();
            string xRef = "";
            bool endSelection = false;
            CADDatoArrayMgd selecSetOutCalc_2 = new CADDatoArrayMgd();
            // The loop repeats until a pick returns graphical type 10024, which the prompt asks
            // for as a 3D face; a cancelled pick ends the command.
            while (!endSelection)
            {
                if (eUtils.SelEntity(idiz.TrMsg("\nSelezionare una 3D FACCIA del modello di riferimento..."), out idEntRef, out pt) <= 0)
                    return;
                if (idEntRef.GetGraphicalType() == 10024)
                    endSelection = true;
                else
                    gUtils.Prompt(idiz.TrMsg("\nEntità selzionata non valida!"));
            }
            // Group 8, the layer in DXF convention, is read from the reference face, and that
            // layer name is what the native calculation receives as the terrain.
            CADDatoArrayMgd aDat = new CADDatoArrayMgd();
            aDat.Add(8);
            idEntRef.GetDato(aDat);
            xRef = aDat[0].GetStringa();

            // Only MESH entities are accepted as project meshes; each one leads to one native call
            // below.
            CADDatoArrayMgd filterSrfsCalc = new CADDatoArrayMgd();
            filterSrfsCalc.Add(5020, "MESH");
            gUtils.Prompt(idiz.TrMsg("\nSelezionare le MESH di progetto..."));
            if (eUtils.SSGetEntity(selecSetOutCalc_2, null, new CADDatoArrayMgd(), null, filterSrfsCalc, 10000) <= 0)
                return;

            bool hasErrors = false;

            WaitWndFun wf = new WaitWndFun(idiz.TrMsg("Calcolo volumi in corso..."), GIF_TYPE.IMAGE_SOLIDI3D, Color.AliceBlue, Color.Black);
            wf.Show();
            foreach (CADDatoArrayMgd.CADDato arrIdEntPar in selecSetOutCalc_2)
            {
                IEntityIDMgd ibEnt = arrIdEntPar.GetEntityID();
                string handle = "";
                ibEnt.GetAsciiHandle(ref handle);
                // Meshes without a handle are skipped without a call. A -1 result sets hasErrors
                // and recolours that mesh with colour 200 so the warning can point the user to it,
                // and the remaining meshes are still calculated.
                if (handle.Length > 0 && CalculateMeshDTMVolume(handle, xRef) == -1)
                {
                    hasErrors = true;
                    ibEnt.SetColor(200);
                }
            }
            wf.Close();

            if (hasErrors)
                System.Windows.Forms.MessageBox.Show(null, idiz.TrMsg("Problemi nel calcolo delle Mesh evidenziate in colore viola!\n\nControllare il calcolo dei volumi."), "CIVIl Design", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
        }

        /// <summary>
        /// Lofts solids through picked section curves, either all together or grouped by chosen
        /// layer, placing each result on a BIM_ layer whose properties are copied from its first
        /// section's layer.
        /// </summary>
        [CommandMethod("CD_LOFT")]
        public static void CDLoft()
        {
            IDizionarioMgd idiz = IDizionarioFactoryMgd.getFactory().getDizionario("cdbimutils.dll");
            IEntityUtilsMgd eUtils = CADFactory.GetEntityUtils();
            IModelingUtilsMgd mUtils = CADFactory.GetModelingUtils();
            ITableUtilsMgd tUtils = CADFactory.GetTableUtils();

            SortedDictionary<string, bool> layList = new SortedDictionary<string, bool>();
            CADDatoArrayMgd arrLayer = new CADDatoArrayMgd();
            // Each returned layer name becomes a key with value false; SortedDictionary keeps the
            // keys in name order and Add throws on a repeated name.
            int retVal = tUtils.FindLayerNamesByNamePrefix("", arrLayer);
            foreach (CADDatoArrayMgd.CADDato layer in arrLayer)
            {
                layList.Add(layer.GetStringa(), false);
            };

            // The form receives the same dictionary whose Value flags are read after OK to find
            // the chosen layers.
            FormCDLoft oFormCDLoft = new FormCDLoft(idiz, layList);
            if (oFormCDLoft.ShowDialog() == DialogResult.OK)
            {
                // Option 0 carries the ruled choice as 1 or 0 and option 1 the normal mode from
                // the form; the same array goes to every loft.
                CADDatoArrayMgd opt = new CADDatoArrayMgd();
                if (oFormCDLoft.GetRuled())
                    opt.Add(0, 1);
                else
                    opt.Add(0, 0);
                int normalCalc = oFormCDLoft.GetNormal();
                opt.Add(1, normalCalc);

                CADDatoArrayMgd filtro = null;
                List<string> layers = new List<string>();
                // With the layer filter, only entities on one of the chosen layers (group 8,
                // OR-ed) are selectable, and layers records those names in dictionary order;
                // without it, filtro stays null.
                if (oFormCDLoft.FiltroLayer())
                {
                    List<KeyValuePair<string, bool>> layScelti = layList.Where(t => t.Value).ToList();
                    filtro = new CADDatoArrayMgd();
                    filtro.Add(-4, "<or");
                    foreach (KeyValuePair<string, bool> pair in layScelti)
                    {
                        filtro.Add(8, pair.Key);
                        layers.Add(pair.Key);
                    }
                    filtro.Add(-4, "or>");
                }

                CADDatoArrayMgd section = new CADDatoArrayMgd();
                CADFactory.GetGeneralUtils().Prompt(idiz.TrMsg("\nSelezionare le sezioni nel corretto ordine..."));
                // Only a result of exactly 1 leads to lofting; any other value leaves
                // sectionLayerGroup empty.
                retVal = eUtils.SSGetEntity(section, null, null, null, filtro, 10000); 

                List<CADDatoArrayMgd> sectionLayerGroup = new List<CADDatoArrayMgd>();

                // Without a layer filter, all selected sections form one loft in selection order.
                // With a filter, each chosen layer holding sections gets its own group in selection order.
                if (retVal == 1 && !oFormCDLoft.FiltroLayer())
                    sectionLayerGroup.Add(section);
                else if (retVal == 1 && oFormCDLoft.FiltroLayer())
                {
                    // Groups follow the sorted order of the chosen layers, and inside a group
                    // sections keep their selection order. With sections on L1, L2, L1 picked in
                    // that order, L1 gets two sections indexed 0 and 1 and L2 gets one.
                    foreach(string layNow in layers)
                    {
                        CADDatoArrayMgd layNowDatoArr = new CADDatoArrayMgd();
                        int datoIndex = 0;
                        foreach(CADDatoArrayMgd.CADDato aDato in section)
                        {
                            IEntityIDMgd entId = aDato.GetEntityID();
                            string layerName = "";
                            entId.GetLayer(ref layerName);
                            if (layerName == layNow)
                            {
                                layNowDatoArr.Add(datoIndex, entId);
                                datoIndex++;
                            }
                        }
                        // A chosen layer with no selected section yields no group.
                        if (layNowDatoArr.GetCount() > 0)
                            sectionLayerGroup.Add(layNowDatoArr);
                    }
                }
                // Eseguo LOFT
                if (retVal == 1)
                {
                    // Each group's target layer is derived from the layer of its first section; a
                    // failed loft does not stop the remaining groups.
                    foreach (CADDatoArrayMgd lofSec in sectionLayerGroup)
                    {
                        ILayerIDMgd lIdOld = null;
                        IEntityIDMgd entId = lofSec[0].GetEntityID();
                        string layerName = "";
                        entId.GetLayer(ref layerName);
                        retVal = tUtils.FindLayerByName(out lIdOld, layerName);
                        CADDatoArrayMgd arrDato = new CADDatoArrayMgd();
                        // Three layer properties are requested by code from the source layer and
                        // passed to AddLayer for the BIM_ layer.
                        arrDato.Add(10201);
                        arrDato.Add(10202);
                        arrDato.Add(10203);
                        lIdOld.GetDato(arrDato);
                        // The prefix is added without checking for an existing one: source layer X
                        // gives BIM_X, and BIM_X gives BIM_BIM_X.
                        layerName = "BIM_" + layerName;
                        ILayerIDMgd lIdNew = null;
                        tUtils.AddLayer(out lIdNew, layerName, arrDato);
                        IEntityIDMgd idRet = null;
                        retVal = mUtils.CreateLoftedSolid3d(out idRet, lofSec, null, opt, layerName);
                    }
                }
            }
        }

        /// <summary>
        /// Lofts solids between section polylines: it matches picked section title blocks to the
        /// planimetric sections of their alignment, copies the chosen polylines onto -PS layers
        /// placed by each section's 3D matrix, then lofts the copies layer by layer.
        /// </summary>
        [CommandMethod("CD_LOFT2", CommandFlags.Session)]
        public static void CDLoftSections(int activationType = 0)
        {
            IDizionarioMgd idiz = IDizionarioFactoryMgd.getFactory().getDizionario("cdbimutils.dll");
            IEntityUtilsMgd eUtils = CADFactory.GetEntityUtils();
            IGeneralUtilsMgd gUtils = CADFactory.GetGeneralUtils();
            ITableUtilsMgd tableUtils = CADFactory.GetTableUtils();
            IGestioneOggettoFactoryMgd gestOggCreator = IGestioneOggettoFactoryMgd.getFactory((int)IGestioneOggettoFactoryMgd.TipoCreatore.Cartiglio_Sezione);
            List<IGestioneOggettoMgd> cartSezioni = new List<IGestioneOggettoMgd>();
            List<ISezioneMgd> selectedSez = new List<ISezioneMgd>();
            List<Tuple<string, bool>> layerSez = new List<Tuple<string, bool>>();
            List<string> createdLayers = new List<string>();

            // Only INSERT entities whose block name matches CD-SE* pass; a result of 0 or less
            // ends the method with nothing done.
            CADDatoArrayMgd cartSezInBlock = new CADDatoArrayMgd();
            CADDatoArrayMgd SSGetArgs = new CADDatoArrayMgd();
            SSGetArgs.Add(2, "CD-SE*");
            SSGetArgs.Add(5020, "INSERT");
            if (eUtils.SSGetEntity(cartSezInBlock, null, null, null, SSGetArgs, 10002) > 0)
            {
                foreach (CADDatoArrayMgd.CADDato insert in cartSezInBlock)
                {
                    IEntityIDMgd id = insert.GetEntityID();
                    IGestioneOggettoMgd go = gestOggCreator.getGestioneOggetto((int)IGestioneOggettoMgd.TipoOgg.GO_Cartiglio_Sezione);
                    // Each insert gets a fresh title block object; those that fail to load are
                    // dropped silently.
                    if (go.caricaDaId(id) > 0)
                        cartSezioni.Add(go);
                }
                if (cartSezioni.Count == 0)
                {
                    System.Windows.Forms.MessageBox.Show(null, idiz.TrMsg("Nessun cartiglio sezione selezionato!"), "CIVIL Design");
                    return;
                }
                // The alignment of the first title block is used for all of them.
                ITracciato tracc = cartSezioni[0].getTracciatoAssociato() as ITracciato;
                if (tracc == null)
                {
                    System.Windows.Forms.MessageBox.Show(null, idiz.TrMsg("Nessuna tracciato associato alle sezioni!"), "CIVIL Design");
                    return;
                }
                // tracc and sezioni are native objects released with liberaPtr on both the cancel
                // path and the normal end.
                ISezioniMgd sezioni = CDEngineeringFactory.allocaICDObject((int)ICDObjectMgd.CdInterfaceTypes.SEZIONI) as ISezioniMgd;
                sezioni.Inizializza((int)ISezioniMgd.TipoSezione.PLANIMETRICA);
                tracc.caricaSezioniPlanimetriche(sezioni);
                // For each title block the first section with the same name is taken, so
                // selectedSez follows title block order, and a title block without a matching
                // section adds nothing.
                foreach (IGestioneOggettoMgd cs in cartSezioni)
                {
                    foreach (object obj in sezioni.getSezioniGroup())
                    {
                        ISezioneMgd sez = (obj as IGroupMember).getContenuto() as ISezioneMgd;
                        DatoMgd dato = new DatoMgd();
                        sez.getDato((int)ISezioneMgd.ESezMember.eSezNome, dato);
                        
                        if (cs.getNome() == dato.stringa)
                        {
                            selectedSez.Add(sez);
                            break;
                        }
                    }
                }
                CADDatoArrayMgd layers = new CADDatoArrayMgd();
                //Vado a cercare tutti i layer delle sezioni per creare layer duplicati in cui posizionare le polilinee di loft
                tableUtils.FindLayerNamesByNamePrefix("CD-SE", layers);
                // Every entry added here holds false, so the Contains test further down can match
                // only entries that hold true once the form has closed.
                foreach (CADDatoArrayMgd.CADDato layer in layers)
                    layerSez.Add(new Tuple<string, bool>(layer.GetStringa(), false));

                TestFormLoftSections formLoftSections = new TestFormLoftSections(selectedSez, layerSez, idiz);
                if (formLoftSections.ShowDialog() == DialogResult.Cancel)
                {
                    tracc.liberaPtr();
                    sezioni.liberaPtr();
                    return;
                }
                // 1) Clono le polilinee
                foreach (IGestioneOggettoMgd cs in cartSezioni)
                {
                    // index counts title blocks in cartSezioni order, including those without a
                    // matching section, and is written into each clone's extended data.
                    string csName = cs.getNome();
                    int index = 0;
                    IGroup iCpl = cs.GetGruppoICPolilinee();
                    foreach (ISezioneMgd s in selectedSez)
                    {
                        DatoMgd dSez = new DatoMgd();
                        s.getDato((int)ISezioneMgd.ESezMember.eSezNome, dSez);
                        if (csName == dSez.stringa)
                        {
                            // mat is this section's 3D transform, applied below through
                            // TransformBy to each drawn clone.
                            double[,] mat;
                            s.GetMatrix3DSezTr(out mat);
                            foreach (object obj in iCpl)
                            {
                                IPolilinea pl = (obj as IGroupMember).getContenuto() as IPolilinea;
                                DatoMgd layer = new DatoMgd();
                                pl.getDato((int)ITracciati2DMember.LeftHandRef, layer);
                                // Tuple equality compares values, so a polyline is cloned only
                                // when its layer appears in layerSez paired with true.
                                if (layerSez.Contains(new Tuple<string, bool>(layer.stringa, true)))
                                {
                                    // Every occurrence of -SE becomes -PS: CD-SE-A gives CD-PS-A.
                                    string newlayerName = layer.stringa.Replace("-SE", "-PS");
                                    IEntityIDMgd entid = null;
                                    pl.GetEntityId(ref entid);
                                    ILayerIDMgd idLayerFather = null;
                                    // When the source layer is found its three properties are
                                    // copied to the new layer, otherwise the layer is created
                                    // without them; createdLayers ensures each name is added once
                                    // and later drives the loft loop.
                                    if (tableUtils.FindLayerByName(out idLayerFather, layer.stringa) == 1)
                                    {
                                        CADDatoArrayMgd dato = new CADDatoArrayMgd();
                                        dato.Add(10201);
                                        dato.Add(10202);
                                        dato.Add(10203);
                                        idLayerFather.GetDato(dato);
                                        if (!createdLayers.Contains(newlayerName))
                                        {
                                            ILayerIDMgd lIdNew = null;
                                            tableUtils.AddLayer(out lIdNew, newlayerName, dato);
                                            createdLayers.Add(newlayerName);
                                        }
                                    }
                                    else
                                    {
                                        if (!createdLayers.Contains(newlayerName))
                                        {
                                            ILayerIDMgd lIdNew = null;
                                            tableUtils.AddLayer(out lIdNew, newlayerName);
                                            createdLayers.Add(newlayerName);
                                        } 
                                    }
                                    // A separate polyline object is built from the entity ID, and
                                    // its vertices are shifted by the title block origin in x and
                                    // y only: with origin (100, 50), a vertex at (105, 52) becomes
                                    // (5, 2).
                                    IPolilinea iPl = CDEngineeringFactory.allocaICDObject(entid, ICDObjectMgd.CdInterfaceTypes.POLILINEA) as IPolilinea;
                                    foreach (IGroupMember vertex in iPl.getVertexGroup())
                                    {
                                        DatoMgd ptDato = new DatoMgd();
                                        DatoMgd setDato = new DatoMgd();
                                        vertex.getDato((int)IGeometry2DVertexMember.ePoint, ptDato);
                                        setDato.tipo = (int)IGeometry2DVertexMember.ePoint;
                                        setDato.punto.x = ptDato.punto.x - cs.getOrigine().x;
                                        setDato.punto.y = ptDato.punto.y - cs.getOrigine().y;
                                        vertex.setDato(setDato);
                                    }
                                    IPolylineIDMgd disegno = null;
                                    CADDatoArrayMgd parametriDisegno = new CADDatoArrayMgd();
                                    parametriDisegno.Add(8, newlayerName);
                                    // The shifted polyline is drawn on the -PS layer and then
                                    // transformed by mat; the drawn entity, not the source,
                                    // receives the CDLOFT tag.
                                    iPl.Disegna(out disegno, parametriDisegno);
                                    disegno.TransformBy(mat);
                                    // The tag holds the title block index and the target layer
                                    // name; the loft step finds clones by this application name
                                    // together with the layer.
                                    CADDatoArrayMgd xdata = new CADDatoArrayMgd();
                                    xdata.Add(1001, "CDLOFT");
                                    xdata.Add(1070, index);
                                    xdata.Add(1000, newlayerName);
                                    disegno.SetXData(xdata);
                                }
                            }
                            break;
                        }
                    }
                    iCpl.liberaPtr();
                    index++;
                }
                WaitWndFun wf = new WaitWndFun(idiz.TrMsg("Creazione Oggetti 3D..."), GIF_TYPE.IMAGE_SCRITTURA, Color.Azure, Color.Black);
                wf.Show();
                IModelingUtilsMgd mUtils = CADFactory.GetModelingUtils();
                // One pass per -PS layer created above, all under a single wait window.
                foreach (string layer in createdLayers)
                {
                    CADDatoArrayMgd datoSolid = new CADDatoArrayMgd();
                    CADDatoArrayMgd filterLoft = new CADDatoArrayMgd();
                    filterLoft.Add(1001, "CDLOFT");
                    filterLoft.Add(8, layer);
                    // All CDLOFT-tagged entities on this layer are gathered with mode _X; only a
                    // result of exactly 1 leads to lofting, which uses the order the selection
                    // returns.
                    if (eUtils.SSGetEntity(datoSolid, "_X", null, null, filterLoft, 10000) == 1)
                    {
                        IEntityIDMgd id = null;
                        CADDatoArrayMgd opt = new CADDatoArrayMgd();
                        // Option 0 is fixed at 1 here, and no option 1 is given.
                        opt.Add(0, 1);
                        // Without joining, each consecutive pair gets its own solid: 4 profiles
                        // give 3 solids (0-1, 1-2, 2-3), and a layer with one profile gives none.
                        // Joining lofts all profiles into a single solid.
                        if (!formLoftSections.GetUnisci())
                        {
                            for (int i = 0; i < datoSolid.GetCount() - 1; i++)
                            {
                                CADDatoArrayMgd profili = new CADDatoArrayMgd();
                                profili.Add(0, datoSolid[i].GetEntityID());
                                profili.Add(1, datoSolid[i + 1].GetEntityID());
                                mUtils.CreateLoftedSolid3d(out id, profili, null, opt, layer);
                            }
                        }
                        else
                        {
                            mUtils.CreateLoftedSolid3d(out id, datoSolid, null, opt, layer);
                        }
                    }
                }
                wf.Close();
                tracc.liberaPtr();
                sezioni.liberaPtr();
            }

        }

        /// <summary>
        /// Guards the commands that build or classify BIM objects: the object name list must have
        /// exactly one entry per name of the BIM_OBJ.Type enum. With 12 enum names and 11 list
        /// entries it shows an internal error and returns false, and every caller then returns at
        /// once.
        /// </summary>
        static public bool CheckIfcObjDefinition(Quatania.CDTranslatorMgd.IDizionarioMgd diz)
        {
            if (Quatania.CDBIM_Objects.CdObjectsManager.ObjectsNames.Count != Enum.GetNames(typeof(BIM_OBJ.Type)).Length)
            {
                System.Windows.Forms.MessageBox.Show(null, diz.TrMsg("ERRORE INTERNO!\n\nREINSTALLARE IL PRODOTTO!"), "CIVIL Design", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                return false;
            }
            return true;
        }
    }
}
