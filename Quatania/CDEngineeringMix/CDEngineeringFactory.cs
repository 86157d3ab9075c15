using System;
using Quatania.CADInterfaceMgd;
using Quatania.CDEngineeringMix.GestOggetto;
using Quatania.CDEngineeringMix.Sezione;
using Quatania.CDFoundationMix;

namespace Quatania.CDEngineeringMix
{
  /// <summary>Makes the CD objects by interface type.</summary>
  public class CDEngineeringFactory : IDisposable
  {
    public CDEngineeringFactory()
    {
    }

    // null se il tipo non è di quelli che si fanno così
    public static ICDObjectMgd allocaICDObject(int tipo)
    {
      switch ((ICDObjectMgd.CdInterfaceTypes)tipo)
      {
        case ICDObjectMgd.CdInterfaceTypes.CD_IINTF_SEZIONI: return new CDSezioni();
        case ICDObjectMgd.CdInterfaceTypes.CD_IINTF_STILE_ETICHETTE: return new CDLabels.CDStileEtichette();
      }
      return null;
    }

    // l'oggetto dell'entità id
    public static ICDObjectMgd allocaICDObject(IEntityIDMgd id, ICDObjectMgd.CdInterfaceTypes tipo)
    {
      switch (tipo)
      {
        case ICDObjectMgd.CdInterfaceTypes.CD_ICARTIGLIOPROFILO: return new CDCartiglioProfilo(id);
        case ICDObjectMgd.CdInterfaceTypes.POLILINEA: return new CDGeometryMix.CDPolilinea(id);
      }
      return null;
    }

    public virtual ICDObjectMgd AllocaICDObject(int tipo)
    {
      return allocaICDObject(tipo);
    }

    public virtual void Dispose()
    {
    }
  }
}
