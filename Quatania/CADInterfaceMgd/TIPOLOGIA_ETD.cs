namespace Quatania.CADInterfaceMgd
{
  /// <summary>
  /// Graphical types of the entities (IEntityIDMgd.GetGraphicalType), in two namings: a 2D POLYLINE
  /// is ET_2DPOLY or ET_POLYLINE, a 3D POLYLINE ET_3DPOLY or ET_3DPOLYLINE. ET_3DPOINT is a POINT
  /// entity, ET_POINT a CD survey point (the block reference of CD-PX-PUNTO).
  /// </summary>
  public enum TIPOLOGIA_ETD
  {
    ET_LINE = 10020,
    ET_2DPOLY = 10021,
    ET_POLYLINE = 10021,
    ET_3DPOLY = 10023,
    ET_3DPOLYLINE = 10023,
    ET_3DPOINT = 10029,
    ET_POINT = 10032,
  }
}
