// Stand-in for the CAD program's block definitions: a record of the blocks table whose entities
// are the block's; entities of type ATTDEF among them are its attribute definitions (2 tag,
// 1 default value, 8 layer).
namespace Quatania.CADFactoryMgd
{
  public class CadBlockID : CadTableRecordID, Quatania.CADInterfaceMgd.IBlockIDMgd
  {
    public const int ATTDEF = 10033;

    public CadBlockID(CadTableRecord r) : base(r)
    {
    }
  }
}
