/*
 * Exposes one IChartProcedure as numbered fields for a generic property grid. getCodici lists the
 * fields, getDato and getDescrizioneDato read them from the procedure, and setDato writes an
 * edited value back and raises OnProceduresPropertyChanged. Chart type and text layout appear as
 * translated names in combo lists, so reads turn enum values into text and setDato turns the text
 * back into the enum. A field's code travels in intero when listed and in tipo when read or
 * written.
 */
using Quatania.CDChartElements;
using Quatania.CDTranslatorMgd;
using Quatania.GenericDatoMgd;
using Quatania.GenericForms;
using System.Collections;

namespace Quatania.CDStyle
{
	public class ProceduresDataDictionary : IDatiDictionary, IDatiComplex
	{
		public delegate void ProceduresPropertyChanged();
		public event ProceduresPropertyChanged OnProceduresPropertyChanged;
		/// <summary>
		/// A scratch value that getDescrizioneDato reuses for field 10, so its text carries over
		/// from one call to the next.
		/// </summary>
		private DatoMgd _dato = new DatoMgd();
		private IDizionarioMgd _diz = Quatania.CDTranslatorMgd.IDizionarioFactoryMgd.getFactory().getDizionario("CDStyleControl.dll");
		private Quatania.CDChartElements.IChartProcedure _proc;

		/// <summary>
		/// Holds the translated chart type names in the same order as Enum.GetNames(CDChartType).
		/// setDato relies on entry k here matching name k there to map a combo choice back to the
		/// enum.
		/// </summary>
		private string[] _chartTypes;

		public ProceduresDataDictionary(Quatania.CDChartElements.IChartProcedure proc)
		{
			this._proc = proc;

			var types = System.Enum.GetNames(typeof(Quatania.CDChartElements.CDChartType));
			// Enum names that have no case below get an empty string, which keeps the indexes
			// aligned.
			_chartTypes = new string[types.Length];
			for (int i = 0; i < types.Length; i++)
			{
				string type = types[i];
				switch (type)
				{
				case "NoChartType":
					_chartTypes[i] = _diz.TrMsg("Nessuno");
					break;
				case "Polyline":
					_chartTypes[i] = _diz.TrMsg("Polilinea");
					break;
				case "Bar":
					_chartTypes[i] = _diz.TrMsg("Barre");
					break;
				case "Tangent":
					_chartTypes[i] = _diz.TrMsg("Livelletta");
					break;
				case "Chainage":
					_chartTypes[i] = _diz.TrMsg("Progressive");
					break;
				case "PolylineRef":
					_chartTypes[i] = _diz.TrMsg("Polilinea con riferimenti");
					break;
				case "Hectometer":
					_chartTypes[i] = _diz.TrMsg("Ettometriche");
					break;
				case "Info":
					_chartTypes[i] = _diz.TrMsg("Informativo");
					break;
				case "TangentTransition":
					_chartTypes[i] = _diz.TrMsg("LivelletteRaccordi");
					break;
				case "Cake":
					_chartTypes[i] = _diz.TrMsg("Torta");
					break;
				case "Histogram":
					_chartTypes[i] = _diz.TrMsg("Istogramma");
					break;
				case "Draw2D":
					_chartTypes[i] = _diz.TrMsg("Disegno 2D");
					break;
				case "NumericValue":
					_chartTypes[i] = _diz.TrMsg("Valore numerico");
					break;
				default:
					_chartTypes[i] = "";
					break;
				}
			}
		}


		// IDatiDictionary -------------------------------------

		public int getCodici(ArrayList arrayCodici, out IParametri parametri, int richiedente)
		{
			// Appends eleven field descriptors, with codes 1 to 11 in intero, each with a
			// translated label. tipo gives the kind of value that getDato fills for that code: 4
			// for text, 3 for reale, 2 for intero and 1 for booleano. Code 12 (ProcCode) is not
			// listed.
			DatoMgd datoMgd;
			datoMgd = new DatoMgd();
			datoMgd.tipo = 4;
			datoMgd.intero = 1;
			datoMgd.stringa = _diz.TrMsg("Nome");
			arrayCodici.Add(datoMgd);
			datoMgd = new DatoMgd();
			datoMgd.tipo = 4;
			datoMgd.intero = 2;
			datoMgd.stringa = _diz.TrMsg("Descrizione");
			arrayCodici.Add(datoMgd);
			datoMgd = new DatoMgd();
			datoMgd.tipo = 4;
			datoMgd.intero = 3;
			datoMgd.stringa = _diz.TrMsg("Tipo di grafico");
			// The combo offers _chartTypes, so the text that comes back to setDato for code 3 is
			// one of these translated names.
			datoMgd.cdObj = new PropertyChartTextCombo(_chartTypes);
			arrayCodici.Add(datoMgd);
			datoMgd = new DatoMgd();
			datoMgd.tipo = 3;
			datoMgd.intero = 4;
			datoMgd.stringa = _diz.TrMsg("Altezza");
			arrayCodici.Add(datoMgd);
			datoMgd = new DatoMgd();
			datoMgd.tipo = 2;
			datoMgd.intero = 5;
			datoMgd.stringa = _diz.TrMsg("Decimali");
			arrayCodici.Add(datoMgd);
			datoMgd = new DatoMgd();
			datoMgd.tipo = 3;
			datoMgd.intero = 6;
			datoMgd.stringa = _diz.TrMsg("Scala Y CAD (1: x)");
			arrayCodici.Add(datoMgd);
			datoMgd = new DatoMgd();
			datoMgd.tipo = 3;
			datoMgd.intero = 7;
			datoMgd.stringa = _diz.TrMsg("Valore massimo");
			arrayCodici.Add(datoMgd);
			datoMgd = new DatoMgd();
			datoMgd.tipo = 3;
			datoMgd.intero = 8;
			datoMgd.stringa = _diz.TrMsg("Valore minimo");
			arrayCodici.Add(datoMgd);
			datoMgd = new DatoMgd();
			datoMgd.tipo = 1;
			datoMgd.intero = 9;
			datoMgd.stringa = _diz.TrMsg("Mostra descrizione");
			arrayCodici.Add(datoMgd);
			datoMgd = new DatoMgd();
			datoMgd.tipo = 4;
			datoMgd.intero = 10;
			datoMgd.stringa = _diz.TrMsg("Disposizione testo");
			// The order matches the Horizontal, Vertical and OutVertical checks in getDato and
			// setDato.
			datoMgd.cdObj = new PropertyChartTextCombo(new string[] { _diz.TrMsg("Orizzontale"), _diz.TrMsg("Verticale"), _diz.TrMsg("Verticale esterno") });
			arrayCodici.Add(datoMgd);
			datoMgd = new DatoMgd();
			datoMgd.tipo = 3;
			datoMgd.intero = 11;
			datoMgd.stringa = _diz.TrMsg("Altezza testi");
			arrayCodici.Add(datoMgd);
			// No extra parameters are given, and the method returns 1 every time.
			parametri = null;
			return 1;
		}

		/// <summary>
		/// Returns a field as display text, with numbers from a plain ToString in the current
		/// culture. Field 9 gives an empty string, and any code outside 1 to 12 gives "".
		/// tipo_descrizione is not read.
		/// </summary>
		public string getDescrizioneDato(int tipo_dato, int tipo_descrizione)
		{
			if (tipo_dato == 1)
			{
				return _proc.Name;
			}
			else if (tipo_dato == 2)
			{
				return _proc.Description;
			}
			else if (tipo_dato == 3)
			{
				string type;
				// Uses the same name-to-label mapping as the constructor, so an enum value with no
				// case shows as an empty string.
				switch (_proc.ChartType.ToString())
				{
				case "NoChartType":
					type = _diz.TrMsg("Nessuno");
					break;
				case "Polyline":
					type = _diz.TrMsg("Polilinea");
					break;
				case "Bar":
					type = _diz.TrMsg("Barre");
					break;
				case "Tangent":
					type = _diz.TrMsg("Livelletta");
					break;
				case "Chainage":
					type = _diz.TrMsg("Progressive");
					break;
				case "PolylineRef":
					type = _diz.TrMsg("Polilinea con riferimenti");
					break;
				case "Hectometer":
					type = _diz.TrMsg("Ettometriche");
					break;
				case "Info":
					type = _diz.TrMsg("Informativo");
					break;
				case "TangentTransition":
					type = _diz.TrMsg("LivelletteRaccordi");
					break;
				case "Cake":
					type = _diz.TrMsg("Torta");
					break;
				case "Histogram":
					type = _diz.TrMsg("Istogramma");
					break;
				case "Draw2D":
					type = _diz.TrMsg("Disegno 2D");
					break;
				case "NumericValue":
					type = _diz.TrMsg("Valore numerico");
					break;
				default:
					type = "";
					break;
				}
				return type;
			}
			else if (tipo_dato == 4)
			{
				return _proc.Height.ToString();
			}
			else if (tipo_dato == 5)
			{
				return _proc.Decimals.ToString();
			}
			else if (tipo_dato == 6)
			{
				return _proc.ScaleY.ToString();
			}
			else if (tipo_dato == 7)
			{
				return _proc.MaxVal.ToString();
			}
			else if (tipo_dato == 8)
			{
				return _proc.MinVal.ToString();
			}
			else if (tipo_dato == 9)
			{
				return "";
			}
			else if (tipo_dato == 10)
			{
				// If TextStyle matches none of the three, _dato.stringa keeps the text from the
				// previous call and that text is returned.
				if (_proc.TextStyle == Quatania.CDChartElements.ChartTextStyle.Horizontal)
				{
					_dato.stringa = _diz.TrMsg("Orizzontale");
				}
				else if (_proc.TextStyle == Quatania.CDChartElements.ChartTextStyle.Vertical)
				{
					_dato.stringa = _diz.TrMsg("Verticale");
				}
				else if (_proc.TextStyle == Quatania.CDChartElements.ChartTextStyle.OutVertical)
				{
					_dato.stringa = _diz.TrMsg("Verticale esterno");
				}
				return _dato.stringa;
			}
			else if (tipo_dato == 11)
			{
				return _proc.LabelTxtHeight.ToString();
			}
			else if (tipo_dato == 12)
			{
				return _proc.ProcCode.ToString();
			}
			return "";
		}

		/// <summary>
		/// Fills the slot of datoMgd that fits the field's kind and returns a flag. The flag is 1
		/// for plain fields, 16385 for the combo fields 3 and 10, 128 for the boolean field 9, and
		/// 0 for an unhandled code, which leaves datoMgd untouched. The other slots of datoMgd are
		/// not cleared.
		/// </summary>
		public int getDato(int tipo_dato, Quatania.GenericDatoMgd.DatoMgd datoMgd)
		{
			int result = 0;
			if (tipo_dato == 1)
			{
				datoMgd.stringa = _proc.Name;
				result = 1;
			}
			else if (tipo_dato == 2)
			{
				datoMgd.stringa = _proc.Description;
				result = 1;
			}
			else if (tipo_dato == 3)
			{
				string type;
				switch (_proc.ChartType.ToString())
				{
				case "NoChartType":
					type = _diz.TrMsg("Nessuno");
					break;
				case "Polyline":
					type = _diz.TrMsg("Polilinea");
					break;
				case "Bar":
					type = _diz.TrMsg("Barre");
					break;
				case "Tangent":
					type = _diz.TrMsg("Livelletta");
					break;
				case "Chainage":
					type = _diz.TrMsg("Progressive");
					break;
				case "PolylineRef":
					type = _diz.TrMsg("Polilinea con riferimenti");
					break;
				case "Hectometer":
					type = _diz.TrMsg("Ettometriche");
					break;
				case "Info":
					type = _diz.TrMsg("Informativo");
					break;
				case "TangentTransition":
					type = _diz.TrMsg("LivelletteRaccordi");
					break;
				case "Cake":
					type = _diz.TrMsg("Torta");
					break;
				case "Histogram":
					type = _diz.TrMsg("Istogramma");
					break;
				case "Draw2D":
					type = _diz.TrMsg("Disegno 2D");
					break;
				case "NumericValue":
					type = _diz.TrMsg("Valore numerico");
					break;
				default:
					type = "";
					break;
				}
				datoMgd.stringa = type;
				result = 16385;
			}
			else if (tipo_dato == 4)
			{
				// The casts store the value in the float reale slot.
				datoMgd.reale = (float)_proc.Height;
				result = 1;
			}
			else if (tipo_dato == 5)
			{
				datoMgd.intero = _proc.Decimals;
				result = 1;
			}
			else if (tipo_dato == 6)
			{
				datoMgd.reale = (float)_proc.ScaleY;
				result = 1;
			}
			else if (tipo_dato == 7)
			{
				datoMgd.reale = (float)_proc.MaxVal;
				result = 1;
			}
			else if (tipo_dato == 8)
			{
				datoMgd.reale = (float)_proc.MinVal;
				result = 1;
			}
			else if (tipo_dato == 9)
			{
				datoMgd.booleano = _proc.ShowDescription;
				result = 128;
			}
			else if (tipo_dato == 10)
			{
				// A style other than these three leaves datoMgd.stringa as the caller set it, and
				// 16385 is still returned.
				if (_proc.TextStyle == Quatania.CDChartElements.ChartTextStyle.Horizontal)
				{
					datoMgd.stringa = _diz.TrMsg("Orizzontale");
				}
				else if (_proc.TextStyle == Quatania.CDChartElements.ChartTextStyle.Vertical)
				{
					datoMgd.stringa = _diz.TrMsg("Verticale");
				}
				else if (_proc.TextStyle == Quatania.CDChartElements.ChartTextStyle.OutVertical)
				{
					datoMgd.stringa = _diz.TrMsg("Verticale esterno");
				}
				result = 16385;
			}
			else if (tipo_dato == 11)
			{
				datoMgd.reale = _proc.LabelTxtHeight;
				result = 1;
			}
			else if (tipo_dato == 13)
			{
				datoMgd.intero = _proc.ProcCode;
				result = 1;
			}
			return result;
		}

		/// <summary>
		/// Writes one field, chosen by dato.tipo, into the procedure. An unknown code writes
		/// nothing, but the method still reaches the event and returns 1. If Enum.Parse throws for
		/// code 3, the exception leaves before the event is raised.
		/// </summary>
		public int setDato(Quatania.GenericDatoMgd.DatoMgd dato)
		{
			if (dato.tipo == 1)
			{
				_proc.Name = dato.stringa;
			}
			else if (dato.tipo == 2)
			{
				_proc.Description = dato.stringa;
			}
			else if (dato.tipo == 3)
			{
				string type;
				// The untranslated keys are matched first, then the translated names that the combo
				// shows (_chartTypes). Any other text maps to an empty name, and Enum.Parse throws
				// ArgumentException on an empty string.
				switch (dato.stringa)
				{
				case "Nessuno":
					type = "NoChartType";
					break;
				case "Polilinea":
					type = "Polyline";
					break;
				case "Barre":
					type = "Bar";
					break;
				case "Livelletta":
					type = "Tangent";
					break;
				case "Progressive":
					type = "Chainage";
					break;
				case "Polilinea con riferimenti":
					type = "PolylineRef";
					break;
				case "Ettometriche":
					type = "Hectometer";
					break;
				case "Informativo":
					type = "Info";
					break;
				case "LivelletteRaccordi":
					type = "TangentTransition";
					break;
				case "Torta":
					type = "Cake";
					break;
				case "Istogramma":
					type = "Histogram";
					break;
				case "Disegno 2D":
					type = "Draw2D";
					break;
				case "Valore numerico":
					type = "NumericValue";
					break;
				default:
					// A translated name is looked up in _chartTypes, whose order matches
					// Enum.GetNames. If the combo text sits at index k, GetNames()[k] is the enum
					// name used. An empty text maps to the first blank entry if one exists.
					int k = System.Array.IndexOf(_chartTypes, dato.stringa);
					type = k >= 0 ? System.Enum.GetNames(typeof(CDChartType))[k] : "";
					break;
				}
				// Parse takes the enum name, so "Barre" becomes "Bar", which becomes
				// CDChartType.Bar.
				_proc.ChartType = (CDChartType)System.Enum.Parse(typeof(CDChartType), type);
			}
			else if (dato.tipo == 4)
			{
				_proc.Height = dato.reale;
			}
			else if (dato.tipo == 5)
			{
				_proc.Decimals = dato.intero;
			}
			else if (dato.tipo == 6)
			{
				_proc.ScaleY = dato.reale;
			}
			else if (dato.tipo == 7)
			{
				_proc.MaxVal = dato.reale;
			}
			else if (dato.tipo == 8)
			{
				_proc.MinVal = dato.reale;
			}
			else if (dato.tipo == 9)
			{
				_proc.ShowDescription = dato.booleano;
			}
			else if (dato.tipo == 10)
			{
				// The combo shows the translated names. Text matching none of the three leaves
				// TextStyle unchanged.
				if (dato.stringa == _diz.TrMsg("Orizzontale"))
				{
					_proc.TextStyle = ChartTextStyle.Horizontal;
				}
				else if (dato.stringa == _diz.TrMsg("Verticale"))
				{
					_proc.TextStyle = ChartTextStyle.Vertical;
				}
				else if (dato.stringa == _diz.TrMsg("Verticale esterno"))
				{
					_proc.TextStyle = ChartTextStyle.OutVertical;
				}
			}
			else if (dato.tipo == 11)
			{
				_proc.LabelTxtHeight = dato.reale;
			}
			else if (dato.tipo == 12)
			{
				// getDescrizioneDato also reads code 12, but getCodici does not list it.
				_proc.ProcCode = dato.intero;
			}
			// Raised with no arguments after every call that gets this far, whichever field was
			// written.
			if (OnProceduresPropertyChanged != null)
				OnProceduresPropertyChanged();
			return 1;
		}
	}
}
