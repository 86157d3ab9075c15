/*
 * Feeds a combo with the strings passed to the constructor: getLista appends one DatoMgd per
 * string, with the text in stringa and its 1-based position in tipo. getDato and setDato change
 * nothing and return 1, as getLista does.
 */
using System.Collections;
using Quatania.CDChartControl;
using Quatania.GenericForms;
using Quatania.GenericDatoMgd;
using Quatania.CDTranslatorMgd;

namespace Quatania.CDStyle
{
    public class PropertyChartTextCombo : ICombo, IDatiComplex
    {
        string[] _comboList;

        public PropertyChartTextCombo() { }

        public PropertyChartTextCombo(string[] comboList)
        {
            this._comboList = comboList;
        }

        public int getLista(ArrayList items)
        {
            DatoMgd datoMgd = null;
            // Numbering starts at 1, so {"A","B"} gives A tipo 1 and B tipo 2.
            int index = 1;
            foreach (var combo in _comboList)
            {
                datoMgd = new DatoMgd();
                datoMgd.stringa = combo;
                datoMgd.tipo = index++;
                items.Add(datoMgd);
            }
            return 1;
        }
        public int getDato(int tipo_dato, DatoMgd datoMgd)
        {
            return 1;
        }
        public int setDato(DatoMgd dato)
        {
            return 1;
        }
    }
}
