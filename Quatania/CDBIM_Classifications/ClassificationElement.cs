namespace Quatania.CDBIM_Classifications
{
  /// <summary>One code of a classification: the objects of ObjectLayer get it, with ObjectType (a BIM_OBJ.Type).</summary>
  public class ClassificationElement
  {
    public string Code { get; set; } = "";
    public string Description { get; set; } = "";
    public string ObjectLayer { get; set; } = "";
    public int ObjectType { get; set; }
  }
}
