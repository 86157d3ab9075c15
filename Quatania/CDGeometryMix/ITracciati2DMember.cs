namespace Quatania.CDGeometryMix
{
  /// <summary>Members of the 2D alignment geometry read through getDato.</summary>
  public enum ITracciati2DMember
  {
    LeftHandRef = 2,
  }
}
