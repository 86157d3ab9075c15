/*
 * Runs the WGATUtility commands and forms end to end on a synthetic terrain. Each test builds a
 * drawing of 81 point entities and passes their handles to PointsToDem through the scripted prompt
 * source, which writes a DEM file. It then runs a command, a script or a form handler and counts
 * the resulting entities by layer. CadDrawing.Current, CadInput.Sorgente and the WBT.Wm folders
 * are static state that every test shares, so each test rebuilds the drawing and DEM it needs.
 * Private form handlers are called by reflection so the forms run without clicks.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Quatania.CADFactoryMgd;
using Quatania.CADInterfaceMgd;
using Quatania.GenericDatoMgd;
using Quatania.ProjectManager;
using WBTManager;
using WGATUtility;
using Xunit;

namespace Quatania.Tests
{
  public class Part022Tests
  {
    /// <summary>
    /// Computed once, when the class is first initialized, and shared by every test as the main
    /// folder.
    /// </summary>
    private static readonly string cd = CDProjectManager.Utils().GetCDPath();

    // le risposte ai prompt, una riga ciascuna; finite le righe, ESC
    private static void Risposte(params string[] righe)
    {
      var q = new Queue<string>(righe);
      // The lambda captures this queue, so each later call replaces the source with a new one and
      // drops any lines left over from the previous call.
      CadInput.Sorgente = () => q.Count > 0 ? q.Dequeue() : null;
    }

    // 81 punti su un versante che scende verso y = 0, con valli che confluiscono
    private static string[] DisegnoPunti()
    {
      CadDrawing.Current = new CadDrawing();
      var handles = new List<string>();
      for (int i = 0; i < 9; i++)
        for (int j = 0; j < 9; j++)
        {
          // t goes from 0 at y = 0 to 1 at y = 120. The first cosine term is zero at x = 20, 60,
          // 100 and weighs most near the top. The second is zero at x = 40, 120 and weighs most
          // near the bottom. Narrow upslope valleys therefore join wider ones downslope. At (60,
          // 120) both terms vanish and z = 0.3 * 120 = 36.
          double x = i * 15.0, y = j * 15.0, t = y / 120;
          double z = 0.3 * y + 4 * (1 - Math.Cos(2 * Math.PI * (x - 20) / 40)) * t + 6 * (1 - Math.Cos(2 * Math.PI * (x - 40) / 80)) * (1 - t);
          var dati = new CADDatoArrayMgd();
          dati.Add(10, new Point3DMgd(x, y, z));
          // Each point stores its coordinate under group code 10, and handles are collected in
          // creation order.
          handles.Add(CadDrawing.Current.NuovaEntita(10029, dati).Handle);
        }
      return handles.ToArray();
    }

    private static void Dem()
    {
      WBT.Wm.SetMainFolder(cd);
      // Deleting first means any DEM found later was written by this run.
      File.Delete(WBT.Wm.Dem);
      // All handles go in as a single space-separated selection line, followed by an empty answer.
      Risposte(string.Join(" ", DisegnoPunti()), "");
      WGATUtility.Program.PointsToDem();
    }

    private static Dictionary<string, int> PerLayer()
    {
      // Only entities that are not deleted are counted. A layer with none is missing from the
      // dictionary, so indexing it throws, which is why presence is checked with ContainsKey.
      return CadDrawing.Current.Entita.Where(e => !e.Cancellata).GroupBy(e => e.Layer).ToDictionary(g => g.Key, g => g.Count());
    }

    [Fact]
    public void PointsToDemGrigliaIPuntiESenzaSelezioneNonFaNulla()
    {
      Dem();
      Raster dem = Raster.Leggi(WBT.Wm.Dem);
      Assert.Equal(51, dem.Colonne);
      // This is the grid point traced in DisegnoPunti, so its expected height is 36, checked to 6
      // decimals.
      Assert.Equal(0.3 * 120, dem.V[dem.Indice(60, 120)], 6);
      // Temporary gridding files must not be left behind.
      Assert.Empty(Directory.GetFiles(WBT.Wm.TempFolder, "tingriddingpnts*.*"));

      File.Delete(WBT.Wm.Dem);
      // An empty selection must return without writing a DEM.
      Risposte("");
      WGATUtility.Program.PointsToDem();
      Assert.False(File.Exists(WBT.Wm.Dem));
    }

    [Fact]
    public void CdbacwgatDisegnaReteEBacini()
    {
      Dem();
      Risposte("", "RB");
      WGATUtility.Program.cdbacwgat();
      var n = PerLayer();
      Assert.True(n["CD-WGAT-RETE"] > 5);
      Assert.Equal(2, n["CD-WGAT-BACINI"]);

      // sottobacini: un altro layer; senza DEM nessuna importazione
      Risposte("", "S");
      WGATUtility.Program.cdbacwgat();
      // Subbasins are delineated per stream link, so there are at least as many as network
      // segments.
      Assert.True(PerLayer()["CD-WGAT-SOTTOBACINI"] >= n["CD-WGAT-RETE"]);
      File.Delete(WBT.Wm.Dem);
      // With the DEM deleted, the command must add nothing to the drawing.
      int prima = CadDrawing.Current.Entita.Count;
      Risposte("", "RB");
      WGATUtility.Program.cdbacwgat();
      Assert.Equal(prima, CadDrawing.Current.Entita.Count);
    }

    [Fact]
    public void StrahlerEHortonContanoGliOrdiniDisegnati()
    {
      Dem();
      Risposte("", "B");
      WGATUtility.Program.cdstrahlerwgat();
      var n = PerLayer();
      Assert.False(n.ContainsKey("CD-WGAT-RETE"));
      var reti = CadDrawing.Current.Entita.Where(e => e.Layer.StartsWith("CD-STRAHLER-NET-")).ToList();
      // Substring(16) strips "CD-STRAHLER-NET-", so each layer suffix must equal the order stored
      // in the entity's CD-C_STRAHLER xdata.
      Assert.All(reti, e => Assert.Equal(e.Layer.Substring(16), e.XData["CD-C_STRAHLER"][0].GetIntero().ToString()));
      Assert.True(n.ContainsKey("CD-STRAHLER-BAS-1"));

      using (ParametriHorton h = new ParametriHorton(Quatania.CDTranslatorMgd.IDizionarioFactoryMgd.getFactory().getDizionario("WGATUtility.dll")))
      {
        h.Show();
        ((RadioButton)h.Controls.Find("rb_Sauto", true)[0]).Checked = true;
        ((Button)h.Controls.Find("b_Sauto", true)[0]).PerformClick();
        int max = reti.Max(e => e.XData["CD-C_STRAHLER"][0].GetIntero());
        // The form must find the same highest order, and N[k - 1] must equal the number of
        // segments drawn on the layer for order k.
        Assert.Equal(max, h.OrdineMax);
        for (int k = 1; k <= max; k++)
          Assert.Equal(n["CD-STRAHLER-NET-" + k], h.N[k - 1]);
        // la griglia scritta col punto decimale si rilegge uguale anche con la virgola
        double[] lunghezze = h.L_M.ToArray(), aree = h.S_M.ToArray();
        System.Globalization.CultureInfo cultura = System.Globalization.CultureInfo.CurrentCulture;
        // The grid was filled under the previous culture with point decimals, and recalculating
        // under a comma culture must parse the same values.
        System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("it-IT");
        try
        {
          ((Button)h.Controls.Find("b_CalcHortonParam", true)[0]).PerformClick();
        }
        finally
        {
          System.Globalization.CultureInfo.CurrentCulture = cultura;
        }
        // After recalculation, lengths are held to 3 decimals and areas to 6.
        Assert.Equal(lunghezze.Select(v => Math.Round(v, 3)), h.L_M);
        Assert.Equal(aree.Select(v => Math.Round(v, 6)), h.S_M);
        // Expected bifurcation ratio: the mean over i = 0..max-2 of N[i]^(1/(max-i-1)). For
        // example, max = 3 and N = {9, 3, 1} give 9^(1/2) = 3 and 3^1 = 3, so the mean is 3.
        Assert.Equal(Enumerable.Range(0, max - 1).Average(i => Math.Pow(h.N[i], 1.0 / (max - i - 1))), h.RB_m, 6);
        Assert.True(h.RL_m > 0 && h.RA_m > 0);

        // Canc su una riga intera: le altre tengono i loro dati, in fondo una riga vuota
        DataGridView g = (DataGridView)h.Controls.Find("dataGridViewHorton", true)[0];
        Func<int, object[]> riga = r => g.Rows[r].Cells.Cast<DataGridViewCell>().Select(c => c.Value).ToArray();
        object[] seconda = riga(1), ultima = riga(max - 1);
        g.ClearSelection();
        g.Rows[0].Selected = true;
        // Delete on selected row 0: the count stays max because one row is removed and a blank row
        // is appended. Old row 1 moves to row 0, and old last row moves to max - 2.
        typeof(ParametriHorton).GetMethod("dataGridViewHorton_KeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(h, new object[] { g, new KeyEventArgs(Keys.Delete) });
        Assert.Equal(max, g.RowCount);
        Assert.Equal(seconda, riga(0));
        Assert.Equal(ultima, riga(max - 2));
      }
    }

    [Fact]
    public void ScriptDiWhiteboxGatERisultatiImportati()
    {
      Dem();
      WGATutility u = new WGATutility();
      u.ModelFiles.Add(WBT.Wm.Dem);
      u.ModelType = WGATutility.MODEL_TYPE.ASC;
      u.Stream_thresholsd = 26;
      string script = u.GenerateScript(WGATutility.SCRIPT_TYPE.STRAHLER_WITH_BAS);
      Assert.Contains("\"ImportArcAscii\"", script);
      // The stream threshold set above must appear quoted in the generated script.
      Assert.Contains("\"26\"", script);
      WGAT.Program.Esegui(script);
      Assert.True(u.CheckStreams());
      string dep = "";
      Assert.True(u.ExistDEPmodel(ref dep));
      Assert.True(u.ImportResults(WGATutility.SCRIPT_TYPE.STRAHLER_WITH_BAS) > 0);
      Assert.Contains(PerLayer().Keys, k => k.StartsWith("CD-STRAHLER-BAS-"));

      u.FindSubbasinsFromStreamNet = true;
      Assert.Contains("\"Subbasins\"", u.GenerateScript(WGATutility.SCRIPT_TYPE.WATERSHED));
      u.FindSubbasinsFromStreamNet = false;
      // A single outlet written before the watershed run should produce exactly one basin.
      u.AddOutlet(43.2, 2.4);
      u.WriteOutlets();
      WGAT.Program.Esegui(u.GenerateScript(WGATutility.SCRIPT_TYPE.WATERSHED));
      Assert.Equal(1, u.ImportResults(WGATutility.SCRIPT_TYPE.WATERSHED));
      Assert.Equal(1, PerLayer()["CD-WGAT-BACINI"]);
      File.Delete(cd + "watersheds/watershed.shp");
      // Once the watershed shapefile is gone, importing finds nothing and returns 0.
      Assert.Equal(0, u.ImportResults(WGATutility.SCRIPT_TYPE.WATERSHED));
    }

    [Fact]
    public void SottobaciniSenzaSezioniScriptNegliAppunti()
    {
      Dem();
      WGATutility u = new WGATutility();
      u.ModelFiles.Add(WBT.Wm.Dem);
      u.ModelType = WGATutility.MODEL_TYPE.ASC;
      WGAT.Program.Esegui(u.GenerateScript(WGATutility.SCRIPT_TYPE.STREAMS));
      using (WGATForm f = new WGATForm(Quatania.CDTranslatorMgd.IDizionarioFactoryMgd.getFactory().getDizionario("WGATUtility.dll"), false))
      {
        f.Show();
        ((CheckBox)f.Controls.Find("ck_subbasins", true)[0]).Checked = true;
        var t = new Timer { Interval = 100 };
        // Every 100 ms, closes the first open form for which MessaggiMono.Testo returns text. A
        // message box raised by the synchronous handler call then cannot block the test.
        t.Tick += (s, e) => Application.OpenForms.Cast<Form>().FirstOrDefault(x => MessaggiMono.Testo(x) != null)?.Close();
        t.Start();
        typeof(WGATForm).GetMethod("b_script2_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, new object[] { null, EventArgs.Empty });
        t.Dispose();
        // With subbasins checked and no outlets, the generated script must still reach the
        // clipboard.
        Assert.Contains("\"Subbasins\"", Clipboard.GetText());
      }
    }

    [Fact]
    public void SezioniInseriteComeBlocchiERiselezionate()
    {
      CadDrawing.Current = new CadDrawing();
      using (WGATForm f = new WGATForm(Quatania.CDTranslatorMgd.IDizionarioFactoryMgd.getFactory().getDizionario("WGATUtility.dll"), false))
      {
        f.Show();
        // Two insertion points, then an empty answer to end insertion.
        Risposte("10,20", "30,40", "");
        typeof(WGATForm).GetMethod("b_inserisci_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, new object[] { null, EventArgs.Empty });
        var blocchi = CadDrawing.Current.Entita.Where(e => e.Tipo == 10032).ToList();
        Assert.Equal(2, blocchi.Count);
        var attr = new CADDatoArrayMgd(1);
        ((IBlockRefIDMgd)CadDrawing.Current.Id(blocchi[1])).GetAttributes(attr);
        // Blocks are numbered by insertion order, so the second block's attribute reads "2".
        Assert.Equal("2", attr.GetArray(1)[0].GetStringa());

        // Reselecting the second block by its handle must list one outlet, with x = 30 in the
        // first subitem.
        Risposte(blocchi[1].Handle);
        typeof(WGATForm).GetMethod("b_seleziona_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, new object[] { null, EventArgs.Empty });
        ListView lw = (ListView)f.Controls.Find("lw_outlet", true)[0];
        Assert.Single(lw.Items.Cast<ListViewItem>());
        Assert.Equal("30", lw.Items[0].SubItems[1].Text);
      }
    }
  }
}
