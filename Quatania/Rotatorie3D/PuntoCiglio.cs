using System.Globalization;
using Quatania.CDFoundationMix.Group;
using Quatania.GenericDatoMgd;
using Quatania.GenericForms;

namespace Quatania.Rotatorie3D
{
  /// <summary>
  /// A point of a ciglio's group: its progressive and its value (height, or cross slope in % in the
  /// slope group); in the reference group also the ciglio's height there and the difference.
  /// It is the group member, the grid record and the chart point's tag at once.
  /// </summary>
  public class PuntoCiglio : IPuntoCiglio, IDatiRecord, IDatiComplex, IGroupMember
  {
    internal readonly GruppoPunti gruppo;
    internal double prog;
    internal double valore;
    internal double quotaCiglio;

    internal PuntoCiglio(GruppoPunti _gruppo, double _prog, double _valore)
    {
      gruppo = _gruppo;
      prog = _prog;
      valore = _valore;
    }

    private int codiceValore { get { return gruppo.tipoCalcolo == DatiConst.TIPO_CALCOLO_PENDENZA ? DatiConst.PENDENZA : DatiConst.QUOTA; } }

    public int getDato(int tipo_dato, DatoMgd dato)
    {
      if (tipo_dato == DatiConst.PROG)
        dato.reale = prog;
      else if (tipo_dato == codiceValore)
        dato.reale = valore;
      else if (gruppo.tipoCalcolo == DatiConst.TIPO_CALCOLO_VERIFICA && tipo_dato == DatiConst.QUOTA_CIGLIO)
        dato.reale = quotaCiglio;
      else if (gruppo.tipoCalcolo == DatiConst.TIPO_CALCOLO_VERIFICA && tipo_dato == DatiConst.DIFF_QUOTA)
        dato.reale = quotaCiglio - valore;
      else
        return 0;
      return DatiConst.DATIFOUNDCOMPILED;
    }

    // la progressiva resta sul ciglio; i valori calcolati non si scrivono
    public int setDato(DatoMgd dato)
    {
      if (!string.IsNullOrEmpty(dato.stringa) && !double.TryParse(dato.stringa, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.CurrentCulture, out double letto))
        return 0;
      if (dato.tipo == DatiConst.PROG)
      {
        if (dato.reale < 0 || dato.reale > gruppo.ciglio.getLunghezza() + 1e-9)
          return 0;
        prog = dato.reale;
      }
      else if (dato.tipo == codiceValore)
        valore = dato.reale;
      else
        return 0;
      gruppo.Cambiato(this, dato);
      return 1;
    }

    public int getCDIstanceType()
    {
      return gruppo.getTipo();
    }

    // un punto nuovo va dopo l'ultimo, col valore che il ciglio ha lì
    public void inizializza(ICiglio3D ciglio, bool daCiglio)
    {
      Ciglio3D c = (Ciglio3D)ciglio;
      prog = 0;
      foreach (PuntoCiglio p in gruppo.punti)
        if (p != this && p.prog > prog)
          prog = p.prog;
      valore = !daCiglio ? 0 : gruppo.tipoCalcolo == DatiConst.TIPO_CALCOLO_PENDENZA ? c.Interpola(gruppo, prog, 0) : c.Quota(prog);
    }

    public object getContenuto() { return this; }

    public string getDescrizioneDato(int tipo_dato, int tipo_descrizione)
    {
      DatoMgd d = new DatoMgd();
      if (getDato(tipo_dato, d) == 0)
        return "";
      return d.reale.ToString(tipo_dato == DatiConst.PENDENZA ? "F2" : "F3", CultureInfo.CurrentCulture);
    }

    public string getDescrizioneTipo() { return gruppo.getDescrizioneTable(); }
    public int getTipo() { return gruppo.getTipo(); }
    public string getDescrizioneRecord() { return getDescrizioneDato(DatiConst.PROG, 1); }
    public int moveAfter(IDatiRecord target) { return 0; }
  }
}
