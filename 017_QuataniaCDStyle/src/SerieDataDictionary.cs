/*
 * Exposes four properties of one chart series as numbered fields: 1 name, 2 description, 3 line
 * type, 4 colour. getCodici lists the fields with translated labels, getDescrizioneDato and
 * getDato read the current values straight from the series, and setDato writes an edited value
 * back, then raises OnSeriePropertyChanged. The colour travels as the text "(index),R,G,B", which
 * both readers build and setDato parses back, so those three methods must keep that format in
 * step.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using Quatania.CDChartElements;
using Quatania.GenericForms;
using Quatania.GenericDatoMgd;
using Quatania.CDTranslatorMgd;

namespace Quatania.CDStyle
{
    public class SerieDataDictionary : IDatiDictionary, IDatiComplex
    {
        public delegate void SeriePropertyChanged();
        /// <summary>
        /// Raised at the end of every setDato call, whatever field or value it got, so subscribers
        /// may be told of calls that left the series untouched.
        /// </summary>
        public event SeriePropertyChanged OnSeriePropertyChanged;

        private IChartSerie _serie;    
        private IDizionarioMgd _diz = (IDizionarioMgd)IDizionarioFactoryMgd.getFactory().getDizionario("CDStyleControl.dll");
        /// <summary>
        /// Scratch record that getDescrizioneDato overwrites with the text it returns.
        /// </summary>
        private DatoMgd _dato = new DatoMgd();
        private List<string> _lineTypeNames;

        public SerieDataDictionary(List<string> lineTypeNames, IChartSerie serie)
        {
            _serie = serie;
            this._lineTypeNames = lineTypeNames;
        }

        /// <summary>
        /// Every entry has tipo 4 and carries its field number in intero; that number is the key
        /// getDato and getDescrizioneDato take as tipo_dato and setDato reads from dato.tipo.
        /// </summary>
        public int getCodici(ArrayList arrayCodici, out IParametri parametri, int richiedente)
        {
            DatoMgd datoMgd = new DatoMgd();
            datoMgd.stringa = _diz.TrMsg("Nome");
            datoMgd.tipo = 4;
            datoMgd.intero = 1;
            arrayCodici.Add(datoMgd);

            DatoMgd datoDescription = new DatoMgd();
            datoDescription.stringa = _diz.TrMsg("Descrizione");
            datoDescription.tipo = 4;
            datoDescription.intero = 2;
            arrayCodici.Add(datoDescription);

            DatoMgd datoLineType = new DatoMgd();
            datoLineType.tipo = 4;
            datoLineType.intero = 3;
            datoLineType.stringa = _diz.TrMsg("Tipo linea");
            // Only the line-type field carries a combo, built anew on each call from the shared
            // list of line-type names, so those names get choice numbers 1, 2 and so on.
            PropertyLineTypeCombo propertyLineType = new PropertyLineTypeCombo(_lineTypeNames);
            datoLineType.cdObj = propertyLineType;
            arrayCodici.Add(datoLineType);

            DatoMgd datoColor = new DatoMgd();
            datoColor.stringa = _diz.TrMsg("Colore");
            datoColor.tipo = 4;
            datoColor.intero = 4;
            arrayCodici.Add(datoColor);

            parametri = null;
            return 1;
        }

        /// <summary>
        /// tipo_descrizione plays no part; an unknown tipo_dato gives an empty string.
        /// </summary>
        public string getDescrizioneDato(int tipo_dato, int tipo_descrizione)
        {
            if (tipo_dato == 1)
            {
                _dato.stringa = _serie.Name;
                return _serie.Name;
            }
            if (tipo_dato == 2)
            {
                _dato.stringa = _serie.Description;
                return _serie.Description;
            }
            if (tipo_dato == 3)
            {
                _dato.stringa = _serie.SerieLineType;
                return _dato.stringa;
            }
            if (tipo_dato == 4)
            {
                // For ColorIndex 3 and colour (255,0,128) this builds "(3),255,0,128", the
                // four-part form setDato accepts.
                _dato.stringa = "(" + _serie.ColorIndex + ")," + _serie.SerieColor.R.ToString() + "," + _serie.SerieColor.G.ToString() + "," + _serie.SerieColor.B.ToString();
                return _dato.stringa;
            }
            return "";
        }

        public int getDato(int tipo_dato, DatoMgd datoMgd)
        {
            // Returns a distinct non-zero code per known field, 1 for name and description, and 0
            // for an unknown tipo_dato, in which case datoMgd is left as it was.
            int result = 0;
            if (tipo_dato == 1)
            {
                datoMgd.stringa = _serie.Name;
                result = 1;
            }
            else if (tipo_dato == 2)
            {
                datoMgd.stringa = _serie.Description;
                result = 1;
            }
            else if (tipo_dato == 3)
            {
                datoMgd.stringa = _serie.SerieLineType;
                result = 16385;
            }
            else if (tipo_dato == 4)
            {
                datoMgd.stringa = "(" + _serie.ColorIndex + ")," + _serie.SerieColor.R.ToString() + "," + _serie.SerieColor.G.ToString() + "," + _serie.SerieColor.B.ToString();
                result = 32769;
            }
            return result;
        }

        public int setDato(DatoMgd dato)
        {
            if (dato.tipo == 1)
            {
                _serie.Name = dato.stringa;
            }
            else if (dato.tipo == 2)
            {
                _serie.Description = dato.stringa;
            }
            else if (dato.tipo == 3)
            {
                _serie.SerieLineType = dato.stringa;
            }
            else if (dato.tipo == 4)
            {
                char[] separator = { ',' };
                // Three parts set a plain RGB colour, four parts an index plus RGB; any other
                // count, such as an empty string giving one part, leaves the colour alone.
                string[] colors = dato.stringa.Split(separator);
                if (colors.Length == 3)
                {
                    byte red;
                    try
                    {
                        // Convert.ToByte throws on text that is not a number or lies outside 0 to
                        // 255, and each channel then falls back to 255 on its own: "300,abc,10"
                        // gives (255,255,10).
                        red = Convert.ToByte(colors[0]);
                    }
                    catch (Exception)
                    {
                        red = 255;
                    }
                    byte green;
                    try
                    {
                        green = Convert.ToByte(colors[1]);
                    }
                    catch (Exception)
                    {
                        green = 255;
                    }
                    byte blue;
                    try
                    {
                        blue = Convert.ToByte(colors[2]);
                    }
                    catch (Exception)
                    {
                        blue = 255;
                    }
                    _serie.SerieColor = Color.FromArgb(red, green, blue);
                    // A bare RGB value resets the index to 0.
                    _serie.ColorIndex = 0;
                }
                else if (colors.Length == 4)
                {
                    byte colorIndex;
                    byte red;
                    byte green;
                    byte blue;
                    try
                    {
                        // Trim strips the brackets from both ends, so "(3)" becomes 3; an
                        // unreadable index falls back to 0 while the channels still fall back to
                        // 255.
                        colorIndex = Convert.ToByte(colors[0].Trim(new char[] { '(', ')'}));
                    }
                    catch (Exception)
                    {
                        colorIndex = 0;
                    }
                    try
                    {
                        red = Convert.ToByte(colors[1]);
                    }
                    catch (Exception)
                    {
                        red = 255;
                    }
                    try
                    {
                        green = Convert.ToByte(colors[2]);
                    }
                    catch (Exception)
                    {
                        green = 255;
                    }
                    try
                    {
                        blue = Convert.ToByte(colors[3]);
                    }
                    catch (Exception)
                    {
                        blue = 255;
                    }
                    _serie.SerieColor = Color.FromArgb(red, green, blue);
                    _serie.ColorIndex = colorIndex;
                }
            }
            // Reached for every tipo, including unknown ones and colour strings with the wrong
            // part count.
            if (OnSeriePropertyChanged != null)
                OnSeriePropertyChanged();
            return 1;
        }
    }
}
