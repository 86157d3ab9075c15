/*
 * Static helpers that read and write BIM data kept as extended data (xdata) on drawing entities,
 * using the CADFactory utility objects. LoadModel3DElements collects the faces on layers beginning
 * with 3D_ that carry CD-C_SEZAUT3D xdata into a Model3D, grouped by layer, block and alignment
 * name. DrawObject3D builds a solid or mesh from faces and tags it with a CD_BIM record whose
 * index 6 holds the alignment name, and DeleteObj3D matches on that value. LoadObjects3D reads the
 * CD_BIM, classification and material records into Objects3D, filling gaps from the managers'
 * current settings. DefineObjects3D writes them back in the same index layout, so the reader and
 * the writer must change together.
 */
using Quatania.CADFactoryMgd;
using Quatania.CADInterfaceMgd;
using System;
using System.Collections.Generic;
using System.Linq;
using Quatania.GenericDatoMgd;
using BIM_REGAPPS_MGD;
using Quatania.CDBIM_Classifications;
using Quatania.CDBIM_Materials;

namespace CDBIMUTILS
{
    public static class CadUtility
    {
        /// <summary>
        /// Result of DrawObject3D: its creation return code 1 maps to SOLID3D, 2 maps to MESH, and
        /// any other code maps to NONE.
        /// </summary>
        public enum OBJECT3D_TYPE { NONE, SOLID3D, MESH, SURFACE }

        /// <summary>
        /// Returns 1 on success and 0 if an exception is thrown inside the loop, with the message
        /// in errMsg. The selection runs before the try, so it is not covered by it. Each face adds
        /// one Model3DElement, so m3d collects faces across calls unless the caller clears it.
        /// LoadTracNames runs only after the loop completes.
        /// </summary>
        public static int LoadModel3DElements(ref Model3D m3d, ref string errMsg)
        {
            //getting model3D elements.
            var eu = CADFactory.GetEntityUtils();
            var tu=CADFactory.GetTableUtils();

            CADDatoArrayMgd filter_1 = new CADDatoArrayMgd();
            filter_1.Add(5020, "3DFACE");

            CADDatoArrayMgd xents = new CADDatoArrayMgd();
            // Fills xents with every entity that matches filter_1, using the "X" selection mode.
            eu.SSGetEntity(xents, "X", new CADDatoArrayMgd(), null, filter_1);
            try
            {
                foreach (CADDatoArrayMgd.CADDato cadDato in xents)
                {
                    IEntityIDMgd _3dface_ent = cadDato.GetEntityID();
                    CADDatoArrayMgd layDatos = new CADDatoArrayMgd();
                    layDatos.Add(8);
                    // Group code 8 asks the face for its layer name, which is then used to look up
                    // the layer record.
                    _3dface_ent.GetDato(layDatos);
                    string lay = layDatos[0].GetStringa();

                    ILayerIDMgd lid = null;
                    tu.FindLayerByName(out lid, lay);
                    layDatos = new CADDatoArrayMgd();
                    layDatos.Add(62);
                    layDatos.Add(10209);
                    layDatos.Add(10208);
                    lid.GetDato(layDatos);
                    var ci = layDatos[0].GetIntero();
                    // state adds two layer values together, so it is zero only when both are zero
                    // (assuming they are not negative); that zero is what marks IsUsed below.
                    // Because it comes from the layer, every face on the same layer gets the same
                    // state.
                    var state = layDatos[1].GetIntero() + layDatos[2].GetIntero();

                    string tracName = "";

                    if (lay.StartsWith("3D_"))
                    {
                        //questi layer sono riconosciuti come esaedri 3D
                        if (!m3d.Lay_ids.ContainsKey(lay))
                        {
                            // Lay_ids and LayBlock_ids gain their entry for a layer together under
                            // the single Lay_ids check, so the indexers further down can rely on
                            // both keys existing.
                            m3d.Lay_ids.Add(lay, new List<int>());
                            m3d.LayBlock_ids.Add(lay, new List<BlockIds>());
                        }
                        if (!m3d.Lay_state.ContainsKey(lay))
                        {
                            m3d.Lay_state.Add(lay, state);
                        }

                        //Recupero dei dati xdati
                        CADDatoArrayMgd xdati = new CADDatoArrayMgd();
                        _3dface_ent.GetXData(xdati);

                        bool hasXdati = false;
                        int obj3d_id = -1;
                        string blocco = "";
                        double prog = 0;

                        // Faces with fewer than six xdata items are skipped without being
                        // recorded, though their layer has already been registered above.
                        if (xdati.GetCount() >= 6)
                        {
                            for (int k = 0; k < xdati.GetCount(); k++)
                            {
                                CADDatoArrayMgd.CADDato dt = xdati[k];

                                if (dt.Tipo == 1001)
                                {
                                    string rname = dt.GetStringa();
                                    // Once a matching application name is seen, the flag stays set
                                    // for the rest of the scan. Any later 1070, 1000 or 1040 item
                                    // therefore overwrites the earlier one, even after a different
                                    // application name, so the last value wins.
                                    if (rname.StartsWith("CD-C_SEZAUT3D"))
                                    {
                                        hasXdati = true;
                                        // The prefix "CD-C_SEZAUT3D" is 13 characters long, so the
                                        // remainder is the alignment name; for example
                                        // "CD-C_SEZAUT3DAB" gives "AB".
                                        tracName = rname.Substring(13);
                                    }
                                }
                                if (hasXdati && dt.Tipo == 1070)
                                {
                                    //id del 3dSolid o Mesh di riferimento
                                    obj3d_id = dt.GetIntero();
                                }
                                else if (hasXdati && dt.Tipo == 1000)
                                {
                                    //nome blocco di apparteneza
                                    blocco = dt.GetStringa();
                                }
                                else if (hasXdati && dt.Tipo == 1040)
                                {
                                    //progressiva del busto
                                    prog = dt.GetDouble();
                                }
                            }
                            // Without a matching application name the face adds nothing. If only
                            // the name is present, the element keeps the defaults -1, "" and 0.
                            if (hasXdati)
                            {
                                Model3DElement m3de = new Model3DElement
                                                            {
                                                                Layer = lay,
                                                                ColorIndex = ci,
                                                                Obj3DId = obj3d_id,
                                                                Blocco = blocco,
                                                                Prog = prog,
                                                                EntID = _3dface_ent,
                                                                TracInternalName = tracName,
                                                                IsUsed = state == 0 ? true : false
                                                            };
                                m3d.Elements.Add(m3de);
                                
                                // Lay_ids keeps each object id once per layer, even though several
                                // faces share the same id.
                                if (!m3d.Lay_ids[lay].Contains(obj3d_id))
                                {
                                    m3d.Lay_ids[lay].Add(obj3d_id);
                                }
                                // Within a layer the faces are grouped by block name. The first
                                // face of a block creates its BlockIds, and later faces add their
                                // object id only if it is not already there.
                                BlockIds bid = m3d.LayBlock_ids[lay].FirstOrDefault(t => t.BlockName == blocco);
                                if (bid == null)
                                {
                                    bid = new BlockIds { BlockName = blocco };
                                    bid.Ids.Add(obj3d_id);
                                    m3d.LayBlock_ids[lay].Add(bid);
                                }
                                else
                                {
                                    if (!bid.Ids.Contains(obj3d_id))
                                    {
                                        bid.Ids.Add(obj3d_id);
                                    }
                                }
                                
                                // Alignment names are gathered as keys with an empty value.
                                // DeleteObj3D treats an empty value as meaning that the key itself
                                // should be used.
                                if (!m3d.TracNames.Keys.Contains(tracName))
                                {
                                    m3d.TracNames.Add(tracName, "");
                                }
                            }
                        }
                    }
                }
            }
            catch(Exception ex)
            { 
                errMsg = ex.Message;
                return 0; 
            }

            m3d.LoadTracNames();
            return 1;
        }

        /// <summary>
        /// Returns the sum of the two selection counts, the sewer settings plus the culverts, so it
        /// can be nonzero even when no entry is added to hyd.
        /// </summary>
        public static int LoadHydraulics(ref Hydraulics hyd)
        {
            var eu = CADFactory.GetEntityUtils();
            CADDatoArrayMgd filter_1 = new CADDatoArrayMgd();
            CADDatoArrayMgd xents = new CADDatoArrayMgd();

            // The -4 markers group the xdata application and layer conditions, so an entity must
            // meet both of them.
            filter_1.Add(-4, "<and");
            filter_1.Add(1001, "CD-C_SEWER_IMPOSTAZIONI");
            filter_1.Add(8, "CD-RISERVATO");
            filter_1.Add(-4, "and>");
            

            int nc = eu.SSGetEntity(xents, "X", new CADDatoArrayMgd(), null, filter_1);


            CADDatoArrayMgd eXdatoArray = new CADDatoArrayMgd();
            foreach (CADDatoArrayMgd.CADDato cadDato in xents)
            {
                cadDato.GetEntityID().GetXData(eXdatoArray);
                // Index 2 is the first item after the application name and the one that follows
                // it, and it is read as the network name. Records with three items or fewer are
                // skipped.
                if (eXdatoArray.GetCount() > 2)
                {
                    //Retate di fognatura
                    var retName = eXdatoArray[2].GetStringa();
                    Sewer s = new Sewer { NomeRete = retName};
                    hyd.RetiSewer.Add(s);
                }

            }
            //---------------------------------------
            // CULVERT
            //---------------------------------------
            filter_1 = new CADDatoArrayMgd();
            filter_1.Add(1001, "CD-C_CULVERTHY8");
            filter_1.Add(5020, "INSERT");
            // xents is filled again by the second selection. The culvert loop below reads its
            // result.
            int nt = eu.SSGetEntity(xents, "X", new CADDatoArrayMgd(), null, filter_1, 10002);

            eXdatoArray = new CADDatoArrayMgd();
            foreach (CADDatoArrayMgd.CADDato cadDato in xents)
            {
                IEntityIDMgd eid = cadDato.GetEntityID();
                eid.GetXData(eXdatoArray);
                string handle = "";
                eid.GetAsciiHandle(ref handle);
                // A record with at least five items is needed: index 4 becomes Nome and index 3
                // becomes NomeTracciatoAssociato, and the block handle is stored so the entity can
                // be found again.
                if (eXdatoArray.GetCount() > 4)
                {
                    var tracName = eXdatoArray[4].GetStringa();
                    var worldCoord = eXdatoArray[3].GetStringa();
                    Culvert c = new Culvert();
                    c.Nome = tracName;
                    c.NomeTracciatoAssociato = worldCoord;
                    c.Handle = handle;
                    hyd.Cultverts.Add(c);
                }
            }

            return nc + nt;
        }

        /// <summary>
        /// The layer is created with the given color index before the object is built on it. Solid
        /// mode falls back to a mesh when solid creation returns 0. Any other mode string except
        /// "MESH" takes the solid path.
        /// </summary>
        public static OBJECT3D_TYPE DrawObject3D(out IEntityIDMgd obj3D_ID, CADDatoArrayMgd facesIDs, string layer, int layerColorIndex, double lengthObj3D, string mode3d, string trName)
        {
            CADDatoArrayMgd l = new CADDatoArrayMgd();
            l.Add(62, layerColorIndex);
            ILayerIDMgd llid = null;
            CADFactory.GetTableUtils().AddLayer(out llid, layer, l);

            var modu = CADFactory.GetModelingUtils();
            int ret = 0;
            if (mode3d == "MESH")
            {
                ret = modu.CreateMeshFromFaces(out obj3D_ID, facesIDs, layer);
            }
            else
            {
                ret = modu.CreateSolid3dFromFaces(out obj3D_ID, facesIDs, layer, false);
                if (ret == 0)
                {
                    ret = modu.CreateMeshFromFaces(out obj3D_ID, facesIDs, layer);
                }
            }
            // The xdata is attached whenever a valid entity came back, whatever ret is. The result
            // of SetDato is not checked.
            if (obj3D_ID != null && obj3D_ID.IsValid())
            {

                CADDatoArrayMgd xdatoArray = new CADDatoArrayMgd();
                CADDatoArrayMgd xdato = new CADDatoArrayMgd();
                // Layout of the CD_BIM record: 0 application, 1 object type, 2 length, 3 read-only
                // flag, 4 IFC GUID (empty here), 5 "{", 6 alignment name, 7 "}". LoadObjects3D
                // needs at least 5 items, DeleteObj3D needs 8 and reads index 6, and
                // DefineObjects3D keeps index 6.
                xdato.Add(1001, BimRegApps.CD_BIM);
                xdato.Add(1070, 0);//obj type
                xdato.Add(1040, lengthObj3D);
                xdato.Add(1070, 0);//readonly
                xdato.Add(1000, "");//bim
                xdato.Add(1002, "{");
                xdato.Add(1000, trName);
                xdato.Add(1002, "}");
                // -3 marks the extended-data section, so SetDato stores the nested array as the
                // entity's xdata.
                xdatoArray.Add(-3, xdato);
                int eror = obj3D_ID.SetDato(xdatoArray);
            }
            switch (ret)
            {
                default:
                    return OBJECT3D_TYPE.NONE;
                case 1:
                    return OBJECT3D_TYPE.SOLID3D;
                case 2:
                    return OBJECT3D_TYPE.MESH;
            }
        }

        /// <summary>
        /// Only the layer of els[0] is used to find the objects, so els must contain at least one
        /// element and should hold faces from a single layer.
        /// </summary>
        public static void DeleteObj3D(List<Model3DElement> els)
        {
            var eu = CADFactory.GetEntityUtils();
            // the objects that FormCreating3DObj built from these faces: CD_BIM objects on
            // BIM_<layer> with the name of one of their alignments in braces
            Model3D m = new Model3D();
            foreach (Model3DElement el in els)
                m.TracNames[el.TracInternalName] = "";
            m.LoadTracNames();
            // Each internal alignment name is replaced by its resolved value when LoadTracNames
            // supplied one. Otherwise the internal name itself is kept.
            List<string> nomi = m.TracNames.Select(t => t.Value == "" ? t.Key : t.Value).ToList();
            CADDatoArrayMgd filter = new CADDatoArrayMgd();
            filter.Add(1001, BimRegApps.CD_BIM);
            filter.Add(8, "BIM_" + els[0].Layer);
            CADDatoArrayMgd ents = new CADDatoArrayMgd();
            eu.SSGetEntity(ents, "X", new CADDatoArrayMgd(), null, filter);
            foreach (CADDatoArrayMgd.CADDato cadDato in ents)
            {
                CADDatoArrayMgd xds = new CADDatoArrayMgd();
                cadDato.GetEntityID().GetXData(BimRegApps.CD_BIM, xds);
                // Objects whose CD_BIM record has fewer than 8 items are left in place, because
                // they lack the braced alignment name at index 6.
                if (xds.GetCount() >= 8 && nomi.Contains(xds[6].GetStringa()))
                    eu.EraseEntity(cadDato.GetEntityID());
            }
        }

        /// <summary>
        /// In full mode every CD_BIM entity on a BIM_ layer is read. In single mode only the EntId
        /// of o3d.Objs3D[0] is reread, on any layer, and it replaces the list's contents.
        /// Classification and material are taken from the entity's own xdata first, then from the
        /// current classification and a layer match. Returns 0 on a selection or data error, with
        /// errMsg set.
        /// </summary>
        public static int LoadObjects3D(ref Objects3D o3d, 
                                        CdClassificationManager clsmgr,
                                        CDMaterialManager matmgr, ref string errMsg, bool isSingle = false)
        {
            int ret = 0;

            var eu = CADFactory.GetEntityUtils();
            CADDatoArrayMgd ents = new CADDatoArrayMgd();
            if (!isSingle)
            {
                //Get all Object3Ds
                CADDatoArrayMgd filter_1 = new CADDatoArrayMgd();
                filter_1.Add(1001, BimRegApps.CD_BIM);
                ret = eu.SSGetEntity(ents, "_X", new CADDatoArrayMgd(), null, filter_1);
            }
            else
            {
                // Single mode needs the caller to have placed the target object first in Objs3D.
                if (o3d.Objs3D.Count==0)
                {
                    errMsg = "Problemi durante la lettura dell'entità!";
                    return 0;
                }
                ents.Add(0, o3d.Objs3D[0].EntId);
                ret = 1;
            }

            // In full mode ret starts as the selection count. Inside the loop it is overwritten by
            // each GetDato result, so the value returned is the result of the last GetDato call,
            // or 0 after a data error.
            if (ret != 0)
            {
                foreach (CADDatoArrayMgd.CADDato cadDato in ents)
                {
                    IEntityIDMgd eid = cadDato.GetEntityID();
                    //get layer
                    CADDatoArrayMgd cda = new CADDatoArrayMgd();
                    cda.Add(8);//layer name
                    ret=eid.GetDato(cda);
                    string layer = cda[0].GetStringa();
                    // The non-short-circuit | evaluates both operands. Either way, single mode
                    // accepts the entity whatever its layer.
                    if (layer.StartsWith("BIM_") | isSingle)
                    {
                        Obj3D o = new Obj3D();
                        CADDatoArrayMgd xds = new CADDatoArrayMgd();
                        eid.GetXData(BimRegApps.CD_BIM, xds);
                        if (xds.GetCount() >= 5)
                        {
                            o.ObjType = xds[1].GetIntero();
                            o.Length = xds[2].GetDouble();
                            o.ReadOnly = xds[3].GetIntero();
                            o.IFC_GUID = xds[4].GetStringa();
                            o.Layer = layer;
                            o.EntId = eid;
                        }
                        else if (xds.GetCount() == 0 & isSingle)
                        {
                            o.ObjType = 0;
                            o.Layer = layer;
                            o.EntId = eid;
                        }
                        else
                        {
                            // A short or malformed record is cut down to just the application
                            // name, and the loop stops with ret 0. Objects added before this one
                            // stay in o3d.
                            errMsg = "Errore nei dati dell'oggetto. Oggeto ripristinato.\nRipetere il comando.";
                            CADDatoArrayMgd xdataA = new CADDatoArrayMgd();
                            xdataA.Add(1001, BimRegApps.CD_BIM);
                            eid.SetXData(xdataA);
                            ret = 0;
                            break;
                        }

                        xds = new CADDatoArrayMgd();
                        eid.GetXData(BimRegApps.CD_BIM_CLASSIFICATION, xds);
                        // The classification record needs at least 4 items: name at index 1, user
                        // style at index 2 and element code at index 3, matching the order
                        // DefineObjects3D writes. A record holding only the application name is
                        // ignored.
                        if (xds.GetCount() >= 4)
                        {
                            o.ClassificationName = xds[1].GetStringa();
                            o.UserStyleName = xds[2].GetStringa();
                            Classification c = clsmgr.Classifications.FirstOrDefault(t => t.Name == o.ClassificationName);
                            if (c != null)
                            {
                                UserStyle us = c.UserStyles.FirstOrDefault(t => t.Name == o.UserStyleName);
                                if (us != null)
                                {
                                    // The element whose code and object layer both match is
                                    // preferred. The code-only lookup below is the fallback, and
                                    // it takes the first element with that code.
                                    var ce = us.Elements.FirstOrDefault(t => t.Code == xds[3].GetStringa() && t.ObjectLayer==layer);
                                    if (ce != null)
                                    {
                                        o.ClassificationElement = ce;
                                        // The element's type is used only when the record did not
                                        // already supply a nonzero type.
                                        if (o.ObjType==0)
                                        {
                                            o.ObjType = ce.ObjectType;
                                        }
                                    }
                                    else
                                    {
                                        ce = us.Elements.FirstOrDefault(t => t.Code == xds[3].GetStringa());
                                        if (ce != null)
                                        {
                                            o.ClassificationElement = ce;
                                            if (o.ObjType == 0)
                                            {
                                                o.ObjType = ce.ObjectType;
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // When the named classification is missing, both names are
                                // cleared. The fallback to the current classification below then
                                // applies, because no element was set.
                                o.ClassificationName = "";
                                o.UserStyleName = "";
                            }
                        }
                        // Without an element, the current classification and user style are
                        // assigned even if neither resolves. An element found for the layer
                        // overrides ObjType unconditionally.
                        if (o.ClassificationElement==null)
                        {
                            //verifica della classificazione corrente e della prima tipologia
                            string curCls = "";
                            string curUs = "";
                            clsmgr.LoadCurrent(ref curCls, ref curUs);
                            o.ClassificationName = curCls;
                            o.UserStyleName = curUs;

                            Classification c = clsmgr.Classifications.FirstOrDefault(t => t.Name == curCls);
                            if (c != null)
                            {
                                UserStyle us = c.UserStyles.FirstOrDefault(t => t.Name == curUs);
                                if (us != null)
                                {
                                    var ce = us.Elements.FirstOrDefault(t => t.ObjectLayer==o.Layer);
                                    if (ce != null)
                                    {
                                        o.ClassificationElement = ce;
                                        o.ObjType = ce.ObjectType;
                                    }
                                }
                            }
                        }

                        xds = new CADDatoArrayMgd();
                        eid.GetXData(BimRegApps.CD_BIM_MATERIAL, xds);
                        // The material record needs at least 7 items (name, category, description
                        // and three color channels, as DefineObjects3D writes them). The lookup
                        // matches on name and category only.
                        if (xds.GetCount() >= 7)
                        {
                            string nome = xds[1].GetStringa();
                            string categoria = xds[2].GetStringa();
                            string cod = xds[3].GetStringa();
                            var mat = matmgr.Materials.FirstOrDefault(t => t.Name == nome && t.Category==categoria);
                            if (mat!=null)
                            {
                                o.Material = mat;
                            }
                        }

                        if (o.Material==null)
                        {
                            // Fallback: the first material whose Layers list contains the object's
                            // layer. This stays null if none does.
                            var mat = matmgr.Materials.FirstOrDefault(t => t.Layers.Contains(o.Layer));
                            o.Material = mat;
                        }
                        //---------------------------
                        //Verifica se ha materiale cad
                        //---------------------------
                        CADDatoArrayMgd cads = new CADDatoArrayMgd();
                        // HasCADMaterial is set only when GetMaterialData returns exactly 1, and
                        // it is never reset to false.
                        if (CADFactory.GetModelingUtils().GetMaterialData(eid, cads) == 1)
                        {
                            o.HasCADMaterial = true;
                        }

                        if (isSingle)
                        {
                            // Clearing before Add leaves only the freshly read object, so the
                            // entry that supplied EntId is replaced.
                            o3d.Objs3D.Clear();
                        }
                        o3d.Objs3D.Add(o);
                        if (!o3d.LayerList.Contains(layer))
                        {
                            o3d.LayerList.Add(layer);
                        }
                    }
                }
            }
            else
            {
                errMsg = "Errore nella selezione degli oggetti!";
            }
            return ret;
        }

        /// <summary>
        /// Writes each object's CD_BIM, classification and material xdata and stops at the first
        /// SetXData that returns 0. The returned value is the last SetXData result, or 0 for an
        /// empty list. errrMsg is set before any work and is left set even on success.
        /// </summary>
        public static int DefineObjects3D(Objects3D o3d, CdClassificationManager clsmgr, ref string errrMsg)
        {
            int ret = 0;
            //Salvataggio dei dati nelle entità

            errrMsg = "Problemi durante il salvataggio dei dati nelle entità";


            foreach (var o in o3d.Objs3D)
            {
                var eid = o.EntId;
                // Moves the object to a layer with a BIM_ prefix, so that LoadObjects3D picks it
                // up on the next full read. o.Layer itself is not updated; the copies of
                // CDBIM_DEFINE3DOBJSINGLE already hold the prefixed name.
                eid.SetLayer(o.Layer.StartsWith("BIM_") ? o.Layer : "BIM_" + o.Layer);
                //---------------------------
                //Xdati
                //---------------------------
                CADDatoArrayMgd xdato = new CADDatoArrayMgd();

                CADDatoArrayMgd ccd = new CADDatoArrayMgd();
                int prvObjType = -1;
                string guid = "";
                eid.GetXData(BimRegApps.CD_BIM, ccd);
                // Before the record is rewritten, the previous type (at least 5 items) and the
                // index 6 value (at least 8 items) are read from it. Without them they default to
                // -1 and "".
                if (ccd.GetCount() >= 5)
                {
                    prvObjType = ccd[1].GetIntero();
                }
                if (ccd.GetCount() >= 8)
                {
                    guid = ccd[6].GetStringa();
                }

                xdato.Add(1001, BimRegApps.CD_BIM);
                xdato.Add(1070, o.ObjType);
                xdato.Add(1040, o.Length);
                xdato.Add(1070, o.ReadOnly);
                // The GUID is kept only if the object type is unchanged. For example, a previous
                // type 2 changed to 3 writes an empty GUID, and an object without previous data
                // also gets an empty one.
                if (prvObjType==o.ObjType)
                {
                    xdato.Add(1000, o.IFC_GUID);
                }
                else
                {
                    xdato.Add(1000, "");
                }
                xdato.Add(1002, "{");
                // The value previously at index 6, the alignment name from DrawObject3D, is
                // written back between the braces. DeleteObj3D can therefore still find the
                // object.
                xdato.Add(1000, guid);
                xdato.Add(1002, "}");
                ret = eid.SetXData(xdato);
                if (ret != 0)
                {
                    //---------------------------
                    //Classificazione
                    //---------------------------
                    if (o.ClassificationElement!=null)
                    {
                        var cls = clsmgr.Classifications.FirstOrDefault(t => t.Name == o.ClassificationName);
                        xdato = new CADDatoArrayMgd();
                        xdato.Add(1001, BimRegApps.CD_BIM_CLASSIFICATION);
                        xdato.Add(1000, o.ClassificationName);
                        xdato.Add(1000, o.UserStyleName);
                        xdato.Add(1000, o.ClassificationElement.Code);
                        xdato.Add(1000, o.ClassificationElement.Description);
                        //info classificazione
                        if (cls!=null)
                        {
                            // When the classification is found, four more items follow the code
                            // and description. Otherwise four empty strings keep the record at
                            // nine items, and LoadObjects3D reads only items 1 to 3.
                            xdato.Add(1000, cls.Source);
                            xdato.Add(1000, cls.Edition);
                            xdato.Add(1000, cls.EditionDate);
                            xdato.Add(1000, cls.Location);
                        }
                        else
                        {
                            xdato.Add(1000, "");
                            xdato.Add(1000, "");
                            xdato.Add(1000, "");
                            xdato.Add(1000, "");
                        }
                        ret = eid.SetXData(xdato);
                        if (ret == 0) break;
                    }
                    else
                    {
                        xdato = new CADDatoArrayMgd();
                        // A record holding only the application name replaces any earlier
                        // classification. LoadObjects3D ignores it because it has fewer than 4
                        // items.
                        xdato.Add(1001, BimRegApps.CD_BIM_CLASSIFICATION);
                        ret = eid.SetXData(xdato);
                        if (ret == 0) break;
                    }
                    //---------------------------
                    //Materiali
                    //---------------------------
                    if (o.Material!=null)
                    {
                        xdato = new CADDatoArrayMgd();
                        xdato.Add(1001, BimRegApps.CD_BIM_MATERIAL);
                        xdato.Add(1000, o.Material.Name);
                        xdato.Add(1000, o.Material.Category);
                        xdato.Add(1000, o.Material.Descriprion);
                        xdato.Add(1070, o.Material.ColorRED);
                        xdato.Add(1070, o.Material.ColorGREEN);
                        xdato.Add(1070, o.Material.ColorBLUE);
                        ret = eid.SetXData(xdato);
                        if (ret == 0) break;
                        //colora l'elemento
                        CADDatoArrayMgd cd = new CADDatoArrayMgd();
                        // The same RGB values are also applied to the entity itself through
                        // SetDato, and its result is not checked.
                        cd.Add(10201, o.Material.ColorRED);
                        cd.Add(10202, o.Material.ColorGREEN);
                        cd.Add(10203, o.Material.ColorBLUE);
                        eid.SetDato(cd);
                    }
                    else
                    {
                        xdato = new CADDatoArrayMgd();
                        // The material record is emptied the same way as the classification
                        // record, so a later load falls back to the layer-based material.
                        xdato.Add(1001, BimRegApps.CD_BIM_MATERIAL);
                        ret = eid.SetXData(xdato);
                        if (ret == 0) break;
                        //colora l'elemento di BYLAYER
                        eid.SetColor(256);
                    }
                }
                else
                {
                    break;
                }
            }
            return ret;
        }

        /// <summary>
        /// Inserts the block file at pnt with the given rotation, explodes it so its contents
        /// remain in the drawing, then erases the block reference. Returns 0 for a null spo, the
        /// DrawBlockRef result when it is not positive, and otherwise the erase result.
        /// </summary>
        public static int InsertObject3DOnPoint(SinglePointObject spo, Point3DMgd pnt, double rotation = 0)
        {
            int ret = 0;
            if (spo == null)
            {
                return ret;
            }

            var eu = CADFactory.GetEntityUtils();
            CADDatoArrayMgd cda = new CADDatoArrayMgd();
            cda.Add(10, pnt);
            cda.Add(50, rotation);
            IBlockRefIDMgd bid = null;
            ret = eu.DrawBlockRef(out bid, spo.DwgFileName, cda);
            if (ret>0)
            {
                ret = bid.Explode();
                ret = eu.EraseEntity(bid);
            }
            return ret;
        }

        /// <summary>
        /// Places one copy of the block file at each pair of matching vertices of the two
        /// polylines. Returns -1 when the vertex reads do not report at least 2 together, and -2
        /// when the two vertex lists differ in length. It returns 0 when an insertion fails,
        /// leaving the earlier copies in place, and otherwise the last erase result.
        /// </summary>
        public static int InsertSpecialObject3D_Sleeper(SinglePointObject spo, IPolylineIDMgd polID1, IPolylineIDMgd polID2)
        {
            int ret = 0;
            var eu = CADFactory.GetEntityUtils();
            var gu = CADFactory.GetGeneralUtils();
            

            CADDatoArrayMgd vs1 = new CADDatoArrayMgd(10);
            CADDatoArrayMgd vs2 = new CADDatoArrayMgd(10);

            CADDatoArrayMgd cda1 = new CADDatoArrayMgd();
            CADDatoArrayMgd cda2 = new CADDatoArrayMgd();
            ret = polID1.GetVertexes(vs1);
            ret += polID2.GetVertexes(vs2);
            if (ret < 2)
            {
                return -1;
            }
            // Only the first item of each vertex result is used, and it holds the array of points.
            cda1 = vs1[0].GetArray();
            cda2 = vs2[0].GetArray();
            if (cda1.GetCount() != cda2.GetCount())
            {
                return -2;
            }
            for (int i = 0; i < cda1.GetCount(); i++)
            {
                Point3DMgd p1 = cda1[i].GetPunto();
                Point3DMgd p2 = cda2[i].GetPunto();
                //
                Point3DMgd mid = new Point3DMgd((p1.x + p2.x) / 2, (p1.y + p2.y) / 2, (p1.z + p2.z) / 2);
                //
                double dot = Math.Sqrt(Math.Pow(p2.x - p1.x, 2) + Math.Pow(p2.y - p1.y, 2));
                // Sign fix-up: Atan only covers -90..90 degrees, so when difx is negative PI is
                // added. Example: p1=(0,0), p2=(-1,1) gives Atan(-1)=-45
                // degrees, plus 180 = 135 degrees. When difx is zero the division gives ±infinity
                // and Atan returns ±90 degrees, which is kept.
                double theta = Math.Atan((p2.y - p1.y) / (p2.x - p1.x));
                double difx = p2.x-p1.x;
                double dify = p2.y-p1.y;
                double difz = p2.z - p1.z; 
                if (difx < 0 & dify >= 0)
                {
                    theta = Math.PI + theta;
                }
                else if (difx < 0 & dify < 0)
                {
                    theta = Math.PI + theta;
                }
                double dist = Math.Sqrt(Math.Pow(p2.x - p1.x, 2) + Math.Pow(p2.y - p1.y, 2) + Math.Pow(p2.z - p1.z, 2));
                // psi is the slope of p1 to p2 over its horizontal length, negated to suit the
                // matrix below. With no horizontal length and a nonzero height difference, the
                // division gives ±infinity and Atan returns ±90 degrees.
                double psi = Math.Atan((difz) / dot);
                psi = -psi;

                //
                CADDatoArrayMgd obj3Dpnts = new CADDatoArrayMgd();
                // The block is inserted at the origin so that the single transform below applies
                // both the rotation and the move to mid.
                obj3Dpnts.Add(10, new Point3DMgd(0, 0, 0));

                IBlockRefIDMgd bid = null;
                ret = eu.DrawBlockRef(out bid, spo.DwgFileName, obj3Dpnts);
                if (ret <= 0)
                {
                    return 0;
                }

                //Trasformazione...
                double[,] matrix = new double[,] 
                                            { { Math.Cos(psi) * Math.Cos(theta), -Math.Sin(theta), Math.Sin(psi) * Math.Cos(theta), mid.x },
                                              { Math.Sin(theta) * Math.Cos(psi), Math.Cos(theta), Math.Sin(theta) * Math.Sin(psi), mid.y },
                                              { -Math.Sin(psi), 0, Math.Cos(psi), mid.z },
                                              { 0, 0, 0, 1 } };

                ret= bid.TransformBy(matrix);
                ret = bid.Explode();
                ret = eu.EraseEntity(bid);
            }
            return ret;
        }
    }
}
