namespace Quatania.CDGeometryMix
{
  /// <summary>Members of a 2D vertex read and written through getDato/setDato.</summary>
  public enum IGeometry2DVertexMember
  {
    ePoint = 1,
  }
}
