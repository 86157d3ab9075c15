using System.Collections.Generic;
using Newtonsoft.Json;

namespace Quatania.CDBIM_PQ_Set
{
  /// <summary>A quantity set of the catalogue: its fields with their kind (Q_LENGTH, ..., or
  /// CD_LENGTH/CD_AREA/CD_VOLUME measured on the object).</summary>
  public class QuantitySet
  {
    public string Name { get; set; } = "";
    public bool IsCustom { get; set; }
    public Dictionary<string, string> Quantities { get; set; } = new Dictionary<string, string>();

    [JsonIgnore]
    public Dictionary<string, QuantityValue> Values { get; set; } = new Dictionary<string, QuantityValue>();
    [JsonIgnore]
    public string PreEditName { get; set; } = "";
    [JsonIgnore]
    public List<Modification> Changes { get; set; } = new List<Modification>();
  }
}
