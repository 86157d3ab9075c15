/*
 * Runs the BIM property and quantity set commands of PQ_Manager against an in-memory drawing, and
 * checks the xdata and catalogue files they leave. Bim restores the CDBIM catalogues and a fresh
 * drawing around each test, queues command-line answers, builds objects with xdata and reads that
 * xdata back as one string. It also arms 50 ms timers that find a form once it is open and work
 * its controls. Each test first queues its answers and form actions, then calls Run, and asserts
 * after Run returns. Gestione and Nuovo wrap the manager command so that several edits can share
 * one form session.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Quatania.CADFactoryMgd;
using Quatania.CADInterfaceMgd;
using Quatania.CDBIM_PQ_Set;
using Quatania.ProjectManager;
using Xunit;

namespace Quatania.Tests
{
  // the BIM catalogues of bin/CDBIM as built, put back around each test; drawings and prompts of the BIM tests
  internal static class Bim
  {
    /// <summary>
    /// The CD path is joined by plain concatenation, here and in the test paths, so it must end
    /// with a separator.
    /// </summary>
    private static readonly string cd = CDProjectManager.Utils().GetCDPath() + "CDBIM";
    /// <summary>
    /// The GUID makes the snapshot folder distinct for each test process.
    /// </summary>
    private static readonly string copia = Path.Combine(Path.GetTempPath(), "cdbim-" + Guid.NewGuid().ToString("N"));

    static Bim()
    {
      // Runs once, on the first use of Bim, so the snapshot holds the catalogues before any test
      // has changed them.
      Copia(cd, copia);
    }

    /// <summary>
    /// Mirrors da into a. The target is deleted first, so files that are not in the source don't
    /// survive; each subfolder is then rebuilt by swapping the root prefix in its path.
    /// </summary>
    private static void Copia(string da, string a)
    {
      if (Directory.Exists(a))
        Directory.Delete(a, true);
      foreach (string dir in Directory.GetDirectories(da, "*", SearchOption.AllDirectories))
        Directory.CreateDirectory(dir.Replace(da, a));
      // The loop above creates only subfolders, so a source with none would leave no root folder
      // for File.Copy.
      Directory.CreateDirectory(a);
      foreach (string f in Directory.GetFiles(da, "*", SearchOption.AllDirectories))
        File.Copy(f, f.Replace(da, a), true);
    }

    public static void Ripristina()
    {
      // The snapshot goes back over the live catalogues; the constructor and Dispose both call
      // this, so every test starts from the built catalogues and an empty drawing.
      Copia(copia, cd);
      CadDrawing.Current = new CadDrawing();
    }

    public static void Risposte(params string[] righe)
    {
      var coda = new Queue<string>(righe);
      // Each prompt takes the next answer in order, and gets null once the queue is empty.
      CadInput.Sorgente = () => coda.Count > 0 ? coda.Dequeue() : null;
    }

    // a solid or mesh on a layer with its CD_BIM xdata (type, length)
    public static CadEntity Oggetto(int grafico, string layer, int tipo, double lung = 0)
    {
      // Group 8 carries the layer name; the CD_BIM list below is the integer type, the real
      // length, an integer 0, then empty strings and a brace pair.
      var dati = new CADDatoArrayMgd();
      dati.Add(8, layer);
      CadEntity e = CadDrawing.Current.NuovaEntita(grafico, dati);
      var x = new CADDatoArrayMgd();
      x.Add(1070, tipo);
      x.Add(1040, lung);
      x.Add(1070, 0);
      x.Add(1000, "");
      x.Add(1002, "{");
      x.Add(1000, "");
      x.Add(1002, "}");
      e.XData["CD_BIM"] = x;
      return e;
    }

    /// <summary>
    /// Types each value by its runtime type: int as 1070, double as 1040, and anything else cast to
    /// string as 1000. Any list already under app is replaced.
    /// </summary>
    public static void XData(CadEntity e, string app, params object[] valori)
    {
      var x = new CADDatoArrayMgd();
      foreach (object v in valori)
      {
        if (v is int i) x.Add(1070, i);
        else if (v is double d) x.Add(1040, d);
        else x.Add(1000, (string)v);
      }
      e.XData[app] = x;
    }

    public static string Xd(CadEntity e, string app)
    {
      if (!e.XData.TryGetValue(app, out CADDatoArrayMgd x))
        return null;
      // Strings are kept as they are and integers are written in decimal; reals use the invariant
      // culture, so 3.0 gives "3" and -9999.0 gives "-9999", as the asserts expect.
      return string.Join("|", x.Select(d => d.TipoFisico == 3 ? d.GetStringa() : d.TipoFisico == 1 ? d.GetIntero().ToString() : d.GetDouble().ToString(CultureInfo.InvariantCulture)));
    }

    // runs azione on the form T once it is open (the code under test then shows it modally)
    public static void AllApertura<T>(Action<T> azione) where T : Form
    {
      AllApertura(x => x is T, f => azione((T)f));
    }

    // a message box: its text is kept and its button with that text pressed
    public static void Risponde(string bottone, Action<string> testo = null)
    {
      // Matches on the type name, not on a type. First throws if no button has that text.
      AllApertura(x => x.GetType().Name.Contains("MessageBox"), f =>
      {
        testo?.Invoke(MessaggiMono.Testo(f));
        Tutti(f).OfType<Button>().First(b => b.Text == bottone).PerformClick();
      });
    }

    public static void Ok(Form f)
    {
      // Finds the button by its text anywhere in the control tree, not by its name.
      Tutti(f).OfType<Button>().First(b => b.Text == "OK").PerformClick();
    }

    public static IEnumerable<Control> Tutti(Control c)
    {
      // Depth-first: each control, then all of its descendants. The control passed in is not
      // included.
      return c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(Tutti(x)));
    }

    public static void AllApertura(Func<Form, bool> quale, Action<Form> azione)
    {
      // A Windows Forms timer ticks on the UI thread's message loop, so it keeps firing while the
      // code under test is blocked in a modal form. Each call arms its own timer, so a Risponde
      // armed inside a form action can wait for a message box while the form stays open.
      var t = new Timer { Interval = 50 };
      t.Tick += (s, e) =>
      {
        Form f = Application.OpenForms.Cast<Form>().FirstOrDefault(x => x.Visible && quale(x));
        if (f == null)
          return;
        // The timer is stopped before the action, because the action can open modal boxes that
        // pump messages, and further ticks would then run it again on the same form.
        t.Stop();
        azione(f);
      };
      t.Start();
    }

    public static T C<T>(Control f, string nome) where T : Control
    {
      // Searches by Name through all descendants; index 0 throws if nothing matches, and the cast
      // throws if the type differs.
      return (T)f.Controls.Find(nome, true)[0];
    }

    public static void Invoca(object o, string metodo)
    {
      // Calls a private handler with a null sender and empty EventArgs; the tests use it for the
      // tree's context-menu commands.
      o.GetType().GetMethod(metodo, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, new object[] { null, EventArgs.Empty });
    }

    public static TreeNode Nodo(TreeView tv, string testo)
    {
      // Pre-order search from each root; First throws if no node has the text.
      return tv.Nodes.Cast<TreeNode>().SelectMany(Tutti).First(n => n.Text == testo);
    }

    private static IEnumerable<TreeNode> Tutti(TreeNode n)
    {
      return new[] { n }.Concat(n.Nodes.Cast<TreeNode>().SelectMany(Tutti));
    }
  }

  public class Part001Tests : IDisposable
  {
    private static readonly string cd = CDProjectManager.Utils().GetCDPath();

    /// <summary>
    /// xUnit makes a new instance for each test and disposes it, so restoring on both sides
    /// isolates each test even when one fails midway.
    /// </summary>
    public Part001Tests() { Bim.Ripristina(); }
    public void Dispose() { Bim.Ripristina(); }

    [Fact]
    public void AssegnaScriveISetEdEstendeIValoriSegnati()
    {
      // the grid's numbers are read back as written, whatever the user's culture
      CultureInfo cultura = CultureInfo.CurrentCulture;
      // Italian culture writes decimals with a comma, so the numbers checked below would differ if
      // the grid depended on the current culture.
      CultureInfo.CurrentCulture = new CultureInfo("it-IT");
      CadEntity muro = Bim.Oggetto(10042, "BIM_MURO", 8, 5);
      CadEntity altro = Bim.Oggetto(10042, "BIM_MURO", 8);
      CadEntity terzo = Bim.Oggetto(10042, "BIM_MURO", 8);
      CadEntity pav = Bim.Oggetto(10044, "BIM_PAV", 1);
      Bim.XData(muro, "CD_BIM_PSET", "pset", "Pset_Mio", "Colore", "rosso");
      // the other wall has the set, without the two extended fields, before another set
      Bim.XData(altro, "CD_BIM_PSET", "pset", "Pset_WallCommon", "Status", "NEW", "pset", "Pset_Altro", "Nota", "n");
      // the third has it as its last set, and not the user set
      Bim.XData(terzo, "CD_BIM_PSET", "pset", "Pset_WallCommon", "Status", "NEW");
      // The answers the command reads, in order: the source wall, "S", then the three targets
      // separated by spaces.
      Bim.Risposte(muro.Handle, "S", altro.Handle + " " + terzo.Handle + " " + pav.Handle);
      Bim.AllApertura<FormPQSet>(f =>
      {
        TreeView tv = Bim.C<TreeView>(f, "tvPQset");
        DataGridView g = Bim.C<DataGridView>(f, "dgvData");
        tv.SelectedNode = Bim.Nodo(tv, "Pset_WallCommon");
        // Column 2 holds the values, and a red back colour on column 0 marks a row; rows 0 and 4
        // come out as Reference and FireRating.
        g[2, 0].Value = "M1";
        g[2, 4].Value = "REI120";
        g[0, 0].Style.BackColor = g[0, 4].Style.BackColor = Color.Red;
        tv.SelectedNode = Bim.Nodo(tv, "Pset_Mio");
        g[0, 0].Style.BackColor = Color.Red;
        tv.SelectedNode = Bim.Nodo(tv, "Qto_WallBaseQuantities");
        // The quantity set shows the wall's CD_BIM length of 5 in row 0; the 3 put in row 1 comes
        // back as Height.
        Assert.Equal(5.0, g[2, 0].Value);
        g[2, 1].Value = 3.0;
        tv.SelectedNode = Bim.Nodo(tv, "Pset_WallCommon");
        // The mark set before switching nodes is still shown after coming back.
        Assert.Equal(Color.Red, g[0, 0].Style.BackColor);
        Bim.C<Button>(f, "b_ok").PerformClick();
      });
      try
      {
        new PQ_Manager().Run(cd, "CDBIMPQSET");
      }
      finally
      {
        // Restored in finally, so a throwing Run can't leave later tests in it-IT.
        CultureInfo.CurrentCulture = cultura;
      }

      Assert.Equal("pset|Pset_WallCommon|Reference|M1|FireRating|REI120|pset|Pset_Mio|Colore|rosso", Bim.Xd(muro, "CD_BIM_PSET"));
      Assert.Equal("qset|Qto_WallBaseQuantities|Length|CD_LENGTH|-9999|Height|Q_LENGTH|3|GrossSideArea|CD_AREA|-9999|GrossVolume|CD_VOLUME|-9999",
                   Bim.Xd(muro, "CD_BIM_QSET"));
      // The fields the wall already had stay in front, and the later set Pset_Altro keeps its
      // place after the extended one.
      Assert.Equal("pset|Pset_WallCommon|Status|NEW|Reference|M1|FireRating|REI120|pset|Pset_Altro|Nota|n", Bim.Xd(altro, "CD_BIM_PSET"));
      // the user set's field does not end up in the other set
      Assert.Equal("pset|Pset_WallCommon|Status|NEW|Reference|M1|FireRating|REI120", Bim.Xd(terzo, "CD_BIM_PSET"));
      // The slab was among the targets but receives no set.
      Assert.Null(Bim.Xd(pav, "CD_BIM_PSET"));
    }

    [Fact]
    public void AssegnaRifiutaOggettiNonBimENonDefiniti()
    {
      var linea = CadDrawing.Current.NuovaEntita(10020, new CADDatoArrayMgd());
      CadEntity nonDefinito = Bim.Oggetto(10044, "BIM_PAV", 0);
      var uscita = new StringWriter();
      TextWriter prima = Console.Out;
      // Console output is captured to read the command's message, and restored in finally.
      Console.SetOut(uscita);
      try
      {
        Bim.Risposte(linea.Handle);
        new PQ_Manager().Run(cd, "CDBIMPQSET");
      }
      finally
      {
        Console.SetOut(prima);
      }
      Assert.Contains("Oggetto non valido!", uscita.ToString());
      // An object whose CD_BIM type is 0 is given no set.
      Assert.Null(Bim.Xd(nonDefinito, "CD_BIM_PSET"));
    }

    [Fact]
    public void UnCampoNonPiuNelCatalogoVieneSaltato()
    {
      CadEntity muro = Bim.Oggetto(10042, "BIM_MURO", 8);
      // Vecchio is a stored field that the catalogue no longer lists.
      Bim.XData(muro, "CD_BIM_PSET", "pset", "Pset_WallCommon", "Vecchio", 7, "Reference", "M1");
      Bim.Risposte(muro.Handle);
      string letto = null;
      Exception intestazione = null;
      Bim.AllApertura<FormPQSet>(f =>
      {
        TreeView tv = Bim.C<TreeView>(f, "tvPQset");
        tv.SelectedNode = Bim.Nodo(tv, "Pset_WallCommon");
        // Row 0 shows Reference, so the unlisted field takes no row.
        letto = (string)Bim.C<DataGridView>(f, "dgvData")[2, 0].Value;
        // a right click on the value column's header is no row
        intestazione = Record.Exception(() => f.GetType().GetMethod("dgvData_CellMouseDown", BindingFlags.NonPublic | BindingFlags.Instance)
          .Invoke(f, new object[] { null, new DataGridViewCellMouseEventArgs(2, -1, 5, 5, new MouseEventArgs(MouseButtons.Right, 1, 5, 5, 0)) }));
        Bim.C<Button>(f, "b_ok").PerformClick();
      });
      // The header click's exception is captured inside the form action and asserted only after
      // Run returns.
      new PQ_Manager().Run(cd, "CDBIMPQSET");
      Assert.Null(intestazione);
      Assert.Equal("M1", letto);
      Assert.Equal("pset|Pset_WallCommon|Reference|M1", Bim.Xd(muro, "CD_BIM_PSET"));
    }

    // manager: a user set added, then renamed with a field renamed and one deleted, then a set deleted
    [Fact]
    public void GestioneRinominaEliminaSetECampiSugliOggetti()
    {
      CadEntity muro = Bim.Oggetto(10042, "BIM_MURO", 8);
      Gestione(f =>
      {
        Nuovo(f, "Property Set Utente", "Pset_Utente", "Nota", "IfcText", "Peso", "IfcReal", "Codice", "IfcLabel");
        Nuovo(f, "Quantity Set Utente", "Qto_Utente", "Lung", "CD_LENGTH", "Peso", "Q_WEIGHT");
        // a set of a class with no catalogue file (Cordolo, IfcKerb) is its own
        Bim.C<ComboBox>(f, "cb_IfcObj").SelectedValue = 2;
        Nuovo(f, "Property Set Utente", "Pset_Cordolo", "Nota", "IfcText");
      });
      // Each class's user sets go to their own __Custom.pset file.
      Assert.Contains("\"Nota\": \"IfcText\"", File.ReadAllText(cd + "CDBIM\\PropertySet\\IfcWall__Custom.pset"));
      Assert.DoesNotContain("Pset_Cordolo", File.ReadAllText(cd + "CDBIM\\PropertySet\\IfcWall__Custom.pset"));
      Assert.Contains("Pset_Cordolo", File.ReadAllText(cd + "CDBIM\\PropertySet\\IfcKerb__Custom.pset"));

      Bim.XData(muro, "CD_BIM_PSET", "pset", "Pset_Utente", "Nota", "x", "Peso", 2.5, "Codice", "C", "pset", "Pset_WallCommon", "Reference", "M1");
      Bim.XData(muro, "CD_BIM_QSET", "qset", "Qto_WallBaseQuantities", "Height", "Q_LENGTH", 3.0, "qset", "Qto_Utente", "Lung", "CD_LENGTH", -9999.0, "Peso", "Q_WEIGHT", 2.0);
      Gestione(f =>
      {
        TreeView tv = Bim.C<TreeView>(f, "tvPQset");
        tv.SelectedNode = Bim.Nodo(tv, "Pset_Utente");
        // Armed before the handler, since the handler shows the edit form modally and returns only
        // after it closes.
        Bim.AllApertura<AddPQSetForm>(a =>
        {
          Bim.C<TextBox>(a, "tb_nome").Text = "Pset_Prova";
          DataGridView g = Bim.C<DataGridView>(a, "griglia");
          g[0, 0].Value = "Annotazione";
          g[1, 1].Value = "IfcInteger";
          // Row 0 renames Nota, row 1 changes Peso's type, and the Codice row is removed.
          g.Rows.RemoveAt(2);
          Bim.Ok(a);
        });
        Bim.Invoca(f, "cmsTV_Modifica_Click");
        tv.SelectedNode = Bim.Nodo(tv, "Qto_Utente");
        Bim.AllApertura<AddPQSetForm>(a =>
        {
          Bim.C<TextBox>(a, "tb_nome").Text = "Qto_Nuovo";
          Bim.Ok(a);
        });
        Bim.Invoca(f, "cmsTV_Modifica_Click");
      });
      // Only the renamed field keeps its value; Peso, whose type changed, is gone as well.
      Assert.Equal("pset|Pset_Prova|Annotazione|x|pset|Pset_WallCommon|Reference|M1", Bim.Xd(muro, "CD_BIM_PSET"));
      // A renamed quantity set keeps all of its fields and values.
      Assert.Equal("qset|Qto_WallBaseQuantities|Height|Q_LENGTH|3|qset|Qto_Nuovo|Lung|CD_LENGTH|-9999|Peso|Q_WEIGHT|2", Bim.Xd(muro, "CD_BIM_QSET"));

      Gestione(f =>
      {
        TreeView tv = Bim.C<TreeView>(f, "tvPQset");
        tv.SelectedNode = Bim.Nodo(tv, "Pset_Prova");
        // The delete asks for confirmation through a message box, answered Yes by this timer.
        Bim.Risponde("Yes");
        Bim.Invoca(f, "cmsTV_Elimina_Click");
      });
      Assert.Equal("pset|Pset_WallCommon|Reference|M1", Bim.Xd(muro, "CD_BIM_PSET"));
      // The wall's custom file is left as an empty list.
      Assert.Equal("[]", File.ReadAllText(cd + "CDBIM\\PropertySet\\IfcWall__Custom.pset"));
    }

    [Fact]
    public void NuovoSetRifiutaNomeRipetutoETipoSconosciuto()
    {
      var lista = new List<PropertySet> { new PropertySet { Name = "Pset_A" } };
      using (var a = new AddPQSetForm(lista, null, Quatania.CDTranslatorMgd.IDizionarioFactoryMgd.getFactory().getDizionario("cdbimpqset.dll"), null, null))
      {
        // Shown modelessly, so Ok returns at once and each rejection's box is answered by its own
        // Risponde timer.
        a.Show();
        DataGridView g = Bim.C<DataGridView>(a, "griglia");
        g.Rows.Add("Nota", "IfcTesto");
        // Pset_A repeats a name already in the list; Pset_B fails on the unknown type IfcTesto.
        foreach (string nome in new[] { "Pset_A", "Pset_B" })
        {
          Bim.C<TextBox>(a, "tb_nome").Text = nome;
          Bim.Risponde("OK");
          Bim.Ok(a);
        }
        Assert.Single(lista);
        g[1, 0].Value = "IfcText";
        Bim.Ok(a);
        Assert.Equal(2, lista.Count);
        Assert.True(lista[1].IsCustom);
        // A new set has an empty PreEditName.
        Assert.Equal("", lista[1].PreEditName);
        Assert.True(lista[1].Values.ContainsKey("Nota"));
      }
    }

    // a user set added under the group node, with its fields (name, type)
    private static void Nuovo(FormPQSet f, string gruppo, string nome, params string[] campi)
    {
      TreeView tv = Bim.C<TreeView>(f, "tvPQset");
      tv.SelectedNode = Bim.Nodo(tv, gruppo);
      Bim.AllApertura<AddPQSetForm>(a =>
      {
        Bim.C<TextBox>(a, "tb_nome").Text = nome;
        // Fields are given as name/type pairs, so an odd count would index past the end.
        for (int i = 0; i < campi.Length; i += 2)
          Bim.C<DataGridView>(a, "griglia").Rows.Add(campi[i], campi[i + 1]);
        Bim.Ok(a);
      });
      Bim.Invoca(f, "cmsTV_Aggiungi_Click");
    }

    private static void Gestione(Action<FormPQSet> azione)
    {
      Bim.AllApertura<FormPQSet>(f =>
      {
        // Selects 8, the same type number the test walls carry in CD_BIM, before the action runs;
        // the final OK saves the session.
        Bim.C<ComboBox>(f, "cb_IfcObj").SelectedValue = 8;
        azione(f);
        Bim.C<Button>(f, "b_ok").PerformClick();
      });
      new PQ_Manager().Run(cd, "CDBIMPQMAN");
    }
  }
}
