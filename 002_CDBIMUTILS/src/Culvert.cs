namespace CDBIMUTILS
{
  /// <summary>A culvert (block with CD-C_CULVERTHY8 xdata).</summary>
  public class Culvert
  {
    public string Nome { get; set; } = "";
    public string NomeTracciatoAssociato { get; set; } = "";
    public string Handle { get; set; } = "";
  }
}
