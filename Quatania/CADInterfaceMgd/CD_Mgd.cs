namespace Quatania.CADInterfaceMgd
{
  /// <summary>Group codes of the points given to the CAD when drawing entities and blocks.</summary>
  public static class CD_Mgd
  {
    public const int ATTR_BLOCK_BASEPOINT = 10;
    public const int ATTR_LINE_FROMPOINT = 10;
    public const int ATTR_LINE_TOPOINT = 11;
    public const int ATTR_INSERT_BLOCKPOINT = 10;
  }
}
