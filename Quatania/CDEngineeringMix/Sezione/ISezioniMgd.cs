using Quatania.CADInterfaceMgd;
using Quatania.CDFoundationMix;
using Quatania.CDFoundationMix.Group;

namespace Quatania.CDEngineeringMix.Sezione
{
  /// <summary>A collection of cross sections of one kind (coreClass.CD_CLS_SEZ_*).</summary>
  public interface ISezioniMgd : ICDObjectMgd
  {
    void Inizializza(int classe);
    // modo 1: la numerazione segue le sezioni già nel disegno
    void GetDatiNomeSezione(DatiNomiSez dn, int modo);
    // modo 0: sezione esistente, 1: polilinea da trasformare in sezione. Il tracciato della
    // sezione (ITracciato), null se non trovato
    ICDObjectMgd CercaAsseECaricaSezione(IEntityIDMgd id, int modo);
    // la raccolta tiene una sola sezione nuova
    void SingolaSezione();
    IGroup getSezioniGroup();
    // aggiunge una sezione vuota alla raccolta
    ISezioneMgd NuovaSezione();
  
    public enum TipoSezione
    {
      PLANIMETRICA = coreClass.CD_CLS_SEZ_PLAN,
    }
  }
}
