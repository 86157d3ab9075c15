namespace BIM_REGAPPS_MGD
{
  /// <summary>
  /// Layer prefixes of the points and polylines of the models made by professionals. They do not
  /// start with "BIM_": the layers of the BIM objects (BIM_OBJ.BIM_) are told apart first.
  /// </summary>
  public static class BIM_PointUtils
  {
    public const string BIM_PNT_ = "PNT_";
    public const string BIM_2DP_ = "2DP_";
    public const string BIM_3DP = "3DP";
  }
}
