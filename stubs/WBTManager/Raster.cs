// Part of the WhiteboxTools stand-in (see WBT.cs): a raster grid, read and written as an ESRI
// ASCII grid (the same text is used for the stand-in's ".dep" rasters). Row 0 is the top row.
using System;
using System.Globalization;
using System.IO;
using System.Linq;

namespace WBTManager
{
  public class Raster
  {
    public int Colonne, Righe;
    public double Xll, Yll, Cella, NoData = -9999;
    public double[] V;

    public Raster(int colonne, int righe, double xll, double yll, double cella)
    {
      Colonne = colonne;
      Righe = righe;
      Xll = xll;
      Yll = yll;
      Cella = cella;
      V = Enumerable.Repeat(NoData, colonne * righe).ToArray();
    }

    public Raster Simile() { return new Raster(Colonne, Righe, Xll, Yll, Cella); }

    public bool Valido(int i) { return V[i] != NoData; }
    public double X(int i) { return Xll + (i % Colonne + 0.5) * Cella; }
    public double Y(int i) { return Yll + (Righe - i / Colonne - 0.5) * Cella; }

    public int Indice(double x, double y)
    {
      int c = (int)Math.Floor((x - Xll) / Cella), r = Righe - 1 - (int)Math.Floor((y - Yll) / Cella);
      return c < 0 || r < 0 || c >= Colonne || r >= Righe ? -1 : r * Colonne + c;
    }

    // vicino in direzione (dc, dr), -1 fuori griglia
    public int Vicino(int i, int dc, int dr)
    {
      int c = i % Colonne + dc, r = i / Colonne + dr;
      return c < 0 || r < 0 || c >= Colonne || r >= Righe ? -1 : r * Colonne + c;
    }

    public static Raster Leggi(string file)
    {
      var righe = File.ReadAllLines(file);
      var h = righe.Take(6).Select(l => l.Split((char[])null, StringSplitOptions.RemoveEmptyEntries))
                   .ToDictionary(p => p[0].ToLowerInvariant(), p => double.Parse(p[1], CultureInfo.InvariantCulture));
      double nodata = h.TryGetValue("nodata_value", out double nd) ? nd : -9999;
      var r = new Raster((int)h["ncols"], (int)h["nrows"], h.ContainsKey("xllcorner") ? h["xllcorner"] : h["xllcenter"] - h["cellsize"] / 2,
                         h.ContainsKey("yllcorner") ? h["yllcorner"] : h["yllcenter"] - h["cellsize"] / 2, h["cellsize"]);
      var valori = righe.Skip(h.Count).SelectMany(l => l.Split((char[])null, StringSplitOptions.RemoveEmptyEntries))
                        .Select(s => double.Parse(s, CultureInfo.InvariantCulture)).ToArray();
      for (int i = 0; i < r.V.Length; i++)
        r.V[i] = valori[i] == nodata ? r.NoData : valori[i];
      return r;
    }

    public void Scrivi(string file)
    {
      var ci = CultureInfo.InvariantCulture;
      using (var w = new StreamWriter(file))
      {
        w.WriteLine("ncols " + Colonne);
        w.WriteLine("nrows " + Righe);
        w.WriteLine("xllcorner " + Xll.ToString("R", ci));
        w.WriteLine("yllcorner " + Yll.ToString("R", ci));
        w.WriteLine("cellsize " + Cella.ToString("R", ci));
        w.WriteLine("NODATA_value " + NoData.ToString(ci));
        for (int r = 0; r < Righe; r++)
          w.WriteLine(string.Join(" ", Enumerable.Range(r * Colonne, Colonne).Select(i => V[i].ToString("R", ci))));
      }
    }
  }
}
