/*
 * Holds the settings shared by a set of sight-distance checks (obstacle layer, driver offset,
 * step) together with the checks, runs them all on one alignment, and stores the whole scenario as
 * XML. Each check reads Passo, Offset and LayerOstacoli from the scenario that calcola passes to
 * it. copia makes an independent copy by serializing to a string and reading it back, so the copy
 * holds only what XML serialization carries: public fields and read-write properties.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using Quatania.CDEngineeringMix.Tracciato;
using Quatania.CDFoundationMix;

namespace Quatania.CDEngineeringMix.Visibilita
{
  /// <summary>A scenario of sight-distance checks, written and read as XML.</summary>
  public class CDScenarioVerifica : CDObject, IScenarioVerifica
  {
    /// <summary>
    /// One serializer built once for the type and used by salva, Carica and copia.
    /// </summary>
    private static readonly XmlSerializer xml = new XmlSerializer(typeof(CDScenarioVerifica));

    public string NomeTracciato { get; set; }
    public string LayerOstacoli { get; set; } = "OSTACOLI";
    public double Offset { get; set; } = 1.5;
    public double Passo { get; set; } = 10;
    public List<CDCalcoloVisibilita> Calcoli = new List<CDCalcoloVisibilita>();

    public int getNumCalcoli() { return Calcoli.Count; }

    public ICalcoloVisibilitaVerifica getCalcolo(int i) { return Calcoli[i]; }

    public ICalcoloVisibilitaVerifica aggiungiCalcolo(string nome, double pkIni, double pkFin, double distanza)
    {
      CDCalcoloVisibilita c = new CDCalcoloVisibilita { Nome = nome, PkIniziale = pkIni, PkFinale = pkFin, Distanza = distanza };
      Calcoli.Add(c);
      return c;
    }

    public void rimuoviCalcolo(ICalcoloVisibilitaVerifica calcolo)
    {
      // A check of another class casts to null, and nothing is removed.
      Calcoli.Remove(calcolo as CDCalcoloVisibilita);
    }

    public int calcola(ITracciato tracciato)
    {
      int n = 0;
      foreach (CDCalcoloVisibilita c in Calcoli)
        n += c.calcola(tracciato, this);
      return n;
    }

    public int salva(string file)
    {
      try
      {
        using (StreamWriter w = new StreamWriter(file))
          xml.Serialize(w, this);
        return 1;
      }
      catch (Exception)
      {
        // Any failure while opening or writing the file gives 0 instead of an exception.
        return 0;
      }
    }

    // null se il file non si legge
    public static CDScenarioVerifica Carica(string file)
    {
      try
      {
        using (StreamReader r = new StreamReader(file))
          return (CDScenarioVerifica)xml.Deserialize(r);
      }
      catch (Exception)
      {
        return null;
      }
    }

    public IScenarioVerifica copia()
    {
      StringWriter w = new StringWriter();
      xml.Serialize(w, this);
      return (CDScenarioVerifica)xml.Deserialize(new StringReader(w.ToString()));
    }
  }
}
