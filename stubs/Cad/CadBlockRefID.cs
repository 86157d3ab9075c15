// Stand-in for the CAD program's block references (INSERT entities): the attributes are kept in the
// entity's data, one item of code 66 per attribute, holding its tag (2), value (1) and layer (8).
using System.Collections.Generic;
using System.Linq;
using Quatania.CADInterfaceMgd;

namespace Quatania.CADFactoryMgd
{
  public class CadBlockRefID : CadEntityID, IBlockRefIDMgd
  {
    public const int ATTRIBUTO = 66;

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

    // copia degli attributi di una definizione di blocco per un nuovo inserimento
    internal static CADDatoArrayMgd.CADDato CopiaAttributo(CADDatoArrayMgd.CADDato a)
    {
      var copia = new CADDatoArrayMgd();
      foreach (var v in a.GetArray())
        copia.Add(Copia(v));
      return new CADDatoArrayMgd.CADDato(ATTRIBUTO, 6, copia);
    }

    // (002, oggetti 3D puntuali) l'esplosione del blocco non è ancora nel sostituto: nulla
    public int Explode()
    {
      return 0;
    }
  }
}
