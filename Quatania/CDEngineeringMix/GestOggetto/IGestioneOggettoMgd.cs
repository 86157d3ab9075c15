using Quatania.CADInterfaceMgd;
using Quatania.CDEngineeringMix.Sezione;
using Quatania.CDFoundationMix;
using Quatania.GenericDatoMgd;

namespace Quatania.CDEngineeringMix.GestOggetto
{
  /// <summary>A finished object of the drawing (here: a profile frame).</summary>
  public interface IGestioneOggettoMgd : ICDObjectMgd
  {
    // dato.tipo: 22153 / 22154 progressive iniziale e finale del cartiglio; bit 0: il dato c'è
    int getDato(DatoMgd dato);
    // la sezione dell'entità id, o (id null) quella alla progressiva del punto x,y: 0 se il punto
    // è fuori dal cartiglio o l'entità non è una sezione del cartiglio
    int caricaSezioneProfilo(ISezioniMgd sezioni, IEntityIDMgd id, double x, double y);
    int DisegnaSezioniProfilo(ISezioniMgd sezioni);
  
    public enum TipoOgg
    {
      GO_Cartiglio_Sezione = 1,
    }

    // (CD_LOFT2 di 002) un cartiglio sezione: 1 se l'entità lo è
    int caricaDaId(IEntityIDMgd id);
    object getTracciatoAssociato();
    string getNome();
    Quatania.CDFoundationMix.Group.IGroup GetGruppoICPolilinee();
    Point3DMgd getOrigine();
  }
}
