/*
 * A plain data holder with no behaviour: its strings default to empty and its numbers to zero.
 */
namespace CDBIMUTILS
{
  /// <summary>One cut/fill result (CD_BIM_VOLUME xdata).</summary>
  public class VolumeData
  {
    public string DTM { get; set; } = "";
    public string Tipo { get; set; } = "";
    public double Volume { get; set; }
    public double Area { get; set; }
  }
}
