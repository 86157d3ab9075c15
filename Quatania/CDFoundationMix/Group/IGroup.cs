using System.Collections;

namespace Quatania.CDFoundationMix.Group
{
  /// <summary>A group of CD objects: enumerates its IGroupMember.</summary>
  public interface IGroup : IEnumerable
  {
  
    void liberaPtr();
  }
}
