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
    public const int CD_CLS_POLILINEA = 5006;

    // fa scegliere l'entità di un oggetto CD della classe data: il suo id, in pt il punto scelto e
    // in obj l'oggetto (caricato per i tracciati; per 5006 una polilinea qualsiasi, la sua
    // IPolilinea); null se annullata o se l'entità non è della classe
    public static IEntityIDMgd SelICDObject(int cdClass, string prompt, IPoint3DMgd pt, out ICDObjectMgd obj)
    {
      obj = null;
      if (CADFactory.GetEntityUtils().SelEntity(prompt, out IEntityIDMgd id, out Point3DMgd p) != 1)
        return null;
      if (cdClass == CD_CLS_POLILINEA)
      {
        int tipo = id.GetGraphicalType();
        if (tipo < 10021 || tipo > 10023)
          return null;
        obj = CDEngineeringFactory.allocaICDObject(id, ICDObjectMgd.CdInterfaceTypes.POLILINEA);
      }
      else if (CDDatiCad.XData(id, CDDatiCad.APP_PD, cdClass) == null)
      {
        CADFactory.GetGeneralUtils().Prompt(IDizionarioFactoryMgd.getFactory().getDizionario("Quatania.dll").TrMsg("L'entità non è del tipo richiesto.") + "\n");
        return null;
      }
      if (pt != null && p != null)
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
