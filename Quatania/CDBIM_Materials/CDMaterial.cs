using System.Collections.Generic;

namespace Quatania.CDBIM_Materials
{
  /// <summary>A material of the catalogue: name, category, description, colour and the layers whose
  /// objects take it by default.</summary>
  public class CDMaterial
  {
    public string Name { get; set; } = "";
    public string Category { get; set; } = "";
    public string Descriprion { get; set; } = "";
    public int ColorRED { get; set; }
    public int ColorGREEN { get; set; }
    public int ColorBLUE { get; set; }
    public List<string> Layers { get; set; } = new List<string>();
  }
}
