// Stand-in for the CAD program's 3D modeling over the in-memory drawing. A MESH (10044) or 3DSOLID
// (10042) holds its boundary faces, each a group 94 with the list of its corner points (group 10);
// its CAD material is the material name in group 347.
using System;
using System.Collections.Generic;
using System.Linq;
using Quatania.CADInterfaceMgd;
using Quatania.GenericDatoMgd;

namespace Quatania.CADFactoryMgd
{
  public class ModelingUtils : IModelingUtilsMgd
  {
    // area of the faces and volume they enclose (divergence theorem over a fan of triangles)
    public int GetQuantities(IEntityIDMgd id, ref double area, ref double volume)
    {
      CadEntity e = (id as CadEntityID)?.Entita;
      if (e == null)
        return 0;
      double a = 0, v = 0;
      foreach (var f in e.Dati.Where(d => d.Tipo == 94 && d.TipoFisico == 6))
      {
        List<Point3DMgd> p = f.GetArray().Where(d => d.Tipo == 10).Select(d => d.GetPunto()).ToList();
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
      volume = Math.Abs(v);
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

    // building solids, meshes and surfaces is not part of this stand-in yet: nothing is created
    public int CreateMeshFromFaces(out IEntityIDMgd id, CADDatoArrayMgd facce, string layer, bool unisci = false)
    {
      id = null;
      return 0;
    }

    public int CreateSolid3dFromFaces(out IEntityIDMgd id, CADDatoArrayMgd facce, string layer, bool unisci)
    {
      id = null;
      return 0;
    }

    public int CreateSurfaceFromFaces(out IEntityIDMgd id, CADDatoArrayMgd facce, string layer, double spessore)
    {
      id = null;
      return 0;
    }

    public int CreateLoftedSolid3d(out IEntityIDMgd id, CADDatoArrayMgd sezioni, CADDatoArrayMgd guide, CADDatoArrayMgd opzioni, string layer)
    {
      id = null;
      return 0;
    }
  }
}
