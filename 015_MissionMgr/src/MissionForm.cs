/*
 * Hosts a drone survey mission. A two-column table of fields and combos mirrors a MissionDataMgr,
 * and each button runs one step on it. Leggi copies the fields into the model and recomputes the
 * ground photo size, so most steps call it first, while Scrivi copies the model back into the
 * fields. The steps build on state stored in _data: the area and a direction feed Rotta, and the
 * route feeds Fotogrammi, Rotta3D, Tratte, Inverti and Esporta, with DrawCad drawing the results.
 * Results appear as text in textRisultati and warnings as message boxes.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Quatania.CADInterfaceMgd;
using Quatania.CDTranslatorMgd;
using Quatania.GenericDatoMgd;

namespace MissionMgr
{
    /// <summary>
    /// Finestra della missione: i dati di camera, volo e layer, e un pulsante per ogni operazione
    /// (calcoli, area e direzione, rotta, fotogrammi, rotta 3D, tratte, inversione, rotta
    /// esistente, immagini del rilievo, esportazione, salva e apri).
    /// </summary>
    public class MissionForm : Form
    {
        public const string BLOCCO = "CD-FOTOGRAMMA";
        public const string APPNAME = "CD-CIVIL_DESIGN-CD-MS";
        /// <summary>
        /// Lateral overlap choices. comboSovrapp's index maps directly into this array, and the
        /// default index 5 selects 0.6.
        /// </summary>
        private static readonly double[] _sovrapposizioni = { 0.1, 0.2, 0.3, 0.4, 0.5, 0.6, 0.7, 0.8 };
        /// <summary>
        /// Aspect ratios in the same order as comboFormato's items: 4:3, 3:2 and 16:9.
        /// </summary>
        private static readonly Combodata[] _formati = { new Combodata(4, 3), new Combodata(3, 2), new Combodata(16, 9) };

        private IDizionarioMgd _diz;
        private MissionDataMgr _data;
        /// <summary>
        /// Kept across calls and passed by ref to DrawPhotoRects, together with _solidi.
        /// </summary>
        private List<IPolylineIDMgd> _rettangoli = new List<IPolylineIDMgd>();
        private List<IEntityIDMgd> _solidi = new List<IEntityIDMgd>();
        /// <summary>
        /// Text boxes by name, filled by Campo. Testo and Numero look fields up here, so an unknown
        /// name throws KeyNotFoundException.
        /// </summary>
        private readonly Dictionary<string, TextBox> _campi = new Dictionary<string, TextBox>();
        private ComboBox comboFormato = new ComboBox { Name = "comboFormato", DropDownStyle = ComboBoxStyle.DropDownList };
        private ComboBox comboSovrapp = new ComboBox { Name = "comboSovrapp", DropDownStyle = ComboBoxStyle.DropDownList };
        private CheckBox checkInviluppo = new CheckBox { Name = "checkInviluppo", AutoSize = true };
        private TextBox textRisultati = new TextBox { Name = "textRisultati", Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical, Width = 420, Height = 160 };
        private TableLayoutPanel _tabella = new TableLayoutPanel { ColumnCount = 2, AutoSize = true };

        /// <summary>
        /// Apri assigns a new model to _data, so a reference taken from Data earlier is no longer
        /// the form's model after an Apri.
        /// </summary>
        public MissionDataMgr Data { get { return _data; } }

        public MissionForm(IDizionarioMgd diz, MissionDataMgr data)
        {
            _diz = diz;
            _data = data;
            Text = _diz.TrMsg("Missione di rilievo con drone");
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;

            // Each Campo or Riga call takes the next table row in order. These defaults are what
            // Leggi reads until the user edits them or Scrivi overwrites them.
            Campo("textNome", "Nome missione", "");
            Campo("textFocale", "Focale (mm)", "8.8");
            Campo("textSensoreL", "Larghezza sensore (mm)", "13.2");
            Campo("textSensoreH", "Altezza sensore (mm)", "8.8");
            Campo("textPixelL", "Larghezza immagine (pixel)", "5472");
            Campo("textPixelH", "Altezza immagine (pixel)", "3648");
            Campo("textFov", "Campo visivo diagonale (gradi)", "84");
            Riga("Formato immagine", comboFormato);
            comboFormato.Items.AddRange(new object[] { "4:3", "3:2", "16:9" });
            comboFormato.SelectedIndex = 0;
            Campo("textQuota", "Quota di volo (m)", "100");
            Campo("textVelocita", "Velocità (m/s)", "8");
            Campo("textSovrappFront", "Sovrapposizione longitudinale", "0.8");
            Riga("Sovrapposizione laterale", comboSovrapp);
            comboSovrapp.Items.AddRange(_sovrapposizioni.Select(x => (object)x.ToString(CultureInfo.InvariantCulture)).ToArray());
            comboSovrapp.SelectedIndex = 5;
            Campo("textTratta", "Durata di una tratta (s)", "600");
            Campo("textTrasparenza", "Trasparenza fotogrammi", "60");
            Campo("textLayerRotta", "Layer rotta", "DRONE-ROTTA");
            Campo("textLayerFoto", "Layer fotogrammi", "DRONE-FOTO");
            Campo("textLayerImmagini", "Layer immagini del rilievo", "DRONE-IMMAGINI");
            Campo("textLayer3D", "Layer rotta 3D", "DRONE-ROTTA3D");
            Campo("textLayerDtm", "Layer del modello del terreno", "DTM");
            Campo("textFile", "File della missione", "");
            checkInviluppo.Text = _diz.TrMsg("Rotta sul rettangolo di inviluppo");
            // The check box sits in column 1 of a new, unlabelled row; RowCount is incremented
            // after it is used.
            _tabella.Controls.Add(checkInviluppo, 1, _tabella.RowCount++);

            FlowLayoutPanel pulsanti = new FlowLayoutPanel { AutoSize = true, Width = 430, MaximumSize = new System.Drawing.Size(430, 0) };
            Pulsante(pulsanti, "buttonCalcola", "Calcola", Calcola);
            Pulsante(pulsanti, "buttonArea", "Area...", Area);
            Pulsante(pulsanti, "buttonLinea", "Direzione da linea...", DirezioneLinea);
            Pulsante(pulsanti, "buttonDuePunti", "Direzione da 2 punti...", DirezioneDuePunti);
            Pulsante(pulsanti, "buttonRotta", "Rotta", Rotta);
            Pulsante(pulsanti, "buttonFoto", "Fotogrammi", Fotogrammi);
            Pulsante(pulsanti, "buttonRotta3D", "Rotta 3D", Rotta3D);
            Pulsante(pulsanti, "buttonTratte", "Tratte", Tratte);
            Pulsante(pulsanti, "buttonInverti", "Inverti rotta", Inverti);
            Pulsante(pulsanti, "buttonCaricaRotta", "Rotta esistente...", CaricaRotta);
            Pulsante(pulsanti, "buttonImmagini", "Immagini rilievo...", Immagini);
            Pulsante(pulsanti, "buttonEsporta", "Esporta rotta...", Esporta);
            Pulsante(pulsanti, "buttonSalva", "Salva", Salva);
            Pulsante(pulsanti, "buttonApri", "Apri", Apri);
            Button chiudi = new Button { Name = "buttonChiudi", Text = _diz.TrMsg("Chiudi"), DialogResult = DialogResult.Cancel, AutoSize = true };
            pulsanti.Controls.Add(chiudi);
            CancelButton = chiudi;

            FlowLayoutPanel tutto = new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown, AutoSize = true, WrapContents = false };
            tutto.Controls.Add(_tabella);
            tutto.Controls.Add(pulsanti);
            tutto.Controls.Add(textRisultati);
            Controls.Add(tutto);
            // Runs last, so values already present in the model replace the defaults wherever
            // Scrivi writes them.
            Scrivi();
        }

        private void Riga(string etichetta, Control c)
        {
            // The label goes into the current last row and the control into the same row while
            // RowCount is bumped, so each call adds exactly one row.
            _tabella.Controls.Add(new Label { Text = _diz.TrMsg(etichetta), AutoSize = true, Anchor = AnchorStyles.Left }, 0, _tabella.RowCount);
            _tabella.Controls.Add(c, 1, _tabella.RowCount++);
        }

        private void Campo(string nome, string etichetta, string valore)
        {
            TextBox t = new TextBox { Name = nome, Text = valore, Width = 200 };
            _campi[nome] = t;
            Riga(etichetta, t);
        }

        private void Pulsante(FlowLayoutPanel p, string nome, string testo, Action azione)
        {
            Button b = new Button { Name = nome, Text = _diz.TrMsg(testo), AutoSize = true };
            b.Click += (s, e) => azione();
            p.Controls.Add(b);
        }

        private string Testo(string campo) { return _campi[campo].Text.Trim(); }

        private double Numero(string campo)
        {
            // Commas become dots, so "8,8" reads as 8.8. Empty or unparseable text gives 0 without
            // any warning.
            double.TryParse(Testo(campo).Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out double v);
            return v;
        }

        /// <summary>
        /// Up to three decimals in the invariant culture: 8.8 gives "8.8", 1/3 gives "0.333" and
        /// 100 gives "100".
        /// </summary>
        private static string F(double v) { return v.ToString("0.###", CultureInfo.InvariantCulture); }

        private void Mostra(string testo)
        {
            // Messages are built with \n, but the multiline box only breaks lines on
            // Environment.NewLine.
            textRisultati.Text = testo.Replace("\n", Environment.NewLine);
        }

        // i campi nel modello, e le dimensioni a terra del fotogramma
        private void Leggi()
        {
            _data.Missname = Testo("textNome");
            _data.Phcamera.Focallenght = Numero("textFocale");
            _data.Phcamera.Sensorwidth = Numero("textSensoreL");
            _data.Phcamera.Sensorheight = Numero("textSensoreH");
            // Pixel sizes are truncated to int, so "5472.9" gives 5472.
            _data.Phcamera.Imgwidth = (int)Numero("textPixelL");
            _data.Phcamera.Imgheight = (int)Numero("textPixelH");
            _data.FieldOfView = Numero("textFov");
            // Math.Max falls back to the first ratio when nothing is selected (index -1). The
            // model receives a new Combodata built from the table entry rather than the entry
            // itself.
            _data.Aspectratio = new Combodata(_formati[Math.Max(0, comboFormato.SelectedIndex)]);
            _data.Mission_elev = Numero("textQuota");
            _data.Cruise_speed = Numero("textVelocita");
            _data.Img_overlap = Numero("textSovrappFront");
            _data.Stream_overlap = _sovrapposizioni[Math.Max(0, comboSovrapp.SelectedIndex)];
            // Runs after every assignment above, so the ground dimensions reflect the fields just
            // read.
            _data.GetGroundPhotoDims();
        }

        // il modello nei campi
        private void Scrivi()
        {
            _campi["textNome"].Text = _data.Missname;
            // A focal length of zero in the model keeps the field's current value, only
            // reformatted.
            _campi["textFocale"].Text = F(_data.Phcamera.Focallenght > 0 ? _data.Phcamera.Focallenght : Numero("textFocale"));
            // The four sensor and pixel fields are written only together, and only when the sensor
            // width is set.
            if (_data.Phcamera.Sensorwidth > 0)
            {
                _campi["textSensoreL"].Text = F(_data.Phcamera.Sensorwidth);
                _campi["textSensoreH"].Text = F(_data.Phcamera.Sensorheight);
                _campi["textPixelL"].Text = _data.Phcamera.Imgwidth.ToString();
                _campi["textPixelH"].Text = _data.Phcamera.Imgheight.ToString();
            }
            if (_data.FieldOfView > 0)
                _campi["textFov"].Text = F(_data.FieldOfView);
            // Ratios are matched on both width and height, and an unmatched ratio leaves the combo
            // unchanged.
            int formato = Array.FindIndex(_formati, c => c._w == _data.Aspectratio._w && c._h == _data.Aspectratio._h);
            if (formato >= 0)
                comboFormato.SelectedIndex = formato;
            if (_data.Mission_elev > 0)
                _campi["textQuota"].Text = F(_data.Mission_elev);
            if (_data.Cruise_speed > 0)
                _campi["textVelocita"].Text = F(_data.Cruise_speed);
            if (_data.Img_overlap > 0)
                _campi["textSovrappFront"].Text = F(_data.Img_overlap);
            // This needs an exact double match, so a value such as 0.65 matches nothing and the
            // combo stays as it is.
            int sovrapp = Array.IndexOf(_sovrapposizioni, _data.Stream_overlap);
            if (sovrapp >= 0)
                comboSovrapp.SelectedIndex = sovrapp;
            // The file field always mirrors the model, so an empty Fullpathfile makes FileMissione
            // ask for a path again.
            _campi["textFile"].Text = _data.Fullpathfile;
        }

        private bool Avviso(bool condizione, string msg)
        {
            // Returns the condition so callers can test and warn in a single expression.
            if (condizione)
                MessageBox.Show(_diz.TrMsg(msg), "Civil Design");
            return condizione;
        }

        private void Calcola()
        {
            Leggi();
            // The GSD is only displayed, while Timelapse is stored in the model.
            double gsd = _data.calcGSD(_data.Mission_elev, _data.Phcamera);
            _data.Timelapse = _data.GetTimelapse(_data.Cruise_speed);
            bool ok = _data.GetImageOverlap(out double sovrapp);
            Mostra(string.Format("{0}: {1} x {2} m\nGSD: {3} cm/px\n{4}: {5} s\n{6}: {7}\n{8}: {9}",
                _diz.TrMsg("Fotogramma a terra"), F(_data.Ground_img_width), F(_data.Ground_img_height), F(gsd),
                _diz.TrMsg("Intervallo di scatto"), F(_data.Timelapse), _diz.TrMsg("Sovrapposizione"), F(sovrapp),
                _diz.TrMsg("Tempo di volo (min.sec)"), _data.GetCruiseTimeInMin()));
            // The warning comes after the results are written, so the numbers stay visible behind
            // it.
            Avviso(!ok, "Sovrapposizione dei fotogrammi insufficiente!");
        }

        private void Area()
        {
            DrawCad draw = new DrawCad(_diz);
            draw.GetPoly(_diz.TrMsg("\nSeleziona la polilinea dell'area del rilievo..."), out CADDatoArrayMgd poly, out IPolylineIDMgd polID);
            // A cancelled selection leaves the previous area in the model.
            if (poly == null || polID == null)
                return;
            _data.Surveypoly = poly;
            _data.SurveypolID = polID;
            // The bounding box, the segments and the lowest-y and lowest-x segments are stored in
            // the model next to the polyline.
            _data.GetBoundingBox(poly, out Point3DMgd bl, out Point3DMgd tr);
            _data.BL = bl;
            _data.TR = tr;
            List<Segment> segs = new List<Segment>();
            Segment lowy = null, lowx = null;
            _data.GetPolySegments(poly, ref segs, ref lowy, ref lowx);
            _data.SurveySegments = segs;
            _data.Seg_lowy = lowy;
            _data.Seg_lowx = lowx;
            _data.GetPolyArea(polID, out double area);
            Mostra(string.Format("{0}: {1} m²\n{2}: {3},{4} - {5},{6}", _diz.TrMsg("Area del rilievo"), F(area),
                _diz.TrMsg("Inviluppo"), F(bl.x), F(bl.y), F(tr.x), F(tr.y)));
        }

        private void Direzione(Point3DMgd ini, Point3DMgd end, double angdir, double angletri, int direction)
        {
            _data.Inipt_direction = ini;
            _data.Endpt_direction = end;
            _data.Direction_angle = angdir;
            _data.Angletri = angletri;
            _data.Directiontri = direction;
            // The angle is shown in degrees: π/2 radians gives 90°.
            Mostra(string.Format("{0}: {1}°", _diz.TrMsg("Direzione di volo"), F(angdir * 180 / Math.PI)));
        }

        private void DirezioneLinea()
        {
            Point3DMgd ini = null, end = null;
            double angletri = 0;
            int direction = 0;
            new DrawCad(_diz).GetLine(ref ini, ref end, out double angdir, ref angletri, ref direction);
            // A null start point means the pick was cancelled, and the previous direction stays.
            if (ini != null)
                Direzione(ini, end, angdir, angletri, direction);
        }

        private void DirezioneDuePunti()
        {
            Point3DMgd ini = null, end = null;
            double angletri = 0;
            int direction = 0;
            IEntityIDMgd linea = null;
            new DrawCad(_diz).GetLine2Pt(ref linea, ref ini, ref end, out double angdir, ref angletri, ref direction);
            if (ini != null)
            {
                // Only the two-point pick records a line entity in Directionline.
                _data.Directionline = linea;
                Direzione(ini, end, angdir, angletri, direction);
            }
        }

        private void Rotta()
        {
            Leggi();
            // A negative Direction_angle is treated as no direction chosen yet.
            if (Avviso(_data.SurveypolID == null || _data.Direction_angle < 0, "Seleziona prima l'area e la direzione di volo!"))
                return;
            DrawCad draw = new DrawCad(_diz);
            bool ok;
            // When checked, CreateRoute builds the route on the bounding rectangle. Otherwise the
            // previous route entity is erased first, and CreateRoute2 builds the route from the
            // initial segment and bounds that GetInitSegment returns.
            if (checkInviluppo.Checked)
                ok = _data.CreateRoute();
            else
            {
                draw.EraseEntFromDrawing(_data.RoutepolID);
                _data.RoutepolID = null;
                Point3DMgd pt1 = new Point3DMgd(), pt3 = null;
                double lowerbound = 0, upperbound = 0;
                bool ashorizontal = false;
                _data.GetInitSegment(ref pt1, ref pt3, ref lowerbound, ref upperbound, ref ashorizontal);
                ok = _data.CreateRoute2(pt1, pt3, lowerbound, upperbound, ashorizontal);
            }
            if (Avviso(!ok, "Inserisci prima le dimensioni dei fotogrammi a terra."))
                return;
            string layer = Testo("textLayerRotta");
            CADDatoArrayMgd xdata = null;
            _data.CreateXData(_data.Appname, layer, comboFormato.SelectedIndex, comboSovrapp.SelectedIndex, ref xdata);
            draw.Createlayer(layer, _data.Routecolor, "");
            CADDatoArrayMgd dati = new CADDatoArrayMgd();
            dati.Add(10, _data.Routepoly.GetArray(10));
            string handle = "";
            // The new handle and the length measured on the drawn entity are stored in the model
            // for MostraRotta to display.
            _data.RoutepolID = draw.DrawPolyline(xdata, ref handle, layer, dati, 1);
            _data.Routeasciihandle = handle;
            _data.UpdateRoutePolyLen(_data.RoutepolID);
            MostraRotta();
        }

        private void MostraRotta()
        {
            Mostra(string.Format("{0}: {1} ({2} {3})\n{4}: {5} m\n{6}: {7}", _diz.TrMsg("Rotta"), _data.Routeasciihandle,
                _data.Routepoly.GetArray(10).GetCount(), _diz.TrMsg("vertici"), _diz.TrMsg("Lunghezza"), F(_data.Routelength),
                _diz.TrMsg("Tempo di volo (min.sec)"), _data.GetCruiseTimeInMin()));
        }

        private void DisegnaCornici(string layer)
        {
            CADDatoArrayMgd xdata = null;
            _data.CreatePhotoXData(_data.Appname, layer, ref xdata);
            // The current list goes in by ref, and whatever DrawPhotoFrames leaves in it is stored
            // back in the model.
            List<IEntityIDMgd> blocchi = _data.PhotoBlkrefIDs;
            // The scales divide the ground height by the block width and the ground width by the
            // block height. For example, a 120 x 90 m footprint and a 1 x 1 block give 90 and 120.
            new DrawCad(_diz).DrawPhotoFrames(_data.Assemblyfolder, _data.Blockdefname, _data.Photocenters, ref blocchi, xdata, layer,
                _data.Ground_img_height / _data.Blockdef_width, _data.Ground_img_width / _data.Blockdef_height);
            _data.PhotoBlkrefIDs = blocchi;
        }

        private void Fotogrammi()
        {
            Leggi();
            int n = 0;
            // n receives the count of photo centers shown below, and a return of 0 is treated as
            // no route.
            if (Avviso(_data.GetPhotoCenters(ref n) == 0, "Crea prima la rotta!"))
                return;
            string layer = Testo("textLayerFoto");
            DrawCad draw = new DrawCad(_diz);
            draw.Createlayer(layer, _data.Photocolor, "");
            draw.DrawPhotoRects(_data, _data.Photocenters, _data.Appname, layer, ref _rettangoli, ref _solidi, (int)Numero("textTrasparenza"));
            DisegnaCornici(layer);
            // Spacing is height × (1 − overlap), so 90 m with 0.8 gives 18 m.
            Mostra(string.Format("{0}: {1}\n{2}: {3} m", _diz.TrMsg("Fotogrammi"), n, _diz.TrMsg("Distanza tra gli scatti"),
                F(_data.Ground_img_height - _data.Ground_img_height * _data.Img_overlap)));
        }

        private void Rotta3D()
        {
            Leggi();
            if (Avviso(_data.RoutepolID == null, "Crea prima la rotta!"))
                return;
            string dtm = Testo("textLayerDtm");
            CADDatoArrayMgd suolo = null;
            // suolo receives the route projected on the terrain of the DTM layer, and false stops
            // with a warning.
            if (Avviso(!_data.Pol2DOnmodel(_data.RoutepolID, dtm, "", null, 0, ref suolo), "La rotta non passa sul modello del terreno!"))
                return;
            CADDatoArrayMgd disegno = null, drone = null;
            // disegno is what gets drawn. drone is kept as Drone3droutepoly, which Esporta uses
            // once a 3D route exists.
            _data.calcElevOnGroundModel(suolo, _data.Mission_elev, ref disegno, ref drone);
            _data.Drone3droutepoly = drone;
            DrawCad draw = new DrawCad(_diz);
            // The previous 3D route is erased before the new one is drawn.
            draw.EraseEntFromDrawing(_data.Route3DpolID);
            string layer = Testo("textLayer3D");
            draw.Createlayer(layer, _data.Routecolor, "");
            string handle = _data.Routeasciihandle;
            _data.Route3DpolID = draw.Draw3DPolyline(_data.Appname, ref handle, layer, disegno, 0, dtm);
            Mostra(string.Format("{0}: {1} {2}", _diz.TrMsg("Rotta 3D"), suolo.GetCount(), _diz.TrMsg("vertici")));
        }

        private void Tratte()
        {
            Leggi();
            // A zero speed or leg duration gets the same message as a missing route.
            if (Avviso(_data.RoutepolID == null || _data.Cruise_speed <= 0 || Numero("textTratta") <= 0, "Crea prima la rotta!"))
                return;
            IPolylineIDMgd rotta3d = _data.Route3DpolID;
            // The length is measured on the 3D route when one exists, else on the 2D route.
            // GetLegs still receives the 3D ID, which may be null.
            _data.GetPolyLen(rotta3d ?? _data.RoutepolID, out double lunghezza);
            List<CADDatoArrayMgd> tratte = new List<CADDatoArrayMgd>();
            _data.GetLegs(rotta3d, lunghezza, ref tratte, Numero("textTratta"));
            StringBuilder sb = new StringBuilder(string.Format("{0}: {1}", _diz.TrMsg("Tratte"), tratte.Count));
            for (int i = 0; i < tratte.Count; i++)
            {
                List<Point3DMgd> p = tratte[i].GetArray(10).Select(d => d.GetPunto()).ToList();
                double l = 0;
                // A leg's length is the 3D sum of its segments: the points (0,0,0), (3,4,0) and
                // (3,4,12) give 5 + 12 = 17 m.
                for (int k = 1; k < p.Count; k++)
                    l += Math.Sqrt(Math.Pow(p[k].x - p[k - 1].x, 2) + Math.Pow(p[k].y - p[k - 1].y, 2) + Math.Pow(p[k].z - p[k - 1].z, 2));
                sb.AppendFormat("\n{0} {1}: {2} {3}, {4} m", _diz.TrMsg("Tratta"), i + 1, p.Count, _diz.TrMsg("punti"), F(l));
            }
            Mostra(sb.ToString());
        }

        private void Inverti()
        {
            // Checked before InvertRoute, so the frames are redrawn only if they existed
            // beforehand.
            bool cornici = _data.PhotoBlkrefIDs.Count > 0;
            string layer = Testo("textLayerFoto");
            if (Avviso(!_data.InvertRoute(layer), "Crea prima la rotta!"))
                return;
            if (cornici)
                DisegnaCornici(layer);
            MostraRotta();
        }

        private void CaricaRotta()
        {
            RouteXdata rdata = new RouteXdata();
            new DrawCad(_diz).GetRoutePoly(_diz.TrMsg("\nSeleziona la rotta..."), _data.Appname, Testo("textLayerRotta"),
                out CADDatoArrayMgd poly, out IPolylineIDMgd polID, ref rdata);
            if (poly == null)
                return;
            _data.RoutepolID = polID;
            _data.Routepoly = poly;
            _data.Routeasciihandle = rdata._routeasciihandle;
            _data.FieldOfView = rdata._fov;
            _data.Mission_elev = rdata._elev;
            _data.Direction_angle = rdata._direction_angle;
            _data.Angletri = rdata._angletri;
            _data.Directiontri = rdata._directiontri;
            // The saved combo indexes are applied only when they fall within the lists.
            if (rdata._cb_overlap_index >= 0 && rdata._cb_overlap_index < comboSovrapp.Items.Count)
                comboSovrapp.SelectedIndex = rdata._cb_overlap_index;
            if (rdata._cb_ratio_index >= 0 && rdata._cb_ratio_index < comboFormato.Items.Count)
                comboFormato.SelectedIndex = rdata._cb_ratio_index;
            // The fields are updated before Leggi, which would otherwise overwrite FieldOfView and
            // Mission_elev with the old field text.
            _campi["textFov"].Text = F(_data.FieldOfView);
            _campi["textQuota"].Text = F(_data.Mission_elev);
            Leggi();
            _data.UpdateRoutePolyLen(polID);
            MostraRotta();
        }

        private void Immagini()
        {
            Leggi();
            string handle = _data.Routeasciihandle;
            using (SurvImagesForm f = new SurvImagesForm(_diz, _data, Testo("textLayerImmagini"), (int)Numero("textTrasparenza"), _data.Appname, ref handle))
                f.ShowDialog();
            // The summary appears only if Imagecenters is set once the dialog closes.
            if (_data.Imagecenters != null)
                Mostra(string.Format("{0}: {1} ({2})", _diz.TrMsg("Immagini del rilievo"), _data.Imagecenters.Count, _data.SistIn));
        }

        // la rotta (quella del drone se c'è la 3D) nel sistema di destinazione, in un file CSV
        private void Esporta()
        {
            Leggi();
            // rotta3d is also the flag passed to ConvertPtArray: 1 when a 3D route entity exists.
            int rotta3d = _data.Route3DpolID != null ? 1 : 0;
            CADDatoArrayMgd rotta = rotta3d == 1 ? _data.Drone3droutepoly : _data.Routepoly;
            // A 3D route entity with no Drone3droutepoly also triggers this warning.
            if (Avviso(rotta == null || rotta.GetArray(10) == null, "Crea prima la rotta!"))
                return;
            CDCoordSys coord = new CDCoordSys(_diz, _data.SistOut, "", _data);
            // A false return ends the export without any message.
            if (!coord.requestSystemCoord(true))
                return;
            // The chosen source system is stored as SistIn, while the output system SistOut comes
            // from the model.
            _data.SistIn = coord.OriginCartSystCode;
            PtMgd[] punti = null;
            if (Avviso(coord.ConvertPtArray(rotta3d, rotta, _data.Mission_elev, ref punti) != 1, "Conversione delle coordinate non riuscita!"))
                return;
            StringBuilder sb = new StringBuilder();
            // Latitude (val_Y) comes before longitude (val_X). Rows use the invariant culture,
            // with up to 8 decimals for coordinates and 3 for altitude.
            sb.AppendLine("latitude y,longitude x,drone_alt(m)");
            foreach (PtMgd p in punti)
                sb.AppendLine(string.Format(CultureInfo.InvariantCulture, "{0:0.########},{1:0.########},{2:0.###}", p.val_Y, p.val_X, p.val_Z));
            // Writes to the path from the coordinate dialog, replacing any existing file.
            File.WriteAllText(coord.Fullpathname, sb.ToString());
            Mostra(string.Format("{0}: {1} ({2} {3}, {4})", _diz.TrMsg("Rotta esportata"), coord.Fullpathname, punti.Length, _diz.TrMsg("punti"), _data.SistOut));
        }

        private string FileMissione(FileDialog dlg)
        {
            // A path in the file field is used as it is, with no dialog; only an empty field opens
            // one.
            if (Testo("textFile") != "")
                return Testo("textFile");
            dlg.Filter = "XML (*.xml)|*.xml";
            return dlg.ShowDialog() == DialogResult.OK ? dlg.FileName : "";
        }

        private void Salva()
        {
            Leggi();
            string file = FileMissione(new SaveFileDialog());
            if (file == "")
                return;
            // SaveMission sets Fullpathfile, and Scrivi then shows it in the file field.
            _data.SaveMission(file);
            Scrivi();
            Mostra(_diz.TrMsg("Missione salvata") + ": " + file);
        }

        private void Apri()
        {
            string file = FileMissione(new OpenFileDialog());
            if (file == "" || Avviso(!File.Exists(file), "File non trovato!"))
                return;
            // The loaded model replaces _data entirely, so Assemblyfolder is carried over from the
            // current one.
            string cartella = _data.Assemblyfolder;
            _data = MissionDataMgr.LoadMission(file);
            _data.Assemblyfolder = cartella;
            // Scrivi fills the fields from the loaded model, then Leggi reads them back to
            // recompute the ground dimensions. Any value the file left at zero therefore takes the
            // field's previous text.
            Scrivi();
            Leggi();
            Mostra(_diz.TrMsg("Missione aperta") + ": " + _data.Missname);
        }
    }
}
