namespace Quatania.CDFoundationMix
{
  /// <summary>A CD object in unmanaged memory, as the factories hand it over: its interface type.</summary>
  public struct ICDObject
  {
    public int tipo;
  }
}
