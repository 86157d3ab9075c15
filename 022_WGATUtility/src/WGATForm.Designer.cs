namespace WGATUtility
{
  partial class WGATForm
  {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WGATForm));
      this.splitContainer1 = new System.Windows.Forms.SplitContainer();
      this.toolStripMenu = new System.Windows.Forms.ToolStrip();
      this.toolStripButtonSettings = new System.Windows.Forms.ToolStripButton();
      this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
      this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
      this.toolStripButtonTiff = new System.Windows.Forms.ToolStripButton();
      this.toolStripButtonASC = new System.Windows.Forms.ToolStripButton();
      this.toolStripTextBoxModel = new System.Windows.Forms.ToolStripTextBox();
      this.toolStripButtonHelp = new System.Windows.Forms.ToolStripButton();
      this.tabControlWGAT = new System.Windows.Forms.TabControl();
      this.tp_streams = new System.Windows.Forms.TabPage();
      this.splitContainer2 = new System.Windows.Forms.SplitContainer();
      this.ck_strahler_bas = new System.Windows.Forms.CheckBox();
      this.tb_threshold = new System.Windows.Forms.TextBox();
      this.label2 = new System.Windows.Forms.Label();
      this.label3 = new System.Windows.Forms.Label();
      this.splitContainer5 = new System.Windows.Forms.SplitContainer();
      this.rtb_RIS = new System.Windows.Forms.RichTextBox();
      this.label4 = new System.Windows.Forms.Label();
      this.pictureBox2 = new System.Windows.Forms.PictureBox();
      this.pictureBox1 = new System.Windows.Forms.PictureBox();
      this.b_import = new System.Windows.Forms.Button();
      this.button1 = new System.Windows.Forms.Button();
      this.b_wgat = new System.Windows.Forms.Button();
      this.tp_bacini = new System.Windows.Forms.TabPage();
      this.splitContainer3 = new System.Windows.Forms.SplitContainer();
      this.splitContainer4 = new System.Windows.Forms.SplitContainer();
      this.tb_raggio = new System.Windows.Forms.TextBox();
      this.label5 = new System.Windows.Forms.Label();
      this.ck_subbasins = new System.Windows.Forms.CheckBox();
      this.groupBox1 = new System.Windows.Forms.GroupBox();
      this.b_csv = new System.Windows.Forms.Button();
      this.b_seleziona = new System.Windows.Forms.Button();
      this.b_inserisci = new System.Windows.Forms.Button();
      this.lw_outlet = new System.Windows.Forms.ListView();
      this.lw_contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
      this.eliminaListaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.splitContainer6 = new System.Windows.Forms.SplitContainer();
      this.rtb_DBI = new System.Windows.Forms.RichTextBox();
      this.label1 = new System.Windows.Forms.Label();
      this.pictureBox3 = new System.Windows.Forms.PictureBox();
      this.pictureBox4 = new System.Windows.Forms.PictureBox();
      this.b_import2 = new System.Windows.Forms.Button();
      this.b_wgat2 = new System.Windows.Forms.Button();
      this.b_copy2 = new System.Windows.Forms.Button();
      ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
      this.splitContainer1.Panel1.SuspendLayout();
      this.splitContainer1.Panel2.SuspendLayout();
      this.splitContainer1.SuspendLayout();
      this.toolStripMenu.SuspendLayout();
      this.tabControlWGAT.SuspendLayout();
      this.tp_streams.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
      this.splitContainer2.Panel1.SuspendLayout();
      this.splitContainer2.Panel2.SuspendLayout();
      this.splitContainer2.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.splitContainer5)).BeginInit();
      this.splitContainer5.Panel1.SuspendLayout();
      this.splitContainer5.Panel2.SuspendLayout();
      this.splitContainer5.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
      this.tp_bacini.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.splitContainer3)).BeginInit();
      this.splitContainer3.Panel1.SuspendLayout();
      this.splitContainer3.Panel2.SuspendLayout();
      this.splitContainer3.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.splitContainer4)).BeginInit();
      this.splitContainer4.Panel1.SuspendLayout();
      this.splitContainer4.Panel2.SuspendLayout();
      this.splitContainer4.SuspendLayout();
      this.groupBox1.SuspendLayout();
      this.lw_contextMenuStrip.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.splitContainer6)).BeginInit();
      this.splitContainer6.Panel1.SuspendLayout();
      this.splitContainer6.Panel2.SuspendLayout();
      this.splitContainer6.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).BeginInit();
      this.SuspendLayout();
      // 
      // splitContainer1
      // 
      this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.splitContainer1.IsSplitterFixed = true;
      this.splitContainer1.Location = new System.Drawing.Point(0, 0);
      this.splitContainer1.Name = "splitContainer1";
      this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
      this.splitContainer1.Panel1.Controls.Add(this.toolStripMenu);
      this.splitContainer1.Panel2.Controls.Add(this.tabControlWGAT);
      this.splitContainer1.Size = new System.Drawing.Size(606, 441);
      this.splitContainer1.SplitterDistance = 41;
      this.splitContainer1.TabIndex = 3;
      // 
      // toolStripMenu
      // 
      this.toolStripMenu.Dock = System.Windows.Forms.DockStyle.Fill;
      this.toolStripMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonSettings,
            this.toolStripSeparator1,
            this.toolStripLabel1,
            this.toolStripButtonTiff,
            this.toolStripButtonASC,
            this.toolStripTextBoxModel,
            this.toolStripButtonHelp});
      this.toolStripMenu.Location = new System.Drawing.Point(0, 0);
      this.toolStripMenu.Name = "toolStripMenu";
      this.toolStripMenu.Size = new System.Drawing.Size(606, 41);
      this.toolStripMenu.TabIndex = 0;
      this.toolStripMenu.Text = "toolStrip1";
      // 
      // toolStripButtonSettings
      // 
      this.toolStripButtonSettings.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.toolStripButtonSettings.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonSettings.Image")));
      this.toolStripButtonSettings.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
      this.toolStripButtonSettings.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.toolStripButtonSettings.Name = "toolStripButtonSettings";
      this.toolStripButtonSettings.Size = new System.Drawing.Size(36, 38);
      this.toolStripButtonSettings.Text = "Impostazioni";
      this.toolStripButtonSettings.Click += new System.EventHandler(this.toolStripButtonSettings_Click);
      // 
      // toolStripSeparator1
      // 
      this.toolStripSeparator1.Name = "toolStripSeparator1";
      this.toolStripSeparator1.Size = new System.Drawing.Size(6, 41);
      // 
      // toolStripLabel1
      // 
      this.toolStripLabel1.Name = "toolStripLabel1";
      this.toolStripLabel1.Size = new System.Drawing.Size(113, 38);
      this.toolStripLabel1.Text = "Selezionare modello";
      // 
      // toolStripButtonTiff
      // 
      this.toolStripButtonTiff.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.toolStripButtonTiff.Image = global::WGATUtility.Properties.Resources.tiff;
      this.toolStripButtonTiff.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
      this.toolStripButtonTiff.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.toolStripButtonTiff.Name = "toolStripButtonTiff";
      this.toolStripButtonTiff.Size = new System.Drawing.Size(36, 38);
      this.toolStripButtonTiff.Text = "Importa modello GeoTiff";
      this.toolStripButtonTiff.Click += new System.EventHandler(this.toolStripButtonTiff_Click);
      // 
      // toolStripButtonASC
      // 
      this.toolStripButtonASC.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.toolStripButtonASC.Image = global::WGATUtility.Properties.Resources.asc;
      this.toolStripButtonASC.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
      this.toolStripButtonASC.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.toolStripButtonASC.Name = "toolStripButtonASC";
      this.toolStripButtonASC.Size = new System.Drawing.Size(36, 38);
      this.toolStripButtonASC.Text = "Importa modello ASC";
      this.toolStripButtonASC.Click += new System.EventHandler(this.toolStripButtonASC_Click);
      // 
      // toolStripTextBoxModel
      // 
      this.toolStripTextBoxModel.AutoToolTip = true;
      this.toolStripTextBoxModel.Name = "toolStripTextBoxModel";
      this.toolStripTextBoxModel.ReadOnly = true;
      this.toolStripTextBoxModel.Size = new System.Drawing.Size(300, 41);
      // 
      // toolStripButtonHelp
      // 
      this.toolStripButtonHelp.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
      this.toolStripButtonHelp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.toolStripButtonHelp.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonHelp.Image")));
      this.toolStripButtonHelp.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
      this.toolStripButtonHelp.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.toolStripButtonHelp.Name = "toolStripButtonHelp";
      this.toolStripButtonHelp.Size = new System.Drawing.Size(36, 38);
      this.toolStripButtonHelp.Text = "toolStripButton4";
      this.toolStripButtonHelp.Click += new System.EventHandler(this.toolStripButtonHelp_Click);
      // 
      // tabControlWGAT
      // 
      this.tabControlWGAT.Controls.Add(this.tp_streams);
      this.tabControlWGAT.Controls.Add(this.tp_bacini);
      this.tabControlWGAT.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tabControlWGAT.Location = new System.Drawing.Point(0, 0);
      this.tabControlWGAT.Name = "tabControlWGAT";
      this.tabControlWGAT.SelectedIndex = 0;
      this.tabControlWGAT.Size = new System.Drawing.Size(606, 396);
      this.tabControlWGAT.TabIndex = 0;
      this.tabControlWGAT.SelectedIndexChanged += new System.EventHandler(this.tabControlWGAT_SelectedIndexChanged);
      // 
      // tp_streams
      // 
      this.tp_streams.Controls.Add(this.splitContainer2);
      this.tp_streams.Location = new System.Drawing.Point(4, 22);
      this.tp_streams.Name = "tp_streams";
      this.tp_streams.Padding = new System.Windows.Forms.Padding(3);
      this.tp_streams.Size = new System.Drawing.Size(598, 370);
      this.tp_streams.TabIndex = 0;
      this.tp_streams.Text = "Identificazione Rete Idrografica";
      this.tp_streams.UseVisualStyleBackColor = true;
      // 
      // splitContainer2
      // 
      this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
      this.splitContainer2.Location = new System.Drawing.Point(3, 3);
      this.splitContainer2.Name = "splitContainer2";
      this.splitContainer2.Orientation = System.Windows.Forms.Orientation.Horizontal;
      this.splitContainer2.Panel1.Controls.Add(this.ck_strahler_bas);
      this.splitContainer2.Panel1.Controls.Add(this.tb_threshold);
      this.splitContainer2.Panel1.Controls.Add(this.label2);
      this.splitContainer2.Panel1.Controls.Add(this.label3);
      this.splitContainer2.Panel2.Controls.Add(this.splitContainer5);
      this.splitContainer2.Size = new System.Drawing.Size(592, 364);
      this.splitContainer2.SplitterDistance = 42;
      this.splitContainer2.TabIndex = 0;
      // 
      // ck_strahler_bas
      // 
      this.ck_strahler_bas.AutoSize = true;
      this.ck_strahler_bas.Location = new System.Drawing.Point(478, 15);
      this.ck_strahler_bas.Name = "ck_strahler_bas";
      this.ck_strahler_bas.Size = new System.Drawing.Size(99, 17);
      this.ck_strahler_bas.TabIndex = 7;
      this.ck_strahler_bas.Text = "Ordinam. bacini";
      this.ck_strahler_bas.UseVisualStyleBackColor = true;
      // 
      // tb_threshold
      // 
      this.tb_threshold.Location = new System.Drawing.Point(400, 13);
      this.tb_threshold.Name = "tb_threshold";
      this.tb_threshold.Size = new System.Drawing.Size(70, 20);
      this.tb_threshold.TabIndex = 6;
      // 
      // label2
      // 
      this.label2.AutoSize = true;
      this.label2.Location = new System.Drawing.Point(185, 16);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(201, 13);
      this.label2.TabIndex = 4;
      this.label2.Text = "(Valori maggiori per rete meno dettagliata)";
      // 
      // label3
      // 
      this.label3.AutoSize = true;
      this.label3.Location = new System.Drawing.Point(5, 16);
      this.label3.Name = "label3";
      this.label3.Size = new System.Drawing.Size(174, 13);
      this.label3.TabIndex = 5;
      this.label3.Text = "Accuratezza ricerca rete idrografica";
      // 
      // splitContainer5
      // 
      this.splitContainer5.Dock = System.Windows.Forms.DockStyle.Fill;
      this.splitContainer5.IsSplitterFixed = true;
      this.splitContainer5.Location = new System.Drawing.Point(0, 0);
      this.splitContainer5.Name = "splitContainer5";
      this.splitContainer5.Orientation = System.Windows.Forms.Orientation.Horizontal;
      this.splitContainer5.Panel1.Controls.Add(this.rtb_RIS);
      this.splitContainer5.Panel2.Controls.Add(this.label4);
      this.splitContainer5.Panel2.Controls.Add(this.pictureBox2);
      this.splitContainer5.Panel2.Controls.Add(this.pictureBox1);
      this.splitContainer5.Panel2.Controls.Add(this.b_import);
      this.splitContainer5.Panel2.Controls.Add(this.button1);
      this.splitContainer5.Panel2.Controls.Add(this.b_wgat);
      this.splitContainer5.Size = new System.Drawing.Size(592, 318);
      this.splitContainer5.SplitterDistance = 277;
      this.splitContainer5.TabIndex = 1;
      // 
      // rtb_RIS
      // 
      this.rtb_RIS.Dock = System.Windows.Forms.DockStyle.Fill;
      this.rtb_RIS.Location = new System.Drawing.Point(0, 0);
      this.rtb_RIS.Name = "rtb_RIS";
      this.rtb_RIS.ReadOnly = true;
      this.rtb_RIS.Size = new System.Drawing.Size(592, 277);
      this.rtb_RIS.TabIndex = 0;
      this.rtb_RIS.Text = "";
      // 
      // label4
      // 
      this.label4.AutoSize = true;
      this.label4.Location = new System.Drawing.Point(165, 12);
      this.label4.Name = "label4";
      this.label4.Size = new System.Drawing.Size(218, 13);
      this.label4.TabIndex = 13;
      this.label4.Text = "Incollare ed Eseguire script in Whitebox GAT";
      // 
      // pictureBox2
      // 
      this.pictureBox2.Image = global::WGATUtility.Properties.Resources.next;
      this.pictureBox2.Location = new System.Drawing.Point(445, 6);
      this.pictureBox2.Name = "pictureBox2";
      this.pictureBox2.Size = new System.Drawing.Size(25, 25);
      this.pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
      this.pictureBox2.TabIndex = 12;
      this.pictureBox2.TabStop = false;
      // 
      // pictureBox1
      // 
      this.pictureBox1.Image = global::WGATUtility.Properties.Resources.next;
      this.pictureBox1.Location = new System.Drawing.Point(125, 6);
      this.pictureBox1.Name = "pictureBox1";
      this.pictureBox1.Size = new System.Drawing.Size(25, 25);
      this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
      this.pictureBox1.TabIndex = 12;
      this.pictureBox1.TabStop = false;
      // 
      // b_import
      // 
      this.b_import.Image = global::WGATUtility.Properties.Resources.import;
      this.b_import.Location = new System.Drawing.Point(478, 6);
      this.b_import.Name = "b_import";
      this.b_import.Size = new System.Drawing.Size(109, 25);
      this.b_import.TabIndex = 8;
      this.b_import.Text = "Importa risultati";
      this.b_import.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
      this.b_import.UseVisualStyleBackColor = true;
      this.b_import.Click += new System.EventHandler(this.b_import_Click);
      // 
      // button1
      // 
      this.button1.Image = global::WGATUtility.Properties.Resources.copy;
      this.button1.Location = new System.Drawing.Point(1, 6);
      this.button1.Name = "button1";
      this.button1.Size = new System.Drawing.Size(107, 25);
      this.button1.TabIndex = 11;
      this.button1.Text = "Genera Script";
      this.button1.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
      this.button1.UseVisualStyleBackColor = true;
      this.button1.Click += new System.EventHandler(this.b_script_Click);
      // 
      // b_wgat
      // 
      this.b_wgat.Image = global::WGATUtility.Properties.Resources.wbGAT;
      this.b_wgat.Location = new System.Drawing.Point(393, 6);
      this.b_wgat.Name = "b_wgat";
      this.b_wgat.Size = new System.Drawing.Size(44, 25);
      this.b_wgat.TabIndex = 9;
      this.b_wgat.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
      this.b_wgat.UseVisualStyleBackColor = true;
      this.b_wgat.Click += new System.EventHandler(this.b_wgat_Click);
      // 
      // tp_bacini
      // 
      this.tp_bacini.Controls.Add(this.splitContainer3);
      this.tp_bacini.Location = new System.Drawing.Point(4, 22);
      this.tp_bacini.Name = "tp_bacini";
      this.tp_bacini.Padding = new System.Windows.Forms.Padding(3);
      this.tp_bacini.Size = new System.Drawing.Size(598, 370);
      this.tp_bacini.TabIndex = 1;
      this.tp_bacini.Text = "Delimitazione Bacini Idrografici";
      this.tp_bacini.UseVisualStyleBackColor = true;
      // 
      // splitContainer3
      // 
      this.splitContainer3.Dock = System.Windows.Forms.DockStyle.Fill;
      this.splitContainer3.Location = new System.Drawing.Point(3, 3);
      this.splitContainer3.Name = "splitContainer3";
      this.splitContainer3.Orientation = System.Windows.Forms.Orientation.Horizontal;
      this.splitContainer3.Panel1.Controls.Add(this.splitContainer4);
      this.splitContainer3.Panel2.Controls.Add(this.splitContainer6);
      this.splitContainer3.Size = new System.Drawing.Size(592, 364);
      this.splitContainer3.SplitterDistance = 137;
      this.splitContainer3.TabIndex = 0;
      // 
      // splitContainer4
      // 
      this.splitContainer4.Dock = System.Windows.Forms.DockStyle.Fill;
      this.splitContainer4.Location = new System.Drawing.Point(0, 0);
      this.splitContainer4.Name = "splitContainer4";
      this.splitContainer4.Panel1.Controls.Add(this.tb_raggio);
      this.splitContainer4.Panel1.Controls.Add(this.label5);
      this.splitContainer4.Panel1.Controls.Add(this.ck_subbasins);
      this.splitContainer4.Panel1.Controls.Add(this.groupBox1);
      this.splitContainer4.Panel2.Controls.Add(this.lw_outlet);
      this.splitContainer4.Size = new System.Drawing.Size(592, 137);
      this.splitContainer4.SplitterDistance = 298;
      this.splitContainer4.TabIndex = 0;
      // 
      // tb_raggio
      // 
      this.tb_raggio.Location = new System.Drawing.Point(231, 83);
      this.tb_raggio.Name = "tb_raggio";
      this.tb_raggio.Size = new System.Drawing.Size(58, 20);
      this.tb_raggio.TabIndex = 14;
      // 
      // label5
      // 
      this.label5.AutoSize = true;
      this.label5.Location = new System.Drawing.Point(7, 86);
      this.label5.Name = "label5";
      this.label5.Size = new System.Drawing.Size(206, 13);
      this.label5.TabIndex = 13;
      this.label5.Text = "Raggio di ricerca intersezione sezione-rete";
      // 
      // ck_subbasins
      // 
      this.ck_subbasins.AutoSize = true;
      this.ck_subbasins.Location = new System.Drawing.Point(10, 111);
      this.ck_subbasins.Name = "ck_subbasins";
      this.ck_subbasins.Size = new System.Drawing.Size(199, 17);
      this.ck_subbasins.TabIndex = 12;
      this.ck_subbasins.Text = "Determinazione sottobacini della rete";
      this.ck_subbasins.UseVisualStyleBackColor = true;
      // 
      // groupBox1
      // 
      this.groupBox1.Controls.Add(this.b_csv);
      this.groupBox1.Controls.Add(this.b_seleziona);
      this.groupBox1.Controls.Add(this.b_inserisci);
      this.groupBox1.Location = new System.Drawing.Point(5, 2);
      this.groupBox1.Name = "groupBox1";
      this.groupBox1.Size = new System.Drawing.Size(284, 75);
      this.groupBox1.TabIndex = 4;
      this.groupBox1.TabStop = false;
      this.groupBox1.Text = "Importa posizioni  sezioni di chiusura bacini";
      // 
      // b_csv
      // 
      this.b_csv.Location = new System.Drawing.Point(5, 43);
      this.b_csv.Name = "b_csv";
      this.b_csv.Size = new System.Drawing.Size(273, 23);
      this.b_csv.TabIndex = 0;
      this.b_csv.Text = "Scegli file CSV di coordinate XY...";
      this.b_csv.UseVisualStyleBackColor = true;
      this.b_csv.Click += new System.EventHandler(this.b_csv_Click);
      // 
      // b_seleziona
      // 
      this.b_seleziona.Location = new System.Drawing.Point(151, 16);
      this.b_seleziona.Name = "b_seleziona";
      this.b_seleziona.Size = new System.Drawing.Size(127, 21);
      this.b_seleziona.TabIndex = 3;
      this.b_seleziona.Text = "Seleziona da disegno...";
      this.b_seleziona.UseVisualStyleBackColor = true;
      this.b_seleziona.Click += new System.EventHandler(this.b_seleziona_Click);
      // 
      // b_inserisci
      // 
      this.b_inserisci.Location = new System.Drawing.Point(6, 16);
      this.b_inserisci.Name = "b_inserisci";
      this.b_inserisci.Size = new System.Drawing.Size(120, 21);
      this.b_inserisci.TabIndex = 3;
      this.b_inserisci.Text = "Inserisci su disegno...";
      this.b_inserisci.UseVisualStyleBackColor = true;
      this.b_inserisci.Click += new System.EventHandler(this.b_inserisci_Click);
      // 
      // lw_outlet
      // 
      this.lw_outlet.ContextMenuStrip = this.lw_contextMenuStrip;
      this.lw_outlet.Dock = System.Windows.Forms.DockStyle.Fill;
      this.lw_outlet.Location = new System.Drawing.Point(0, 0);
      this.lw_outlet.Name = "lw_outlet";
      this.lw_outlet.Size = new System.Drawing.Size(290, 137);
      this.lw_outlet.TabIndex = 2;
      this.lw_outlet.UseCompatibleStateImageBehavior = false;
      this.lw_outlet.View = System.Windows.Forms.View.List;
      // 
      // lw_contextMenuStrip
      // 
      this.lw_contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.eliminaListaToolStripMenuItem});
      this.lw_contextMenuStrip.Name = "lw_contextMenuStrip";
      this.lw_contextMenuStrip.Size = new System.Drawing.Size(138, 26);
      // 
      // eliminaListaToolStripMenuItem
      // 
      this.eliminaListaToolStripMenuItem.Name = "eliminaListaToolStripMenuItem";
      this.eliminaListaToolStripMenuItem.Size = new System.Drawing.Size(137, 22);
      this.eliminaListaToolStripMenuItem.Text = "Elimina lista";
      this.eliminaListaToolStripMenuItem.Click += new System.EventHandler(this.eliminaListaToolStripMenuItem_Click);
      // 
      // splitContainer6
      // 
      this.splitContainer6.Dock = System.Windows.Forms.DockStyle.Fill;
      this.splitContainer6.IsSplitterFixed = true;
      this.splitContainer6.Location = new System.Drawing.Point(0, 0);
      this.splitContainer6.Name = "splitContainer6";
      this.splitContainer6.Orientation = System.Windows.Forms.Orientation.Horizontal;
      this.splitContainer6.Panel1.Controls.Add(this.rtb_DBI);
      this.splitContainer6.Panel2.Controls.Add(this.label1);
      this.splitContainer6.Panel2.Controls.Add(this.pictureBox3);
      this.splitContainer6.Panel2.Controls.Add(this.pictureBox4);
      this.splitContainer6.Panel2.Controls.Add(this.b_import2);
      this.splitContainer6.Panel2.Controls.Add(this.b_wgat2);
      this.splitContainer6.Panel2.Controls.Add(this.b_copy2);
      this.splitContainer6.Size = new System.Drawing.Size(592, 223);
      this.splitContainer6.SplitterDistance = 183;
      this.splitContainer6.TabIndex = 1;
      // 
      // rtb_DBI
      // 
      this.rtb_DBI.Dock = System.Windows.Forms.DockStyle.Fill;
      this.rtb_DBI.Location = new System.Drawing.Point(0, 0);
      this.rtb_DBI.Name = "rtb_DBI";
      this.rtb_DBI.ReadOnly = true;
      this.rtb_DBI.Size = new System.Drawing.Size(592, 183);
      this.rtb_DBI.TabIndex = 0;
      this.rtb_DBI.Text = "";
      // 
      // label1
      // 
      this.label1.AutoSize = true;
      this.label1.Location = new System.Drawing.Point(157, 13);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(218, 13);
      this.label1.TabIndex = 17;
      this.label1.Text = "Incollare ed Eseguire script in Whitebox GAT";
      // 
      // pictureBox3
      // 
      this.pictureBox3.Image = global::WGATUtility.Properties.Resources.next;
      this.pictureBox3.Location = new System.Drawing.Point(442, 7);
      this.pictureBox3.Name = "pictureBox3";
      this.pictureBox3.Size = new System.Drawing.Size(25, 25);
      this.pictureBox3.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
      this.pictureBox3.TabIndex = 15;
      this.pictureBox3.TabStop = false;
      // 
      // pictureBox4
      // 
      this.pictureBox4.Image = global::WGATUtility.Properties.Resources.next;
      this.pictureBox4.Location = new System.Drawing.Point(118, 7);
      this.pictureBox4.Name = "pictureBox4";
      this.pictureBox4.Size = new System.Drawing.Size(25, 25);
      this.pictureBox4.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
      this.pictureBox4.TabIndex = 16;
      this.pictureBox4.TabStop = false;
      // 
      // b_import2
      // 
      this.b_import2.Image = global::WGATUtility.Properties.Resources.import;
      this.b_import2.Location = new System.Drawing.Point(481, 7);
      this.b_import2.Name = "b_import2";
      this.b_import2.Size = new System.Drawing.Size(109, 25);
      this.b_import2.TabIndex = 13;
      this.b_import2.Text = "Importa risultati";
      this.b_import2.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
      this.b_import2.UseVisualStyleBackColor = true;
      this.b_import2.Click += new System.EventHandler(this.b_import2_Click);
      // 
      // b_wgat2
      // 
      this.b_wgat2.Image = global::WGATUtility.Properties.Resources.wbGAT;
      this.b_wgat2.Location = new System.Drawing.Point(389, 7);
      this.b_wgat2.Name = "b_wgat2";
      this.b_wgat2.Size = new System.Drawing.Size(39, 25);
      this.b_wgat2.TabIndex = 14;
      this.b_wgat2.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
      this.b_wgat2.UseVisualStyleBackColor = true;
      this.b_wgat2.Click += new System.EventHandler(this.b_wgat_Click);
      // 
      // b_copy2
      // 
      this.b_copy2.Image = global::WGATUtility.Properties.Resources.copy;
      this.b_copy2.Location = new System.Drawing.Point(1, 7);
      this.b_copy2.Name = "b_copy2";
      this.b_copy2.Size = new System.Drawing.Size(103, 25);
      this.b_copy2.TabIndex = 12;
      this.b_copy2.Text = "Genera Script";
      this.b_copy2.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
      this.b_copy2.UseVisualStyleBackColor = true;
      this.b_copy2.Click += new System.EventHandler(this.b_script2_Click);
      // 
      // WGATForm
      // 
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
      this.ClientSize = new System.Drawing.Size(606, 441);
      this.Controls.Add(this.splitContainer1);
      this.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.MinimumSize = new System.Drawing.Size(603, 480);
      this.Name = "WGATForm";
      this.ShowIcon = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "Individua Rete Idrografica e Bacini";
      this.splitContainer1.Panel1.ResumeLayout(false);
      this.splitContainer1.Panel1.PerformLayout();
      this.splitContainer1.Panel2.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
      this.splitContainer1.ResumeLayout(false);
      this.toolStripMenu.ResumeLayout(false);
      this.toolStripMenu.PerformLayout();
      this.tabControlWGAT.ResumeLayout(false);
      this.tp_streams.ResumeLayout(false);
      this.splitContainer2.Panel1.ResumeLayout(false);
      this.splitContainer2.Panel1.PerformLayout();
      this.splitContainer2.Panel2.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
      this.splitContainer2.ResumeLayout(false);
      this.splitContainer5.Panel1.ResumeLayout(false);
      this.splitContainer5.Panel2.ResumeLayout(false);
      this.splitContainer5.Panel2.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.splitContainer5)).EndInit();
      this.splitContainer5.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
      this.tp_bacini.ResumeLayout(false);
      this.splitContainer3.Panel1.ResumeLayout(false);
      this.splitContainer3.Panel2.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.splitContainer3)).EndInit();
      this.splitContainer3.ResumeLayout(false);
      this.splitContainer4.Panel1.ResumeLayout(false);
      this.splitContainer4.Panel1.PerformLayout();
      this.splitContainer4.Panel2.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.splitContainer4)).EndInit();
      this.splitContainer4.ResumeLayout(false);
      this.groupBox1.ResumeLayout(false);
      this.lw_contextMenuStrip.ResumeLayout(false);
      this.splitContainer6.Panel1.ResumeLayout(false);
      this.splitContainer6.Panel2.ResumeLayout(false);
      this.splitContainer6.Panel2.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.splitContainer6)).EndInit();
      this.splitContainer6.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).EndInit();
      this.ResumeLayout(false);

    }

    #endregion

    private System.Windows.Forms.SplitContainer splitContainer1;
    private System.Windows.Forms.TabControl tabControlWGAT;
    private System.Windows.Forms.TabPage tp_streams;
    private System.Windows.Forms.TabPage tp_bacini;
    private System.Windows.Forms.SplitContainer splitContainer2;
    private System.Windows.Forms.Button b_import;
    private System.Windows.Forms.Button b_wgat;
    private System.Windows.Forms.TextBox tb_threshold;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.Label label3;
    private System.Windows.Forms.RichTextBox rtb_RIS;
    private System.Windows.Forms.SplitContainer splitContainer3;
    private System.Windows.Forms.SplitContainer splitContainer4;
    private System.Windows.Forms.GroupBox groupBox1;
    private System.Windows.Forms.Button b_csv;
    private System.Windows.Forms.Button b_inserisci;
    private System.Windows.Forms.ListView lw_outlet;
    private System.Windows.Forms.RichTextBox rtb_DBI;
    private System.Windows.Forms.ToolStrip toolStripMenu;
    private System.Windows.Forms.ToolStripButton toolStripButtonSettings;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
    private System.Windows.Forms.ToolStripLabel toolStripLabel1;
    private System.Windows.Forms.ToolStripButton toolStripButtonTiff;
    private System.Windows.Forms.ToolStripButton toolStripButtonASC;
    private System.Windows.Forms.ToolStripTextBox toolStripTextBoxModel;
    private System.Windows.Forms.ToolStripButton toolStripButtonHelp;
    private System.Windows.Forms.Button button1;
    private System.Windows.Forms.SplitContainer splitContainer5;
    private System.Windows.Forms.PictureBox pictureBox2;
    private System.Windows.Forms.PictureBox pictureBox1;
    private System.Windows.Forms.SplitContainer splitContainer6;
    private System.Windows.Forms.PictureBox pictureBox3;
    private System.Windows.Forms.PictureBox pictureBox4;
    private System.Windows.Forms.Button b_import2;
    private System.Windows.Forms.Button b_wgat2;
    private System.Windows.Forms.Button b_copy2;
    private System.Windows.Forms.ContextMenuStrip lw_contextMenuStrip;
    private System.Windows.Forms.ToolStripMenuItem eliminaListaToolStripMenuItem;
    private System.Windows.Forms.CheckBox ck_subbasins;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.Label label4;
    private System.Windows.Forms.TextBox tb_raggio;
    private System.Windows.Forms.Label label5;
    private System.Windows.Forms.Button b_seleziona;
    private System.Windows.Forms.CheckBox ck_strahler_bas;
  }
}
