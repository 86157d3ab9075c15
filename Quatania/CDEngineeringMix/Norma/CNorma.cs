/*
 * Wraps one standard object of Normative.json together with the chosen type id, the variant name
 * and valori, a JSON map from datum code (as a string) to value. The constructor either starts at
 * the first type through setTipo or restores type, variant and values as stored in the
 * Correnti.json entry. getDato and setDato read and write valori, and the range of the code
 * selects the text, integer or real field. SalvaPersonalizzata and setCNorma_Corrente each read a
 * whole file, change one entry and write the file back.
 */
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using Quatania.CDEngineeringMix.DatoMix;
using Quatania.CDFoundationMix;
using Quatania.GenericDatoMgd;
using Quatania.ProjectManager;

namespace Quatania.CDEngineeringMix.Norma
{
  /// <summary>
  /// A standard of Normative\Normative.json at one type and custom variant. Its data ("dati":
  /// [codice, descrizione, unità, flag, valore]) take the values of the type, then of the variant;
  /// variants are kept in Normative\Personalizzate.json, the current standards in Normative\Correnti.json.
  /// </summary>
  internal class CNorma : INormaMgd
  {
    private JObject norma;
    private int tipo;
    private string personalizzata = "";
    private JObject valori = new JObject();

    public event DatoEventHandler DatoChanged;

    /// <summary>
    /// With a null standard nothing is set and isValido returns false; getCopia relies on this to
    /// skip setTipo before it fills the fields itself.
    /// </summary>
    internal CNorma(JObject norma, JToken corrente)
    {
      this.norma = norma;
      if (norma == null)
        return;
      if (corrente == null)
        setTipo((int)norma["tipi"][0]["id"]);
      else
      {
        tipo = (int)corrente["tipo"];
        personalizzata = (string)corrente["personalizzata"];
        valori = (JObject)corrente["valori"];
      }
    }

    internal static string Cartella
    {
      get { return Path.Combine(CDProjectManager.Utils().GetCDPath(), "Normative"); }
    }

    internal static JObject Leggi(string file)
    {
      string f = Path.Combine(Cartella, file);
      // A missing file reads as an empty object, so later lookups yield null instead of throwing.
      return File.Exists(f) ? JObject.Parse(File.ReadAllText(f)) : new JObject();
    }

    private static void Scrivi(string file, JObject o)
    {
      File.WriteAllText(Path.Combine(Cartella, file), o.ToString());
    }

    private JArray Definizione(int id)
    {
      // The null-conditional stops the whole chain, so an invalid standard returns null here, the
      // same as an unknown code.
      return norma?["dati"].Cast<JArray>().FirstOrDefault(d => (int)d[0] == id);
    }

    private JObject Tipo()
    {
      // First throws when the current type id is not among the ids in "tipi", so tipo must come
      // from that list.
      return norma["tipi"].Cast<JObject>().First(t => (int)t["id"] == tipo);
    }

    public bool isValido()
    {
      return norma != null;
    }

    public object getCopia()
    {
      // valori is deep-cloned so that edits to the copy leave this object alone; the standard
      // object itself is shared.
      return new CNorma(null, null) { norma = norma, tipo = tipo, personalizzata = personalizzata, valori = (JObject)valori.DeepClone() };
    }

    public int isA(int genere)
    {
      return norma != null && (int)norma["genere"] == genere ? 1 : 0;
    }

    public void liberaPtr()
    {
      norma = null;
    }

    public bool isPtrEqual(ICDObjectMgd altro)
    {
      return ReferenceEquals(this, altro);
    }

    public void setTipo(int tipo)
    {
      setTipo(tipo, "");
    }

    public void setTipo(int tipo, string personalizzata)
    {
      this.tipo = tipo;
      this.personalizzata = personalizzata;
      valori = new JObject();
      foreach (JArray d in norma["dati"])
        valori[d[0].ToString()] = Tipo()["valori"]?[d[0].ToString()] ?? d[4];
      if (personalizzata != "")
        valori.Merge(Leggi("Personalizzate.json")[norma["id"].ToString()]?[tipo.ToString()]?[personalizzata]);
    }

    public ArrayList getLISTATIPI()
    {
      ArrayList tipi = new ArrayList();
      foreach (JObject t in norma["tipi"])
        tipi.Add(new DatoMgd { intero = (int)t["id"], stringa = (string)t["nome"] });
      return tipi;
    }

    public ArrayList getLISTATIPIPersonalizzati(int tipo)
    {
      ArrayList nomi = new ArrayList();
      if (Leggi("Personalizzate.json")[norma["id"].ToString()]?[tipo.ToString()] is JObject p)
        foreach (JProperty v in p.Properties())
          nomi.Add(new DatoMgd { stringa = v.Name });
      return nomi;
    }

    // 5 nome della personalizzazione, 100 codice della norma, 101 tipo, -994 immagine di esempio;
    // i dati: 1-99 testo, 100-999 intero, da 1000 reale; restituisce i flag (32 elencato, 4 sola lettura)
    public int getDato(int id, DatoMgd dato)
    {
      // These special codes are answered before the definitions are searched; they return no
      // flags.
      switch (id)
      {
        case 5: dato.stringa = personalizzata; return 0;
        case 100: dato.intero = (int)norma["id"]; return 0;
        case 101: dato.intero = tipo; return 0;
        case -994: dato.stringa = Path.Combine(Cartella, (string)Tipo()["esempio"]); return 0;
      }
      JArray d = Definizione(id);
      if (d == null)
        return 0;
      JToken v = valori[id.ToString()];
      if (id < 100)
        dato.stringa = (string)v;
      else if (id < 1000)
        dato.intero = (int)v;
      else
        dato.reale = (double)v;
      return (int)d[3];
    }

    // 2 descrizione, 4 unità di misura, 5 valore (i reali con i decimali dati, col punto)
    public string getDescrizioneDato(int id, int campo, int decimali)
    {
      JArray d = Definizione(id);
      if (d == null)
        return "";
      // campo 2 reads column 1 (description) and campo 4 reads column 2 (unit). Any other campo
      // returns the value.
      if (campo == 2 || campo == 4)
        return (string)d[campo / 2];
      JToken v = valori[id.ToString()];
      if (id < 1000)
        return v.ToString();
      if (decimali < 0)
        return ((double)v).ToString(CultureInfo.CurrentCulture);
      // Example: 3.5 with 2 decimals gives "3.50". A negative decimals count instead uses the
      // current culture with no fixed digits.
      return ((double)v).ToString("F" + decimali, CultureInfo.InvariantCulture);
    }

    public string getDescrizioneDato(int id, int campo)
    {
      return getDescrizioneDato(id, campo, -1);
    }

    // modo 0 con il dato 5: nuova personalizzazione (nome libero del tipo, se non dato);
    // 0 se il dato non c'è o è di sola lettura
    public int setDato(DatoMgd dato, int modo)
    {
      if (dato.tipo == 5 && modo == 0)
      {
        // An empty or taken name is replaced by "Personalizzata 1", "Personalizzata 2" and so on
        // until a name is unused. Example: with "Personalizzata 1" already saved, an empty name
        // ends as "Personalizzata 2". Only the name changes here; the values are stored later by
        // SalvaPersonalizzata.
        for (int n = 1; dato.stringa == "" || getLISTATIPIPersonalizzati(tipo).Cast<DatoMgd>().Any(p => p.stringa == dato.stringa); n++)
          dato.stringa = "Personalizzata " + n;
        personalizzata = dato.stringa;
        return 1;
      }
      JArray d = Definizione(dato.tipo);
      // Bit 4 of the flags marks a read-only datum, which is refused.
      if (d == null || ((int)d[3] & 4) == 4)
        return 0;
      string k = dato.tipo.ToString();
      if (dato.tipo < 100)
        valori[k] = dato.stringa;
      else if (dato.tipo < 1000)
        valori[k] = dato.intero;
      else
        valori[k] = dato.reale;
      return 1;
    }

    public int setDato(DatoMgd dato)
    {
      return setDato(dato, 1);
    }

    // i dati elencati, tranne le corsie (103, 104 e da 10000), col tipo di editor (4 testo, 2 intero, 3 reale)
    public int getCodici(ArrayList codici, out IParametri parametri, int richiedente)
    {
      parametri = null;
      foreach (JArray d in norma["dati"])
      {
        int id = (int)d[0];
        if (((int)d[3] & 32) == 32 && id != 103 && id != 104 && id < 10000)
          codici.Add(new DatoMgd(id < 100 ? 4 : id < 1000 ? 2 : 3) { intero = id, stringa = (string)d[2] == "" ? (string)d[1] : d[1] + " [" + d[2] + "]" });
      }
      return codici.Count;
    }

    // 1 salva la personalizzazione corrente, 0 la salva come nuova (il nome è già dato da setDato)
    public int SalvaPersonalizzata(int modo)
    {
      if (personalizzata == "")
        return 0;
      JObject p = Leggi("Personalizzate.json");
      string n = norma["id"].ToString(), t = tipo.ToString();
      // The standard and type levels are created when missing. A variant with the same name is
      // overwritten.
      p[n] ??= new JObject();
      p[n][t] ??= new JObject();
      p[n][t][personalizzata] = valori.DeepClone();
      Scrivi("Personalizzate.json", p);
      return 1;
    }

    public int setCNorma_Corrente()
    {
      JObject c = Leggi("Correnti.json");
      // Correnti.json keeps one entry per kind (genere). The snapshot of values stored here is
      // what the factory later passes back to the constructor.
      c[norma["genere"].ToString()] = new JObject { ["norma"] = norma["id"], ["tipo"] = tipo, ["personalizzata"] = personalizzata, ["valori"] = valori.DeepClone() };
      Scrivi("Correnti.json", c);
      return 1;
    }
  }
}
