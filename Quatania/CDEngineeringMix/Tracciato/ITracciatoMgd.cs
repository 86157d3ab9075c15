namespace Quatania.CDEngineeringMix.Tracciato
{
  /// <summary>The kinds of alignment a factory makes (ITracciatoFactoryMgd.getTracciato).</summary>
  public abstract class ITracciatoMgd
  {
    public enum TipologiaTracciato
    {
      TRACCIATO_L_INF,
    }
  }
}
