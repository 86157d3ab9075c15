// Stand-in for the CAD program's 3D modeling over the in-memory drawing. A MESH (10044) or 3DSOLID
// (10042) holds its boundary faces, each a group 94 with the list of its corner points (group 10);
// its CAD material is the material name in group 347. Meshes, solids, thickened surfaces and lofts
// are built as such entities from the faces of the given 3DFACEs or the vertices of the sections.
using System;
using System.Collections.Generic;
using System.Linq;
using Quatania.CADInterfaceMgd;
using Quatania.GenericDatoMgd;

namespace Quatania.CADFactoryMgd
{
  public class ModelingUtils : IModelingUtilsMgd
  {
    // area of the faces and volume they enclose (divergence theorem over a fan of triangles); an
    // open mesh encloses none
    public int GetQuantities(IEntityIDMgd id, ref double area, ref double volume)
    {
      CadEntity e = (id as CadEntityID)?.Entita;
      if (e == null)
        return 0;
      double a = 0, v = 0;
      var facce = new List<List<Point3DMgd>>();
      foreach (var f in e.Dati.Where(d => d.Tipo == 94 && d.TipoFisico == 6))
      {
        List<Point3DMgd> p = f.GetArray().Where(d => d.Tipo == 10).Select(d => d.GetPunto()).ToList();
        facce.Add(p);
        for (int i = 1; i + 1 < p.Count; i++)
        {
          double[] u = { p[i].x - p[0].x, p[i].y - p[0].y, p[i].z - p[0].z };
          double[] w = { p[i + 1].x - p[0].x, p[i + 1].y - p[0].y, p[i + 1].z - p[0].z };
          double cx = u[1] * w[2] - u[2] * w[1], cy = u[2] * w[0] - u[0] * w[2], cz = u[0] * w[1] - u[1] * w[0];
          a += Math.Sqrt(cx * cx + cy * cy + cz * cz) / 2;
          v += (p[0].x * (p[i].y * p[i + 1].z - p[i].z * p[i + 1].y)
              - p[0].y * (p[i].x * p[i + 1].z - p[i].z * p[i + 1].x)
              + p[0].z * (p[i].x * p[i + 1].y - p[i].y * p[i + 1].x)) / 6;
        }
      }
      area = a;
      volume = Chiuso(facce) ? Math.Abs(v) : 0;
      return 1;
    }

    // 1 and the material name (347) when the entity has a CAD material
    public int GetMaterialData(IEntityIDMgd id, CADDatoArrayMgd dati)
    {
      var m = (id as CadEntityID)?.Entita?.Trova(347);
      if (m == null || string.IsNullOrEmpty(m.GetStringa()))
        return 0;
      dati.Add(347, m.GetStringa());
      return 1;
    }

    // la mesh (10044) delle facce date; unisci (fondere le facce complanari) qui non cambia nulla
    public int CreateMeshFromFaces(out IEntityIDMgd id, CADDatoArrayMgd facce, string layer, bool unisci = false)
    {
      List<List<Point3DMgd>> f = Facce(facce);
      id = f.Count == 0 ? null : Crea(10044, layer, f);
      return id == null ? 0 : 1;
    }

    // 1: un solido (10042) se le facce chiudono un volume; 2: altrimenti una mesh; 0: nessuna faccia
    public int CreateSolid3dFromFaces(out IEntityIDMgd id, CADDatoArrayMgd facce, string layer, bool unisci)
    {
      List<List<Point3DMgd>> f = Facce(facce);
      id = null;
      if (f.Count == 0)
        return 0;
      bool chiuso = Chiuso(f);
      id = Crea(chiuso ? 10042 : 10044, layer, f);
      return chiuso ? 1 : 2;
    }

    // la superficie delle facce ispessita lungo la normale: facce spostate, facce originali
    // rovesciate e i lati sui bordi formano un solido (10042)
    public int CreateSurfaceFromFaces(out IEntityIDMgd id, CADDatoArrayMgd facce, string layer, double spessore)
    {
      List<List<Point3DMgd>> f = Facce(facce);
      id = null;
      if (f.Count == 0 || spessore == 0)
        return 0;
      var normali = new Dictionary<string, double[]>();
      foreach (var faccia in f)
      {
        double[] n = Normale(faccia);
        foreach (var p in faccia)
        {
          if (!normali.TryGetValue(Chiave(p), out double[] s))
            normali[Chiave(p)] = s = new double[3];
          for (int k = 0; k < 3; k++)
            s[k] += n[k];
        }
      }
      Func<Point3DMgd, Point3DMgd> sposta = p =>
      {
        double[] n = normali[Chiave(p)];
        double l = Math.Sqrt(n[0] * n[0] + n[1] * n[1] + n[2] * n[2]);
        return l == 0 ? new Point3DMgd(p.x, p.y, p.z + spessore) : new Point3DMgd(p.x + n[0] / l * spessore, p.y + n[1] / l * spessore, p.z + n[2] / l * spessore);
      };
      var solido = new List<List<Point3DMgd>>();
      foreach (var faccia in f)
      {
        solido.Add(faccia.Select(sposta).ToList());
        solido.Add(Enumerable.Reverse(faccia).ToList());
      }
      foreach (var l in Lati(f).Where(x => x.Value.Count == 1).Select(x => x.Value[0]))
        solido.Add(new List<Point3DMgd> { l.Item1, l.Item2, sposta(l.Item2), sposta(l.Item1) });
      id = Crea(10042, layer, solido);
      return 1;
    }

    // loft delle sezioni (polilinee) nell'ordine dato: opzione 0 = 1 rigato, altrimenti raccordato
    // tra più di due sezioni; l'opzione 1 (normali) e le guide qui non cambiano la forma. Sezioni
    // chiuse: un solido chiuso dalle due sezioni estreme (1); aperte: una superficie come mesh (2)
    public int CreateLoftedSolid3d(out IEntityIDMgd id, CADDatoArrayMgd sezioni, CADDatoArrayMgd guide, CADDatoArrayMgd opzioni, string layer)
    {
      id = null;
      var sez = new List<List<Point3DMgd>>();
      bool chiuse = true;
      foreach (var d in sezioni)
      {
        CadEntity e = (d.GetEntityID() as CadEntityID)?.Entita;
        if (e == null)
          continue;
        List<Point3DMgd> p = Senzadoppi(e.Punti());
        bool chiusa = ((e.Trova(70)?.GetIntero() ?? 0) & 1) == 1 || (p.Count > 2 && Dist(p[0], p[p.Count - 1]) <= TOL);
        if (chiusa && Dist(p[0], p[p.Count - 1]) <= TOL)
          p.RemoveAt(p.Count - 1);
        chiuse &= chiusa;
        if (p.Count >= 2)
          sez.Add(p);
      }
      if (sez.Count < 2)
        return 0;
      int n = sez.Max(s => s.Count);
      sez = sez.Select(s => s.Count == n ? s : Ricampiona(s, n, chiuse)).ToList();
      bool rigato = opzioni != null && opzioni.Any(o => o.Tipo == 0 && o.GetIntero() == 1);
      if (!rigato && sez.Count > 2)
        sez = Raccorda(sez, 4);
      var facce = new List<List<Point3DMgd>>();
      for (int s = 0; s + 1 < sez.Count; s++)
        for (int i = 0; i < (chiuse ? n : n - 1); i++)
        {
          int j = (i + 1) % n;
          facce.Add(new List<Point3DMgd> { sez[s][i], sez[s][j], sez[s + 1][j], sez[s + 1][i] });
        }
      if (chiuse)
      {
        facce.Add(Enumerable.Reverse(sez[0]).ToList());
        facce.Add(sez[sez.Count - 1].ToList());
      }
      id = Crea(chiuse ? 10042 : 10044, layer, facce);
      return chiuse ? 1 : 2;
    }

    private const double TOL = 1e-6;

    private static double Dist(Point3DMgd a, Point3DMgd b)
    {
      return Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));
    }

    private static string Chiave(Point3DMgd p)
    {
      return Math.Round(p.x, 6) + ";" + Math.Round(p.y, 6) + ";" + Math.Round(p.z, 6);
    }

    private static List<Point3DMgd> Senzadoppi(IEnumerable<Point3DMgd> punti)
    {
      var f = new List<Point3DMgd>();
      foreach (var p in punti)
        if (f.Count == 0 || Dist(f[f.Count - 1], p) > TOL)
          f.Add(p);
      return f;
    }

    // le facce (3DFACE: i 4 vertici, il quarto uguale al terzo nei triangoli) delle entità date
    private static List<List<Point3DMgd>> Facce(CADDatoArrayMgd ids)
    {
      var facce = new List<List<Point3DMgd>>();
      foreach (var d in ids)
      {
        CadEntity e = (d.GetEntityID() as CadEntityID)?.Entita;
        if (e == null)
          continue;
        List<Point3DMgd> f = Senzadoppi(e.Punti());
        if (f.Count > 3 && Dist(f[0], f[f.Count - 1]) <= TOL)
          f.RemoveAt(f.Count - 1);
        if (f.Count >= 3)
          facce.Add(f);
      }
      return facce;
    }

    private static IEntityIDMgd Crea(int tipo, string layer, IEnumerable<List<Point3DMgd>> facce)
    {
      var dati = new CADDatoArrayMgd();
      dati.Add(8, layer);
      foreach (var f in facce)
      {
        var a = new CADDatoArrayMgd();
        foreach (var p in f)
          a.Add(10, new Point3DMgd(p.x, p.y, p.z));
        dati.Add(94, a);
      }
      return CadDrawing.Current.Id(CadDrawing.Current.NuovaEntita(tipo, dati));
    }

    // i lati delle facce senza verso, con i lati orientati (nel verso della faccia) che li usano
    private static Dictionary<string, List<Tuple<Point3DMgd, Point3DMgd>>> Lati(List<List<Point3DMgd>> facce)
    {
      var lati = new Dictionary<string, List<Tuple<Point3DMgd, Point3DMgd>>>();
      foreach (var f in facce)
        for (int i = 0; i < f.Count; i++)
        {
          Point3DMgd a = f[i], b = f[(i + 1) % f.Count];
          string k = string.CompareOrdinal(Chiave(a), Chiave(b)) < 0 ? Chiave(a) + "|" + Chiave(b) : Chiave(b) + "|" + Chiave(a);
          if (!lati.TryGetValue(k, out var l))
            lati[k] = l = new List<Tuple<Point3DMgd, Point3DMgd>>();
          l.Add(Tuple.Create(a, b));
        }
      return lati;
    }

    // chiuse: ogni lato è di due facce
    private static bool Chiuso(List<List<Point3DMgd>> facce)
    {
      return Lati(facce).Values.All(l => l.Count == 2);
    }

    // normale (non unitaria, lunga il doppio dell'area) della faccia
    private static double[] Normale(List<Point3DMgd> f)
    {
      double[] n = new double[3];
      for (int i = 1; i + 1 < f.Count; i++)
      {
        double ux = f[i].x - f[0].x, uy = f[i].y - f[0].y, uz = f[i].z - f[0].z;
        double wx = f[i + 1].x - f[0].x, wy = f[i + 1].y - f[0].y, wz = f[i + 1].z - f[0].z;
        n[0] += uy * wz - uz * wy;
        n[1] += uz * wx - ux * wz;
        n[2] += ux * wy - uy * wx;
      }
      return n;
    }

    // n punti equidistanti lungo la sezione (chiusa: anche sul lato di chiusura)
    private static List<Point3DMgd> Ricampiona(List<Point3DMgd> s, int n, bool chiusa)
    {
      var p = chiusa ? s.Concat(new[] { s[0] }).ToList() : s;
      var prog = new List<double> { 0 };
      for (int i = 1; i < p.Count; i++)
        prog.Add(prog[i - 1] + Dist(p[i - 1], p[i]));
      double passo = prog[prog.Count - 1] / (chiusa ? n : n - 1);
      var r = new List<Point3DMgd>();
      int k = 1;
      for (int i = 0; i < n; i++)
      {
        double d = i * passo;
        while (k < p.Count - 1 && prog[k] < d)
          k++;
        double l = prog[k] - prog[k - 1], t = l == 0 ? 0 : Math.Min(1, (d - prog[k - 1]) / l);
        r.Add(new Point3DMgd(p[k - 1].x + t * (p[k].x - p[k - 1].x), p[k - 1].y + t * (p[k].y - p[k - 1].y), p[k - 1].z + t * (p[k].z - p[k - 1].z)));
      }
      return r;
    }

    // sezioni intermedie (Catmull-Rom) tra quelle date, passi per intervallo
    private static List<List<Point3DMgd>> Raccorda(List<List<Point3DMgd>> sez, int passi)
    {
      var r = new List<List<Point3DMgd>>();
      for (int s = 0; s + 1 < sez.Count; s++)
      {
        var p0 = sez[Math.Max(0, s - 1)];
        var p1 = sez[s];
        var p2 = sez[s + 1];
        var p3 = sez[Math.Min(sez.Count - 1, s + 2)];
        for (int k = 0; k < passi; k++)
        {
          double t = (double)k / passi, t2 = t * t, t3 = t2 * t;
          Func<double, double, double, double, double> c = (a, b, cc, d) =>
            0.5 * (2 * b + (-a + cc) * t + (2 * a - 5 * b + 4 * cc - d) * t2 + (-a + 3 * b - 3 * cc + d) * t3);
          r.Add(p1.Select((q, i) => new Point3DMgd(c(p0[i].x, q.x, p2[i].x, p3[i].x), c(p0[i].y, q.y, p2[i].y, p3[i].y), c(p0[i].z, q.z, p2[i].z, p3[i].z))).ToList());
        }
      }
      r.Add(sez[sez.Count - 1]);
      return r;
    }
  }
}
