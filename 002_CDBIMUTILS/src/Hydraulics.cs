using System.Collections.Generic;

namespace CDBIMUTILS
{
  /// <summary>The sewer networks and culverts of the drawing.</summary>
  public class Hydraulics
  {
    public List<Sewer> RetiSewer { get; set; } = new List<Sewer>();
    public List<Culvert> Cultverts { get; set; } = new List<Culvert>();
  }
}
