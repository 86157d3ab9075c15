/*
 * Holds the Obj3D records being worked on, a list of layer names and a map from object-type code
 * to name. The constructor fills the type map from CdObjectsManager, adding entries in ascending
 * name order, and leaves the map empty when no dictionary is given. GetObj3DOfLayer filters the
 * records by exact layer match, and GetObject3DName asks CdObjectsManager for the name of one
 * type. Obj3D is a plain holder for one entity's id, type, layer, classification, style, material
 * and further values, and each of these starts at an empty, zero or null default.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Quatania.CADInterfaceMgd;
using Quatania.CDTranslatorMgd;
using Quatania.CDBIM_Classifications;
using Quatania.CDBIM_Materials;
using Quatania.CDBIM_Objects;

namespace CDBIMUTILS
{
    public class Objects3D
    {
        #region "Attributiprivati"

        private List<Obj3D> objs3D = new List<Obj3D>();
        
        private List<string> layerList = new List<string>();

        private Dictionary<int, string> objTypes = new Dictionary<int, string>();

        private IDizionarioMgd diz;
        #endregion

        #region "Attributipubblici"
        /// <summary>
        /// The setters replace the list reference, so anyone still holding the previous list no
        /// longer sees what is stored here.
        /// </summary>
        public List<Obj3D> Objs3D
        {
            get { return this.objs3D; }
            set { this.objs3D = value; }
        }

        public List<string> LayerList
        {
            get {return this.layerList;}
            set {this.layerList = value;}
        }

        public Dictionary<int, string> ObjTypes
        {
            get
            {
                return this.objTypes;
            }
            set
            {
                this.objTypes = value;
            }
        }
        #endregion

        #region "Costruttori"
        public Objects3D(IDizionarioMgd _diz)
        {
            this.diz = _diz;
            LoadObjectTypes();
        }
        #endregion

        #region "MetodiPubblici"

        /// <summary>
        /// Builds a lookup over all records on every call, so the cost grows with the size of
        /// objs3D. Keys are compared with the default string comparison, which is case-sensitive.
        /// An unknown layer gives a new empty list and never null. Example: for records on layers
        /// A, B, A and the argument "A", it returns the two A records in list order.
        /// </summary>
        public List<Obj3D> GetObj3DOfLayer(string layer)
        {
            List<Obj3D> l = new List<Obj3D>();
            var lookup = objs3D.ToLookup(t => t.Layer);
            if(lookup.Contains(layer))
            {
                l = lookup[layer].ToList();
            }
            return l;
        }

        public string GetObject3DName(int _type)
        {
            return CdObjectsManager.GetObjectName(_type);
        }
        #endregion

        #region "MetodiPrivati"
        /// <summary>
        /// Add throws if ObjectsNames yields the same key twice. A null dictionary leaves the map
        /// cleared and empty.
        /// </summary>
        private void LoadObjectTypes()
        {
            ObjTypes.Clear();
            if (this.diz == null)
            {
                return;
            }
            foreach (KeyValuePair<int, string> o in CdObjectsManager.ObjectsNames.ToList<KeyValuePair<int, string>>().OrderBy(t => t.Value))
            {
                objTypes.Add(o.Key, o.Value);
            }
        }
        #endregion
    }

    /// <summary>
    /// Every field has a default: empty strings, zero for the numbers, null for the material and
    /// classification element, and false for HasCADMaterial; EntId stays unassigned until it is
    /// set.
    /// </summary>
    public class Obj3D
    {
        #region "Attributiprivati"
        private IEntityIDMgd entId;
        private int objType = 0;
        private string layer = "";
        private string classificationName = "";
        private string userStyleName="";
        private CDMaterial material = null;
        private ClassificationElement classificationElement = null;
        private bool hasCADMaterial = false;
        private double length = 0;
        private int readOnly = 0;
        private string _IFC_GUID="";
        #endregion

        #region "Attributipubblici"
        public IEntityIDMgd EntId
        {
            get { return this.entId; }
            set { this.entId = value; }
        }
        
        public int ObjType
        {
            get { return this.objType; }
            set { this.objType = value; }
        }

        public CDMaterial Material
        {
            get { return this.material; }
            set { this.material = value; }
        }

        public string Layer
        {
            get { return this.layer; }
            set { this.layer = value; }
        }

        public string ClassificationName
        {
            get { return this.classificationName; }
            set { this.classificationName = value; }
        }

        public ClassificationElement ClassificationElement
        {
            get { return this.classificationElement; }
            set { this.classificationElement = value; }
        }

        public string UserStyleName
        {
            get { return this.userStyleName; }
            set { this.userStyleName = value; }
        }

        public bool HasCADMaterial
        {
            get { return this.hasCADMaterial; }
            set { this.hasCADMaterial = value; }
        }

        public double Length
        {
            get { return this.length; }
            set { this.length = value; }
        }

        public int ReadOnly
        {
            get { return this.readOnly; }
            set { this.readOnly = value; }
        }

        public string IFC_GUID
        {
            get { return this._IFC_GUID; }
            set { this._IFC_GUID = value; }
        }
        #endregion

        #region "Costruttori"
        public Obj3D()
        {
        }
        #endregion
    }
}
