// Stand-in for the Whitebox GAT program (an outside program that can't be had here): a window
// with the script pasted from the clipboard and an "Esegui" button that runs its
// pluginHost.runPlugin("Tool", [args], ...) lines with the WhiteboxTools stand-in's tools.
// Rasters (.dep) are ESRI ASCII grids; paths without a folder are taken in the working directory.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using NetTopologySuite.Geometries;
using NetTopologySuite.IO.Esri;
using WBTManager;

namespace WGAT
{
  public static class Program
  {
    [STAThread]
    public static void Main()
    {
      Form f = new Form { Text = "Whitebox GAT (stand-in)", Width = 700, Height = 500 };
      TextBox script = new TextBox { Multiline = true, ScrollBars = ScrollBars.Both, Dock = DockStyle.Fill, WordWrap = false, Name = "script" };
      TextBox log = new TextBox { Multiline = true, ReadOnly = true, Dock = DockStyle.Bottom, Height = 120, Name = "log" };
      Button esegui = new Button { Text = "Esegui", Dock = DockStyle.Bottom };
      esegui.Click += (s, e) => log.Text = Esegui(script.Text);
      f.Controls.AddRange(new Control[] { script, esegui, log });
      f.AcceptButton = esegui;
      f.Load += (s, e) => script.Text = Clipboard.GetText();
      Application.Run(f);
    }

    /// <summary>
    /// Only the wd assignment and the runPlugin lines are read, every other statement is skipped,
    /// and the run ends at the first tool that throws, unlike Whitebox GAT, which runs the whole
    /// script in its scripting engine.
    /// </summary>
    public static string Esegui(string testo)
    {
      var log = new List<string>();
      string wd = "";
      foreach (string riga in testo.Split('\n'))
      {
        Match m = Regex.Match(riga, "^\\s*wd\\s*=\\s*\"(.*)\"");
        if (m.Success)
          wd = m.Groups[1].Value.Replace("\\\\", "\\");
        m = Regex.Match(riga, "runPlugin\\(\"(\\w+)\",\\s*\\[(.*)\\]");
        if (!m.Success)
          continue;
        string[] a = Regex.Matches(m.Groups[2].Value, "\"((?:[^\"\\\\]|\\\\.)*)\"").Cast<Match>()
                          .Select(x => x.Groups[1].Value.Replace("\\\\", "\\")).ToArray();
        Func<int, string> file = i => Path.GetFileName(a[i]) == a[i] ? Path.Combine(wd, a[i]) : a[i];
        Func<int, Raster> r = i => Raster.Leggi(file(i));
        try
        {
          switch (m.Groups[1].Value)
          {
            case "ImportArcAscii": Mosaico(a[0].Split(';').Select(Raster.Leggi).ToList()).Scrivi(file(1)); break;
            case "FillDepressions": Strumenti.FillDepressions(r(0)).Scrivi(file(1)); break;
            case "D8FlowPointer": Strumenti.D8Pointer(r(0)).Scrivi(file(1)); break;
            case "D8FlowAccumulation": Strumenti.D8FlowAccumulation(r(0)).Scrivi(file(1)); break;
            case "ExtractStreams": Strumenti.ExtractStreams(r(0), double.Parse(a[2], System.Globalization.CultureInfo.InvariantCulture)).Scrivi(file(1)); break;
            case "StrahlerStreamOrder": Strumenti.StrahlerStreamOrder(r(0), r(1)).Scrivi(file(2)); break;
            case "StrahlerOrderBasins": Strumenti.StrahlerOrderBasins(r(0), r(1)).Scrivi(file(2)); break;
            case "Subbasins": Strumenti.Subbasins(r(0), r(1)).Scrivi(file(2)); break;
            case "Watershed": Strumenti.Watershed(r(0), Shapefile.ReadAllGeometries(file(1)).Select(g => g.Coordinate).ToList()).Scrivi(file(2)); break;
            case "VectorizeStreams": Shapefile.WriteAllFeatures(Strumenti.RasterStreamsToVector(r(0), r(1)), file(2)); break;
            case "RasterToVectorPolygons": Shapefile.WriteAllFeatures(Strumenti.RasterToVectorPolygons(r(0)), file(1)); break;
            default: log.Add(m.Groups[1].Value + ": strumento non disponibile"); continue;
          }
          log.Add(m.Groups[1].Value + ": OK");
        }
        catch (Exception ex)
        {
          log.Add(m.Groups[1].Value + ": " + ex.Message);
          break;
        }
      }
      return string.Join(Environment.NewLine, log);
    }

    // griglie della stessa cella riunite nell'estensione comune
    static Raster Mosaico(List<Raster> g)
    {
      double c = g[0].Cella, x0 = g.Min(r => r.Xll), y0 = g.Min(r => r.Yll);
      var m = new Raster((int)Math.Round((g.Max(r => r.Xll + r.Colonne * c) - x0) / c), (int)Math.Round((g.Max(r => r.Yll + r.Righe * c) - y0) / c), x0, y0, c);
      foreach (var r in g)
        for (int i = 0; i < r.V.Length; i++)
          if (r.Valido(i))
            m.V[m.Indice(r.X(i), r.Y(i))] = r.V[i];
      return m;
    }
  }
}
