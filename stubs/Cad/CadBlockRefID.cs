// Stand-in for the CAD program's block references (INSERT entities): the attributes are kept in the
// entity's data, one item of code 66 per attribute, holding its tag (2), value (1) and layer (8).
// A block's attribute definitions are ATTDEF entities among its entities (2 tag, 1 default value,
// 8 layer).
using System.Collections.Generic;
using System.Linq;
using Quatania.CADInterfaceMgd;

namespace Quatania.CADFactoryMgd
{
  public class CadBlockRefID : CadEntityID, IBlockRefIDMgd
  {
    public const int ATTRIBUTO = 66;
    public const int ATTDEF = 10033;

    public CadBlockRefID(CadDrawing d, string h) : base(d, h)
    {
    }

    private List<CADDatoArrayMgd> Attributi()
    {
      return Entita?.Dati.Where(d => d.Tipo == ATTRIBUTO).Select(d => d.GetArray()).ToList();
    }

    // ogni richiesta (codice senza valore) riceve l'array dei valori di quel codice, uno per attributo
    public int GetAttributes(CADDatoArrayMgd dati)
    {
      var attributi = Attributi();
      if (attributi == null)
        return 0;
      foreach (var d in dati)
      {
        if (d.TipoFisico != 0)
          continue;
        var valori = new CADDatoArrayMgd();
        foreach (var a in attributi)
        {
          var v = a.FirstOrDefault(x => x.Tipo == d.Tipo);
          valori.Add(v == null ? new CADDatoArrayMgd.CADDato(d.Tipo, 0, null) : Copia(v));
        }
        d.TipoFisico = 6;
        d.valore = valori;
      }
      return 1;
    }

    // gli array per codice, paralleli agli attributi, riscrivono i valori dell'attributo di pari indice
    public int SetAttributes(CADDatoArrayMgd dati)
    {
      var attributi = Attributi();
      if (attributi == null)
        return 0;
      foreach (var d in dati)
      {
        var valori = d.GetArray();
        if (valori == null)
          continue;
        for (int i = 0; i < valori.GetCount() && i < attributi.Count; i++)
        {
          if (valori[i].TipoFisico == 0)
            continue;
          var v = attributi[i].FirstOrDefault(x => x.Tipo == d.Tipo);
          if (v == null)
            attributi[i].Add(new CADDatoArrayMgd.CADDato(d.Tipo, valori[i].TipoFisico, valori[i].valore));
          else
          {
            v.TipoFisico = valori[i].TipoFisico;
            v.valore = valori[i].valore;
          }
        }
      }
      return 1;
    }

    // le entità del blocco copiate nel disegno, portate dal punto (10), rotazione (50, radianti) e
    // scala (41) del riferimento e dalle trasformazioni ricevute; il layer 0 prende quello del riferimento
    public int Explode()
    {
      var e = Entita;
      var def = e == null ? null : db.TrovaRecord(CadDrawing.BLOCK_TABLE, e.Trova(2)?.GetStringa());
      if (def == null)
        return 0;
      var p = e.Trova(10)?.GetPunto() ?? new GenericDatoMgd.Point3DMgd();
      var s = e.Trova(41)?.GetPunto() ?? new GenericDatoMgd.Point3DMgd(1, 1, 1);
      double r = e.Trova(50)?.GetDouble() ?? 0, c = System.Math.Cos(r), sn = System.Math.Sin(r);
      var m = new double[,] { { c * s.x, -sn * s.y, 0, p.x }, { sn * s.x, c * s.y, 0, p.y }, { 0, 0, s.z, p.z }, { 0, 0, 0, 1 } };
      if (trasformazione != null)
        m = Prodotto(trasformazione, m);
      foreach (var b in def.Entita.Where(x => x.Tipo != ATTDEF))
      {
        var n = db.NuovaEntita(b.Tipo, Trasforma(b.Dati, m));
        if (n.Layer == "0")
          n.Layer = e.Layer;
        foreach (var x in b.XData)
          n.XData[x.Key] = Trasforma(x.Value, null);
      }
      return 1;
    }

    private double[,] trasformazione;

    // la trasformazione si applica al riferimento intero: la usa l'esplosione
    public new int TransformBy(double[,] m)
    {
      if (Entita == null || m == null)
        return 0;
      trasformazione = trasformazione == null ? m : Prodotto(m, trasformazione);
      return 1;
    }

    private static double[,] Prodotto(double[,] a, double[,] b)
    {
      var r = new double[4, 4];
      for (int i = 0; i < 4; i++)
        for (int j = 0; j < 4; j++)
          for (int k = 0; k < 4; k++)
            r[i, j] += a[i, k] * b[k, j];
      return r;
    }

    // copia dei dati con i punti (anche nelle facce, 94) trasformati
    private static CADDatoArrayMgd Trasforma(CADDatoArrayMgd dati, double[,] m)
    {
      var r = new CADDatoArrayMgd();
      foreach (var d in dati)
      {
        var p = d.GetPunto();
        if (d.TipoFisico == 6)
          r.Add(d.Tipo, Trasforma(d.GetArray(), m));
        else if (p != null && m != null)
          r.Add(d.Tipo, Trasforma(m, p));
        else
          r.Add(Copia(d));
      }
      return r;
    }
  }
}
