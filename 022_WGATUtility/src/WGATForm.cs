/*
 * Drives a two-step hydrography workflow between the CAD host and Whitebox GAT: the user picks a
 * DEM model (GeoTIFF or ASC), generates a script that is shown and copied to the clipboard, runs
 * it in Whitebox GAT, then imports the results back into the drawing. The stream-network tab must
 * be completed before the watershed tab, which needs outlet points loaded from a CSV file, placed
 * as blocks, or picked from existing blocks. All state lives in the shared WGATutility instance:
 * model files and type, threshold, outlets and the subbasin flag. Handlers that talk to the CAD
 * briefly re-enable the host main window through user32 and disable it again on every exit path.
 * In Strahler mode the watershed tab is removed and a checkbox picks between two Strahler script
 * variants.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Quatania.CDTranslatorMgd;
using Quatania.ProjectManager;
using System.IO;

namespace WGATUtility
{
  public partial class WGATForm : Form
  {
    /// <summary>
    /// Loaded in the constructor and handed to SettingsForm; LaunchWGAT reads the Whitebox GAT
    /// executable path from it.
    /// </summary>
    Settings settings;
    /// <summary>
    /// Single helper that carries model, threshold and outlet state between the script-generation
    /// and import handlers, so the same instance must be used for both steps.
    /// </summary>
    WGATutility WgatUti = new WGATutility();
    IDizionarioMgd diz;

    [DllImport("user32.dll")]
    public static extern bool EnableWindow(IntPtr HWnd, bool Enabled);

    [DllImport("user32.dll")]
    private static extern IntPtr SetActiveWindow(IntPtr hwnd);

    [DllImport("user32.dll")]
    private static extern IntPtr SetFocus(IntPtr hwnd);
    /// <summary>
    /// Main window of the current process, captured once in the constructor and used by the three
    /// user32 wrappers at the end of the class.
    /// </summary>
    private IntPtr _CADWindowHandle;

    public bool IsStrahlher()
    {
      return isStrahler;
    }

    string pathCD = "";
    bool isStrahler = false;
  
    public WGATForm(IDizionarioMgd _diz, bool _isStrahler)
    {
      InitializeComponent();
      // The CD path locates both settings.xml here and the bloccoSezione.dwg block file used when
      // inserting outlets.
      pathCD = CDProjectManager.Utils().GetCDPath();

      _CADWindowHandle = Process.GetCurrentProcess().MainWindowHandle;
      diz = _diz;
      this.Text = "Rete idrografica e delimitazione bacini idrografici";
      string path2 = pathCD + @"\settings.xml";
      if (File.Exists(path2))
        settings = SettingsSerializer.ReadXML(path2);
      else
        settings = new Settings();

      lw_outlet.GridLines = true;
      lw_outlet.FullRowSelect = true;
      lw_outlet.View = View.Details;
      lw_outlet.HeaderStyle = ColumnHeaderStyle.Nonclickable;
      // Three equal columns sized from the list width; with the designer width of 290, (int)(290 /
      // 3.0) is 96, minus 2 gives 94 pixels each.
      int w = (int)(lw_outlet.Width / 3.0) - 2;
      lw_outlet.Columns.Add("Id Sezione", w, HorizontalAlignment.Center);
      lw_outlet.Columns.Add("X", w, HorizontalAlignment.Center);
      lw_outlet.Columns.Add("Y", w, HorizontalAlignment.Center);

      tabControlWGAT.SelectedIndex = 0;

      tb_threshold.Text = "1000";
      tb_raggio.Text = "1000";
      // ExistDEPmodel fills file by reference; when it succeeds the toolbar text box is non-empty,
      // which is all checkModelSelection tests.
      string file = "";
      if (WgatUti.ExistDEPmodel(ref file))
      {
        toolStripTextBoxModel.Text = file;
      }

      ck_strahler_bas.Visible = false;
      WgatUti.Diz = _diz;
      isStrahler = _isStrahler;
      if (isStrahler)
      {
        this.Text = "Ordinamento di Strahler: rete e sottobacini";
        // Removes the watershed tab, so in Strahler mode only index 0 exists and the tab-change
        // guard for index 1 never fires.
        tabControlWGAT.TabPages.RemoveAt(1);
        tabControlWGAT.TabPages[0].Text = "Ordinamento di Strahler";
        ck_strahler_bas.Visible = true;
      }
    }

    private void toolStripButtonSettings_Click(object sender, EventArgs e)
    {
      SettingsForm sf = new SettingsForm(settings, WgatUti);
      sf.ShowDialog();
    }

    #region IMPORT_MODEL
    private void toolStripButtonTiff_Click(object sender, EventArgs e)
    {
      OpenFileDialog dialog = new OpenFileDialog();
      dialog.Title = "Seleziona modello GeoTIFF";
      dialog.CheckFileExists = true;
      dialog.CheckPathExists = true;
      dialog.Multiselect = true;
      dialog.DefaultExt = "tif";
      dialog.Filter = "GeoTIFF files (*.tif)|*.tif";
      dialog.RestoreDirectory = true;
      if (dialog.ShowDialog() == DialogResult.OK)
      {
        // Previous model files are dropped before the new selection is added, so the model list
        // always holds exactly the files of the last dialog.
        WgatUti.ResetModels();
        if (dialog.FileNames.Count() == 1)
        {
          toolStripTextBoxModel.Text = dialog.FileNames[0];
        }
        else
        {
          toolStripTextBoxModel.Text = dialog.FileNames.Count().ToString() + " file GeoTIFF selezionati.";
        }

        foreach (string f in dialog.FileNames)
        {
          WgatUti.ModelFiles.Add(f);
        }
        // Sets the model type after the files are added; the ASC handler below mirrors this with
        // MODEL_TYPE.ASC.
        WgatUti.ModelType = WGATutility.MODEL_TYPE.GEOTIFF;
      }
    }

    private void toolStripButtonASC_Click(object sender, EventArgs e)
    {
      OpenFileDialog dialog = new OpenFileDialog();
      dialog.Title = "Seleziona modello ASC";
      dialog.CheckFileExists = true;
      dialog.CheckPathExists = true;
      dialog.Multiselect = true;
      dialog.DefaultExt = "asc";
      dialog.Filter = "ASC files (*.asc)|*.asc";
      dialog.RestoreDirectory = true;
      if (dialog.ShowDialog() == DialogResult.OK)
      {
        WgatUti.ResetModels();
        if (dialog.FileNames.Count() == 1)
        {
          toolStripTextBoxModel.Text = dialog.FileNames[0];
        }
        else
        {
          toolStripTextBoxModel.Text = dialog.FileNames.Count().ToString() + " file ASC selezionati.";
        }

        foreach (string f in dialog.FileNames)
        {
          WgatUti.ModelFiles.Add(f);
        }
        WgatUti.ModelType = WGATutility.MODEL_TYPE.ASC;
      }
    }
    #endregion IMPORT_MODEL

    private void toolStripButtonHelp_Click(object sender, EventArgs e)
    {
    }

    private void b_script_Click(object sender, EventArgs e)
    {
      rtb_RIS.Text = "";
      // Stops before touching the threshold when no model is shown in the toolbar text box.
      if (!checkModelSelection())
        return;
      
      double threshold = 0;
      // A non-numeric entry aborts without changing the stored threshold; the default shown is
      // 1000.
      if (double.TryParse(tb_threshold.Text, out threshold))
        WgatUti.Stream_thresholsd = threshold;
      else
      {
        MessageBox.Show(null, "Valore di accuratezza non valido!", "CIVIL Design");
        return;
      }

      string scriptText = "";
      // Script type: not Strahler gives STREAMS; Strahler with the checkbox clear gives STRAHLER;
      // Strahler with it ticked gives STRAHLER_WITH_BAS. b_import_Click repeats this choice, so
      // the checkbox must not change between generating and importing.
      if (!isStrahler)
        scriptText = WgatUti.GenerateScript(WGATutility.SCRIPT_TYPE.STREAMS);
      else
      {
        if(!ck_strahler_bas.Checked)
          scriptText = WgatUti.GenerateScript(WGATutility.SCRIPT_TYPE.STRAHLER);
        else
          scriptText = WgatUti.GenerateScript(WGATutility.SCRIPT_TYPE.STRAHLER_WITH_BAS);
      }
      rtb_RIS.Text = scriptText;

      Clipboard.SetText(rtb_RIS.Text);
      MessageBox.Show(null, "Script copiato negli appunti", "CIVIL Design");
    }

    private void b_wgat_Click(object sender, EventArgs e)
    {
      LaunchWGAT();
    }

    private void b_import_Click(object sender, EventArgs e)
    {
      // The host window is enabled, activated and focused before importing, so the drawing can be
      // updated, and disabled again at the end.
      _EnableMainWindow(true);
      _SetActiveMainWindow();
      _SetFocusMainWindow();
      
      int res = 0;
      // Same three-way choice as in b_script_Click; ImportResults returning 0 is reported as a
      // read failure, any other value as success.
      if (!isStrahler)
        res = WgatUti.ImportResults(WGATutility.SCRIPT_TYPE.STREAMS);
      else
      {
        if(!ck_strahler_bas.Checked)
          res = WgatUti.ImportResults(WGATutility.SCRIPT_TYPE.STRAHLER);
        else
          res = WgatUti.ImportResults(WGATutility.SCRIPT_TYPE.STRAHLER_WITH_BAS);
      }
      Quatania.CADInterfaceMgd.IGeneralUtilsMgd guMgd = Quatania.CADFactoryMgd.CADFactory.GetGeneralUtils();
      guMgd.UpdateDisplay();
      // Redraws and zooms with the "_e" option so the imported entities are visible.
      guMgd.Zoom(null, null, "_e");
      if (res == 0)
      {
        MessageBox.Show(null, "Impossibile leggere i risultati", "CIVIL Design");
      }
      else
      {
        MessageBox.Show(null, "Rete Idrografica importata!", "CIVIL Design");
      }
      _EnableMainWindow(false);
    }

    private void b_csv_Click(object sender, EventArgs e)
    {
      OpenFileDialog dialog = new OpenFileDialog();
      dialog.Title = "Seleziona file CSV (separatore ;)";
      dialog.CheckFileExists = true;
      dialog.CheckPathExists = true;
      dialog.Multiselect = false;
      dialog.DefaultExt = "csv";
      dialog.Filter = "CSV files (*.csv)|*.csv";
      dialog.RestoreDirectory = true;

      if (dialog.ShowDialog() == DialogResult.OK)
      {
        // Both the list and WgatUti.Outlets are cleared together; every outlet loader keeps them
        // in the same order and count, with list ids starting at 1.
        lw_outlet.Items.Clear();
        WgatUti.Outlets.Clear();
        StreamReader sr = new StreamReader(dialog.FileName);
        if (sr != null)
        {
          string[] separator = { ";" };
          int i = 1;
          ListViewItem item = null;
          while (!sr.EndOfStream)
          {
            // Each line needs at least two ';' separated fields; empty fields are dropped, so
            // "1250;;3400" still yields x 1250 and y 3400, and fields after the second are
            // ignored.
            string[] lineFields = sr.ReadLine().Split(separator, StringSplitOptions.RemoveEmptyEntries);
            if (lineFields.Length < 2)
            {
              MessageBox.Show(null, "Formato file CSV non corretto!", "CIVIL Design");
              return;
            }
            double x = 0;
            double y = 0;
            // Numbers are parsed with the current culture; the list shows the original field text,
            // not the parsed value.
            if (!double.TryParse(lineFields[0], out x))
            {
              MessageBox.Show(null, "Formato file CSV non corretto!", "CIVIL Design");
              return;
            }
            if (!double.TryParse(lineFields[1], out y))
            {
              MessageBox.Show(null, "Formato file CSV non corretto!", "CIVIL Design");
              return;
            }
            WgatUti.AddOutlet(x, y);
            item = new ListViewItem(new string[]{ i.ToString(), lineFields[0], lineFields[1]});
            lw_outlet.Items.Add(item);
            ++i;
          }
          sr.Close();
        }
      }
    }

    private void b_inserisci_Click(object sender, EventArgs e)
    {
      _EnableMainWindow(true);
      _SetActiveMainWindow();
      // The form is hidden while the user picks points in the drawing and shown again on every
      // exit path.
      this.Visible = false;

      List<Quatania.GenericDatoMgd.Point3DMgd> punti = new List<Quatania.GenericDatoMgd.Point3DMgd>();
      bool endLoop = false;
      int idS = 1;
      string blockPath = pathCD + @"\bloccoSezione.dwg";
      // Without the block file nothing is drawn and the outlet list is left untouched.
      if (!File.Exists(blockPath))
      {
        MessageBox.Show(null, "Blocco sezione non trovato", "CIVIL Design");
        this.Visible = true;
        _EnableMainWindow(false);
        return;
      }

      Quatania.CADInterfaceMgd.IEntityUtilsMgd entMgd = Quatania.CADFactoryMgd.CADFactory.GetEntityUtils();
      Quatania.CADInterfaceMgd.ITableUtilsMgd tableMgd = Quatania.CADFactoryMgd.CADFactory.GetTableUtils();
      Quatania.CADInterfaceMgd.IGeneralUtilsMgd guMgd = Quatania.CADFactoryMgd.CADFactory.GetGeneralUtils();
      while (!endLoop)
      {
        Quatania.GenericDatoMgd.Point3DMgd p;
        int res = guMgd.GetPoint(null, diz.TrMsg("\nPunto di inserimento sezione...(INVIO o ESC per uscire)\n"), out p);
        // A result of 0 or less, or 5000, ends the picking loop; any other result counts as a
        // picked point.
        if (res <= 0 || res == 5000)
        {
          endLoop = true;
        }
        else
        {
          punti.Add(p);

          Quatania.CADInterfaceMgd.IBlockIDMgd blockId = null;
          Quatania.CADInterfaceMgd.ITableRecordIDMgd recordId = null;
          // The block definition is looked up on every pick; if it is not in the drawing yet it is
          // loaded from bloccoSezione.dwg and inserted, otherwise the found record is reused.
          res = tableMgd.FindTableRecord(out recordId, 10053, "bloccoSezione", null);
          if (recordId == null)
          {
            Quatania.CADInterfaceMgd.IDatabaseMgd db_mgd = null;
            guMgd.ReadDbFromFile(out db_mgd, blockPath);
            if (db_mgd != null)
              tableMgd.Insert(out blockId, "bloccoSezione", db_mgd, null, false);
          }
          else
          {
            blockId = recordId as Quatania.CADInterfaceMgd.IBlockIDMgd;
          }

          Quatania.CADInterfaceMgd.CADDatoArrayMgd w_p = new Quatania.CADInterfaceMgd.CADDatoArrayMgd();
          w_p.Add(10, p);
          Quatania.CADInterfaceMgd.IBlockRefIDMgd blockRef = null;
          res = entMgd.DrawBlockRef(out blockRef, blockId, w_p, null);

          Quatania.CADInterfaceMgd.CADDatoArrayMgd doubleAttrib = new Quatania.CADInterfaceMgd.CADDatoArrayMgd();
          doubleAttrib.Add(1);
          res = blockRef.GetAttributes(doubleAttrib);
          // The block's first attribute is set to the running id, so the first picked point is
          // labelled 1, the second 2, and so on.
          doubleAttrib.GetArray(1)[0].Set(idS.ToString());
          res = blockRef.SetAttributes(doubleAttrib);
        }
        ++idS;
      }
      // When no point was picked the existing outlets stay as they were.
      if (punti.Count() == 0)
      {
        this.Visible = true;
        _EnableMainWindow(false);
        return;
      }
      lw_outlet.Items.Clear();
      WgatUti.Outlets.Clear();
      // Ids restart at 1 so each list row matches the label written on the block drawn for the
      // same point.
      idS = 1;
      foreach (Quatania.GenericDatoMgd.Point3DMgd p in punti)
      {
        // Whole 3D points are stored here, while the CSV and selection loaders pass only x and y
        // to AddOutlet.
        WgatUti.Outlets.Add(p);
        ListViewItem item = new ListViewItem(new string[] { idS.ToString(), p.x.ToString(), p.y.ToString() });
        lw_outlet.Items.Add(item);
        ++idS;
      }

      this.Visible = true;
      _EnableMainWindow(false);
    }

    private void b_seleziona_Click(object sender, EventArgs e)
    {
      Quatania.CADInterfaceMgd.IEntityUtilsMgd entMgd = Quatania.CADFactoryMgd.CADFactory.GetEntityUtils();
      _EnableMainWindow(true);
      _SetActiveMainWindow();
      this.Visible = false;
      
      Quatania.CADInterfaceMgd.CADDatoArrayMgd filter = new Quatania.CADInterfaceMgd.CADDatoArrayMgd();
      // The selection is filtered to INSERT entities of the bloccoSezione block, the same block
      // placed by b_inserisci_Click.
      filter.Add(5020, "INSERT");
      filter.Add(2, "bloccoSezione");
      Quatania.CADInterfaceMgd.CADDatoArrayMgd selection = new Quatania.CADInterfaceMgd.CADDatoArrayMgd();

      int res = entMgd.SSGetEntity(selection, null, null, null, filter, 10002);
      // A negative result leaves the current outlets intact; otherwise they are replaced by the
      // selection.
      if (res < 0)
      {
        this.Visible = true;
        _EnableMainWindow(false);
        return;
      }

      lw_outlet.Items.Clear();
      WgatUti.Outlets.Clear();
 
      int idS = 1;
      foreach (Quatania.CADInterfaceMgd.CADDatoArrayMgd.CADDato dato in selection)
      {
        Quatania.CADInterfaceMgd.IEntityIDMgd eID = dato.GetEntityID();
        // Only block references count; ids follow selection order, so they need not match the
        // labels written on the blocks.
        if (eID is Quatania.CADInterfaceMgd.IBlockRefIDMgd)
        {
          Quatania.CADInterfaceMgd.CADDatoArrayMgd w_p = new Quatania.CADInterfaceMgd.CADDatoArrayMgd();
          w_p.Add(10);
          (eID as Quatania.CADInterfaceMgd.IBlockRefIDMgd).GetDato(w_p);

          // GetDato fills the single requested entry of w_p, and its point gives the outlet
          // coordinates.
          Quatania.GenericDatoMgd.Point3DMgd p = w_p[0].GetPunto();
          WgatUti.AddOutlet(p.x, p.y);
          ListViewItem item = new ListViewItem(new string[] { idS.ToString(), p.x.ToString(), p.y.ToString() });
          lw_outlet.Items.Add(item);
          ++idS;
        }
      }
      this.Visible = true;
      _EnableMainWindow(false);
    }

    private void b_script2_Click(object sender, EventArgs e)
    {
      rtb_DBI.Text = "";
      if (!checkModelSelection())
        return;

      // Watershed scripts depend on the stream-network results, so the user is sent back to the
      // first tab when they are missing.
      if (!WgatUti.CheckStreams())
      {
        MessageBox.Show(null, "Rete idrografica non trovata! Eseguire nuovamente l'identificazione della rete!", "CIVIL Design");
        tabControlWGAT.SelectedIndex = 0;
        return;
      }

      WgatUti.FindSubbasinsFromStreamNet = ck_subbasins.Checked;
      // Outlets may be empty only when subbasins are derived from the stream network.
      if (!WgatUti.HasOutlets() && !WgatUti.FindSubbasinsFromStreamNet)
      {
        MessageBox.Show(null, "Definire le sezioni di chiusura dei bacini!", "CIVIL Design");
        return;
      }

      // Outlets are written before the script is generated.
      if (WgatUti.HasOutlets())
        WgatUti.WriteOutlets();
      string scriptText = WgatUti.GenerateScript(WGATutility.SCRIPT_TYPE.WATERSHED);
      rtb_DBI.Text = scriptText;
      Clipboard.SetText(rtb_DBI.Text);
      MessageBox.Show(null, "Script copiato negli appunti", "CIVIL Design");
    }

    private void b_wgat2_Click(object sender, EventArgs e)
    {
      LaunchWGAT();
    }

    private void b_import2_Click(object sender, EventArgs e)
    {
      _EnableMainWindow(true);
      _SetActiveMainWindow();
      _SetFocusMainWindow();

      // The flag is read again from the checkbox so the import follows its current state, even if
      // it changed after the script was generated.
      WgatUti.FindSubbasinsFromStreamNet = ck_subbasins.Checked;
      int res = WgatUti.ImportResults(WGATutility.SCRIPT_TYPE.WATERSHED);
      
      Quatania.CADInterfaceMgd.IGeneralUtilsMgd guMgd = Quatania.CADFactoryMgd.CADFactory.GetGeneralUtils();
      guMgd.UpdateDisplay();
      guMgd.Zoom(null, null, "_e");
      if (res == 0)
      {
        MessageBox.Show(null, "Impossibile leggere i risultati", "CIVIL Design");
      }
      else
      {
        MessageBox.Show(null, "Bacini Idrografici importati!", "CIVIL Design");
        // On success the dialog closes; the host window is still disabled afterwards by the last
        // line.
        this.Close();
      }
      _EnableMainWindow(false);
    }

    //Funzioni di utilità interne
    #region INTERNE
    bool checkModelSelection()
    {
      // Only checks that some model name is shown, not that the files still exist.
      if (toolStripTextBoxModel.Text == "")
      {
        MessageBox.Show(null, "Scegliere un modello!", "CIVIL Design");
        return false;
      }
      return true;
    }

    void LaunchWGAT()
    {
      // An empty path stops before any launch attempt, pointing the user to the settings dialog.
      if (settings.Wgat_path == "")
      {
        MessageBox.Show(null, "Definire il percorso dell'applicazione Whitebox GAT tramite il pulsante \"Impostazioni\"!", "CIVIL Design");
        return;
      }
      try
      {
        var procInfo = new ProcessStartInfo();
        procInfo.FileName = settings.Wgat_path;
        procInfo.WindowStyle = ProcessWindowStyle.Normal;
        Process.Start(procInfo);
      }
      catch
      {
        // If the process cannot be started, the user is asked to start it by hand and Explorer
        // opens on the executable's folder.
        MessageBox.Show(null, "Avviare manualmente l'applicazione Whitebox GAT!", "CIVIL Design");
        if (settings.Wgat_path != "")
        {
          string dir = Path.GetDirectoryName(settings.Wgat_path);
          Process.Start("explorer.exe", dir);
        }
      }
    }
    #endregion INTERNE
    #region LISTVIEW_OUTLET
    private void eliminaListaToolStripMenuItem_Click(object sender, EventArgs e)
    {
      // Clears both together so the list and WgatUti.Outlets stay in step.
      lw_outlet.Items.Clear();
      WgatUti.Outlets.Clear();
    }
    #endregion //LISTVIEW_OUTLET

    private void tabControlWGAT_SelectedIndexChanged(object sender, EventArgs e)
    {
      // Leaving the first tab for the watershed tab is refused until stream results exist;
      // resetting SelectedIndex to 0 raises this handler again, which then does nothing.
      if (tabControlWGAT.SelectedIndex == 1)
      {
        if (!WgatUti.CheckStreams())
        {
          tabControlWGAT.SelectedIndex = 0;
          MessageBox.Show(null, "Eseguire prima l'identificazione della rete idrografica!", "CIVIL Design");
          return;
        }
      }
    }
    #region UTILITY
    /// <summary>
    /// Enable the main window when show the dialog, and disable
    /// the main window when dialog is closed
    /// </summary>
    /// <param name="enable"></param>
    void _EnableMainWindow(bool enable)
    {
      EnableWindow(_CADWindowHandle, enable);
    }
    /// <summary>
    /// Make the main window active when closing
    /// the dialog other wise when the main window is
    /// clicked the dialog will disappeared behind the
    /// main window.
    /// </summary>
    void _SetActiveMainWindow()
    {
      SetActiveWindow(_CADWindowHandle);
    }

    /// <summary>
    /// Give the keyboard focus to the main CAD window.
    /// </summary>
    void _SetFocusMainWindow()
    {
      SetFocus(_CADWindowHandle);
    }
    #endregion UTILITY
  }
}
