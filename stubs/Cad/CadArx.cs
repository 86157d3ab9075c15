// Stand-in for the CAD program's programming interface that its native modules (.arx) call, in a
// text form a C stand-in reads: the faces of an entity, the faces of the 3DFACEs of a layer, a new
// entity. A C stand-in reaches these methods through the Mono runtime it is loaded in.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using Quatania.CADInterfaceMgd;
using Quatania.GenericDatoMgd;

namespace Quatania.CADFactoryMgd
{
  public static class CadArx
  {
    private static CadDrawing Db { get { return CadDrawing.Current; } }

    // una faccia per riga, "x y z x y z ...": le facce (94) di una mesh o di un solido, i vertici (10) delle altre entità
    public static string Facce(string handle)
    {
      CadEntity e = Db.TrovaEntita(handle);
      if (e == null)
        return "";
      var facce = e.Dati.Where(d => d.Tipo == 94 && d.TipoFisico == 6).Select(d => d.GetArray().Where(p => p.Tipo == 10).Select(p => p.GetPunto())).ToList();
      if (facce.Count == 0)
        facce.Add(e.Punti());
      var sb = new StringBuilder();
      foreach (var f in facce)
        sb.Append(string.Join(" ", f.Select(p => string.Format(CultureInfo.InvariantCulture, "{0:R} {1:R} {2:R}", p.x, p.y, p.z)))).Append('\n');
      return sb.ToString();
    }

    // le facce di tutte le 3DFACE del layer
    public static string FacceLayer(string layer)
    {
      return string.Concat(Db.Entita.Where(e => !e.Cancellata && e.Tipo == 10024 && string.Equals(e.Layer, layer, StringComparison.OrdinalIgnoreCase)).Select(e => Facce(e.Handle)));
    }

    // una nuova entità da righe "codice valore": 0 tipo grafico, 8 layer, 62 colore, 94 una faccia
    // (x y z ...), 1001 applicazione seguita dai suoi xdati 1000/1005 testo, 1040 reale, 1070 intero; dà l'handle
    public static string Crea(string testo)
    {
      int tipo = 0;
      var dati = new CADDatoArrayMgd();
      var xdati = new CADDatoArrayMgd();
      foreach (string riga in testo.Split('\n').Where(r => r.Trim().Length > 0))
      {
        int sp = riga.IndexOf(' ');
        int codice = int.Parse(sp < 0 ? riga : riga.Substring(0, sp), CultureInfo.InvariantCulture);
        string v = sp < 0 ? "" : riga.Substring(sp + 1).Trim();
        var arr = codice >= 1000 ? xdati : dati;
        if (codice == 0)
          tipo = int.Parse(v, CultureInfo.InvariantCulture);
        else if (codice == 62 || codice == 1070)
          arr.Add(codice, int.Parse(v, CultureInfo.InvariantCulture));
        else if (codice == 1040)
          arr.Add(codice, double.Parse(v, CultureInfo.InvariantCulture));
        else if (codice == 94)
        {
          double[] n = v.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(x => double.Parse(x, CultureInfo.InvariantCulture)).ToArray();
          var faccia = new CADDatoArrayMgd();
          for (int i = 0; i + 2 < n.Length; i += 3)
            faccia.Add(10, new Point3DMgd(n[i], n[i + 1], n[i + 2]));
          arr.Add(94, faccia);
        }
        else
          arr.Add(codice, v);
      }
      CadEntity e = Db.NuovaEntita(tipo, dati);
      if (xdati.GetCount() > 0)
        Db.Id(e).SetXData(xdati);
      return e.Handle;
    }
  }
}
