namespace Quatania.CDFoundationMix
{
  /// <summary>Base of the CD objects (alignments, sections, standards, ...).</summary>
  public interface ICDObjectMgd
  {
    public enum CdInterfaceTypes
    {
      CD_IINTF_SEZIONI = 1,
      SEZIONI = CD_IINTF_SEZIONI,
      CD_ICARTIGLIOPROFILO = 2,
      POLILINEA = 3,
      POLYLINE_ = POLILINEA,
      CD_IINTF_STILE_ETICHETTE = 60,
    }

    void liberaPtr();
    object getCopia();
    bool isValido();
    int isA(int tipo);
    bool isPtrEqual(ICDObjectMgd altro);

    // dati dei membri degli oggetti CD (getDato)
    public enum CdMemberIds
    {
      POLY_LENGTH = 1,
    }
  }
}
