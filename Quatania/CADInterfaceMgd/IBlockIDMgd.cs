namespace Quatania.CADInterfaceMgd
{
  /// <summary>A block definition: a record of the blocks table.</summary>
  public interface IBlockIDMgd : ITableRecordIDMgd
  {
  }
}
