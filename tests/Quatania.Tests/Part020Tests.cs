/*
 * Tests for the roundabout 3D edge command. Disegno builds two closed dodecagon rings carrying RO
 * xdata, plus a plain line that is an invalid pick. Rotatorie3DMain.Start reads the queued
 * CadInput answers and opens Rot3DForm, whose private fields the tests reach through reflection. A
 * timer answers message boxes with OK and feeds other modal dialogs to queued handlers in order.
 * The tests cover pick validation, editing the grids and the chart, the calculation modes
 * including plane and cross slope, picking a chainage, export, update and reload, saving the
 * drawing and the settings dialog.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Quatania.CADFactoryMgd;
using Quatania.CADInterfaceMgd;
using Quatania.CDChartElements;
using Quatania.CDChartGDI;
using Quatania.CDFoundationMix.Group;
using Quatania.GenericDatoMgd;
using Quatania.GenericForms;
using Quatania.Rotatorie3D;
using Quatania.Rotatorie3DApp;
using Xunit;

namespace Quatania.Tests
{
  public class Part020Tests : IDisposable
  {
    /// <summary>
    /// Application name of the roundabout xdata on the rings and on the 3D edges.
    /// </summary>
    private const string RO = "CD-CIVIL_DESIGN-CD-RO";
    private const BindingFlags NP = BindingFlags.NonPublic | BindingFlags.Instance;
    private readonly List<string> messaggi = new List<string>();
    /// <summary>
    /// Consumed one per tick in order. A dialog that stays open would receive the next handler too,
    /// so each handler must close its dialog.
    /// </summary>
    private readonly Queue<Action<Form>> dialoghi = new Queue<Action<Form>>();
    private readonly Timer timer = new Timer { Interval = 50 };
    /// <summary>
    /// Set by Disegno; Anello and Risposte rely on CadDrawing.Current being the drawing it created.
    /// </summary>
    private CadEntity interno, esterno, linea;

    // ai messaggi risponde OK annotandoli; agli altri dialoghi (non di attesa) nell'ordine
    public Part020Tests()
    {
      timer.Tick += (s, e) =>
      {
        // Unlike Part018 there is no set of seen forms: the topmost modal, non-wait form is
        // handled again on every tick until it closes.
        Form f = Application.OpenForms.Cast<Form>().LastOrDefault(x => x.IsHandleCreated && x.Visible && x.Modal && !(x is WaitForm));
        if (f == null)
          return;
        string testo = MessaggiMono.Testo(f);
        if (testo != null)
        {
          messaggi.Add(testo);
          f.DialogResult = DialogResult.OK;
        }
        else if (dialoghi.Count > 0)
          dialoghi.Dequeue()(f);
      };
      timer.Start();
    }

    /// <summary>
    /// Forms left open are closed so the next test's Start does not answer "Comando già attivo".
    /// </summary>
    public void Dispose()
    {
      timer.Dispose();
      foreach (Rot3DForm f in Application.OpenForms.OfType<Rot3DForm>().Where(x => x.IsHandleCreated).ToList())
        f.Close();
    }

    // anelli dodecagonali di raggio 15 (quota 100) e 25 (quota 100.5) e una linea qualunque
    private void Disegno()
    {
      CadDrawing.Current = new CadDrawing();
      interno = Anello(15, 1000, "Anello interno", 100.0);
      esterno = Anello(25, 2000, "Anello esterno", 100.5);
      CADDatoArrayMgd d = new CADDatoArrayMgd();
      d.Add(10, new Point3DMgd(50, 0, 0));
      d.Add(11, new Point3DMgd(60, 0, 0));
      linea = CadDrawing.Current.NuovaEntita(10020, d);
    }

    /// <summary>
    /// 12 vertices 30° apart on radius r, flagged closed with 70 = 1. The xdata holds the type
    /// 5040, the roundabout name, the ring code, its description and the base elevation. A side is
    /// 2r·sin 15°, 7.7646 for r 15, and 12 sides give 93.175.
    /// </summary>
    private static CadEntity Anello(double r, int codice, string descrizione, double quota)
    {
      CADDatoArrayMgd d = new CADDatoArrayMgd();
      d.Add(70, 1);
      for (int i = 0; i < 12; i++)
        d.Add(10, new Point3DMgd(r * Math.Cos(Math.PI * i / 6), r * Math.Sin(Math.PI * i / 6), 0));
      CadEntity e = CadDrawing.Current.NuovaEntita(10022, d);
      CADDatoArrayMgd x = new CADDatoArrayMgd();
      x.Add(1070, 5040);
      x.Add(1000, "Rot1");
      x.Add(1070, codice);
      x.Add(1000, descrizione);
      x.Add(1040, quota);
      e.XData[RO] = x;
      return e;
    }

    private static void Risposte(params string[] righe)
    {
      Queue<string> q = new Queue<string>(righe);
      // Once the queue is empty every prompt receives "ESC".
      CadInput.Sorgente = () => q.Count > 0 ? q.Dequeue() : "ESC";
    }

    private static Rot3DForm Form()
    {
      // _rotMain is static and _rotForm is an instance field of it; both are private.
      object main = typeof(Rotatorie3DMain).GetField("_rotMain", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
      return (Rot3DForm)typeof(Rotatorie3DMain).GetField("_rotForm", NP).GetValue(main);
    }

    private static T Campo<T>(Rot3DForm f, string nome)
    {
      return (T)typeof(Rot3DForm).GetField(nome, NP).GetValue(f);
    }

    // il ciglio 3D disegnato per l'anello
    private static CadEntity Ciglio3D(CadEntity anello)
    {
      // The single live 10023 entity whose RO xdata item 2 points back to the ring; Single throws
      // if there are none or several.
      return CadDrawing.Current.Entita.Where(e => !e.Cancellata && e.Tipo == 10023 && e.XData.ContainsKey(RO)
        && e.XData[RO][2].GetEntityID() is CadEntityID id && id.Entita == anello).Single();
    }

    private static double[] Quote(CadEntity e)
    {
      return e.Punti().Select(p => Math.Round(p.z, 3)).ToArray();
    }

    /// <summary>
    /// Answers with the inner ring's handle, so the form opens on that roundabout, then selects the
    /// edge to edit.
    /// </summary>
    private Rot3DForm Apri(string ciglio = "Anello interno")
    {
      Disegno();
      Risposte(interno.Handle);
      Rotatorie3DMain.Start();
      Rot3DForm f = Form();
      Campo<ComboBox>(f, "comboBoxCigli").SelectedItem = ciglio;
      return f;
    }

    // scrive il valore nella cella come l'utente: modifica e conferma
    private static void Scrivi(DataGridView g, int riga, int colonna, string valore)
    {
      g.CurrentCell = g.Rows[riga].Cells[colonna];
      // Editing through BeginEdit, EditingControl and EndEdit runs the grid's parse and commit
      // path, which setting Cell.Value directly would skip.
      g.BeginEdit(true);
      g.EditingControl.Text = valore;
      g.EndEdit();
    }

    [Fact]
    public void Cdro3dDisegnaICigli3DDopoUnaSceltaNonValidaENonRiparteConIlFormAperto()
    {
      Disegno();
      Risposte(linea.Handle, interno.Handle);
      Rotatorie3DMain.Start();
      Assert.Equal(new[] { "Entità selezionata non valida: selezionare il blocco o l'anello della rotatoria" }, messaggi);
      Rot3DForm f = Form();
      Assert.True(f.Visible);
      // The title ends with "Rotatoria 3D - Rot1", 19 characters.
      Assert.Equal("Rotatoria 3D - Rot1", f.Text.Substring(f.Text.Length - 19));
      Assert.Equal(new[] { "Anello interno", "Anello esterno" }, Campo<ComboBox>(f, "comboBoxCigli").Items.Cast<string>());
      Assert.All(Quote(Ciglio3D(interno)), z => Assert.Equal(100, z));
      // 13 points for the 12-vertex closed ring, the first repeated at the end.
      Assert.Equal(13, Ciglio3D(esterno).Punti().Count);
      Assert.All(Quote(Ciglio3D(esterno)), z => Assert.Equal(100.5, z));

      Rotatorie3DMain.Start();
      Assert.Equal("Comando già attivo", messaggi.Last());
      // The second Start shows the message and draws nothing, so there are still two edges.
      Assert.Equal(2, CadDrawing.Current.Entita.Count(e => e.Tipo == 10023));
    }

    [Fact]
    public void UnVerticeAggiuntoNellaGrigliaCambiaLeQuoteDelCiglio3D()
    {
      Rot3DForm f = Apri();
      DataGridView g = Campo<CDGridControl>(f, "_gridPuntiVertice").DataGridView1;
      Scrivi(g, 0, 0, "0");
      Scrivi(g, 0, 1, "100");
      // Half the length of a circle of radius 15 (2π·15 = 94.248), about 47.124.
      Scrivi(g, 1, 0, (94.2477796 / 2).ToString());
      Scrivi(g, 1, 1, "101");
      // Two vertices plus the grid's empty new row.
      Assert.Equal(3, g.Rows.Count);
      // il dodecagono di raggio 15 è lungo 12 * 7.7646 = 93.175: a metà vale 101 e poi resta
      double[] z = Quote(Ciglio3D(interno));
      Assert.Equal(100, z[0]);
      // The first polygon vertex is at progressive 7.76457, so the elevation is 100 + 7.76457 /
      // 47.12389.
      Assert.Equal(Math.Round(100 + 7.76457 / 47.12389, 3), z[1]);
      Assert.Equal(101, z.Last());
      // la verifica segue: un punto di riferimento a metà
      DataGridView v = Campo<CDGridControl>(f, "_gridPuntiVerifica").DataGridView1;
      Scrivi(v, 0, 0, "10");
      Scrivi(v, 0, 1, "100.5");
      // Column 3 shows the profile at progressive 10 (100 + 10 / 47.12389) minus the reference
      // 100.5, formatted F3.
      Assert.Equal(Math.Round(100 + 10 / 47.12389 - 100.5, 3).ToString("F3"), v.Rows[0].Cells[3].Value);
      // Canc toglie il vertice e il ciglio torna piano a 100
      g.CurrentCell = g.Rows[1].Cells[0];
      // OnKeyDown is protected; reflection sends Delete as if typed on the selected row.
      typeof(DataGridView).GetMethod("OnKeyDown", NP).Invoke(g, new object[] { new KeyEventArgs(Keys.Delete) });
      Assert.Equal(2, g.Rows.Count);
      Assert.All(Quote(Ciglio3D(interno)), q => Assert.Equal(100, q));
    }
      private static void Seleziona(ComboBox c, string inizio)
    {
      // Selects the first item starting with the prefix; a missing prefix gives −1 and clears the
      // selection.
      c.SelectedIndex = c.Items.Cast<string>().ToList().FindIndex(x => x.StartsWith(inizio));
    }

    [Fact]
    public void UnPuntoTrascinatoNelGraficoCambiaLaQuotaEIlCiglio3D()
    {
      Rot3DForm f = Apri();
      DataGridView g = Campo<CDGridControl>(f, "_gridPuntiVertice").DataGridView1;
      Scrivi(g, 0, 0, "0");
      Scrivi(g, 0, 1, "100");
      IChartProcedure proc = Campo<IChartProcedure>(f, "_proceduraCigli");
      // The chart series with code "5051*" mirrors the vertex grid; serie[0] is the vertex just
      // written at (0, 100).
      IChartSerie serie = Enumerable.Range(0, proc.Count()).Select(i => proc[i]).Single(x => x.Code == "5051*");
      Quatania.CDChartControl.CDChartControl grafico = Campo<Quatania.CDChartControl.CDChartControl>(f, "_cdChartControl");
      // Chart_EndModifyValue is private; invoking it stands in for the end of a drag to (0, 99).
      typeof(Quatania.CDChartControl.CDChartControl).GetMethod("Chart_EndModifyValue", NP)
        .Invoke(grafico, new object[] { new ChartEventArgs { Point = serie[0], NewValue = new PointF(0, 99) } });
      Assert.Equal(99.ToString("F3"), g.Rows[0].Cells[1].Value);
      Assert.All(Quote(Ciglio3D(interno)), z => Assert.Equal(99, z));
      Assert.Equal(99, Enumerable.Range(0, proc.Count()).Select(i => proc[i]).Single(x => x.Code == "5051*")[0].YValue);
    }

    [Fact]
    public void IlCambioDelModoDiCalcoloRicalcolaLeQuoteDallaPendenzaTrasversale()
    {
      Rot3DForm f = Apri("Anello esterno");
      ComboBox modi = Campo<ComboBox>(f, "comboBoxQuoteDa");
      // The cross slope option names the other ring it is measured from.
      Assert.Equal(new[] { "Vertici del profilo", "Piano", "Pendenza trasversale da Anello interno" }, modi.Items.Cast<string>());
      Seleziona(modi, "Pendenza");
      // With no rotation points the outer edge takes the inner ring's elevation, 100.
      Assert.All(Quote(Ciglio3D(esterno)), z => Assert.Equal(100, z));
      // 10% per i 10 m tra i vertici degli anelli
      DataGridView g = Campo<CDGridControl>(f, "_gridPuntiRotazione").DataGridView1;
      Scrivi(g, 0, 0, "0");
      // 10 % over the 10 m between the rings adds 1: 100 + 0.1 · 10 = 101.
      Scrivi(g, 0, 1, "10");
      Assert.All(Quote(Ciglio3D(esterno)), z => Assert.Equal(101, z));
      Seleziona(modi, "Vertici");
      // Back to profile vertices with none entered, the edge returns to the ring's base elevation
      // 100.5.
      Assert.All(Quote(Ciglio3D(esterno)), z => Assert.Equal(100.5, z));
    }

    [Fact]
    public void IlPianoPassaPerIPuntiOSegueLAnelloDelLatoEIRiferimentiCircolariDannoLaQuotaDiBase()
    {
      Disegno();
      // A third ring with radius 28 and the same code as the outer ring.
      CadEntity marciapiede = Anello(28, 2000, "Marciapiede", 100);
      IRotatoria3D rot = Rotatorie3DFactory.allocaRotatoria();
      Assert.Equal(1, rot.disegna(CadDrawing.Current.Id(marciapiede)));
      // Edges in the order inner, outer, footway, as the indices below use them.
      ICiglio3D[] cigli = rot.getCigli().Cast<IGroupMember>().Select(m => (ICiglio3D)m.getContenuto()).ToArray();
      // l'anello esterno sul piano z = 100.5 + 0.1 x per tre punti (vertici 0, 3, 6)
      IGroup piano = cigli[1].getPunti(DatiConst.TIPO_CALCOLO_PIANO);
      double lato = cigli[1].getLunghezza() / 12;
      // Vertex 0 (25, 0) is at 103, vertex 3 (0, 25) at 100.5 and vertex 6 (−25, 0) at 98, all on
      // z = 100.5 + 0.1x.
      foreach (double[] pq in new[] { new[] { 0, 103.0 }, new[] { 3 * lato, 100.5 }, new[] { 6 * lato, 98.0 } })
      {
        IPuntoCiglio p = (IPuntoCiglio)((IDatiTable)piano).addNew();
        p.setDato(new DatoMgd(DatiConst.PROG) { reale = pq[0] });
        p.setDato(new DatoMgd(DatiConst.QUOTA) { reale = pq[1] });
      }
      cigli[1].setTipoCalcolo(DatiConst.TIPO_CALCOLO_PIANO);
      // il marciapiede parallelo al suo anello, 25 cm sopra
      cigli[2].setTipoCalcolo(DatiConst.TIPO_CALCOLO_PIANO);
      cigli[2].setUsaPianoParallelo(1);
      cigli[2].setDiffQuotaPiani(0.25);
      rot.disegna3D(null);
      // The trailing 103.0 is the closing point repeating vertex 0.
      Assert.Equal(esterno.Punti().Select(p => Math.Round(100.5 + 0.1 * p.x, 3)).Concat(new[] { 103.0 }), Quote(Ciglio3D(esterno)));
      // The footway is parallel to the outer plane and 0.25 higher: 100.75 + 0.1x, so 103.55 at x
      // 28.
      Assert.Equal(marciapiede.Punti().Select(p => Math.Round(100.75 + 0.1 * p.x, 3)).Concat(new[] { 103.55 }), Quote(Ciglio3D(marciapiede)));
      // interno ed esterno in pendenza l'uno dall'altro
      cigli[0].setTipoCalcolo(DatiConst.TIPO_CALCOLO_PENDENZA);
      cigli[0].setProfRif(DatiConst.ESTERNO);
      cigli[1].setTipoCalcolo(DatiConst.TIPO_CALCOLO_PENDENZA);
      cigli[1].setProfRif(DatiConst.INTERNO);
      // Each ring takes its slope from the other, a circular reference, and both fall back to
      // their base elevations.
      rot.disegna3D(null);
      Assert.All(Quote(Ciglio3D(interno)), z => Assert.Equal(100, z));
      Assert.All(Quote(Ciglio3D(esterno)), z => Assert.Equal(100.5, z));
    }

    [Fact]
    public void LaSceltaSulDisegnoDaLaProgressivaDelPuntoSulCiglio()
    {
      Rot3DForm f = Apri();
      DataGridView g = Campo<CDGridControl>(f, "_gridPuntiVertice").DataGridView1;
      Scrivi(g, 0, 0, "0");
      Scrivi(g, 0, 1, "101");
      // a 5 m dal primo vertice lungo il primo lato; il centro non è sul ciglio e la scelta si ripete
      Point3DMgd a = interno.Punti()[0], b = interno.Punti()[1];
      double l = Math.Sqrt((b.x - a.x) * (b.x - a.x) + (b.y - a.y) * (b.y - a.y));
      // "0,0" is the centre, not on the edge, so the pick is asked again; the second point lies 5
      // m along the first side.
      Risposte("0,0", (a.x + 5 * (b.x - a.x) / l).ToString(System.Globalization.CultureInfo.InvariantCulture) + "," + (a.y + 5 * (b.y - a.y) / l).ToString(System.Globalization.CultureInfo.InvariantCulture));
      typeof(DataGridView).GetMethod("OnCellDoubleClick", NP).Invoke(g, new object[] { new DataGridViewCellEventArgs(0, 0) });
      Assert.Equal(5.ToString("F3"), g.Rows[0].Cells[0].Value);
      // The picked point adds a vertex to the 3D edge: 14 points instead of 13.
      Assert.Equal(14, Ciglio3D(interno).Punti().Count);
    }

    [Fact]
    public void LEsportazioneDisegnaTracciatiECartigliDiProfiloAlPunto()
    {
      Rot3DForm f = Apri();
      Risposte("0,-50");
      // "0,-50" answers the insertion point prompt.
      Campo<ToolStripButton>(f, "toolStripButtonEsporta").PerformClick();
      List<CadEntity> cartigli = CadDrawing.Current.Entita.Where(e => e.Tipo == 10100).ToList();
      Assert.Equal(2, cartigli.Count);
      Assert.True(new Quatania.CDEngineeringMix.GestOggetto.CDCartiglioProfilo(CadDrawing.Current.Id(cartigli[0])).isValido());
      Point3DMgd[] c = cartigli[0].Punti().ToArray();
      // The first profile title block spans x 0 to 93.175, the ring length, and y −54 to −50.
      Assert.Equal(new[] { 0, -54, 93.175, -50 }, new[] { c[0].x, c[0].y, Math.Round(c[1].x, 3), c[1].y });
      List<CadEntity> assi = CadDrawing.Current.Entita.Where(e => e.XData.ContainsKey("CD-CIVIL_DESIGN-CD-PD")).ToList();
      Assert.Equal(new[] { "Rot1 - Anello interno", "Rot1 - Anello esterno" }, assi.Select(e => e.XData["CD-CIVIL_DESIGN-CD-PD"][1].GetStringa()));
      // Exported alignments follow the ring: 13 points, the closing one included.
      Assert.Equal(13, assi[0].Punti().Count);
      Assert.True(f.Visible);
    }

    [Fact]
    public void AggiornaERicaricaRileggonoLaPiantaETengonoIPunti()
    {
      Rot3DForm f = Apri();
      DataGridView g = Campo<CDGridControl>(f, "_gridPuntiVertice").DataGridView1;
      Scrivi(g, 0, 0, "0");
      Scrivi(g, 0, 1, "102");
      CadEntity c3d = Ciglio3D(interno);
      IRotatoria3D prima = f.Rotatoria;
      foreach (Point3DMgd p in interno.Punti())
        p.x += 100;
      // Aggiorna builds a new roundabout object but reuses the existing 3D entity, which moves
      // with the ring (first x 15 to 115) and keeps the elevation 102.
      Rotatorie3DMain.Aggiorna(CadDrawing.Current.Id(interno));
      Assert.NotSame(prima, f.Rotatoria);
      Assert.Same(c3d, Ciglio3D(interno));
      Assert.Equal(115, c3d.Punti()[0].x, 6);
      Assert.All(Quote(c3d), z => Assert.Equal(102, z));
      // il ricaricamento dal form: l'esterno cambia quota di base
      esterno.XData[RO] = new CADDatoArrayMgd { { 1070, 5040 }, { 1000, "Rot1" }, { 1070, 2000 }, { 1000, "Anello esterno" }, { 1040, 99.0 } };
      Campo<ToolStripButton>(f, "toolStripButtonAggiorna").PerformClick();
      Assert.All(Quote(Ciglio3D(esterno)), z => Assert.Equal(99, z));
      // Reloading from the form redraws in place: still exactly two 3D edges.
      Assert.Equal(2, CadDrawing.Current.Entita.Count(e => e.Tipo == 10023));
    }

    // riaperto dal file salvato: il gruppo del modo a piano si vede e il colore scelto resta
    [Fact]
    public void IlDisegnoRiapertoTieneIlPianoVisibileEIlColore()
    {
      Rot3DForm f = Apri("Anello esterno");
      // Handler for the settings dialog: colour 3, then confirm with its AcceptButton.
      dialoghi.Enqueue(d =>
      {
        ((TextBox)d.Controls.Find("textColore", true)[0]).Text = "3";
        ((Button)d.AcceptButton).PerformClick();
      });
      Campo<ToolStripButton>(f, "Impostazioni").PerformClick();
      Seleziona(Campo<ComboBox>(f, "comboBoxQuoteDa"), "Piano");
      f.Close();
      string file = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "rotatoria020.json");
      // Saved and reloaded as a new drawing object, so the state must come from the file and not
      // from memory.
      CadDrawing.Current.Save(file);
      CadDrawing.Current = CadDrawing.Load(file);
      Risposte(esterno.Handle);
      Rotatorie3DMain.Start();
      f = Form();
      Campo<ComboBox>(f, "comboBoxCigli").SelectedItem = "Anello esterno";
      Assert.True(Campo<CheckBox>(f, "checkBoxPiano").Checked);
      Assert.True(Campo<CDGridControl>(f, "_gridPuntiPiano").Visible);
      DatoMgd colore = new DatoMgd(DatiConst.COLORE_3D);
      // The colour chosen before saving is read back from the reopened roundabout.
      f.Rotatoria.getDato(DatiConst.COLORE_3D, colore);
      Assert.Equal(3, colore.intero);
    }

    [Fact]
    public void LeImpostazioniCambianoIlLayerDeiCigli3D()
    {
      Rot3DForm f = Apri();
      dialoghi.Enqueue(d =>
      {
        ((TextBox)d.Controls.Find("textLayer3D", true)[0]).Text = "R3D";
        ((Button)d.AcceptButton).PerformClick();
      });
      Campo<ToolStripButton>(f, "Impostazioni").PerformClick();
      // The new layer applies to both existing 3D edges, not only to the selected one.
      Assert.Equal("R3D", Ciglio3D(interno).Layer);
      Assert.Equal("R3D", Ciglio3D(esterno).Layer);
    }
}
}
