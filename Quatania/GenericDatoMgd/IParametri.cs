/*
 * Declares how the parameters that come with a list of codes are read and changed. Codes are
 * listed into a caller's ArrayList, and each datum is read into or written from a DatoMgd chosen
 * by its kind. Data and the type are also described as text.
 */
using System.Collections;

namespace Quatania.GenericDatoMgd
{
  /// <summary>Parameters that come with a list of codes.</summary>
  public interface IParametri
  {
    int getAllCodici(ArrayList arrayCodiciMgd, out IParametri parametri);
    int getCodici(ArrayList arrayCodici, out IParametri parametri);
    int getElencoCodici(int tipo_CDatoRES, ArrayList arrayCodici);
    int getDato(int tipo_dato, DatoMgd datoMgd);
    string getDescrizioneDato(int tipo_dato);
    string getDescrizioneDato(int tipo_dato, int tipo_descrizione);
    string getDescrizioneDato(int tipo_dato, int tipo_descrizione, int decimali);
    string getDescrizioneTipo();
    int getTipo();
    int isA(int tipo);
    int isAllowed(int enumallowed);
    int isValido();
    void liberaPtr();
    int setDato(DatoMgd dato);
    int setDato(DatoMgd dato, int ricalcola_tutto);
    int setDatoAt(int index, DatoMgd datoMgd);
  }
}
