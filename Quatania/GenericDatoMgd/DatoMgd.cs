namespace Quatania.GenericDatoMgd
{
  /// <summary>
  /// A generic value passed to and from the CD objects: tipo says which datum (or, in lists of
  /// codes, which editor), the value is in the member of its kind.
  /// </summary>
  public class DatoMgd
  {
    public int tipo;
    public int intero;
    public double reale;
    public string stringa = "";
    public bool booleano;
    public object cdObj;

    public DatoMgd()
    {
    }

    public DatoMgd(int _tipo)
    {
      tipo = _tipo;
    }

    public DatoMgd getCopia()
    {
      return (DatoMgd)MemberwiseClone();
    }
  
    public Point3DMgd punto = new Point3DMgd();
  }
}
