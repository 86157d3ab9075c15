/*
 * One member of a group: its content and the point data read or written through it.
 */
namespace Quatania.CDFoundationMix.Group
{
  public interface IGroupMember
  {
    object getContenuto();
  
    int getDato(int membro, Quatania.GenericDatoMgd.DatoMgd dato);
    int setDato(Quatania.GenericDatoMgd.DatoMgd dato);
  }
}
