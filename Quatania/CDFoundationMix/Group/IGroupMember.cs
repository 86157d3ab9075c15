namespace Quatania.CDFoundationMix.Group
{
  public interface IGroupMember
  {
    object getContenuto();
  }
}
