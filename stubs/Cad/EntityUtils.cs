// Stand-in for the CAD program's entity utilities: picks and selections answered on the command
// line (handles), selection of the whole drawing through a filter, drawing and erasing entities.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Quatania.CADInterfaceMgd;
using Quatania.GenericDatoMgd;

namespace Quatania.CADFactoryMgd
{
  public class EntityUtils : IEntityUtilsMgd
  {
    private static CadDrawing Db { get { return CadDrawing.Current; } }

    // risposta: "handle [x,y[,z]]"
    public int SelEntity(string prompt, out IEntityIDMgd id, out Point3DMgd pt)
    {
      id = null;
      pt = null;
      while (true)
      {
        int r = CadInput.Leggi(prompt, out string riga);
        if (r != CadInput.OK)
          return r;
        string[] parti = riga.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        CadEntity e = Db.TrovaEntita(parti[0]);
        if (e == null)
        {
          Console.WriteLine("Nessuna entità trovata.");
          continue;
        }
        id = Db.Id(e);
        pt = parti.Length > 1 ? CadInput.Punto(parti[1]) : null;
        if (pt == null)
          pt = e.Punti().FirstOrDefault() ?? new Point3DMgd();
        return 1;
      }
    }

    // mode "X"/"_X": tutto il disegno; altrimenti gli handle letti dalla riga di comando
    public int SSGetEntity(CADDatoArrayMgd result, string mode, CADDatoArrayMgd punti, Point3DMgd pt, CADDatoArrayMgd filtro, int flag = 0)
    {
      IEnumerable<CadEntity> candidati;
      if (mode != null && mode.TrimStart('_').Equals("X", StringComparison.OrdinalIgnoreCase))
        candidati = Db.Entita.Where(e => !e.Cancellata);
      else
      {
        int r = CadInput.Leggi("Selezionare oggetti: ", out string riga);
        if (r == CadInput.ANNULLA)
          return -1;
        if (r == CadInput.INVIO)
          return 0;
        candidati = riga.Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries)
                        .Select(h => Db.TrovaEntita(h)).Where(e => e != null).Distinct().ToList();
      }
      int n = 0;
      foreach (var e in candidati.ToList())
      {
        if (filtro != null && !Filtro.Accetta(e, filtro.ToList()))
          continue;
        result.Add(-1, Db.Id(e));
        n++;
      }
      // 1 = selezione riuscita (i chiamanti confrontano con 1, > 0, == 0, < 0)
      return n > 0 ? 1 : 0;
    }

    public int DrawEntity(out IEntityIDMgd id, int tipo, CADDatoArrayMgd dati, ITableRecordIDMgd blocco)
    {
      var e = Db.NuovaEntita(tipo, dati);
      if (blocco is CadTableRecordID b)
      {
        Db.Entita.Remove(e);
        b.record.Entita.Add(e);
      }
      id = Db.Id(e);
      return 1;
    }

    public int EraseEntity(IEntityIDMgd id)
    {
      var e = (id as CadEntityID)?.Entita;
      if (e == null)
        return 0;
      e.Cancellata = true;
      return 1;
    }

    // INSERT (10032) del blocco: 2 nome del blocco, i dati dati (10 punto, 41 scala, 8 layer, ...) e
    // gli attributi (66) dalle definizioni ATTDEF tra le entità del blocco, con il loro valore di default
    public int DrawBlockRef(out IBlockRefIDMgd id, ITableRecordIDMgd blocco, CADDatoArrayMgd dati, ITableRecordIDMgd spazio = null)
    {
      id = null;
      CadTableRecord def = (blocco as CadTableRecordID)?.record;
      if (def == null)
        return 0;
      var tutti = new CADDatoArrayMgd();
      tutti.Add(2, def.Nome);
      foreach (var d in dati)
        tutti.Add(CadEntityID.Copia(d));
      foreach (var a in def.Entita.Where(x => x.Tipo == CadBlockRefID.ATTDEF))
      {
        var attributo = new CADDatoArrayMgd();
        attributo.Add(2, a.Trova(2)?.GetStringa() ?? "");
        attributo.Add(1, a.Trova(1)?.GetStringa() ?? "");
        attributo.Add(8, a.Layer);
        tutti.Add(CadBlockRefID.ATTRIBUTO, attributo);
      }
      DrawEntity(out IEntityIDMgd e, 10032, tutti, spazio);
      id = e as IBlockRefIDMgd;
      return 1;
    }

    // come SelEntity; un'entità che non è una polilinea dà 0 e id null
    public int SelPolyline(string prompt, out IPolylineIDMgd id, out Point3DMgd pt)
    {
      id = null;
      int r = SelEntity(prompt, out IEntityIDMgd e, out pt);
      if (r != 1)
        return r;
      int tipo = e.GetGraphicalType();
      if (tipo != 10021 && tipo != 10022 && tipo != 10023)
      {
        Console.WriteLine("L'entità non è una polilinea.");
        return 0;
      }
      id = e as IPolylineIDMgd;
      return 1;
    }

    // 10: array dei vertici (ognuno diventa un punto di codice 10); -3 xdata; gli altri come sono
    public int DrawPolyline(out IPolylineIDMgd id, int tipo, CADDatoArrayMgd dati, ITableRecordIDMgd blocco)
    {
      var tutti = new CADDatoArrayMgd();
      foreach (var d in dati)
        if (d.Tipo == 10 && d.TipoFisico == 6)
          foreach (var v in d.GetArray())
            tutti.Add(10, v.GetPunto());
        else
          tutti.Add(CadEntityID.Copia(d));
      DrawEntity(out IEntityIDMgd e, tipo, tutti, blocco);
      id = e as IPolylineIDMgd;
      return 1;
    }

    // il blocco che porta il nome del file (le entità del file di disegno), definito al primo inserimento
    public int DrawBlockRef(out IBlockRefIDMgd id, string fileDisegno, CADDatoArrayMgd dati)
    {
      id = null;
      string nome = System.IO.Path.GetFileNameWithoutExtension((fileDisegno ?? "").Replace('\\', '/'));
      CadTableRecord def = Db.TrovaRecord(CadDrawing.BLOCK_TABLE, nome);
      if (def == null)
      {
        if (!System.IO.File.Exists(fileDisegno))
          return 0;
        CadDrawing file = CadDrawing.Load(fileDisegno);
        def = Db.AggiungiRecord(CadDrawing.BLOCK_TABLE, nome);
        def.Entita.AddRange(file.Entita);
      }
      return DrawBlockRef(out id, new CadTableRecordID(def), dati);
    }
  }

  // filtri di selezione: -4 operatori logici, 0/5020 tipo, 8 layer, 1001 applicazione, 2 nome blocco
  internal static class Filtro
  {
    public static bool Accetta(CadEntity e, List<CADDatoArrayMgd.CADDato> f)
    {
      int i = 0;
      return Gruppo(e, f, ref i, "and");
    }

    private static bool Gruppo(CadEntity e, List<CADDatoArrayMgd.CADDato> f, ref int i, string op)
    {
      var esiti = new List<bool>();
      while (i < f.Count)
      {
        var d = f[i++];
        if (d.Tipo == -4)
        {
          string s = d.GetStringa().Trim().ToLowerInvariant();
          if (s.StartsWith("<"))
            esiti.Add(Gruppo(e, f, ref i, s.Substring(1)));
          else
            break;
        }
        else
          esiti.Add(Condizione(e, d));
      }
      switch (op)
      {
        case "or": return esiti.Any(x => x);
        case "not": return !esiti.All(x => x);
        case "xor": return esiti.Count(x => x) == 1;
        default: return esiti.All(x => x);
      }
    }

    private static bool Condizione(CadEntity e, CADDatoArrayMgd.CADDato d)
    {
      switch (d.Tipo)
      {
        case 0:
        case 5020:
          return Confronta(CadDrawing.NomiTipi.TryGetValue(e.Tipo, out string nome) ? nome : "", d.GetStringa());
        case 8:
          return Confronta(e.Layer, d.GetStringa());
        case 1001:
          return e.XData.Keys.Any(k => Confronta(k, d.GetStringa()));
        default:
          var v = e.Trova(d.Tipo);
          if (v == null)
            return false;
          if (d.TipoFisico == 3)
            return Confronta(v.GetStringa() ?? "", d.GetStringa());
          return v.GetDouble() == d.GetDouble();
      }
    }

    // confronto con caratteri jolly (* ?) e liste separate da virgole
    public static bool Confronta(string valore, string modello)
    {
      if (modello == null)
        return true;
      foreach (string m in modello.Split(','))
      {
        string re = "^" + Regex.Escape(m.Trim()).Replace("\\*", ".*").Replace("\\?", ".") + "$";
        if (Regex.IsMatch(valore ?? "", re, RegexOptions.IgnoreCase))
          return true;
      }
      return false;
    }
  }
}
