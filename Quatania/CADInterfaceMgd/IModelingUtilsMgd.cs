namespace Quatania.CADInterfaceMgd
{
  /// <summary>The CAD program's 3D modeling: quantities and materials of solids and meshes, and
  /// solids, meshes and surfaces built from 3D faces or sections.</summary>
  public interface IModelingUtilsMgd
  {
    int GetQuantities(IEntityIDMgd id, ref double area, ref double volume);
    int GetMaterialData(IEntityIDMgd id, CADDatoArrayMgd dati);
    int CreateMeshFromFaces(out IEntityIDMgd id, CADDatoArrayMgd facce, string layer, bool unisci = false);
    int CreateSolid3dFromFaces(out IEntityIDMgd id, CADDatoArrayMgd facce, string layer, bool unisci);
    int CreateSurfaceFromFaces(out IEntityIDMgd id, CADDatoArrayMgd facce, string layer, double spessore);
    int CreateLoftedSolid3d(out IEntityIDMgd id, CADDatoArrayMgd sezioni, CADDatoArrayMgd guide, CADDatoArrayMgd opzioni, string layer);
  }
}
