namespace Quatania.CDBIM_PQ_Set
{
  /// <summary>A field of a set renamed (ModifiedField), retyped or deleted (ModifiedField and
  /// ModifiedType null) in the manager, applied to the objects' data on OK.</summary>
  public class Modification
  {
    public string OriginalField { get; set; }
    public string ModifiedField { get; set; }
    public string OriginalType { get; set; }
    public string ModifiedType { get; set; }
  }
}
