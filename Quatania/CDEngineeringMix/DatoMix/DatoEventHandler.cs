namespace Quatania.CDEngineeringMix.DatoMix
{
  /// <summary>Raised by a CD object when one of its data changes.</summary>
  public delegate void DatoEventHandler(object sender, DatoEventArgs e);
}
