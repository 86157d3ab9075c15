using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using Quatania.GenericDatoMgd;

namespace Quatania.CDEngineeringMix.Norma
{
  /// <summary>The design standards of Normative\Normative.json, by kind (genere 999 roads, -1 railways).</summary>
  public class INormaFactoryMgd
  {
    private static readonly INormaFactoryMgd factory = new INormaFactoryMgd();

    public static INormaFactoryMgd getFactory(int tipo)
    {
      return factory;
    }

    public static ArrayList LeggiElencoNormeStradali()
    {
      return Elenco((int)TIPONORMA.NORMA_GENERIC_STRADA);
    }

    public static ArrayList LeggiElencoNormeFerrovie()
    {
      return Elenco((int)TIPONORMA.NORMA_GENERIC_INVALIDO);
    }

    // DatoMgd: intero = codice della norma, stringa = nome
    private static ArrayList Elenco(int genere)
    {
      ArrayList elenco = new ArrayList();
      foreach (JObject n in Norme().Where(n => (int)n["genere"] == genere))
        elenco.Add(new DatoMgd { intero = (int)n["id"], stringa = (string)n["nome"] });
      return elenco;
    }

    private static IEnumerable<JObject> Norme()
    {
      return CNorma.Leggi("Normative.json")["norme"].Cast<JObject>();
    }

    // 999 e -1: la norma corrente stradale o ferroviaria (la prima del genere se non ancora impostata);
    // altrimenti la norma di quel codice al suo primo tipo; non valida se non c'è
    public object getNorma(int id)
    {
      JToken corrente = CNorma.Leggi("Correnti.json")[id.ToString()];
      JObject norma;
      if (id == (int)TIPONORMA.NORMA_GENERIC_STRADA || id == (int)TIPONORMA.NORMA_GENERIC_INVALIDO)
        norma = Norme().FirstOrDefault(n => (int)n["genere"] == id && (corrente == null || (int)n["id"] == (int)corrente["norma"]));
      else
        norma = Norme().FirstOrDefault(n => (int)n["id"] == id);
      return new CNorma(norma, corrente);
    }
  }
}
