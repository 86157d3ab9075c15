/*
 * Exposes a chart style as thirteen numbered fields (names, progressive range, legend and label
 * layers and styles, scales and steps) through the IDatiDictionary protocol. getCodici describes
 * the fields; layer and text-style fields get combos built from name lists supplied at
 * construction. getDato and getDescrizioneDato read the style's current values, and setDato writes
 * a value back, range-checking the scale and step fields and rejecting bad input by returning 0.
 * After an accepted write, OnStylePropertyChanged reports a short tag naming the kind of change,
 * or an empty tag for most fields.
 */
using Quatania.CDChartElements;
using Quatania.GenericDatoMgd;
using Quatania.GenericForms;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Quatania.CDStyle
{
    /// <summary>
    /// Holds no copies of the style's values; every read and write goes to the wrapped IChartStyle.
    /// </summary>
    public class StyleDataDictionary : IDatiDictionary, IDatiComplex
    {
        #region private members
        private IChartStyle _style;
        /// <summary>
        /// Starts as an empty list for the one-argument constructor; the three-argument one
        /// replaces it with the caller's list.
        /// </summary>
        private List<string> _layerNames = new List<string>();
        private CDTranslatorMgd.IDizionarioMgd _diz = (CDTranslatorMgd.IDizionarioMgd)CDTranslatorMgd.IDizionarioFactoryMgd.getFactory().getDizionario("CDStyleControl.dll");
        DatoMgd _dato = new DatoMgd();
        /// <summary>
        /// Feeds the combos for fields 6 and 9, as _layerNames feeds fields 5 and 8.
        /// </summary>
        private List<string> _textStyleNames = new List<string>();
        #endregion


        #region public members
        /// <summary>
        /// Uses empty layer and text style lists, so the combos for fields 5, 6, 8 and 9 start
        /// empty when built with this constructor.
        /// </summary>
        public StyleDataDictionary(IChartStyle style)
        {
            _style = style;
        }
        /// <summary>
        /// Stores the caller's list references without copying, so names added later appear in
        /// combos built by later getCodici calls. A null list makes getCodici throw when it calls
        /// ToArray.
        /// </summary>
        public StyleDataDictionary(IChartStyle style, List<string> layerNames, List<string> textStyleNames)
        {
            _style = style;
            _layerNames = layerNames;
            _textStyleNames = textStyleNames;
        }

        /// <summary>
        /// The argument is the tag set in setDato: "Name", "IniProg", "EndProg", "StepH" or an
        /// empty string.
        /// </summary>
        public delegate void StylePropertyChanged(string type);
        public event StylePropertyChanged OnStylePropertyChanged;
        #endregion

        #region IDatiDictionary Members

        /// <summary>
        /// Appends thirteen entries to the caller's list without clearing it. intero carries the
        /// field code used by the other three methods. tipo is 4 for text fields (1, 2, 5, 6, 8, 9)
        /// and 3 for the numeric fields, which getDato fills through reale. richiedente has no
        /// effect; the result is always 1 and parametri is null.
        /// </summary>
        public int getCodici(ArrayList arrayCodici, out IParametri parametri, int richiedente)
        {
            /*Codici disponibili
             * 1 Nome
             * 2 Titolo
             * 3 Prog iniziale
             * 4 Prog finale
             * 5 Layer legenda
             * 6 Stile legenda
             * 7 Altezza testi Legenda
             * 8 Layer etichette
             * 9 Stile etichette
             * 10 Scala X
             * 11 Scala X CAD (1: x)
             * 12 Passo ettometriche
             * 13 Max Delta Prog. Layout
             */
            DatoMgd d1 = new DatoMgd();
            d1.stringa = _diz.TrMsg("Nome");
            d1.tipo = 4;
            d1.intero = 1;
            arrayCodici.Add(d1);

            DatoMgd d2 = new DatoMgd();
            d2.stringa = _diz.TrMsg("Titolo");
            d2.tipo = 4;
            d2.intero = 2;
            arrayCodici.Add(d2);

            DatoMgd d3 = new DatoMgd();
            d3.stringa = _diz.TrMsg("Prog. iniziale");
            // tipo 3 marks the value as numeric: getDato and setDato move it through reale, not
            // stringa.
            d3.tipo = 3;
            d3.intero = 3;
            arrayCodici.Add(d3);

            DatoMgd d4 = new DatoMgd();
            d4.stringa = _diz.TrMsg("Prog. finale");
            d4.tipo = 3;
            d4.intero = 4;
            arrayCodici.Add(d4);

            DatoMgd d5 = new DatoMgd();
            d5.stringa = _diz.TrMsg("Layer legenda");
            d5.tipo = 4;
            d5.intero = 5;
            // ToArray takes a snapshot, so the combo keeps the names present at this call even if
            // the list changes afterwards.
            PropertyChartTextCombo p5 = new PropertyChartTextCombo(_layerNames.ToArray());
            d5.cdObj = p5;
            arrayCodici.Add(d5);

            DatoMgd d6 = new DatoMgd();
            d6.stringa = _diz.TrMsg("Stile legenda");
            d6.tipo = 4;
            d6.intero = 6;
            PropertyChartTextCombo p6 = new PropertyChartTextCombo(_textStyleNames.ToArray());
            d6.cdObj = p6;
            arrayCodici.Add(d6);

            DatoMgd d7 = new DatoMgd();
            d7.stringa = _diz.TrMsg("Altezza testi legenda");
            d7.tipo = 3;
            d7.intero = 7;
            arrayCodici.Add(d7);

            DatoMgd d8 = new DatoMgd();
            d8.stringa = _diz.TrMsg("Layer etichette");
            d8.tipo = 4;
            d8.intero = 8;
            PropertyChartTextCombo p8 = new PropertyChartTextCombo(_layerNames.ToArray());
            d8.cdObj = p8;
            arrayCodici.Add(d8);

            DatoMgd d9 = new DatoMgd();
            d9.stringa = _diz.TrMsg("Stile etichette");
            d9.tipo = 4;
            d9.intero = 9;
            PropertyChartTextCombo p9 = new PropertyChartTextCombo(_textStyleNames.ToArray());
            d9.cdObj = p9;
            arrayCodici.Add(d9);

            DatoMgd d10 = new DatoMgd();
            d10.stringa = _diz.TrMsg("Scala X");
            d10.tipo = 3;
            d10.intero = 10;
            arrayCodici.Add(d10);

            DatoMgd d11 = new DatoMgd();
            d11.stringa = _diz.TrMsg("Scala X CAD (1: x)");
            d11.tipo = 3;
            d11.intero = 11;
            arrayCodici.Add(d11);

            DatoMgd d12 = new DatoMgd();
            d12.stringa = _diz.TrMsg("Passo ettometriche");
            d12.tipo = 3;
            d12.intero = 12;
            arrayCodici.Add(d12);

            DatoMgd d13 = new DatoMgd();
            d13.stringa = _diz.TrMsg("Max Delta Prog. Layout");
            d13.tipo = 3;
            d13.intero = 13;
            arrayCodici.Add(d13);

            parametri = null;
            return 1;
        }

        /// <summary>
        /// The result depends only on tipo_dato; tipo_descrizione is not read. Each case also
        /// mirrors the value into _dato, but what is returned comes from the style directly.
        /// </summary>
        public string getDescrizioneDato(int tipo_dato, int tipo_descrizione)
        {
            switch (tipo_dato)
            {
                //wof nome
                case 1:
                    _dato.stringa = _style.Name;
                    return _style.Name;

                case 2:
                    _dato.stringa = _style.Title;
                    return _style.Title;

                case 3:
                    // float.ToString() uses the current culture, so 1.5 may come out as "1,5"
                    // under an Italian culture.
                    _dato.reale = _style.FirstProg;
                    return _style.FirstProg.ToString();

                case 4:
                    _dato.reale = _style.LastProg;
                    return _style.LastProg.ToString();

                case 5:
                    _dato.stringa = _style.LegendLayerName;
                    return _style.LegendLayerName;

                case 6:
                    _dato.stringa = _style.LegendStyle;
                    return _style.LegendStyle;

                case 7:
                    _dato.reale = _style.LegendTextHeight;
                    return _style.LegendTextHeight.ToString();

                case 8:
                    _dato.stringa = _style.LabelsLayerName;
                    return _style.LabelsLayerName;

                case 9:
                    _dato.stringa = _style.LabelsStyle;
                    return _style.LabelsStyle;

                case 10:
                    _dato.reale = _style.Scale;
                    return _style.Scale.ToString();

                case 11:
                    _dato.reale = _style.CADScale;
                    return _style.CADScale.ToString();

                case 12:
                    _dato.reale = _style.StepH;
                    return _style.StepH.ToString();

                case 13:
                    _dato.reale = _style.MaxRangeProgLayout;
                    return _style.MaxRangeProgLayout.ToString();
            }

            // Unknown codes give an empty string.
            return "";
        }

        /// <summary>
        /// Fills stringa for text fields and reale for numeric ones, returning 1, except for the
        /// four combo fields (5, 6, 8, 9), which return 16385. An unknown code returns 0 and leaves
        /// datoMgd untouched.
        /// </summary>
        public int getDato(int tipo_dato, DatoMgd datoMgd)
        {
            int ret = 0;
            switch (tipo_dato)
            {
                //wof nome
                case 1:
                    datoMgd.stringa = _style.Name;
                    ret = 1;
                    break;

                case 2:
                    datoMgd.stringa = _style.Title;
                    ret = 1;
                    break;

                case 3:
                    datoMgd.reale = _style.FirstProg;
                    ret = 1;
                    break;

                case 4:
                    datoMgd.reale = _style.LastProg;
                    ret = 1;
                    break;

                case 5:
                    datoMgd.stringa = _style.LegendLayerName;
                    ret = 16385;
                    break;

                case 6:
                    datoMgd.stringa = _style.LegendStyle;
                    ret = 16385;
                    break;

                case 7:
                    datoMgd.reale = _style.LegendTextHeight;
                    ret = 1;
                    break;

                case 8:
                    datoMgd.stringa = _style.LabelsLayerName;
                    ret = 16385;
                    break;

                case 9:
                    datoMgd.stringa = _style.LabelsStyle;
                    ret = 16385;
                    break;

                case 10:
                    datoMgd.reale = _style.Scale;
                    ret = 1;
                    break;

                case 11:
                    datoMgd.reale = _style.CADScale;
                    ret = 1;
                    break;

                case 12:
                    datoMgd.reale = _style.StepH;
                    ret = 1;
                    break;

                case 13:
                    datoMgd.reale = _style.MaxRangeProgLayout;
                    ret = 1;
                    break;
            }

            return ret;
        }

        /// <summary>
        /// The code comes from dato.tipo and the value from stringa or reale, depending on the
        /// field. Scale, CAD scale, step and max range are range-checked; a rejected value returns
        /// 0 before any change and before the event. Every other path, an unknown code included,
        /// raises the event and returns 1.
        /// </summary>
        public int setDato(DatoMgd dato)
        {
            // Stays empty for fields without a tag (2, 5 to 11, 13) and for unknown codes, so
            // listeners then receive "".
            string type_style = "";
            switch (dato.tipo)
            {
                //wof nome
                case 1:
                    type_style = "Name";
                    _style.Name = dato.stringa;
                    break;

                case 2:
                    _style.Title = dato.stringa;
                    break;

                case 3:
                    type_style = "IniProg";
                    // reale is narrowed from double to float, so very precise progressive values
                    // can lose digits.
                    _style.FirstProg = (float)dato.reale;
                    break;

                case 4:
                    type_style = "EndProg";
                    _style.LastProg = (float)dato.reale;
                    break;

                case 5:
                    _style.LegendLayerName = dato.stringa;
                    break;

                case 6:
                    _style.LegendStyle = dato.stringa;
                    break;

                case 7:
                    _style.LegendTextHeight = (float)dato.reale;
                    break;

                case 8:
                    _style.LabelsLayerName = dato.stringa;
                    break;

                case 9:
                    _style.LabelsStyle = dato.stringa;
                    break;

                case 10:
                    // The lower bound is inclusive: 0.1 is accepted and 0.09 returns 0 with the
                    // scale unchanged.
                    if (dato.reale < 0.1)
                        return 0;
                    else
                        _style.Scale = (float)dato.reale;
                    break;

                case 11:
                    // The value must be at least 1 and is truncated, not rounded: 2.7 stores
                    // CADScale 2, and 0.9 is rejected.
                    if (dato.reale < 1)
                        return 0;
                    else
                        _style.CADScale = (int)dato.reale;
                    break;

                case 12:
                    if (dato.reale < 0.1)
                        return 0;
                    else
                        _style.StepH = (float)dato.reale;
                    // Set only after the range check passes, since a value below 0.1 has already
                    // returned 0.
                    type_style = "StepH";
                    break;

                case 13:
                    // Zero is allowed; the fraction is dropped before storing, so 12.9 becomes
                    // 12.0 and -0.5 is rejected.
                    if (dato.reale < 0)
                        return 0;
                    else
                        _style.MaxRangeProgLayout = (float)((int)dato.reale);
                    break;
            }

            //notifica se ho messo lo style come associato ad un evento!
            if (OnStylePropertyChanged != null)
                OnStylePropertyChanged(type_style);

            // Reached only when no range check rejected the value.
            return 1;
        }
        #endregion

    }
}
