// Stand-in for the CAD program's block references (INSERT): the attributes are kept in the
// entity's data under code 66, one nested list [2 tag, 1 value, 8 layer] per attribute.
using Quatania.CADInterfaceMgd;

namespace Quatania.CADFactoryMgd
{
  public class CadBlockRefID : CadEntityID, IBlockRefIDMgd
  {
    public CadBlockRefID(CadDrawing d, string h) : base(d, h)
    {
    }

    private CADDatoArrayMgd Attributi { get { return Entita?.Trova(66)?.GetArray(); } }

    // ogni codice richiesto riceve l'array dei valori di quel codice, un elemento per attributo
    public int GetAttributes(CADDatoArrayMgd dati)
    {
      var attributi = Attributi;
      if (attributi == null)
        return 0;
      foreach (var d in dati)
      {
        if (d.TipoFisico != 0)
          continue;
        var valori = new CADDatoArrayMgd();
        foreach (var a in attributi)
        {
          CADDatoArrayMgd.CADDato trovato = null;
          foreach (var x in a.GetArray())
            if (x.Tipo == d.Tipo)
              trovato = x;
          valori.Add(trovato == null ? new CADDatoArrayMgd.CADDato(d.Tipo, 0, null) : Copia(trovato));
        }
        d.TipoFisico = 6;
        d.valore = valori;
      }
      return 1;
    }

    public int SetAttributes(CADDatoArrayMgd dati)
    {
      var attributi = Attributi;
      if (attributi == null)
        return 0;
      foreach (var d in dati)
      {
        if (d.TipoFisico != 6)
          continue;
        var valori = d.GetArray();
        for (int i = 0; i < valori.GetCount() && i < attributi.GetCount(); i++)
        {
          if (valori[i].TipoFisico == 0)
            continue;
          var attributo = attributi[i].GetArray();
          CADDatoArrayMgd.CADDato trovato = null;
          foreach (var x in attributo)
            if (x.Tipo == d.Tipo)
              trovato = x;
          if (trovato == null)
            attributo.Add(Copia(valori[i]));
          else
          {
            trovato.TipoFisico = valori[i].TipoFisico;
            trovato.valore = valori[i].valore;
          }
        }
      }
      return 1;
    }
  
    // (002, oggetti 3D puntuali) l'esplosione del blocco non è ancora nel sostituto: nulla
    public int Explode()
    {
      return 0;
    }
  }
}
