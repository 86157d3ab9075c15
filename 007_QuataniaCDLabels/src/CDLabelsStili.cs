/*
 * Keeps the label styles of one folder in memory and on disk, one XML file per style named after
 * the style, and exposes them as a grid table. A dictionary remembers each style's file so that a
 * renamed style can drop its old file. Modificato is raised only when the list gains or loses a
 * style, not when an existing style is rewritten.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using Quatania.CDTranslatorMgd;
using Quatania.GenericDatoMgd;
using Quatania.GenericForms;

namespace Quatania.CDLabels
{
  // gli stili della cartella, un file <nome>.xml ciascuno
  internal class CDLabelsStili : ICDLabels_Observable
  {
    private static readonly XmlSerializer xml = new XmlSerializer(typeof(CDStileEtichette));
    private readonly string cartella;
    private readonly List<CDStileEtichette> stili = new List<CDStileEtichette>();
    // il file da cui lo stile è stato letto o in cui è stato scritto
    private readonly Dictionary<CDStileEtichette, string> files = new Dictionary<CDStileEtichette, string>();

    public event EventHandler Modificato;

    public CDLabelsStili(string cartella)
    {
      this.cartella = cartella;
      // The list starts in case-insensitive file name order; an unreadable or malformed file
      // throws out of the constructor.
      string[] nomi = Directory.GetFiles(cartella, "*.xml");
      Array.Sort(nomi, StringComparer.OrdinalIgnoreCase);
      foreach (string f in nomi)
        using (StreamReader r = new StreamReader(f))
        {
          CDStileEtichette s = (CDStileEtichette)xml.Deserialize(r);
          stili.Add(s);
          files[s] = f;
        }
    }

    // 0 anche se un altro stile ha lo stesso nome (lo stesso file)
    public int Salva(IDatiRecord stile)
    {
      CDStileEtichette s = (CDStileEtichette)stile;
      // Renaming "Ponte" to "Viadotto" writes Viadotto.xml and then deletes Ponte.xml, because the
      // remembered path differs. A change of case only deletes nothing, since the path comparison
      // ignores case.
      string f = Path.Combine(cartella, s.Nome + ".xml");
      if (stili.Exists(x => x != s && string.Equals(x.Nome, s.Nome, StringComparison.OrdinalIgnoreCase)))
        return 0;
      try
      {
        using (StreamWriter w = new StreamWriter(f))
          xml.Serialize(w, s);
        if (files.TryGetValue(s, out string vecchio) && !string.Equals(vecchio, f, StringComparison.OrdinalIgnoreCase))
          File.Delete(vecchio);
      }
      catch (Exception)
      {
        return 0;
      }
      files[s] = f;
      // An existing style returns here without Modificato; only its first save adds it to the list
      // and notifies observers.
      if (stili.Contains(s))
        return 1;
      stili.Add(s);
      Modificato?.Invoke(this, EventArgs.Empty);
      return 1;
    }

    public int Remove(IDatiRecord record)
    {
      CDStileEtichette s = (CDStileEtichette)record;
      // Returns 0 for a style that is not in the list. Otherwise its file is deleted, liberaPtr is
      // called and observers are notified.
      if (!stili.Remove(s))
        return 0;
      if (files.TryGetValue(s, out string f))
        File.Delete(f);
      files.Remove(s);
      s.liberaPtr();
      Modificato?.Invoke(this, EventArgs.Empty);
      return 1;
    }

    public void liberaRisorse()
    {
      foreach (CDStileEtichette s in stili)
        s.liberaPtr();
      stili.Clear();
      files.Clear();
    }

    public int getCodiciRecord(ArrayList arrayCodiciMgd, out IParametri parametriMgd, int cmd)
    {
      IDizionarioMgd diz = IDizionarioFactoryMgd.getFactory().getDizionario("Quatania.CDLabels.dll");
      CDStileEtichette campione = new CDStileEtichette();
      // Declares six columns in this order. PASSO and ALTEZZA get tipo 2 and the others get 1, and
      // each entry's text is the translated description taken from a blank sample style. The count
      // returned includes anything already in the list.
      foreach (int c in new[] { CDStileEtichette.NOME, CDStileEtichette.PASSO, CDStileEtichette.DESCRIZIONE, CDStileEtichette.ALTEZZA, CDStileEtichette.PREFISSO, CDStileEtichette.LAYER })
        arrayCodiciMgd.Add(new DatoMgd { tipo = c == CDStileEtichette.PASSO || c == CDStileEtichette.ALTEZZA ? 2 : 1, intero = c, stringa = diz.TrMsg(campione.getDescrizioneDato(c, 0)) });
      parametriMgd = null;
      return arrayCodiciMgd.Count;
    }

    public int getCodiciRecord(ArrayList arrayCodici) { return getCodiciRecord(arrayCodici, out IParametri p, 0); }
    public int getCodiciRecord(ArrayList arrayCodici, out IParametri parametri) { return getCodiciRecord(arrayCodici, out parametri, 0); }
    /// <summary>
    /// Returns null, so the grid cannot add rows by itself; new styles enter through Salva.
    /// </summary>
    public IDatiRecord addNew(IDatiRecord beforeThis) { return null; }
    public IDatiRecord addNew() { return null; }
    public int getTipo() { return (int)CDFoundationMix.ICDObjectMgd.CdInterfaceTypes.CD_IINTF_STILE_ETICHETTE; }
    public int getDato(int tipo_dato, DatoMgd datoMgd) { return 0; }
    public int setDato(DatoMgd dato) { return 0; }
    /// <summary>
    /// Enumerates a copy of the list, so the list may change while a caller walks through it.
    /// </summary>
    public IEnumerator GetEnumerator() { return stili.ToArray().GetEnumerator(); }
    public string getDescrizioneTable() { return "Stili etichette"; }
  }
}
