/*
 * Builds the text of Python scripts for Whitebox GAT and an outlets shapefile for them, then reads
 * back the shapefiles GAT produced and draws them as CAD polylines. Every path comes from one
 * working folder fixed in the constructor. SetWBT_TempFolder redirects only the four result
 * shapefiles. A WATERSHED script relies on pointer.dep, and on streams.dep or outlets.shp, from an
 * earlier run, which CheckStreams and WriteOutlets prepare or test for. Threshold, model type,
 * model files and outlets affect only scripts and files generated after they are set.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using NetTopologySuite.Features;
using NetTopologySuite.Geometries;
using NetTopologySuite.IO.Esri;
using Quatania.CADFactoryMgd;
using Quatania.CADInterfaceMgd;
using Quatania.CDTranslatorMgd;
using Quatania.GenericDatoMgd;
using Quatania.ProjectManager;

namespace WGATUtility
{
  /// <summary>
  /// Script di Whitebox GAT, modelli, sezioni di chiusura e importazione dei risultati (shapefile
  /// di reti e bacini) come polilinee del disegno. I file stanno in &lt;CD&gt;\watersheds\, o nella
  /// cartella temporanea di WhiteboxTools dopo SetWBT_TempFolder.
  /// </summary>
  public class WGATutility
  {
    public enum SCRIPT_TYPE { STREAMS, WATERSHED, STRAHLER, STRAHLER_WITH_BAS }
    public enum MODEL_TYPE { GEOTIFF, ASC }

    /// <summary>
    /// Application name written first in every Strahler xdata list built by XData.
    /// </summary>
    private const string XDATA_STRAHLER = "CD-C_STRAHLER";

    private IDizionarioMgd diz;
    private MODEL_TYPE modelType = MODEL_TYPE.GEOTIFF;
    /// <summary>
    /// Threshold passed to ExtractStreams; it stays 1000 until Stream_thresholsd is set.
    /// </summary>
    private double threshold = 1000;
    private string cartella;
    /// <summary>
    /// These start in cartella; SetWBT_TempFolder replaces all four.
    /// </summary>
    private string streamShp, watershedShp, strahlerStreamsShp, strahlerBasinsShp;

    public bool FindSubbasinsFromStreamNet { get; set; }
    public IDizionarioMgd Diz { set { diz = value; } }
    public List<string> ModelFiles { get; } = new List<string>();
    public MODEL_TYPE ModelType { set { modelType = value; } }
    public double Stream_thresholsd { set { threshold = value; } }
    public List<Point3DMgd> Outlets { get; } = new List<Point3DMgd>();

    public WGATutility()
    {
      // The trailing separator lets the names below be appended by plain concatenation: a CD path
      // P gives P\watersheds\streams.shp.
      cartella = Path.Combine(CDProjectManager.Utils().GetCDPath(), "watersheds") + Path.DirectorySeparatorChar;
      streamShp = cartella + "streams.shp";
      watershedShp = cartella + "watershed.shp";
      strahlerStreamsShp = cartella + "strahler_streams.shp";
      strahlerBasinsShp = cartella + "strahler_basins.shp";
    }

    /// <summary>
    /// Without a dictionary the text is used untranslated, so the class works before Diz is set.
    /// </summary>
    private string Tr(string s) { return diz == null ? s : diz.TrMsg(s); }

    // i risultati vengono dalla cartella dei file di WhiteboxTools
    public void SetWBT_TempFolder()
    {
      // Only the result shapefiles move; cartella, the .dep checks and the generated scripts keep
      // the watersheds folder.
      streamShp = WBTManager.WBT.Wm.StreamShp;
      watershedShp = WBTManager.WBT.Wm.WatershedShp;
      strahlerStreamsShp = WBTManager.WBT.Wm.StrahlerStreamsShp;
      strahlerBasinsShp = WBTManager.WBT.Wm.StrahlerBasinsShp;
    }

    // il modello già importato da Whitebox GAT (dem.dep) di un lavoro precedente
    public bool ExistDEPmodel(ref string file)
    {
      // file is set to the path even when the result is false.
      file = cartella + "dem.dep";
      return File.Exists(file);
    }

    public void ResetModels() { ModelFiles.Clear(); }

    /// <summary>
    /// Elevation is 0; WriteOutlets uses only x and y.
    /// </summary>
    public void AddOutlet(double x, double y) { Outlets.Add(new Point3DMgd(x, y, 0)); }

    public bool HasOutlets() { return Outlets.Count > 0; }

    // la rete del primo passo (direzioni di flusso e reticolo) è stata calcolata
    public bool CheckStreams() { return File.Exists(cartella + "pointer.dep") && File.Exists(cartella + "streams.dep"); }

    // le sezioni di chiusura come shapefile di punti (campo ID = numero della sezione)
    public void WriteOutlets()
    {
      // Creates the folder, so the shapefile can be written before any script was generated.
      Directory.CreateDirectory(cartella);
      GeometryFactory gf = new GeometryFactory();
      // IDs count from 1 in list order: the third outlet gets ID 3.
      Shapefile.WriteAllFeatures(Outlets.Select((p, i) => (IFeature)new Feature(gf.CreatePoint(new Coordinate(p.x, p.y)), new AttributesTable { { "ID", i + 1 } })), cartella + "outlets.shp");
    }

    /// <summary>Script Python di Whitebox GAT (da incollare nella sua finestra degli script).</summary>
    public string GenerateScript(SCRIPT_TYPE tipo)
    {
      Directory.CreateDirectory(cartella);
      StringBuilder sb = new StringBuilder();
      sb.AppendLine("# " + Tr("Script per Whitebox GAT generato da CIVIL Design") + ": " + tipo);
      // Backslashes are doubled so the Python string literal keeps them: a\b becomes a\\b in the
      // script.
      sb.AppendLine("wd = \"" + cartella.Replace("\\", "\\\\") + "\"");
      sb.AppendLine("pluginHost.setWorkingDirectory(wd)");
      // WATERSHED reuses the rasters of an earlier run and returns before any DEM step.
      if (tipo == SCRIPT_TYPE.WATERSHED)
      {
        if (FindSubbasinsFromStreamNet)
          Plugin(sb, "Subbasins", "pointer.dep", "streams.dep", "watershed.dep");
        else
          Plugin(sb, "Watershed", "pointer.dep", "outlets.shp", "watershed.dep");
        Plugin(sb, "RasterToVectorPolygons", "watershed.dep", "watershed.shp");
        return sb.ToString();
      }
      // Without model files the import is skipped, and FillDepressions needs a dem.dep already in
      // the folder, the file ExistDEPmodel looks for.
      if (ModelFiles.Count > 0)
        Plugin(sb, modelType == MODEL_TYPE.ASC ? "ImportArcAscii" : "ImportGeoTiff", string.Join(";", ModelFiles), "dem.dep");
      Plugin(sb, "FillDepressions", "dem.dep", "filled.dep");
      Plugin(sb, "D8FlowPointer", "filled.dep", "pointer.dep");
      Plugin(sb, "D8FlowAccumulation", "pointer.dep", "flowacc.dep");
      // Invariant culture writes 1500.5 with a dot, never with a comma.
      Plugin(sb, "ExtractStreams", "flowacc.dep", "streams.dep", threshold.ToString(CultureInfo.InvariantCulture));
      if (tipo == SCRIPT_TYPE.STREAMS)
        Plugin(sb, "VectorizeStreams", "streams.dep", "pointer.dep", "streams.shp");
      else
      {
        Plugin(sb, "StrahlerStreamOrder", "pointer.dep", "streams.dep", "strahler.dep");
        Plugin(sb, "VectorizeStreams", "strahler.dep", "pointer.dep", "strahler_streams.shp");
        if (tipo == SCRIPT_TYPE.STRAHLER_WITH_BAS)
        {
          Plugin(sb, "StrahlerOrderBasins", "pointer.dep", "strahler.dep", "strahler_basins.dep");
          Plugin(sb, "RasterToVectorPolygons", "strahler_basins.dep", "strahler_basins.shp");
        }
      }
      return sb.ToString();
    }

    /// <summary>
    /// E.g. Plugin(sb, "FillDepressions", "dem.dep", "filled.dep") appends
    /// pluginHost.runPlugin("FillDepressions", ["dem.dep", "filled.dep"], False), with backslashes
    /// in every argument doubled.
    /// </summary>
    private static void Plugin(StringBuilder sb, string nome, params string[] args)
    {
      sb.AppendLine("pluginHost.runPlugin(\"" + nome + "\", [" + string.Join(", ", args.Select(a => "\"" + a.Replace("\\", "\\\\") + "\"")) + "], False)");
    }

    /// <summary>
    /// Disegna i risultati: reti come polilinee, bacini come polilinee chiuse; le entità di
    /// Strahler portano l'xdata CD-C_STRAHLER (ordine, lunghezza [m], area [m²]). Restituisce il
    /// numero di entità disegnate, 0 se il file non c'è o non si legge.
    /// </summary>
    public int ImportResults(SCRIPT_TYPE tipo)
    {
      // Any exception while reading gives 0, even when some entities were already drawn before it.
      int n = 0;
      try
      {
        switch (tipo)
        {
          case SCRIPT_TYPE.STREAMS:
            n = Importa(streamShp, false, f => "CD-WGAT-RETE", null);
            break;
          case SCRIPT_TYPE.WATERSHED:
            n = Importa(watershedShp, true, f => FindSubbasinsFromStreamNet ? "CD-WGAT-SOTTOBACINI" : "CD-WGAT-BACINI", null);
            break;
          default:
            // One layer per stream order, e.g. order 3 goes to CD-STRAHLER-NET-3; the xdata holds
            // the part's length and area 0.
            n = Importa(strahlerStreamsShp, false, f => "CD-STRAHLER-NET-" + Ordine(f, "ORDER"), (f, g) => XData(Ordine(f, "ORDER"), g.Length, 0));
            // Basins are imported only if at least one stream entity was drawn; their xdata holds
            // length 0 and the part's area.
            if (tipo == SCRIPT_TYPE.STRAHLER_WITH_BAS && n > 0)
              n += Importa(strahlerBasinsShp, true, f => "CD-STRAHLER-BAS-" + Ordine(f, "VALUE"), (f, g) => XData(Ordine(f, "VALUE"), 0, g.Area));
            break;
        }
      }
      catch (Exception ex)
      {
        CADFactory.GetGeneralUtils().Prompt("\n" + Tr("Errore nella lettura dei risultati: ") + ex.Message + "\n");
        return 0;
      }
      return n;
    }

    /// <summary>
    /// Convert accepts whichever numeric type the attribute reader returns, e.g. 3.0 gives 3; a
    /// null attribute gives 0.
    /// </summary>
    private static int Ordine(IFeature f, string campo) { return Convert.ToInt32(f.Attributes[campo], CultureInfo.InvariantCulture); }

    private static CADDatoArrayMgd XData(int ordine, double lunghezza, double area)
    {
      // Items in order: application name, order, length, area.
      CADDatoArrayMgd x = new CADDatoArrayMgd();
      x.Add(1001, XDATA_STRAHLER);
      x.Add(1070, ordine);
      x.Add(1040, lunghezza);
      x.Add(1040, area);
      return x;
    }

    // una polilinea per parte (anello esterno per i poligoni)
    private int Importa(string shp, bool poligoni, Func<IFeature, string> layer, Func<IFeature, Geometry, CADDatoArrayMgd> xdata)
    {
      // A missing file counts as 0 entities rather than an error.
      if (!File.Exists(shp))
        return 0;
      IEntityUtilsMgd eu = CADFactory.GetEntityUtils();
      int n = 0;
      foreach (IFeature f in Shapefile.ReadAllFeatures(shp))
      {
        // A multi-part geometry gives one entity per part.
        for (int k = 0; k < f.Geometry.NumGeometries; k++)
        {
          Geometry g = f.Geometry.GetGeometryN(k);
          // Polygons keep only the exterior ring, so holes are not drawn.
          Coordinate[] punti = poligoni ? ((Polygon)g).ExteriorRing.Coordinates : g.Coordinates;
          CADDatoArrayMgd dati = new CADDatoArrayMgd();
          dati.Add(8, layer(f));
          // 1 for closed basin outlines, 0 for open stream lines.
          dati.Add(70, poligoni ? 1 : 0);
          // A ring's last coordinate repeats the first, so it is dropped and the flag closes the
          // shape: a square ring of 5 coordinates gives 4 vertices.
          foreach (Coordinate c in poligoni ? punti.Take(punti.Length - 1) : punti)
            dati.Add(10, new Point3DMgd(c.X, c.Y, 0));
          IEntityIDMgd id;
          // A failed draw skips the part: no xdata and no count.
          if (eu.DrawEntity(out id, 10022, dati, null) != 1)
            continue;
          if (xdata != null)
            id.SetXData(xdata(f, g));
          n++;
        }
      }
      return n;
    }
  }
}
