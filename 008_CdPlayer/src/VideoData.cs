/*
 * Downloads a video catalogue and a credits text from addresses held in application settings,
 * saves them in the user temp folder, and parses the catalogue into VideoElement entries.
 * ReadVideoData puts the whole credits file into CreditsText, then reads the catalogue line by
 * line, where header lines set the category for the entries after them. It returns 1 after parsing
 * and 0 when either download fails.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Forms;
using System.Net;
using System.IO;

namespace CdPlayer
{
    public class VideoData
    {

        /// <summary>
        /// These settings serve both as download addresses and as the source of the temp file
        /// names.
        /// </summary>
        string datafile = Properties.Settings.Default.datafile;
        string credits = Properties.Settings.Default.credits;
        string userTemp = "";
        string userTemp2 = "";

        public string CreditsText { get; set; } = "";
        public List<VideoElement> VideoList { get; set; } = new List<VideoElement>();
        public int ReadVideoData()
        {
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
            WebClient client = new WebClient();
            // The temp name keeps the source's base name with a .txt extension, so a source ending
            // "list.dat" is saved as "list.txt" in the temp folder.
            userTemp = Path.GetTempPath() + Path.GetFileNameWithoutExtension(datafile) + ".txt";
            userTemp2 = Path.GetTempPath() + Path.GetFileNameWithoutExtension(credits) + ".txt";

            try
            {
                client.DownloadFile(datafile, userTemp);
                client.DownloadFile(credits, userTemp2);
            }
            catch
            {
                // On a failed download, VideoList and CreditsText keep their earlier contents.
                return 0;
            }

            StreamReader sr2 = new StreamReader(userTemp2);
            if(sr2!=null)
            {
                this.CreditsText = sr2.ReadToEnd();
                sr2.Close();
            }
            this.VideoList.Clear();
            StreamReader sr = new StreamReader(userTemp);
            if (sr != null)
            {
                string category = "";
                while (!sr.EndOfStream)
                {
                    string str = sr.ReadLine();
                    // A header such as "<Music>" sets the category to "Music"; entries before any
                    // header get an empty category.
                    if(str.StartsWith("<"))
                    {
                        str = str.Replace("<", "");
                        category = str.Replace(">", "");
                    }
                    else 
                    if( !str.StartsWith("//"))
                    {
                        // "2|clip.mp4|Intro" gives type 2, Url "clip.mp4" and Descrizione "Intro";
                        // blank lines and lines with any other number of fields are skipped.
                        string[] temp = str.Split(new string[] { "|" }, StringSplitOptions.None);
                        if(temp.Length==3)
                        {
                            VideoElement ve = new VideoElement();
                            ve.Categoria = category;
                            // A first field that is not an integer makes Convert.ToInt32 throw out
                            // of ReadVideoData.
                            ve.Tipo = (VIDEO_TYPE)Convert.ToInt32(temp[0]);
                            ve.Url = temp[1];
                            ve.Descrizione = temp[2];
                            this.VideoList.Add(ve);
                        }
                    }
                }
                sr.Close();
                File.Delete(userTemp); 
                return 1;
            }
            return 0;

        }
    }
    public class VideoElement
    {
        VIDEO_TYPE tipo;
        public VIDEO_TYPE Tipo { get => tipo; set => tipo = value; }
        public string Categoria { get => categoria; set => categoria = value; }
        public string Url { get => url; set => url = value; }
        public string Descrizione { get => descrizione; set => descrizione = value; }

        string categoria = "";
        string url = "";
        string descrizione = "";
    }
}
