using System;

namespace Quatania.CDBIM_PQ_Set
{
  /// <summary>The value of a property on the object, its type, and whether it is extended to other objects.</summary>
  public class PropertyValue
  {
    public object Value { get; set; }
    public Type Type { get; set; }
    public bool Extend { get; set; }
  }
}
