/*
 * Tests the CDQtrCommand command and QtrManager's stored styles and counters against a model
 * drawing built around alignment A1. The constructor snapshots two style files and starts a 50 ms
 * timer. For each modal form that becomes visible, the timer records and closes message boxes,
 * runs the next queued action on any other form, or cancels the form once the queue is empty. Qtr
 * queues the actions, answers A1, starts the command and rethrows any error an action raised. The
 * asserts read counters from CD-QTR xdata and styles reloaded from disk through Stile, and Dispose
 * restores the files.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CDQtr;
using Quatania.CADFactoryMgd;
using Quatania.CADInterfaceMgd;
using Quatania.CDEngineeringMix.Tracciato;
using Quatania.GenericDatoMgd;
using Xunit;

namespace Quatania.Tests
{
  public class Part010Tests : IDisposable
  {
    private const string PD = "CD-CIVIL_DESIGN-CD-PD", RR = "CD-CIVIL_DESIGN-CD-RR";
    private static readonly string cd = ProjectManager.CDProjectManager.Utils().GetCDPath();
    /// <summary>
    /// Original bytes of the files that Dispose writes back.
    /// </summary>
    private readonly Dictionary<string, byte[]> copie = new Dictionary<string, byte[]>();
    private readonly List<string> messaggi = new List<string>();
    private readonly Queue<Action<Form>> azioni = new Queue<Action<Form>>();
    /// <summary>
    /// Forms being handled right now; without it, every tick would handle a form again until it
    /// closes.
    /// </summary>
    private readonly HashSet<Form> inCorso = new HashSet<Form>();
    private readonly Timer timer = new Timer { Interval = 50 };
    private Exception errore;

    // alle finestre che si aprono, nell'ordine, la prossima azione (o Annulla); i messaggi sono
    // annotati e chiusi. I file di stile di bin/ tornano come erano.
    public Part010Tests()
    {
      foreach (string f in new[] { "Default.srt", "CDQrt.set" })
        copie[f] = File.ReadAllBytes(cd + f);
      timer.Tick += (s, e) =>
      {
        // When one dialog opens another, the last visible modal form in OpenForms is the newer
        // one.
        Form f = Application.OpenForms.Cast<Form>().LastOrDefault(x => x.Visible && x.Modal);
        if (f == null || !inCorso.Add(f))
          return;
        string testo = MessaggiMono.Testo(f);
        if (testo != null)
        {
          messaggi.Add(testo);
          // Setting DialogResult closes the modal box, so the command goes on.
          f.DialogResult = DialogResult.OK;
        }
        else if (azioni.Count > 0)
        {
          // fuori dal tick, che sotto Mono non torna finché l'azione apre altre finestre
          Action<Form> a = azioni.Dequeue();
          f.BeginInvoke(new Action(() =>
          {
            // A failing action cancels its form, so the command ends and Qtr can rethrow the
            // stored error.
            try { a(f); } catch (Exception ex) { errore = ex; f.DialogResult = DialogResult.Cancel; }
            // Removing the form lets a later tick handle it again if it stays open, as when
            // validation keeps it visible.
            inCorso.Remove(f);
          }));
          return;
        }
        else
          f.DialogResult = DialogResult.Cancel;
        inCorso.Remove(f);
      };
      timer.Start();
    }

    public void Dispose()
    {
      timer.Dispose();
      // Deletes every .srt file, including styles the tests made, before writing back the
      // snapshot; this also restores the Default.srt deleted by a test.
      foreach (string f in Directory.GetFiles(cd, "*.srt"))
        File.Delete(f);
      foreach (var c in copie)
        File.WriteAllBytes(cd + c.Key, c.Value);
    }

    // il disegno modello con il tracciato A1 (T1), il suo cartiglio e una linea di profilo dentro
    private static void Disegno()
    {
      CadDrawing.Current = CadHost.Program.CaricaDisegno(null, cd);
      Entita("A1", 10022, "ASSE", 0, PD, 5001, "Asse 1", "T1", 0.0);
      Entita("C1", 10100, "PROFILO", -200, RR, 5030, 0.0, 1.0, "T1");
      // P1 carries no xdata, so a test can answer with an entity that is not an alignment.
      Entita("P1", 10022, "PROGETTO", -200, null);
    }

    // da (0,y) a (200,y+50)
    private static CadEntity Entita(string handle, int tipo, string layer, double y, string app, params object[] xdata)
    {
      // Both endpoints go in group 10; the xdata values are typed as in the other tests, int as
      // 1070, double as 1040 and string as 1000.
      CadEntity e = new CadEntity { Handle = handle, Tipo = tipo };
      e.Layer = layer;
      e.Dati.Add(10, new Point3DMgd(0, y, 0));
      e.Dati.Add(10, new Point3DMgd(200, y + 50, 0));
      if (app != null)
      {
        CADDatoArrayMgd x = new CADDatoArrayMgd();
        foreach (object o in xdata)
          if (o is int i) x.Add(1070, i); else if (o is double r) x.Add(1040, r); else x.Add(1000, (string)o);
        e.XData[app] = x;
      }
      CadDrawing.Current.Entita.Add(e);
      return e;
    }

    private static void Risposte(params string[] righe)
    {
      Queue<string> q = new Queue<string>(righe);
      CadInput.Sorgente = () => q.Count > 0 ? q.Dequeue() : null;
    }

    private void Qtr(params Action<Form>[] a)
    {
      foreach (var x in a)
        azioni.Enqueue(x);
      // The command shows its forms modally, so it returns only after the timer has worked and
      // closed them all.
      Risposte("A1");
      CDQtrCommand.Start(1);
      if (errore != null)
        throw new Exception("nella finestra", errore);
    }

    private static T Campo<T>(object o, string nome)
    {
      // Reads a private field; a wrong name makes GetField return null and GetValue throw.
      return (T)o.GetType().GetField(nome, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
    }

    private static object Chiama(object o, string metodo, params object[] a)
    {
      return o.GetType().GetMethod(metodo, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, a);
    }

    private static void Premi(Form f, string bottone)
    {
      Campo<Button>(f, bottone).PerformClick();
    }

    private static List<CadEntity> Contatori()
    {
      return CadDrawing.Current.Entita.Where(e => e.XData.ContainsKey("CD-QTR")).ToList();
    }

    private static QtrManager Stile(string nome)
    {
      // A new manager reads the style from disk, so the asserts see only what was saved.
      QtrManager q = new QtrManager();
      q.Init();
      q.LeggiStile(nome, CDTracciato.Carica(CadDrawing.Current.Id(CadDrawing.Current.TrovaEntita("A1"))));
      return q;
    }

    [Fact]
    public void QuotaSalvaIContatoriSulTracciatoEliRilegge()
    {
      Disegno();
      string stili = null, vertice = null;
      Qtr(f =>
      {
        stili = string.Join(",", Campo<ToolStripComboBox>(f, "tscb_stili").Items.Cast<string>()) + "=" + Campo<ToolStripComboBox>(f, "tscb_stili").Text;
        Campo<TextBox>(f, "tb_ni_vx").Text = "7";
        Campo<TextBox>(f, "tb_ni_cen").Text = "3";
        Premi(f, "button2");
      });
      Assert.Equal("Default=Default", stili);
      CadEntity c = Contatori().Single();
      Assert.Equal("CD-RISERVATO", c.Layer);
      // Button2 writes one counter entity on CD-RISERVATO holding the alignment name, the two
      // counters and 0.
      Assert.Equal(new object[] { "T1", 7, 3, 0 }, c.XData["CD-QTR"].Select(d => d.TipoFisico == 3 ? (object)d.GetStringa() : d.GetIntero()));

      // al giro dopo: i contatori riletti; il numero iniziale scritto nella griglia dei vertici
      // resta anche chiudendo da un'altra scheda; ricominciare riparte da 1
      Qtr(f =>
      {
        vertice = Campo<TextBox>(f, "tb_ni_vx").Text;
        Campo<TabControl>(f, "tc_qtr").SelectedIndex = 1;
        // Row 1, column 2 of the vertex grid set to "9" becomes the first counter stored.
        Chiama(Campo<SplitContainer>(f, "sc_polasse").Panel2.Controls[0], "EditPolasse", UC_ElementData.ELEMENT.PA_VERTICI, 1, 2, "9");
        Premi(f, "button2");
      });
      Assert.Equal("7", vertice);
      Assert.Equal(9, Contatori().Single().XData["CD-QTR"][1].GetIntero());
      Qtr(f => { Campo<CheckBox>(f, "ck_restartNum").Checked = true; Premi(f, "button2"); });
      // Skip(1) drops the alignment name and leaves the three counters.
      Assert.Equal(new[] { 1, 1, 1 }, Contatori().Single().XData["CD-QTR"].Skip(1).Select(d => d.GetIntero()));
    }

    [Fact]
    public void SalvaEdEsciTieneIlValoreEAnnullaNo()
    {
      Disegno();
      string letto = null;
      // Button1 saves 4 into the Default style; button3 then drops the 6 that was typed.
      Qtr(f => { Campo<TextBox>(f, "tb_htab").Text = "4"; Premi(f, "button1"); });
      Qtr(f => { letto = Campo<TextBox>(f, "tb_htab").Text; Campo<TextBox>(f, "tb_htab").Text = "6"; Premi(f, "button3"); });
      Assert.Equal("4", letto);
      Assert.Equal(4, Stile("Default").Tr.h_testi_tab);
      Assert.Empty(Contatori());

      // un tasto nell'albero della poligonale non rimette le quote tolte
      Qtr(f =>
      {
        TreeView tv = Campo<TreeView>(f, "tv_polasse");
        tv.Nodes[2].Checked = false;
        tv.SelectedNode = tv.Nodes[1];
        // After unchecking the third node, a key-up on the tree leaves pa_quota_tangenti at 0.
        Chiama(f, "Tv_Polasse_KeyUp", tv, new KeyEventArgs(Keys.Down));
        Premi(f, "button1");
      });
      Assert.Equal(0, Stile("Default").Tr.pa_quota_tangenti);

      // un valore non valido tiene aperta la finestra con un messaggio
      Qtr(f => { Campo<TextBox>(f, "tb_hsim").Text = "x"; Premi(f, "button1"); Assert.True(f.Visible); Premi(f, "button3"); });
      Assert.Equal(new[] { "Dati Generali: ci sono valori non validi!" }, messaggi);
    }

    [Fact]
    public void NuovoStileElencatoESceltoSalvandoIlPrecedente()
    {
      Disegno();
      string scelto = null;
      Qtr(f =>
      {
        TreeView tv = Campo<TreeView>(f, "tv_eltrac");
        tv.Nodes["archi"].Nodes["arc_centro"].Checked = false;
        Campo<ToolStripButton>(f, "tsb_new").PerformClick();
        scelto = string.Join(",", Campo<ToolStripComboBox>(f, "tscb_stili").Items.Cast<string>()) + "=" + Campo<ToolStripComboBox>(f, "tscb_stili").Text;
        // The second queued action runs on the name form that tsb_new opens while this action is
        // still running.
        Premi(f, "button1");
      }, f =>
      {
        // A name that differs from Default only in case is rejected, and the form stays open.
        f.Controls["tb_nome"].Text = "default";
        ((Button)f.AcceptButton).PerformClick();
        Assert.True(f.Visible);
        f.Controls["tb_nome"].Text = "Prova";
        ((Button)f.AcceptButton).PerformClick();
      });
      Assert.Equal(new[] { "Lo stile esiste già!" }, messaggi);
      Assert.Equal("Default,Prova=Prova", scelto);
      // The unchecked node went only to Default, which was saved before switching; Prova keeps
      // c_qc 1.
      Assert.Equal(0, Stile("Default").Arc.c_qc);
      Assert.Equal(1, Stile("Prova").Arc.c_qc);
      Assert.Contains("<LastSelectedSRT>Prova</LastSelectedSRT>", File.ReadAllText(cd + "CDQrt.set"));
    }

    [Fact]
    public void SimboloScelto()
    {
      Disegno();
      List<string> layers = null;
      Qtr(f =>
      {
        Campo<TabControl>(f, "tc_qtr").SelectedIndex = 2;
        TreeView tv = Campo<TreeView>(f, "tv_eltrac");
        tv.SelectedNode = tv.Nodes["altimetria"];
        Control uc = Campo<SplitContainer>(f, "sc_el_trac").Panel2.Controls[0];
        DataGridView dgv = Campo<DataGridView>(uc, "dgv");
        layers = ((DataGridViewComboBoxCell)dgv[1, 2]).Items.Cast<string>().ToList();
        Chiama(uc, "ButtonSimboli_DbClick", dgv, new DataGridViewCellEventArgs(1, 8));
        // The tag is read after the picker opened by the double-click has been closed by the
        // second action.
        Assert.Equal("B", dgv[1, 8].Tag);
        Premi(f, "button1");
      }, f =>
      {
        DataGridView g = Campo<DataGridView>(f, "dataGridView1");
        g.CurrentCell = g[2, 1];
        Chiama(f, "DataGridView1_CellDoubleClick", g, new DataGridViewCellEventArgs(2, 1));
      });
      // Of the drawing's three layers, only PROGETTO is offered.
      Assert.Equal(new[] { "PROGETTO" }, layers);
      Assert.Equal("B", Stile("Default").Alt.vx_simb);
    }

    [Fact]
    public void EtichetteFinoADieciCaratteriSalvateIntere()
    {
      Disegno();
      QtrManager q = Stile("Default");
      UC_ElementData uc = new UC_ElementData(UC_ElementData.ELEMENT.ALT, q, Quatania.CDTranslatorMgd.IDizionarioFactoryMgd.getFactory().getDizionario("cdqtr.dll"), new List<string>());
      // Eleven characters return 0 with one message; ten return 1 and are saved whole.
      Assert.Equal(0, Chiama(uc, "EditAltimetria", 2, 4, "ABCDEFGHIJK"));
      Assert.Equal(1, Chiama(uc, "EditAltimetria", 2, 4, "ABCDEFGHIJ"));
      q.ScriviStile("Default");
      Assert.Equal("ABCDEFGHIJ", Stile("Default").Alt.liv_dqt);
      Assert.Single(messaggi);
    }

    [Fact]
    public void ContatoriSeparatiPerTracciato()
    {
      Disegno();
      Entita("A2", 10022, "ASSE", 0, PD, 5001, "Asse 2", "T2", 0.0);
      ITracciato t1 = CDTracciato.Carica(CadDrawing.Current.Id(CadDrawing.Current.TrovaEntita("A1")));
      ITracciato t2 = CDTracciato.Carica(CadDrawing.Current.Id(CadDrawing.Current.TrovaEntita("A2")));
      QtrManager q = new QtrManager { NI_vx_polasse = 4 };
      // Reading with false gives 0 when the alignment has no counter entity yet.
      Assert.Equal(0, q.DatiSuTracciato(false, t1));
      q.DatiSuTracciato(true, t1);
      q.NI_vx_polasse = 8;
      q.DatiSuTracciato(true, t2);
      q.NI_Arc_Cen = 2;
      q.DatiSuTracciato(true, t2);
      // The second write for T2 updates its entity rather than adding one.
      Assert.Equal(2, Contatori().Count);
      Assert.Equal(1, q.DatiSuTracciato(false, t1));
      Assert.Equal(4, q.NI_vx_polasse);
      // Reading T1 back restores both of its counters, so the values written for T2 don't leak
      // into T1.
      Assert.Equal(0, q.NI_Arc_Cen);
    }

    [Fact]
    public void SenzaTracciatoOSenzaStileFinisceSenzaDisegnare()
    {
      Disegno();
      int n = CadDrawing.Current.Entita.Count;
      // An entity that is not an alignment, then ESC, ends the command before any form opens.
      Risposte("P1", "ESC");
      CDQtrCommand.Start(1);
      File.Delete(cd + "Default.srt");
      Qtr();
      // With Default.srt deleted, the command stops with this message and adds no entity.
      Assert.Equal(new[] { "Non ci sono stili di quotatura o manca lo stile Default" }, messaggi);
      Assert.Equal(n, CadDrawing.Current.Entita.Count);
    }

    [Fact]
    public void AiutoApreIlComando()
    {
      Disegno();
      string file = Path.GetTempFileName(), viewer = file + ".sh", prima = Environment.GetEnvironmentVariable("MONO_HELP_VIEWER");
      // The viewer script writes its arguments to the temp file, so the assert can read the help
      // target.
      File.WriteAllText(viewer, "#!/bin/sh\necho \"$*\" > " + file + "\n");
      System.Diagnostics.Process.Start("chmod", "+x " + viewer).WaitForExit();
      Environment.SetEnvironmentVariable("MONO_HELP_VIEWER", viewer);
      try
      {
        Qtr(f => { Chiama(f, "OnHelpButtonClicked", new CancelEventArgs()); Premi(f, "button3"); });
        // Polls for up to 50 × 100 ms = 5 s, since the viewer runs as a separate process.
        for (int i = 0; i < 50 && new FileInfo(file).Length == 0; i++)
          System.Threading.Thread.Sleep(100);
        Assert.Matches("CDHelp.chm.*_Comando_Quota_tracciato_cdqtr_.htm", File.ReadAllText(file));
      }
      finally
      {
        // Restored in finally, so later tests see the variable as it was.
        Environment.SetEnvironmentVariable("MONO_HELP_VIEWER", prima);
      }
    }
  }
}
