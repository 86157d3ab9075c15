namespace BIM_REGAPPS_MGD
{
  /// <summary>Layer prefixes of the BIM points and polylines of the models made by professionals.</summary>
  public static class BIM_PointUtils
  {
    public const string BIM_PNT_ = "BIM_PNT_";
    public const string BIM_2DP_ = "BIM_2DP_";
    public const string BIM_3DP = "BIM_3DP";
  }
}
