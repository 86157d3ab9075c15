namespace Quatania.CDBIM_PQ_Set
{
  /// <summary>The value of a quantity on the object (a double).</summary>
  public class QuantityValue
  {
    public object Value { get; set; }
  }
}
