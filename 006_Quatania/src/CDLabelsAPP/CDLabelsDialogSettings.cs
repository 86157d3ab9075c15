using System;
using System.Xml.Serialization;
using System.IO;
using System.Drawing;

namespace Quatania.CDLabelsAPP
{
    /// <summary>
    /// Classe di supporto.
    /// Organizza i dati salvati nel file .xml di configurazione relativo a una form
    /// </summary>
    [Serializable()]
    public class CDLabelsDialogSettings
    {
        private Size dialogSize;
        private string shortFileName;

        /// <summary>
        /// Costruttore. Non fa nulla.
        /// </summary>
        public CDLabelsDialogSettings()
        {

        }

        /// <summary>
        /// Costruttore. Imposta il nome del file di configurazione relativo a questa form uguale a <c>dialogName</c> con l'estensione .xml.
        /// </summary>
        /// <param name="dialogName">Il nome del file di configurazione relativo a questa form.</param>
        public CDLabelsDialogSettings(string dialogName)
        {
            // The file name is the dialog name plus ".xml". For example, "Main" gives "Main.xml".
            this.shortFileName = dialogName + ".xml";
        }

        public Size DialogSize
        {
            get
            {
                return this.dialogSize;
            }
            set
            {
                this.dialogSize = value;
            }
        }

        public string ShortFileName
        {
            get
            {
                return this.shortFileName;
            }
            set
            {
                this.shortFileName = value;
            }
        }

        /// <summary>
        /// Writes this object as XML to a file named ShortFileName inside folderPath. An existing
        /// file is overwritten, and the folder must already exist.
        /// </summary>
        public void writeSettings(string folderPath)
        {
            // A backslash is added only when the path ends with neither a backslash nor "//".
            if ((!folderPath.EndsWith("\\")) && (!folderPath.EndsWith("//")))
            {
                folderPath += "\\";
            }
            // XmlSerializer writes the public read/write properties DialogSize and ShortFileName.
            // It needs the public parameterless constructor to read the file back.
            XmlSerializer xmlSer = new XmlSerializer(this.GetType());
            using (TextWriter textWriter = new StreamWriter(folderPath + this.shortFileName))
            {
                xmlSer.Serialize(textWriter, this);
                textWriter.Close();
            }
        }
    }
}
