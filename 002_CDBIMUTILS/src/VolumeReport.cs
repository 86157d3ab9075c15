namespace CDBIMUTILS
{
  /// <summary>Cut, fill and neutral totals of one terrain model.</summary>
  public class VolumeReport
  {
    public string Model { get; set; } = "";
    public double TotStArea { get; set; }
    public double TotStVolume { get; set; }
    public double TotRiArea { get; set; }
    public double TotRiVolume { get; set; }
    public double TotNeArea { get; set; }
  }
}
