/*
 * Drapes a polyline over a ground model built from the 3DFACE entities of one layer. Drappeggia
 * takes the group-10 points of the fence, or the vertices of the route when the fence has none. It
 * splits each segment wherever it crosses a triangle edge in plan, then gives every point the
 * elevation of the triangle under it and appends it to outPts. Triangoli builds the triangles,
 * Incrocio finds the edge crossings, and Quota interpolates the heights.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quatania.CADFactoryMgd;
using Quatania.CADInterfaceMgd;
using Quatania.GenericDatoMgd;

namespace Quatania.CDEngineeringMix
{
  /// <summary>
  /// A ground model made of the 3DFACE entities (10 11 12 13 corners) of a layer: points of a
  /// polyline carried onto it (PolyOnModel).
  /// </summary>
  internal static class ModelloDtm
  {
    public static int Drappeggia(IPolylineIDMgd route, CADDatoArrayMgd fence, string dtmlayer, CADDatoArrayMgd outPts)
    {
      CADDatoArrayMgd vertici = fence?.GetArray(10);
      if ((vertici == null || vertici.GetCount() == 0) && route != null)
      {
        CADDatoArrayMgd dati = new CADDatoArrayMgd(10);
        route.GetVertexes(dati);
        vertici = dati.GetArray(10);
      }
      List<Point3DMgd[]> triangoli = Triangoli(dtmlayer);
      if (vertici == null || vertici.GetCount() == 0 || triangoli.Count == 0)
        return 0;

      // Every vertex starts its own list at parameter 0, and only the segment to the next vertex
      // adds crossings, so the last vertex contributes just itself.
      List<Point3DMgd> punti = vertici.Select(d => d.GetPunto()).ToList();
      for (int i = 0; i < punti.Count; i++)
      {
        Point3DMgd a = punti[i];
        var lungo = new List<KeyValuePair<double, Point3DMgd>> { new KeyValuePair<double, Point3DMgd>(0, a) };
        if (i + 1 < punti.Count)
        {
          Point3DMgd b = punti[i + 1];
          foreach (Point3DMgd[] t in triangoli)
            for (int k = 0; k < 3; k++)
            {
              double s = Incrocio(a, b, t[k], t[(k + 1) % 3]);
              // Crossings at the segment ends are dropped because the neighbouring vertices
              // already supply those points.
              if (s > 1e-9 && s < 1 - 1e-9)
                lungo.Add(new KeyValuePair<double, Point3DMgd>(s, new Point3DMgd(a.x + s * (b.x - a.x), a.y + s * (b.y - a.y), 0)));
            }
        }
        double ultimo = -1;
        foreach (var p in lungo.OrderBy(p => p.Key))
        {
          // Several triangles share each edge, so the same crossing turns up more than once; after
          // sorting, a parameter within 1e-9 of the previous one is skipped.
          if (p.Key - ultimo < 1e-9)
            continue;
          ultimo = p.Key;
          double? z = Quota(triangoli, p.Value.x, p.Value.y);
          // Points outside every triangle in plan are left out, not given a zero elevation.
          if (z != null)
            outPts.Add(10, new Point3DMgd(p.Value.x, p.Value.y, z.Value));
        }
      }
      // outPts is appended to, not cleared, so this returns 1 whenever it holds any point,
      // including points it held before the call.
      return outPts.GetCount() > 0 ? 1 : 0;
    }

    private static List<Point3DMgd[]> Triangoli(string layer)
    {
      var ris = new List<Point3DMgd[]>();
      CADDatoArrayMgd filtro = new CADDatoArrayMgd();
      filtro.Add(0, "3DFACE");
      filtro.Add(8, layer);
      CADDatoArrayMgd facce = new CADDatoArrayMgd();
      CADFactory.GetEntityUtils().SSGetEntity(facce, "X", null, null, filtro);
      foreach (CADDatoArrayMgd.CADDato f in facce)
      {
        CADDatoArrayMgd v = new CADDatoArrayMgd();
        v.Add(10); v.Add(11); v.Add(12); v.Add(13);
        f.GetEntityID().GetDato(v);
        Point3DMgd[] p = v.Select(d => d.GetPunto()).ToArray();
        if (p.Take(3).Any(x => x == null))
          continue;
        ris.Add(new[] { p[0], p[1], p[2] });
        // A three-sided face repeats its third corner as the fourth, so a second triangle (0, 2,
        // 3) is made only when the fourth corner differs in plan.
        if (p[3] != null && (p[3].x != p[2].x || p[3].y != p[2].y))
          ris.Add(new[] { p[0], p[2], p[3] });
      }
      return ris;
    }

    // parametro su a-b dell'incrocio con il lato c-d (in pianta), -1 se non si incrociano
    private static double Incrocio(Point3DMgd a, Point3DMgd b, Point3DMgd c, Point3DMgd d)
    {
      double dx = b.x - a.x, dy = b.y - a.y, ex = d.x - c.x, ey = d.y - c.y;
      double den = dx * ey - dy * ex;
      if (Math.Abs(den) < 1e-12)
        return -1;
      // s is the parameter on a-b and u the parameter on c-d. Only u is range-checked here; the
      // caller filters s. Example: a (0,0), b (10,0), c (4,-1), d (4,1) gives den 20, s 0.4 and u
      // 0.5, so the crossing is at (4,0).
      double s = ((c.x - a.x) * ey - (c.y - a.y) * ex) / den;
      double u = ((c.x - a.x) * dy - (c.y - a.y) * dx) / den;
      return u >= 0 && u <= 1 ? s : -1;
    }

    // quota del piano del triangolo che contiene (x, y)
    private static double? Quota(List<Point3DMgd[]> triangoli, double x, double y)
    {
      foreach (Point3DMgd[] t in triangoli)
      {
        double det = (t[1].y - t[2].y) * (t[0].x - t[2].x) + (t[2].x - t[1].x) * (t[0].y - t[2].y);
        if (Math.Abs(det) < 1e-12)
          continue;
        // These are barycentric weights. Example: for triangle (0,0,0), (10,0,10), (0,10,20) and
        // point (2,3), det is 100, l1 0.5, l2 0.2 and l3 0.3, so the elevation is 0.2*10 + 0.3*20
        // = 8. The first triangle that contains the point wins, including points on a shared edge.
        double l1 = ((t[1].y - t[2].y) * (x - t[2].x) + (t[2].x - t[1].x) * (y - t[2].y)) / det;
        double l2 = ((t[2].y - t[0].y) * (x - t[2].x) + (t[0].x - t[2].x) * (y - t[2].y)) / det;
        double l3 = 1 - l1 - l2;
        if (l1 >= -1e-9 && l2 >= -1e-9 && l3 >= -1e-9)
          return l1 * t[0].z + l2 * t[1].z + l3 * t[2].z;
      }
      return null;
    }
  }
}
