// Stand-in for the CAD program's entity ids: a handle in the in-memory drawing.
using System.Linq;
using Quatania.CADInterfaceMgd;

namespace Quatania.CADFactoryMgd
{
  public class CadEntityID : IEntityIDMgd, IPolylineIDMgd
  {
    internal readonly CadDrawing db;
    internal readonly string handle;

    public CadEntityID(CadDrawing d, string h)
    {
      db = d;
      handle = h;
    }

    public CadEntity Entita { get { return db.TrovaEntita(handle); } }

    public int GetGraphicalType()
    {
      return Entita?.Tipo ?? 0;
    }

    public int GetAsciiHandle(ref string h)
    {
      h = handle;
      return 1;
    }

    public bool IsNull() { return handle == null; }
    public bool IsValid() { return Entita != null; }

    // xdata: per ogni applicazione 1001 nome seguito dai suoi dati; l'array è riempito da capo
    public int GetXData(CADDatoArrayMgd dati)
    {
      dati.Clear();
      var e = Entita;
      if (e == null || e.XData.Count == 0)
        return 0;
      foreach (var app in e.XData)
      {
        dati.Add(1001, app.Key);
        foreach (var d in app.Value)
          dati.Add(Copia(d));
      }
      return 1;
    }

    public int GetXData(string app, CADDatoArrayMgd dati)
    {
      dati.Clear();
      var e = Entita;
      if (e == null)
        return 0;
      var key = e.XData.Keys.FirstOrDefault(k => string.Equals(k, app, System.StringComparison.OrdinalIgnoreCase));
      if (key == null)
        return 0;
      dati.Add(1001, key);
      foreach (var d in e.XData[key])
        dati.Add(Copia(d));
      return 1;
    }

    public int SetXData(CADDatoArrayMgd dati)
    {
      var e = Entita;
      if (e == null)
        return 0;
      CADDatoArrayMgd corrente = null;
      foreach (var d in dati)
      {
        if (d.Tipo == 1001)
        {
          corrente = new CADDatoArrayMgd();
          e.XData[d.GetStringa()] = corrente;
        }
        else if (corrente != null)
          corrente.Add(Copia(d));
      }
      foreach (var k in e.XData.Where(x => x.Value.GetCount() == 0).Select(x => x.Key).ToList())
        e.XData.Remove(k);
      return corrente == null ? 0 : 1;
    }

    // riempie le richieste con i dati dell'entità (anche un array già riempito da un'altra entità)
    public int GetDato(CADDatoArrayMgd dati)
    {
      var e = Entita;
      if (e == null)
        return 0;
      int n = 0;
      foreach (var d in dati)
      {
        var v = d.Tipo == 0 ? new CADDatoArrayMgd.CADDato(0, 3, CadDrawing.NomiTipi.TryGetValue(e.Tipo, out string nome) ? nome : "")
                            : e.Trova(d.Tipo) ?? Calcolato(e, d.Tipo);
        if (v != null)
        {
          d.TipoFisico = v.TipoFisico;
          d.valore = v.valore;
          n++;
        }
      }
      return n;
    }

    public int SetDato(CADDatoArrayMgd dati)
    {
      var e = Entita;
      if (e == null)
        return 0;
      foreach (var d in dati)
        if (d.Tipo == -3 && d.TipoFisico == 6)
          SetXData(d.GetArray()); // -3: gli xdati, come in SetXData
        else if (d.TipoFisico != 0)
          e.Imposta(d.Tipo, d.TipoFisico, d.valore);
      return 1;
    }

    public int GetLayer(ref string layer)
    {
      var e = Entita;
      if (e == null)
        return 0;
      layer = e.Layer;
      return 1;
    }

    public int SetLayer(string layer)
    {
      var e = Entita;
      if (e == null)
        return 0;
      e.Layer = layer;
      return 1;
    }

    public int SetColor(int colore)
    {
      var e = Entita;
      if (e == null)
        return 0;
      e.Imposta(62, 1, colore);
      return 1;
    }

    internal static CADDatoArrayMgd.CADDato Copia(CADDatoArrayMgd.CADDato d)
    {
      return new CADDatoArrayMgd.CADDato(d.Tipo, d.TipoFisico, d.valore);
    }

    // vertici: i punti dell'entità (CadEntity.Punti), come un elemento di codice 10 con l'array dei punti
    public int GetVertexes(CADDatoArrayMgd dati)
    {
      var e = Entita;
      if (e == null)
        return 0;
      var punti = new CADDatoArrayMgd();
      foreach (var p in e.Punti())
        punti.Add(10, new GenericDatoMgd.Point3DMgd(p.x, p.y, p.z));
      var richiesta = dati.FirstOrDefault(d => d.Tipo == 10 && d.TipoFisico == 0);
      if (richiesta == null)
        dati.Add(10, punti);
      else
      {
        richiesta.TipoFisico = 6;
        richiesta.valore = punti;
      }
      return 1;
    }

    // sostituisce i punti dell'entità con quelli dell'array di codice 10, nei codici del suo tipo
    public int SetVertexes(CADDatoArrayMgd dati)
    {
      var e = Entita;
      var punti = dati.FirstOrDefault(d => d.Tipo == 10 && d.TipoFisico == 6)?.GetArray();
      if (e == null || punti == null)
        return 0;
      int[] codici = e.CodiciPunti();
      var altri = e.Dati.Where(d => !codici.Contains(d.Tipo)).ToList();
      e.Dati.Clear();
      foreach (var d in altri)
        e.Dati.Add(d);
      for (int i = 0; i < punti.GetCount(); i++)
        e.Dati.Add(new CADDatoArrayMgd.CADDato(codici[System.Math.Min(i, codici.Length - 1)], punti[i].TipoFisico, punti[i].valore));
      return 1;
    }
  
    // i punti trasformati con la matrice 4x4
    public int TransformBy(double[,] m)
    {
      var e = Entita;
      if (e == null || m == null)
        return 0;
      int[] codici = e.CodiciPunti();
      foreach (var d in e.Dati.Where(d => codici.Contains(d.Tipo) && d.TipoFisico == 4).ToList())
        d.valore = Trasforma(m, d.GetPunto());
      return 1;
    }

    // il punto trasformato con la matrice 4x4
    internal static GenericDatoMgd.Point3DMgd Trasforma(double[,] m, GenericDatoMgd.Point3DMgd p)
    {
      return new GenericDatoMgd.Point3DMgd(m[0, 0] * p.x + m[0, 1] * p.y + m[0, 2] * p.z + m[0, 3],
        m[1, 0] * p.x + m[1, 1] * p.y + m[1, 2] * p.z + m[1, 3], m[2, 0] * p.x + m[2, 1] * p.y + m[2, 2] * p.z + m[2, 3]);
    }

    // toglie il vertice di quell'indice (0 se non c'è)
    public int EraseVertex(int indice)
    {
      var e = Entita;
      var vertici = e?.Dati.Where(d => d.Tipo == 10).ToList();
      if (vertici == null || indice < 0 || indice >= vertici.Count)
        return 0;
      var altri = e.Dati.Where(d => d != vertici[indice]).ToList();
      e.Dati.Clear();
      foreach (var d in altri)
        e.Dati.Add(d);
      return 1;
    }

    // dati che il CAD calcola: 43 area delle polilinee (chiuse sul primo vertice)
    private static CADDatoArrayMgd.CADDato Calcolato(CadEntity e, int codice)
    {
      if (codice != 43 || e.Tipo < 10021 || e.Tipo > 10023)
        return null;
      var p = e.Punti();
      double area = 0;
      for (int i = 0; i < p.Count; i++)
        area += p[i].x * p[(i + 1) % p.Count].y - p[(i + 1) % p.Count].x * p[i].y;
      return new CADDatoArrayMgd.CADDato(43, 2, System.Math.Abs(area) / 2);
    }
  }
}
