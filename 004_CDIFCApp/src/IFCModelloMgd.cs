/*
 * Collects the drawing entities listed for IFC export, with one list per category, and answers
 * counting and grouping questions about them. Each entry is a SingleElement subclass: its
 * constructor sets its IFCEXP_CDOBJ.Type, either fixed or passed in, and its IsToExport flag
 * decides whether the entry is counted for export. IFCManagerMgd counts the flagged entries for
 * each MACRO_ELEMENT value and splits the single polyline list into 2D and 3D. It also regroups
 * the sewer entries and the NET entries into one list per network name. The lists start empty and
 * can be replaced whole through their setters.
 */
using Quatania.CADInterfaceMgd;
using Quatania.GenericDatoMgd;
using System.Collections.Generic;
using System.Linq;

namespace CDIFCApp
{
    public class IFCManagerMgd
    {
        /// <summary>
        /// Each getter returns the live list, so adding to it through the getter changes the
        /// manager's contents. A setter replaces the list, and the count and grouping methods below
        /// expect the lists to be non-null.
        /// </summary>
        public List<DTM_Single_Element> DTM_Elements
        {
            get { return _DTM_elements; }
            set { _DTM_elements = value; }
        }

        public List<SEWER_Single_Element> SEWER_Elements
        {
            get { return _SEWER_elements; }
            set { _SEWER_elements = value; }
        }

        public List<CULVERT_Single_Element> CULVERT_Elements
        {
            get { return _CULVERT_elements; }
            set { _CULVERT_elements = value; }
        }

        public List<OBJ3D_Single_Element> OBJ3D_Elements
        {
            get { return _OBJ3D_elements; }
            set { _OBJ3D_elements = value; }
        }

        public List<POLYLINE_Single_Element> POLYLINE_elements
        {
            get { return _POLYLINE_elements; }
            set { _POLYLINE_elements = value; }
        }

        public List<POINT_Single_Element> POINT_elements
        {
            get { return _POINT_elements; }
            set { _POINT_elements = value; }
        }

        public List<ALIGNMENT_Single_Element> ALIGNMENT_elements
        {
            get { return _ALIGNMENT_elements; }
            set { _ALIGNMENT_elements = value; }
        }


        public List<NET_Single_Element> NET_elements
        {
            get { return _NET_elements; }
            set { _NET_elements = value; }
        }


        #region Dichiarazione variabili
        /// <summary>
        /// Because each list starts empty, every count is 0 and each grouping method returns an
        /// empty outer list until elements are added.
        /// </summary>
        private List<DTM_Single_Element> _DTM_elements = new List<DTM_Single_Element>();
        private List<SEWER_Single_Element> _SEWER_elements = new List<SEWER_Single_Element>();
        private List<CULVERT_Single_Element> _CULVERT_elements = new List<CULVERT_Single_Element>();
        private List<OBJ3D_Single_Element> _OBJ3D_elements = new List<OBJ3D_Single_Element>();
        private List<POLYLINE_Single_Element> _POLYLINE_elements = new List<POLYLINE_Single_Element>();
        private List<POINT_Single_Element> _POINT_elements = new List<POINT_Single_Element>();
        private List<ALIGNMENT_Single_Element> _ALIGNMENT_elements = new List<ALIGNMENT_Single_Element>();
        private List<NET_Single_Element> _NET_elements = new List<NET_Single_Element>();

        #endregion



        /// <summary>
        /// Returns how many names MACRO_ELEMENT declares, which is the number of export categories,
        /// not the number of elements.
        /// </summary>
        internal int GetMacroElementNumber()
        {
            return System.Enum.GetNames(typeof(MACRO_ELEMENT)).Length;
        }

        /// <summary>
        /// Counts only the entries whose IsToExport is true in the list that matches macro_el. A
        /// MACRO_ELEMENT value with no case here leaves count at 0.
        /// </summary>
        internal int GetSubElementNumberToExport(MACRO_ELEMENT macro_el)
        {
            int count = 0;

            switch(macro_el)
            {
                case MACRO_ELEMENT.OBJ3D:
                    count = OBJ3D_Elements.Where(t => t.IsToExport).Count();
                    break;
                case MACRO_ELEMENT.DTM:
                    count = DTM_Elements.Where(t => t.IsToExport).Count();
                    break;
                case MACRO_ELEMENT.SEWER:
                    count = SEWER_Elements.Where(t => t.IsToExport).Count();
                    break;
                case MACRO_ELEMENT.CULVERT:
                    count = CULVERT_Elements.Where(t => t.IsToExport).Count();
                    break;
                // POLYLINE2D and POLYLINE3D read the same list and split it on Is2D, so each
                // flagged polyline is counted in exactly one of them. For example, with two
                // exported 2D polylines and one 3D polyline that is not exported, POLYLINE2D gives
                // 2 and POLYLINE3D gives 0.
                case MACRO_ELEMENT.POLYLINE2D:
                    count = POLYLINE_elements.Where(t => t.Is2D && t.IsToExport).ToList().Count();
                    break;
                case MACRO_ELEMENT.POLYLINE3D:
                    count = POLYLINE_elements.Where(t => !t.Is2D && t.IsToExport).ToList().Count();
                    break;
                case MACRO_ELEMENT.POINT:
                    count = POINT_elements.Where(t => t.IsToExport).ToList().Count();
                    break;
                case MACRO_ELEMENT.ALIGNMENT:
                    count = ALIGNMENT_elements.Where(t => t.IsToExport).ToList().Count();
                    break;
                case MACRO_ELEMENT.NET:
                    count = NET_elements.Where(t => t.IsToExport).ToList().Count();
                    break;
            }
            return count;
        }

        /// <summary>
        /// Returns one inner list per distinct NomeRete, ordered by where each name first appears
        /// in SEWER_Elements, and each inner list keeps the original element order. For example,
        /// entries named A, B, A give [[first A, second A], [B]]. Entries are grouped whether or
        /// not IsToExport is set.
        /// </summary>
        public List<List<SEWER_Single_Element>> GetRetiSewer()
        {
            List<List<SEWER_Single_Element>> list = new List<List<SEWER_Single_Element>>();
            // The lookup is used only for its distinct keys. Each group is then rebuilt by
            // filtering the whole list again with ==, which uses the same ordinal string equality
            // as the lookup, so the groups match.
            List<IGrouping<string, SEWER_Single_Element>> Keys = SEWER_Elements.ToLookup(t => t.NomeRete).ToList();

            for (int i = 0; i < Keys.Count; i++)
            {
                List<SEWER_Single_Element> groupList = SEWER_Elements.Where(t => t.NomeRete == Keys[i].Key).ToList();
                list.Add(groupList);
            }
            return list;
        }

        /// <summary>
        /// Applies the same grouping as GetRetiSewer to NET_elements by NomeRete. Entries that keep
        /// the default name all fall into one shared group.
        /// </summary>
        public List<List<NET_Single_Element>> GetRetiTecnologiche()
        {
            List<List<NET_Single_Element>> list = new List<List<NET_Single_Element>>();
            List<IGrouping<string, NET_Single_Element>> Keys = NET_elements.ToLookup(t => t.NomeRete).ToList();

            for (int i = 0; i < Keys.Count; i++)
            {
                List<NET_Single_Element> groupList = NET_elements.Where(t => t.NomeRete == Keys[i].Key).ToList();
                list.Add(groupList);
            }
            return list;
        }
    }

    /// <summary>
    /// The base class of every export entry. ElementType has no setter, so each subclass
    /// constructor has to assign _elementType, or it keeps the enum's default value.
    /// </summary>
    public class SingleElement
    {
        protected IFCEXP_CDOBJ.Type _elementType;
        private int _objType;
        /// <summary>
        /// Starts false, so an element is left out of the export counts until IsToExport is set to
        /// true.
        /// </summary>
        private bool isToExport;


        public IFCEXP_CDOBJ.Type ElementType
        {
            get { return _elementType; }
        }

        /// <summary>
        /// Maps the type to a fixed label. Any type without a case here returns an empty string.
        /// </summary>
        public string ElementTypeString
        {
            get
            {
                switch (_elementType)
                {
                    case IFCEXP_CDOBJ.Type.DTM:
                        return "DTM";
                    case IFCEXP_CDOBJ.Type.SEWER:
                        return "SEWER";
                    case IFCEXP_CDOBJ.Type.SEWER_JUNC:
                        return "SEWER_JUNC";
                    case IFCEXP_CDOBJ.Type.SEWER_COND:
                        return "SEWER_COND";
                    case IFCEXP_CDOBJ.Type.CULVERT:
                        return "CULVERT";
                    case IFCEXP_CDOBJ.Type.OBJ3D:
                        return "OBJ3D";
                    case IFCEXP_CDOBJ.Type.POLYLINE:
                        return "POLYLINE";
                    case IFCEXP_CDOBJ.Type.POINT:
                        return "POINT";
                    case IFCEXP_CDOBJ.Type.ALIGNMENT:
                        return "ALIGNMENT";
                    default:
                        return "";
                }
            }
        }

        public bool IsToExport
        {
            get
            {
                return isToExport;
            }

            set
            {
                isToExport = value;
            }
        }

        public int ObjType
        {
            get
            {
                return _objType;
            }

            set
            {
                _objType = value;
            }
        }
    }

    /// <summary>
    /// An entry for a 3D object found on a layer. Handle and Handled_TR start empty and are set
    /// after construction.
    /// </summary>
    public class OBJ3D_Single_Element : SingleElement
    {
        private string _layer = "";
        private string _handle = "";
        private string _handled_TR = "";

        public OBJ3D_Single_Element(string layer)
        {
            _elementType = IFCEXP_CDOBJ.Type.OBJ3D;
            _layer = layer;
        }

        public string Layer
        {
            get { return _layer; }
            set { _layer = value; }
        }

        public string Handle
        {
            get { return _handle; }
            set { _handle = value; }
        }

        public string Handled_TR
        {
            get { return _handled_TR; }
            set { _handled_TR = value; }
        }
    }

    /// <summary>
    /// A polyline entry. Is2D defaults to false, so a polyline counts as POLYLINE3D until it is
    /// marked 2D.
    /// </summary>
    public class POLYLINE_Single_Element : SingleElement
    {
        private bool _is2D;
        private string _layer = "";
        private string _handle = "";

        public POLYLINE_Single_Element(string layer)
        {
            // The layer is assigned through the Layer setter rather than the field; the result is
            // the same as in the other constructors.
            _elementType = IFCEXP_CDOBJ.Type.POLYLINE;
            this.Layer = layer;
        }

        public string Layer
        {
            get { return _layer; }
            set { _layer = value; }
        }
        public string Handle
        {
            get { return _handle; }
            set { _handle = value; }
        }
        public bool Is2D
        {
            get { return _is2D; }
            set { _is2D = value; }
        }

    }

    /// <summary>
    /// A point entry named by its layer. IsCDPunto starts false, and Handle starts empty until it
    /// is set.
    /// </summary>
    public class POINT_Single_Element : SingleElement
    {
        private bool _isCDPunto;
        private string _layer = "";
        private string _handle = "";

        public POINT_Single_Element(string layer)
        {
            _elementType = IFCEXP_CDOBJ.Type.POINT;
            _layer = layer;
        }

        public string Layer
        {
            get { return _layer; }
            set { _layer = value; }
        }
        public string Handle
        {
            get { return _handle; }
            set { _handle = value; }
        }
        public bool IsCDPunto
        {
            get { return _isCDPunto; }
            set { _isCDPunto = value; }
        }
    }


    public class DTM_Single_Element : SingleElement
    {
        private string _layer = "";
        /// <summary>
        /// The parameter has the same name as the field, so this._layer is needed to assign the
        /// field rather than the parameter.
        /// </summary>
        public DTM_Single_Element(string _layer)
        {
            this._layer = _layer;
            _elementType = IFCEXP_CDOBJ.Type.DTM;
        }

        public string Layer
        {
            get { return _layer; }
            set { _layer = value; }
        }

        public int NumFaces { get; set; }
    }

    /// <summary>
    /// Unlike the fixed-type entries, this class takes its type from the caller, so one class can
    /// hold any sewer type, such as SEWER, SEWER_JUNC or SEWER_COND.
    /// </summary>
    public class SEWER_Single_Element : SingleElement
    {
        private IEntityIDMgd _entID;

        /// <summary>
        /// NomeRete is the key that GetRetiSewer groups by. The names start as "-", so entries
        /// without a name share a group.
        /// </summary>
        private string _nomeRete = "-";
        private string _nomeJunc = "-";
        private string nomeRamo = "-";

        private string _handled_TR = "";
        public SEWER_Single_Element(string _nomeRete, IFCEXP_CDOBJ.Type _elType)
        {
            this._nomeRete = _nomeRete;
            _elementType = _elType;
        }

        public string NomeRete
        {
            get { return _nomeRete; }
            set { _nomeRete = value; }
        }

        public IEntityIDMgd EntID
        {
            get { return _entID; }
            set { _entID = value; }
        }

        public string NomeJunc
        {
            get { return _nomeJunc; }
            set { _nomeJunc = value; }
        }

        public string NomeRamo
        {
            get { return nomeRamo; }
            set { nomeRamo = value; }
        }

        public string Handled_TR
        {
            get { return _handled_TR; }
            set { _handled_TR = value; }
        }
    }

    /// <summary>
    /// A culvert entry named at construction. Its handles start empty and are set later.
    /// </summary>
    public class CULVERT_Single_Element : SingleElement
    {
        private string _nome = "";
        private string _handle = "";
        private string _handled_TR = "";
        public CULVERT_Single_Element(string _nome)
        {
            this._nome = _nome;
            _elementType = IFCEXP_CDOBJ.Type.CULVERT;
        }

        public string Nome
        {
            get { return _nome; }
            set { _nome = value; }
        }

        public string Handle
        {
            get { return _handle; }
            set { _handle = value; }
        }

        public string Handled_TR
        {
            get { return _handled_TR; }
            set { _handled_TR = value; }
        }
    }

    /// <summary>
    /// Takes no constructor arguments, so Nome, Handle and NomeInterno start empty until they are
    /// assigned after construction.
    /// </summary>
    public class ALIGNMENT_Single_Element : SingleElement
    {
        private string _nome = "";
        private string _handle = "";
        private string _nomeInterno = "";
        public ALIGNMENT_Single_Element()
        {
            _elementType = IFCEXP_CDOBJ.Type.ALIGNMENT;
        }

        public string Nome
        {
            get { return _nome; }
            set { _nome = value; }
        }

        public string Handle
        {
            get { return _handle; }
            set { _handle = value; }
        }

        public string NomeInterno
        {
            get { return _nomeInterno; }
            set { _nomeInterno = value; }
        }
    }

    /// <summary>
    /// Like SEWER_Single_Element, this entry takes its type from the caller. NomeRete is the key
    /// that GetRetiTecnologiche groups by, and its name fields default to empty strings rather than
    /// "-".
    /// </summary>
    public class NET_Single_Element : SingleElement
    {
        public IEntityIDMgd EntID { get; set; }
        public string NomeRete { get; set; } = "";
        public string NomeNodo { get; set; } = "";
        public string NomeRamo { get; set; } = "";
        public string Handle { get; set; } = "";

        public NET_Single_Element(string nomerete, IFCEXP_CDOBJ.Type elType)
        {
            NomeRete = nomerete;
            _elementType = elType;
        }
    }
}
