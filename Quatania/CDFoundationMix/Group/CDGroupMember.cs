namespace Quatania.CDFoundationMix.Group
{
  public class CDGroupMember : IGroupMember
  {
    private readonly object contenuto;

    public CDGroupMember(object _contenuto)
    {
      contenuto = _contenuto;
    }

    public object getContenuto() { return contenuto; }
  
    // (CD_LOFT2 di 002) dati del membro, per i membri che sono vertici
    public int getDato(int membro, Quatania.GenericDatoMgd.DatoMgd dato) { return 0; }
    public int setDato(Quatania.GenericDatoMgd.DatoMgd dato) { return 0; }
  }
}
