// Stand-in for the polygon clipping library ClipperLib (Clipper 4/5 API) that 017's
// SerieOperation calls: the polygons are handed on to the Clipper2 package. Only the calls of the
// first commit are here. As in Clipper 4/5, collinear vertices are dropped. The solution's outer
// rings have positive area and start at their vertex of least X (least Y among equals), so a ring
// built on a polyline runs along it from its start.
using System.Collections.Generic;
using System.Linq;
using Clipper2Lib;

namespace ClipperLib
{
  public struct IntPoint
  {
    public long X;
    public long Y;

    public IntPoint(long X, long Y)
    {
      this.X = X;
      this.Y = Y;
    }
  }

  public enum PolyType { ptSubject, ptClip }

  public enum ClipType { ctUnion }

  public enum PolyFillType { pftEvenOdd }

  public class Clipper
  {
    private readonly Paths64 soggetti = new Paths64();
    private readonly Paths64 ritagli = new Paths64();

    public bool AddPolygons(List<List<IntPoint>> polygons, PolyType polyType)
    {
      foreach (List<IntPoint> poligono in polygons)
      {
        Path64 p = new Path64(poligono.Select(v => new Point64(v.X, v.Y)));
        (polyType == PolyType.ptSubject ? soggetti : ritagli).Add(p);
      }
      return polygons.Count > 0;
    }

    public bool Execute(ClipType clipType, List<List<IntPoint>> solution, PolyFillType subjFillType, PolyFillType clipFillType)
    {
      solution.Clear();
      Clipper64 c = new Clipper64 { PreserveCollinear = false };
      c.AddSubject(soggetti);
      c.AddClip(ritagli);
      Paths64 risultato = new Paths64();
      if (!c.Execute(Clipper2Lib.ClipType.Union, FillRule.EvenOdd, risultato))
        return false;
      foreach (Path64 p in risultato)
      {
        List<IntPoint> anello = p.Select(v => new IntPoint(v.X, v.Y)).ToList();
        if (Clipper2Lib.Clipper.Area(p) > 0)
        {
          int inizio = anello.IndexOf(anello.OrderBy(v => v.X).ThenBy(v => v.Y).First());
          anello = anello.Skip(inizio).Concat(anello.Take(inizio)).ToList();
        }
        solution.Add(anello);
      }
      return true;
    }
  }
}
