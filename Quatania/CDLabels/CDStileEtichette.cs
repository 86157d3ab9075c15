using System;
using System.Globalization;
using System.IO;
using Quatania.CADFactoryMgd;
using Quatania.CADInterfaceMgd;
using Quatania.CDEngineeringMix.Tracciato;
using Quatania.CDFoundationMix;
using Quatania.GenericDatoMgd;
using Quatania.GenericForms;

namespace Quatania.CDLabels
{
  /// <summary>
  /// A label style: texts Prefisso + chainage every Passo metres along an alignment (at the
  /// multiples of Passo), Altezza high, on Layer, turned as the alignment. Stored as an XML file
  /// in the styles folder; shown in a grid as a record with the codes NOME..LAYER.
  /// </summary>
  public class CDStileEtichette : CDObject, IDatiRecord
  {
    public const int NOME = 2, PASSO = 3, DESCRIZIONE = 4, ALTEZZA = 5, PREFISSO = 6, LAYER = 7;

    public string Nome { get; set; } = "";
    public double Passo { get; set; } = 50;
    public string Descrizione { get; set; } = "";
    public double Altezza { get; set; } = 2.5;
    public string Prefisso { get; set; } = "Pk ";
    public string Layer { get; set; } = "CD-ETICHETTE";

    public CDStileEtichette()
    {
      classe = (int)ICDObjectMgd.CdInterfaceTypes.CD_IINTF_STILE_ETICHETTE;
    }

    public int getDato(int tipo_dato, DatoMgd datoMgd)
    {
      switch (tipo_dato)
      {
        case NOME: datoMgd.stringa = Nome; break;
        case DESCRIZIONE: datoMgd.stringa = Descrizione; break;
        case PREFISSO: datoMgd.stringa = Prefisso; break;
        case LAYER: datoMgd.stringa = Layer; break;
        case PASSO: datoMgd.reale = Passo; break;
        case ALTEZZA: datoMgd.reale = Altezza; break;
        default: return 0;
      }
      return 1;
    }

    // 0 se il valore non va: nome vuoto o non valido come nome di file, layer vuoto, passo o
    // altezza non positivi
    public int setDato(DatoMgd dato)
    {
      string s = (dato.stringa ?? "").Trim();
      switch (dato.tipo)
      {
        case NOME:
          if (s == "" || s.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
            return 0;
          Nome = s;
          break;
        case LAYER:
          if (s == "")
            return 0;
          Layer = s;
          break;
        case DESCRIZIONE: Descrizione = dato.stringa ?? ""; break;
        case PREFISSO: Prefisso = dato.stringa ?? ""; break;
        case PASSO:
        case ALTEZZA:
          if (!(dato.reale > 0))
            return 0;
          if (dato.tipo == PASSO) Passo = dato.reale; else Altezza = dato.reale;
          break;
        default: return 0;
      }
      return 1;
    }

    // tipo_descrizione 0: il dato; altrimenti il suo valore come testo
    public string getDescrizioneDato(int tipo_dato, int tipo_descrizione)
    {
      DatoMgd d = new DatoMgd(tipo_dato);
      if (getDato(tipo_dato, d) == 0)
        return "";
      if (tipo_descrizione == 0)
        return new[] { "", "", "Nome", "Passo [m]", "Descrizione", "Altezza testo", "Prefisso", "Layer" }[tipo_dato];
      return tipo_dato == PASSO || tipo_dato == ALTEZZA ? d.reale.ToString(CultureInfo.CurrentCulture) : d.stringa;
    }

    public string getDescrizioneTipo() { return "Stile etichette"; }
    public int getTipo() { return classe; }
    public string getDescrizioneRecord() { return Nome; }
    public int moveAfter(IDatiRecord target) { return 0; }

    // disegna le etichette lungo il tracciato: il numero di testi, 0 se l'entità non è un tracciato
    public int Etichetta(IEntityIDMgd idTracciato)
    {
      CDTracciato t = idTracciato == null ? null : CDTracciato.Carica(idTracciato);
      if (t == null)
        return 0;
      DatoMgd ini = new DatoMgd(22153), fin = new DatoMgd(22154);
      t.getDato(ini);
      t.getDato(fin);
      int n = 0;
      for (long k = (long)Math.Ceiling(ini.reale / Passo - 1e-9); k * Passo <= fin.reale + 1e-9; k++)
      {
        double pk = k * Passo;
        t.PuntoAProg(Math.Min(pk, fin.reale), out Point3DMgd p, out double azimut);
        CADDatoArrayMgd dati = new CADDatoArrayMgd { { 8, Layer }, { 10, p }, { 1, Prefisso + pk.ToString("0.00", CultureInfo.InvariantCulture) }, { 40, Altezza }, { 50, azimut * 180 / Math.PI } };
        if (CADFactory.GetEntityUtils().DrawEntity(out IEntityIDMgd id, (int)CdGraphTypesMgd.CD_TEXT, dati, null) == 1)
          n++;
      }
      return n;
    }
  }
}
