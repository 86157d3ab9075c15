/*
 * Saves any object to an XML file with XmlSerializer and loads it back. Writing reports failures
 * in a message box; reading returns null for a missing file or any error.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using System.Windows.Forms;

namespace CDQtr
{
    public static  class ObjectSerializer
    {
        public static void WriteXML(this object obj, string path)
        {
            TextWriter writer = null;
            try
            {
                var serializer = new XmlSerializer(obj.GetType());
                // Creates the file or overwrites it.
                writer = new StreamWriter(path);
                serializer.Serialize(writer, obj);
                writer.Close();
               
            }
            catch (Exception e)
            {
                // Closes a writer that was opened, so the file is not left open. The exception is
                // shown to the user and not rethrown.
                if (writer != null) writer.Close();
                MessageBox.Show(null, e.Message, "Attenzione!");
            }
            
        }
        /// <summary>
        /// obj is used only for its runtime type, which decides what is deserialized. The caller
        /// casts the result.
        /// </summary>
        public static object ReadXML(object obj, string path)
        {
            TextReader reader = null;
            try
            {

                // A missing file returns null without raising an exception.
                if (!File.Exists(path)) return null;

                var serializer = new XmlSerializer(obj.GetType());
                reader = new StreamReader(path);
               
                object o= serializer.Deserialize(reader);
                reader.Close();
                return o;
            }
            catch
            {
                if (reader != null) reader.Close();
                return null;
            }
        }

    }
}
