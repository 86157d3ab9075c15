// Stand-in for the CAD program's table utilities: layers and other table records of the drawing.
using System.Linq;
using Quatania.CADInterfaceMgd;

namespace Quatania.CADFactoryMgd
{
  public class CadTableRecordID : ILayerIDMgd, IBlockIDMgd
  {
    internal readonly CadTableRecord record;

    public CadTableRecordID(CadTableRecord r)
    {
      record = r;
    }

    // codice 2: nome del record; gli altri dai dati del record
    public int GetDato(CADDatoArrayMgd dati)
    {
      int n = 0;
      foreach (var d in dati)
      {
        if (d.TipoFisico != 0)
          continue;
        if (d.Tipo == 2)
        {
          d.TipoFisico = 3;
          d.valore = record.Nome;
          n++;
          continue;
        }
        foreach (var v in record.Dati)
          if (v.Tipo == d.Tipo)
          {
            d.TipoFisico = v.TipoFisico;
            d.valore = v.valore;
            n++;
            break;
          }
      }
      return n;
    }

    public int SetDato(CADDatoArrayMgd dati)
    {
      foreach (var d in dati)
      {
        if (d.TipoFisico == 0)
          continue;
        if (d.Tipo == 2)
        {
          record.Nome = d.GetStringa();
          continue;
        }
        CADDatoArrayMgd.CADDato trovato = null;
        foreach (var v in record.Dati)
          if (v.Tipo == d.Tipo)
            trovato = v;
        if (trovato == null)
          record.Dati.Add(CadEntityID.Copia(d));
        else
        {
          trovato.TipoFisico = d.TipoFisico;
          trovato.valore = d.valore;
        }
      }
      return 1;
    }

    // layer bloccato: bit 4 del codice 70, come nelle tabelle del CAD
    public int GetIsLocked(ref bool bloccato)
    {
      bloccato = (record.Dati.FirstOrDefault(d => d.Tipo == 70)?.GetIntero() & 4) == 4;
      return 1;
    }

    public int SetIsLocked(bool bloccato)
    {
      bool ora = false;
      GetIsLocked(ref ora);
      int flag = (record.Dati.FirstOrDefault(d => d.Tipo == 70)?.GetIntero() ?? 0) & ~4;
      var dati = new CADDatoArrayMgd();
      dati.Add(70, bloccato ? flag | 4 : flag);
      return SetDato(dati);
    }
  }

  public class TableUtils : ITableUtilsMgd
  {
    private static CadDrawing Db(IDatabaseMgd db)
    {
      return db as CadDrawing ?? CadDrawing.Current;
    }

    public int FindLayerByName(out ILayerIDMgd id, string nome, IDatabaseMgd db = null)
    {
      var r = Db(db).TrovaRecord(CadDrawing.LAYER_TABLE, nome);
      id = r == null ? null : new CadTableRecordID(r);
      return r == null ? 0 : 1;
    }

    public int AddLayer(out ILayerIDMgd id, string nome, CADDatoArrayMgd props = null, IDatabaseMgd db = null)
    {
      var r = Db(db).TrovaRecord(CadDrawing.LAYER_TABLE, nome) ?? Db(db).AggiungiRecord(CadDrawing.LAYER_TABLE, nome);
      var rid = new CadTableRecordID(r);
      if (props != null)
        rid.SetDato(props);
      id = rid;
      return 1;
    }

    public int FindTableRecord(out ITableRecordIDMgd id, int tabella, string nome, IDatabaseMgd db = null)
    {
      var r = Db(db).TrovaRecord(tabella, nome);
      id = r == null ? null : new CadTableRecordID(r);
      return r == null ? 0 : 1;
    }

    // nomi dei layer (codice 8) che iniziano con il prefisso
    public int FindLayerNamesByNamePrefix(string prefisso, CADDatoArrayMgd nomi)
    {
      int n = 0;
      foreach (var r in CadDrawing.Current.Tabelle)
        if (r.Tabella == CadDrawing.LAYER_TABLE && r.Nome.StartsWith(prefisso ?? "", System.StringComparison.OrdinalIgnoreCase))
        {
          nomi.Add(8, r.Nome);
          n++;
        }
      return n;
    }

    // il disegno origine diventa il blocco di quel nome nel disegno destinazione
    public int Insert(out IBlockIDMgd id, string nome, IDatabaseMgd origine, IDatabaseMgd destinazione, bool sovrascrivi)
    {
      id = null;
      var src = origine as CadDrawing;
      if (src == null)
        return 0;
      var dst = Db(destinazione);
      var r = dst.TrovaRecord(CadDrawing.BLOCK_TABLE, nome);
      if (r != null && !sovrascrivi)
      {
        id = new CadTableRecordID(r);
        return 1;
      }
      r = r ?? dst.AggiungiRecord(CadDrawing.BLOCK_TABLE, nome);
      r.Entita.Clear();
      r.Entita.AddRange(src.Entita.Where(e => !e.Cancellata));
      id = new CadTableRecordID(r);
      return 1;
    }
  }
}
