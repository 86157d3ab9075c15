/*
 * One face of the section model: its layer, color, object id, block, chainage, entity id, source
 * alignment and use flag.
 */
using Quatania.CADInterfaceMgd;

namespace CDBIMUTILS
{
  /// <summary>A 3D face of the section model.</summary>
  public class Model3DElement
  {
    public string Layer { get; set; } = "";
    public int ColorIndex { get; set; }
    public int Obj3DId { get; set; }
    public string Blocco { get; set; } = "";
    public double Prog { get; set; }
    public IEntityIDMgd EntID { get; set; }
    public string TracInternalName { get; set; } = "";
    public bool IsUsed { get; set; }
  }
}
