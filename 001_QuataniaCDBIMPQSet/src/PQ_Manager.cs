/*
 * Lets a user view and edit IFC-style property sets and quantity sets for CAD entities. Set
 * definitions live in JSON files on disk, and each entity's values live in its extended entity
 * data. With an entity picked, Run reads the entity's type and loads the definitions for that
 * type's IFC class with LoadPQsets. It merges the entity's stored values into them with
 * LoadEntityData, shows FormPQSet, then writes back through SavePQset and SaveEntityData,
 * optionally copying values marked Extend to more entities. In manage mode no entity is read:
 * after the form it rewrites the custom file of every object type, and UpdateAllEntitiesData
 * aligns selected entities' stored sets with renamed, deleted or retyped definitions. The psets
 * and qsets dictionaries, keyed by IFC class and handed to the form through this manager, are the
 * shared state, so definitions must be loaded before entity data is merged into them.
 */
using System;
using System.Collections.Generic;
using Quatania.CDTranslatorMgd;
using Quatania.CADInterfaceMgd;
using System.Windows.Forms;
using Quatania.GenericDatoMgd;
using Quatania.CADFactoryMgd;
using BIM_REGAPPS_MGD;
using Newtonsoft.Json;
using System.Linq;
using System.IO;
using Quatania.CDBIM_Objects;

namespace Quatania.CDBIM_PQ_Set
{
	/// <summary>
	/// State is filled by a single Run; loads append to the dictionaries and nothing here removes
	/// sets, so repeated loads on the same instance add the same sets again.
	/// </summary>
	public class PQ_Manager
	{
	    #region Members

	    /// <summary>
	    /// Object type code taken from item 1 of the picked entity's CD_BIM data; it selects the
	    /// IFC class whose sets are loaded and written, and is 0 in manage mode.
	    /// </summary>
	    private int objType;

	    /// <summary>
	    /// Property set definitions keyed by IFC class; a class's base file and its __Custom file
	    /// feed the same list, and LoadEntityData appends sets found only on the entity, flagged
	    /// IsCustom.
	    /// </summary>
	    private Dictionary<string, List<PropertySet>> psets = new Dictionary<string, List<PropertySet>>();
	    /// <summary>
	    /// Quantity set definitions, filled and extended the same way as psets.
	    /// </summary>
	    private Dictionary<string, List<QuantitySet>> qsets = new Dictionary<string, List<QuantitySet>>();

        /// <summary>
        /// Definition folders, set in Run from the base path; LoadPQsets and SavePQset both build
        /// file names from them, so they must be set before either is called.
        /// </summary>
        private string pathPset = "";
	    private string pathQset = "";

        /// <summary>
        /// Translation dictionary; every message shown to the user, and the S and T answers, go
        /// through TrMsg.
        /// </summary>
        private IDizionarioMgd diz;
        /// <summary>
        /// Entity picked in Run; it stays null in manage mode, where LoadEntityData treats it as
        /// nothing to read and SaveEntityData with no id as nothing to write.
        /// </summary>
        private IEntityIDMgd entId;

        /// <summary>
        /// lung comes from item 2 of the CD_BIM data, area and volume from GetQuantities; this
        /// class only stores them behind the public properties.
        /// </summary>
        private double lung;
        private double area;
        private double volume;
        /// <summary>
        /// True only when Run enters manage mode; it decides which save path follows the form.
        /// </summary>
        private bool onlyManage;

        /// <summary>
        /// Utility objects from CADFactory, set at the start of Run; the multi-entity step and
        /// UpdateAllEntitiesData call ieu, so Run must have set it before them.
        /// </summary>
        private IModelingUtilsMgd imu;
        private IEntityUtilsMgd ieu;

        /// <summary>
        /// Written over a set name in stored data to mark the whole set for removal when
        /// UpdateAllEntitiesData rebuilds that data.
        /// </summary>
        private string ERASED = "|EREASED|";
        /// <summary>
        /// Written over a field key so that the rebuild drops that key together with its value.
        /// </summary>
        private string ERASED_FIELD = "ERASED_FIELD";

        /// <summary>
        /// Stored as the value of quantities named CD_LENGTH, CD_AREA or CD_VOLUME by
        /// SaveEntityData, and of every CD_ quantity added by UpdateAllEntitiesData, instead of a
        /// number from the form.
        /// </summary>
        public static double CDQ = - 9999.0;

        #endregion

        #region Properties

        /// <summary>
        /// Accessors over the fields; Psets and Qsets hand out the live dictionaries, so edits made
        /// through them are exactly what the save methods later write.
        /// </summary>
        public int ObjType { get => objType; set => objType = value; }
	    public Dictionary<string, List<PropertySet>> Psets { get => psets; set => psets = value; }
	    public Dictionary<string, List<QuantitySet>> Qsets { get => qsets; set => qsets = value; }
        public bool OnlyManage { get => onlyManage; set => onlyManage = value; }
        public double Lung { get => lung; set => lung = value; }
        public double Area { get => area; set => area = value; }
        public double Volume { get => volume; set => volume = value; }

	    #endregion

        #region Methods

        #region PQsets

        /// <summary>
        /// pathcd is the base folder; command is CDBIMPQSET to edit one picked entity or CDBIMPQMAN
        /// to manage definitions, and any other value ends at the final else below without doing
        /// anything.
        /// </summary>
        public void Run(string pathcd, string command)
		{
		    // Without the translation dictionary no message can be shown, so the command stops
		    // without a word.
		    diz = Quatania.CDTranslatorMgd.IDizionarioFactoryMgd.getFactory().getDizionario("cdbimpqset.dll");

		    if (diz == null)
		        return;
            
		    ieu = CADFactory.GetEntityUtils();
            IGeneralUtilsMgd gu = CADFactory.GetGeneralUtils();
            imu = CADFactory.GetModelingUtils();

            entId = null;
            Point3DMgd ptsel = new Point3DMgd();
            int res = 0;

            // Only CDBIMPQSET asks for an entity; a result that is not positive ends the command
            // at the final else, because the manage branch also needs the CDBIMPQMAN command.
            if (command == "CDBIMPQSET")
            {
                res = ieu.SelEntity(diz.TrMsg("\nSelezionare un oggetto 3D..."), out entId, out ptsel);
            }
            else // CDBIMPQMAN
            {
                // Manage mode has no entity, so res is set to 0 on purpose to reach the manage
                // branch below.
                res = 0;
            }
            
            if (res > 0)
            {
                CADDatoArrayMgd entdef = new CADDatoArrayMgd();
                // The CD_BIM data is read by position: item 1 is the integer object type and item
                // 2 the length; item 0 is not read.
                res = entId.GetXData(BimRegApps.CD_BIM, entdef);

                // With fewer than three items the type and length cannot be read, so the entity is
                // refused.
                if(entdef.GetCount() < 3)
                {
                    gu.Prompt(diz.TrMsg("\nOggetto non valido!"));
                    return;
                }

                // Type 0 means the object has no defined type yet, so the user is told to define
                // it first and nothing is loaded.
                if (entdef[1].GetIntero() == 0)
                {
                    MessageBox.Show(diz.TrMsg("Oggetto 3D non definito.\nDefinire prima l'oggetto!"), "CIVIL Design");
                    return;
                }

                objType = entdef[1].GetIntero();
                lung = entdef[2].GetDouble();

                // Area and volume come from the modelling utilities by reference, not from the
                // stored data.
                imu.GetQuantities(entId, ref area, ref volume);

            }
            else if (res == 0 && command == "CDBIMPQMAN")
            {
                // ObjType 0 with OnlyManage set makes LoadEntityData return 1 without an entity
                // and sends the form result to the manage save path.
                ObjType = 0;
                OnlyManage = true;
            }
            else
            {
                return;
            }

            // The subfolder names are appended directly, so pathcd must already end with a path
            // separator; both folders must exist before anything is loaded.
            pathPset = pathcd + "CDBIM\\PropertySet";
            pathQset = pathcd + "CDBIM\\QuantitySet";
		    if (!Directory.Exists(pathPset))
		    {
		        MessageBox.Show(diz.TrMsg("Cartella delle Property Set non trovata!"), "CIVIL Design");
		        return;
		    }

            if (!Directory.Exists(pathQset))
		    {
		        MessageBox.Show(diz.TrMsg("Cartella delle Quantity Set non trovata!"), "CIVIL Design");
		        return;
		    }

            // The IFC class is also the base of each definition file name, which is how LoadPQsets
            // picks the files of this object type.
            string ifcClass = CdObjectsManager.GetObjectIfcClass(objType);

            // Definitions must be loaded before entity data, because LoadEntityData fills their
            // Values and appends extra sets to the same lists; a 0 from either means a message was
            // already shown.
            res = LoadPQsets(ifcClass);
            if (res == 0)
		        return;

		    res = LoadEntityData(ifcClass);
		    if (res == 0)
		        return;
            
            // ndefault is 1 plus the number of sets found on the entity that no definition file
            // holds; above 1, those new custom sets are saved to the __Custom files so they become
            // definitions.
            int ndefault = res;

            // carica form
            FormPQSet form = new FormPQSet(this, diz, command);
		    if (form.ShowDialog() == DialogResult.OK)
		    {
                // In edit mode the picked entity's data is rewritten by SaveEntityData with no id,
                // after the custom files when the entity brought sets of its own.
                if (!onlyManage)
                {
                    if (ndefault > 1)
                    {
                        SavePQset(CdObjectsManager.GetObjectIfcClass(objType));
                    }

                    SaveEntityData();

                    // Extending copies the values marked Extend in the form to further entities;
                    // the selection is filtered on CD_BIM data, so each entity returned carries
                    // the object type read below.
                    if (form.IsMultiEntity())
                    {
                        CADDatoArrayMgd entdef = new CADDatoArrayMgd();
                        CADDatoArrayMgd filtro = new CADDatoArrayMgd();
                        filtro.Add(1001, BimRegApps.CD_BIM);

                        string ifcName = "\"" + CdObjectsManager.GetObjectIfcClass(objType) + "\"";
                        string resp = "";
                        // A negative result ends the command before any selection; the answer is
                        // compared below with the translated letters.
                        res = gu.GetString(0, diz.TrMsg("\nEstendere i dati (S)olo agli oggetti ") + ifcName + diz.TrMsg(" o a (T)utti gli oggetti?<S, T>(S):"), out resp);
                        if (res < 0)
                            return;

                        gu.Prompt(diz.TrMsg("\nSelezionare oggetti..."));

                        res = ieu.SSGetEntity(entdef, null, null, null, filtro, 10000);
                        if (res > 0)
                        {
                            foreach (CADDatoArrayMgd.CADDato dato in entdef)
                            {
                                IEntityIDMgd newent = dato.GetEntityID();

                                CADDatoArrayMgd entinfo = new CADDatoArrayMgd();
                                newent.GetXData(BimRegApps.CD_BIM, entinfo);

                                // Item 1 of each selected entity's CD_BIM data is its object type,
                                // compared with the type of the first entity.
                                int newtype = entinfo[1].GetIntero();

                                // The answer is lower-cased before it is compared with the
                                // translated letter; an empty answer takes the S path.
                                if (resp.ToLower() == diz.TrMsg("s") || resp == "") // solo tipo corrente
                                {
                                    // The entity picked at the start was already saved above, so
                                    // it is left out; the check compares the entity ID objects.
                                    if (newtype == objType && newent != entId)
                                    {
                                        SaveEntityData(newent);
                                    }
                                }
                                else if(resp.ToLower() == diz.TrMsg("t")) // ignora tipo corrente
                                {
                                    // With T, entities of the same type get every extended value,
                                    // any other entity only the values of custom sets; both calls
                                    // use the sets of the current ObjType's IFC class, not the
                                    // class of the target entity.
                                    if (newtype == objType && newent != entId)
                                    {
                                        SaveEntityData(newent);
                                    }
                                    else
                                    {
                                        SaveEntityData(newent, true); // solo custom
                                    }
                                }
                                else
                                {
                                    // Any other answer writes nothing and shows this message once
                                    // for each selected entity.
                                    gu.Prompt(diz.TrMsg("\nOpzione non valida. Comando interrotto!"));
                                }
                            }
                        }
                    }
                }
                else
                {
                    // salvo tutti i file di configurazione
                    foreach (BIM_OBJ.Type obj in Enum.GetValues(typeof(BIM_OBJ.Type)))
                    {
                        // Manage mode writes the __Custom files of every value in the object type
                        // enum, so custom sets of any class edited in the form reach disk; then
                        // the selected entities are updated to match.
                        string objifcClass = CdObjectsManager.GetObjectIfcClass((int)obj);
                        SavePQset(objifcClass);
                    }

                    // Aggiornamento di tutti gli oggetti
                    UpdateAllEntitiesData();
                }
            }
		}

        /// <summary>
        /// Reads every file in the two folders, not only .pset or .qset ones. The file name without
        /// extension and with __Custom removed is the class key, so X.pset and X__Custom.pset both
        /// feed one list under X. An empty _ifcClass loads all classes. Returns 1 on success and 0
        /// after a message when a file is not valid JSON; other read errors are not caught here.
        /// </summary>
        public int LoadPQsets(string _ifcClass = "")
        {
            // loading pset
            string[] psetfiles = Directory.GetFiles(pathPset);
            foreach (var file in psetfiles)
            {
                string psettype = Path.GetFileNameWithoutExtension(file).Replace("__Custom", "");
                // evita il caricamento dei set che non riguardano gli oggetti considerati
                if (_ifcClass != "" && _ifcClass != psettype)
                    continue;

                try
                {
                    // Each file is read whole and closed before it is parsed.
                    StreamReader tr = new StreamReader(file);
                    if (tr != null)
                    {
                        string json = tr.ReadToEnd();
                        tr.Close();

                        // A file holding JSON null deserializes to null and adds nothing.
                        List<PropertySet> deserializedPset2 = JsonConvert.DeserializeObject<List<PropertySet>>(json);
                        if (deserializedPset2 != null)
                        {
                            // PreEditName keeps the name as loaded so UpdateAllEntitiesData can
                            // spot a renamed set by comparing it with Name; each property key gets
                            // an empty value slot for LoadEntityData and the form to fill.
                            deserializedPset2.ForEach(t => {
                                t.PreEditName = t.Name;
                                foreach (var v in t.Properties)
                                {
                                    t.Values.Add(v.Key, new PropertyValue());
                                }
                            });

                            // The base and __Custom files of one class are merged by appending, so
                            // a set present in both files appears twice in the list.
                            if (Psets.ContainsKey(psettype))
                            {
                                Psets[psettype].AddRange(deserializedPset2);
                            }
                            else
                            {
                                Psets.Add(psettype, deserializedPset2);
                            }
                        }
                    }
                }
                catch (JsonException jsonex)
                {
                    MessageBox.Show(diz.TrMsg("Errore nella lettura delle Property Set: ") + psettype + "\n\n" + jsonex.Message, "CIVIL Design");
                    // One bad file ends the whole load with 0, leaving the sets read so far in the
                    // dictionary.
                    return 0;
                }
            }

            // loading qset
            string[] qsetfiles = Directory.GetFiles(pathQset);
            foreach (var file in qsetfiles)
            {
                string qsettype = Path.GetFileNameWithoutExtension(file).Replace("__Custom", "");
                // evita il caricamento dei set che non riguardano gli oggetti considerati
                if (_ifcClass != "" && _ifcClass != qsettype)
                    continue;

                try
                {
                    StreamReader tr = new StreamReader(file);
                    if (tr != null)
                    {
                        string json = tr.ReadToEnd();
                        tr.Close();

                        // Quantity files get the same preparation as property files, with empty
                        // QuantityValue slots per quantity key.
                        List<QuantitySet> desqset = JsonConvert.DeserializeObject<List<QuantitySet>>(json);
                        if (desqset != null)
                        {
                            desqset.ForEach(t => {
                                t.PreEditName = t.Name;
                                foreach (var v in t.Quantities)
                                {
                                    t.Values.Add(v.Key, new QuantityValue());
                                }
                            });

                            // As for property sets, files of the same class are appended to one
                            // list.
                            if (Qsets.ContainsKey(qsettype))
                            {
                                Qsets[qsettype].AddRange(desqset);
                            }
                            else
                            {
                                Qsets.Add(qsettype, desqset);
                            }
                        }
                    }
                }
                catch (JsonException jsonex)
                {
                    MessageBox.Show(diz.TrMsg("Errore nella lettura delle Quantity Set: ") + qsettype + "\n\n" + jsonex.Message, "CIVIL Design");
                    return 0;
                }
            }
            
            return 1;
        }

		/// <summary>
		/// Writes only the sets flagged IsCustom of one class to &lt;class&gt;__Custom.pset and
		/// &lt;class&gt;__Custom.qset, replacing those files; base definition files are never
		/// written here. A class with no entry in a dictionary leaves its file untouched, while a
		/// class whose sets are all standard gets an empty JSON array.
		/// </summary>
		public void SavePQset(string _ifcClass)
		{
            string ifcClass = _ifcClass;
            string outfilepset = "", outfileqset = "";

		    try
		    {
                // PSET
		        outfilepset = pathPset + "\\" + ifcClass + "__Custom.pset";
		        List<PropertySet> psetlist = null;
                if (Psets.ContainsKey(ifcClass))
		        {
		            psetlist = Psets[ifcClass];
		        }

                if (psetlist != null)
                {
                    // Salvataggio pset Custom => vado a vedere il campo IsCustom
                    string save2 = JsonConvert.SerializeObject(psetlist.Where(t => t.IsCustom).ToList(), Formatting.Indented);
                    var sw2 = new StreamWriter(outfilepset);
                    sw2.Write(save2);
                    sw2.Close();
                }

                // QSET
                outfileqset = pathQset + "\\" + ifcClass + "__Custom.qset";
                List<QuantitySet> qsetlist = null;
                if (Qsets.ContainsKey(ifcClass))
                {
                    qsetlist = Qsets[ifcClass];
                }

                if (qsetlist != null)
                {
                    // Same filter and format for the quantity file.
                    string save2 = JsonConvert.SerializeObject(qsetlist.Where(t => t.IsCustom).ToList(), Formatting.Indented);
                    var sw2 = new StreamWriter(outfileqset);
                    sw2.Write(save2);
                    sw2.Close();
                }
            }
            catch
		    {
		        // Any failure shows one message with the class name; if the pset file fails, the
		        // qset file is not attempted.
		        MessageBox.Show(diz.TrMsg("Impossibile salvare il file di impostazione per l'oggetto") + ifcClass, "CIVIL Design");
            }
		}

        #endregion

        #region EntityDataManagment

        /// <summary>
        /// Maps an IFC type name to the CLR type used for editing and storing: the text-like names
        /// and PEnum_Status give string, IfcBoolean gives bool, the two integer names give int, and
        /// every other name gives double. So IfcReal, which LoadEntityData assigns to new real
        /// fields, resolves to double, and so does any unknown name.
        /// </summary>
        public static Type GetPropertyType(string ifcType)
        {
            Type type = typeof(string);

            if (ifcType == "IfcIdentifier" ||
                ifcType == "IfcLabel" ||
                ifcType == "IfcText" ||
                ifcType == "IfcDateTime" ||
                ifcType == "PEnum_Status")
            {
                type = typeof(string);
            }
            else if (ifcType == "IfcBoolean")
            {
                type = typeof(bool);
            }
            else if (ifcType == "IfcInteger" || ifcType == "IfcIntegerCountRateMeasure")
            {
                type = typeof(int);
            }
            else
            {
                // COUNTMEASURE, TEMPERATURE, NUMERIC, REAL, RATIO, VOLUME, MASS, FORCE, MOMENT, AREA, LENGTH, HEATFLUX, FREQUENCY, PLANEANGLE, THERMALTRANSMITTANCE
                type = typeof(double);
            }
            
            return type;
        }

        /// <summary>
        /// Quantities are always edited and stored as double, whatever the quantity name.
        /// </summary>
        public Type GetQuantityType()
        {
            return typeof(double);
        }

        /// <summary>
        /// With no id it rewrites the picked entity completely: every set with a non-empty value
        /// goes into property data and every valued quantity into quantity data. With an id it
        /// writes only property data to that entity, merging the values marked Extend into what it
        /// already holds; its quantities are left alone. The sets always come from the current
        /// ObjType's IFC class, and nothing is written unless both dictionaries hold that class.
        /// </summary>
        public void SaveEntityData(IEntityIDMgd id = null, bool onlyCustom = false)
        {
            IEntityIDMgd newPropEntId = null;
            if (id == null)
            {
                newPropEntId = entId;
            }
            else
            {
                newPropEntId = id;
            }

            if (newPropEntId == null)
                return;

            // Gestione per matchare il tipo di classe IFC con le sezioni dei property set
            string ifcClass = CdObjectsManager.GetObjectIfcClass(ObjType);
            // Both dictionaries must hold the class, even when only property data would be
            // written.
            if (!psets.ContainsKey(ifcClass))
                return;

            if (!qsets.ContainsKey(ifcClass))
                return;

            List<PropertySet> psetlist = psets[ifcClass];
            List<QuantitySet> qsetlist = qsets[ifcClass];
            if (psetlist != null)
            {
                CADDatoArrayMgd olddatapset = new CADDatoArrayMgd();
                CADDatoArrayMgd newdatapset = new CADDatoArrayMgd();
                // Values marked Extend, as (set name, field key, value); these are what an extra
                // entity receives. With onlyCustom only custom sets contribute.
                List<Tuple<string, string, PropertyValue>> values = new List<Tuple<string, string, PropertyValue>>();

                // Recupero xdata
                newPropEntId.GetXData(BimRegApps.CD_BIM_PSET, olddatapset);

                // ordino i dati degli xdata
                CADDatoArrayMgd ordxdata = new CADDatoArrayMgd();

                // The stored layout is the application name, then for each set the string pset and
                // the set name, then key and value pairs; values use group code 1000 for text,
                // 1070 for integers and 1040 for reals.
                ordxdata.Add(1001, BimRegApps.CD_BIM_PSET);

                foreach (var ps in psetlist)
                {
                    bool isnew = false;

                    foreach (var values1 in ps.Values)
                    {
                        if (values1.Value != null)
                        {
                            // A set header is written only at the set's first non-empty value, so
                            // a set whose values are all empty leaves no trace in the rewritten
                            // data.
                            if (!isnew && values1.Value.Value != null && values1.Value.Value.ToString() != "")
                            {
                                ordxdata.Add(1000, "pset");
                                ordxdata.Add(1000, ps.Name);
                                isnew = true;
                            }

                            // Extend values are collected even when empty; an empty one later
                            // removes that field from the extra entity.
                            if (values1.Value.Extend)
                            {
                                Tuple<string, string, PropertyValue> newvalue = new Tuple<string, string, PropertyValue>(ps.Name, values1.Key, values1.Value);

                                if (onlyCustom)
                                {
                                    if (ps.IsCustom)
                                        values.Add(newvalue);
                                }
                                else
                                {
                                    values.Add(newvalue);
                                }
                            }

                            // An empty value writes neither key nor value, so clearing a field in
                            // the form removes it from the picked entity.
                            if (values1.Value.Value != null
                                && values1.Value.Value.ToString() != "") // se seleziono il valore nullo => rimuove il campo dalla entità
                            {
                                ordxdata.Add(1000, values1.Key);

                                if (values1.Value.Type == typeof(string))
                                {
                                    ordxdata.Add(1000, (string)values1.Value.Value);
                                }
                                else if (values1.Value.Type == typeof(bool) || values1.Value.Type == typeof(object))
                                {
                                    // Bool and object values are cast to string, so they must be
                                    // held as text, such as the True or False read by
                                    // LoadEntityData.
                                    ordxdata.Add(1000, (string)values1.Value.Value);
                                }
                                else if (values1.Value.Type == typeof(int))
                                {
                                    ordxdata.Add(1070, (int)values1.Value.Value);
                                }
                                else if (values1.Value.Type == typeof(double))
                                {
                                    ordxdata.Add(1040, (double)values1.Value.Value);
                                }
                            }
                        }
                    }
                }

                // Merge for an extra entity that already has property data: its data is copied in
                // order, the value of each collected field is replaced, a field whose collected
                // value is empty is dropped, and collected fields its set lacked are appended.
                // Example: old pset A k1 x, pset B k2 5 with collected (A,k1,y), (A,k3,z),
                // (C,k4,w) gives pset A k1 y k3 z, pset B k2 5; k4 is dropped because the entity
                // has no set C.
                if (olddatapset.GetCount() > 0 && id != null)
                {
                    string curpset = "";
                    List<Tuple<string, string, PropertyValue>> valuestmp = null;

                    newdatapset.Clear();
                    newdatapset.Add(1001, BimRegApps.CD_BIM_PSET);

                    // Index 0 is the application name, already added above; i walks key and value
                    // pairs and jumps over set headers.
                    for (int i = 1; i < olddatapset.GetCount(); i++)
                    {
                        if (olddatapset[i].Tipo == 1000 && olddatapset[i].GetStringa() == "pset")
                        {
                            // On reaching the next header, collected fields the previous set did
                            // not hold are appended at its end; each written entry leaves both
                            // lists, so the inner loop keeps reading index 0.
                            if (curpset != "" && valuestmp.Count > 0)
                            {
                                for(int j=0; j < valuestmp.Count; j++)
                                {
                                    newdatapset.Add(1000, valuestmp[j].Item2);

                                    // Appended fields take their group code from their declared
                                    // type.
                                    if (valuestmp[j].Item3.Type == typeof(string) || valuestmp[j].Item3.Type == typeof(bool) || valuestmp[j].Item3.Type == typeof(object))
                                    {
                                        newdatapset.Add(1000, (string)valuestmp[j].Item3.Value);
                                    }
                                    else if (valuestmp[j].Item3.Type == typeof(int))
                                    {
                                        newdatapset.Add(1070, (int)valuestmp[j].Item3.Value);
                                    }
                                    else
                                    {
                                        newdatapset.Add(1040, (double)valuestmp[j].Item3.Value);
                                    }


                                    string key = valuestmp[j].Item2;
                                    valuestmp.RemoveAt(j); j--;
                                    values.Remove(values.FirstOrDefault(t => t.Item2 == key));
                                }
                            }

                            newdatapset.Add(1000, "pset");
                            // i moves to the set name and then past it, so the key at i is handled
                            // in this same pass.
                            curpset = olddatapset[++i].GetStringa();
                            newdatapset.Add(1000, curpset);
                            valuestmp = values.Where(t => t.Item1 == curpset).ToList();
                            i++; // skip; aggiunto sopra
                        }

                        // A set with nothing collected is copied key and value unchanged.
                        if (valuestmp.Count == 0)
                        {
                            newdatapset.Add(1000, olddatapset[i].GetStringa());
                            i++; // skip osservo i valori acquisiti dall'utente

                            if (olddatapset[i].Tipo == 1000)
                            {
                                newdatapset.Add(1000, olddatapset[i].GetStringa());
                            }
                            else if (olddatapset[i].Tipo == 1070)
                            {
                                newdatapset.Add(1070, olddatapset[i].GetIntero());
                            }
                            else
                            {
                                newdatapset.Add(1040, olddatapset[i].GetDouble());
                            }

                            continue;
                        }

                        if (olddatapset[i].Tipo == 1000
                            && valuestmp.FirstOrDefault(t => t.Item2 == olddatapset[i].GetStringa()) != null)
                        {
                            // The new value is written with the group code of the old stored
                            // value, not of its declared type, so its object must already be of
                            // that kind.
                            PropertyValue newvalue = valuestmp.FirstOrDefault(t => t.Item2 == olddatapset[i].GetStringa()).Item3;

                            if (newvalue.Value != null && newvalue.Value.ToString() != "")
                            {
                                newdatapset.Add(1000, olddatapset[i].GetStringa());
                                i++;

                                if (olddatapset[i].Tipo == 1000)
                                {
                                    newdatapset.Add(1000, (string)newvalue.Value);
                                }
                                else if (olddatapset[i].Tipo == 1070)
                                {
                                    newdatapset.Add(1070, (int)newvalue.Value);
                                }
                                else
                                {
                                    newdatapset.Add(1040, (double)newvalue.Value);
                                }
                            }
                            else
                            {
                                // An empty collected value skips the old key and value, which
                                // removes the field from the entity.
                                i++;
                            }

                            // The handled entry is found by field name alone, at the key position
                            // i-1, and leaves both lists so it is not appended again.
                            valuestmp.Remove(valuestmp.FirstOrDefault(t => t.Item2 == olddatapset[i - 1].GetStringa()));
                            values.Remove(values.FirstOrDefault(t => t.Item2 == olddatapset[i - 1].GetStringa()));
                        }
                        else
                        {
                            // dati che non sono stati modificati nell'interfaccia
                            newdatapset.Add(1000, olddatapset[i].GetStringa());
                            i++; // skip osservo i valori acquisiti dall'utente

                            if (olddatapset[i].Tipo == 1000)
                            {
                                newdatapset.Add(1000, olddatapset[i].GetStringa());
                            }
                            else if (olddatapset[i].Tipo == 1070)
                            {
                                newdatapset.Add(1070, olddatapset[i].GetIntero());
                            }
                            else
                            {
                                newdatapset.Add(1040, olddatapset[i].GetDouble());
                            }
                        }
                    }

                    // Collected fields still here were either not held by the last set read, since
                    // it has no following header to flush them, or belong to sets the entity does
                    // not have.
                    if (values.Count > 0) // significa che sono rimasti dei valori che nelle xdata non ci sono
                    {
                        bool flag = false;

                        // check se il pset è l'ultimo che si aggiorna => altrimenti linq per ottenere l'indice gruppi
                        ILookup<string, Tuple<string, string, PropertyValue>> grouped = values.ToLookup(t => t.Item1);
                        // flag becomes true when any remaining set name matches a set header
                        // already written to the merged data.
                        for (int i = 0; i < grouped.Count; i++)
                        {
                            string psname = grouped.ElementAt(i).Key;

                            for (int c = 0; c < newdatapset.GetCount(); c++)
                            {
                                if (newdatapset[c].Tipo == 1000 && newdatapset[c].GetStringa() == "pset")
                                {
                                    c++;
                                    if (newdatapset[c].GetStringa() == psname)
                                    {
                                        // premo l'update; ma values ha come ultimo set di amministrazione quello a cui bisogna incollare
                                        flag = true;
                                    }
                                }
                            }
                        }

                        // Leftover fields are only appended when one of their sets already exists
                        // in the rebuilt data. They go at the end, inside the last set written, so
                        // only that set's fields are appended.
                        if (flag) // inserimento nell'ultimo set di amministrazione
                        {
                            for (int i = 0; i < grouped.Count; i++)
                            {
                                if (grouped.Count == 0)
                                    break;

                                var grouping = grouped.ElementAt(i);
                                if (grouping.Key != curpset)
                                    continue;

                                foreach (Tuple<string, string, PropertyValue> item in grouping.ToList())
                                {
                                    PropertyValue newvalue = item.Item3;

                                    if (newvalue.Value != null && newvalue.Value.ToString() != "")
                                    {
                                        newdatapset.Add(1000, item.Item2);
                                        if (newvalue.Type == typeof(string) || newvalue.Type == typeof(bool) || newvalue.Type == typeof(object))
                                        {
                                            newdatapset.Add(1000, (string)newvalue.Value);
                                        }
                                        else if (newvalue.Type == typeof(int))
                                        {
                                            newdatapset.Add(1070, (int)newvalue.Value);
                                        }
                                        else
                                        {
                                            newdatapset.Add(1040, (double)newvalue.Value);
                                        }
                                    }
                                }
                            }
                        }

                        // Whatever was not appended is discarded.
                        values.Clear();
                    }
                }
                else if (olddatapset.GetCount() == 0 && id != null)
                {
                    // aggiunta psetname ed attributi
                    ILookup<string, Tuple<string, string, PropertyValue>> grouped = values.ToLookup(t => t.Item1);
                    for (int i = 0; i < grouped.Count; i++)
                    {
                        string psname = grouped.ElementAt(i).Key;

                        for (int c = 0; c < newdatapset.GetCount(); c++)
                        {
                            if (newdatapset[c].Tipo == 1000 && newdatapset[c].GetStringa() == "pset")
                            {
                                c++;

                                if (newdatapset[c].GetStringa() == psname)
                                {
                                    // remove elements -found-
                                    int index = values.FindIndex(t => t.Item1 == psname);
                                    int lastindex = values.FindLastIndex(t => t.Item1 == psname);

                                    values.RemoveRange(index, lastindex - index + 1);
                                }
                            }
                        }
                    }

                    // costruzione completa
                    grouped = values.ToLookup(t => t.Item1);
                    // An extra entity with no property data receives every collected set: the
                    // application name once, then each set header and its non-empty values; if
                    // nothing was collected the array stays empty.
                    for (int i = 0; i < grouped.Count; i++)
                    {
                        if (i == 0)
                        {
                            // da creare solo 1 volta-
                            newdatapset.Add(1001, BimRegApps.CD_BIM_PSET);
                        }

                        string psetname = grouped.ElementAt(i).Key;

                        newdatapset.Add(1000, "pset");
                        newdatapset.Add(1000, psetname);

                        foreach (Tuple<string, string, PropertyValue> item in grouped.ElementAt(i).ToList())
                        {
                            PropertyValue newvalue = item.Item3;

                            if (newvalue.Value != null && newvalue.Value.ToString() != "")
                            {
                                newdatapset.Add(1000, item.Item2);
                                if (newvalue.Type == typeof(string) || newvalue.Type == typeof(bool) || newvalue.Type == typeof(object))
                                {
                                    newdatapset.Add(1000, (string)newvalue.Value);
                                }
                                else if (newvalue.Type == typeof(int))
                                {
                                    newdatapset.Add(1070, (int)newvalue.Value);
                                }
                                else
                                {
                                    newdatapset.Add(1040, (double)newvalue.Value);
                                }
                            }
                        }
                    }
                }

                // aggiornamento x data
                if (id == null)
                {
                    // The picked entity gets ordxdata, which replaces its property data outright;
                    // an extra entity gets the merged or newly built array.
                    newPropEntId.SetXData(ordxdata);
                }
                else
                {
                    newPropEntId.SetXData(newdatapset);
                }
            }

            // Quantity data is written only for the picked entity, as triples of key, quantity
            // name and real value after each qset header.
            if (qsetlist != null && id == null)
            {
                CADDatoArrayMgd newdataqset = new CADDatoArrayMgd();

                newdataqset.Add(1001, BimRegApps.CD_BIM_QSET);

                foreach (var ps in qsetlist)
                {
                    bool isnew = false;

                    foreach (var values1 in ps.Values)
                    {
                        // Quantities with no value are skipped, and the header comes with the
                        // first one that has a value.
                        if (values1.Value != null && values1.Value.Value != null)
                        {
                            if (!isnew)
                            {
                                newdataqset.Add(1000, "qset");
                                newdataqset.Add(1000, ps.Name);
                                isnew = true;
                            }

                            // Only keys defined in the set's Quantities are written, because their
                            // quantity names are stored alongside.
                            if (ps.Quantities.ContainsKey(values1.Key))
                            {
                                string nameq = ps.Quantities[values1.Key];

                                newdataqset.Add(1000, values1.Key);
                                newdataqset.Add(1000, nameq);

                                // The three CD_ names store CDQ instead of the form value; any
                                // other quantity stores its own value, which must be a boxed
                                // double.
                                if (nameq == "CD_LENGTH")
                                {
                                    newdataqset.Add(1040, CDQ);
                                }
                                else if (nameq == "CD_AREA")
                                {
                                    newdataqset.Add(1040, CDQ);
                                }
                                else if (nameq == "CD_VOLUME")
                                {
                                    newdataqset.Add(1040, CDQ);
                                }
                                else
                                {
                                    newdataqset.Add(1040, (double)values1.Value.Value);
                                }
                            }
                        }
                    }
                }

                newPropEntId.SetXData(newdataqset);
            }
        }

		/// <summary>
		/// Reads the picked entity's property and quantity data into the loaded definitions of
		/// ifctype: known sets get their Values filled, unknown sets become new IsCustom sets
		/// appended to the lists. Returns 0 after a message on error, 1 in manage mode with no
		/// entity, otherwise 1 plus the number of new sets; an entity holding one known pset, one
		/// unknown pset and one unknown qset gives 3.
		/// </summary>
		public int LoadEntityData(string ifctype)
		{
		    int countDefault = 1;

		    if (entId == null)
		    {
		        if (OnlyManage)
		        {
		            return 1;
		        }

		        MessageBox.Show(diz.TrMsg("Errore nella lettura dell'entità!"), "CIVIL Design");

                return 0;
		    }

			// read pset
			if(psets.ContainsKey(ifctype))
			{
			    List<PropertySet> deserializedPset2 = psets[ifctype];

                CADDatoArrayMgd datapset = new CADDatoArrayMgd();

                entId.GetXData(BimRegApps.CD_BIM_PSET, datapset);

                if (datapset.GetCount() > 0)
                {
                    PropertySet curpset = null;
                    PropertySet newpset = null;

                    // Index 0 is the application name; the rest is pset headers, each followed by
                    // key and value pairs.
                    for (int i = 1; i < datapset.GetCount(); i++)
                    {
                        if (datapset[i].Tipo == 1000 && datapset[i].GetStringa() == "pset")
                        {
                            // The previous unknown set is complete once the next header starts, so
                            // it is added here; the last one is added after the loop.
                            if (newpset != null)
                            {
                                deserializedPset2.Add(newpset); // aggiungo il psetname
                            }

                            i++;
                            string psetname = datapset[i].GetStringa();
                            // After a header exactly one of curpset and newpset is set: the
                            // matching definition, or a new custom set for a name no definition
                            // has.
                            curpset = deserializedPset2.FirstOrDefault(t => t.Name == psetname);

                            if (curpset == null)
                            {
                                newpset = new PropertySet();
                                newpset.Name = psetname;
                                newpset.PreEditName = psetname;
                                newpset.IsCustom = true;
                                countDefault++;
                            }
                            else
                            {
                                newpset = null;
                            }
                        }
                        else if (curpset != null)
                        {
                            string key = datapset[i].GetStringa();

                            // A key that cannot be read as a string stops the load with 0; sets
                            // already added stay in the list.
                            if(key == null)
                            {
                                MessageBox.Show(diz.TrMsg("Errore nella lettura delle proprietà dell'entità!"), "CIVIL Design");
                                return 0;
                            }

                            // A key unknown to a defined set is skipped together with its value.
                            if (curpset.Values.ContainsKey(key))
                            {
                                i++;

                                // The stored group code decides the value type; text reading True
                                // or False is taken as a bool, whose value stays stored as text.
                                int tipo = datapset[i].Tipo;
                                if (tipo == 1000) // string
                                {
                                    curpset.Values[key].Type = typeof(string);
                                    curpset.Values[key].Value = datapset[i].GetStringa();

                                    if (datapset[i].GetStringa() == "True" || datapset[i].GetStringa() == "False")
                                    {
                                        curpset.Values[key].Type = typeof(bool);
                                    }
                                }
                                else if (tipo == 1070) // int
                                {
                                    curpset.Values[key].Type = typeof(int);
                                    curpset.Values[key].Value = datapset[i].GetIntero();
                                }
                                else if (tipo == 1040) // double
                                {
                                    curpset.Values[key].Type = typeof(double);
                                    curpset.Values[key].Value = datapset[i].GetDouble();
                                }
                            }
                            else
                                i++;
                        }
                        else if (newpset != null)
                        {
                            // For a new set the IFC type is guessed from the group code: True or
                            // False text as IfcBoolean, other text as IfcText, 1070 as IfcInteger
                            // and 1040 as IfcReal; a key repeated in the data keeps its first
                            // value.
                            string key = datapset[i].GetStringa();
                            i++;

                            int tipo = datapset[i].Tipo;
                            if (tipo == 1000) // string
                            {
                                string value = datapset[i].GetStringa();
                                if (value == "True" || value == "False")
                                {
                                    if (!newpset.Properties.ContainsKey(key))
                                    {
                                        newpset.Properties.Add(key, "IfcBoolean"); // forzatura, cancellando il json funziona dato che non è salvato il tipo!!!!
                                    }

                                    PropertyValue newpv = new PropertyValue();
                                    newpv.Type = typeof(bool);
                                    newpv.Value = value;
                                    if (!newpset.Values.ContainsKey(key))
                                    {
                                        newpset.Values.Add(key, newpv);
                                    }
                                }
                                else
                                {
                                    if (!newpset.Properties.ContainsKey(key))
                                    {
                                        newpset.Properties.Add(key, "IfcText"); // string default!
                                    }

                                    PropertyValue newpv = new PropertyValue();
                                    newpv.Type = typeof(string);
                                    newpv.Value = value;
                                    if (!newpset.Values.ContainsKey(key))
                                    {
                                        newpset.Values.Add(key, newpv);
                                    }
                                }
                            }
                            else if (tipo == 1070) // int
                            {
                                int value = datapset[i].GetIntero();

                                if (!newpset.Properties.ContainsKey(key))
                                {
                                    newpset.Properties.Add(key, "IfcInteger");
                                }

                                PropertyValue newpv = new PropertyValue();
                                newpv.Type = typeof(int);
                                newpv.Value = value;
                                if (!newpset.Values.ContainsKey(key))
                                {
                                    newpset.Values.Add(key, newpv);
                                }
                            }
                            else if (tipo == 1040) // double
                            {
                                double value = datapset[i].GetDouble();

                                if (!newpset.Properties.ContainsKey(key))
                                {
                                    newpset.Properties.Add(key, "IfcReal");
                                }

                                PropertyValue newpv = new PropertyValue();
                                newpv.Type = typeof(double);
                                newpv.Value = value;
                                if (!newpset.Values.ContainsKey(key))
                                {
                                    newpset.Values.Add(key, newpv);
                                }
                            }
                        }
                    }

                    if (newpset != null)
                    {
                        deserializedPset2.Add(newpset); // aggiungo l'ultimo pset
                    }
                }
            }

            // read qset
            if (qsets.ContainsKey(ifctype))
            {
                List<QuantitySet> qsetlist = qsets[ifctype];

                CADDatoArrayMgd dataqset = new CADDatoArrayMgd();

                // Quantity data follows the same header rules, but each field is a triple: key,
                // quantity name and value.
                entId.GetXData(BimRegApps.CD_BIM_QSET, dataqset);

                if (dataqset.GetCount() > 0)
                {
                    QuantitySet curqset = null;
                    QuantitySet newqset = null;

                    for (int i = 1; i < dataqset.GetCount(); i++)
                    {
                        if (dataqset[i].Tipo == 1000 && dataqset[i].GetStringa() == "qset")
                        {
                            if (newqset != null)
                            {
                                qsetlist.Add(newqset);
                            }

                            i++;
                            string qsetname = dataqset[i].GetStringa();
                            curqset = qsetlist.FirstOrDefault(t => t.Name == qsetname);

                            if (curqset == null)
                            {
                                newqset = new QuantitySet();
                                newqset.Name = qsetname;
                                newqset.PreEditName = qsetname;
                                newqset.IsCustom = true;
                                // New quantity sets count toward the same total as new property
                                // sets.
                                countDefault++;
                            }
                            else
                            {
                                newqset = null;
                            }
                        }
                        else if (curqset != null)
                        {
                            string key = dataqset[i].GetStringa();

                            if (key == null)
                            {
                                MessageBox.Show(diz.TrMsg("Errore nella lettura delle quantità dell'entità!"), "CIVIL Design");
                                return 0;
                            }

                            if (curqset.Values.ContainsKey(key))
                            {
                                // For a known set the stored name is skipped and only a real value
                                // replaces the slot; the definition's own quantity name stays.
                                i++; i++;
                                if (dataqset[i].Tipo == 1040)
                                {
                                    curqset.Values[key].Value = dataqset[i].GetDouble();
                                }
                            }
                            else
                            {
                                i++; i++;
                            }
                        }
                        else if (newqset != null)
                        {
                            // A new set takes both the quantity name and the value from the data;
                            // a repeated key keeps its first entry.
                            string key = dataqset[i].GetStringa();
                            i++;

                            string name = dataqset[i].GetStringa();
                            i++;

                            double value = dataqset[i].GetDouble();

                            if (!newqset.Quantities.ContainsKey(key))
                            {
                                newqset.Quantities.Add(key, name);
                            }

                            QuantityValue newpv = new QuantityValue();
                            newpv.Value = value;
                            if (!newqset.Values.ContainsKey(key))
                            {
                                newqset.Values.Add(key, newpv);
                            }
                        }
                    }

                    if (newqset != null)
                    {
                        qsetlist.Add(newqset);
                    }
                }
            }

            // Callers treat 0 as failure and a value above 1 as new custom sets to save.
            return countDefault;
		}

        /// <summary>
        /// Brings the stored data of each selected CD_BIM entity into line with the edited
        /// definitions of its own object type. Renamed sets get their new name, sets with no
        /// definition are dropped, changed fields are renamed or, when their type changed, dropped,
        /// and custom qsets with CD_ quantities are added where missing. Only custom sets are
        /// checked for renames, field changes and additions. An entity is rewritten only when
        /// something was counted as changed.
        /// </summary>
        public void UpdateAllEntitiesData()
        {
            CADDatoArrayMgd filtro = new CADDatoArrayMgd();
            filtro.Add(1001, BimRegApps.CD_BIM);

		    CADDatoArrayMgd entdef = new CADDatoArrayMgd();

            // The selection is filtered on the CD_BIM application, so each entity returned has the
            // type read from item 1 below.
            ieu.SSGetEntity(entdef, "_X", null, null, filtro, 10000);

            foreach (CADDatoArrayMgd.CADDato dato in entdef)
            {
                IEntityIDMgd newent = dato.GetEntityID();

                CADDatoArrayMgd entinfo = new CADDatoArrayMgd();
                newent.GetXData(BimRegApps.CD_BIM, entinfo);

                int typeobj = entinfo[1].GetIntero();

                // Entities of type 0 have no defined object and are skipped.
                if (typeobj == 0)
                    continue;

                // The class comes from each entity's own type, unlike SaveEntityData, which uses
                // ObjType.
                string ifcClass = CdObjectsManager.GetObjectIfcClass(typeobj);

                if (psets.ContainsKey(ifcClass))
                {
                    int change = 0;
                    // controllo se qualche prop o pset è stato modificato
                    CADDatoArrayMgd xdataEntity = new CADDatoArrayMgd();
                    newent.GetXData(BimRegApps.CD_BIM_PSET, xdataEntity);

                    // Only custom sets are compared for renames and field changes, because only
                    // they are edited and saved as __Custom files.
                    List<PropertySet> list = psets[ifcClass].Where(t => t.IsCustom).ToList(); // per ogni pset controllo i dati per ogni entità selezionata

                    foreach (PropertySet pset in list)
                    {
                        // Renames run before the existence check below, so a renamed set is found
                        // under its new name and not marked as erased; sets with an empty
                        // PreEditName are left out.
                        if (pset.PreEditName != "" && pset.Name != pset.PreEditName)
                        {
                            for (int i = 1; i < xdataEntity.GetCount(); i++)
                            {
                                if (xdataEntity[i].Tipo == 1000 && xdataEntity[i].GetStringa() == "pset")
                                {
                                    i++;
                                    if (xdataEntity[i].GetStringa() == pset.PreEditName)
                                    {
                                        xdataEntity[i].Set(pset.Name);
                                        change++;
                                    }
                                }
                            }
                        }
                    }

                    // Every stored set name, custom or standard, that no definition of the class
                    // still has is overwritten with ERASED.
                    for (int i = 1; i < xdataEntity.GetCount(); i++)
                    {
                        if (xdataEntity[i].Tipo == 1000 && xdataEntity[i].GetStringa() == "pset")
                        {
                            i++;
                            string nome = xdataEntity[i].GetStringa(); // controllo se il pset esiste ancora
                            if (psets[ifcClass].FirstOrDefault(t => t.Name == nome) == null)
                            {
                                xdataEntity[i].Set(ERASED);
                                change++;
                            }
                        }
                    }

                    foreach (PropertySet pset in list)
                    {
                        if (pset.Changes.Count > 0) // sia eliminazioni che cambi di campo
                        {
                            // The walk steps over each header and set name, then reads a key and
                            // skips its value.
                            for (int i = 1; i < xdataEntity.GetCount(); i++)
                            {
                                if (xdataEntity[i].Tipo == 1000 && xdataEntity[i].GetStringa() == "pset")
                                {
                                    i++; // skip
                                }
                                else
                                {
                                    string campo = xdataEntity[i].GetStringa();
                                    // A change is looked up by the original field name; a rename
                                    // is written first and then replaced by ERASED_FIELD when the
                                    // type also changed, so a retyped field is always dropped.
                                    Modification m = pset.Changes.FirstOrDefault(t => t.OriginalField == campo);

                                    if (m != null)
                                    {
                                        if (m.ModifiedField != null) // cambio campo
                                        {
                                            xdataEntity[i].Set(m.ModifiedField);
                                            change++;
                                        }
                                        if (m.OriginalType != m.ModifiedType) // cambio tipo...erasing field => destroy the key!
                                        {
                                            xdataEntity[i].Set(ERASED_FIELD);
                                            change++;
                                        }

                                    }

                                    i++; // skip value
                                }
                            }
                        }
                    }

                    // check dei campi eliminati
                    CADDatoArrayMgd newdatapset = new CADDatoArrayMgd();
                    // skip stays true from an ERASED set's header up to the next header, dropping
                    // the whole set; item 0, the application name with group 1001, is copied as it
                    // is.
                    bool skip = false;
                    
                    for (int i = 0; i < xdataEntity.GetCount(); i++)
                    {
                        if (xdataEntity[i].Tipo == 1000 && xdataEntity[i].GetStringa() == "pset")
                        {
                            if (xdataEntity[i+1].GetStringa() == ERASED)  // se è cancellato salto tutto il pset
                            {
                                skip = true;
                            }
                            else
                            {
                                skip = false;
                            }
                        }

                        if (!skip)
                        {
                            int tipo = xdataEntity[i].Tipo;

                            // An ERASED_FIELD key is dropped together with the value after it.
                            if (tipo == 1000 && xdataEntity[i].GetStringa() == ERASED_FIELD)
                            {
                                i++; // skip (eliminato in quanto il tipo è cambiato e la chiave in quanto tale è cambiata)
                                // vedi editProperty in form.cs per ottenere il nuovo valore modificato per tipo... LIMITAZIONE!
                            }
                            else if (tipo == 1000 || tipo == 1001) // string
                            {
                                newdatapset.Add(xdataEntity[i].Tipo, xdataEntity[i].GetStringa());
                            }
                            else if (tipo == 1070) // int
                            {
                                newdatapset.Add(xdataEntity[i].Tipo, xdataEntity[i].GetIntero());
                            }
                            else // double
                            {
                                newdatapset.Add(xdataEntity[i].Tipo, xdataEntity[i].GetDouble());
                            }
                        }

                    }

                    // The data is replaced only when at least one edit was counted and something
                    // is left to write.
                    if(newdatapset.GetCount() > 0 && change > 0) // modifiche applicate
                        newent.SetXData(newdatapset);

                }

                if (qsets.ContainsKey(ifcClass))
                {
                    int change = 0;
                    // controllo se qualche quantity o qset è stato modificato
                    CADDatoArrayMgd xdataEntityq = new CADDatoArrayMgd();
                    newent.GetXData(BimRegApps.CD_BIM_QSET, xdataEntityq);

                    List<QuantitySet> qsetlist = qsets[ifcClass].Where(t => t.IsCustom).ToList(); // per ogni qset controllo i dati per ogni entità selezionata
                    
                    // An entity with no quantity data gets one built from the custom qsets that
                    // have CD_ quantities, holding only those quantities with CDQ as value, and it
                    // is written at once; qsets without CD_ quantities are not added.
                    if (xdataEntityq.GetCount() == 0) // creazione xdata da zero (Esempio vertici alla prima modifica)
                    {
                        List<QuantitySet> newqset = qsetlist.Where(t => t.Quantities.Count(u => u.Value.Contains("CD_")) > 0).ToList();
                        if (newqset.Count > 0)
                        {
                            xdataEntityq.Add(1001, BimRegApps.CD_BIM_QSET);
                            foreach (QuantitySet item in newqset)
                            {
                                xdataEntityq.Add(1000, "qset");
                                xdataEntityq.Add(1000, item.Name);

                                foreach (var item2 in item.Quantities)
                                {
                                    if (item2.Value.Contains("CD_"))
                                    {
                                        xdataEntityq.Add(1000, item2.Key);
                                        xdataEntityq.Add(1000, item2.Value);
                                        xdataEntityq.Add(1040, CDQ);
                                    }
                                }
                            }
                            newent.SetXData(xdataEntityq);
                        }
                    }
                    else
                    { 
                        foreach (QuantitySet qset in qsetlist)
                        {
                            // Renames work as for property sets; this walk starts at item 0, the
                            // application name, which never reads as qset.
                            if (qset.PreEditName != "" && qset.Name != qset.PreEditName)
                            {
                                for (int i = 0; i < xdataEntityq.GetCount(); i++)
                                {
                                    if (xdataEntityq[i].Tipo == 1000 && xdataEntityq[i].GetStringa() == "qset")
                                    {
                                        i++; // skip
                                        if (xdataEntityq[i].GetStringa() == qset.PreEditName)
                                        {
                                            xdataEntityq[i].Set(qset.Name);
                                            change++;
                                        }
                                    }
                                }
                            }
                        }   

                        // A custom qset missing from the entity is appended with its CD_
                        // quantities; its header is added even when it has none, but only added
                        // quantities count as a change.
                        foreach (QuantitySet qset in qsetlist)
                        {
                            bool found = false;
                            for (int i = 1; i < xdataEntityq.GetCount(); i++)
                            {
                                if (xdataEntityq[i].Tipo == 1000 && xdataEntityq[i].GetStringa() == "qset" && xdataEntityq[i+1].GetStringa() == qset.Name)
                                {
                                    found = true;
                                    break;
                                }
                            }

                            if (!found)
                            {
                                xdataEntityq.Add(1000, "qset");
                                xdataEntityq.Add(1000, qset.Name);

                                foreach (var item2 in qset.Quantities)
                                {
                                    if (item2.Value.Contains("CD_"))
                                    {
                                        xdataEntityq.Add(1000, item2.Key);
                                        xdataEntityq.Add(1000, item2.Value);
                                        xdataEntityq.Add(1040, CDQ);
                                        change++;
                                    }
                                }
                            }
                        }
                        
                        // Qsets that no definition still has are marked ERASED; qsets just
                        // appended come from the definitions, so they survive.
                        for (int i = 0; i < xdataEntityq.GetCount(); i++)
                        {
                            if (xdataEntityq[i].Tipo == 1000 && xdataEntityq[i].GetStringa() == "qset")
                            {
                                i++; // skip
                                string nome = xdataEntityq[i].GetStringa(); // controllo se il qset esiste ancora
                                if (qsets[ifcClass].FirstOrDefault(t => t.Name == nome) == null) 
                                {
                                    xdataEntityq[i].Set(ERASED);
                                    change++;
                                }
                            }
                        }

                        foreach (QuantitySet qset in qsetlist)
                        {
                            if (qset.Changes.Count > 0) // sia eliminazioni che cambi di campo
                            {
                                // Entries here are triples, so after each key both the quantity
                                // name and the value are skipped.
                                for (int i = 1; i < xdataEntityq.GetCount(); i++)
                                {
                                    if (xdataEntityq[i].Tipo == 1000 && xdataEntityq[i].GetStringa() == "qset")
                                    {
                                        i++; // skip
                                    }
                                    else
                                    {
                                        string campo = xdataEntityq[i].GetStringa();
                                        Modification m = qset.Changes.FirstOrDefault(t => t.OriginalField == campo);

                                        if (m != null)
                                        {
                                            if (m.ModifiedField != null) // cambio campo
                                            {
                                                xdataEntityq[i].Set(m.ModifiedField);
                                                change++;
                                            }
                                            if (m.OriginalType != m.ModifiedType) // cambio tipo...erasing field => destroy the key!
                                            {
                                                xdataEntityq[i].Set(ERASED_FIELD);
                                                change++;
                                            }

                                        }
                                        i++; // skip value
                                        i++; // skip value
                                    }
                                }
                            }
                        }

                        // check dei campi eliminati
                        CADDatoArrayMgd newdataqset = new CADDatoArrayMgd();
                        // Same rebuild as for property data, except that an ERASED_FIELD key drops
                        // the quantity name and value that follow it.
                        bool skip = false;
                        for (int i = 0; i < xdataEntityq.GetCount(); i++)
                        {
                            if (xdataEntityq[i].Tipo == 1000 && xdataEntityq[i].GetStringa() == "qset")
                            {
                                if (xdataEntityq[i + 1].GetStringa() == ERASED)  // se è cancellato salto tutto il qset
                                {
                                    skip = true;
                                }
                                else
                                {
                                    skip = false;
                                }
                            }

                            if (!skip)
                            {
                                int tipo = xdataEntityq[i].Tipo;

                                if (tipo == 1000 && xdataEntityq[i].GetStringa() == ERASED_FIELD)
                                {
                                    i++; // skip (eliminato in quanto il tipo è cambiato e la chiave in quanto tale è cambiata)
                                    i++;
                                    // vedi editProperty in form.cs per ottenere il nuovo valore modificato per tipo... LIMITAZIONE!
                                }
                                else if (tipo == 1000 || tipo == 1001) // string
                                {
                                    newdataqset.Add(xdataEntityq[i].Tipo, xdataEntityq[i].GetStringa());
                                }
                                else if (tipo == 1070) // int
                                {
                                    newdataqset.Add(xdataEntityq[i].Tipo, xdataEntityq[i].GetIntero());
                                }
                                else // double
                                {
                                    newdataqset.Add(xdataEntityq[i].Tipo, xdataEntityq[i].GetDouble());
                                }
                            }
                        }

                        // As with property data, the quantity data is replaced only when a change
                        // was counted.
                        if (newdataqset.GetCount() > 0 && change > 0) // modifiche applicate
                            newent.SetXData(newdataqset);
                    }
                }
            }
        }

        #endregion
        
        #endregion
    }
}
