/*
 * Imports a folder of JPEG survey photos into the mission. The Disegna button reads each photo's
 * GPS position from EXIF and replaces the mission's image centers with them. It then converts the
 * centers between coordinate systems through CDCoordSys, draws a route polyline through them, and
 * places a footprint block at each one. The origin system is asked from the user only when the
 * mission data has none yet. The chosen folder is kept in application settings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Quatania.CDTranslatorMgd;

namespace MissionMgr {
    public partial class SurvImagesForm : Form {
        public SurvImagesForm() {
            InitializeComponent();

            TranslateStr();
        }

        /// <summary>
        /// The handle is passed by ref but only copied here. DrawPolyline later updates the field,
        /// not the caller's variable.
        /// </summary>
        public SurvImagesForm(Quatania.CDTranslatorMgd.IDizionarioMgd diz, MissionDataMgr data, string imglayer, int transparency, 
                              string routepoly_xappname, ref string routeasciihandle) {
            InitializeComponent();
            _diz = diz;
            Datamgr = data;
            _surveyimagelayer = imglayer;
            _transparency = transparency;
            _routepoly_xappname = routepoly_xappname;
            _route_asciihandle = routeasciihandle;

            TranslateStr();
        }

        private void TranslateStr() {
            Text = _diz.TrMsg("Controllo rilievo");
            label_images.Text = _diz.TrMsg("Seleziona cartella delle immagini");
            button_draw.Text = _diz.TrMsg("Disegna immagini");
            button_canc.Text = _diz.TrMsg("Annulla");
        }

        /// <summary>
        /// EXIF numbers are formatted and parsed with en-US so that '.' is always the decimal
        /// separator, whatever the user's culture.
        /// </summary>
        readonly System.Globalization.CultureInfo _ci = new System.Globalization.CultureInfo("en-US");
        IDizionarioMgd _diz;
        MissionDataMgr _datamgr;
        public MissionDataMgr Datamgr { get => _datamgr; set => _datamgr = value; }
        string _surveyimagelayer = "";
        int _transparency;
        string _routepoly_xappname = "";
        string _route_asciihandle = "";

        /// <summary>
        /// imports images. 
        /// It replaces all already existing image centers
        /// </summary>
        private void button_draw_Click(object sender, EventArgs e) {

            if (textBox_path.Text != "") {
                if(System.IO.Directory.Exists(textBox_path.Text)) {
                    string[] extensions = { ".jpg" };
                    // Extensions are lowercased before the match, so ".JPG" files are picked up
                    // too. Only ".jpg" matches, so ".jpeg" files are skipped.
                    var files = System.IO.Directory.GetFiles(textBox_path.Text, "*.*").Where(f => extensions.Contains((new System.IO.FileInfo(f)).Extension.ToLower())).ToArray();
                    if (files.Length > 0) {
                        // The previous centers are discarded. Each photo gets a new sequential
                        // _num starting at 0, in the order GetFiles returns the files.
                        Datamgr.Imagecenters = new List<CenterData>();

                        int num = 0;
                        foreach (string image in files) {
                            CenterData gp = new CenterData();
                            ReadPhotoData(image, ref gp._pt);
                            gp._num = num++;
                            Datamgr.Imagecenters.Add(gp);
                        }
                        #region reference system
                        List<CenterData> imagecenters = Datamgr.Imagecenters;
                        // ConvertImagePtArray refills this same list object only when the
                        // transform returns 1. On failure nothing is drawn, but the dialog still
                        // closes with OK.
                        if (ConvCoordSyst_Points(ref imagecenters)) {
                            Datamgr.Imagecenters = imagecenters;

                            //crea Ground_route 
                            Quatania.CADInterfaceMgd.CADDatoArrayMgd routexdat = null;
                            // The route xdata is built from the converted centers. DrawPolyline
                            // then draws the route on the survey image layer and writes the new
                            // entity handle back into _route_asciihandle.
                            Datamgr.CreateImgRoute(Datamgr.Imagecenters, ref routexdat);
                            DrawCad drawcad = new DrawCad(_diz);
                            string routelayer = "";
                            drawcad.Createlayer(_surveyimagelayer, Datamgr.Imagecolor, routelayer);
                            double linewidth = (int)(1 * 2);
                            Quatania.CADInterfaceMgd.CADDatoArrayMgd imgcenterroute = null;
                            Datamgr.ImgRoutepolID =
                                drawcad.DrawPolyline(imgcenterroute, ref _route_asciihandle, _surveyimagelayer, routexdat, linewidth);

                            // Footprints need the image angles, and SetImgCenterAngle derives them
                            // from the route. So both steps run only if the polyline was created.
                            if (Datamgr.ImgRoutepolID != null) {
                                List<CenterData> ptarray = Datamgr.Imagecenters;
                                Datamgr.SetImgCenterAngle(ref ptarray);
                                DrawImageRects();
                            }
                        }
                        #endregion
                        // OK is set as soon as any photos were found, whether or not the
                        // conversion and drawing succeeded.
                        DialogResult = System.Windows.Forms.DialogResult.OK;
                    } else {
                        MessageBox.Show(_diz.TrMsg("Fotografie non trovate!"));
                    }
                } else {
                    MessageBox.Show(_diz.TrMsg("Cartella non trovata!"));
                }
                // The dialog closes after a missing folder or empty folder too. Only an empty path
                // keeps it open for another try.
                this.Close();
            } else {
                MessageBox.Show(_diz.TrMsg("Seleziona la cartella delle immagini"));
            }
        }

        /// <summary>
        /// converts image centers coordinates
        /// </summary>
        /// <param name="pts"></param>
        /// <returns></returns>
        private bool ConvCoordSyst_Points(ref List<CenterData> pts) {
            bool ok = false;
            #region reference systems
            // The destination system must already be set on the mission, because it is never asked
            // for here.
            if (Datamgr.SistOut == "") {
                MessageBox.Show(_diz.TrMsg("Sistema coordinate destinazione non impostato"));
                return ok;
            }

            // With no stored origin system, the coordinate dialog is shown without a
            // destination-file picker. The chosen origin code is then kept on Datamgr for later
            // imports.
            if (Datamgr.SistIn == "") {
                string filename = "";
                CDCoordSys pt3dmanip = new CDCoordSys(_diz, Datamgr.SistOut, filename, Datamgr);
                bool showdestfolder = false;
                if (!pt3dmanip.requestSystemCoord(showdestfolder)) {
                    pt3dmanip.FreeUnmanagedMemory();
                    return ok;
                }
                Datamgr.SistIn = pt3dmanip.OriginCartSystCode.ToString();
            }

            // This check covers a dialog that returned true but left the origin code empty.
            if (Datamgr.SistIn == "") {
                MessageBox.Show(_diz.TrMsg("Sistema coordinate origine non impostato"));
                return ok;
            }

            string strDestSist = Datamgr.SistOut;
            string strOriginSist = Datamgr.SistIn;

            // A separate converter is created from the two stored codes. Its geoids must be set
            // before the transform because the native conversion uses them.
            CDCoordSys pt3dmanip1 = new CDCoordSys(_diz, strOriginSist, strDestSist, Datamgr);
            //settare i geoidi
            pt3dmanip1.SetGeoids();

            if (pt3dmanip1.ConvertImagePtArray(ref pts) == 1)
                ok = true;
            #endregion
            return ok;
        }

        /// <summary>
        /// Read image data from exif
        /// </summary>
        /// <param name="photo"></param>
        /// <param name="pt"></param>
        /// <returns></returns>
        private bool ReadPhotoData(string photo, ref Quatania.GenericDatoMgd.Point3DMgd pt) {
            bool ret = false;
            string latitude = "";
            string longitude = "";
            string altitude = "";
            try {
                ExifLib.ExifReader exifReader = new ExifLib.ExifReader(photo);

                latitude = RenderTag(exifReader, ExifLib.ExifTags.GPSLatitude);
                longitude = RenderTag(exifReader, ExifLib.ExifTags.GPSLongitude);

                // Photos without GPS latitude or longitude leave the point as CenterData created
                // it. Such a photo is still added as a center.
                if (latitude == "" || longitude == "")
                    return true;

                altitude = RenderTag(exifReader, ExifLib.ExifTags.GPSAltitude);

                double val = 0.0d;
                string ylot = getTransformCoordString(latitude);
                string xlat = getTransformCoordString(longitude);
                // TryParse sets val to 0 on failure, so an empty or unparsable string gives a 0
                // coordinate. This parse and the string getTransformCoordString returns use the current culture.
                double.TryParse(xlat, out val);
                // Longitude becomes x and latitude becomes y. West and South references negate the
                // value, so 10.5 with ref "W" gives x = -10.5.
                pt.x = RenderTag(exifReader, ExifLib.ExifTags.GPSLongitudeRef).StartsWith("W") ? -val : val;
                double.TryParse(ylot, out val);
                pt.y = RenderTag(exifReader, ExifLib.ExifTags.GPSLatitudeRef).StartsWith("S") ? -val : val;
                double.TryParse(altitude, out val);
                pt.z = val;

            } catch (Exception exc) {
                MessageBox.Show(exc.Message);
            }

            return ret;
        }

        /// <summary>
        /// Draws image footprints
        /// </summary>
        private void DrawImageRects() {

            DrawCad drawcad = new DrawCad(_diz);
            string layer = "";
            drawcad.Createlayer(_surveyimagelayer, Datamgr.Imagecolor, layer);
            // Each scale is a ground size divided by a block-definition size. For example, a
            // ground width of 120 and a block height of 2 give len1 = 60. The two values are
            // passed to DrawPhotoFrames swapped, as len2 then len1.
            double len1 = Datamgr.Ground_img_width / Datamgr.Blockdef_height;
            double len2 = Datamgr.Ground_img_height / Datamgr.Blockdef_width;
            // A zero scale means the ground image width or height has not been entered, so no
            // frames are drawn.
            if (len1 == 0 || len2 == 0) {
                MessageBox.Show(_diz.TrMsg("Inserisci prima le dimensioni dei fotogrammi a terra."), "CIVIL DESIGN", MessageBoxButtons.OK);
                return;
            }
            // DrawPhotoFrames fills this collection by ref with the ids of the inserted block
            // references.
            var blkrefids = Datamgr.ImgBlkrefIDs; //the new ids
            Quatania.CADInterfaceMgd.CADDatoArrayMgd xdat = new Quatania.CADInterfaceMgd.CADDatoArrayMgd();
            Datamgr.CreatePhotoXData(Datamgr.Appname, this._surveyimagelayer, ref xdat);
            drawcad.DrawPhotoFrames(Datamgr.Assemblyfolder, Datamgr.Blockdefname, Datamgr.Imagecenters,
                                    ref blkrefids, xdat, _surveyimagelayer, len2, len1);
            // The display is refreshed so the new frames show at once.
            Quatania.CADFactoryMgd.CADFactory.GetGeneralUtils().UpdateDisplay();
        }

        private string RenderTag(ExifLib.ExifReader el, ExifLib.ExifTags tagValue) {
            object value;
            if (el.GetTagValue(tagValue, out value)) {
                // Scalar double tags other than altitude are shown with their raw rational parts
                // when those can be read as int[]. For example, a value of 2.5 with parts 5 and 2
                // becomes "2.5 (5/2)".
                if (value is double && tagValue != ExifLib.ExifTags.GPSAltitude && el.GetTagValue(tagValue, out int[] components)) {
                    value = string.Format("{0} ({1}/{2})", value, components[0], components[1]);
                }

                if (value is Array array) {
                    // An array such as degrees, minutes and seconds is joined as "45, 30, 36.5".
                    // getTransformCoordString splits this format on commas.
                    return string.Join(", ", (from object x in array.Cast<object>() select Convert.ToString(x, _ci)).ToArray());
                } else {
                    return value.ToString();
                }
            } else {
                // A missing tag gives "", which callers treat as no data.
                return "";
            }
        }

        private string getTransformCoordString(string stringDMS) {
            string retString = "";

            //il formato dell'argomento č del tipo variabile DD,MM,SS.sss
            string[] strs = stringDMS.Split(',');
            // Any string that does not split into exactly three parts gives "". TryParse then
            // turns that into a 0 coordinate.
            if (strs.Length == 3) {
                double d = Convert.ToDouble(strs[0], _ci);
                double m = Convert.ToDouble(strs[1], _ci);
                double s = Convert.ToDouble(strs[2], _ci);

                // Degrees, minutes and seconds become decimal degrees. For example, "45, 30, 36"
                // gives 45 + 30/60 + 36/3600 = 45.51.
                retString = Convert.ToString(d + m / 60 + s / 3600);
            }

            return retString;
        }

        /// <summary>
        /// sets folder path
        /// </summary>
        private void button_path_Click(object sender, EventArgs e) {
            FolderBrowserDialog openFolderDialog = new FolderBrowserDialog();
            // The browser opens at the last folder used. The new choice is saved at once, so it
            // persists across sessions.
            openFolderDialog.SelectedPath = Properties.Settings.Default.img_folder;
            if (openFolderDialog.ShowDialog() == DialogResult.OK) {
                textBox_path.Text = openFolderDialog.SelectedPath;
                Properties.Settings.Default.img_folder = openFolderDialog.SelectedPath;
                Properties.Settings.Default.Save();
            }
        }

        /// <summary>
        /// set no cancel editing, closes dialog
        /// </summary>
        private void button_canc_Click(object sender, EventArgs e) {
            // No is returned, not Cancel, so callers that test for OK treat this as no import.
            DialogResult = System.Windows.Forms.DialogResult.No;
            this.Close();
        }
    }
}
