using System.Collections;
using System.Collections.Generic;
using Quatania.GenericDatoMgd;

namespace Quatania.CADInterfaceMgd
{
  /// <summary>
  /// List of (group code, value) pairs through which data goes in and out of the CAD. An item
  /// added with a code alone is a request: the CAD fills it with the value of that code.
  /// </summary>
  public class CADDatoArrayMgd : IEnumerable<CADDatoArrayMgd.CADDato>
  {
    public class CADDato
    {
      // tipi fisici: 0 richiesta, 1 intero, 2 reale, 3 stringa, 4 punto, 5 entità, 6 array
      public int Tipo { get; internal set; }
      public int TipoFisico { get; internal set; }
      internal object valore;

      public CADDato(int codice, int tipoFisico, object v)
      {
        Tipo = codice;
        TipoFisico = tipoFisico;
        valore = v;
      }

      public int GetIntero()
      {
        if (valore is int i) return i;
        if (valore is double d) return (int)d;
        return 0;
      }

      public double GetDouble()
      {
        if (valore is double d) return d;
        if (valore is int i) return i;
        return 0;
      }

      public string GetStringa() { return valore as string; }
      public Point3DMgd GetPunto() { return valore as Point3DMgd; }
      public CADDatoArrayMgd GetArray() { return valore as CADDatoArrayMgd; }
      public IEntityIDMgd GetEntityID() { return valore as IEntityIDMgd; }

      public void Set(string s)
      {
        valore = s;
        TipoFisico = 3;
      }
    }

    private readonly List<CADDato> dati = new List<CADDato>();

    public CADDatoArrayMgd()
    {
    }

    public CADDatoArrayMgd(int codice)
    {
      Add(codice);
    }

    public CADDato this[int i] { get { return dati[i]; } }

    public int GetCount() { return dati.Count; }

    public void Clear() { dati.Clear(); }

    public void Add(int codice) { dati.Add(new CADDato(codice, 0, null)); }
    public void Add(int codice, int v) { dati.Add(new CADDato(codice, 1, v)); }
    public void Add(int codice, double v) { dati.Add(new CADDato(codice, 2, v)); }
    public void Add(int codice, string v) { dati.Add(new CADDato(codice, 3, v)); }
    public void Add(int codice, Point3DMgd v) { dati.Add(new CADDato(codice, 4, v)); }
    public void Add(int codice, IEntityIDMgd v) { dati.Add(new CADDato(codice, 5, v)); }
    public void Add(int codice, CADDatoArrayMgd v) { dati.Add(new CADDato(codice, 6, v)); }

    internal void Add(CADDato d) { dati.Add(d); }

    public IEnumerator<CADDato> GetEnumerator() { return dati.GetEnumerator(); }
    IEnumerator IEnumerable.GetEnumerator() { return dati.GetEnumerator(); }

    // il valore array del primo dato con quel codice (es. i valori degli attributi)
    public CADDatoArrayMgd GetArray(int codice)
    {
      foreach (var d in dati)
        if (d.Tipo == codice)
          return d.GetArray();
      return null;
    }
  }
}
