/*
 * Wraps one drawing polyline, by its entity id, for the alignment code: getDato gives its layer or
 * length, XYdaProgsuPoli finds a point and heading at a distance along it, InterSegPolilinea
 * intersects it with a segment, and Disegna draws it again. The layer and the vertex group are
 * captured once in the constructor, while every measure reads the vertices from the drawing again.
 * An edit made after construction therefore shows up in the measures but not in what Disegna
 * draws.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Quatania.CADFactoryMgd;
using Quatania.CADInterfaceMgd;
using Quatania.CDEngineeringMix;
using Quatania.CDFoundationMix;
using Quatania.CDFoundationMix.Group;
using Quatania.GenericDatoMgd;

namespace Quatania.CDGeometryMix
{
  /// <summary>
  /// A polyline of the drawing as a CD object: its layer and a copy of its vertices (members
  /// holding a Point3DMgd), which Disegna draws as a new 3D polyline. Length, points along it and
  /// intersections are measured in 3D on the vertices read from the drawing at each call.
  /// </summary>
  public class CDPolilinea : CDObject, IPolilinea
  {
    private readonly IEntityIDMgd id;
    private readonly string layer;
    /// <summary>
    /// Filled once in the constructor, handed out by getVertexGroup and drawn by Disegna.
    /// </summary>
    private readonly CDGroup vertici = new CDGroup();

    public CDPolilinea(IEntityIDMgd _id)
    {
      classe = (int)ICDObjectMgd.CdInterfaceTypes.POLILINEA;
      id = _id;
      layer = CDDatiCad.Layer(id);
      foreach (Point3DMgd p in CDDatiCad.Vertici(id))
        vertici.Aggiungi(p);
    }

    private List<Point3DMgd> Vertici()
    {
      return CDDatiCad.Vertici(id);
    }

    private static double Dist(Point3DMgd a, Point3DMgd b)
    {
      return Math.Sqrt((b.x - a.x) * (b.x - a.x) + (b.y - a.y) * (b.y - a.y) + (b.z - a.z) * (b.z - a.z));
    }

    public override bool isValido() { return id.IsValid(); }

    // LeftHandRef: il layer; POLY_LENGTH: la lunghezza
    public int getDato(int membro, DatoMgd dato)
    {
      if (membro == (int)ITracciati2DMember.LeftHandRef)
      {
        dato.stringa = layer;
        return 1;
      }
      if (membro != (int)ICDObjectMgd.CdMemberIds.POLY_LENGTH)
        return 0;
      // The length is the sum of 3D segment lengths; with fewer than two vertices it is 0.
      List<Point3DMgd> v = Vertici();
      dato.reale = 0;
      for (int i = 1; i < v.Count; i++)
        dato.reale += Dist(v[i - 1], v[i]);
      return 1;
    }

    public int GetEntityId(ref IEntityIDMgd _id)
    {
      _id = id;
      return 1;
    }

    public IEnumerable getVertexGroup()
    {
      return vertici;
    }

    // parametri: 8 layer (altrimenti quello della polilinea); chiusa (70) come l'originale
    public int Disegna(out IPolylineIDMgd pl, CADDatoArrayMgd parametri)
    {
      pl = null;
      CADDatoArrayMgd dati = new CADDatoArrayMgd();
      string lay = layer;
      // The last code 8 entry in parametri wins; any other entry is ignored.
      foreach (var d in parametri)
        if (d.Tipo == 8)
          lay = d.GetStringa();
      dati.Add(8, lay);
      CADDatoArrayMgd chiusa = new CADDatoArrayMgd(70);
      // The closed flag is copied only when the original entity returns it.
      if (id.GetDato(chiusa) == 1)
        dati.Add(70, chiusa[0].GetIntero());
      foreach (IGroupMember m in vertici)
      {
        Point3DMgd p = (Point3DMgd)m.getContenuto();
        dati.Add(10, new Point3DMgd(p.x, p.y, p.z));
      }
      // On failure pl stays null and the result is 0.
      if (CADFactory.GetEntityUtils().DrawEntity(out IEntityIDMgd e, 10023, dati, null) != 1)
        return 0;
      // If the drawn entity is not an IPolylineIDMgd, pl is null even though 1 is returned.
      pl = e as IPolylineIDMgd;
      return 1;
    }

    public int XYdaProgsuPoli(double progressiva, Point3DMgd punto, ref ValueType alfa)
    {
      List<Point3DMgd> v = Vertici();
      double fatta = 0;
      for (int i = 1; i < v.Count; i++)
      {
        double l = Dist(v[i - 1], v[i]);
        // Zero-length segments are skipped so the division below never has l equal to 0.
        if (l == 0)
          continue;
        // The last segment is always taken. With segments of 10 and 5, progressiva 12 gives t =
        // 2/5 = 0.4 on the second segment and returns 1. Progressiva 20 gives t = min(1, 10/5) =
        // 1, which is the end point, and returns 0.
        if (fatta + l >= progressiva || i == v.Count - 1)
        {
          double t = Math.Min(1, (progressiva - fatta) / l);
          punto.x = v[i - 1].x + t * (v[i].x - v[i - 1].x);
          punto.y = v[i - 1].y + t * (v[i].y - v[i - 1].y);
          punto.z = v[i - 1].z + t * (v[i].z - v[i - 1].z);
          // The heading of the segment in the XY plane, in radians from the x axis.
          alfa = Math.Atan2(v[i].y - v[i - 1].y, v[i].x - v[i - 1].x);
          return progressiva <= fatta + l ? 1 : 0;
        }
        fatta += l;
      }
      // Reached when no segment was taken: fewer than two vertices, or a progressiva past the end
      // with a zero-length last segment; punto is left unchanged.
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
        // Parallel or degenerate sides are skipped.
        if (Math.Abs(den) < 1e-12)
          continue;
        // t is the position along p1-p2 (0 at p1, 1 at p2) and u the position along the polyline
        // side; both must fall within 0 to 1, with a small tolerance.
        double t = ((v[i - 1].x - p1.x) * ey - (v[i - 1].y - p1.y) * ex) / den;
        double u = ((v[i - 1].x - p1.x) * dy - (v[i - 1].y - p1.y) * dx) / den;
        if (t < -1e-12 || t > 1 + 1e-12 || u < -1e-12 || u > 1 + 1e-12)
          continue;
        // un vertice comune a due lati dà un punto solo
        if (trovati.Any(k => Math.Abs(k.Key - t) < 1e-9))
          continue;
        // x and y come from the segment, while z is interpolated along the polyline side.
        trovati.Add(new KeyValuePair<double, Point3DMgd>(t, new Point3DMgd(p1.x + t * dx, p1.y + t * dy, v[i - 1].z + u * (v[i].z - v[i - 1].z))));
      }
      // The results are sorted by t, so the one nearest p1 comes first.
      foreach (var k in trovati.OrderBy(k => k.Key))
        intersezioni.Add(10, k.Value);
      return trovati.Count;
    }
  }
}
