/*
 * Tests the labelling command, which writes chainage texts along an alignment using styles kept as
 * XML files under the Styles folder. xUnit builds one instance per test, so each test gets its own
 * timer and message list. The constructor starts a timer that, for each new window, either runs
 * the test's scenario on the style window and then closes it, or records a message box's text and
 * answers it. Dispose removes the Stile*.xml styles and the saved window file, so each test starts
 * with only the predefined styles. Disegno sets up a two-segment alignment and the active
 * environment, and Risposte queues the command-line answers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Quatania.CADFactoryMgd;
using Quatania.CADInterfaceMgd;
using Quatania.CDLabels;
using Quatania.CDLabelsAPP;
using Quatania.GenericDatoMgd;
using Quatania.GenericForms;
using Quatania.ProjectManager;
using Xunit;

namespace Quatania.Tests
{
  public class Part006Tests : IDisposable
  {
    private static readonly string stiliPath = CDProjectManager.Utils().GetCDPath() + "CDLabels" + Path.DirectorySeparatorChar + "Styles";
    /// <summary>
    /// The text of every message box in the order shown, including those from more than one run.
    /// </summary>
    private readonly List<string> messaggi = new List<string>();
    private readonly Timer timer = new Timer { Interval = 100 };
    /// <summary>
    /// Set per run before the command starts; when it is null the style window is closed at once.
    /// </summary>
    private Action<Form> scenario;
    private CadEntity asse;

    // ai messaggi risponde Sì o OK annotandone il testo; alla finestra degli stili esegue lo scenario e la chiude
    public Part006Tests()
    {
      var viste = new HashSet<Form>();
      timer.Tick += (s, e) =>
      {
        foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
          if (f.Visible && f.IsHandleCreated && viste.Add(f))
            f.BeginInvoke(new Action(() =>
            {
              // The window is closed in finally so that an assertion failing inside the scenario
              // still ends the modal window and lets run return.
              if (f is CDLabelsApp_Form)
              {
                try { scenario?.Invoke(f); } finally { f.Close(); }
                return;
              }
              string testo = MessaggiMono.Testo(f);
              messaggi.Add(testo);
              // Setting DialogResult closes a modal form; texts ending in "?" are questions and
              // get Yes, for example the confirmation to delete styles.
              f.DialogResult = testo.EndsWith("?") ? DialogResult.Yes : DialogResult.OK;
            }));
      };
      timer.Start();
    }

    public void Dispose()
    {
      timer.Dispose();
      foreach (string f in Directory.GetFiles(stiliPath, "Stile*.xml"))
        File.Delete(f);
      File.Delete(Path.Combine(stiliPath, "..", "CDLabelsApp_Form.xml"));
    }

    // tracciato (0,0)-(100,0)-(200,100) da progressiva 0, ambiente attivo dato
    private void Disegno(int ambiente)
    {
      CadDrawing.Current = new CadDrawing();
      CADDatoArrayMgd d = new CADDatoArrayMgd { { 10, new Point3DMgd(0, 0, 0) }, { 10, new Point3DMgd(100, 0, 0) }, { 10, new Point3DMgd(200, 100, 0) } };
      asse = CadDrawing.Current.NuovaEntita(10022, d);
      asse.XData["CD-CIVIL_DESIGN-CD-PD"] = new CADDatoArrayMgd { { 1070, 5001 }, { 1000, "Asse 1" }, { 1000, "T1" }, { 1040, 0.0 } };
      // The value stored in CDAMBIENTE decides what the command does: with 2 it first asks for the
      // alignment, with 4 the window opens at once, and with 0 it ends with a message.
      CDProjectManager.Utils().PutSym("CDAMBIENTE", new CADDatoArrayMgd { { 1, ambiente } });
    }

    private static void Risposte(params string[] righe)
    {
      Queue<string> q = new Queue<string>(righe);
      CadInput.Sorgente = () => q.Count > 0 ? q.Dequeue() : null;
    }

    private static CDGridControl Griglia(Form f) => (CDGridControl)f.Controls.Find("griglia", true)[0];
    private static void Premi(Form f, string nome) => ((Button)f.Controls.Find(nome, true)[0]).PerformClick();
    private static List<string> Nomi(Form f) => Griglia(f).ArrayRows.Cast<IDatiRecord>().Select(r => r.getDescrizioneRecord()).ToList();

    private static void Seleziona(Form f, string nome)
    {
      DataGridView g = Griglia(f).DataGridView1;
      g.ClearSelection();
      // Column 2 of the row with that name; IndexOf returns −1 for a missing name, which makes
      // Rows throw.
      g.Rows[Nomi(f).IndexOf(nome)].Cells[2].Selected = true;
    }

    private static List<CadEntity> Testi() => CadDrawing.Current.Entita.Where(e => e.Tipo == 10030).ToList();

    [Fact]
    public void EtichettaIlTracciatoSceltoConLoStile()
    {
      Disegno(2);
      Risposte(asse.Handle);
      List<string> nomi = null;
      scenario = f =>
      {
        nomi = Nomi(f);
        // Steps of 100 over a length of 241.4 give labels at chainage 0, 100 and 200.
        Seleziona(f, "Progressive 100");
        Premi(f, "buttonEtichetta");
      };
      CDLabelsApp_cmd.run();
      Assert.Equal(new[] { "Progressive 100", "Progressive 25" }, nomi);
      List<CadEntity> t = Testi();
      Assert.Equal(new[] { "Pk 0.00", "Pk 100.00", "Pk 200.00" }, t.Select(e => e.Trova(1).GetStringa()));
      Point3DMgd p = t[2].Trova(10).GetPunto();
      // Chainage 200 lies 100 along the diagonal from (100, 0), that is at (100 + 100√0.5,
      // 100√0.5), with an angle of 45.
      Assert.Equal(100 + 100 * Math.Sqrt(0.5), p.x, 6);
      Assert.Equal(100 * Math.Sqrt(0.5), p.y, 6);
      Assert.Equal(45, t[2].Trova(50).GetDouble(), 6);
      Assert.Equal(3, t[2].Trova(40).GetDouble());
      Assert.All(t, e => Assert.Equal("CD-ETICHETTE", e.Layer));
    }

    [Fact]
    public void SenzaTracciatoSceltoIlMessaggioENessunaFinestra()
    {
      Disegno(2);
      // Cancelling the alignment prompt ends the command with the message, and the style window
      // never opens.
      Risposte("ESC");
      bool aperta = false;
      scenario = f => aperta = true;
      CDLabelsApp_cmd.run();
      Assert.False(aperta);
      Assert.Equal(new[] { "Per utilizzare questo comando e' necessario attivare un tracciato." }, messaggi);
    }

    // nuovo stile modificato nella griglia: salvato, elencato alla volta dopo con la misura della finestra
    [Fact]
    public void NuovoStileSalvatoERilettoAlProssimoAvvio()
    {
      Disegno(4);
      scenario = f =>
      {
        // The new style becomes the current row; column 1 set to 20 gives the steps checked at the
        // end.
        Premi(f, "buttonNuovo");
        DataGridView g = Griglia(f).DataGridView1;
        Assert.Equal(Nomi(f).IndexOf("Stile 1"), g.CurrentCell.RowIndex);
        g.CurrentCell = g[1, g.CurrentCell.RowIndex];
        g.BeginEdit(true);
        g.EditingControl.Text = "20";
        g.EndEdit();
        // il nome di un altro stile: rifiutato, la riga torna al nome di prima
        g.CurrentCell = g[0, g.CurrentCell.RowIndex];
        g.BeginEdit(true);
        g.EditingControl.Text = "Progressive 25";
        g.EndEdit();
        // The rejected rename leaves the list unchanged, and the message "Impossibile salvare lo
        // stile Progressive 25" is recorded.
        Assert.Equal(new[] { "Progressive 100", "Progressive 25", "Stile 1" }, Nomi(f));
        f.Size = new System.Drawing.Size(700, 333);
      };
      CDLabelsApp_cmd.run();
      Assert.True(File.Exists(Path.Combine(stiliPath, "Stile 1.xml")));

      List<string> nomi = null;
      System.Drawing.Size misura = default;
      // The first click on buttonEtichetta gets "ESC" and shows the message; the second gets the
      // handle and labels.
      Risposte("ESC", asse.Handle);
      scenario = f =>
      {
        nomi = Nomi(f);
        misura = f.Size;
        Seleziona(f, "Stile 1");
        Premi(f, "buttonEtichetta");
        Premi(f, "buttonEtichetta");
      };
      CDLabelsApp_cmd.run();
      Assert.Equal(new[] { "Progressive 100", "Progressive 25", "Stile 1" }, nomi);
      Assert.Equal(new System.Drawing.Size(700, 333), misura);
      Assert.Equal(new[] { "Impossibile salvare lo stile Progressive 25", "Per utilizzare questo comando e' necessario attivare un tracciato." }, messaggi);
      // With steps of 20 the labels run from 0 to 240, thirteen of them, since 260 is past the
      // length of 241.4.
      Assert.Equal(Enumerable.Range(0, 13).Select(i => "Pk " + (i * 20) + ".00"), Testi().Select(e => e.Trova(1).GetStringa()));
    }

    [Fact]
    public void EliminaRinominaERegoleDelloStile()
    {
      ICDLabels_Observable stili = CDLabelsUtils.getStili();
      var factory = new CDLabelsFactory();
      var a = (CDStileEtichette)factory.AllocaICDObject((int)CDFoundationMix.ICDObjectMgd.CdInterfaceTypes.CD_IINTF_STILE_ETICHETTE);
      // A blank name, a name with "/", a zero step and an empty layer are each refused with 0.
      Assert.Equal(0, a.setDato(new DatoMgd(CDStileEtichette.NOME) { stringa = " " }));
      Assert.Equal(0, a.setDato(new DatoMgd(CDStileEtichette.NOME) { stringa = "a/b" }));
      Assert.Equal(0, a.setDato(new DatoMgd(CDStileEtichette.PASSO) { reale = 0 }));
      Assert.Equal(0, a.setDato(new DatoMgd(CDStileEtichette.LAYER) { stringa = "" }));
      a.Nome = "Progressive 25";
      // Saving under the name of an existing style returns 0.
      Assert.Equal(0, stili.Salva(a));
      a.Nome = "Stile A";
      Assert.Equal(1, stili.Salva(a));
      Assert.Equal(1, a.setDato(new DatoMgd(CDStileEtichette.NOME) { stringa = "Stile B" }));
      Assert.Equal(1, stili.Salva(a));
      // Renaming and saving again replaces the file, so only Stile B.xml is left.
      Assert.Equal(new[] { "Stile B.xml" }, Directory.GetFiles(stiliPath, "Stile*.xml").Select(Path.GetFileName));
      // Releases the loaded styles so that the command's run reads them afresh from disk.
      CDLabelsUtils.liberaRisorse();

      // fuori da tracciato e profilo il comando finisce con il messaggio
      Disegno(0);
      CDLabelsApp_cmd.run();
      Disegno(4);
      scenario = f =>
      {
        Seleziona(f, "Stile B");
        // The confirmation question ends with "?", so the timer answers Yes and the file is
        // deleted.
        Premi(f, "buttonElimina");
        Assert.DoesNotContain("Stile B", Nomi(f));
      };
      CDLabelsApp_cmd.run();
      Assert.Equal(new[] { "Per utilizzare questo comando e' necessario attivare un tracciato o un profilo.", "Eliminare gli stili selezionati?" }, messaggi);
      Assert.Empty(Directory.GetFiles(stiliPath, "Stile*.xml"));
    }
  }
}
