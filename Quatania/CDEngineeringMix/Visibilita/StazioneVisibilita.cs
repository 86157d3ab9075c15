namespace Quatania.CDEngineeringMix.Visibilita
{
  /// <summary>
  /// The outcome at one station: the axis point, the driver, the target at the required distance,
  /// the farthest target seen and the obstacle point of the first hidden target.
  /// </summary>
  public class StazioneVisibilita
  {
    public double Pk;
    public bool Visibile;
    // distanza di visibilità disponibile, fino a quella richiesta
    public double DistanzaVisibile;
    public double AsseX, AsseY, ConducenteX, ConducenteY, BersaglioX, BersaglioY, VistoX, VistoY, OstacoloX, OstacoloY;
  }
}
