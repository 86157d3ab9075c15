using System.Collections;
using Quatania.GenericDatoMgd;

namespace Quatania.GenericForms
{
  /// <summary>Data read and written by code: getDato returns the field's flags (0 = none).</summary>
  public interface IDatiComplex
  {
    int getDato(int tipo_dato, DatoMgd datoMgd);
    int setDato(DatoMgd dato);
  }

  /// <summary>
  /// Data shown field by field: getCodici lists the fields (DatoMgd: intero = code, stringa =
  /// description, tipo = editor kind, cdObj = ICombo of the choices).
  /// </summary>
  public interface IDatiDictionary
  {
    int getCodici(ArrayList arrayCodici, out IParametri parametri, int richiedente);
    string getDescrizioneDato(int tipo_dato, int tipo_descrizione);
  }

  /// <summary>Choices of a field: DatoMgd with stringa = text, tipo = 1-based index.</summary>
  public interface ICombo
  {
    int getLista(ArrayList items);
  }

  public interface IDatiRecord
  {
    string getDescrizioneDato(int tipo_dato, int tipo_descrizione);
    string getDescrizioneTipo();
    int getTipo();
    int getDato(int tipo_dato, DatoMgd datoMgd);
    int setDato(DatoMgd dato);
    string getDescrizioneRecord();
    int moveAfter(IDatiRecord target);
  }

  public interface IDatiTable
  {
    int Remove(IDatiRecord record);
    IDatiRecord addNew(IDatiRecord beforeThis);
    IDatiRecord addNew();
    int getCodiciRecord(ArrayList arrayCodici);
    int getCodiciRecord(ArrayList arrayCodici, out IParametri parametri);
    int getCodiciRecord(ArrayList arrayCodiciMgd, out IParametri parametriMgd, int cmd);
    int getTipo();
    int getDato(int tipo_dato, DatoMgd datoMgd);
    int setDato(DatoMgd dato);
    IEnumerator GetEnumerator();
    string getDescrizioneTable();
  }
}
