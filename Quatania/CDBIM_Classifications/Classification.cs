using System.Collections.Generic;

namespace Quatania.CDBIM_Classifications
{
  /// <summary>A classification system (with its source and edition) and its user styles.</summary>
  public class Classification
  {
    public string Name { get; set; } = "";
    public string Source { get; set; } = "";
    public string Edition { get; set; } = "";
    public string EditionDate { get; set; } = "";
    public string Location { get; set; } = "";
    public List<UserStyle> UserStyles { get; set; } = new List<UserStyle>();
  }
}
