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

    // il disegno sorgente diventa la definizione del blocco: le sue entità, con nuovi handle
    public int Insert(out IBlockIDMgd id, string nome, IDatabaseMgd sorgente, IDatabaseMgd db, bool conserva)
    {
      id = null;
      if (!(sorgente is CadDrawing src))
        return 0;
      var d = Db(db);
      var r = d.TrovaRecord(CadDrawing.BLOCK_TABLE, nome) ?? d.AggiungiRecord(CadDrawing.BLOCK_TABLE, nome);
      r.Entita.Clear();
      foreach (var e in src.Entita)
      {
        if (e.Cancellata)
          continue;
        var c = d.NuovaEntita(e.Tipo, e.Dati);
        d.Entita.Remove(c);
        foreach (var x in e.XData)
          c.XData[x.Key] = x.Value;
        r.Entita.Add(c);
      }
      id = new CadTableRecordID(r);
      return 1;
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

    public int GetTableRecordNames(int tabella, CADDatoArrayMgd nomi, IDatabaseMgd db = null)
    {
      int n = 0;
      foreach (var r in Db(db).Tabelle)
        if (r.Tabella == tabella)
        {
          nomi.Add(2, r.Nome);
          n++;
        }
      return n;
    }

    // un nome che inizia con "*" (blocco anonimo) riceve il primo numero libero: "*X" diventa "*X1", "*X2"...
    public int AddTableRecord(out ITableRecordIDMgd id, int tabella, string nome, CADDatoArrayMgd dati, IDatabaseMgd db = null)
    {
      var d = Db(db);
      if (nome.StartsWith("*"))
      {
        int n = 1;
        while (d.TrovaRecord(tabella, nome + n) != null)
          n++;
        nome = nome + n;
      }
      var r = d.TrovaRecord(tabella, nome) ?? d.AggiungiRecord(tabella, nome);
      var rid = new CadTableRecordID(r);
      if (dati != null)
        rid.SetDato(dati);
      id = rid;
      return 1;
    }
  }
}
