/*
 * Asks the user to pick an alignment. With flag 0x2 it first tries the active object, and with
 * flag 0x1 it repeats a wrong pick. getTracciato ignores its argument and returns an empty
 * alignment.
 */
using Quatania.CADFactoryMgd;
using Quatania.CADInterfaceMgd;
using Quatania.CDTranslatorMgd;
using Quatania.GenericDatoMgd;
using Quatania.ProjectManager;

namespace Quatania.CDEngineeringMix.Tracciato
{
  internal class TracciatoFactory : ITracciatoFactoryMgd
  {
    public override ITracciato selezionaTracciato(string prompt, int flag, int opzioni)
    {
      IDizionarioMgd diz = IDizionarioFactoryMgd.getFactory().getDizionario("Quatania.dll");
      // The active object is used only in environment 2 and only if it is an alignment; otherwise
      // selection continues interactively.
      if ((flag & 0x2) != 0 && CDProjectManager.Utils().GetAmbienteAttivo() == 2)
      {
        CDTracciato attivo = CDTracciato.Carica(CDProjectManager.Utils().GetOggettoAttivo());
        if (attivo != null)
          return attivo;
      }
      if (prompt == "")
        prompt = diz.TrMsg("Selezionare il tracciato: ");
      while (true)
      {
        // Any result other than 1 from SelEntity ends the selection with null.
        if (CADFactory.GetEntityUtils().SelEntity(prompt, out IEntityIDMgd id, out Point3DMgd pt) != 1)
          return null;
        CDTracciato t = CDTracciato.Carica(id);
        if (t != null)
          return t;
        CADFactory.GetGeneralUtils().Prompt(diz.TrMsg("L'entità non è un tracciato.") + "\n");
        // Without flag 0x1, one wrong pick shows the message and returns null.
        if ((flag & 0x1) == 0)
          return null;
      }
    }

    public override ITracciato getTracciato(ITracciatoMgd.TipologiaTracciato tipo)
    {
      return CDTracciato.Vuoto();
    }
  }
}
