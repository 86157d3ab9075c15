/*
 * Hosts a DotSpatial map window that loads a raster, a shape file or a line set, chosen by the
 * first command-line argument, and writes the chosen data to exchange files under the
 * application's SavedData and DataSupport folders. The constructor picks the mode and sets flags:
 * isFromCDCP, isSHP_import, isCALCDEM_import, isWBT or rtp_args. ImportForm_Load then adds the
 * layers, and the toolbar handlers export points, contours, 3D polylines, a shape or an image.
 * Each export ends in SaveInteropData, which writes impType first, so impType must be set before
 * it runs. SHP_Import_FileName and Calcdem_Filename must be assigned before the form loads in
 * their modes, and IsToClose makes Shown close the form at once, after which FormClosing writes
 * nothing.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Collections.Generic;
using DotSpatial.Controls;
using DotSpatial.Topology;
using DotSpatial.Data;
using DotSpatial.Symbology;
using DotSpatial.Projections;
using System.Drawing.Drawing2D;

namespace cdImportManager
{
    /// <summary>
    /// Each export stores its member name, through ToString, as the first line of interop.set, so
    /// renaming a member changes what the reading program receives; NONE is written when a
    /// caller-opened form closes without an import.
    /// </summary>
    public enum ImportType { NONE, POINTS, CONTOURS, IMAGE, FEATURE, CALCDEM };
    /// <summary>
    /// Set from the file extension in the constructor or in ChooseFile; only TIF triggers the
    /// byte-data warnings on open and in WritePNTS_File.
    /// </summary>
    public enum FileType { TIF, ASC, DEM, NONE };

    public partial class ImportForm : Form
    {
        private string fileName = "";                               //path to raster file
        private bool isFromCDCP = false;                            //true if form is opened from cdcp
        /// <summary>
        /// Checked by Shown, which then closes the form, and by FormClosing, which then skips
        /// writing interop.set.
        /// </summary>
        private bool isToClose;                                     //true if form must be closed after opening (no raster)
        FileType fileType;                                          //type of the opened raster
        ImportType impType;                                         //type of import operation

        /// <summary>
        /// After a drag it holds four corners: the press point, (release X, press Y), the release
        /// point and (press X, release Y); DrawSelection reads indices 0 and 2.
        /// </summary>
        List<Coordinate> selectionPoints = new List<Coordinate>();  //selection points collection
        /// <summary>
        /// Counts the corners stored for the current drag: 1 after MouseDown and 2 after MouseUp,
        /// which adds the remaining three.
        /// </summary>
        int mouseClicksOnSelection = 0;
        /// <summary>
        /// True while the map is in select mode; only then do the mouse handlers build a selection.
        /// </summary>
        bool isSelection = false;
        /// <summary>
        /// The layer and feature set of the drawn rectangle, replaced on every completed drag; the
        /// feature set's name selLayName is how ClearSelection and isAreaSelectedLayer find this
        /// layer.
        /// </summary>
        MapPolygonLayer polygonLayer;
        FeatureSet fs = new FeatureSet(FeatureType.Polygon);

        /// <summary>
        /// Mode flag set by -SHP_import; toolStripButtonImportContours_Click also sets it for a
        /// moment so that SaveInteropData takes its shape branch.
        /// </summary>
        bool isSHP_import;
        bool isCALCDEM_import;
        /// <summary>
        /// The smaller raster cell side, taken in Load for CALCDEM mode; it sets the sampling
        /// spacing along polylines in ExtractElevation.
        /// </summary>
        double minDEMCellSize = 0;

        bool isWBT = false;                                         //true if launched by WBT menu
        /// <summary>
        /// The full -WBT argument array; Load adds every entry after the first as a map layer.
        /// </summary>
        string[] wbtArgs = null;

        IMapRasterLayer curRasterLayer;                             //current raster layer on map
        IMapFeatureLayer curFeatureLayer;                           //current feature layer on map
        IMapFeatureLayer SHP_import_Feature_Layer;                  //feature layer for import (importType SHP)
        IMapRasterLayer cropLayer;                                  //crop raster added by AddCropRaster

        #region Variabili di scambio e collegamento con l'apllicazione cdcp
        string path = "";                                           //path dell'applicazione
        string xyz_bin = "";                                        //path file binario di scambio
        string paramFile = "";                                      //file dei parametri di scambio
        string _SHP_Import_FileName = "";                              //Shape file to import (SHP_import)
        string contourColorFile = "";                               //file contenente i colormap delle curve di livello
        string imageLegendFile = "";                                //file contenente l'indice dei colori
        string shp_local = "";
        #endregion

        #region Selection Zone
        /// <summary>
        /// Inclusive cell bounds of the selection, set by DrawSelection and read by WritePNTS_File
        /// and AddCropRaster, so they matter only while a selection layer is on the map.
        /// </summary>
        int startSelRow;
        int endSelRow;
        int startSelCol;
        int endSelCol;
        int selRows;
        int selCols;
        /// <summary>
        /// selRows times selCols, e.g. rows 10 to 19 and columns 5 to 14 give 10 x 10 = 100 points.
        /// </summary>
        long numSelPoints;
        RcIndex rcSelStart;
        RcIndex rcSelEnd;
        string selLayName = "selectionLayer";
        #endregion

        #region DEM calculations
        /// <summary>
        /// Filled by toolStripButtonContour_Click and written to contour_colors.txt by
        /// SaveInteropData; for line contours each color pairs with contour_elev at the same index,
        /// for polygon contours with contour_limits.
        /// </summary>
        Color[] contour_colors;
        double[] contour_elev;
        List<string> contour_limits = new List<string>();
        /// <summary>
        /// Gate for toolStripButtonImportContours_Click, cleared whenever a new file is opened.
        /// </summary>
        bool isContourCalculated;
        #endregion

        #region Costruttori
        /// <summary>
        /// Picks the mode from args[0]. A value that is not one of the flags opens that raster for
        /// point import. -SHP_import and -CALCDEM reduce the toolbar to the import button. -WBT
        /// hides the toolbar for a results view. -RTP only stores the arguments for RTP. -file
        /// keeps the full standalone toolbar with "Save" labels.
        /// </summary>
        public ImportForm(string[] args)
        {
            InitializeComponent();

            // Loads DotSpatial extensions through appManager1, which the designer links to the
            // dock manager, header control and status strip.
            appManager1.LoadExtensions();

            // Here Checked is the pan state; toolStripButtonSelect_Click enters selection when
            // CheckOnClick flips it to false.
            toolStripButtonSelect.Checked = true;                       //selezione area attiva

            //definisco il path di lavoro
            path = Application.StartupPath;
            // SavedData is created on every start so that the exchange file paths below have a
            // folder.
            if (!Directory.Exists(path + "\\SavedData"))
            {
                Directory.CreateDirectory(path + "\\SavedData");
            }
            xyz_bin = path + "\\SavedData\\import.bin";
            paramFile = path + "\\SavedData\\interop.set";
            shp_local = path + "\\SavedData\\wfs_import.shp";
            contourColorFile = path + "\\SavedData\\contour_colors.txt";
            imageLegendFile = path + "\\SavedData\\legend_colors.txt";

            //elimino eventuali vecchi file presenti
            string[] savedFiles = Directory.GetFiles(path + "\\SavedData");
            // Clears leftovers from earlier runs so the caller reads no stale results; any path
            // containing interop.set is kept, and a file that cannot be deleted is silently left
            // in place.
            foreach (string f in savedFiles)
            {
                if (f.Contains(("interop.set")) == false)              //dontdelete anymore interop.set
                {
                    try
                    {
                        File.Delete(f);
                    }
                    catch { }
                }
            }
            
            // Stays blank until the pointer moves over a raster, see map1_GeoMouseMove.
            toolStripStatusValue.Text = "";

            // Any first argument that is not a known flag is taken as a raster path opened for the
            // calling program.
            if ((args[0] != "-file") && (args[0] != "-SHP_import") && (args[0] != "-CALCDEM") && (args[0] != "-WBT") && (args[0] != "-RTP"))
            {
                isFromCDCP = true;
                // Goes through the FileName property, which sets the fileName field read below.
                FileName = args[0];
                if (File.Exists(FileName))
                {
                    toolStripButtonOpen.Visible = false;
                    toolStripButtonImport.Text = "Import model points";
                    // The extension match ignores case; any extension other than tif, tiff, asc or
                    // dem leaves fileType at its default value, TIF, the first enum member.
                    if ((Path.GetExtension(fileName).ToLower() == ".tif") || (Path.GetExtension(fileName).ToLower() == ".tiff"))
                    {
                        fileType = FileType.TIF;
                    }
                    else if (Path.GetExtension(fileName).ToLower() == ".asc")
                    {
                        fileType = FileType.ASC;
                    }
                    else if (Path.GetExtension(fileName).ToLower() == ".dem")
                    {
                        fileType = FileType.DEM;
                    }

                    // The wait form is shown without blocking and refreshed so it paints while the
                    // raster loads on this thread.
                    FormWait wait = new FormWait(0, "Import", "Please wait...");
                    wait.Show();
                    wait.Refresh();
                    if (fileType == FileType.TIF)
                    {
                        // A TIF whose cells are bytes is treated as an image with no heights, and
                        // the user decides whether to go on.
                        IRaster r = Raster.Open(fileName);
                        if ((r != null) && (r.DataType == typeof(byte)))                //No Elevation data found
                        {
                            DialogResult dlg;
                            dlg = MessageBox.Show("No elevation data found in this file.\nDo you still want to import?", "Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                            if (dlg == DialogResult.No)
                            {
                                // Shown will close the form; no layer is added.
                                isToClose = true;
                            }
                            else
                            {
                                curRasterLayer = map1.AddLayer(FileName) as IMapRasterLayer;
                                if (File.Exists(xyz_bin))                                //deleting old data
                                {
                                    File.Delete(xyz_bin);
                                }
                            }
                        }
                        else
                        {
                            curRasterLayer = map1.AddLayer(FileName) as IMapRasterLayer;
                            if (File.Exists(xyz_bin))                                   //deleting old data
                            {
                                File.Delete(xyz_bin);
                            }
                        }
                    }
                    else
                    {
                        curRasterLayer = map1.AddLayer(FileName) as IMapRasterLayer;
                    }
                    // Removes any import.bin, so a form that closes without exporting leaves no
                    // points file.
                    if (File.Exists(xyz_bin))                                        //deleting old data
                    {
                        File.Delete(xyz_bin);
                    }
                    wait.Close();
                }
                else
                {
                    MessageBox.Show("Invalid path!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    // A missing path sets IsToClose, so Shown closes the form.
                    IsToClose = true;
                }
            }
            else if (args[0] == "-SHP_import" || args[0] == "-CALCDEM")
            {
                // Both modes set isFromCDCP, so a successful import closes the form; their layers
                // are added later in ImportForm_Load, once SHP_Import_FileName or Calcdem_Filename
                // has been set.
                isFromCDCP = true;
                if (args[0] == "-SHP_import")
                {
                    toolStripButtonImport.Text = "Import Shape File";
                    isSHP_import = true;
                }
                else
                {
                    toolStripButtonImport.Text = "Import 3D polylines";
                    isCALCDEM_import = true;
                }
                // In these modes the import button is the only toolbar action left.
                toolStripButtonOpen.Visible = false;
                toolStripButtonSelect.Visible = false;
                toolStripButtonImportContour.Visible = false;
                toolStripButtonContour.Visible = false;
                toolStripSeparator1.Visible = false;
                toolStripSeparator2.Visible = false;
                toolStripSeparator3.Visible = false;
                toolStripSeparator4.Visible = false;
                toolStripButtonSaveImage.Visible = false;
                toolStripOptions.Visible=false;
            }
            else if (args[0] == "-WBT")
            {
                // Kept for ImportForm_Load, which adds args[1] onward as layers.
                wbtArgs = args;
                toolStrip1.Visible = false;
                spatialStatusStrip1.Visible = true;
                this.Text = "Results View";
                this.ShowIcon = false;
                isWBT = true;
            }
            else if (args[0] == "-RTP")
            {
                // -RTP adds no layers; the caller runs RTP, which checks these arguments again.
                rtp_args = args;
            }
            else
            {
                // Standalone use: the same export is labelled as saving, and isFromCDCP stays
                // false, so exports do not close the form.
                toolStripButtonImport.Text = "Save points";
                importPointColorOption.Text = "Save points color";
            }
        }
        
        /// <summary>
        /// Sets only xyz_bin and paramFile; unlike the array constructor, it neither creates nor
        /// empties SavedData and does not ask about byte data.
        /// </summary>
        public ImportForm(string fileTIF)                                                //costruttore quando chiamato da "apri con..." da explorer
        {
            InitializeComponent();
            appManager1.LoadExtensions();

            toolStripButtonSelect.Checked = true;                       //selezione area attiva

            //definisco il path di lavoro
            path = Application.StartupPath;
            xyz_bin = path + "\\SavedData\\import.bin";
            paramFile = path + "\\SavedData\\interop.set";

            isFromCDCP = true;
            fileName = fileTIF;
            fileType = FileType.TIF;

            IRaster raster = Raster.Open(fileName);
            // The layer is added from FileName, which returns the fileName just assigned.
            curRasterLayer = map1.AddLayer(FileName) as IMapRasterLayer;
            if (File.Exists(xyz_bin))                                        //deleting old data
            {
                File.Delete(xyz_bin);
            }
        }
        #endregion

        /// <summary>
        /// Shows the given wait form modally, blocking until that form closes.
        /// </summary>
        private void LaunchWaitForm(FormWait fw)
        {
            fw.ShowDialog();
        }

        /// <summary>
        /// Adds the layers for the mode chosen in the constructor, then zooms to all layers and
        /// leaves the map in pan mode; any failure sets isToClose and returns before the zoom.
        /// </summary>
        private void ImportForm_Load(object sender, EventArgs e)
        {
            if (isSHP_import)
            {
                FormWait wait = new FormWait(0, null, "Loading shape...");
                wait.Show();
                wait.Refresh();
                try
                {
                    // SHP_Import_FileName must already be set by the caller; the legend panel is
                    // then collapsed so the map fills the window.
                    SHP_import_Feature_Layer = map1.AddLayer(_SHP_Import_FileName) as IMapFeatureLayer;
                    legend1.Visible = false;
                    spatialDockManager1.Panel1Collapsed = true;
                    wait.Close();
                }
                catch (Exception ex)
                {
                    // The exception text is shown first, then a generic message; impType NONE
                    // together with isToClose makes the form close without writing an exchange
                    // file.
                    MessageBox.Show(ex.Message, "Warning");
                    wait.Close();
                    MessageBox.Show("Cannot load shape file!", "Warning");
                    impType = ImportType.NONE;
                    isToClose = true;
                    return;
                }
            }
            else if (isCALCDEM_import)
            {
                FormWait wait = new FormWait(0, null, "Loading raster...");
                wait.Show();
                wait.Refresh();
                string linesFile = "";
                // The caller must set Calcdem_Filename before Load.
                if (File.Exists(Calcdem_Filename))
                {
                    IRaster demRaster = Raster.Open(Calcdem_Filename);
                    demRaster.GetStatistics();
                    // The smaller of cell height and width becomes the sampling spacing, e.g.
                    // cells of 5 by 10 give 5.
                    minDEMCellSize = Math.Min(demRaster.CellHeight, demRaster.CellWidth);
                    // Byte cells mean the DEM holds no heights; the user may still go on.
                    if (demRaster.DataType == typeof(byte))                                  //No Elevation data found
                    {
                        wait.Close();
                        DialogResult dlg;
                        dlg = MessageBox.Show("No elevation data found in DEM file.\nDo you still want to import?", "Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                        if (dlg == DialogResult.No)
                        {
                            impType = ImportType.NONE;
                            isToClose = true;
                            return;
                        }
                    }
                    // The polylines to drape come from a fixed file under DataSupport in the
                    // application folder.
                    linesFile = path + "\\DataSupport\\cdlines.shp";
                    if (!File.Exists(linesFile))
                    {
                        wait.Close();
                        MessageBox.Show("Lines shape file not found!", "Warning");
                        impType = ImportType.NONE;
                        isToClose = true;
                        return;
                    }
                }
                else
                {
                    wait.Close();
                    MessageBox.Show("DEM file not found!", "Warning");
                    impType = ImportType.NONE;
                    isToClose = true;
                    return;
                }
                // The DEM and the line layer are kept in curRasterLayer and curFeatureLayer for
                // CalcDEM_3D_Poly.
                curRasterLayer = map1.AddLayer(Calcdem_Filename) as IMapRasterLayer;
                curFeatureLayer = map1.AddLayer(linesFile) as IMapFeatureLayer;
                wait.Close();
            }
            else if (isWBT)
            {
                try
                {
                    // Index 0 is the -WBT flag itself; a failure on any file stops the loop there
                    // and closes the form.
                    for (int i = 1; i < wbtArgs.Length; i++)
                    {
                        string layerFile = wbtArgs[i];
                        map1.AddLayer(layerFile);
                    }
                }
                catch
                {
                    MessageBox.Show("Cannot open files!", "Warning");
                    impType = ImportType.NONE;
                    isToClose = true;
                    return;
                }
            }
            else if (curRasterLayer != null)
            {
                //Aggiunga al layer di n° punti
                curRasterLayer.LegendText += " (" + curRasterLayer.NumRows * curRasterLayer.NumColumns + " Points)";
            }
            // Runs in every mode that did not return early, including -RTP, where the map is
            // empty.
            map1.ZoomToMaxExtent();
            map1.FunctionMode = DotSpatial.Controls.FunctionMode.Pan;
        }

      #region Interazioni dall'esterno
        /// <summary>
        /// Plain accessor for fileName; the path-argument constructor sets the field through it.
        /// </summary>
        public string FileName
        {
            get
            {
                return fileName;
            }
            set
            {
                fileName = value;
            }
        }
        /// <summary>
        /// Set when the form has nothing to show; Shown then closes the form and FormClosing skips
        /// writing interop.set.
        /// </summary>
        public bool IsToClose
        {
            get
            {
                return isToClose;
            }
            set
            {
                isToClose = value;
            }
        }

        /// <summary>
        /// Must be set before the form loads in -SHP_import mode, because ImportForm_Load adds this
        /// file as the layer to export.
        /// </summary>
        public string SHP_Import_FileName
        {
            get
            {
                return _SHP_Import_FileName;
            }
            set
            {
                _SHP_Import_FileName = value;
            }
        }

        /// <summary>
        /// DEM path for -CALCDEM mode, which must be set before the form loads.
        /// </summary>
        public string Calcdem_Filename
        {
            get;
            set;
        }
        #endregion

        #region Operazioni con raster
        /// <summary>
        /// Clears the map and shows an open dialog for tif, tiff, asc or dem; on OK it stores the
        /// path and fileType and returns 1, on cancel it returns 0.
        /// </summary>
        private int ChooseFile()
        {
            if (map1.Layers.Count != 0)             //c'è un altro raster presente --> clear it
            {
                map1.Layers.Clear();
            }
            OpenFileDialog op = new OpenFileDialog();
            op.Title = "Choose a file...";
            op.Filter = "All files (*.tiff; *tif; *.asc; *.dem)|*.tiff;*.tif;*.asc; *.dem|GEOTIFF files (*.tif;*.tiff)|*.tif;*.tiff|ASC files (*.asc)|*.asc|DEM files (*.dem)|*.dem";
            op.RestoreDirectory = true;
            if (op.ShowDialog() == DialogResult.OK)
            {
                fileName = op.FileName;
                string extension = Path.GetExtension(fileName);
                // Any other extension leaves fileType as it was.
                if ((extension.ToLower() == ".tif") || (extension.ToLower() == ".tiff"))
                {
                    fileType = FileType.TIF;
                }
                else if (extension.ToLower() == ".asc")
                {
                    fileType = FileType.ASC;
                }
                else if (extension.ToLower() == ".dem")
                {
                    fileType = FileType.DEM;
                }
                return 1;
            }
            else return 0;
        }
        #endregion

        #region ToolStrip events
        /// <summary>
        /// Replaces whatever is on the map with a newly chosen raster and drops any earlier contour
        /// result.
        /// </summary>
        private void toolStripButtonOpen_Click(object sender, EventArgs e)
        {
            map1.Layers.Clear();
            isContourCalculated = false;
            int result = ChooseFile();
            // A byte-valued TIF is never added to the map; the user can only write a world file
            // for it.
            if ((result!=0) && (fileType==FileType.TIF))
            {
                IRaster raster = Raster.Open(fileName);
                if ((raster != null) && (raster.DataType == typeof(byte)))              //No Elevation data found
                {
                    DialogResult dlg;
                    dlg = MessageBox.Show("No elevation data found in this file.\nDo you want to generate world file?", "Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                    if (dlg == DialogResult.Yes)
                    {
                        CreateWorldFile(raster);
                    }
                    return;
                }
            }
            if (result != 0)                                   //ho scelto un file (ChooseFile has returned 1)
            {
                // The new raster becomes curRasterLayer, which exports, the status readout and
                // SaveInteropData all use; its legend gets the cell count, e.g. 100 rows by 200
                // columns shows " (20000 Points)".
                curRasterLayer = map1.AddLayer(fileName) as IMapRasterLayer;
                map1.Layers[0].IsSelected = true;
                map1.ZoomToMaxExtent();
                map1.FunctionMode = DotSpatial.Controls.FunctionMode.Pan;

                //Aggiunga al layer di n° punti
                curRasterLayer.LegendText += " (" + curRasterLayer.NumRows * curRasterLayer.NumColumns + " Points)";
            }
        }

        /// <summary>
        /// Toggles between pan and area selection. CheckOnClick flips Checked before this handler
        /// runs, so Checked false means the button just left its initial checked state and
        /// selection starts; the red back color marks selection mode.
        /// </summary>
        private void toolStripButtonSelect_Click(object sender, EventArgs e)
        {
            // With no layer on the map there is nothing to select on.
            if (map1.Layers.Count == 0)
            {
                MessageBox.Show("Open a file first!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (toolStripButtonSelect.Checked == false)
            {
                map1.FunctionMode = DotSpatial.Controls.FunctionMode.Select;
                toolStripButtonSelect.BackColor = Color.Red;
                isSelection = true;
            }
            else
            {
                map1.FunctionMode = DotSpatial.Controls.FunctionMode.Pan;
                toolStripButtonSelect.BackColor = Color.Transparent;
                isSelection = false;
            }
        }

        /// <summary>
        /// Runs the export for the current mode: raster points (only the selected area when a
        /// selection layer exists), the loaded shape, or 3D polylines. Each export returns 1 on
        /// success, and a successful export closes the form when a calling program opened it.
        /// </summary>
        private void toolStripButtonImport_Click(object sender, EventArgs e)
        {
            int res = 0;

            if ((isSHP_import == false) && (isCALCDEM_import == false))
            {
                if (isAreaSelectedLayer() == true)
                {
                    res = WritePNTS_File(false);              //selected area
                }
                else
                {
                    res = WritePNTS_File(true);                  //all raster
                }
            }
            else if (isSHP_import == true)
            {
                res = ImportSHP();
                // impType NONE makes FormClosing write NONE to interop.set for the caller.
                if (res == 0)
                {
                    impType = ImportType.NONE;
                }
            }
            else if (isCALCDEM_import == true)
            {
                res = CalcDEM_3D_Poly();
                if (res == 0)
                {
                    impType = ImportType.NONE;
                }
            }

            if ((isFromCDCP == true) && (res == 1))
            {
                this.Close();
            }
        }

        /// <summary>
        /// Drapes every polyline of curFeatureLayer on the DEM: ExtractElevation samples each
        /// segment, and the points go to DataSupport\cdlines3D.txt as one "newpoly" line per
        /// feature followed by X;Y;Z lines. Returns 0 when either layer is missing, otherwise 1
        /// after SaveInteropData has recorded CALCDEM.
        /// </summary>
        private int CalcDEM_3D_Poly()
        {
            int result = 0;
            if ((curFeatureLayer == null) || (curRasterLayer == null))
            {
                return result;
            }

            IFeatureSet fs = curFeatureLayer.DataSet;
            // A zero cell size would make the step count in ExtractElevation infinite, so a
            // spacing of 1 map unit is used instead.
            if (minDEMCellSize == 0)
            {
                minDEMCellSize = 1;
            }

            List<CoordinateList> outCoordList = new List<CoordinateList>();
            // All segments of one feature append to the same output list, so a vertex shared by
            // two segments is sampled by both.
            foreach (IFeature feat in fs.Features)
            {
                IList<Coordinate> coord = feat.Coordinates;
                CoordinateList outCoord = new CoordinateList();
                // The loop stops at Count - 1 because each pass takes the pair i and i+1; a
                // feature with a single coordinate yields an empty list, which is still written
                // after its "newpoly" line.
                for (int i = 0; i < coord.Count - 1; i++)
                {
                    Coordinate start = coord[i];
                    Coordinate end = coord[i + 1];
                    ExtractElevation(start, end, ref outCoord);
                }
                outCoordList.Add(outCoord);
            }

            StreamWriter sw = new StreamWriter(path + "\\DataSupport\\cdlines3D.txt");
            if (sw != null)
            {
                foreach(CoordinateList clist in outCoordList)
                {
                    sw.WriteLine("newpoly");
                    foreach (Coordinate coord in clist)
                    {
                        // Values are formatted with ToString(), so the decimal separator follows
                        // the current culture.
                        string line = string.Format("{0};{1};{2}",coord.X.ToString(),coord.Y.ToString(),coord.Z.ToString());
                        sw.WriteLine(line);
                    }
                }
                sw.Close();
                // impType must be set before SaveInteropData, which writes it as the first line of
                // interop.set.
                impType = ImportType.CALCDEM;
                SaveInteropData();
                result = 1;
            }
            return result;
        }
        /// <summary>
        /// Samples heights along one segment at steps no longer than minDEMCellSize, appending each
        /// point with Z read from the DEM cell under it.
        /// </summary>
        private void ExtractElevation(Coordinate start, Coordinate end, ref CoordinateList list)
        {
            double X = start.X;
            double Y = start.Y;

            // Worked example: a segment of length 25 with a 10-unit cell gives ceil(2.5) = 3 steps
            // of 8.33, and the loop visits steps 0 to 3, i.e. 4 points including both ends. A
            // zero-length segment gives 0 steps, and only the start is sampled because step 0 adds
            // no increment.
            double numSteps = Math.Ceiling(Math.Sqrt(Math.Pow(end.X - start.X, 2) + Math.Pow(end.Y - start.Y, 2)) / this.minDEMCellSize);        //numSteps proporzionale alla lunghezza del segmento e alla minor dim della cella raster

            double X_step = (end.X - start.X) / numSteps;
            double Y_step = (end.Y - start.Y) / numSteps;

            // The inclusive bound places the last sample on the end point, apart from
            // floating-point drift from repeated adding.
            for (int numStep = 0; numStep <= numSteps; numStep++)
            {
                if(numStep>0)
                {
                    X += X_step;
                    Y += Y_step;
                }
                Coordinate coord = new Coordinate(X, Y);
                try
                {
                    // A point whose cell lookup or value read throws is left out without notice.
                    RcIndex idx = curRasterLayer.DataSet.Bounds.ProjToCell(coord);
                    coord.Z = curRasterLayer.DataSet.Value[idx.Row, idx.Column];
                    list.Add(coord);
                }
                catch { }
            }
        }

        /// <summary>
        /// Exports the contour layer built by toolStripButtonContour_Click to the local shape file
        /// and records CONTOURS. isSHP_import is set around SaveInteropData so that it reads
        /// projection and legend text from SHP_import_Feature_Layer, which holds the contour layer,
        /// and is cleared afterwards.
        /// </summary>
        private void toolStripButtonImportContours_Click(object sender, EventArgs e)
        {
            if (isContourCalculated == false)
            {
                MessageBox.Show("Calculate contours first!","Attenzione");
                return;
            }
            isSHP_import=true;
            // SaveAs with overwrite true replaces any earlier wfs_import.shp.
            SHP_import_Feature_Layer.DataSet.SaveAs(shp_local, true);
            impType = ImportType.CONTOURS;
            SaveInteropData();
            isSHP_import = false;

            if (isFromCDCP == true)
            {
                Close();
            }
        }
        #endregion

        #region Save file interscambio con cdcp
        /// <summary>
        /// Saves the shape layer loaded in Load to the local shape file and records FEATURE;
        /// returns 1 whenever nothing throws.
        /// </summary>
        internal int ImportSHP()
        {
            SHP_import_Feature_Layer.DataSet.SaveAs(shp_local, true);
            impType = ImportType.FEATURE;
            SaveInteropData();
            return 1;
        }
        /// <summary>
        /// Writes raster cells to import.bin: a header of two ints (rows, columns) and the double
        /// NoData value, then for each cell X, Y and Z as doubles and R, G, B as bytes, 27 bytes
        /// per cell. All true covers the whole raster, false only the selected rectangle. Returns 0
        /// on cancel or when no raster is on the map, and 1 after both files are written.
        /// </summary>
        internal int WritePNTS_File(bool All)
        {
            if (!Directory.Exists(path + "\\SavedData"))
            {
                Directory.CreateDirectory(path + "\\SavedData");
            }

            IMapRasterLayer selectedLayer=null;
            if (map1.GetRasterLayers().Count() == 0)                                           //no raster files found
            {
                MessageBox.Show("Invalid raster file!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return 0;
            }

            // Exports read curRasterLayer, not whichever raster comes first on the map.
            selectedLayer = curRasterLayer;

            //calcolo area
            double noData = selectedLayer.NoDataValue;
            double max = selectedLayer.Maximum;
            double min = selectedLayer.Minimum;
            int dataSize = selectedLayer.DataSet.ByteSize;
            int numRows = selectedLayer.NumRows;
            int numCols = selectedLayer.NumColumns;
            long num;

            // Example: 1200 x 1000 cells give 1,200,000, which is over the 1,000,000 limit that
            // asks for confirmation below.
            num = numRows * numCols;

            // A one-byte cell type in a TIF suggests colors rather than heights.
            if ((dataSize == 1) && (fileType == FileType.TIF))
            {
                DialogResult dlg;
                dlg = MessageBox.Show("File doesn't seem to have elevation data.\nContinue anyway?", "Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                if (dlg == DialogResult.No)
                {
                    return 0;
                }
            }

            // The size prompt appears only when a calling program opened the form.
            if (isFromCDCP == true)
            {
                if (All == true)
                {
                    if (num > 1000000)
                    {
                        DialogResult dlg;
                        dlg = MessageBox.Show("You are attempting to import more than 1,000,000 of points.\nContinue anyway?", "Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                        if (dlg == DialogResult.No)
                        {
                            return 0;
                        }
                    }
                }
                else
                {
                    if (numSelPoints > 1000000)
                    {
                        DialogResult dlg;
                        dlg = MessageBox.Show("You are attempting to import more than 1,000,000 of points.\nContinue anyway?", "Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                        if (dlg == DialogResult.No)
                        {
                            return 0;
                        }
                    }
                }
            }
            // FileMode.Create truncates any existing import.bin.
            BinaryWriter bw = new BinaryWriter(File.Open(xyz_bin, FileMode.Create));
            if (bw == null)
            {
                MessageBox.Show("Problems during import operation!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return 0;
            }
            FormWait wait = null;
            if (All == true)
            {
                wait = new FormWait(numRows, "Wait...", "Analyzing data...");
                wait.Show();
                wait.Refresh();
                bw.Write(numRows);                                                  //Write number of rows and cols  (size 8)
                bw.Write(numCols);
                // The header ends with NoData so the reader can recognise empty cells; the header
                // is 16 bytes in all.
                bw.Write(noData);
                bw.Flush();
                // Walks the dataset's own row and column window, inclusive at both ends, one row
                // at a time; X and Y come from CellToProj for each cell.
                for (int i = selectedLayer.DataSet.StartRow; i <= selectedLayer.DataSet.EndRow; i++)
                {
                    for (int j = selectedLayer.DataSet.StartColumn; j <= selectedLayer.DataSet.EndColumn; j++)
                    {
                        Coordinate resCoord = selectedLayer.DataSet.CellToProj(new DotSpatial.Data.RcIndex(i, j));
                        resCoord.Z = selectedLayer.DataSet.Value[i, j];

                        // The color is what the layer's symbolizer shows for that height; with the
                        // color option off, white (255, 255, 255) is written, so every record
                        // stays 27 bytes.
                        Color col = selectedLayer.Symbolizer.GetColor(resCoord.Z);
                        bw.Write(resCoord.X);
                        bw.Write(resCoord.Y);
                        bw.Write(resCoord.Z);
                        if (importPointColorOption.Checked == true)
                        {
                            bw.Write(col.R);
                            bw.Write(col.G);
                            bw.Write(col.B);
                        }
                        else
                        {
                            bw.Write((byte)255);
                            bw.Write((byte)255);
                            bw.Write((byte)255);
                        }
                        bw.Flush();
                    }
                    // One step per row, matching the numRows the wait form was created with.
                    wait.PerformStep();
                }
                wait.Close();
            }
            else
            {
                wait = new FormWait(endSelRow - startSelRow, "Wait...", "Analyzing data...");
                wait.Show();
                wait.Refresh();

                // The header carries the selection size, so the reader sees a selRows x selCols
                // grid.
                bw.Write(selRows);                                                  //Write number of rows and cols  (size 8)
                bw.Write(selCols);
                bw.Write(noData);
                bw.Flush();
                Color white = Color.White;
                // The bounds come from DrawSelection and are inclusive, so a 10 x 10 selection
                // writes 100 records.
                for (int i = startSelRow; i <= endSelRow; i++)
                {
                    for (int j = startSelCol; j <= endSelCol; j++)
                    {
                        Coordinate resCoord = selectedLayer.DataSet.CellToProj(new DotSpatial.Data.RcIndex(i, j));
                        resCoord.Z = selectedLayer.DataSet.Value[i, j];

                        Color col = selectedLayer.Symbolizer.GetColor(resCoord.Z);
                        bw.Write(resCoord.X);
                        bw.Write(resCoord.Y);
                        bw.Write(resCoord.Z);
                        
                        if (importPointColorOption.Checked == true)
                        {
                            bw.Write(col.R);
                            bw.Write(col.G);
                            bw.Write(col.B);
                        }
                        else
                        {
                            // The same white as the full-raster branch, written as bytes.
                            bw.Write(white.R);
                            bw.Write(white.G);
                            bw.Write(white.B);
                        }
                        
                        bw.Flush();
                    }
                    wait.PerformStep();
                }
                wait.Close();
            }
            bw.Close();
            // Set after the file is closed, so interop.set names POINTS only once the points file
            // is complete.
            impType = ImportType.POINTS;
            SaveInteropData();

            return 1;
        }

        /// <summary>
        /// Starts a drag in selection mode: it removes the previous selection layer and stores the
        /// press point as the first corner.
        /// </summary>
        private void map1_MouseDown(object sender, MouseEventArgs e)
        {
            if ((e.Button == MouseButtons.Left) && (isSelection == true)) //start
            {
                ClearSelection();

                selectionPoints.Clear();
                mouseClicksOnSelection = 0;
                Coordinate mouse = map1.PixelToProj(e.Location);
                if (mouseClicksOnSelection == 0)
                {
                    selectionPoints.Add(mouse);
                    mouseClicksOnSelection++;
                }
            }
        }

        /// <summary>
        /// Completes the rectangle from the press and release points and draws it, then returns the
        /// map and the select button to pan mode, so each new selection needs the button pressed
        /// again.
        /// </summary>
        private void map1_MouseUp(object sender, MouseEventArgs e)
        {
            if ((e.Button == MouseButtons.Left) && (isSelection == true))       //end
            {
                Coordinate mouse = map1.PixelToProj(e.Location);
                if (mouseClicksOnSelection == 1)
                {
                    // The corner order press, (release X, press Y), release, (press X, release Y)
                    // traces the outline, so Polygon in DrawSelection gets a ring and index 2 is
                    // the corner opposite the press.
                    selectionPoints.Add(new Coordinate(mouse.X, selectionPoints[0].Y));
                    selectionPoints.Add(mouse);
                    selectionPoints.Add(new Coordinate(selectionPoints[0].X, mouse.Y));
                    mouseClicksOnSelection++;
                }
                DrawSelection();
                map1.FunctionMode = DotSpatial.Controls.FunctionMode.Pan;

                toolStripButtonSelect.BackColor = Color.Transparent;
                toolStripButtonSelect.Checked = true;
                isSelection = false;
            }
        }
        /// <summary>
        /// Turns the drag into cell bounds on the first raster layer, checks them, and adds a
        /// translucent red polygon layer named selLayName that shows the point count.
        /// </summary>
        private void DrawSelection()
        {
            IMapRasterLayer selectedLayer=null;
            if (map1.GetRasterLayers().Count() == 0)                              //no raster files found
            {
                MessageBox.Show("Invalid raster file!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            selectedLayer = map1.GetRasterLayers()[0];
            //Definizione area selezionata
            rcSelStart = selectedLayer.Bounds.ProjToCell(selectionPoints[0]);
            // The press corner maps to the start cell and the release corner, index 2, to the end
            // cell.
            startSelRow = rcSelStart.Row;
            startSelCol = rcSelStart.Column;
            rcSelEnd = selectedLayer.Bounds.ProjToCell(selectionPoints[2]);
            endSelRow = rcSelEnd.Row;
            endSelCol = rcSelEnd.Column;

            // Counts how many of the corner indices are 0 or above. A selection with a corner off
            // the raster (index -1) is refused.
            int cnt = 0;
            cnt = startSelRow >= 0 ? cnt + 1 : cnt;
            cnt = startSelCol >= 0 ? cnt + 1 : cnt;
            cnt = endSelRow >= 0 ? cnt + 1 : cnt;
            cnt = endSelCol >= 0 ? cnt + 1 : cnt;
            if (cnt != 4)
            {
                MessageBox.Show("Invalid selection! Select a valid region!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // Rows grow downward, so a drag must run from top-left to bottom-right; any other
            // direction is refused.
            if ((endSelRow < startSelRow) || (endSelCol < startSelCol))
            {
                MessageBox.Show("Invalid selection! Select a region from Top-Left to Bottom-Right", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // The bounds are inclusive: rows 10 to 19 give selRows 10.
            selRows = endSelRow - startSelRow + 1;
            selCols = endSelCol - startSelCol + 1;
            numSelPoints = selRows * selCols;

            // A fresh feature set every time; map1_MouseDown has already removed the previous
            // selection layer.
            fs = new FeatureSet(FeatureType.Polygon);
            fs.Name = selLayName;
            fs.Projection = map1.Projection;

            fs.DataTable.Columns.Add(new DataColumn("ID", typeof(int)));
            fs.DataTable.Columns.Add(new DataColumn("N_PNTS", typeof(double)));

            polygonLayer = (MapPolygonLayer)map1.Layers.Add(fs);
            // Fill is red at alpha 90 over the raster, with a black outline.
            PolygonSymbolizer symb = new PolygonSymbolizer(Color.FromArgb(90, 255, 0, 0), Color.Black);
            polygonLayer.Symbolizer = symb;
            polygonLayer.LegendText = "Selection";

            Polygon poly = new Polygon(selectionPoints);
            IFeature feature = fs.AddFeature(poly);
            feature.DataRow.BeginEdit();
            feature.DataRow["ID"] = 1;
            feature.DataRow["N_PNTS"] = numSelPoints;
            feature.DataRow.EndEdit();

            // The first legend item, when there is one, shows the count, e.g. "100 Points".
            ILegendItem firstItem = polygonLayer.LegendItems.FirstOrDefault();
            if(firstItem != null)
            {
                firstItem.LegendText = numSelPoints + " Points";
            }
            // Redraws the map so the new layer shows.
            map1.ResetBuffer();
        }

        /// <summary>
        /// Removes feature layers whose data set is named selLayName, redrawing after each removal.
        /// </summary>
        private void ClearSelection()
        {
            for (int i = 0; i < map1.Layers.Count; i++)
            {
                IMapLayer layer = map1.Layers[i];
                if (layer is IMapFeatureLayer &&
                    (layer as IMapFeatureLayer).DataSet.Name == selLayName)
                {
                    map1.Layers.Remove(layer);
                    map1.ResetBuffer();
                }
            }
        }

        /// <summary>
        /// True when a selection layer is on the map; toolStripButtonImport_Click and AddCropRaster
        /// use it to choose between the selected area and the whole raster.
        /// </summary>
        private bool isAreaSelectedLayer()
        {
            bool slMapTrovato = false;
            for (int i = 0; i < map1.Layers.Count; i++)
            {
                IMapLayer layer = map1.Layers[i];
                if (layer is IMapFeatureLayer &&
                    (layer as IMapFeatureLayer).DataSet.Name == selLayName)
                {
                    slMapTrovato = true;
                }
            }
            return slMapTrovato;    
        }
        #endregion

        #region Import di shapefile
        /// <summary>
        /// Shows the pointer's map X and Y and the height of curRasterLayer's cell under it; when
        /// the cell's row or column is 0 or less, Z shows as 0. The ".#####" format prints up to
        /// five decimals without a leading zero, so 0.5 becomes ".5".
        /// </summary>
        private void map1_GeoMouseMove(object sender, GeoMouseArgs e)
        {
            if(curRasterLayer == null)
            {
                return;
            }
            Coordinate coord = e.GeographicLocation;
            RcIndex p = curRasterLayer.DataSet.ProjToCell(coord);
            if(p.Row > 0 && p.Column > 0)
            {
                coord.Z = curRasterLayer.DataSet.Value[p.Row, p.Column];
            }
            else
            {
                coord.Z = 0;
            }
            toolStripStatusValue.Text = string.Format("X: {0:.#####} Y: {1:.#####} Z: {2:.###}", coord.X, coord.Y, coord.Z);
        }

        /// <summary>
        /// Adds a shape file chosen by the user over the open raster; it becomes curFeatureLayer.
        /// </summary>
        private void importShapeOverlayOptions_Click(object sender, EventArgs e)
        {
            if(map1.Layers.Count == 0)
            {
                MessageBox.Show("Open a file first!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            OpenFileDialog op = new OpenFileDialog();
            op.Title = "Choose a file...";
            op.Filter = "Shape files (*.shp)|*.shp";
            op.RestoreDirectory = true;
            if (op.ShowDialog() == DialogResult.OK)
            {
                curFeatureLayer = map1.Layers.Add(op.FileName) as IMapFeatureLayer;
                map1.ResetBuffer();
            }
        }
#endregion

        /// <summary>
        /// Writes a .tfw file beside the raster from its affine coefficients and confirms with a
        /// message.
        /// </summary>
        private void CreateWorldFile(IRaster raster)
        {
            if (raster == null)
            {
                return;
            }
            // The text after the last dot is replaced, e.g. dem.tif becomes dem.tfw.
            int lastPoint = raster.Filename.LastIndexOf(".");
            string nome = raster.Filename.Substring(0, lastPoint) + ".tfw";
            double[] coeff = raster.Bounds.AffineCoefficients;
/* ESRI defines the values in the world file as follows:
Line 1: A : pixel size in the x-direction in map units/pixel (cellsize X)
Line 2: D : rotation about y-axis (normally 0)
Line 3: B : rotation about x-axis  (normally 0)
Line 4: E : pixel size in the y-direction in map units, almost always negative (cellsize Y)
Line 5: C : x-coordinate of the center of the upper left pixel (shifted according to ½ cellsize if you consider the cell reference in the center of the pixel)
Line 6: F : y-coordinate of the center of the upper left pixel (shifted according to ½ cellsize if you consider the cell reference in the center of the pixel)
*/
            StreamWriter sw = new StreamWriter(nome);
            if (sw != null)
            {
                sw.WriteLine(coeff[1]);
                sw.WriteLine(coeff[4]);
                sw.WriteLine(coeff[2]);
                sw.WriteLine(coeff[5]);
                // The affine origin is the raster's outer corner; adding half a column step and
                // half a row step moves it to the centre of the upper-left cell, e.g. origin X
                // 1000 with 10-unit cells and no rotation gives 1005, and origin Y 2000 with a -10
                // row step gives 1995.
                sw.WriteLine(coeff[0] + (coeff[1] + coeff[2]) / 2);
                sw.WriteLine(coeff[3] + (coeff[4] + coeff[5]) / 2);
                sw.Close();
            }
            else
            {
                MessageBox.Show("Cannot write World File", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            MessageBox.Show("World File saved!", "OK", MessageBoxButtons.OK, MessageBoxIcon.None);
        }

        /// <summary>
        /// Writes interop.set: the impType name, then "1" or "0" for whether the source layer uses
        /// latitude/longitude; in shape mode three lines of 255 and the layer's legend text follow.
        /// For CONTOURS it also writes contour_colors.txt with one "value;R;G;B" line per color.
        /// </summary>
        private bool SaveInteropData()                                              //Save data to be exchanged with cdcp
        {

            if (!Directory.Exists(path + "\\SavedData"))
            {
                Directory.CreateDirectory(path + "\\SavedData");
            }

            StreamWriter sw = new StreamWriter(paramFile);
            if (sw != null)
            {
                sw.WriteLine(impType.ToString());

                // Outside shape mode the flag comes from curRasterLayer, so a raster must be
                // loaded whenever the method runs this way.
                if (isSHP_import == false)
                {
                    if (curRasterLayer.Projection.IsLatLon == true)
                    {
                        sw.WriteLine("1");
                    }
                    else
                    {
                        sw.WriteLine("0");
                    }
                }
                else
                {
                    if (SHP_import_Feature_Layer.Projection.IsLatLon == true)
                    {
                        sw.WriteLine("1");
                    }
                    else
                    {
                        sw.WriteLine("0");
                    }
                    sw.WriteLine(255);
                    sw.WriteLine(255);
                    sw.WriteLine(255);
                    sw.WriteLine(((SHP_import_Feature_Layer as IMapFeatureLayer).LegendText));
                }
                sw.Close();

                // Line contours pair each color with its level from contour_elev; polygon contours
                // set contour_elev to null and use the "low - high" strings in contour_limits
                // instead.
                if (impType == ImportType.CONTOURS)
                {
                    if (contour_colors != null)
                    {
                        sw = new StreamWriter(contourColorFile);
                        if (sw != null)
                        {
                            for (int i = 0; i < contour_colors.Length; i++)
                            {
                                Color c = contour_colors[i];
                                if (contour_elev != null)
                                {
                                    sw.WriteLine(contour_elev[i] + ";" + c.R + ";" + c.G + ";" + c.B);
                                }
                                else
                                {
                                    sw.WriteLine(contour_limits[i] + ";" + c.R + ";" + c.G + ";" + c.B);
                                }
                            }
                            sw.Close();
                        }
                    }
                }
                return true;
            }
            return false;
        }
#region Gestione evento avvenuta selezione
        /// <summary>
        /// When a caller-opened form closes without any export, interop.set is still written with
        /// NONE as its first line; a form marked IsToClose writes nothing.
        /// </summary>
        private void ImportForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (isToClose == true)
            {
                return;
            }
            if (impType == ImportType.NONE)
            {
                if (isFromCDCP == true)
                {
                    SaveInteropData();
                }
            }
        }

        /// <summary>
        /// When a selection exists, builds a raster with the size and bounds of the first raster
        /// layer that keeps the selected cells and sets all others to NoData. It saves the raster
        /// as &lt;name&gt;_Crop.tif beside the source, adds it to the map as cropLayer, clears the
        /// selection and returns 1; otherwise it creates nothing and returns 0.
        /// </summary>
        private int AddCropRaster()
        {
            if (isAreaSelectedLayer())
            {
                // * Create cropRaster from rasterLayer
                IRaster inRaster = map1.GetRasterLayers()[0].DataSet;
                IRaster cropRaster = DotSpatial.Data.Raster.CreateRaster(Path.Combine(Path.GetDirectoryName(inRaster.Filename) ?? "", Path.GetFileNameWithoutExtension(inRaster.Filename) + "_Crop.tif"),
                    null, inRaster.NumColumns, inRaster.NumRows, 1, inRaster.DataType, new String[1]);

                //Create Raster crop information: 1) size 2) projection
                cropRaster.Bounds = inRaster.Bounds.Copy();
                cropRaster.NoDataValue = inRaster.NoDataValue;
                cropRaster.Projection = inRaster.Projection;

                //For each cell of raster...
                for (int r = 0; r < inRaster.NumRows; r++)
                {
                    // The bounds test is inclusive, matching DrawSelection.
                    for (int c = 0; c <inRaster.NumColumns; c++)
                    {
                        //... if it's in the selected area, saves the cell in cropRaster
                        if ((r <= endSelRow) && (r >= startSelRow) && (c <= endSelCol) && (c >= startSelCol))
                        {
                            cropRaster.Value[r, c] = inRaster.Value[r, c];
                        }
                        //... if it's not in the selected area, saves the noData value in cropRaster
                        else
                        {
                            cropRaster.Value[r, c] = cropRaster.NoDataValue;
                        }
                    }
                }
                cropRaster.Save();

                //Add a new file with the croppedCells to map 
                cropLayer = map1.Layers.Add(cropRaster);
                // The raster is closed once its layer is on the map; toolStripButtonContour_Click
                // later deletes the file through cropLayer.Filename.
                cropRaster.Close();
            
                //clear the selection
                this.ClearSelection();
                return 1;
            }
            return 0;
        }
#endregion

        /// <summary>
        /// Runs FormContour on the crop raster when a selection exists, or on all raster layers
        /// otherwise. It adds the result as a layer with one colored category per level and keeps
        /// it in SHP_import_Feature_Layer for toolStripButtonImportContours_Click.
        /// </summary>
        private void toolStripButtonContour_Click(object sender, EventArgs e)
        {
            int addedRow = AddCropRaster();

            FormContour fc = new FormContour();
            if (addedRow == 0)
            {
                fc.Layers = map1.GetRasterLayers();
            }
            else
            {
                fc.Layers = new[] { cropLayer };
            }
            // GetLength(0) is the number of layers offered to the dialog.
            if (fc.Layers.GetLength(0) <= 0)
            {
                MessageBox.Show("No raster layer found!");
                return;
            }
            DialogResult esito = fc.ShowDialog();

            // Once the dialog closes, the temporary crop raster is deleted and removed from the map.
            // A failed delete is ignored and the file stays on disk.
            if (addedRow != 0)
            {
                try
                {
                    File.Delete(cropLayer.Filename);
                }
                catch(Exception ex) { }
                map1.Layers.Remove(cropLayer);
            }
            // Cancelling leaves any earlier contours and isContourCalculated unchanged.
            if (esito != System.Windows.Forms.DialogResult.OK)
            {
              return;
            }

            var layer = map1.Layers.Add(fc.Contours);
            // The legend name is FormContour's LayerName followed by "_Contours".
            layer.LegendText = fc.LayerName + "_Contours";

            var n = fc.Lev.GetLength(0);
            switch (fc.Contourtype)  
            {
                // Line contours get one category per level, matching features whose Value field
                // equals that level, drawn 2 wide in the level's color.
                case Contour.ContourType.Line:
                    var ls = new LineScheme();
                    ls.Categories.Clear();
                    for (int i = 0; i < fc.Color.GetLength(0); i++)
                    {
                        LineCategory lc = new LineCategory(fc.Color[i], 2.0)
                        {
                            FilterExpression = "[Value] = " + fc.Lev[i],
                            LegendText = fc.Lev[i].ToString()
                        };
                        ls.AddCategory(lc);
                    }
                    contour_colors = fc.Color;
                    contour_elev = fc.Lev;

                    layer.Symbology = ls;
                    // Stored so that the contour export and SaveInteropData's shape branch read
                    // this layer.
                    SHP_import_Feature_Layer = layer; 
                    break;

                // Polygon contours: category i matches features whose Lev field equals i and is
                // labelled with the range from level i to level i+1, e.g. levels 100 and 200 give
                // "100 - 200"; the same strings go to contour_limits.
                case Contour.ContourType.Polygon:
                    var ps = new PolygonScheme();
                    ps.Categories.Clear();
                    contour_limits.Clear();
                    contour_elev = null;
                    for (int i = 0; i < fc.Color.GetLength(0); i++)
                    {
                        PolygonCategory pc = new PolygonCategory(fc.Color[i], Color.Transparent, 0)
                        {
                            FilterExpression = "[Lev] = " + i,
                            LegendText = fc.Lev[i]+" - "+fc.Lev[i+1]
                        };
                        ps.AddCategory(pc);

                        contour_limits.Add(fc.Lev[i] + " - " + fc.Lev[i+1]);
                    }
                    contour_colors = fc.Color;
                    layer.Symbology = ps;
                    SHP_import_Feature_Layer = layer;
                    break;
                default:
                    break;
            }
            // Enables the Import Contours button.
            isContourCalculated = true;
        }

        /// <summary>
        /// Renders the first raster layer to a bitmap and lets FormBitmap set resolution, size
        /// multiplier and interpolation. It then writes &lt;name&gt;_res.tif and
        /// &lt;name&gt;_res.txt beside the raster, interop.set with IMAGE and legend_colors.txt,
        /// and closes the form.
        /// </summary>
        private void toolStripButtonSaveImage_Click(object sender, EventArgs e)
        {
            IMapRasterLayer rl= null;
            if (map1.GetRasterLayers().Count()>0)
            {
                rl = map1.GetRasterLayers()[0];
            }
            if (rl == null)
            {
                MessageBox.Show("No raster layer found!");
                return;
            }
            Bitmap bmp = rl.BitmapGetter.GetBitmap();
            FormBitmap fb = new FormBitmap(bmp.Width,bmp.Height,(int)bmp.HorizontalResolution);

            fb.ShowDialog();
            // Cancel returns before any file is written.
            if (fb.DialogResult == DialogResult.Cancel)
            {
                return;
            }
            bmp.SetResolution(fb.Res, fb.Res);
            // Width and height are multiplied by Molt, e.g. a 500 x 400 bitmap with Molt 2 becomes
            // 1000 x 800.
            Bitmap resultBitmap = this.ResizeImage(bmp, bmp.Width * fb.Molt, bmp.Height * fb.Molt,fb.Interp);
            if (resultBitmap != null)
            {
                // This local path is the raster's folder and hides the field; the SavedData folder
                // below is reached through this.path.
                string path = Path.GetDirectoryName(rl.Filename);
                string file = Path.GetFileNameWithoutExtension(rl.Filename);

                string fileName = path + "\\" + file + "_res.tif";
                string txtFile = path + "\\" + file + "_res.txt";

                using (FileStream imageFile = File.Create(fileName))
                {
                    resultBitmap.Save(imageFile, System.Drawing.Imaging.ImageFormat.Tiff);
                }
                StreamWriter sw = new StreamWriter(txtFile);
                if(sw!=null)
                {
                    // Three corners, top-left, bottom-left and bottom-right, each an X;Y line,
                    // place the image on the map.
                    sw.WriteLine(rl.Bounds.TopLeft().X+";"+rl.Bounds.TopLeft().Y);
                    sw.WriteLine(rl.Bounds.BottomLeft().X+";"+rl.Bounds.BottomLeft().Y);
                    sw.WriteLine(rl.Bounds.BottomRight().X + ";" + rl.Bounds.BottomRight().Y);
                    sw.Close();
                }

                if (!Directory.Exists(this.path + "\\SavedData"))
                {
                    Directory.CreateDirectory(this.path + "\\SavedData");
                }
                sw = new StreamWriter(paramFile);

                // Lines written: IMAGE, "0" for the lat/lon flag, the raster folder without a
                // trailing backslash, and the image file name.
                impType = ImportType.IMAGE;
                sw.WriteLine(impType.ToString());
                sw.WriteLine("0");
                if (path.EndsWith("\\"))
                {
                    sw.WriteLine(path.Substring(0,path.Length-1));
                }
                else
                {
                    sw.WriteLine(path);
                }
                sw.WriteLine(file + "_res.tif");

                sw.Close();

                sw = new StreamWriter(imageLegendFile);

                // One line per color category: its legend text and its HighColor as R;G;B.
                foreach (IColorCategory icc in rl.Symbolizer.Scheme.Categories)
                {
                    ColorCategory cc = icc as ColorCategory;
                    string label = cc.LegendText;
                    Color col = cc.HighColor;
                    sw.WriteLine(label + ";" + col.R + ";" + col.G + ";" + col.B);
                }
                sw.Close();

                // The form closes in standalone mode too.
                this.Close();
            }
        }

        /// <summary>
        /// Resize the image to the specified width and height.
        /// </summary>
        /// <param name="image">The image to resize.</param>
        /// <param name="width">The width to resize to.</param>
        /// <param name="height">The height to resize to.</param>
        /// <param name="interp">The interpolation mode to use.</param>
        /// <returns>The resized image.</returns>
        private Bitmap ResizeImage(System.Drawing.Image image, int width, int height, InterpolationMode interp)
        {
            var destRect = new System.Drawing.Rectangle(0, 0, width, height);
            var destImage = new System.Drawing.Bitmap(width, height);
            // Keeps the source DPI, which the caller has already set from FormBitmap's resolution.
            destImage.SetResolution(image.HorizontalResolution, image.VerticalResolution);

            using (var graphics = System.Drawing.Graphics.FromImage(destImage))
            {
                // SourceCopy replaces destination pixels instead of blending with them.
                graphics.CompositingMode = System.Drawing.Drawing2D.CompositingMode.SourceCopy;
                graphics.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
                graphics.InterpolationMode = interp;
                graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                graphics.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;

                using (var wrapMode = new System.Drawing.Imaging.ImageAttributes())
                {
                    // TileFlipXY makes interpolation at the borders sample mirrored pixels instead
                    // of the empty area outside the image, so the edges do not fade.
                    wrapMode.SetWrapMode(System.Drawing.Drawing2D.WrapMode.TileFlipXY);
                    graphics.DrawImage(image, destRect, 0, 0, image.Width, image.Height, System.Drawing.GraphicsUnit.Pixel, wrapMode);
                }
            }
            return destImage;
        }

        /// <summary>
        /// Closes a form marked IsToClose as soon as it is first shown; FormClosing then writes no
        /// exchange file.
        /// </summary>
        private void ImportForm_Shown(object sender, EventArgs e)
        {
            if (IsToClose == true)
            {
                this.Close();
            }
        }
        /// <summary>
        /// Stored by the -RTP constructor path and left null in every other mode.
        /// </summary>
        string[] rtp_args;
        /// <summary>
        /// Converts the raster at rtp_args[1] to polygons with DotSpatial's RasterToPolygon tool,
        /// and the feature set takes rtp_args[2] as its file name. Returns false unless the
        /// arguments are exactly "-RTP", input and output, and otherwise returns the tool's Execute
        /// result.
        /// </summary>
        public bool RTP()
        {
            if ((rtp_args.Length != 3) || (rtp_args[0] != "-RTP"))
            {
                return false;
            }

            DotSpatial.Tools.RasterToPolygon rp = new DotSpatial.Tools.RasterToPolygon();
            rp.Initialize();

            IRaster currRst = Raster.Open(rtp_args[1]);
            IFeatureSet currFset = new FeatureSet(FeatureType.Polygon);
            currFset.Filename = rtp_args[2];

            DotSpatial.Modeling.Forms.ToolProgress toolProgress = new DotSpatial.Modeling.Forms.ToolProgress(1);
            FormWait wait = new FormWait(-1, "Please wait", "Writing vectors...");
            wait.Show();
            wait.Refresh();

            bool res = rp.Execute(currRst, currFset, toolProgress);

            wait.Close();
            return res;
        }
    }
}
