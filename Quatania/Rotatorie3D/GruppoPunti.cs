/*
 * Holds the points of one calculation mode of one ciglio and shows them to the grids as a table.
 * Reading saved data fills the list through Aggiungi, which raises no event. Grid edits go through
 * addNew, Remove and PuntoCiglio.setDato, which call back Cambiato; these raise RecordAdded,
 * RecordRemoved and RecordChanged. The list keeps insertion order until Ordina sorts it by
 * progressive. The grids enumerate that list and take their columns from getCodiciRecord.
 */
using System.Collections;
using System.Collections.Generic;
using Quatania.CDFoundationMix.Group;
using Quatania.CDTranslatorMgd;
using Quatania.GenericDatoMgd;
using Quatania.GenericForms;

namespace Quatania.Rotatorie3D
{
  /// <summary>
  /// The points of one calculation mode of a ciglio: a group of PuntoCiglio that the grids show
  /// as a table; adding, changing or removing a point raises RecordAdded, RecordChanged,
  /// RecordRemoved.
  /// </summary>
  public class GruppoPunti : IGroup, IDatiTable
  {
    internal readonly Ciglio3D ciglio;
    internal readonly int tipoCalcolo;
    /// <summary>
    /// Shared with PuntoCiglio, which scans it in inizializza, and with Rotatoria3D, which reads
    /// and writes it as (prog, value) pairs in the 3D xdata.
    /// </summary>
    internal readonly List<PuntoCiglio> punti = new List<PuntoCiglio>();

    public event DatiTableEventHandler RecordAdded;
    public event DatiTableEventHandler RecordChanged;
    public event DatiTableEventHandler RecordRemoved;

    internal GruppoPunti(Ciglio3D _ciglio, int _tipoCalcolo)
    {
      ciglio = _ciglio;
      tipoCalcolo = _tipoCalcolo;
    }

    /// <summary>
    /// Appends without sorting or events, so loading stored points does not notify the grids.
    /// </summary>
    internal PuntoCiglio Aggiungi(double prog, double valore)
    {
      PuntoCiglio p = new PuntoCiglio(this, prog, valore);
      punti.Add(p);
      return p;
    }

    /// <summary>
    /// PuntoCiglio.setDato calls this only after a value is accepted. The DatoMgd passed on tells
    /// listeners which column changed.
    /// </summary>
    internal void Cambiato(PuntoCiglio p, DatoMgd dato)
    {
      RecordChanged?.Invoke(this, new DatiTableEventArgs(getTipo(), p, dato));
    }

    internal void Ordina()
    {
      // Ascending progressive. List.Sort is not stable, so the order of two points with the same
      // progressive is not kept.
      punti.Sort((a, b) => a.prog.CompareTo(b.prog));
    }

    public int getTipo()
    {
      // One type per mode, for example 5050 + TIPO_CALCOLO_PENDENZA (3) = 5053;
      // Rotatoria3D.ricalcola subtracts GRUPPO_PUNTI to get the mode back.
      return DatiConst.GRUPPO_PUNTI + tipoCalcolo;
    }

    public IEnumerator GetEnumerator()
    {
      return punti.GetEnumerator();
    }

    public int Remove(IDatiRecord record)
    {
      // A record that is null, not a PuntoCiglio or not in this list returns 0 and raises no
      // event.
      if (!punti.Remove(record as PuntoCiglio))
        return 0;
      RecordRemoved?.Invoke(this, new DatiTableEventArgs(getTipo(), record, new DatoMgd()));
      return 1;
    }

    public IDatiRecord addNew(IDatiRecord beforeThis)
    {
      // The new point starts at progressive 0 and value 0. It goes before beforeThis, or at the
      // end when beforeThis is null or not in the list.
      PuntoCiglio p = new PuntoCiglio(this, 0, 0);
      int i = punti.IndexOf(beforeThis as PuntoCiglio);
      punti.Insert(i < 0 ? punti.Count : i, p);
      RecordAdded?.Invoke(this, new DatiTableEventArgs(getTipo(), p, new DatoMgd()));
      return p;
    }

    public IDatiRecord addNew()
    {
      return addNew(null);
    }

    public int getCodiciRecord(ArrayList arrayCodici)
    {
      return getCodiciRecord(arrayCodici, out IParametri parametri, 0);
    }

    public int getCodiciRecord(ArrayList arrayCodici, out IParametri parametri)
    {
      return getCodiciRecord(arrayCodici, out parametri, 0);
    }

    // colonne: progressiva (con il bottone di scelta sul disegno), valore, calcolati della verifica
    public int getCodiciRecord(ArrayList arrayCodiciMgd, out IParametri parametriMgd, int cmd)
    {
      // Column titles are translated through this module's dictionary.
      IDizionarioMgd diz = IDizionarioFactoryMgd.getFactory().getDizionario("Rotatorie3D.dll");
      parametriMgd = null;
      arrayCodiciMgd.Add(new DatoMgd(CDGridControl.TIPO_BOTTONE) { intero = DatiConst.PROG, stringa = diz.TrMsg("Progressiva") });
      if (tipoCalcolo == DatiConst.TIPO_CALCOLO_PENDENZA)
        arrayCodiciMgd.Add(new DatoMgd(2) { intero = DatiConst.PENDENZA, stringa = diz.TrMsg("Pendenza %") });
      else
        arrayCodiciMgd.Add(new DatoMgd(2) { intero = DatiConst.QUOTA, stringa = diz.TrMsg("Quota") });
      if (tipoCalcolo == DatiConst.TIPO_CALCOLO_VERIFICA)
      {
        arrayCodiciMgd.Add(new DatoMgd(2) { intero = DatiConst.QUOTA_CIGLIO, stringa = diz.TrMsg("Quota ciglio") });
        arrayCodiciMgd.Add(new DatoMgd(2) { intero = DatiConst.DIFF_QUOTA, stringa = diz.TrMsg("Differenza") });
      }
      // Counts everything in the array, including items the caller added before.
      return arrayCodiciMgd.Count;
    }

    /// <summary>
    /// The table has no data of its own; both calls answer 0.
    /// </summary>
    public int getDato(int tipo_dato, DatoMgd datoMgd) { return 0; }
    public int setDato(DatoMgd dato) { return 0; }

    public string getDescrizioneTable()
    {
      return ciglio.getDescrizione();
    }

    public void liberaPtr()
    {
    }
  }
}
