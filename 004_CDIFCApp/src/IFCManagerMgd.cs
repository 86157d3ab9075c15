/*
 * Holds the options for the IFC export and saves or loads any object as an XML file. IfcSettings
 * keeps each option in a private field with a public read/write property, and the fields start
 * with defaults: 0.3 for both thickness values, "IFC4" as the version, and the origin for both
 * translation points. ObjectSerializer.WriteXML writes an instance to a file. ReadXML reads one
 * back and returns null instead of throwing, so a missing or unreadable file comes back as null.
 */
using Quatania.GenericDatoMgd;
using Quatania.CADInterfaceMgd;
using System.Collections.Generic;
using System;
using System.Xml.Serialization;
using System.IO;
using System.Windows.Forms;

namespace CDIFCApp
{
    [Serializable]
    public class IfcSettings
    {
        #region Variabili dichiarazione
        /// <summary>
        /// These defaults stay in effect until a property is set, for example by the values that
        /// ReadXML returns from a saved file.
        /// </summary>
        private double pointThick = 0.3;
        private double polyThick = 0.3;
        /// <summary>
        /// This value is meant to be a key of GetRepresentationStrings, where 0 is Brep and 1 is
        /// Tessellation; nothing checks the range, so any int is kept, and it defaults to 0.
        /// </summary>
        private int representationType;
        private bool isPolyPntSolid;
        private string givenName = "";
        private string familyName = "";
        private string organization = "";
        private string ifcVer = "IFC4";
        private bool isModelTraslation;
        private bool alignment_offset;
        /// <summary>
        /// Field initializers run for each instance, so each IfcSettings gets its own origin points
        /// and no Point3DMgd is shared between instances.
        /// </summary>
        private Quatania.GenericDatoMgd.Point3DMgd pntFrom = new Quatania.GenericDatoMgd.Point3DMgd(0, 0, 0);
        private Quatania.GenericDatoMgd.Point3DMgd pntTo = new Quatania.GenericDatoMgd.Point3DMgd(0, 0, 0);
        #endregion
        #region Properties
        public double PointThick
        {
            get { return pointThick; }
            set { pointThick = value; }
        }
        public double PolyThick
        {
            get { return polyThick; }
            set { polyThick = value; }
        }

        public int RepresentationType
        {
            get { return representationType; }
            set { representationType = value; }
        }

        public bool IsPolyPntSolid
        {
            get { return isPolyPntSolid; }
            set { isPolyPntSolid = value; }
        }

        public string GivenName
        {
            get { return givenName; }
            set { givenName = value; }
        }

        public string FamilyName
        {
            get { return familyName; }
            set { familyName = value; }
        }

        public string Organization
        {
            get { return organization; }
            set { organization = value; }
        }

        public string IfcVer
        {
            get { return ifcVer; }
            set { ifcVer = value; }
        }

        public bool Alignment_offset
        {
            get { return alignment_offset; }
            set { alignment_offset = value; }
        }
        public bool IsModelTraslation
        {
            get { return isModelTraslation; }
            set { isModelTraslation = value; }
        }

        public Point3DMgd PntFrom
        {
            get
            {
                return pntFrom;
            }

            set
            {
                pntFrom = value;
            }
        }

        public Point3DMgd PntTo
        {
            get
            {
                return pntTo;
            }

            set
            {
                pntTo = value;
            }
        }
        #endregion

        /// <summary>
        /// Builds a new dictionary on each call, so changing the returned map does not affect later
        /// calls.
        /// </summary>
        public Dictionary<int, string> GetRepresentationStrings()
        {
            Dictionary<int, string> pair = new Dictionary<int, string>();
            pair.Add(0, "Brep");
            pair.Add(1, "Tessellation");

            return pair;
        }

    }

    #region Export/Import Parameters
    public static class ObjectSerializer
    {
        /// <summary>
        /// An extension method for any object, whose serializer is built from the runtime type.
        /// StreamWriter creates the file or overwrites an existing one. Errors are caught and not
        /// rethrown, including a null obj, which fails at GetType, and a path that cannot be
        /// written; the user sees the exception message in a message box.
        /// </summary>
        public static void WriteXML(this object obj, string path)
        {
            TextWriter writer = null;
            try
            {
                var serializer = new XmlSerializer(obj.GetType());
                writer = new StreamWriter(path);
                serializer.Serialize(writer, obj);
                writer.Close();
            }
            catch (Exception ex)
            {
                // Closes the file when it was opened before the failure, for example when
                // Serialize throws partway, so the path is not left locked.
                if (writer != null) writer.Close();
                MessageBox.Show(null, ex.Message, "Attenzione!");
            }


        }

        /// <summary>
        /// obj is used only for its runtime type, so passing new IfcSettings() makes this read
        /// IfcSettings, and the caller must cast the result. A missing file, bad XML or a type
        /// mismatch all return null without showing any message.
        /// </summary>
        public static object ReadXML(object obj, string path)
        {
            TextReader reader = null;
            try
            {
                if (!File.Exists(path)) return null;
                var deserializer = new XmlSerializer(obj.GetType());
                reader = new StreamReader(path);
                object result = deserializer.Deserialize(reader);
                reader.Close();
                return result;
            }
            catch
            {
                if (reader != null) reader.Close();
                return null;
            }
        }
    }
    #endregion
}
