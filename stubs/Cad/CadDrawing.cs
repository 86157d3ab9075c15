// Stand-in for the CAD program's drawing database (the CAD program itself is not rebuilt here):
// entities with handles, layers and other tables, xdata and the CAD's variables, kept in memory and
// stored as a JSON file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Quatania.CADInterfaceMgd;
using Quatania.GenericDatoMgd;

namespace Quatania.CADFactoryMgd
{
  public class CadEntity
  {
    public string Handle;
    public int Tipo;
    // dati per codice di gruppo: 8 layer, 62 colore, 10 punti, 2 nome blocco, ...
    public CADDatoArrayMgd Dati = new CADDatoArrayMgd();
    public Dictionary<string, CADDatoArrayMgd> XData = new Dictionary<string, CADDatoArrayMgd>();
    public bool Cancellata;

    public CADDatoArrayMgd.CADDato Trova(int codice)
    {
      return Dati.FirstOrDefault(d => d.Tipo == codice);
    }

    public string Layer
    {
      get { return Trova(8)?.GetStringa() ?? "0"; }
      set { Imposta(8, 3, value); }
    }

    public void Imposta(int codice, int tipoFisico, object valore)
    {
      var d = Trova(codice);
      if (d == null)
        Dati.Add(new CADDatoArrayMgd.CADDato(codice, tipoFisico, valore));
      else
      {
        d.TipoFisico = tipoFisico;
        d.valore = valore;
      }
    }

    // i codici dei punti, nel loro ordine: LINE 10 inizio e 11 fine, 3DFACE i vertici 10, 11, 12, 13,
    // le altre entità i vertici 10
    public int[] CodiciPunti()
    {
      return Tipo == 10020 || Tipo == 10024 ? new[] { 10, 11, 12, 13 } : new[] { 10 };
    }

    public List<Point3DMgd> Punti()
    {
      return CodiciPunti().SelectMany(c => Dati.Where(d => d.Tipo == c)).Select(d => d.GetPunto()).ToList();
    }
  }

  public class CadTableRecord
  {
    public int Tabella;
    public string Nome;
    public CADDatoArrayMgd Dati = new CADDatoArrayMgd();
    // entità di un blocco
    public List<CadEntity> Entita = new List<CadEntity>();
  }

  public class CadDrawing : IDatabaseMgd
  {
    public const int LAYER_TABLE = 10051;
    public const int BLOCK_TABLE = 10053;

    public static readonly Dictionary<int, string> NomiTipi = new Dictionary<int, string>
    {
      { 10020, "LINE" }, { 10021, "POLYLINE" }, { 10022, "LWPOLYLINE" }, { 10023, "POLYLINE" },
      { 10024, "3DFACE" }, { 10026, "SOLID" }, { 10029, "POINT" }, { 10032, "INSERT" },
      { 10042, "3DSOLID" }, { 10044, "MESH" },
    };

    public static CadDrawing Current = new CadDrawing();

    public string FileName = "";
    public List<CadEntity> Entita = new List<CadEntity>();
    public List<CadTableRecord> Tabelle = new List<CadTableRecord>();
    public Dictionary<string, CADDatoArrayMgd> Variabili = new Dictionary<string, CADDatoArrayMgd>();
    private int prossimoHandle = 0x100;
    private readonly Dictionary<string, CadEntityID> ids = new Dictionary<string, CadEntityID>();

    public CadDrawing()
    {
      AggiungiLayer("0");
    }

    public CadEntity TrovaEntita(string handle)
    {
      return Entita.FirstOrDefault(e => !e.Cancellata && string.Equals(e.Handle, handle, StringComparison.OrdinalIgnoreCase));
    }

    // lo stesso handle dà sempre lo stesso oggetto, così i confronti tra id funzionano
    public CadEntityID Id(CadEntity e)
    {
      if (!ids.TryGetValue(e.Handle, out CadEntityID id))
      {
        id = e.Tipo == 10032 ? new CadBlockRefID(this, e.Handle) : new CadEntityID(this, e.Handle);
        ids[e.Handle] = id;
      }
      return id;
    }

    public CadEntity NuovaEntita(int tipo, CADDatoArrayMgd dati)
    {
      var e = new CadEntity { Handle = (prossimoHandle++).ToString("X"), Tipo = tipo };
      foreach (var d in dati)
        if (d.Tipo == -3 && d.TipoFisico == 6)
          XDataDaDati(e, d.GetArray());
        else
          e.Dati.Add(new CADDatoArrayMgd.CADDato(d.Tipo, d.TipoFisico, d.valore));
      if (e.Trova(8) == null)
        e.Layer = "0";
      AggiungiLayer(e.Layer);
      Entita.Add(e);
      return e;
    }

    public CadTableRecord TrovaRecord(int tabella, string nome)
    {
      return Tabelle.FirstOrDefault(t => t.Tabella == tabella && string.Equals(t.Nome, nome, StringComparison.OrdinalIgnoreCase));
    }

    // il layer che un'entità usa ha il suo record: se manca, col colore 7, come nel CAD
    private void AggiungiLayer(string nome)
    {
      if (TrovaRecord(LAYER_TABLE, nome) == null)
        AggiungiRecord(LAYER_TABLE, nome).Dati.Add(62, 7);
    }

    public CadTableRecord AggiungiRecord(int tabella, string nome)
    {
      var r = new CadTableRecord { Tabella = tabella, Nome = nome };
      Tabelle.Add(r);
      return r;
    }

    // ---- file JSON ----

    public static CadDrawing Load(string file)
    {
      var d = new CadDrawing { FileName = file };
      d.Tabelle.Clear();
      JObject o = JObject.Parse(File.ReadAllText(file));
      foreach (JObject je in (JArray)o["entities"] ?? new JArray())
        d.Entita.Add(d.LeggiEntita(je));
      foreach (JObject jt in (JArray)o["tables"] ?? new JArray())
      {
        var r = d.AggiungiRecord((int)jt["table"], (string)jt["name"]);
        r.Dati = d.LeggiDati((JArray)jt["data"]);
        foreach (JObject je in (JArray)jt["entities"] ?? new JArray())
          r.Entita.Add(d.LeggiEntita(je));
      }
      foreach (string layer in d.Entita.Concat(d.Tabelle.SelectMany(t => t.Entita)).Select(e => e.Layer).Prepend("0").ToList())
        d.AggiungiLayer(layer);
      foreach (var p in (JObject)o["variables"] ?? new JObject())
        d.Variabili[p.Key] = d.LeggiDati((JArray)p.Value);
      foreach (var e in d.Entita.Concat(d.Tabelle.SelectMany(t => t.Entita)))
        if (int.TryParse(e.Handle, System.Globalization.NumberStyles.HexNumber, null, out int h) && h >= d.prossimoHandle)
          d.prossimoHandle = h + 1;
      return d;
    }

    public void Save(string file)
    {
      var o = new JObject
      {
        ["entities"] = new JArray(Entita.Where(e => !e.Cancellata).Select(ScriviEntita)),
        ["tables"] = new JArray(Tabelle.Select(t => new JObject
        {
          ["table"] = t.Tabella,
          ["name"] = t.Nome,
          ["data"] = ScriviDati(t.Dati),
          ["entities"] = new JArray(t.Entita.Select(ScriviEntita)),
        })),
        ["variables"] = new JObject(Variabili.Select(v => new JProperty(v.Key, ScriviDati(v.Value)))),
      };
      File.WriteAllText(file, o.ToString(Formatting.Indented));
      FileName = file;
    }

    private CadEntity LeggiEntita(JObject je)
    {
      var e = new CadEntity { Handle = (string)je["handle"], Tipo = (int)je["type"], Dati = LeggiDati((JArray)je["data"]) };
      foreach (var p in (JObject)je["xdata"] ?? new JObject())
        e.XData[p.Key] = LeggiDati((JArray)p.Value);
      return e;
    }

    private JObject ScriviEntita(CadEntity e)
    {
      return new JObject
      {
        ["handle"] = e.Handle,
        ["type"] = e.Tipo,
        ["data"] = ScriviDati(e.Dati),
        ["xdata"] = new JObject(e.XData.Select(x => new JProperty(x.Key, ScriviDati(x.Value)))),
      };
    }

    // ogni dato è [codice, valore]: intero, reale, stringa, punto [x,y,z], entità {"h":handle}, array [[...],...]
    public CADDatoArrayMgd LeggiDati(JArray ja)
    {
      var arr = new CADDatoArrayMgd();
      foreach (JArray jd in ja ?? new JArray())
      {
        int codice = (int)jd[0];
        JToken v = jd.Count > 1 ? jd[1] : null;
        if (v == null || v.Type == JTokenType.Null)
          arr.Add(codice);
        else if (v.Type == JTokenType.Integer)
          arr.Add(codice, (int)v);
        else if (v.Type == JTokenType.Float)
          arr.Add(codice, (double)v);
        else if (v.Type == JTokenType.String)
          arr.Add(codice, (string)v);
        else if (v.Type == JTokenType.Object)
          arr.Add(new CADDatoArrayMgd.CADDato(codice, 5, new CadEntityID(this, (string)v["h"])));
        else if (v is JArray jv && (jv.Count == 0 || jv[0].Type == JTokenType.Array))
          arr.Add(codice, LeggiDati(jv));
        else
        {
          JArray jp = (JArray)v;
          arr.Add(codice, new Point3DMgd((double)jp[0], (double)jp[1], jp.Count > 2 ? (double)jp[2] : 0));
        }
      }
      return arr;
    }

    public static JArray ScriviDati(CADDatoArrayMgd arr)
    {
      var ja = new JArray();
      foreach (var d in arr)
      {
        JToken v;
        switch (d.TipoFisico)
        {
          case 1: v = d.GetIntero(); break;
          case 2: v = new JValue(d.GetDouble()); break;
          case 3: v = d.GetStringa(); break;
          case 4: v = new JArray(d.GetPunto().x, d.GetPunto().y, d.GetPunto().z); break;
          case 5:
            string h = "";
            d.GetEntityID()?.GetAsciiHandle(ref h);
            v = new JObject { ["h"] = h };
            break;
          case 6: v = ScriviDati(d.GetArray()); break;
          default: v = JValue.CreateNull(); break;
        }
        ja.Add(new JArray(d.Tipo, v));
      }
      return ja;
    }

    public int GetEntityID(out IEntityIDMgd id, string handle)
    {
      CadEntity e = TrovaEntita(handle ?? "");
      id = e == null ? null : Id(e);
      return e == null ? 0 : 1;
    }

    // dati xdata (-3): 1001 nome dell'applicazione seguito dai suoi dati
    internal static void XDataDaDati(CadEntity e, CADDatoArrayMgd xdata)
    {
      CADDatoArrayMgd corrente = null;
      foreach (var d in xdata)
        if (d.Tipo == 1001)
          e.XData[d.GetStringa()] = corrente = new CADDatoArrayMgd();
        else
          corrente?.Add(new CADDatoArrayMgd.CADDato(d.Tipo, d.TipoFisico, d.valore));
    }
  }
}
