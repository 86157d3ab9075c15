using Quatania.CADFactoryMgd;
using Quatania.CADInterfaceMgd;
using Quatania.CDFoundationMix;
using Quatania.GenericDatoMgd;

namespace Quatania.CDEngineeringMix
{
  /// <summary>Picks an entity of a CD class and gives its CD object.</summary>
  public static class CDSelector
  {
    public const int CD_CLS_POLILINEA = 5006;

    // 5006: una polilinea; l'oggetto è la sua IPolilinea. null se la scelta non è valida.
    public static IEntityIDMgd SelICDObject(int tipo, string prompt, IPoint3DMgd pt, out ICDObjectMgd obj)
    {
      obj = null;
      if (CADFactory.GetEntityUtils().SelEntity(prompt, out IEntityIDMgd id, out Point3DMgd p) != 1)
        return null;
      if (tipo == CD_CLS_POLILINEA)
        obj = CDEngineeringFactory.allocaICDObject(id, ICDObjectMgd.CdInterfaceTypes.POLILINEA);
      if (obj == null)
        return null;
      if (pt != null && p != null)
      {
        pt.x = p.x; pt.y = p.y; pt.z = p.z;
      }
      return id;
    }
  }
}
