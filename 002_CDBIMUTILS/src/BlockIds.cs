using System.Collections.Generic;

namespace CDBIMUTILS
{
  /// <summary>The 3D object ids of one block of a layer.</summary>
  public class BlockIds
  {
    public string BlockName { get; set; } = "";
    public List<int> Ids { get; set; } = new List<int>();
  }
}
