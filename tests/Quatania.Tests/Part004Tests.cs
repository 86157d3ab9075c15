/*
 * Drives the IFC export and import commands end to end through their Windows Forms windows while
 * the command runs on the test thread. Prepara writes the drawing to a temp JSON file, loads it as
 * the current drawing, queues the command-line answers and resets the settings file and the IFC
 * file. Pilota then polls the open forms and hands each new one to the test's handler; message
 * boxes are closed and their text collected instead. Private controls and handlers of the forms
 * are reached by reflection through Campo and Chiama. Results are checked on the written STEP
 * text, on the tree and list contents captured from FormMain, and on the collected messages.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using CDIFCApp;
using Quatania.CADFactoryMgd;
using Quatania.CADInterfaceMgd;
using Quatania.CDTranslatorMgd;
using Quatania.ProjectManager;
using Xunit;
using App = CDIFCApp.CDIFCApp;

namespace Quatania.Tests
{
  public class Part004Tests
  {
    /// <summary>
    /// The path is joined to file names by plain concatenation, as in cd + "cdifcsettings.xml", so
    /// the value itself has to carry the trailing separator.
    /// </summary>
    private static readonly string cd = CDProjectManager.Utils().GetCDPath();
    /// <summary>
    /// Passed to the forms that tests build directly, outside a command run.
    /// </summary>
    private static readonly IDizionarioMgd Diz = IDizionarioFactoryMgd.getFactory().getDizionario("CDIFCApp.dll");
    /// <summary>
    /// One path is shared by the export tests, which write it, and the import tests, which read it;
    /// Prepara deletes it so that a test can tell whether its own run wrote it.
    /// </summary>
    private static readonly string ifc = Path.Combine(Path.GetTempPath(), "modello004.ifc");

    // a plan section of T1, two alignments, a wall on a BIM layer tied to T1, a sewer node, a network link, a POINT, a CD
    // point (block reference), a 2D and a 3D polyline of a professional's model
    private const string Disegno = @"{ ""entities"": [
      { ""handle"": ""Z1"", ""type"": 10021, ""data"": [[8, ""SEZIONI""], [10, [10, -10, 0]], [10, [10, 10, 0]]],
        ""xdata"": { ""CD-CIVIL_DESIGN-CD-PD"": [[1070, 5020], [1000, ""1""], [1000, ""T1""], [1040, 10.0], [1040, 10.0], [1040, 10.0]] } },
      { ""handle"": ""A1"", ""type"": 10021, ""data"": [[8, ""ASSE""], [10, [0, 0, 0]], [10, [100, 0, 0]]],
        ""xdata"": { ""CD-CIVIL_DESIGN-CD-PD"": [[1070, 5001], [1000, ""Asse 1""], [1000, ""T1""], [1040, 0.0]] } },
      { ""handle"": ""A2"", ""type"": 10021, ""data"": [[8, ""ASSE""], [10, [0, 50, 0]], [10, [100, 50, 0]]],
        ""xdata"": { ""CD-CIVIL_DESIGN-CD-PD"": [[1070, 5001], [1000, ""Asse 2""], [1000, ""T2""], [1040, 0.0]] } },
      { ""handle"": ""B1"", ""type"": 10023, ""data"": [[8, ""BIM_MURO""], [10, [0, 5, 0]], [10, [100, 5, 2]]],
        ""xdata"": { ""CD_BIM"": [[1070, 8], [1040, 100.0], [1070, 0], [1000, """"], [1002, ""{""], [1000, ""T1""], [1002, ""}""]] } },
      { ""handle"": ""S1"", ""type"": 10023, ""data"": [[8, ""BIM_SEWER3D-RETE1-J-1""], [10, [0, 9, 0]], [10, [1, 9, 0]]],
        ""xdata"": { ""CD_BIM"": [[1070, 4], [1040, 1.0], [1070, 0], [1000, """"]], ""CD-C_SEWER_DATI_NODI"": [[1000, ""J1""], [1000, ""RETE1""]] } },
      { ""handle"": ""N1"", ""type"": 10021, ""data"": [[8, ""BIM_NET-ACQUA""], [10, [0, 8, 0]], [10, [9, 8, 0]]],
        ""xdata"": { ""CD_BIM"": [[1070, 27], [1040, 9.0], [1070, 0], [1000, """"]], ""CD-C_NETWORKS"": [[1000, ""L-01""], [1000, """"], [1000, ""ACQUA""], [1000, ""LINK""]] } },
      { ""handle"": ""P1"", ""type"": 10029, ""data"": [[8, ""PNT_RILIEVO""], [10, [10, 10, 3]]] },
      { ""handle"": ""P2"", ""type"": 10032, ""data"": [[8, ""CD-PX-BIM_RILIEVO-PUNTO""], [2, ""CD-PX-PUNTO""], [10, [12, 10, 3]]] },
      { ""handle"": ""L1"", ""type"": 10021, ""data"": [[8, ""2DP_CONFINE""], [10, [0, 20, 0]], [10, [50, 20, 0]]] },
      { ""handle"": ""L2"", ""type"": 10023, ""data"": [[8, ""3DP_SCARPATA""], [10, [0, 30, 0]], [10, [50, 30, 4]]] } ],
      ""tables"": [], ""variables"": {} }";

    /// <summary>
    /// Pass null settings to leave no settings file on disk. Each answer is consumed by one prompt
    /// in order, so the queue must match the prompts the command makes.
    /// </summary>
    private static void Prepara(string settingsXml, params string[] risposte)
    {
      string f = Path.Combine(Path.GetTempPath(), "disegno004.json");
      File.WriteAllText(f, Disegno);
      // CadDrawing.Load reads from a path, which is why the JSON text goes through a temp file
      // first.
      CadDrawing.Current = CadDrawing.Load(f);
      var q = new Queue<string>(risposte);
      // Once the queue is empty every further prompt gets null.
      CadInput.Sorgente = () => q.Count > 0 ? q.Dequeue() : null;
      // File.Delete does nothing when the file is missing, so no existence check is needed.
      File.Delete(cd + "cdifcsettings.xml");
      if (settingsXml != null)
        File.WriteAllText(cd + "cdifcsettings.xml", settingsXml);
      File.Delete(ifc);
    }

    /// <summary>
    /// GetField returns null for an unknown name, so a misspelled field fails here with a
    /// NullReferenceException rather than with a clear message.
    /// </summary>
    private static T Campo<T>(object o, string nome)
    {
      return (T)o.GetType().GetField(nome, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
    }

    /// <summary>
    /// Exceptions thrown inside the invoked handler arrive wrapped in a TargetInvocationException.
    /// </summary>
    private static void Chiama(object o, string metodo, params object[] a)
    {
      o.GetType().GetMethod(metodo, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, a);
    }

    // each new window goes once to the handler; message boxes are closed and their text kept
    private static Timer Pilota(List<string> messaggi, Action<Form> gestore)
    {
      // Remembers the forms already seen, so each window is handled once even though the timer
      // fires every 100 ms while it stays open.
      var viste = new HashSet<Form>();
      var timer = new Timer { Interval = 100 };
      timer.Tick += (s, e) =>
      {
        // ToList takes a snapshot, so forms that open or close during the loop do not disturb the
        // enumeration.
        foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
          if (f.Visible && f.IsHandleCreated && viste.Add(f))
          {
            // A non-null text is taken to mean that the form is a message box.
            string testo = MessaggiMono.Testo(f);
            if (testo != null)
            {
              messaggi.Add(testo);
              // Close is posted so that it runs after this tick returns; the modal loop of the box
              // then ends and the command carries on.
              f.BeginInvoke(new Action(f.Close));
            }
            else
              f.BeginInvoke(new Action(() => gestore(f)));
          }
      };
      timer.Start();
      // Returned so that the caller's using block disposes the timer, which stops the polling when
      // the command returns.
      return timer;
    }

    // the wait form is closed by its OK once the file is written
    private static void ChiudiAFine(WaitForm w)
    {
      // The button changes its text to "OK" once the file is written; until then a click would hit
      // the cancel action.
      Button b = Campo<Button>(w, "b_cancel");
      var t = new Timer { Interval = 100 };
      // The timer stops itself on the first tick that finds the button in that state, so the
      // button is clicked only once.
      t.Tick += (s, e) => { if (b.Text == "OK") { t.Stop(); b.PerformClick(); } };
      t.Start();
    }

    private static void Esporta(FormMain f, string file)
    {
      // The file name has to be in place before the click: a click with an empty box only shows
      // "Selezionare un file IFC!", as the test EsportaSenzaFileOSenzaElementiNonSiChiude checks.
      Campo<TextBox>(f, "tb_file").Text = file;
      Campo<Button>(f, "buttonEsporta").PerformClick();
    }

    /// <summary>
    /// Column 1 holds the element name and column 2 its type; for example "2DP_CONFINE" has the
    /// type "Polilinea 2D".
    /// </summary>
    private static List<string> Righe(FormMain f, int colonna = 1)
    {
      return Campo<ListView>(f, "listViewEL").Items.Cast<ListViewItem>().Select(i => i.SubItems[colonna].Text).ToList();
    }

    [Fact]
    public void EsportaIlModelloConTuttiGliElementiSpuntati()
    {
      Prepara(null, "1");
      var messaggi = new List<string>();
      List<string> nodi = null, righe = null, tipi = null;
      using (Pilota(messaggi, f =>
      {
        if (f is FormMain m)
        {
          // The category nodes are read before the export, while the form still shows them.
          nodi = Campo<TreeView>(m, "treeViewEL").Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text).ToList();
          righe = Righe(m);
          tipi = Righe(m, 2);
          // A click on the header of column 0 ticks every row, so every listed element is
          // exported.
          Chiama(m, "listViewEL_ColumnClick", null, new ColumnClickEventArgs(0));
          Esporta(m, ifc);
        }
        else if (f is WaitForm w)
          ChiudiAFine(w);
      }))
        App.WriteIFC((int)CDProjectManager.ActivationChoiceTypes.CLASSIC_CIVILDESIGN_PROJECT);

      Assert.Empty(messaggi);
      Assert.Equal(new[] { "Punti", "Polilinee 2D", "Polilinee 3D", "Muro", "Sisitemi di drenaggio", "Reti tecnologiche", "Tracciati (IFC4X1)" }, nodi);
      // Seven rows: the sewer node and the network link are listed as J1 and L-01 from their own
      // xdata, and the other entities under their layer names. The alignments and the plan section
      // Z1 have no row. Sorting makes the check independent of the list order.
      Assert.Equal(new[] { "2DP_CONFINE", "3DP_SCARPATA", "BIM_MURO", "CD-PX-BIM_RILIEVO-PUNTO", "J1", "L-01", "PNT_RILIEVO" }, righe.OrderBy(r => r, StringComparer.Ordinal));
      Assert.Equal("Polilinea 2D", tipi[righe.IndexOf("2DP_CONFINE")]);
      string testo = File.ReadAllText(ifc);
      Assert.Contains("FILE_SCHEMA(('IFC4'));", testo);
      // Each exported entity carries its drawing handle as a quoted attribute between two $
      // fields.
      foreach (string h in new[] { "B1", "S1", "N1", "P1", "P2", "L1", "L2" })
        Assert.Contains(",$,'" + h + "',$,", testo);
      // The alignment node appears in the tree, but with the IFC4 schema no alignment entity is
      // written.
      Assert.DoesNotContain("'A1'", testo);
      Assert.Contains("IFCGROUP('", testo);
      Assert.Contains(",$,'RETE1',$,'SEWER');", testo);
      Assert.Contains(",$,'ACQUA',$,'NET');", testo);
      // One group assignment for the sewer network RETE1 and one for the network ACQUA.
      Assert.Equal(2, testo.Split('\n').Count(r => r.Contains("IFCRELASSIGNSTOGROUP")));
    }

    [Fact]
    public void Progetto2DConIFC4X1EsportaSoloIlPrimoTracciatoTraslato()
    {
      // The settings are serialized with XmlSerializer so that FormMain reads them back as a saved
      // settings file; the translation moves the model to the point (100, 50, 5).
      var s = new IfcSettings { IfcVer = "IFC4X1", GivenName = "Mario", FamilyName = "Rossi", Organization = "Studio",
                                IsModelTraslation = true, PntTo = new Quatania.GenericDatoMgd.Point3DMgd(100, 50, 5) };
      var sw = new StringWriter();
      new System.Xml.Serialization.XmlSerializer(typeof(IfcSettings)).Serialize(sw, s);
      // The second answer lists the handles A1, A2 and B1.
      Prepara(sw.ToString(), "2", "A1 A2 B1");
      var messaggi = new List<string>();
      List<string> tracciati = null;
      FormMain main = null;
      using (Pilota(messaggi, f =>
      {
        if (f is FormMain m)
        {
          var tree = Campo<TreeView>(m, "treeViewEL");
          // Selecting the alignments node brings up the alignment panel in the second half of the
          // split container.
          tree.SelectedNode = tree.Nodes[0].Nodes.Cast<TreeNode>().First(n => n.Text == "Tracciati");
          tracciati = Righe(m);
          var pannello = Campo<SplitContainer>(m, "splitContainer3");
          Assert.False(pannello.Panel2Collapsed);
          pannello.Panel2.Controls.OfType<UC_AlignmentSet>().Single().Offsets = true;
          main = m;
          Chiama(m, "listViewEL_ColumnClick", null, new ColumnClickEventArgs(0));
          Esporta(m, ifc);
        }
        else if (f is WaitForm w)
          ChiudiAFine(w);
      }))
        App.WriteIFC((int)CDProjectManager.ActivationChoiceTypes.CLASSIC_2D_PROJECT);

      Assert.Empty(messaggi);
      // Only Asse 1 is listed, although the answer named both A1 and A2.
      Assert.Equal(new[] { "Asse 1" }, tracciati);
      // Setting Offsets on the panel's control turns on Alignment_offset in the form's settings.
      Assert.True(main.getSettings().Alignment_offset);
      string testo = File.ReadAllText(ifc);
      Assert.Contains("FILE_SCHEMA(('IFC4X1'));", testo);
      Assert.Contains("('Mario Rossi'),('Studio')", testo);
      // The translation point is written with six decimals.
      Assert.Contains("IFCCARTESIANPOINT((100.000000,50.000000,5.000000))", testo);
      Assert.Contains(",$,'A1',$,'ALIGNMENT',", testo);
      // B1 was named in the answer but is not written.
      Assert.DoesNotContain("'B1'", testo);
    }

    [Fact]
    public void ImpostazioniSalvateSonoRilette()
    {
      Prepara(null, "1");
      var messaggi = new List<string>();
      string nodoTracciati = null;
      using (Pilota(messaggi, f =>
      {
        if (f is FormMain m)
        {
          // The click opens FormSettings modally; Pilota hands that form to the branch below, and
          // the click returns only after b_ok has closed it.
          Campo<Button>(m, "b_settings").PerformClick();
          // The last category is read after the settings are saved, and it shows "Tracciati" with
          // no schema suffix, since IFC4X1 is now chosen.
          nodoTracciati = Campo<TreeView>(m, "treeViewEL").Nodes[0].Nodes.Cast<TreeNode>().Last().Text;
          // Closing without exporting ends the command.
          m.Close();
        }
        else if (f is FormSettings fs)
        {
          Campo<ComboBox>(fs, "cb_ifcVer").SelectedItem = "IFC4X1";
          Campo<TextBox>(fs, "tb_organization").Text = "Studio";
          Campo<Button>(fs, "b_ok").PerformClick();
        }
      }))
        App.WriteIFC(1);

      Assert.Empty(messaggi);
      Assert.Equal("Tracciati", nodoTracciati);
      // A new FormMain loads the settings from disk, which shows that they were saved.
      IfcSettings letti = new FormMain(new IFCManagerMgd(), Diz, cd, true, true).getSettings();
      Assert.Equal("IFC4X1", letti.IfcVer);
      Assert.Equal("Studio", letti.Organization);
      var riaperta = new FormSettings(letti, Diz);
      Assert.Equal("IFC4X1", Campo<ComboBox>(riaperta, "cb_ifcVer").SelectedItem);
      // Removed so that later tests start with no settings file.
      File.Delete(cd + "cdifcsettings.xml");
    }

    [Fact]
    public void ImportaLeggeITipiEFiltra()
    {
      Prepara(null);
      // Two walls, one of them unnamed and the other with an escaped quote and a semicolon inside
      // its name, plus a proxy named B1, the project and an aggregation relation.
      File.WriteAllText(ifc, "ISO-10303-21;\nHEADER;\nFILE_SCHEMA(('IFC4'));\nENDSEC;\nDATA;\n" +
        "#1=IFCPROJECT('0123456789012345678901',$,'p',$,$,$,$,$,$);\n" +
        "#2=IFCWALL('1123456789012345678901',$,'it''s; a wall',$,$,$,$,$,$);\n" +
        "#3=IFCBUILDINGELEMENTPROXY('2123456789012345678901',$,'B1',$,'OBJ3D',$,$,$,$);\n" +
        "#4=IFCWALL('3123456789012345678901',$,$,$,$,$,$,$,$);\n" +
        "#5=IFCRELAGGREGATES('4123456789012345678901',$,$,$,#1,(#2));\nENDSEC;\nEND-ISO-10303-21;\n");
      var messaggi = new List<string>();
      List<string> tipi = null;
      using (Pilota(messaggi, f =>
      {
        if (f is FormMain m)
          Esporta(m, ifc);
        else if (f is FormIfcElementImportFilter filtro)
        {
          var lista = filtro.Controls.OfType<CheckedListBox>().Single();
          tipi = lista.Items.Cast<string>().ToList();
          // Index 0 is IFCWALL, so only the proxy stays ticked.
          lista.SetItemChecked(0, false);
          filtro.Controls.OfType<Button>().First(b => b.DialogResult == DialogResult.OK).PerformClick();
        }
      }))
        App.ImpIFC(1);

      Assert.Empty(messaggi);
      // Each type is offered once, in the order it first appears in the file, and the project and
      // the relation are not offered.
      Assert.Equal(new[] { "IFCWALL", "IFCBUILDINGELEMENTPROXY" }, tipi);
      var nome = new StringBuilder(256);
      Assert.True(App.unmanagedGetIfcImpElName(0, nome));
      Assert.Equal("IFCBUILDINGELEMENTPROXY", nome.ToString());
      // Index 1 is past the single element kept, so the call returns false.
      Assert.False(App.unmanagedGetIfcImpElName(1, nome));
      int esistenti = 0, nuovi = 0;
      App.unmanagedGetIfcElementsCount(ref esistenti, ref nuovi);
      // The one element kept carries the name B1, like a handle of the drawing, and is counted as
      // existing rather than new.
      Assert.Equal(1, esistenti);
      Assert.Equal(0, nuovi);
    }

    [Fact]
    public void TestCreateBlockInserisceDueVolteIlBloccoAnonimo()
    {
      // An empty drawing, so the block table holds only what TestCreateBlock creates.
      CadDrawing.Current = new CadDrawing();
      App.TestCreateBlock();
      CadTableRecord blocco = CadDrawing.Current.Tabelle.Single(t => t.Tabella == CadDrawing.BLOCK_TABLE);
      Assert.Equal("*X1", blocco.Nome);
      Assert.Equal(new[] { 10020, 10020 }, blocco.Entita.Select(e => e.Tipo));
      Assert.Equal(200, blocco.Entita[0].Trova(11).GetPunto().y);
      var inserti = CadDrawing.Current.Entita.Where(e => e.Tipo == 10032).ToList();
      // Two inserts of the same anonymous block at x 1000 and 2000; each one names the block in
      // its group 2 value.
      Assert.Equal(new[] { 1000.0, 2000.0 }, inserti.Select(e => e.Punti()[0].x));
      Assert.All(inserti, e => Assert.Equal("*X1", e.Trova(2).GetStringa()));
    }

    [Fact]
    public void EsportaSenzaFileOSenzaElementiNonSiChiude()
    {
      Prepara(null, "1");
      var messaggi = new List<string>();
      using (Pilota(messaggi, f =>
      {
        if (!(f is FormMain m))
          return;
        // The first click has no file name and gets the first message. Esporta then supplies the
        // name with nothing ticked and gets the second. The form stays open after each message
        // until Cancel is clicked.
        Campo<Button>(m, "buttonEsporta").PerformClick();
        Esporta(m, ifc);
        Campo<Button>(m, "buttonCancel").PerformClick();
      }))
        App.WriteIFC(1);
      Assert.Equal(new[] { "Selezionare un file IFC!", "Selezionare almeno un elemento da esportare!" }, messaggi);
      // Neither attempt writes the file.
      Assert.False(File.Exists(ifc));
    }

    [Fact]
    public void IntestazioniSpuntanoOrdinanoESelezionanoPerTracciato()
    {
      Prepara(null);
      var ifcMan = new IFCManagerMgd();
      // Two elements tied to different alignments; only Asse 1 is among the alignment elements, so
      // the tree menu offers only Asse 1.
      ifcMan.OBJ3D_Elements.Add(new OBJ3D_Single_Element("BIM_B") { ObjType = 8, Handled_TR = "Asse 1" });
      ifcMan.OBJ3D_Elements.Add(new OBJ3D_Single_Element("BIM_A") { ObjType = 8, Handled_TR = "Asse 2" });
      ifcMan.ALIGNMENT_elements.Add(new ALIGNMENT_Single_Element { Nome = "Asse 1" });
      var m = new FormMain(ifcMan, Diz, cd, true, true);
      m.Show();
      // DoEvents lets the form finish loading and fill the list before its controls are read.
      Application.DoEvents();
      ListView lv = Campo<ListView>(m, "listViewEL");
      Action<int> clic = c => Chiama(m, "listViewEL_ColumnClick", null, new ColumnClickEventArgs(c));

      // Column 0 toggles the ticks: the first click ticks every row and the second clears them
      // all.
      clic(0);
      Assert.All(lv.Items.Cast<ListViewItem>(), i => Assert.True(i.Checked));
      clic(0);
      Assert.All(lv.Items.Cast<ListViewItem>(), i => Assert.False(i.Checked));
      // Column 1 sorts by name, ascending first and then descending.
      clic(1);
      Assert.Equal(new[] { "BIM_A", "BIM_B" }, Righe(m));
      clic(1);
      Assert.Equal(new[] { "BIM_B", "BIM_A" }, Righe(m));

      ContextMenuStrip menu = Campo<ContextMenuStrip>(m, "cmsTree");
      Assert.Equal("Seleziona Oggetti TR: \"Asse 1\"", menu.Items[3].Text);
      // After the descending sort the rows are BIM_B and BIM_A, so the result true, false means
      // that only BIM_B, the element tied to Asse 1, is ticked.
      menu.Items[3].PerformClick();
      Assert.Equal(new[] { true, false }, lv.Items.Cast<ListViewItem>().Select(i => i.Checked));
      m.Close();
    }

    [Fact]
    public void SceltaAnnullataONonValidaEFileSenzaElementi()
    {
      // "ESC" cancels the first WriteIFC without any message, and "3" makes the second one show
      // "Selezione non valida!".
      Prepara(null, "ESC", "3");
      var messaggi = new List<string>();
      using (Pilota(messaggi, f => { if (f is FormMain m) Esporta(m, ifc); }))
      {
        App.WriteIFC(1);
        App.WriteIFC(1);
        File.WriteAllText(ifc, "non è un file IFC");
        // The import goes through FormMain to choose the file, and a text that is not STEP yields
        // the message about no importable elements.
        App.ImpIFC(0);
      }
      Assert.Equal(new[] { "Selezione non valida!", "Il file IFC non contiene elementi importabili!" }, messaggi);
    }

    [Fact]
    public void AiutoApreLaPaginaDelComando()
    {
      string script = Path.Combine(Path.GetTempPath(), "aiuto004.sh"), uscita = script + ".txt";
      // The script writes the arguments it receives to the output file, so the test can read back
      // what the help button launched.
      File.WriteAllText(script, "#!/bin/sh\necho \"$*\" > " + uscita + "\n");
      File.Delete(uscita);
      System.Diagnostics.Process.Start("chmod", "+x " + script).WaitForExit();
      // The help button starts this variable's program as the help viewer.
      Environment.SetEnvironmentVariable("MONO_HELP_VIEWER", script);
      var m = new FormMain(new IFCManagerMgd(), Diz, cd, false, true);
      Chiama(m, "buttonHelp_Click", null, EventArgs.Empty);
      // The viewer runs in its own process, so the test waits up to 50 times 100 ms for the output
      // file to appear.
      for (int i = 0; i < 50 && !File.Exists(uscita); i++)
        System.Threading.Thread.Sleep(100);
      // Backslashes are turned into slashes so that the check holds whatever separator the help
      // path uses.
      Assert.Contains("Help/CDHelp.chm::/Comando_Importa_modello_IFC_cdimpifc_.htm", File.ReadAllText(uscita).Replace('\\', '/'));
    }
  }
}
