/*
 * Runs the road-axis visibility checks through their real forms. Each test builds a fresh drawing
 * with an axis and one obstacle, then calls code that opens modal dialogs. A timer started in the
 * constructor answers message boxes with OK and records their text, and hands every other new
 * modal form to the next queued action. An exception thrown inside an action is kept and rethrown
 * by Dispose. Actions must therefore be queued before the call that opens the dialog, in the order
 * the dialogs appear.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Quatania.CADFactoryMgd;
using Quatania.CADInterfaceMgd;
using Quatania.CDEngineeringMix.Tracciato;
using Quatania.CDEngineeringMix.Visibilita;
using Quatania.GenericDatoMgd;
using Quatania.VerificheTracciato;
using Xunit;

namespace Quatania.Tests
{
  public class Part021Tests : IDisposable
  {
    private const string PD = "CD-CIVIL_DESIGN-CD-PD";
    private readonly List<string> messaggi = new List<string>();
    private readonly Queue<Action<Form>> azioni = new Queue<Action<Form>>();
    /// <summary>
    /// A Forms timer ticks on the UI thread only while messages are pumped, which here means while
    /// the code under test waits in ShowDialog.
    /// </summary>
    private readonly Timer timer = new Timer { Interval = 50 };
    /// <summary>
    /// The last modal form handled, so a form that stays open over several ticks is not handled
    /// twice.
    /// </summary>
    private Form ultima;
    /// <summary>
    /// The first failure inside an action; it runs on the form's message loop, outside the test's
    /// own call stack, so Dispose rethrows it.
    /// </summary>
    private Exception errore;
    private CadEntity asse;

    // tracciato (0,0)-(100,0)-(200,100) e un ostacolo all'interno della curva, sul layer OSTACOLI:
    // la polilinea data, o la LINE (90,20)-(110,20)
    private void Disegno(params double[] ostacolo)
    {
      // Each test gets a new drawing in temp/p021, and the directory is created because scenario
      // files are written beside the drawing file.
      CadDrawing.Current = new CadDrawing { FileName = Path.Combine(Path.GetTempPath(), "p021", "d.json") };
      Directory.CreateDirectory(Path.GetDirectoryName(CadDrawing.Current.FileName));
      // The axis runs 100 along x, then √(100²+100²) ≈ 141.42 on the diagonal, 241.42 in all,
      // which bounds the stations the tests expect.
      asse = Entita(new[] { 0.0, 0, 100, 0, 200, 100 }, "ASSE");
      // T1 here is the axis name the scenarios in the last two tests are checked against: T1
      // opens, T2 is refused.
      asse.XData[PD] = new CADDatoArrayMgd { { 1070, 5001 }, { 1000, "Asse 1" }, { 1000, "T1" }, { 1040, 0.0 } };
      if (ostacolo.Length > 0)
        Entita(ostacolo, "OSTACOLI");
      else
        CadDrawing.Current.NuovaEntita(10020, new CADDatoArrayMgd { { 8, "OSTACOLI" }, { 10, new Point3DMgd(90, 20, 0) }, { 11, new Point3DMgd(110, 20, 0) } });
    }

    private static CadEntity Entita(double[] xy, string layer)
    {
      CADDatoArrayMgd d = new CADDatoArrayMgd { { 8, layer } };
      for (int i = 0; i < xy.Length; i += 2)
        d.Add(10, new Point3DMgd(xy[i], xy[i + 1], 0));
      return CadDrawing.Current.NuovaEntita(10022, d);
    }

    // alle finestre modali che si aprono, nell'ordine, le azioni date; ai messaggi risponde OK annotandoli
    public Part021Tests()
    {
      timer.Tick += (s, e) =>
      {
        // The last visible modal form is taken to be the one just shown on top.
        Form f = Application.OpenForms.Cast<Form>().LastOrDefault(x => x.Visible && x.Modal);
        if (f == null || f == ultima)
          return;
        ultima = f;
        string testo = MessaggiMono.Testo(f);
        if (testo != null)
        {
          messaggi.Add(testo);
          // Setting DialogResult closes the box and returns OK to the code that showed it.
          f.DialogResult = DialogResult.OK;
        }
        else if (azioni.Count > 0)
        {
          // un'asserzione fallita in un'azione chiude la finestra e fa fallire il test alla fine
          Action<Form> a = azioni.Dequeue();
          // Posting the action lets this tick return first, so a dialog the action opens is picked
          // up by a later tick; closing the form on failure lets the blocked ShowDialog return.
          f.BeginInvoke((Action)(() => { try { a(f); } catch (Exception ex) { errore = ex; f.Close(); } }));
        }
        else
          f.Close();
      };
      timer.Start();
    }

    public void Dispose()
    {
      timer.Dispose();
      if (errore != null)
        throw errore;
    }

    private static T Trova<T>(Control c, string nome) where T : Control
    {
      // Searches nested controls too; if the name is absent, indexing the empty result throws and
      // the test fails there.
      return (T)c.Controls.Find(nome, true)[0];
    }

    private static ScenarioCtrl Scenario(Form f, int scheda)
    {
      return (ScenarioCtrl)Trova<TabControl>(f, "tabScenari").TabPages[scheda].Controls[0];
    }

    private static List<TreeNode> Foglie(TreeNodeCollection nodi)
    {
      // Leaves are two levels down: roots, then scenarios, then one node per calculation.
      return nodi.Cast<TreeNode>().SelectMany(t => t.Nodes.Cast<TreeNode>()).SelectMany(s => s.Nodes.Cast<TreeNode>()).ToList();
    }

    // lo scenario corrente calcolato: Calcolo 1 con distanza 100, Calcolo 2 con distanza 20
    private VerificheTracciatoForm Finestra()
    {
      VerificheTracciatoForm f = new VerificheTracciatoForm(CDTracciato.Carica(CadDrawing.Current.Id(asse)));
      ScenarioCtrl c = Scenario(f, 0);
      c.aggiungiCalcolo();
      // Row 1, column 3 is the distance of the calculation just added; row 0 keeps its 100.
      Trova<DataGridView>(c, "gridCalcoli").Rows[1].Cells[3].Value = "20";
      c.calcola();
      return f;
    }

    private static List<CadEntity> Disegnate(int tipo, int colore)
    {
      // Group 62 holds the colour, so this picks one type and colour on the visibility layer.
      return CadDrawing.Current.Entita.Where(e => e.Layer == CDCalcoloVisibilita.LAYER && e.Tipo == tipo && e.Trova(62).GetIntero() == colore).ToList();
    }

    [Fact]
    public void IlComandoSegnaLeStazioniConESenzaVisibilita()
    {
      Disegno();
      Queue<string> righe = new Queue<string>(new[] { asse.Handle });
      // The command reads the axis handle as its first input; later reads get null.
      CadInput.Sorgente = () => righe.Count > 0 ? righe.Dequeue() : null;
      List<Color> colori = null;
      ICalcoloVisibilitaVerifica calcolo = null;
      azioni.Enqueue(f =>
      {
        Scenario(f, 0).aggiungiCalcolo();
        Trova<DataGridView>(f, "gridCalcoli").Rows[1].Cells[3].Value = "20";
        Trova<Button>(f, "buttonCalcola").PerformClick();
        List<TreeNode> foglie = Foglie(Trova<TreeView>(f, "treeViewCalc").Nodes);
        colori = foglie.Select(n => n.ForeColor).ToList();
        calcolo = (ICalcoloVisibilitaVerifica)foglie[0].Tag;
        f.Close();
      });
      // Start shows the dialog modally and returns only after the queued action closes it.
      VerificheTracciatoCommand.Start(1);
      Assert.Equal(new[] { Color.Red, Color.LimeGreen }, colori);
      StazioneVisibilita[] s = calcolo.getStazioni();
      // la distanza richiesta oltre la fine del tracciato (241.42) non si verifica
      Assert.Equal(Enumerable.Range(0, 15).Select(i => i * 10.0), s.Select(x => x.Pk));
      Assert.Equal(new[] { true, true, true, true, false }, s.Take(5).Select(x => x.Visibile));
      // At pk 40, a straight sight line to pk 130 crosses y = 20 near x = 116.6, past the
      // obstacle's end at 110. The line to pk 140 crosses near x = 102.4, inside the obstacle.
      // This fits a visible distance of 90.
      Assert.Equal(90, s[4].DistanzaVisibile, 6);
      Assert.Equal(20, s[4].OstacoloY, 6);
      Assert.InRange(s[4].OstacoloX, 90, 110);
    }

    [Fact]
    public void DisegnaVerificheDisegnaGliElementiSceltiDeiCalcoliSpuntati()
    {
      Disegno();
      VerificheTracciatoForm f = Finestra();
      ICalcoloVisibilitaVerifica calcolo = null;
      azioni.Enqueue(d =>
      {
        TreeView albero = Trova<TreeView>(d, "treeViewRaggiVis");
        TreeNode scenario = albero.Nodes[0].Nodes[0];
        // Checking the scenario checks its root; unchecking calculation 2 clears both parents,
        // leaving only calculation 1 (distance 100) selected.
        scenario.Checked = true;
        Assert.True(albero.Nodes[0].Checked);
        scenario.Nodes[1].Checked = false;
        Assert.False(scenario.Checked || albero.Nodes[0].Checked);
        calcolo = (ICalcoloVisibilitaVerifica)scenario.Nodes[0].Tag;
        Trova<CheckBox>(d, "checkBoxPuntiOst").Checked = true;
        Trova<CheckBox>(d, "checkBoxEsitoVer").Checked = true;
        Trova<Button>(d, "buttonOK").PerformClick();
      });
      // Returns the number of entities drawn, checked against the layer's count at the end.
      int n = f.disegnaVerifiche();
      StazioneVisibilita[] s = calcolo.getStazioni();
      int libere = s.Count(x => x.Visibile);
      // Colour 3 two-point lines with an end point, one per visible station; colour 2 lines, one
      // per station with a visible distance; colour 1 type 10029 entities, one per blocked
      // station.
      Assert.Equal(libere, Disegnate(10020, 3).Count(e => e.Punti().Count == 2 && e.Trova(11) != null));
      Assert.Equal(s.Count(x => x.DistanzaVisibile > 0), Disegnate(10020, 2).Count);
      Assert.Equal(s.Length - libere, Disegnate(10029, 1).Count);
      List<CadEntity> esito = Disegnate(10022, 3).Concat(Disegnate(10022, 1)).ToList();
      // The outcome is one polyline per gap between stations, 14 for 15 stations, each of width 3
      // in group 43.
      Assert.Equal(s.Length - 1, esito.Count);
      Assert.All(esito, e => Assert.Equal(3.0, e.Trova(43).GetDouble()));
      Assert.Equal(CadDrawing.Current.Entita.Count(e => e.Layer == CDCalcoloVisibilita.LAYER), n);
    }

    [Fact]
    public void UnoSpessoreNonNumericoDisegnaLEsitoSenzaSpessore()
    {
      Disegno();
      VerificheTracciatoForm f = Finestra();
      azioni.Enqueue(d =>
      {
        // Only calculation 2 (distance 20) is selected, with the outcome drawing alone.
        Trova<TreeView>(d, "treeViewRaggiVis").Nodes[0].Nodes[0].Nodes[1].Checked = true;
        Trova<CheckBox>(d, "checkBoxDisVisLib").Checked = false;
        Trova<CheckBox>(d, "checkBoxDisDistVis").Checked = false;
        Trova<CheckBox>(d, "checkBoxEsitoVer").Checked = true;
        Trova<TextBox>(d, "textBoxSpessore").Text = "abc";
        Trova<Button>(d, "buttonOK").PerformClick();
      });
      // Distance 20 gives stations 0 to 220 (230 + 20 > 241.42), 23 of them, so 22 matches the
      // gaps between them.
      Assert.Equal(22, f.disegnaVerifiche());
      // The unreadable thickness gives width 0 instead of an error.
      Assert.All(CadDrawing.Current.Entita.Where(e => e.Layer == CDCalcoloVisibilita.LAYER), e => Assert.Equal(0.0, e.Trova(43).GetDouble()));
    }

    [Fact]
    public void SalvaComeScriveLoScenarioCheSiRiapre()
    {
      Disegno();
      // The file name is the axis name, a dash and the scenario name; deleting it first gives the
      // Exists check meaning.
      string file = Path.Combine(Path.GetDirectoryName(CadDrawing.Current.FileName), "Asse 1-S2.xml");
      File.Delete(file);
      VerificheTracciatoForm f = Finestra();
      bool sostituibile = true;
      azioni.Enqueue(d =>
      {
        // With only the current scenario open, the option to replace it is expected to be
        // disabled.
        sostituibile = Trova<CheckBox>(d, "checkBoxScenarioCorrente").Enabled;
        Trova<TextBox>(d, "textBoxNomeScenario").Text = "S2";
        Trova<Button>(d, "buttonOK").PerformClick();
      });
      f.salvaCome();
      Assert.False(sostituibile);
      Assert.True(File.Exists(file));
      // la scheda del file è aperta; al suo posto lo scenario corrente
      azioni.Enqueue(d =>
      {
        Trova<CheckBox>(d, "checkBoxScenarioCorrente").Checked = true;
        Trova<Button>(d, "buttonOK").PerformClick();
      });
      // The offset is changed only on the file's tab; after the save, tab 0 is expected to carry
      // it in a separate object.
      Scenario(f, 1).Scenario.Offset = 0;
      f.salvaCome();
      Assert.Equal(0, Scenario(f, 0).Scenario.Offset);
      Assert.NotSame(Scenario(f, 0).Scenario, Scenario(f, 1).Scenario);

      VerificheTracciatoForm g = new VerificheTracciatoForm(CDTracciato.Carica(CadDrawing.Current.Id(asse)));
      Assert.True(g.apriScenario(file));
      Assert.Equal(new[] { "Scenario Corrente", "Asse 1-S2" }, g.NodiCalcoli[0].Nodes.Cast<TreeNode>().Select(n => n.Text));
      // The reopened results keep the colours they had after calculation.
      Assert.Equal(new[] { Color.Red, Color.LimeGreen }, g.NodiCalcoli[0].Nodes[1].Nodes.Cast<TreeNode>().Select(n => n.ForeColor));
    }

    [Fact]
    public void NonSiApreUnoScenarioDiUnAltroTracciatoNeUnFileIlleggibile()
    {
      Disegno();
      string file = Path.Combine(Path.GetDirectoryName(CadDrawing.Current.FileName), "altro.xml");
      // A scenario for axis T2, while the drawing's axis is T1.
      new CDScenarioVerifica { NomeTracciato = "T2" }.salva(file);
      VerificheTracciatoForm f = Finestra();
      Assert.False(f.apriScenario(file));
      Assert.False(f.apriScenario(file + ".no"));
      // Each refusal shows one message box, which the timer records and answers.
      Assert.Equal(2, messaggi.Count);
      Assert.Single(f.NodiCalcoli[0].Nodes);
    }

    [Fact]
    public void UnaPolilineaChiusaOstacolaAncheColLatoDiChiusura()
    {
      // il bersaglio a 100 m dalla progressiva 60 è nel quadrato, entrando dal lato di chiusura
      Disegno(140, 38, 147, 38, 147, 45, 140, 45);
      // Group 70 set to 1 closes the polyline, adding the side from (140,45) back to (140,38).
      CadDrawing.Current.Entita.Last().Dati.Add(70, 1);
      CDScenarioVerifica scenario = new CDScenarioVerifica { NomeTracciato = "T1" };
      // Station 60 targets pk 160, near (142.43, 42.43) inside the square. The line from (60,0)
      // crosses x = 140 at y ≈ 41.2 and meets y = 38 only at x ≈ 133.8, so the closing side is the
      // only one it crosses.
      ICalcoloVisibilitaVerifica c = scenario.aggiungiCalcolo("C", 60, 60, 100);
      Assert.Equal(0, c.isCalculated());
      scenario.calcola(CDTracciato.Carica(CadDrawing.Current.Id(asse)));
      Assert.Equal(2, c.isCalculated());
    }
  }
}
