using System.Collections.Generic;

namespace CDBIMUTILS
{
  /// <summary>The catalogue of 3D point objects. Declared for the build: reading it is issue 3 of 3 of parts 001-002.</summary>
  public class PointObjects
  {
    public Dictionary<string, SinglePointObject> Objs { get; set; } = new Dictionary<string, SinglePointObject>();

    public void Initialize()
    {
    }
  }
}
