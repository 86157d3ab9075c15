/*
 * Imports a rail survey from a delimited text file and draws each surveyed point as a block
 * reference in the current CAD drawing. Manage collects the file path, the cant threshold and
 * three layer names from ImportForm. ReadCSVFile then turns each data row into a left, an axis and
 * a right GedoPoint, and CreatePoints draws each list on its own set of six layers. Drawing
 * settings (elevation mode, text height, X scale) are read from project variables by
 * GetCDVariables into instance fields before each list and each point, and DisegnaCDPunto relies
 * on that call having succeeded.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using Microsoft.VisualBasic.FileIO;
using Quatania.CADFactoryMgd;
using Quatania.CADInterfaceMgd;
using Quatania.GenericDatoMgd;
using Quatania.CDTranslatorMgd;
using Quatania.ProjectManager;

namespace RailDataImport
{
    class ImportMgr
    {
        /// <summary>
        /// Table type passed to FindTableRecord to look up the point block definition by name.
        /// </summary>
        private const int TableTypeBlock = 10053;
        /// <summary>
        /// Keys for the CADDatoArrayMgd entries used when drawing the block and reading or writing
        /// its attributes: insertion point, scale, layer, attribute tag and attribute value.
        /// </summary>
        private const int CodeInsertPoint = 10;
        private const int CodeScaleFactor = 41;
        private const int CodeLayerName = 8;
        private const int CodeAttributeTag = 2;
        private const int CodeAttributeValue = 1;
        /// <summary>
        /// TipoFisico value that marks a string entry when GetCDVariables scans the "obj" array for
        /// the "Scala X" label.
        /// </summary>
        private const int TipoFisicoStringa = 3;

        /// <summary>
        /// Translates the warning texts shown by SetDecimals, GetCDVariables and the message boxes
        /// below.
        /// </summary>
        IDizionarioMgd _diz = IDizionarioFactoryMgd.getFactory().getDizionario("RailDataImport.dll");

        /// <summary>
        /// Filled by ReadCSVFile with one entry per data row, so the three lists stay parallel and
        /// share name, code, chainage and line name at each index.
        /// </summary>
        private List<GedoPoint> _left = new List<GedoPoint>();
        private List<GedoPoint> _center = new List<GedoPoint>();
        private List<GedoPoint> _right = new List<GedoPoint>();
        private string _fullpathname;
        /// <summary>
        /// Cant threshold from the form; GetCenterElev adds half the row's cant to the axis
        /// elevation only when the cant is below this value.
        /// </summary>
        private double user_cant = 0.0;

        private string _left_layer;
        private string _center_layer;
        private string _right_layer;

        /// <summary>
        /// simbolo defaults to "1" and is the text written into the PUNTO0 attribute of every drawn
        /// point.
        /// </summary>
        private string prefisso = "", suffiffo = "", simbolo = "1", codice = "", descrizione = "";

        /// <summary>
        /// Only NumberDecimalDigits is used, as storage for the number of decimals. A new
        /// NumberFormatInfo starts at 2, so elevations and chainages show 2 decimals unless
        /// SetDecimals has stored the CDCARDECQ value.
        /// </summary>
        private NumberFormatInfo _provider = new NumberFormatInfo();

        /// <summary>
        /// Copy of the CDQPUNTI variable; "0" means points are inserted at z = 0 while the
        /// elevation is still shown as text.
        /// </summary>
        private string CDQPUNTIvar = "";
        /// <summary>
        /// Copy of CDCARHTES, the point text height. The 1.8 stays in use when the variable returns
        /// other than exactly one value.
        /// </summary>
        private double CDCARHTESvar = 1.8;
        /// <summary>
        /// Kept as text and parsed in DisegnaCDPunto; it holds the entry that follows "Scala X" in
        /// the "obj" variable.
        /// </summary>
        private string scalaXvar = "";

        public string Fullpathname
        {
            get { return _fullpathname; }
            set { _fullpathname = value; }
        }

        public double User_cant
        {
            get { return user_cant; }
            set { user_cant = value; }
        }
        public string Left_layer
        {
            get { return _left_layer; }
            set { _left_layer = value; }
        }

        public string Center_layer
        {
            get { return _center_layer; }
            set { _center_layer = value; }
        }

        public string Right_layer
        {
            get { return _right_layer; }
            set { _right_layer = value; }
        }

        public string Prefisso
        {
            get { return prefisso; }
            set { prefisso = value; }
        }

        public string Suffiso
        {
            get { return suffiffo; }
            set { suffiffo = value; }
        }
        public string Simbolo
        {
            get { return simbolo; }
            set { simbolo = value; }
        }
        public string Codice
        {
            get { return codice; }
            set { codice = value; }
        }
        public string Descrizione
        {
            get { return descrizione; }
            set { descrizione = value; }
        }

        /// <summary>
        /// Returns false when the dialog is cancelled or the file yields no data row. Otherwise it
        /// returns the result of the last CreatePoints call, the one for the right-hand list.
        /// </summary>
        public bool Manage()
        {

            bool retval = false;

            ImportForm frm = new ImportForm();
            if (frm.ShowDialog() == DialogResult.OK)
            {

                Cursor.Current = Cursors.WaitCursor;

                Fullpathname = frm.Fullpathname;
                User_cant = frm.Mincant;
                Left_layer = frm.Left_lay;
                Center_layer = frm.Center_lay;
                Right_layer = frm.Right_lay;

                // The lists are fields, so points added here stay in them after the call.
                if (ReadCSVFile(_fullpathname, User_cant, _left, _center, _right))
                {
                    retval = CreatePoints(_left, Left_layer);
                    retval = CreatePoints(_center, Center_layer);
                    retval = CreatePoints(_right, Right_layer);
                }

                Cursor.Current = Cursors.Default;

            }

            return retval;

        }

        /// <summary>
        /// Returns false if the project variables cannot be read or the list is empty. Otherwise it
        /// returns the result of the last point drawn. The layers are created before any point, so
        /// every layer name DisegnaCDPunto assigns already exists.
        /// </summary>
        public bool CreatePoints(List<GedoPoint> pts, string layername)
        {
            bool retval = false;

            if (GetCDVariables() == 0)
                return false;

            CreaLayerPuntiTopo(layername);

            foreach(GedoPoint pt in pts)
            {
                retval = DisegnaCDPunto(pt, layername);
            }

            return retval;
        }

        /// <summary>
        /// Re-reads the project variables for every point and returns false, without drawing, when
        /// that fails. Scale example: X scale "500" with text height 1.8 gives 500 * 1.8 / 1000 =
        /// 0.9, applied to the block's X and Y while Z stays 1.
        /// </summary>
        public bool DisegnaCDPunto(GedoPoint pt, string NomePianoQuotato)
        {
            if (GetCDVariables() == 0)
                return false;

            Point3DMgd ptins = new Point3DMgd();
            ptins.x = pt._x;
            ptins.y = pt._y;
            ptins.z = pt._z;

            if (CDQPUNTIvar == "0")
                ptins.z = 0.0;

            double scale = Convert.ToDouble(scalaXvar) * CDCARHTESvar / 1000.0;

            // These six names must match the ones CreaLayerPuntiTopo creates; each attribute of
            // the block is moved to its own layer.
            string layer_pt = "CD-PX-" + NomePianoQuotato + "-PUNTO";
            string layer_symb = "CD-PX-" + NomePianoQuotato + "-S";
            string layer_name = "CD-PX-" + NomePianoQuotato + "-N";
            string layer_elev = "CD-PX-" + NomePianoQuotato + "-Q";
            string layer_code = "CD-PX-" + NomePianoQuotato + "-C";
            string layer_stake = "CD-PX-" + NomePianoQuotato + "-D";

            IEntityUtilsMgd entityUtils = CADFactory.GetEntityUtils();
            ITableUtilsMgd tableUtils = CADFactory.GetTableUtils();

            // Disegna il punto
            ITableRecordIDMgd blockRecordID = null;
            tableUtils.FindTableRecord(out blockRecordID, TableTypeBlock, "CD-PX-PUNTO", (IDatabaseMgd)null);

            CADDatoArrayMgd filter = new CADDatoArrayMgd();
            filter.Add(CodeInsertPoint, ptins);
            filter.Add(CodeScaleFactor, new Point3DMgd(scale, scale, 1.0));
            filter.Add(CodeLayerName, layer_pt);

            IBlockRefIDMgd block = null;
            entityUtils.DrawBlockRef(out block, blockRecordID, filter, (ITableRecordIDMgd)null);

            // Requests tag, value and layer for every attribute of the new block; the three
            // returned arrays are indexed in parallel, so index i refers to the same attribute in
            // each.
            CADDatoArrayMgd tagarray = new CADDatoArrayMgd();
            tagarray.Add(CodeAttributeTag);
            tagarray.Add(CodeAttributeValue);
            tagarray.Add(CodeLayerName);
            block.GetAttributes(tagarray);

            CADDatoArrayMgd tagValues = tagarray.GetArray(CodeAttributeTag);
            CADDatoArrayMgd attribValues = tagarray.GetArray(CodeAttributeValue);
            CADDatoArrayMgd layersValues = tagarray.GetArray(CodeLayerName);

            // Attributes whose tag matches none of the five cases keep the values the block gave
            // them.
            for (int i = 0; i < tagValues.GetCount(); i++)
            {
                CADDatoArrayMgd.CADDato tag = tagValues[i];
                if (tag.GetStringa() == "PUNTO0")
                {
                    attribValues[i].Set(this.simbolo);
                    layersValues[i].Set(layer_symb);
                }
                else if (tag.GetStringa() == "PUNTO1")
                {
                    attribValues[i].Set(pt._name);
                    layersValues[i].Set(layer_name);
                }
                else if (tag.GetStringa() == "PUNTO4")
                {
                    // Both branches display the surveyed elevation: when CDQPUNTI is "0" only
                    // ptins.z was zeroed, so pt._z is used; otherwise ptins.z still equals pt._z.
                    // Example with 3 decimals: 12.34567 becomes "12.346".
                    double z = 0.0;
                    if (CDQPUNTIvar == "0")
                    {
                        z = Math.Round(pt._z, GetDecimals());
                        string fmtQ = "F" + GetDecimals();
                        attribValues[i].Set(z.ToString(fmtQ, System.Globalization.CultureInfo.InvariantCulture));
                        layersValues[i].Set(layer_elev);
                    }
                    else
                    {
                        z = Math.Round(ptins.z, GetDecimals());
                        string fmtQ = "F" + GetDecimals();
                        attribValues[i].Set(z.ToString(fmtQ, System.Globalization.CultureInfo.InvariantCulture));
                        layersValues[i].Set(layer_elev);
                    }
                }
                else if (tag.GetStringa() == "PUNTO5")
                {
                    attribValues[i].Set(pt._code);
                    layersValues[i].Set(layer_code);
                }
                else if (tag.GetStringa() == "PUNTO6")
                {
                    double chainage = Math.Round(pt._chainage, GetDecimals());
                    string fmtCh = "F" + GetDecimals();
                    attribValues[i].Set(chainage.ToString(fmtCh, System.Globalization.CultureInfo.InvariantCulture));
                    layersValues[i].Set(layer_stake);
                }
            }

            // The changed values and layers only reach the drawing through this call.
            block.SetAttributes(tagarray);

            return true;

        }

        /// <summary>
        /// The six layers are named "CD-PX-" + name + one of PUNTO, S, N, Q, C, D, and an empty
        /// order array is passed for each.
        /// </summary>
        public void CreaLayerPuntiTopo(string nomePianoQuotato)
        {
            ITableUtilsMgd tableUtils = CADFactory.GetTableUtils();
            CADDatoArrayMgd layorder = new CADDatoArrayMgd();

            // Crea i layer dei punti topo
            ILayerIDMgd layerID = null;
            tableUtils.AddLayer(out layerID, ("CD-PX-" + nomePianoQuotato + "-PUNTO"), layorder, (IDatabaseMgd)null);
            tableUtils.AddLayer(out layerID, ("CD-PX-" + nomePianoQuotato + "-S"), layorder, (IDatabaseMgd)null);
            tableUtils.AddLayer(out layerID, ("CD-PX-" + nomePianoQuotato + "-N"), layorder, (IDatabaseMgd)null);
            tableUtils.AddLayer(out layerID, ("CD-PX-" + nomePianoQuotato + "-Q"), layorder, (IDatabaseMgd)null);
            tableUtils.AddLayer(out layerID, ("CD-PX-" + nomePianoQuotato + "-C"), layorder, (IDatabaseMgd)null);
            tableUtils.AddLayer(out layerID, ("CD-PX-" + nomePianoQuotato + "-D"), layorder, (IDatabaseMgd)null);
        }

        /// <summary>
        /// Restituisce la quota dell'asse, così com'è calcolata da GEDO, e cioè prendendo la quota
        /// di destra se quella sinistra è maggiore di quella destra
        /// </summary>
        public double GetCenterElev(double user_cant, string curcant, double leftelev, double rightelev)
        {
            // Example: left 10.20, right 10.05 and cant "0.06" with a threshold of 0.10 give 10.05
            // + 0.03 = 10.08. With cant "0.12" the result is 10.05.
            double currentcant = 0.0;
            double ref_elev = 0.0;
            double center_elev = 0.0;

            //Devo prendere la quota minore fra le 2
            if (leftelev >= rightelev)
                ref_elev = rightelev;
            else
                ref_elev = leftelev;

            // A cant text that does not parse leaves currentcant at 0, so with a positive
            // threshold the result is the lower rail elevation.
            double.TryParse(curcant, out currentcant);

            if (currentcant >= user_cant)
                center_elev = ref_elev;
            else
                center_elev = ref_elev + (currentcant / 2);

            return center_elev;
        }

        /// <summary>
        /// Recupera il numero di decimali con il quale viene mostrata la quota dei punti topo
        /// dalla variabile di CIVIL Design CDCARDECQ
        /// </summary>
        public void SetDecimals()
        {
            // The value is stored only when the variable returns exactly one entry; any other
            // count leaves the decimals unchanged and shows no message.
            CADDatoArrayMgd arr = new CADDatoArrayMgd();
            if (CDProjectManager.Utils().GetSym("CDCARDECQ", arr) != 0)
            {
                if (arr.GetCount() == 1)
                    _provider.NumberDecimalDigits = arr[0].GetIntero();
            }

            else
            {
                MessageBox.Show(_diz.TrMsg("Errore nella lettura delle Variabili di CIVIL Design!"), _diz.TrMsg("Attenzione!"));
                return;
            }
        }

        public int GetDecimals()
        {
            return _provider.NumberDecimalDigits;
        }

        /// <summary>
        /// Returns 1 on success and 0 after showing a warning when any of the three variables
        /// cannot be read. A variable that returns other than one value keeps its previous field
        /// value.
        /// </summary>
        private int GetCDVariables()
        {
            CADDatoArrayMgd arr = new CADDatoArrayMgd();
            if (CDProjectManager.Utils().GetSym("CDQPUNTI", arr) != 0)
            {
                if (arr.GetCount() == 1)
                {
                    CDQPUNTIvar = arr[0].GetStringa();
                }
            }
            else
            {
                MessageBox.Show(_diz.TrMsg("Errore nella lettura delle Variabili di CIVIL Design!"), _diz.TrMsg("Attenzione!"));
                return 0;
            }

            // Altezza testo punti topo
            arr.Clear();
            if (CDProjectManager.Utils().GetSym("CDCARHTES", arr) != 0)
            {
                if (arr.GetCount() == 1)
                {
                    CDCARHTESvar = arr[0].GetDouble();
                }
            }
            else
            {
                MessageBox.Show(_diz.TrMsg("Errore nella lettura delle Variabili di CIVIL Design!"), _diz.TrMsg("Attenzione!"));
                return 0;
            }

            // Scala X del CD
            arr.Clear();
            // The "obj" variable is a flat list; the entry right after the string "Scala X"
            // becomes scalaXvar. If the label is missing or is the last entry, scalaXvar is not
            // changed.
            if (CDProjectManager.Utils().GetSym("obj", arr) != 0)
            {
                int flag = 0;
                for (int i = 0; i < arr.GetCount(); i++)
                {
                    if (flag == 1)
                    {
                        scalaXvar = arr[i].GetStringa();
                        break;
                    }

                    if (arr[i].TipoFisico == TipoFisicoStringa && arr[i].GetStringa() == "Scala X")
                        flag = 1;
                }
            }

            else
            {
                MessageBox.Show(_diz.TrMsg("Errore nella lettura delle Variabili di CIVIL Design!"), _diz.TrMsg("Attenzione!"));
                return 0;
            }

            return 1;
        }

        /// <summary>
        /// Legge il file CSV del rilievo e riempie le liste dei punti di sinistra, asse e destra
        /// </summary>
        public bool ReadCSVFile(string filepathname, double user_cant, List<GedoPoint> left, List<GedoPoint> center, List<GedoPoint> right)
        {
            bool retval = false;
            try
            {
                // Lines before the header are read whole and skipped. The header line sets the
                // delimiter, which is the character right after "NAME"/"NOME" or "PRENOM"; for
                // example "Name;Code;..." gives ";".
                TextFieldParser parser = new TextFieldParser(filepathname);
                parser.TextFieldType = FieldType.Delimited;
                string delim = "";
                bool isHeaderDone = false;
                while (!parser.EndOfData)
                {
                    if (isHeaderDone)
                    {
                        //Processing row
                        parser.SetDelimiters(new string[] { delim });
                        string[] fields = parser.ReadFields();

                        //Record sinistra
                        retval = true;
                        double tmp = 0.0, chain = 0.0;
                        GedoPoint left_pt = new GedoPoint();
                        // Row layout: 0 name, 1 code, 2-4 left x/y/z, 5-6 axis x/y, 8-10 right
                        // x/y/z, 11 cant, 13 chainage, 14 line name. A row with fewer than 15
                        // fields throws, and the catch below reports it. Numbers that fail to
                        // parse become 0.
                        left_pt._name = fields[0];
                        left_pt._code = fields[1];
                        double.TryParse(fields[2], out tmp);
                        left_pt._x = tmp;
                        double.TryParse(fields[3], out tmp);
                        left_pt._y = tmp;
                        double.TryParse(fields[4], out tmp);
                        left_pt._z = tmp;
                        double left_elev = left_pt._z;
                        left_pt._linename = fields[14];
                        double.TryParse(fields[13], out chain);
                        left_pt._chainage = chain;
                        left.Add(left_pt);

                        //Record destra
                        tmp = 0.0;
                        GedoPoint right_pt = new GedoPoint();
                        right_pt._name = fields[0];
                        right_pt._code = fields[1];
                        double.TryParse(fields[8], out tmp);
                        right_pt._x = tmp;
                        double.TryParse(fields[9], out tmp);
                        right_pt._y = tmp;
                        double.TryParse(fields[10], out tmp);
                        right_pt._z = tmp;
                        double right_elev = right_pt._z;
                        right_pt._linename = fields[14];
                        right_pt._chainage = chain;
                        right.Add(right_pt);

                        //Record asse
                        GedoPoint center_pt = new GedoPoint();
                        center_pt._name = fields[0];
                        center_pt._code = fields[1];
                        double.TryParse(fields[5], out tmp);
                        center_pt._x = tmp;
                        double.TryParse(fields[6], out tmp);
                        center_pt._y = tmp;

                        // The axis elevation is derived from the two rail elevations and the cant
                        // rather than read from the file.
                        center_pt._z = GetCenterElev(user_cant, fields[11], left_elev, right_elev);
                        center_pt._linename = fields[14];
                        center_pt._chainage = chain;
                        center.Add(center_pt);
                    }
                    else
                    {
                        string rowHeader = parser.ReadLine();
                        string upperHeader = (rowHeader ?? "").ToUpper();
                        if (upperHeader.StartsWith("NAME")
                            || upperHeader.StartsWith("NOME"))
                        {
                            delim = rowHeader.Substring(4, 1);
                            isHeaderDone = true;
                        }
                        else if (upperHeader.StartsWith("PRENOM"))
                        {
                            delim = rowHeader.Substring(6, 1);
                            isHeaderDone = true;
                        }
                    }
                }

                parser.Close();
            }
            catch (Exception e)
            {
                // Points added before the failing row remain in the lists.
                MessageBox.Show(e.Message);
            }

            return retval;

        }

        /// <summary>
        /// Restituisce il nome della linea letto dalla riga successiva all'intestazione del file CSV
        /// </summary>
        public bool GetLineName(string filepathname, out string linename)
        {
            bool retval = false;
            linename = "";

            try
            {
                TextFieldParser parser = new TextFieldParser(filepathname);
                parser.TextFieldType = FieldType.Delimited;
                string delim = "";
                // Every line of the file is read. Each header-like line resets the result, so the
                // name comes from the row after the last such line. The method returns false if no
                // header is found.
                while (!parser.EndOfData)
                {
                    string rowHeader = parser.ReadLine();
                    string upperHeader = (rowHeader ?? "").ToUpper();
                    // The header is recognised as in ReadCSVFile; the line name comes from field
                    // 14 of the row that follows the header.
                    if (upperHeader.StartsWith("NAME") || upperHeader.StartsWith("NOME") || upperHeader.StartsWith("PRENOM"))
                    {
                        // Example: a header starting with "PRENOM," gives ",". One starting with
                        // "NAME;" gives ";".
                        delim = rowHeader.Substring(upperHeader.StartsWith("PRENOM") ? 6 : 4, 1);
                        parser.SetDelimiters(new string[] { delim });
                        string[] fields = parser.ReadFields();
                        linename = fields[14];
                        retval = true;
                    }
                }

                parser.Close();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }

            return retval;

        }


    }

    /// <summary>
    /// Struttura usata per gestire un punto dei 3 assi che costituiscono il rilievo.
    /// Viene restituita dalla funzione ReadCSVFile
    /// </summary>
    public class GedoPoint
    {
        public string _name;
        public string _code;
        public double _chainage;
        public double _x;
        public double _y;
        public double _z;
        public string _linename;

        /// <summary>
        /// Defaults to empty strings and zeros, so the values stay defined for any field the import
        /// does not set.
        /// </summary>
        public GedoPoint()
        {
            _name = _code = _linename = "";
            _chainage = _x = _y = _z = 0.0;
        }
    }

}
