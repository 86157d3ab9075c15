// Part of the WhiteboxTools stand-in (see WBT.cs): the plainest working form of the tools the
// runs use, on rasters (D8 pointer codes 1 NE, 2 E, 4 SE, 8 S, 16 SW, 32 W, 64 NW, 128 N, 0 none).
using System;
using System.Collections.Generic;
using System.Linq;
using NetTopologySuite.Features;
using NetTopologySuite.Geometries;
using NetTopologySuite.Operation.Union;
using NetTopologySuite.Triangulate;

namespace WBTManager
{
  public static class Strumenti
  {
    static readonly int[] Codici = { 1, 2, 4, 8, 16, 32, 64, 128 };
    static readonly int[] Dc = { 1, 1, 1, 0, -1, -1, -1, 0 };
    static readonly int[] Dr = { -1, 0, 1, 1, 1, 0, -1, -1 };
    static readonly GeometryFactory Gf = new GeometryFactory();

    // interpolazione lineare sui triangoli di Delaunay dei punti; fuori dall'inviluppo NoData
    public static Raster TinGridding(IList<CoordinateZ> punti, double cella)
    {
      // No maximum triangle edge length is taken, so every Delaunay triangle of the points is
      // filled, unlike the WhiteboxTools tool, which can leave cells under long-edged triangles as
      // NoData.
      double xmin = punti.Min(p => p.X), ymin = punti.Min(p => p.Y);
      int colonne = (int)Math.Ceiling((punti.Max(p => p.X) - xmin) / cella) + 1, righe = (int)Math.Ceiling((punti.Max(p => p.Y) - ymin) / cella) + 1;
      var dem = new Raster(colonne, righe, xmin - cella / 2, ymin - cella / 2, cella);
      var quote = new Dictionary<(double, double), double>();
      foreach (var p in punti)
        quote[(p.X, p.Y)] = p.Z;
      var dtb = new DelaunayTriangulationBuilder();
      dtb.SetSites(punti.Select(p => new Coordinate(p.X, p.Y)).ToList());
      var triangoli = dtb.GetTriangles(Gf);
      for (int t = 0; t < triangoli.NumGeometries; t++)
      {
        var c = triangoli.GetGeometryN(t).Coordinates;
        double z0 = quote[(c[0].X, c[0].Y)], z1 = quote[(c[1].X, c[1].Y)], z2 = quote[(c[2].X, c[2].Y)];
        double det = (c[1].Y - c[2].Y) * (c[0].X - c[2].X) + (c[2].X - c[1].X) * (c[0].Y - c[2].Y);
        if (det == 0)
          continue;
        var env = triangoli.GetGeometryN(t).EnvelopeInternal;
        for (int i = 0; i < dem.V.Length; i++)
        {
          double x = dem.X(i), y = dem.Y(i);
          if (x < env.MinX || x > env.MaxX || y < env.MinY || y > env.MaxY)
            continue;
          double a = ((c[1].Y - c[2].Y) * (x - c[2].X) + (c[2].X - c[1].X) * (y - c[2].Y)) / det;
          double b = ((c[2].Y - c[0].Y) * (x - c[2].X) + (c[0].X - c[2].X) * (y - c[2].Y)) / det;
          if (a >= -1e-9 && b >= -1e-9 && a + b <= 1 + 1e-9)
            dem.V[i] = a * z0 + b * z1 + (1 - a - b) * z2;
        }
      }
      return dem;
    }

    // riempimento delle depressioni (priority flood dai bordi, con un piccolo incremento)
    public static Raster FillDepressions(Raster dem)
    {
      var f = dem.Simile();
      var coda = new SortedSet<(double, int)>();
      for (int i = 0; i < dem.V.Length; i++)
        if (dem.Valido(i) && Enumerable.Range(0, 8).Any(k => { int n = dem.Vicino(i, Dc[k], Dr[k]); return n < 0 || !dem.Valido(n); }))
        {
          f.V[i] = dem.V[i];
          coda.Add((dem.V[i], i));
        }
      while (coda.Count > 0)
      {
        var (z, i) = coda.Min;
        coda.Remove(coda.Min);
        for (int k = 0; k < 8; k++)
        {
          int n = dem.Vicino(i, Dc[k], Dr[k]);
          if (n < 0 || !dem.Valido(n) || f.Valido(n))
            continue;
          // The increment is fixed at 1e-4 and flats are always raised, unlike the WhiteboxTools
          // tool, which takes the flat increment and whether to fix flats as options.
          f.V[n] = Math.Max(dem.V[n], z + 1e-4);
          coda.Add((f.V[n], n));
        }
      }
      return f;
    }

    // direzione di massima pendenza verso uno degli 8 vicini; 0 se nessun vicino è più basso
    public static Raster D8Pointer(Raster dem)
    {
      var p = dem.Simile();
      for (int i = 0; i < dem.V.Length; i++)
      {
        if (!dem.Valido(i))
          continue;
        double max = 0;
        p.V[i] = 0;
        for (int k = 0; k < 8; k++)
        {
          int n = dem.Vicino(i, Dc[k], Dr[k]);
          if (n < 0 || !dem.Valido(n))
          {
            // cella di bordo senza vicini più bassi: scarica fuori dalla griglia
            if (p.V[i] == 0 && max == 0)
              p.V[i] = -Codici[k];
            continue;
          }
          double s = (dem.V[i] - dem.V[n]) / (Dc[k] != 0 && Dr[k] != 0 ? Math.Sqrt(2) : 1);
          if (s > max)
          {
            max = s;
            p.V[i] = Codici[k];
          }
        }
        p.V[i] = Math.Abs(p.V[i]);
      }
      return p;
    }

    public static int Valle(Raster p, int i)
    {
      int k = Array.IndexOf(Codici, (int)p.V[i]);
      if (k < 0)
        return -1;
      int n = p.Vicino(i, Dc[k], Dr[k]);
      return n >= 0 && p.Valido(n) ? n : -1;
    }

    // celle valide da monte verso valle
    public static List<int> OrdineTopologico(Raster p)
    {
      var entrate = new int[p.V.Length];
      for (int i = 0; i < p.V.Length; i++)
        if (p.Valido(i) && Valle(p, i) >= 0)
          entrate[Valle(p, i)]++;
      var ordine = Enumerable.Range(0, p.V.Length).Where(i => p.Valido(i) && entrate[i] == 0).ToList();
      for (int k = 0; k < ordine.Count; k++)
      {
        int v = Valle(p, ordine[k]);
        if (v >= 0 && --entrate[v] == 0)
          ordine.Add(v);
      }
      return ordine;
    }

    // numero di celle drenate (compresa la cella)
    public static Raster D8FlowAccumulation(Raster p)
    {
      // Only a D8 pointer is taken and only cell counts are given, unlike the WhiteboxTools tool,
      // which can also take a DEM and give contributing area.
      var a = p.Simile();
      var ordine = OrdineTopologico(p);
      foreach (int i in ordine)
        a.V[i] = 1;
      foreach (int i in ordine)
        if (Valle(p, i) >= 0)
          a.V[Valle(p, i)] += a.V[i];
      return a;
    }

    public static Raster ExtractStreams(Raster acc, double soglia)
    {
      var s = acc.Simile();
      for (int i = 0; i < acc.V.Length; i++)
        if (acc.Valido(i))
          s.V[i] = acc.V[i] >= soglia ? 1 : 0;
      return s;
    }

    static IEnumerable<int> Affluenti(Raster p, Raster s, int i)
    {
      for (int k = 0; k < 8; k++)
      {
        int n = p.Vicino(i, Dc[k], Dr[k]);
        if (n >= 0 && s.Valido(n) && s.V[n] > 0 && Valle(p, n) == i)
          yield return n;
      }
    }

    public static Raster StrahlerStreamOrder(Raster p, Raster s)
    {
      var o = s.Simile();
      foreach (int i in OrdineTopologico(p))
      {
        if (!s.Valido(i))
          continue;
        if (s.V[i] <= 0)
        {
          o.V[i] = 0;
          continue;
        }
        var aff = Affluenti(p, s, i).Select(n => o.V[n]).ToList();
        double max = aff.Count == 0 ? 1 : aff.Max();
        o.V[i] = aff.Count(v => v == max) >= 2 ? max + 1 : max;
      }
      return o;
    }

    // tratti: una cella continua il tratto del suo unico affluente con lo stesso valore,
    // altrimenti ne comincia uno nuovo (sorgente, confluenza, cambio d'ordine)
    public static Dictionary<int, List<int>> Tratti(Raster p, Raster s, out int[] tratto)
    {
      var tratti = new Dictionary<int, List<int>>();
      tratto = Enumerable.Repeat(0, p.V.Length).ToArray();
      foreach (int i in OrdineTopologico(p))
      {
        if (!s.Valido(i) || s.V[i] <= 0)
          continue;
        var stessi = Affluenti(p, s, i).Where(n => s.V[n] == s.V[i]).ToList();
        tratto[i] = stessi.Count == 1 ? tratto[stessi[0]] : tratti.Count + 1;
        if (!tratti.ContainsKey(tratto[i]))
          tratti[tratto[i]] = new List<int>();
        tratti[tratto[i]].Add(i);
      }
      return tratti;
    }

    // una polilinea per tratto, fino alla cella di valle; campi ORDER (valore) e LENGTH
    public static List<IFeature> RasterStreamsToVector(Raster s, Raster p)
    {
      var elementi = new List<IFeature>();
      foreach (var t in Tratti(p, s, out _).Values)
      {
        var celle = new List<int>(t);
        var punti = celle.Select(i => new Coordinate(s.X(i), s.Y(i))).ToList();
        int k = Array.IndexOf(Codici, (int)p.V[t.Last()]);
        if (Valle(p, t.Last()) >= 0)
          punti.Add(new Coordinate(s.X(Valle(p, t.Last())), s.Y(Valle(p, t.Last()))));
        else if (k >= 0)
          punti.Add(new Coordinate(s.X(t.Last()) + Dc[k] * s.Cella / 2, s.Y(t.Last()) - Dr[k] * s.Cella / 2));
        if (punti.Count < 2)
          continue;
        var linea = Gf.CreateLineString(punti.ToArray());
        elementi.Add(new Feature(linea, new AttributesTable { { "ORDER", (int)s.V[t[0]] }, { "LENGTH", linea.Length } }));
      }
      return elementi;
    }

    // etichetta di ogni cella: quella della prima cella etichettata che incontra andando a valle
    static Raster Etichetta(Raster p, Func<int, double> etichetta)
    {
      var e = p.Simile();
      var ordine = OrdineTopologico(p);
      for (int k = ordine.Count - 1; k >= 0; k--)
      {
        int i = ordine[k], v = Valle(p, i);
        double et = etichetta(i);
        e.V[i] = et > 0 ? et : v >= 0 ? e.V[v] : 0;
      }
      return e;
    }

    public static Raster Watershed(Raster p, IList<Coordinate> sezioni)
    {
      var celle = sezioni.Select(c => p.Indice(c.X, c.Y)).ToList();
      return Etichetta(p, i => celle.IndexOf(i) + 1);
    }

    public static Raster Subbasins(Raster p, Raster s)
    {
      var uno = s.Simile();
      for (int i = 0; i < s.V.Length; i++)
        if (s.Valido(i))
          uno.V[i] = s.V[i] > 0 ? 1 : 0;
      Tratti(p, uno, out int[] tratto);
      return Etichetta(p, i => tratto[i]);
    }

    public static Raster StrahlerOrderBasins(Raster p, Raster ordine)
    {
      return Etichetta(p, i => ordine.Valido(i) ? ordine.V[i] : 0);
    }

    // un poligono per zona contigua di uguale valore; campi VALUE e AREA
    public static List<IFeature> RasterToVectorPolygons(Raster e)
    {
      var elementi = new List<IFeature>();
      foreach (var g in Enumerable.Range(0, e.V.Length).Where(i => e.Valido(i) && e.V[i] > 0).GroupBy(i => e.V[i]).OrderBy(g => g.Key))
      {
        // spigoli dagli indici interi, così celle vicine hanno lati identici
        var celle = g.Select(i => (Geometry)Gf.ToGeometry(new Envelope(e.Xll + i % e.Colonne * e.Cella, e.Xll + (i % e.Colonne + 1) * e.Cella,
                                                                        e.Yll + (e.Righe - i / e.Colonne - 1) * e.Cella, e.Yll + (e.Righe - i / e.Colonne) * e.Cella))).ToList();
        var unione = CascadedPolygonUnion.Union(celle);
        for (int k = 0; k < unione.NumGeometries; k++)
        {
          var pol = unione.GetGeometryN(k);
          elementi.Add(new Feature(pol, new AttributesTable { { "VALUE", (int)g.Key }, { "AREA", pol.Area } }));
        }
      }
      return elementi;
    }
  }
}
