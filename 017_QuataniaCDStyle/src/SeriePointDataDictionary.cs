/*
 * Exposes one chart series point as five numbered, editable fields (description, colour, text
 * alignment, point state, element type) through the IDatiDictionary protocol. getCodici lists the
 * fields with translated labels and the option combos. getDato and getDescrizioneDato read the
 * point's current values and turn them into Italian literal strings or an "R,G,B" triple. setDato
 * parses such strings back into the point and then raises OnSeriePointPropertyChanged. The field
 * codes 1 to 5 are the link across all four methods, so a new field needs a matching case in each
 * of them.
 */
using Quatania.CDChartElements;
using Quatania.GenericDatoMgd;
using Quatania.GenericForms;
using System;
using System.Collections;
using System.Drawing;

namespace Quatania.CDStyle
{
    /// <summary>
    /// Holds no copy of the point's values: every read and write goes straight to the wrapped
    /// IChartSeriePoint, so edits show at once in whatever else shares that point.
    /// </summary>
    public class SeriePointDataDictionary : IDatiDictionary, IDatiComplex
    {
        #region private members
        /// <summary>
        /// Set only by the constructor; a null point makes every getter and setter case throw,
        /// while getCodici still works because it never touches it.
        /// </summary>
        private IChartSeriePoint _point;
        /// <summary>
        /// The translation dictionary is fetched from the factory in each instance's field
        /// initializer, before the constructor body runs; it supplies labels and combo entries in
        /// getCodici and the translated matches in setDato.
        /// </summary>
        private CDTranslatorMgd.IDizionarioMgd _diz = (CDTranslatorMgd.IDizionarioMgd)CDTranslatorMgd.IDizionarioFactoryMgd.getFactory().getDizionario("CDStyleControl.dll");
        /// <summary>
        /// Scratch holder reused across getDescrizioneDato calls; in the alignment, state and
        /// element-type cases a value that matches no branch leaves the string from the previous
        /// call in place, and that string is what gets returned.
        /// </summary>
        DatoMgd _dato = new DatoMgd();
        #endregion

        #region public members
        /// <summary>
        /// Keeps the reference as given; no defaults are applied to the point.
        /// </summary>
        public SeriePointDataDictionary(IChartSeriePoint point)
        {
            _point = point;
        }

        /// <summary>
        /// Parameterless: listeners learn that something changed but not which field, since setDato
        /// raises it for every code.
        /// </summary>
        public delegate void SeriePointPropertyChanged();
        public event SeriePointPropertyChanged OnSeriePointPropertyChanged;
        #endregion

        #region IDatiDictionary Members

        /// <summary>
        /// Appends five entries to the caller's list without clearing it, so calling twice on one
        /// list duplicates them. In each entry, intero carries the field code that getDato and
        /// getDescrizioneDato later receive as tipo_dato and that setDato expects in dato.tipo.
        /// richiedente has no effect on the output.
        /// </summary>
        public int getCodici(ArrayList arrayCodici, out IParametri parametri, int richiedente)
        {
            DatoMgd d1 = new DatoMgd();
            // All five entries here use tipo 4; StyleDataDictionary gives its numeric fields tipo
            // 3 instead.
            d1.tipo = 4;
            d1.intero = 1;
            d1.stringa = _diz.TrMsg("Descrizione");
            arrayCodici.Add(d1);

            DatoMgd d2 = new DatoMgd();
            d2.stringa = _diz.TrMsg("Colore");
            d2.tipo = 4;
            d2.intero = 2;
            arrayCodici.Add(d2);

            DatoMgd d3 = new DatoMgd();
            d3.tipo = 4;
            d3.intero = 3;
            d3.stringa = _diz.TrMsg("Allineamento del testo");
            // Combo entries are translated; setDato accepts both the translated text and the
            // untranslated Italian literals.
            PropertyChartTextCombo p3 = new PropertyChartTextCombo(new string[] {
                _diz.TrMsg("Centrato"), _diz.TrMsg("Centrato sopra"), _diz.TrMsg("Centrato sotto"),
                _diz.TrMsg("Sinistra"), _diz.TrMsg("Sinistra sopra"), _diz.TrMsg("Sinistra sotto"),
                _diz.TrMsg("Destra"), _diz.TrMsg("Destra sopra"), _diz.TrMsg("Destra sotto")
            });
            // Only fields 3 and 4 carry a combo in cdObj; these are also the two codes for which
            // getDato returns 16385.
            d3.cdObj = p3;
            arrayCodici.Add(d3);

            DatoMgd d4 = new DatoMgd();
            d4.tipo = 4;
            d4.intero = 4;
            d4.stringa = _diz.TrMsg("Stato del punto");
            PropertyChartTextCombo p4 = new PropertyChartTextCombo(new string[] { _diz.TrMsg("Valido"), _diz.TrMsg("Invalido"), _diz.TrMsg("Deprecato") });
            d4.cdObj = p4;
            arrayCodici.Add(d4);

            DatoMgd d5 = new DatoMgd();
            d5.tipo = 4;
            d5.intero = 5;
            d5.stringa = _diz.TrMsg("Tipo elemento");
            // Field 5 has no combo, so its value is edited as free text and must match one of the
            // literals that setDato checks.
            arrayCodici.Add(d5);

            // No extra parameters are produced; the return value is always 1.
            parametri = null;
            return 1;
        }

        //Funzione utilizzata per convertire i dati in stringa
        public string getDescrizioneDato(int tipo_dato, int tipo_descrizione)
        {
            // The result depends only on tipo_dato; tipo_descrizione is not read.
            switch (tipo_dato)
            {
                //wof nome
                case 1:
                    return _point.Description;

                //wof colore
                case 2:
                    // Alpha is dropped: a point coloured Color.FromArgb(255, 128, 0) gives
                    // "255,128,0", which setDato can parse back.
                    _dato.stringa = _point.Color.R.ToString() + "," + _point.Color.G.ToString() + "," + _point.Color.B.ToString();
                    return _dato.stringa;

                //wof allineamento testo
                case 3:
                    // These strings are the untranslated Italian literals, not the TrMsg text
                    // shown in the combo; setDato accepts both forms.
                    if (_point.TextAlignment == ChartTextAlignment.TextCenter)
                        _dato.stringa = "Centrato";
                    else if (_point.TextAlignment == ChartTextAlignment.TextCenterTop)
                        _dato.stringa = "Centrato sopra";
                    else if (_point.TextAlignment == ChartTextAlignment.TextCenterBottom)
                        _dato.stringa = "Centrato sotto";
                    else if (_point.TextAlignment == ChartTextAlignment.TextLeft)
                        _dato.stringa = "Sinistra";
                    else if (_point.TextAlignment == ChartTextAlignment.TextLeftTop)
                        _dato.stringa = "Sinistra sopra";
                    else if (_point.TextAlignment == ChartTextAlignment.TextLeftBottom)
                        _dato.stringa = "Sinistra sotto";
                    else if (_point.TextAlignment == ChartTextAlignment.TextRight)
                        _dato.stringa = "Destra";
                    else if (_point.TextAlignment == ChartTextAlignment.TextRightTop)
                        _dato.stringa = "Destra sopra";
                    else if (_point.TextAlignment == ChartTextAlignment.TextRightBottom)
                        _dato.stringa = "Destra sotto";

                    return _dato.stringa;

                //wof stato del punto
                case 4:
                    if (_point.PointState == ChartPointState.Deprecated)
                        _dato.stringa = "Deprecato";
                    else if (_point.PointState == ChartPointState.Invalid)
                        _dato.stringa = "Invalido";
                    else if (_point.PointState == ChartPointState.Valid)
                        _dato.stringa = "Valido";
                    return _dato.stringa;

                //Tipo elemento
                case 5:
                    if (_point.ElementType == ElementType.CONCAVE_CIRCULAR)
                        _dato.stringa = "Circolare concava";
                    else if (_point.ElementType == ElementType.CONCAVE_PARABOLIC)
                        _dato.stringa = "Parabolica concava";
                    else if (_point.ElementType == ElementType.CONVEX_CIRCULAR)
                        _dato.stringa = "Circolare convessa";
                    else if (_point.ElementType == ElementType.CONVEX_PARABOLIC)
                        _dato.stringa = "Parabolica convessa";
                    else if (_point.ElementType == ElementType.TANGENT)
                        _dato.stringa = "Parabolica tangente";
                    else if (_point.ElementType == ElementType.NORMAL)
                        _dato.stringa = "Normale";
                    return _dato.stringa;

                // Unknown codes, including 0 and anything above 5, give an empty string.
                default:
                    return "";
            }
        }

        /// <summary>
        /// Writes the current value into the caller's DatoMgd and returns a per-field code: 1 for
        /// the description, 32769 for the colour, 16385 for the two combo fields, and 5 for the
        /// element type. For an unknown code it returns 0 and leaves datoMgd untouched; an
        /// alignment, state or element type matching no branch leaves datoMgd.stringa as the caller
        /// passed it, but the field's return code is still given.
        /// </summary>
        public int getDato(int tipo_dato, DatoMgd datoMgd)
        {
            int ret = 0;
            switch (tipo_dato)
            {
                //wof nome
                case 1:
                    datoMgd.stringa = _point.Description;
                    ret = 1;
                    break;

                //wof colore
                case 2:
                    // Same "R,G,B" format as getDescrizioneDato, so the value the editor shows
                    // round-trips through setDato.
                    datoMgd.stringa = _point.Color.R.ToString() + "," + _point.Color.G.ToString() + "," + _point.Color.B.ToString();
                    ret = 32769;
                    break;

                //wof allineamento testo
                case 3:
                    if (_point.TextAlignment == ChartTextAlignment.TextCenter)
                        datoMgd.stringa = "Centrato";
                    else if (_point.TextAlignment == ChartTextAlignment.TextCenterTop)
                        datoMgd.stringa = "Centrato sopra";
                    else if (_point.TextAlignment == ChartTextAlignment.TextCenterBottom)
                        datoMgd.stringa = "Centrato sotto";
                    else if (_point.TextAlignment == ChartTextAlignment.TextLeft)
                        datoMgd.stringa = "Sinistra";
                    else if (_point.TextAlignment == ChartTextAlignment.TextLeftTop)
                        datoMgd.stringa = "Sinistra sopra";
                    else if (_point.TextAlignment == ChartTextAlignment.TextLeftBottom)
                        datoMgd.stringa = "Sinistra sotto";
                    else if (_point.TextAlignment == ChartTextAlignment.TextRight)
                        datoMgd.stringa = "Destra";
                    else if (_point.TextAlignment == ChartTextAlignment.TextRightTop)
                        datoMgd.stringa = "Destra sopra";
                    else if (_point.TextAlignment == ChartTextAlignment.TextRightBottom)
                        datoMgd.stringa = "Destra sotto";
                    ret = 16385;
                    break;

                //wof stato del punto
                case 4:
                    if (_point.PointState == ChartPointState.Deprecated)
                        datoMgd.stringa = "Deprecato";
                    else if (_point.PointState == ChartPointState.Invalid)
                        datoMgd.stringa = "Invalido";
                    else if (_point.PointState == ChartPointState.Valid)
                        datoMgd.stringa = "Valido";
                    ret = 16385;
                    break;

                //Tipo elemento
                case 5:
                    if (_point.ElementType == ElementType.CONCAVE_CIRCULAR)
                        datoMgd.stringa = "Circolare concava";
                    else if (_point.ElementType == ElementType.CONCAVE_PARABOLIC)
                        datoMgd.stringa = "Parabolica concava";
                    else if (_point.ElementType == ElementType.CONVEX_CIRCULAR)
                        datoMgd.stringa = "Circolare convessa";
                    else if (_point.ElementType == ElementType.CONVEX_PARABOLIC)
                        datoMgd.stringa = "Parabolica convessa";
                    else if (_point.ElementType == ElementType.TANGENT)
                        datoMgd.stringa = "Parabolica tangente";
                    else if (_point.ElementType == ElementType.NORMAL)
                        datoMgd.stringa = "Normale";
                    // Element type is the only field returning 5, which sets it apart from the
                    // combo fields even though its values also come from a fixed list.
                    ret = 5;
                    break;
            }
            return ret;
        }

        /// <summary>
        /// Reads the field code from dato.tipo, the number that getCodici stores in intero, and the
        /// value from dato.stringa. Unknown codes, malformed colours and unmatched list text change
        /// nothing, yet the event is still raised and 1 is returned, so callers cannot tell a
        /// rejected value from an applied one.
        /// </summary>
        public int setDato(DatoMgd dato)
        {
            // a list value as getDato writes it or as the combo shows it, translated
            bool Scelto(string testo) => dato.stringa == testo || dato.stringa == _diz.TrMsg(testo);

            //Codici possibili ad oggi
            //1	Descrizione
            //2	Colore
            //3	Allineamento del testo
            //4	Stato del punto
            //5	Tipo elemento
            if (dato.tipo == 1)
            {
                // Assigned as given, with no trimming or check for null or empty.
                _point.Description = dato.stringa;
            }
            else if (dato.tipo == 2)
            {
                char[] sep = { ',' };
                // A string without commas gives a single part and is ignored below; "10,20" or
                // "1,2,3,4" are ignored too.
                string[] vecString = dato.stringa.Split(sep);

                // Exactly three parts are needed; anything else leaves the colour unchanged.
                if (vecString.Length == 3)
                {
                    byte R;
                    // Each channel falls back to 255 on its own: "12,300,x" yields R=12, G=255,
                    // B=255, because 300 overflows a byte and "x" is not a number.
                    try { R = Convert.ToByte(vecString[0]); }
                    catch (Exception) { R = 255; }

                    byte G;
                    try { G = Convert.ToByte(vecString[1]); }
                    catch (Exception) { G = 255; }

                    byte B;
                    try { B = Convert.ToByte(vecString[2]); }
                    catch (Exception) { B = 255; }

                    // The three-argument FromArgb makes the colour fully opaque, which matches the
                    // alpha-free text format.
                    _point.Color = Color.FromArgb(R, G, B);
                }
            }
            //Lista
            else if (dato.tipo == 3)
            {
                // Comparison is exact and case-sensitive against the same literals written by
                // getDato, or their translations shown in the combo (Scelto).
                if (Scelto("Centrato"))
                    _point.TextAlignment = ChartTextAlignment.TextCenter;
                else if (Scelto("Centrato sopra"))
                    _point.TextAlignment = ChartTextAlignment.TextCenterTop;
                else if (Scelto("Centrato sotto"))
                    _point.TextAlignment = ChartTextAlignment.TextCenterBottom;
                else if (Scelto("Sinistra"))
                    _point.TextAlignment = ChartTextAlignment.TextLeft;
                else if (Scelto("Sinistra sopra"))
                    _point.TextAlignment = ChartTextAlignment.TextLeftTop;
                else if (Scelto("Sinistra sotto"))
                    _point.TextAlignment = ChartTextAlignment.TextLeftBottom;
                else if (Scelto("Destra"))
                    _point.TextAlignment = ChartTextAlignment.TextRight;
                else if (Scelto("Destra sopra"))
                    _point.TextAlignment = ChartTextAlignment.TextRightTop;
                else if (Scelto("Destra sotto"))
                    _point.TextAlignment = ChartTextAlignment.TextRightBottom;
            }
            else if (dato.tipo == 4)
            {
                // Order does not matter here, since the three literals and their translations are
                // expected to be distinct.
                if (Scelto("Deprecato"))
                    _point.PointState = ChartPointState.Deprecated;
                else if (Scelto("Invalido"))
                    _point.PointState = ChartPointState.Invalid;
                else if (Scelto("Valido"))
                    _point.PointState = ChartPointState.Valid;
            }
            else if (dato.tipo == 5)
            {
                // Matched only against the untranslated literals that getDato writes, with no
                // Scelto lookup, so translated text for this field leaves the element type
                // unchanged.
                if (dato.stringa == "Circolare concava")
                    _point.ElementType = ElementType.CONCAVE_CIRCULAR;
                else if (dato.stringa == "Parabolica concava")
                    _point.ElementType = ElementType.CONCAVE_PARABOLIC;
                else if (dato.stringa == "Circolare convessa")
                    _point.ElementType = ElementType.CONVEX_CIRCULAR;
                else if (dato.stringa == "Parabolica convessa")
                    _point.ElementType = ElementType.CONVEX_PARABOLIC;
                else if (dato.stringa == "Parabolica tangente")
                    _point.ElementType = ElementType.TANGENT;
                else if (dato.stringa == "Normale")
                    _point.ElementType = ElementType.NORMAL;
            }

            //notifica
            if (OnSeriePointPropertyChanged != null)
                OnSeriePointPropertyChanged();

            // Always 1, whichever branch ran.
            return 1;
        }
        #endregion

    }
}
