using System.Collections.Generic;
using Newtonsoft.Json;

namespace Quatania.CDBIM_PQ_Set
{
  /// <summary>A property set of the catalogue: its fields with their IFC types. Values, the name as
  /// loaded and the field changes made in the manager live only while the command runs.</summary>
  public class PropertySet
  {
    public string Name { get; set; } = "";
    public bool IsCustom { get; set; }
    public Dictionary<string, string> Properties { get; set; } = new Dictionary<string, string>();

    [JsonIgnore]
    public Dictionary<string, PropertyValue> Values { get; set; } = new Dictionary<string, PropertyValue>();
    [JsonIgnore]
    public string PreEditName { get; set; } = "";
    [JsonIgnore]
    public List<Modification> Changes { get; set; } = new List<Modification>();
  }
}
