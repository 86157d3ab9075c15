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
  }
}
