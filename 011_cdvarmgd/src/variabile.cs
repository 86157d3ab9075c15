namespace cdvarmgd
{
  public class Variabile
  {
    public string Nome { get; set; } = "";
    public string Tipo { get; set; } = "";
    public string Valore { get; set; } = "";
    public string Descrizione { get; set; } = "";
    public string ValoriPossibili { get; set; } = "";
    public string Categoria { get; set; } = "";
    public bool Modificata { get; set; } = false;

    public Variabile()
    {

    }

    /// <summary>
    /// Strips the "Categoria: " prefix and capitalizes the first character; an empty remainder
    /// is returned as is.
    /// </summary>
    public string CorreggiDescrizione()
    {
      string ret;
      ret = Descrizione.Replace(Categoria+": ", "");
      if (ret.Length == 0) return ret;
      string t = ret[0].ToString().ToUpper();
      ret = ret.Remove(0,1);
      ret = t + ret;
      return ret;
    }
  }
}
