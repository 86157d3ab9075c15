using System.Collections;
using Quatania.CDEngineeringMix.DatoMix;
using Quatania.CDFoundationMix;
using Quatania.GenericDatoMgd;
using Quatania.GenericForms;

namespace Quatania.CDEngineeringMix.Norma
{
  /// <summary>
  /// A road or railway design standard at one of its types and custom variants. getDato returns
  /// the flags of a datum (32 listed, 4 read-only); 5 is the variant name, 100 the standard, 101
  /// the type, -994 the example picture; 1-99 texts, 100-999 integers, from 1000 reals.
  /// </summary>
  public interface INormaMgd : ICDObjectMgd, IDatiDictionary, IDatiComplex
  {
    event DatoEventHandler DatoChanged;

    string getDescrizioneDato(int tipo_dato, int tipo_descrizione, int decimali);
    int setDato(DatoMgd dato, int modo);
    void setTipo(int tipo);
    void setTipo(int tipo, string personalizzata);
    ArrayList getLISTATIPI();
    ArrayList getLISTATIPIPersonalizzati(int tipo);
    int SalvaPersonalizzata(int modo);
    int setCNorma_Corrente();
  }
}
