/*
 * Exercises ImportForm, the window that imports rasters and shapefiles, through the same arguments
 * it takes on its command line. Tests copy the test data to a fresh temp folder, press toolbar
 * items by name and answer dialogs with Quando timers that act on a window as soon as a window
 * with the given title opens. The form writes its results under SavedData in the runner's folder:
 * interop.set names the kind of import, import.bin holds the grid points, and shapefiles and
 * colour lists hold contours, bands and legends. The assertions read those files. The test grids
 * are 20 by 20 cells of 10 units, with their top-left corner at (1000, 2200).
 */
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using cdImportManager;
using NetTopologySuite.IO.Esri;
using Xunit;

namespace Quatania.Tests
{
  public class Part005Tests
  {
    // the program works in its own folder: here the test runner's
    private static readonly string exe = Application.StartupPath;
    /// <summary>
    /// A fixed folder shared by every test; each test reads only the files its own run has just
    /// rewritten.
    /// </summary>
    private static readonly string saved = Path.Combine(exe, "SavedData");
    /// <summary>
    /// The test files are placed in data/005 beside the test assembly.
    /// </summary>
    private static readonly string data = Path.Combine(Path.GetDirectoryName(typeof(Part005Tests).Assembly.Location), "data", "005");

    /// <summary>A copy of the test files in a folder of its own (the jobs write beside their input).</summary>
    private static string Copia(string file)
    {
      // A fresh GUID folder per call, so that outputs the jobs write beside their input never mix
      // between tests.
      string dir = Path.Combine(Path.GetTempPath(), "q005_" + Guid.NewGuid().ToString("N"));
      Directory.CreateDirectory(dir);
      // Every file is copied, so the companion files of a shapefile or a raster come along with
      // the one requested.
      foreach (string f in Directory.GetFiles(data)) File.Copy(f, Path.Combine(dir, Path.GetFileName(f)));
      return Path.Combine(dir, file);
    }

    private static ImportForm Apri(params string[] args) => new ImportForm(args);

    private static void Mostra(ImportForm f)
    {
      f.Show();
      Application.DoEvents();
    }

    /// <summary>
    /// Searches nested controls too; a missing strip throws IndexOutOfRangeException.
    /// </summary>
    private static ToolStripItem Voce(Form f, string name) => ((ToolStrip)f.Controls.Find("toolStrip1", true)[0]).Items[name];

    /// <summary>Acts on the window with this title as soon as it opens (modal dialogs included).</summary>
    private static Timer Quando(string titolo, Action<Form> azione)
    {
      Timer t = new Timer { Interval = 50 };
      t.Tick += (s, e) =>
      {
        // LastOrDefault picks the most recently opened window with the title, the modal dialog on
        // top.
        Form f = Application.OpenForms.Cast<Form>().LastOrDefault(x => x.Text == titolo && x.Visible);
        if (f == null) return;
        // The timer stops and disposes itself before acting, so the action runs once. If no such
        // window ever opens, it keeps polling until the returned timer is disposed.
        t.Stop();
        t.Dispose();
        azione(f);
      };
      t.Start();
      return t;
    }

    /// <summary>The text of the message box with this title that the action shows (closed at once).</summary>
    private static string Messaggio(string titolo, Action azione)
    {
      // The timer is armed before the action because the action shows a modal box and returns only
      // after the box is closed; the tick runs inside the box's message loop. The result stays
      // null if no box with that title appears.
      string testo = null;
      Quando(titolo, box => { testo = MessaggiMono.Testo(box); box.Close(); });
      azione();
      return testo;
    }

    /// <summary>Answers the next file dialog with this file.</summary>
    private static void Scegli(string file) => Quando("Choose a file...", d =>
    {
      // Types the path into the editable combo of the file dialog, then presses Open.
      d.Controls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = file;
      Premi(d, "Open");
    });

    /// <summary>
    /// Matches either the caption or the control name, so both "Open" and "buttonOK" work.
    /// </summary>
    private static void Premi(Form f, string nome) => f.Controls.OfType<Button>().First(b => b.Text == nome || b.Name == nome).PerformClick();

    private static void Mouse(Control c, string evento, int x, int y) =>
      typeof(Control).GetMethod(evento, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x, y, 0) });

    /// <summary>A drag on the map from the centre of cell (r0, c0) to that of (r1, c1) of the test grids (cells of 10 from 1000, 2200).</summary>
    private static void Trascina(Control map, int r0, int c0, int r1, int c1)
    {
      // o is the map coordinate of pixel (0, 0) and s the map units per pixel, taken from the X
      // step of one pixel and used for Y too. Cell (r, c) has its centre at x = 1005 + 10c and y =
      // 2195 - 10r; for example (0, 3) gives (1035, 2195).
      var o = ((DotSpatial.Controls.Map)map).PixelToProj(Point.Empty);
      double s = ((DotSpatial.Controls.Map)map).PixelToProj(new Point(1, 0)).X - o.X;
      // Pixel y grows downwards, so it is measured from o.Y down to the point.
      Mouse(map, "OnMouseDown", (int)((1005 + 10 * c0 - o.X) / s), (int)((o.Y - 2195 + 10 * r0) / s));
      Mouse(map, "OnMouseUp", (int)((1005 + 10 * c1 - o.X) / s), (int)((o.Y - 2195 + 10 * r1) / s));
    }

    private static string[] Interop() => File.ReadAllLines(Path.Combine(saved, "interop.set"));

    [Fact]
    public void ImportaIPuntiDelModello()
    {
      using (ImportForm f = Apri(Copia("dem.tif")))
      {
        Mostra(f);
        ((ToolStripMenuItem)((ToolStripDropDownButton)Voce(f, "toolStripOptions")).DropDownItems["importPointColorOption"]).Checked = false;
        Voce(f, "toolStripButtonImport").PerformClick();
        // A completed import closes and disposes the form.
        Assert.True(f.IsDisposed);
      }
      byte[] b = File.ReadAllBytes(Path.Combine(saved, "import.bin"));
      // The header has two ints for the rows and columns and a double for NoData, 16 bytes in all.
      // Each of the 400 records that follow takes 27 bytes: x, y and z as doubles plus three
      // colour bytes.
      Assert.Equal(20, BitConverter.ToInt32(b, 0));
      Assert.Equal(20, BitConverter.ToInt32(b, 4));
      Assert.Equal(-9999, BitConverter.ToDouble(b, 8));
      Assert.Equal(16 + 400 * 27, b.Length);
      // Record 21 is row 1, column 1 (1 × 20 + 1), whose centre is 1000 + 15 = 1015 and 2200 − 15
      // = 2185.
      int r = 16 + 21 * 27;                                      // row 1, column 1: cell centre and its elevation
      Assert.Equal(1015, BitConverter.ToDouble(b, r));
      Assert.Equal(2185, BitConverter.ToDouble(b, r + 8));
      Assert.Equal(100.405, BitConverter.ToDouble(b, r + 16), 3);
      Assert.Equal(new byte[] { 255, 255, 255 }, b.Skip(r + 24).Take(3));   // white: colours off
      Assert.Equal(new[] { "POINTS", "0" }, Interop());
    }

    [Fact]
    public void AreaSelezionataIntestazioneERecordConcordano()
    {
      using (ImportForm f = Apri(Copia("dem.asc")))
      {
        Mostra(f);
        Voce(f, "toolStripButtonSelect").PerformClick();
        using (Quando("Warning", box => box.Close()))             // a refused selection says so
          Trascina(f.Controls.Find("map1", true)[0], 0, 3, 5, 9);   // from the first row
        // the selection is no contour layer
        Assert.Equal("Calculate contours first!", Messaggio("Attenzione", Voce(f, "toolStripButtonImportContour").PerformClick));
        Voce(f, "toolStripButtonImport").PerformClick();
      }
      byte[] b = File.ReadAllBytes(Path.Combine(saved, "import.bin"));
      int rows = BitConverter.ToInt32(b, 0), cols = BitConverter.ToInt32(b, 4);
      Assert.Equal(new[] { 6, 7 }, new[] { rows, cols });
      Assert.Equal(16 + rows * cols * 27, b.Length);
      // With the colour option left on, the first record carries a colour rather than white.
      Assert.NotEqual(new byte[] { 255, 255, 255 }, b.Skip(16 + 24).Take(3));   // the legend's colour
    }

    [Fact]
    public void CurveDiLivelloLineeEPoiFasce()
    {
      using (ImportForm f = Apri(Copia("dem.tif")))
      {
        Mostra(f);
        // The first run takes the dialog's defaults and makes lines; the second switches to
        // polygons and makes bands.
        Quando("Contours", fc => Premi(fc, "buttonOK"));
        Voce(f, "toolStripButtonContour").PerformClick();
        Quando("Contours", fc => { ((RadioButton)fc.Controls.Find("radioPolygon", true)[0]).Checked = true; Premi(fc, "buttonOK"); });
        Voce(f, "toolStripButtonContour").PerformClick();
        Voce(f, "toolStripButtonImportContour").PerformClick();
      }
      Assert.Equal(new[] { "CONTOURS", "0", "255", "255", "255", "dem (400 Points)_Contours" }, Interop());
      string[] colori = File.ReadAllLines(Path.Combine(saved, "contour_colors.txt"));
      Assert.Equal(10, colori.Length);                           // the bands, not the earlier lines' levels
      Assert.StartsWith("100 - 105;", colori[0]);
      var bande = Shapefile.ReadAllFeatures(Path.Combine(saved, "wfs_import.shp"));
      Assert.Equal(ShapeType.Polygon, Shapefile.GetShapeType(Path.Combine(saved, "wfs_import.shp")));
      // Each cell covers 10 × 10 = 100, so 399 cells give 39900.
      Assert.Equal(399 * 100, bande.Sum(t => t.Geometry.Area), 6);  // every cell but the NoData one
      // The Lev attribute numbers the ten bands from 0 to 9.
      Assert.Equal(Enumerable.Range(0, 10), bande.Select(t => Convert.ToInt32(t.Attributes["Lev"])).Distinct().OrderBy(t => t));
    }

    [Fact]
    public void CurveDiLivelloPassanoAllaQuotaGiusta()
    {
      using (ImportForm f = Apri(Copia("dem.tif")))
      {
        Mostra(f);
        Quando("Contours", fc => Premi(fc, "buttonOK"));
        Voce(f, "toolStripButtonContour").PerformClick();
        Voce(f, "toolStripButtonImportContour").PerformClick();
      }
      var linee = Shapefile.ReadAllFeatures(Path.Combine(saved, "wfs_import.shp"));
      Assert.Equal(new double[] { 105, 110, 115, 120, 125, 130, 135, 140, 145 }, linee.Select(t => Convert.ToDouble(t.Attributes["Value"])));
      Assert.StartsWith("105;", File.ReadAllLines(Path.Combine(saved, "contour_colors.txt"))[1]);
      // the hill is z = 100 + 50 exp(-d²/3000) around (1100, 2100): the 125 line is a ring of radius 45.6
      var l125 = linee.Single(t => Convert.ToDouble(t.Attributes["Value"]) == 125).Geometry;
      Assert.True(((NetTopologySuite.Geometries.LineString)l125.GetGeometryN(0)).IsClosed);
      foreach (var c in l125.Coordinates) Assert.InRange(Math.Sqrt((c.X - 1100) * (c.X - 1100) + (c.Y - 2100) * (c.Y - 2100)), 43, 48);
    }

    [Fact]
    public void CurveDiLivelloSulRitaglioDellaSelezione()
    {
      string tif = Copia("dem.tif"), dir = Path.GetDirectoryName(tif), crop = Path.Combine(dir, "Crop2024.tif");
      File.Move(tif, crop);                                      // a raster whose name holds "Crop"
      int offerti = 0;
      using (ImportForm f = Apri(crop))
      {
        Mostra(f);
        Control map = f.Controls.Find("map1", true)[0];
        Voce(f, "toolStripButtonSelect").PerformClick();
        Trascina(map, 2, 2, 8, 8);
        Quando("Contours", fc => Premi(fc, "Cancel"));
        Voce(f, "toolStripButtonContour").PerformClick();
        // Cancelling the contour dialog leaves no _Crop raster on disk.
        Assert.False(File.Exists(Path.Combine(dir, "Crop2024_Crop.tif")));
        Voce(f, "toolStripButtonSelect").PerformClick();
        Trascina(map, 5, 7, 13, 12);
        Quando("Contours", fc =>
        {
          // The dialog offers just one layer to contour.
          offerti = ((ComboBox)fc.Controls.Find("comboLayer", true)[0]).Items.Count;
          ((RadioButton)fc.Controls.Find("radioPolygon", true)[0]).Checked = true;
          Premi(fc, "buttonOK");
        });
        Voce(f, "toolStripButtonContour").PerformClick();
        Voce(f, "toolStripButtonImportContour").PerformClick();
      }
      Assert.Equal(1, offerti);                                  // the crop only
      // The source raster is still on disk afterwards.
      Assert.True(File.Exists(crop));
      // the bands cover rows 5 to 13 and columns 7 to 12, edges included
      Assert.Equal(9 * 6 * 100, Shapefile.ReadAllFeatures(Path.Combine(saved, "wfs_import.shp")).Sum(t => t.Geometry.Area), 6);
    }

    [Fact]
    public void ImportaImmagineConAngoliELegenda()
    {
      string tif = Copia("dem.tif");
      using (ImportForm f = Apri(tif))
      {
        Mostra(f);
        Quando("Image", fb => Premi(fb, "OK"));
        Voce(f, "toolStripButtonSaveImage").PerformClick();
      }
      string dir = Path.GetDirectoryName(tif);
      // The first four bytes are the little-endian TIFF signature: "II" followed by 42.
      Assert.Equal(new byte[] { 0x49, 0x49, 42, 0 }, File.ReadAllBytes(Path.Combine(dir, "dem_res.tif")).Take(4));
      // Three corners of the 200 by 200 extent: top-left, bottom-left and bottom-right.
      Assert.Equal(new[] { "1000;2200", "1000;2000", "1200;2000" }, File.ReadAllLines(Path.Combine(dir, "dem_res.txt")));
      Assert.Equal(new[] { "IMAGE", "0", dir, "dem_res.tif" }, Interop());
      Assert.Equal(4, File.ReadAllLines(Path.Combine(saved, "legend_colors.txt")).Length);
    }

    [Fact]
    public void ImportaShapeFile()
    {
      using (ImportForm f = Apri("-SHP_import"))
      {
        // The shapefile path is set before Mostra, since the form reads it when it loads.
        f.SHP_Import_FileName = Copia("cdlines.shp");
        Mostra(f);
        Voce(f, "toolStripButtonImport").PerformClick();
      }
      Assert.Equal(new[] { "FEATURE", "0", "255", "255", "255", "cdlines" }, Interop());
      var linee = Shapefile.ReadAllFeatures(Path.Combine(saved, "wfs_import.shp"));
      Assert.Equal(new[] { 1, 2 }, linee.Select(t => Convert.ToInt32(t.Attributes["ID"])));
    }

    [Fact]
    public void PolilineeDrappeggiateSulDEM()
    {
      // With -CALCDEM the form reads its polylines from cdlines.* in DataSupport beside the
      // program and writes cdlines3D.txt there.
      string support = Path.Combine(exe, "DataSupport");
      Directory.CreateDirectory(support);
      string tif = Copia("dem.tif");
      foreach (string f in Directory.GetFiles(Path.GetDirectoryName(tif), "cdlines.*")) File.Copy(f, Path.Combine(support, Path.GetFileName(f)), true);
      using (ImportForm f = Apri("-CALCDEM"))
      {
        f.Calcdem_Filename = tif;
        Mostra(f);
        Voce(f, "toolStripButtonImport").PerformClick();
      }
      Assert.Equal("CALCDEM", Interop()[0]);
      string[] righe = File.ReadAllLines(Path.Combine(support, "cdlines3D.txt"));
      Assert.Equal(new[] { 0, 29 }, righe.Select((t, i) => t == "newpoly" ? i : -1).Where(i => i >= 0));
      Assert.Equal(51, righe.Length);                            // 268.7 m in 27 steps, then 95 + 85 m in 10 + 9 steps, ends twice
      // The coordinates are written with the current culture's decimal separator, so they are
      // parsed with it.
      double[] p = righe[2].Split(';').Select(t => double.Parse(t, CultureInfo.CurrentCulture)).ToArray();
      Assert.Equal(new[] { 1012.037, 2187.963, 100.405 }, p.Select(t => Math.Round(t, 3)));   // cell (1, 1)
    }

    [Fact]
    public void FileMancantiChiudonoSenzaImportare()
    {
      Directory.CreateDirectory(saved);
      // A marker content: if it is still there at the end, neither run wrote an import.
      File.WriteAllText(Path.Combine(saved, "interop.set"), "x");
      using (ImportForm f = Apri("-CALCDEM"))
      {
        f.Calcdem_Filename = Path.Combine(data, "manca.tif");
        // Armed before Mostra, since the warning is shown while the form loads.
        Quando("Warning", box => box.Close());
        Mostra(f);
        Assert.True(f.IsToClose);
      }
      Directory.CreateDirectory(Path.Combine(exe, "DataSupport"));
      // The second run has a valid raster but no cdlines.shp in DataSupport.
      File.Delete(Path.Combine(exe, "DataSupport", "cdlines.shp"));
      using (ImportForm f = Apri("-CALCDEM"))
      {
        f.Calcdem_Filename = Copia("dem.tif");
        Quando("Warning", box => box.Close());
        Mostra(f);
        Assert.True(f.IsToClose);
      }
      Assert.Equal(new[] { "x" }, Interop());
    }

    [Fact]
    public void VisoreDeiRisultati()
    {
      // With -WBT the form becomes a viewer of the raster and the shapefile given.
      using (ImportForm f = Apri("-WBT", Copia("dem.tif"), Copia("cdlines.shp")))
      {
        Mostra(f);
        Assert.Equal("Results View", f.Text);
        DotSpatial.Controls.Map map = (DotSpatial.Controls.Map)f.Controls.Find("map1", true)[0];
        Assert.Single(map.GetRasterLayers());
        Assert.Single(map.GetFeatureLayers());
      }
    }

    [Fact]
    public void RasterInPoligoni()
    {
      string img = Copia("image.tif"), shp = Path.Combine(Path.GetDirectoryName(img), "poly.shp");
      // Without an output path RTP returns false; with one it writes the polygons and returns
      // true.
      Assert.False(Apri("-RTP", img).RTP());
      Assert.True(Apri("-RTP", img, shp).RTP());
      var poligoni = Shapefile.ReadAllFeatures(shp);
      Assert.Equal(400 * 100, poligoni.Sum(t => t.Geometry.Area), 6);
      DotSpatial.Data.IRaster r = DotSpatial.Data.Raster.Open(img);
      // The distinct polygon values equal the distinct cell values, read row by row as i / 20 and
      // column by column as i % 20.
      Assert.Equal(Enumerable.Range(0, 400).Select(i => r.Value[i / 20, i % 20]).Distinct().OrderBy(t => t),
        poligoni.Select(t => Convert.ToDouble(t.Attributes["Value"])).Distinct().OrderBy(t => t));
    }

    [Fact]
    public void VisoreCurveDiLivelloPoiPuntiEAltroFile()
    {
      using (ImportForm f = Apri("-file"))
      {
        Mostra(f);
        // Armed before the Open click, since the file dialog opens modally within that click.
        Scegli(Copia("dem.tif"));
        Voce(f, "toolStripButtonOpen").PerformClick();
        Quando("Contours", fc => Premi(fc, "buttonOK"));
        Voce(f, "toolStripButtonContour").PerformClick();
        Voce(f, "toolStripButtonImportContour").PerformClick();
        Voce(f, "toolStripButtonImport").PerformClick();
        Assert.Equal(new[] { "POINTS", "0" }, Interop());         // the points, not the contours again
        Scegli(Copia("dem.asc"));
        Voce(f, "toolStripButtonOpen").PerformClick();
        // Opening another file drops the contours computed for the first.
        Assert.Equal("Calculate contours first!", Messaggio("Attenzione", Voce(f, "toolStripButtonImportContour").PerformClick));
      }
    }

    [Fact]
    public void WorldFileDiUnaImmagine()
    {
      string img = Copia("image.tif");
      using (ImportForm f = Apri("-file"))
      {
        // The world file step reports through a box titled "OK", which is closed as it appears.
        Quando("OK", box => box.Close());
        typeof(ImportForm).GetMethod("CreateWorldFile", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, new object[] { DotSpatial.Data.Raster.Open(img) });
      }
      // The world-file order is x pixel size, two rotation terms, y pixel size (negative, since
      // rows go down), then the centre of the top-left pixel: 1000 + 5 and 2200 − 5.
      Assert.Equal(new[] { "10", "0", "0", "-10", "1005", "2195" }, File.ReadAllLines(Path.ChangeExtension(img, ".tfw")));
    }
  }
}
