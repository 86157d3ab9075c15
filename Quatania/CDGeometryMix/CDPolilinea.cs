using System;
using System.Collections.Generic;
using System.Linq;
using Quatania.CADInterfaceMgd;
using Quatania.CDFoundationMix;
using Quatania.GenericDatoMgd;

namespace Quatania.CDGeometryMix
{
  /// <summary>
  /// The polyline of an entity id: its vertices are read from the drawing at each call. Lengths and
  /// progressives are measured in 3D along the vertices.
  /// </summary>
  public class CDPolilinea : CDObject, IPolilinea
  {
    private readonly IPolylineIDMgd id;

    public CDPolilinea(IPolylineIDMgd polilinea)
    {
      id = polilinea;
    }

    private List<Point3DMgd> Vertici()
    {
      CADDatoArrayMgd dati = new CADDatoArrayMgd(10);
      id.GetVertexes(dati);
      return dati.GetArray(10)?.Select(d => d.GetPunto()).ToList() ?? new List<Point3DMgd>();
    }

    private static double Dist(Point3DMgd a, Point3DMgd b)
    {
      return Math.Sqrt((b.x - a.x) * (b.x - a.x) + (b.y - a.y) * (b.y - a.y) + (b.z - a.z) * (b.z - a.z));
    }

    public int getDato(int membro, DatoMgd dato)
    {
      if (membro != (int)ICDObjectMgd.CdMemberIds.POLY_LENGTH)
        return 0;
      List<Point3DMgd> v = Vertici();
      dato.reale = 0;
      for (int i = 1; i < v.Count; i++)
        dato.reale += Dist(v[i - 1], v[i]);
      return 1;
    }

    public int XYdaProgsuPoli(double progressiva, Point3DMgd punto, ref ValueType alfa)
    {
      List<Point3DMgd> v = Vertici();
      double fatta = 0;
      for (int i = 1; i < v.Count; i++)
      {
        double l = Dist(v[i - 1], v[i]);
        if (l == 0)
          continue;
        if (fatta + l >= progressiva || i == v.Count - 1)
        {
          double t = Math.Min(1, (progressiva - fatta) / l);
          punto.x = v[i - 1].x + t * (v[i].x - v[i - 1].x);
          punto.y = v[i - 1].y + t * (v[i].y - v[i - 1].y);
          punto.z = v[i - 1].z + t * (v[i].z - v[i - 1].z);
          alfa = Math.Atan2(v[i].y - v[i - 1].y, v[i].x - v[i - 1].x);
          return progressiva <= fatta + l ? 1 : 0;
        }
        fatta += l;
      }
      alfa = 0.0;
      return 0;
    }

    public int InterSegPolilinea(CADDatoArrayMgd intersezioni, Point3DMgd p1, Point3DMgd p2)
    {
      List<Point3DMgd> v = Vertici();
      var trovati = new List<KeyValuePair<double, Point3DMgd>>();
      double dx = p2.x - p1.x, dy = p2.y - p1.y;
      for (int i = 1; i < v.Count; i++)
      {
        double ex = v[i].x - v[i - 1].x, ey = v[i].y - v[i - 1].y;
        double den = dx * ey - dy * ex;
        if (Math.Abs(den) < 1e-12)
          continue;
        double t = ((v[i - 1].x - p1.x) * ey - (v[i - 1].y - p1.y) * ex) / den;
        double u = ((v[i - 1].x - p1.x) * dy - (v[i - 1].y - p1.y) * dx) / den;
        if (t < -1e-12 || t > 1 + 1e-12 || u < -1e-12 || u > 1 + 1e-12)
          continue;
        // un vertice comune a due lati dà un punto solo
        if (trovati.Any(k => Math.Abs(k.Key - t) < 1e-9))
          continue;
        trovati.Add(new KeyValuePair<double, Point3DMgd>(t, new Point3DMgd(p1.x + t * dx, p1.y + t * dy, v[i - 1].z + u * (v[i].z - v[i - 1].z))));
      }
      foreach (var k in trovati.OrderBy(k => k.Key))
        intersezioni.Add(10, k.Value);
      return trovati.Count;
    }
  }
}
