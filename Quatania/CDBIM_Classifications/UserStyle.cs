using System.Collections.Generic;

namespace Quatania.CDBIM_Classifications
{
  /// <summary>A user's choice of elements of a classification, each tied to a layer and an object type.</summary>
  public class UserStyle
  {
    public string Name { get; set; } = "";
    public List<ClassificationElement> Elements { get; set; } = new List<ClassificationElement>();
  }
}
