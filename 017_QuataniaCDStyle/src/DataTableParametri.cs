/*
 * Placeholder parameters object that DataTableProcedure.getCodiciRecord returns along with the
 * column headers. Every IParametri member except isAllowed returns 0, an empty string or a null
 * out value, or does nothing, and the object stores no state.
 */
using Quatania.GenericDatoMgd;
using System.Collections;

namespace Quatania.CDStyle
{
    public class DataTableParametri : IParametri
    {
        #region IParametri Members

        /// <summary>
        /// Both code queries report no codes and hand back no parameters object.
        /// </summary>
        public int getAllCodici(ArrayList arrayCodiciMgd, out IParametri parametri)
        {
            parametri = null;
            return 0;
        }

        public int getCodici(ArrayList arrayCodici, out IParametri parametri)
        {
            parametri = null;
            return 0;
        }

        public int getDato(int tipo_dato, DatoMgd datoMgd)
        {
            return 0;
        }

        public string getDescrizioneDato(int tipo_dato)
        {
            return "";
        }

        public string getDescrizioneDato(int tipo_dato, int tipo_descrizione)
        {
            return "";
        }

        public string getDescrizioneDato(int tipo_dato, int tipo_descrizione, int decimali)
        {
            return "";
        }

        public string getDescrizioneTipo()
        {
            return "";
        }

        public int getElencoCodici(int tipo_CDatoRES, ArrayList arrayCodici)
        {
            return 0;
        }

        public int getTipo()
        {
            return 0;
        }

        public int isA(int tipo)
        {
            return 0;
        }

        /// <summary>
        /// Answers 0 for the codes 0, 3 and 4 and 1 for every other code; e.g. isAllowed(3) is 0
        /// and isAllowed(1) is 1. This is the only member whose result depends on its input.
        /// </summary>
        public int isAllowed(int enumallowed)
        {
            if(3 == enumallowed ||
                0 == enumallowed ||
                4 == enumallowed)
            {
                return 0;
            }
            return 1;
        }

        public int isValido()
        {
            return 0;
        }

        public void liberaPtr()
        {
           
        }

        public int setDato(DatoMgd dato)
        {
            return 0;
        }

        public int setDato(DatoMgd dato, int ricalcola_tutto)
        {
            return 0;
        }

        public int setDatoAt(int index, DatoMgd datoMgd)
        {
            return 0;
        }

        #endregion
    }
}
