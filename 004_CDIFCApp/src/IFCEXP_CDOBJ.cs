namespace IFCEXP_CDOBJ
{
  /// <summary>
  /// Kinds of the exported elements, passed as int to cdifcrepository.arx (same numbering there).
  /// </summary>
  public enum Type
  {
    DTM,
    SEWER,
    SEWER_JUNC,
    SEWER_COND,
    CULVERT,
    OBJ3D,
    POLYLINE,
    POINT,
    ALIGNMENT,
    NODE,
    BRANCH,
    NET_NODE,
    LINK,
  }
}
