namespace Quatania.CDEngineeringMix.Sezione
{
  /// <summary>How new sections are named: prefix followed by a progressive number.</summary>
  public class DatiNomiSez
  {
    public string Prefisso = "S";
    public int Numero = 1;

    public DatiNomiSez()
    {
    }
  }
}
