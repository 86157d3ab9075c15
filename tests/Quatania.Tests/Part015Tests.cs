/*
 * Drives the mission-planning window end to end through a 50 ms timer that watches for the topmost
 * visible modal window. When that window is a message, the timer records its text and closes it
 * with OK. Otherwise it hands the window the next queued action, or Chiudi once the queue is
 * empty. Each test first draws a small survey in UTM coordinates, queues its replies, field values
 * and button presses, and then calls Esegui. The assertions then read the drawing, the mission
 * data and the text-box contents saved when the window closed.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using MissionMgr;
using Quatania.CADFactoryMgd;
using Quatania.CADInterfaceMgd;
using Quatania.GenericDatoMgd;
using Xunit;

namespace Quatania.Tests
{
  public class Part015Tests : IDisposable
  {
    // origine del rilievo in UTM 32N (lat 45.4642, lon 9.19 sono 514853.5, 5034536.8)
    private const double X0 = 514700, Y0 = 5034400;
    private const string APP = MissionForm.APPNAME;
    /// <summary>
    /// Texts of every message the timer answered with OK, in the order they appeared; tests compare
    /// the whole list.
    /// </summary>
    private readonly List<string> messaggi = new List<string>();
    /// <summary>
    /// Steps to run on successive modal windows, strictly in queue order; it must be filled before
    /// Esegui, because an empty queue makes the next window close through Chiudi.
    /// </summary>
    private readonly Queue<Action<Form>> azioni = new Queue<Action<Form>>();
    private readonly Timer timer = new Timer { Interval = 50 };
    /// <summary>
    /// A fresh folder under the temp path for each test instance, created in the constructor and
    /// deleted recursively in Dispose.
    /// </summary>
    private readonly string dir = Path.Combine(Path.GetTempPath(), "p015_" + Guid.NewGuid().ToString("N"));
    /// <summary>
    /// The last MissionForm the timer saw, so its Data stays readable after the window has closed.
    /// </summary>
    private MissionForm form;
    private CadEntity area, linea;
    /// <summary>
    /// Stops a second action from being scheduled for the same window on a later tick while the
    /// first is still waiting in BeginInvoke.
    /// </summary>
    private bool occupato;
    /// <summary>
    /// Text of every TextBox in the mission window, keyed by control name, captured when Chiudi
    /// closes it; a later close overwrites the same keys.
    /// </summary>
    private readonly Dictionary<string, string> testi = new Dictionary<string, string>();

    // alla finestra aperta più in alto la prossima azione (o Chiudi/Annulla se non ce ne sono);
    // ai messaggi OK, annotandoli
    public Part015Tests()
    {
      Directory.CreateDirectory(dir);
      timer.Tick += (s, e) =>
      {
        Form f = Application.OpenForms.Cast<Form>().LastOrDefault(x => x.Visible && x.Modal);
        // MessaggiMono.Testo returns text only for message windows; a null here means the window
        // is one the queued actions must handle.
        string testo = MessaggiMono.Testo(f);
        if (testo != null)
        {
          messaggi.Add(testo);
          f.DialogResult = DialogResult.OK;
        }
        else if (f != null && !occupato)
        {
          // fuori dal Tick: Mono non chiama il timer durante il suo Tick, e le azioni aprono finestre
          occupato = true;
          if (f is MissionForm m)
            form = m;
          // With nothing left to do, the window is closed through Chiudi, which ends the current
          // Esegui.
          Action<Form> azione = azioni.Count > 0 ? azioni.Dequeue() : Chiudi;
          f.BeginInvoke((Action)(() =>
          {
            occupato = false;
            azione(f);
          }));
        }
      };
      timer.Start();
    }

    // la finestra della missione lascia i testi dei suoi campi
    private void Chiudi(Form f)
    {
      if (f is MissionForm)
        Testi(f);
      ((Button)f.CancelButton).PerformClick();
    }

    /// <summary>
    /// Walks the control tree depth first, so text boxes inside panels and group boxes are captured
    /// as well.
    /// </summary>
    private void Testi(Control c)
    {
      foreach (Control x in c.Controls)
      {
        if (x is TextBox)
          testi[x.Name] = x.Text;
        Testi(x);
      }
    }

    public void Dispose()
    {
      timer.Dispose();
      Directory.Delete(dir, true);
    }

    /// <summary>
    /// Takes the coordinates as x, y, z triples relative to X0, Y0. Types 10020 and 10024 give each
    /// vertex its own group code 10, 11, 12…, while every other type repeats code 10 for each
    /// vertex; code 8 carries the layer.
    /// </summary>
    private static CadEntity Entita(int tipo, string layer, params double[] xy)
    {
      CADDatoArrayMgd d = new CADDatoArrayMgd();
      d.Add(8, layer);
      for (int i = 0; i < xy.Length; i += 3)
        d.Add(tipo == 10020 || tipo == 10024 ? 10 + i / 3 : 10, new Point3DMgd(X0 + xy[i], Y0 + xy[i + 1], xy[i + 2]));
      return CadDrawing.Current.NuovaEntita(tipo, d);
    }

    // area 300 x 200 aperta, linea di direzione verso est-nord-est, modello del terreno di due
    // facce con quota 100 + 0.1 (x + 50)
    private void Disegno()
    {
      CadDrawing.Current = new CadDrawing();
      // A 300 × 200 rectangle with four vertices and no repeated closing point; the first test
      // later finds five points once it is used.
      area = Entita(10022, "AREA", 0, 0, 0, 300, 0, 0, 300, 200, 0, 0, 200, 0);
      // From (0, −20) to (300, 10): 300 east and 30 north, so the direction angle is asin(30 /
      // √90900).
      linea = Entita(10020, "0", 0, -20, 0, 300, 10, 0);
      // The heights at x = −50, 150 and 350 are 100, 120 and 140, which fits 100 + 0.1 (x + 50) on
      // both faces.
      Entita(10024, "DTM", -50, -50, 100, 150, -50, 120, 150, 250, 120, -50, 250, 100);
      Entita(10024, "DTM", 150, -50, 120, 350, -50, 140, 350, 250, 140, 150, 250, 120);
    }

    private static void Risposte(params string[] righe)
    {
      Queue<string> q = new Queue<string>(righe);
      // Each prompt from CadInput takes the next string, which can be a handle or a point typed as
      // "x,y"; once the list is used up it gets null.
      CadInput.Sorgente = () => q.Count > 0 ? q.Dequeue() : null;
    }

    /// <summary>
    /// Each entry is "ControlName=value" and is searched across the whole control tree; the value
    /// must not contain a second '='.
    /// </summary>
    private static void Campi(Form f, params string[] campi)
    {
      foreach (string nv in campi)
        f.Controls.Find(nv.Split('=')[0], true)[0].Text = nv.Split('=')[1];
    }

    /// <summary>
    /// One queued action per button, so each press gets its own tick and any window it opens gets
    /// the actions that follow.
    /// </summary>
    private void Premi(params string[] pulsanti)
    {
      foreach (string p in pulsanti)
        azioni.Enqueue(f => ((Button)f.Controls.Find(p, true)[0]).PerformClick());
    }

    private void Esegui()
    {
      MissionCommand.Start(0);
    }

    /// <summary>
    /// Present only after Chiudi has closed the mission window at least once.
    /// </summary>
    private string Risultati { get { return testi["textRisultati"]; } }

    // le lunghezze delle tratte elencate nei risultati
    private IEnumerable<string> Tratte
    {
      // Skips the heading line and takes the second-to-last space-separated token of each line.
      get { return Risultati.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries).Skip(1).Select(r => r.Split(' ')[r.Split(' ').Length - 2]); }
    }

    private static List<CadEntity> SulLayer(string layer, int tipo)
    {
      return CadDrawing.Current.Entita.Where(e => !e.Cancellata && e.Layer == layer && e.Tipo == tipo).ToList();
    }

    // campo visivo 90° a 100 m, 4:3: fotogramma 160 x 120, passo tra le strisciate 112 (0.3),
    // tra gli scatti 24 (0.8)
    private void Dati(params string[] altri)
    {
      // With a 90° field of view at 100 m the diagonal on the ground is 200 m, so 4:3 gives 160 ×
      // 120. 160 × (1 − 0.3) = 112 and 120 × (1 − 0.8) = 24.
      azioni.Enqueue(f => Campi(f, new[] { "textFov=90", "textQuota=100", "textVelocita=8", "textSovrappFront=0.8" }.Concat(altri).ToArray()));
      // Index 2 is the choice that gives a side overlap of 0.3, as SalvaEApriLaMissione reads back
      // from Stream_overlap.
      azioni.Enqueue(f => ((ComboBox)f.Controls.Find("comboSovrapp", true)[0]).SelectedIndex = 2);
    }

    // area, linea di direzione e rotta
    private void Rotta()
    {
      Disegno();
      Risposte(area.Handle, linea.Handle);
      Dati();
      Premi("buttonArea", "buttonLinea", "buttonRotta");
    }

    [Fact]
    public void CalcolaFotogrammaGsdIntervalloESovrapposizione()
    {
      Disegno();
      // GSD = 13.2 mm × 100 m / (10 mm × 5000 px) = 0.0264 m, that is 2.64 cm/px.
      Dati("textFocale=10", "textSensoreL=13.2", "textPixelL=5000");
      Premi("buttonCalcola");
      // The second Calcola runs with a forward overlap of 0.5, so the shot spacing becomes 120 ×
      // 0.5 = 60 m and the interval at 8 m/s becomes 7.5 s.
      azioni.Enqueue(f => Campi(f, "textSovrappFront=0.5"));
      Premi("buttonCalcola");
      Esegui();
      Assert.Equal(160, form.Data.Ground_img_width, 6);
      Assert.Equal(120, form.Data.Ground_img_height, 6);
      Assert.Equal(7.5, form.Data.Timelapse, 6);
      Assert.Contains("GSD: 2.64 cm/px", Risultati);
      // Only the 0.5 overlap raises this message; the first Calcola at 0.8 adds nothing to the
      // list.
      Assert.Equal(new[] { "Sovrapposizione dei fotogrammi insufficiente!" }, messaggi);
    }

    [Fact]
    public void RottaASerpentinaDentroLAreaConIXdata()
    {
      Rotta();
      Esegui();
      Assert.Equal(5, area.Punti().Count);
      Assert.Equal(Math.Asin(30 / Math.Sqrt(300 * 300 + 30 * 30)), form.Data.Direction_angle, 9);
      CadEntity r = SulLayer("DRONE-ROTTA", 10022).Single();
      List<Point3DMgd> p = r.Punti();
      Assert.True(p.Count >= 4 && p.Count % 2 == 0);
      Assert.All(p, v => Assert.InRange(v.x - X0, -1e-6, 300 + 1e-6));
      Assert.All(p, v => Assert.InRange(v.y - Y0, -1e-6, 200 + 1e-6));
      // strisciate parallele alla direzione, a 112 m l'una dall'altra, percorse a serpentina
      double a = form.Data.Direction_angle;
      // The signed distance of a point across the direction line, measured from the origin of the
      // survey; points on the same strip share it.
      Func<Point3DMgd, double> d = v => -(v.x - X0) * Math.Sin(a) + (v.y - Y0) * Math.Cos(a);
      for (int i = 0; i + 1 < p.Count; i += 2)
        Assert.Equal(d(p[i]), d(p[i + 1]), 6);
      Assert.Equal(112, d(p[2]) - d(p[0]), 6);
      // The x steps of consecutive strips have opposite signs, so the route turns back at each
      // strip's end.
      Assert.True((p[1].x - p[0].x) * (p[3].x - p[2].x) < 0);
      // The first six XData values are read by physical type: 3 as a string, 1 as an integer, and
      // anything else as a double.
      Assert.Equal(new object[] { "DRONE-ROTTA", 90.0, 100.0, 2, 0, a }, r.XData[APP].Take(6).Select(x => x.TipoFisico == 3 ? x.GetStringa() : x.TipoFisico == 1 ? (object)x.GetIntero() : x.GetDouble()));
      double l = 0;
      for (int i = 1; i < p.Count; i++)
        l += Math.Sqrt(Math.Pow(p[i].x - p[i - 1].x, 2) + Math.Pow(p[i].y - p[i - 1].y, 2));
      Assert.Equal(l, form.Data.Routelength, 6);
    }

    [Fact]
    public void RottaRipidaConLeStrisciateComeVersoNord()
    {
      Disegno();
      // A line rising 300 for 30 east, so the strips cross the top edge y = 200 at intervals of
      // 112 / sin(angle).
      linea = Entita(10020, "0", 0, -20, 0, 30, 300, 0);
      Risposte(area.Handle, linea.Handle);
      Dati();
      Premi("buttonArea", "buttonLinea", "buttonRotta");
      Esegui();
      // sul lato in alto: la prima strisciata a 72 m dall'angolo, le altre ogni 112 m di traverso
      double s = 112 / Math.Sin(form.Data.Direction_angle);
      Assert.Equal(new[] { 72, 72 + s, 72 + 2 * s }.Select(x => Math.Round(x, 6)),
        SulLayer("DRONE-ROTTA", 10022).Single().Punti().Where(v => Math.Abs(v.y - Y0 - 200) < 1e-6).Select(v => Math.Round(v.x - X0, 6)));
    }

    [Fact]
    public void RottaObliquaCopreLArea()
    {
      CadDrawing.Current = new CadDrawing();
      // Dati is not called here, so the route uses whatever camera values the window starts with.
      area = Entita(10022, "AREA", 0, 0, 0, 700, 0, 0, 700, 300, 0, 0, 300, 0);
      linea = Entita(10020, "0", 0, 0, 0, Math.Cos(40 * Math.PI / 180), Math.Sin(40 * Math.PI / 180), 0);
      Risposte(area.Handle, linea.Handle);
      Premi("buttonArea", "buttonLinea", "buttonRotta");
      Esegui();
      // di traverso alla direzione, l'ultima strisciata sta entro mezzo fotogramma dall'angolo più lontano
      double a = form.Data.Direction_angle;
      double d = SulLayer("DRONE-ROTTA", 10022).Single().Punti().Max(v => -(v.x - X0) * Math.Sin(a) + (v.y - Y0) * Math.Cos(a));
      // For the far corner (0, 300) the cross distance is 300 cos(a); the last strip may fall
      // short of it by at most half a frame width.
      Assert.InRange(300 * Math.Cos(a) - d, 0, form.Data.Ground_img_width / 2);
    }

    [Fact]
    public void RottaSulRettangoloDiInviluppo()
    {
      Disegno();
      // la stessa linea disegnata da destra a sinistra
      CadEntity inversa = Entita(10020, "0", 300, 10, 0, 0, -20, 0);
      Risposte(area.Handle, linea.Handle, inversa.Handle);
      Dati();
      azioni.Enqueue(f => ((CheckBox)f.Controls.Find("checkInviluppo", true)[0]).Checked = true);
      Premi("buttonArea", "buttonLinea", "buttonRotta");
      List<double> prima = null;
      // Runs after the first route is drawn and before the second buttonLinea, capturing its
      // vertices relative to the origin.
      azioni.Enqueue(f => prima = SulLayer("DRONE-ROTTA", 10022).Single().Punti().SelectMany(v => new[] { v.x - X0, v.y - Y0 }).ToList());
      Premi("buttonLinea", "buttonRotta", "buttonFoto");
      Esegui();
      // The envelope gives a strip along y = 0 and one 112 m above it.
      Assert.Equal(new[] { 0.0, 0, 300, 0, 300, 112, 0, 112 }, prima);
      Assert.Equal(prima, SulLayer("DRONE-ROTTA", 10022).Single().Punti().SelectMany(v => new[] { v.x - X0, v.y - Y0 }));
      List<Point3DMgd> c = SulLayer("DRONE-FOTO", 10022)[0].Punti();
      // A photo frame measures 120 m along x here, so the 120 m side of the frame lies along the
      // east-west strips.
      Assert.Equal(120, c.Max(v => v.x) - c.Min(v => v.x), 6);
    }

    [Fact]
    public void FotogrammiAiCentriLungoLaRotta()
    {
      Rotta();
      Premi("buttonFoto");
      Esegui();
      // One shot every 24 m, counting a last partial step: a 715.551 m route gives ⌈29.81⌉ = 30.
      int n = (int)Math.Ceiling(form.Data.Routelength / 24);
      Assert.Equal(n, form.Data.Photocenters.Count);
      List<CadEntity> blocchi = SulLayer("DRONE-FOTO", 10032);
      Assert.Equal(n, blocchi.Count);
      Assert.Equal(n, SulLayer("DRONE-FOTO", 10026).Count);
      Assert.Equal(n, SulLayer("DRONE-FOTO", 10022).Count);
      Point3DMgd s = blocchi[0].Trova(41).GetPunto();
      Assert.Equal(60, s.x, 9);
      Assert.Equal(80, s.y, 9);
      Point3DMgd c = blocchi[1].Trova(10).GetPunto(), r0 = SulLayer("DRONE-ROTTA", 10022)[0].Punti()[0];
      // The second centre lies one spacing of 24 m from the first route vertex.
      Assert.Equal(24, Math.Sqrt(Math.Pow(c.x - r0.x, 2) + Math.Pow(c.y - r0.y, 2)), 6);
      // XData entry 1 of each frame block holds the handle of the route it was made from.
      Assert.Equal(SulLayer("DRONE-ROTTA", 10022)[0].Handle, blocchi[0].XData[APP][1].GetStringa());
      Assert.NotNull(CadDrawing.Current.TrovaRecord(CadDrawing.BLOCK_TABLE, MissionForm.BLOCCO));
    }

    [Fact]
    public void Rotta3DSulTerrenoETratte()
    {
      Rotta();
      Premi("buttonRotta3D");
      azioni.Enqueue(f => Campi(f, "textTratta=30"));
      Premi("buttonTratte");
      Esegui();
      List<Point3DMgd> p = SulLayer("DRONE-ROTTA3D", 10023).Single().Punti();
      Assert.True(p.Count > SulLayer("DRONE-ROTTA", 10022)[0].Punti().Count);
      // Every vertex lies 100 m, the mission height, above the terrain model 100 + 0.1 (x + 50).
      Assert.All(p, v => Assert.Equal(200 + 0.1 * (v.x - X0 + 50), v.z, 2));
      // tratte di 240 m, che insieme fanno la rotta 3D
      string[] righe = Risultati.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
      Assert.True(righe.Length >= 3);
      // Each segment equals textTratta times the speed of 8 from Dati: 30 × 8 = 240, with the
      // remainder at the end.
      Assert.Equal(new[] { "240", "240", "238.529" }, Tratte);
      double l = 0;
      for (int i = 1; i < p.Count; i++)
        l += Math.Sqrt(Math.Pow(p[i].x - p[i - 1].x, 2) + Math.Pow(p[i].y - p[i - 1].y, 2) + Math.Pow(p[i].z - p[i - 1].z, 2));
      // The segment lengths are summed from the results text, so with three decimals the check
      // holds only to 0.1.
      Assert.Equal(l, righe.Skip(1).Sum(r => double.Parse(r.Split(' ')[r.Split(' ').Length - 2], System.Globalization.CultureInfo.InvariantCulture)), 1);
      // la seconda variante del calcolo scrive il suo CSV nella cartella temporanea
      CADDatoArrayMgd suolo = new CADDatoArrayMgd(), disegno = null, drone = null;
      suolo.Add(10, new Point3DMgd(X0, Y0, 200));
      suolo.Add(10, new Point3DMgd(X0 + 10, Y0, 190));
      // Called directly on a fresh MissionDataMgr with two ground points and null outputs passed
      // by ref.
      Assert.True(new MissionDataMgr().calcElevOnGroundModel2(suolo, 50, ref disegno, ref drone));
    }

    [Fact]
    public void TratteConUnLatoPiuLungoDiUnaTrattaFiniscono()
    {
      Rotta();
      azioni.Enqueue(f => Campi(f, "textTratta=1"));
      Premi("buttonTratte");
      Esegui();
      // textTratta=1 gives 8 m segments, and 89 × 8 = 712 leaves 3.551 m of the 715.551 m route.
      Assert.StartsWith("Tratte: ", Risultati);
      // tratte di 8 m sui lati più lunghi, fino alla fine della rotta di 715.551 m
      Assert.Equal(Enumerable.Repeat("8", 89).Concat(new[] { "3.551" }), Tratte);
    }

    [Fact]
    public void InvertiRottaERidisegnaLeCornici()
    {
      Rotta();
      List<Point3DMgd> prima = null;
      Premi("buttonFoto");
      azioni.Enqueue(f => prima = SulLayer("DRONE-ROTTA", 10022).Single().Punti());
      Premi("buttonInverti");
      Esegui();
      List<Point3DMgd> p = SulLayer("DRONE-ROTTA", 10022).Single().Punti();
      // List.Reverse works in place, so after this prima holds the old route in reverse order.
      prima.Reverse();
      Assert.Equal(prima.Select(v => v.x + "," + v.y), p.Select(v => v.x + "," + v.y));
      List<CadEntity> cornici = SulLayer("DRONE-FOTO", 10032);
      Assert.Equal(form.Data.Photocenters.Count, cornici.Count);
      Assert.Equal(form.Data.Photocenters[0]._pt.x, cornici[0].Trova(10).GetPunto().x);
      // la prima cornice è ora l'ultimo scatto, vicino alla fine della rotta di prima
      Point3DMgd c0 = cornici[0].Trova(10).GetPunto();
      // The old route's first vertex is its end after inversion, so the new first frame must lie
      // within one shot spacing of it.
      Assert.InRange(Math.Sqrt(Math.Pow(c0.x - prima[0].x, 2) + Math.Pow(c0.y - prima[0].y, 2)), 0, 24);
    }

    [Fact]
    public void RottaEsistenteRiprendeIDatiDaiXdata()
    {
      Rotta();
      Esegui();
      string h = SulLayer("DRONE-ROTTA", 10022).Single().Handle;
      // The handle answers the prompt of buttonCaricaRotta; the fov and height typed first must be
      // replaced by the route's XData.
      Risposte(h);
      azioni.Enqueue(f => Campi(f, "textFov=50", "textQuota=30"));
      Premi("buttonCaricaRotta");
      Esegui();
      Assert.Equal(new[] { 90.0, 100 }, new[] { form.Data.FieldOfView, form.Data.Mission_elev });
      Assert.Equal(h, form.Data.Routeasciihandle);
      // The height field was refilled from the route: 100, not the 30 typed before loading.
      Assert.Equal("100", testi["textQuota"]);
    }

    [Fact]
    public void AreaOLineaNonValideDannoIlMessaggioLAreaValidaLaSuperficie()
    {
      Disegno();
      // The handles are given in swapped order, so the line is offered as the area and the area as
      // the line.
      Risposte(linea.Handle, area.Handle);
      Premi("buttonArea", "buttonLinea");
      Esegui();
      // Each rejection adds the same message, and the area is not stored.
      Assert.Equal(new[] { "Entità selezionata non valida!", "Entità selezionata non valida!" }, messaggi);
      Assert.Null(form.Data.SurveypolID);
      Risposte(area.Handle);
      Premi("buttonArea");
      Esegui();
      // 300 × 200 = 60000.
      Assert.StartsWith("Area del rilievo: 60000 m²", Risultati);
    }

    [Fact]
    public void DirezioneDaDuePuntiDisegnaLaLinea()
    {
      Disegno();
      // A 10 west and 10 north step from the origin gives 135°.
      Risposte("0,0", "-10,10");
      Premi("buttonDuePunti");
      Esegui();
      Assert.Equal(3 * Math.PI / 4, form.Data.Direction_angle, 9);
      // Directiontri is 3 for this direction; the test relates it to no other value.
      Assert.Equal(3, form.Data.Directiontri);
      Assert.Equal(10020, form.Data.Directionline.GetGraphicalType());
      // verso ovest, parallela all'asse x
      Risposte("0,0", "-10,0");
      Premi("buttonDuePunti");
      Esegui();
      Assert.Equal(Math.PI, form.Data.Direction_angle, 9);
      // a 45°, la rotta
      Risposte(area.Handle, "0,0", "10,10");
      Dati();
      Premi("buttonArea", "buttonDuePunti", "buttonRotta");
      Esegui();
      // At 45° the strips cross the 300 × 200 rectangle at three cross offsets, two vertices each.
      Assert.Equal(6, SulLayer("DRONE-ROTTA", 10022).Single().Punti().Count);
    }

    [Fact]
    public void SalvaEApriLaMissione()
    {
      Disegno();
      string file = Path.Combine(dir, "m.xml");
      Dati("textNome=Prova", "textFocale=10", "textFile=" + file);
      Premi("buttonSalva");
      Esegui();
      azioni.Enqueue(f => Campi(f, "textFov=30", "textQuota=20", "textFocale=5", "textNome=X", "textFile=" + file));
      Premi("buttonApri");
      Esegui();
      // The values come from the file saved earlier, not from the values typed before Apri.
      Assert.Equal(new[] { "Prova", "90", "100", "10", "0.8" }, new[] { "textNome", "textFov", "textQuota", "textFocale", "textSovrappFront" }.Select(n => testi[n]));
      Assert.Equal(0.3, form.Data.Stream_overlap);
    }

    // JPEG con i tag GPS (latitudine e longitudine in gradi, minuti, secondi; altitudine)
    private static void Foto(string file, double[] lat, double[] lon, double alt)
    {
      var exif = new MemoryStream();
      var w = new BinaryWriter(exif);
      // TIFF header in little-endian order, then the offset 8 of the first directory, which starts
      // straight after it.
      w.Write(new byte[] { 0x49, 0x49, 42, 0 }); w.Write(8);
      // A one-entry directory pointing to the GPS directory at 26 = 8 + 2 + 12 + 4, followed by a
      // zero next-directory offset.
      w.Write((short)1); w.Write((ushort)0x8825); w.Write((short)4); w.Write(1); w.Write(26); w.Write(0);
      w.Write((short)3);
      // Tags 2, 4 and 6 are rationals with counts 3, 3 and 1. Their data starts at 26 + 2 + 3 × 12
      // + 4 = 68, and each three-rational value takes 24 bytes, giving 92 and 116.
      foreach (var t in new[] { new[] { 2, 5, 3, 68 }, new[] { 4, 5, 3, 92 }, new[] { 6, 5, 1, 116 } })
      {
        w.Write((short)t[0]); w.Write((short)t[1]); w.Write(t[2]); w.Write(t[3]);
      }
      w.Write(0);
      foreach (double v in lat.Concat(lon).Concat(new[] { alt }))
      {
        // Each value becomes a numerator over 1000, so 51.12 is written as 51120 / 1000.
        w.Write((int)Math.Round(v * 1000)); w.Write(1000);
      }
      var jpg = new MemoryStream();
      using (Bitmap b = new Bitmap(8, 8))
        b.Save(jpg, ImageFormat.Jpeg);
      byte[] j = jpg.ToArray(), e = exif.ToArray();
      using (var f = new BinaryWriter(File.Create(file)))
      {
        f.Write(j, 0, 2);
        // An APP1 segment placed after the first two bytes of the JPEG; its big-endian length
        // counts itself (2) and "Exif\0\0" (6) plus the block, hence + 8.
        f.Write(new byte[] { 0xFF, 0xE1, (byte)((e.Length + 8) >> 8), (byte)(e.Length + 8) });
        f.Write(new byte[] { (byte)'E', (byte)'x', (byte)'i', (byte)'f', 0, 0 });
        f.Write(e);
        f.Write(j, 2, j.Length - 2);
      }
    }

    [Fact]
    public void ImmaginiDelRilievoIncorniciateNelSistemaScelto()
    {
      Disegno();
      // 45° 27′ 51.12″ and 9° 11′ 24″ are 45.4642 and 9.19, the point at X0 + 153.5, Y0 + 136.8 in
      // the survey comment.
      Foto(Path.Combine(dir, "a.JPG"), new[] { 45, 27, 51.12 }, new[] { 9, 11, 24.0 }, 150);
      // One second of latitude further north, which the assertion below puts 30.9 m away.
      Foto(Path.Combine(dir, "b.jpg"), new[] { 45, 27, 52.12 }, new[] { 9, 11, 24.0 }, 151);
      // An empty file with a JPEG extension; it must not produce a frame, as the count of two
      // shows.
      File.WriteAllText(Path.Combine(dir, "c.jpeg"), "");
      Dati();
      Premi("buttonImmagini");
      azioni.Enqueue(f => { Campi(f, "textBox_path=" + dir); ((Button)f.Controls.Find("button_draw", true)[0]).PerformClick(); });
      azioni.Enqueue(f => { Campi(f, "comboSistema=UTM32N"); ((Button)f.AcceptButton).PerformClick(); });
      Esegui();
      Assert.Equal("UTM32N", form.Data.SistIn);
      List<Point3DMgd> c = SulLayer("DRONE-IMMAGINI", 10032).Select(e => e.Trova(10).GetPunto()).OrderBy(p => p.y).ToList();
      Assert.Equal(2, c.Count);
      Assert.Equal(514853.5, c[0].x, 1);
      Assert.Equal(5034536.8, c[0].y, 1);
      Assert.Equal(150, c[0].z, 6);
      // The two frames are sorted by y, so this is the northward distance between them.
      Assert.Equal(30.9, c[1].y - c[0].y, 1);
      // The single polyline on the image layer joins the two frame centres.
      Assert.Equal(2, SulLayer("DRONE-IMMAGINI", 10022).Single().Punti().Count);
    }

    [Fact]
    public void EsportaLaRottaInWgs84()
    {
      Rotta();
      string file = Path.Combine(dir, "rotta.csv");
      Premi("buttonEsporta");
      azioni.Enqueue(f => { Campi(f, "comboSistema=UTM32N", "textFile=" + file); ((Button)f.AcceptButton).PerformClick(); });
      // The second export asks for the XYZ system and is answered with an unknown-system message;
      // the dialog is then cancelled.
      Premi("buttonEsporta");
      azioni.Enqueue(f => { Campi(f, "comboSistema=XYZ"); ((Button)f.AcceptButton).PerformClick(); });
      azioni.Enqueue(f => ((Button)f.CancelButton).PerformClick());
      Esegui();
      string[] righe = File.ReadAllLines(file);
      Assert.Equal("latitude y,longitude x,drone_alt(m)", righe[0]);
      Assert.Equal(SulLayer("DRONE-ROTTA", 10022).Single().Punti().Count + 1, righe.Length);
      double[] v = righe[1].Split(',').Select(s => double.Parse(s, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
      Assert.InRange(v[0], 45.46, 45.47);
      Assert.InRange(v[1], 9.18, 9.2);
      // The third column holds the mission height of 100 set by Dati.
      Assert.Equal(100, v[2]);
      Assert.Equal(new[] { "Sistema cartografico sconosciuto" }, messaggi);
    }
  }
}
