/*
 * Feeds a combo with a list of names, numbering them from 1 in tipo as getLista appends them;
 * SerieDataDictionary builds one from its line-type names. getDato and setDato change nothing and
 * return 1.
 */
using System.Collections;
using System.Collections.Generic;
using Quatania.CDChartControl;
using Quatania.GenericForms;
using Quatania.GenericDatoMgd;
using Quatania.CDTranslatorMgd;

namespace Quatania.CDStyle
{
    public class PropertyLineTypeCombo : ICombo, IDatiComplex
    {
        /// <summary>
        /// Starts empty, so an instance from the parameterless constructor lists nothing; the other
        /// constructor keeps the caller's list itself, not a copy.
        /// </summary>
        List<string> _names = new List<string>();

        public PropertyLineTypeCombo() { }

        public PropertyLineTypeCombo(List<string> names)
        {
            this._names = names;
        }

        public int getLista(ArrayList items)
        {
            int index = 1;
            foreach (var name in _names)
            {
                DatoMgd datoMgd = new DatoMgd();
                datoMgd.stringa = name;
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
