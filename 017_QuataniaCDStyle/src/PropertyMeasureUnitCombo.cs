/*
 * Offers a two-entry unit combo whose labels come from the dictionary obtained for
 * "CDStyleControl.dll": tipo 1 for the translated "Metri", tipo 2 for the translated
 * "Kilometri/ora". getDato and setDato change nothing and return 1.
 */
using System.Collections;
using Quatania.CDChartControl;
using Quatania.GenericForms;
using Quatania.GenericDatoMgd;
using Quatania.CDTranslatorMgd;

namespace Quatania.CDStyle
{
    public class PropertyMeasureUnitCombo : ICombo, IDatiComplex
    {
        /// <summary>
        /// Fetched once when the instance is built, so every getLista call reuses the same
        /// dictionary.
        /// </summary>
        private IDizionarioMgd _diz = (IDizionarioMgd)IDizionarioFactoryMgd.getFactory().getDizionario("CDStyleControl.dll");

        public int getLista(ArrayList items)
        {
            DatoMgd datoMgd = new DatoMgd();
            datoMgd.stringa = _diz.TrMsg("Metri");
            datoMgd.tipo = 1;
            items.Add(datoMgd);
            datoMgd = new DatoMgd();
            datoMgd.stringa = _diz.TrMsg("Kilometri/ora");
            datoMgd.tipo = 2;
            items.Add(datoMgd);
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
