using Quatania.CADFactoryMgd;
using Quatania.CADInterfaceMgd;
using Quatania.CDEngineeringMix.Tracciato;
using Quatania.CDFoundationMix;
using Quatania.CDTranslatorMgd;
using Quatania.GenericDatoMgd;

namespace Quatania.CDEngineeringMix
{
  public static class CDSelector
  {
    // fa scegliere l'entità di un oggetto CD della classe data: il suo id, in pt il punto scelto e
    // in obj l'oggetto (caricato per i tracciati); null se annullata o se l'entità non è della classe
    public static IEntityIDMgd SelICDObject(int cdClass, string prompt, IPoint3DMgd pt, out ICDObjectMgd obj)
    {
      obj = null;
      if (CADFactory.GetEntityUtils().SelEntity(prompt, out IEntityIDMgd id, out Point3DMgd p) != 1)
        return null;
      if (CDDatiCad.XData(id, CDDatiCad.APP_PD, cdClass) == null)
      {
        CADFactory.GetGeneralUtils().Prompt(IDizionarioFactoryMgd.getFactory().getDizionario("Quatania.dll").TrMsg("L'entità non è del tipo richiesto.") + "\n");
        return null;
      }
      if (pt != null)
      {
        pt.x = p.x;
        pt.y = p.y;
        pt.z = p.z;
      }
      if (cdClass == (int)coreClass.CD_CLS_TRACCIATO)
        obj = CDTracciato.Carica(id);
      return id;
    }
  }
}
