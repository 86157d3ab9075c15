using System.Collections;

namespace Quatania.CDFoundationMix.Group
{
  /// <summary>A group of CD objects: enumerates its IGroupMember.</summary>
  public interface IGroup : IEnumerable
  {

    void liberaPtr();
    int getTipo();
    event Quatania.GenericForms.DatiTableEventHandler RecordAdded;
    event Quatania.GenericForms.DatiTableEventHandler RecordChanged;
    event Quatania.GenericForms.DatiTableEventHandler RecordRemoved;
  }
}
