namespace Quatania.CADInterfaceMgd
{
  /// <summary>The drawing's tables (ITableUtilsMgd).</summary>
  public enum TableRecordTypes
  {
    BLOCK_TABLE_RECORD = 10053,
  }
}
