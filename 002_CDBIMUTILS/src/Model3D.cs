using System.Collections.Generic;
using System.Linq;
using Quatania.CDEngineeringMix.Tracciato;

namespace CDBIMUTILS
{
  /// <summary>The 3D faces of the section model (layers 3D_*), by layer and block, with the
  /// alignments they come from (internal name -> name).</summary>
  public class Model3D
  {
    public Dictionary<string, List<int>> Lay_ids { get; set; } = new Dictionary<string, List<int>>();
    public Dictionary<string, List<BlockIds>> LayBlock_ids { get; set; } = new Dictionary<string, List<BlockIds>>();
    public Dictionary<string, int> Lay_state { get; set; } = new Dictionary<string, int>();
    public List<Model3DElement> Elements { get; set; } = new List<Model3DElement>();
    public Dictionary<string, string> TracNames { get; set; } = new Dictionary<string, string>();

    public void LoadTracNames()
    {
      foreach (string k in TracNames.Keys.ToList())
      {
        var dato = new Quatania.GenericDatoMgd.DatoMgd(22400);
        CDTracciato t = CDTracciato.CercaPerNomeInterno(k);
        if (t != null && (t.getDato(dato) & 1) == 1)
          TracNames[k] = dato.stringa;
      }
    }

    /// <summary>The used elements, one list a layer.</summary>
    public IEnumerable<List<Model3DElement>> GetAllUsedObjectsElements()
    {
      return Elements.Where(t => t.IsUsed).GroupBy(t => t.Layer).Select(t => t.ToList());
    }
  }
}
