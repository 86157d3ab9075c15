namespace CDBIMUTILS
{
  /// <summary>A 3D point object: the drawing file of its block, and its special kind.</summary>
  public class SinglePointObject
  {
    public enum SPECIAL_POINT_OBJ_TYPE { NONE, TRAVERSINA }

    public string DwgFileName { get; set; } = "";
    public SPECIAL_POINT_OBJ_TYPE SpecialType { get; set; }
  }
}
