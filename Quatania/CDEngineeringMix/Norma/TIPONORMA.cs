namespace Quatania.CDEngineeringMix.Norma
{
  /// <summary>Kind of a design standard: roads 999, railways -1 (the dialog tests these values).</summary>
  public enum TIPONORMA
  {
    NORMA_GENERIC_INVALIDO = -1,
    NORMA_GENERIC_STRADA = 999,
  }
}
