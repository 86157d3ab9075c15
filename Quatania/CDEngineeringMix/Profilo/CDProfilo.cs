using System.Collections.Generic;
using Quatania.CADInterfaceMgd;
using Quatania.CDFoundationMix;
using Quatania.GenericDatoMgd;

namespace Quatania.CDEngineeringMix.Profilo
{
  /// <summary>
  /// The profile (longitudinal levels) of an alignment: a polyline whose vertices are (chainage,
  /// elevation), with xdata CD-CIVIL_DESIGN-CD-RR (class 5031).
  /// </summary>
  public class CDProfilo : CDObject
  {
    public IEntityIDMgd Id;
    private List<Point3DMgd> vertici;

    private CDProfilo()
    {
      classe = (int)coreClass.CD_CLS_PROFILO;
    }

    // null se l'entità non è un profilo
    public static CDProfilo Carica(IEntityIDMgd id)
    {
      List<Point3DMgd> v = CDDatiCad.XData(id, CDDatiCad.APP_RR, (int)coreClass.CD_CLS_PROFILO) == null ? null : CDDatiCad.Vertici(id);
      if (v == null || v.Count < 2)
        return null;
      return new CDProfilo { Id = id, vertici = v };
    }

    // dato.tipo 3148: quota alla progressiva pk; 0 se pk è fuori dal profilo
    public int getDato(double pk, DatoMgd dato)
    {
      if (dato.tipo != 3148)
        return 0;
      for (int i = 1; i < vertici.Count; i++)
      {
        Point3DMgd a = vertici[i - 1], b = vertici[i];
        if (pk >= a.x && pk <= b.x)
        {
          dato.reale = b.x == a.x ? a.y : a.y + (pk - a.x) * (b.y - a.y) / (b.x - a.x);
          return 1;
        }
      }
      return 0;
    }
  }
}
