namespace Quatania.CADInterfaceMgd
{
  /// <summary>
  /// Graphical types of the entities (IEntityIDMgd.GetGraphicalType). ET_2DPOLY is the heavy 2D
  /// POLYLINE, ET_POLYLINE the lightweight one; ET_3DPOINT is a POINT entity, ET_POINT a CD survey
  /// point (the block reference of CD-PX-PUNTO).
  /// </summary>
  public enum TIPOLOGIA_ETD
  {
    ET_LINE = 10020,
    ET_2DPOLY = 10021,
    ET_POLYLINE = 10022,
    ET_3DPOLY = 10023,
    ET_3DPOLYLINE = 10023,
    ET_3DPOINT = 10029,
    ET_POINT = 10032,
  }
}
