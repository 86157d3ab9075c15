/*
 * Dialog for choosing a design standard from a list read through INormaFactoryMgd, then one of its
 * types, then either the "Standard" variant or a saved custom one, and for editing lane values in
 * two grids. Choosing a standard frees the previous norm object and loads a new one, which fills
 * the type list. Choosing a type fills the custom list and the example picture, and each choice
 * sets the type on the norm and rebuilds the grids through CaricaDati. Grid edits go back to the
 * norm through ColumnChanged, which parses the text by data id range and restores the old text if
 * the edit is rejected. Whenever code writes into the tables, the _controllaValore flag must be
 * off, so that those writes are not handled as user edits.
 */
using System;
using System.IO;
using System.Data;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.Globalization;
using System.ComponentModel;

using Quatania.CDEngineeringMix.Norma;
using Quatania.CDEngineeringMix.DatoMix;
using Quatania.GenericDatoMgd;
using Quatania.GenericForms;
using Quatania.CDFoundationMix;
using Quatania.CDTranslatorMgd;
using Quatania.ProjectManager;

namespace Quatania.Normative.Imposta 
{
	/// <summary>
	/// Summary description for FormImpostaNormative.
	/// </summary>
	public class FormImpostaNormative : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label labelNorma;
		private System.Windows.Forms.ComboBox comboBoxNorma;
		private System.Windows.Forms.ComboBox comboBoxTipo;
		private System.Windows.Forms.Label labelTipo;
		private System.Windows.Forms.ComboBox comboBoxPersonalizza;
		private System.Windows.Forms.Label labelPersonalizza;
		private System.Windows.Forms.Button buttonSalva;
		private System.Windows.Forms.DataGrid dataGridDati;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonAnnulla;
		private System.Windows.Forms.Button buttonNuova;
		private System.Windows.Forms.StatusBar statusBarMsg;
		private System.Windows.Forms.DataGrid dataGridCorsiaSx;
		private System.Windows.Forms.Label labelCorsiaDx;
		private System.Windows.Forms.Label labelCorsiaSx;
		private System.Windows.Forms.DataGrid dataGridCorsiaDx;
		private System.Windows.Forms.StatusBarPanel statusBarPanelModifica;
		private System.Windows.Forms.StatusBarPanel statusBarPanelControllo;
		private System.Windows.Forms.DataGridTableStyle dataGridTableStyleNormal;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumnDesc;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumnValore;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumnDescEst;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumnUM;
		private System.Windows.Forms.DataGridTableStyle dataGridTableStyleSx;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumnSxDesc;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumnSxUM;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumnSxVal;
		private System.Windows.Forms.DataGridTableStyle dataGridTableStyleDx;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumnDxDesc;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumnDxUM;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumnDxVal;
		private System.Windows.Forms.Button buttonHelp;
		private System.Windows.Forms.Panel panelNorma;
		private System.Windows.Forms.Label labelDati;
		private System.Windows.Forms.Panel panelCorsiaDx;
		private System.Windows.Forms.Panel panelCorsiaSx;
		private System.Windows.Forms.PictureBox pictureBoxEsempio;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Set in Load from _tipoNorma. It selects the id ranges used in ColumnChanged and the help
		/// topic.
		/// </summary>
		private TIPO_DIALOGO _tipoDialogo;
		// Variabili di Classe
		private ArrayList _elencoNorme;
		/// <summary>
		/// The norm passed by the caller, or null. When it is not null, OK replaces it with the
		/// working norm, and NormaAttiva then returns that.
		/// </summary>
		private INormaMgd _normaAttiva;

		private ArrayList _elencoTipi;
		/// <summary>
		/// Index of the standard now selected. The selection handler uses it to restore the
		/// previous choice when the new one cannot be loaded.
		/// </summary>
		private int _indexNorma;

		/// <summary>
		/// Working norm object that all selections and edits act on. It is released with liberaPtr
		/// before a new one replaces it and on Cancel.
		/// </summary>
		private INormaMgd _iNorma;
		/// <summary>
		/// Rows for the left lanes: a count row for id 103 (when shown), then one row per lane.
		/// </summary>
		private System.Data.DataTable _corsieSx;
		private System.Data.DataTable _corsieDx;
		/// <summary>
		/// _tipiDatoSx and _tipiDatoDx hold, for each row of the matching table, the data id shown
		/// in it. A grid row number is therefore also an index into these lists.
		/// </summary>
		private ArrayList _tipiDato			= new ArrayList();
		private ArrayList _tipiDatoSx		= new ArrayList();
		private ArrayList _tipiDatoDx		= new ArrayList();
		private string _valorePrecedente	= "";
		private string _msg					= "";

		/// <summary>
		/// 999 selects road standards and -1 selects railway standards (see Load). The
		/// parameterless constructor passes 999.
		/// </summary>
		private TIPONORMA _tipoNorma = (TIPONORMA)999;

		/// <summary>
		/// Type id and custom name read from the current norm in Load. They are applied once by the
		/// standard selection handler and then reset to -1 and "".
		/// </summary>
		private int _tipoIniziale		= -1;
		private string _personalizzata	= "";
		/// <summary>
		/// When false, the ColumnChanging lambdas skip saving the old value and the ColumnChanged
		/// handlers do nothing. CaricaDati and every revert turn it off before writing into the
		/// tables.
		/// </summary>
		private bool _controllaValore;

		// Traduttore
		private IDizionarioMgd _diz;

		/// <summary>
		/// Dictionary control docked in panelNorma. CaricaDati refreshes it from the working norm.
		/// </summary>
		private CDDictionaryControl _dcNorma;

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		public	INormaMgd NormaAttiva
		{
			get	{ return _normaAttiva; }
		}

		public FormImpostaNormative() : this((TIPONORMA)999, null)
		{
		}

		public FormImpostaNormative(TIPONORMA tipoNorma) : this(tipoNorma, null)
		{
		}

		/// <summary>
		/// The icon file is loaded only if it exists under the CD path. The lane tables use
		/// DataViews with AllowNew off, so the grids cannot add rows and every row comes from
		/// CaricaDati.
		/// </summary>
		public FormImpostaNormative(TIPONORMA tipoNorma, INormaMgd norma)
		{
			InitializeComponent();

			// Imposto l'icona dell'applicazione
			string ficona = CDProjectManager.Utils().GetCDPath();
			ficona += "Civil_d.ico";
			if (new FileInfo (ficona).Exists ) {
				Icon icona = new Icon(ficona);
				this.Icon = icona;
			}

			_tipoNorma = tipoNorma;
			_normaAttiva = norma;

			_dcNorma = new CDDictionaryControl();
			this._dcNorma.Dock = DockStyle.Fill;
			this.panelNorma.Controls.Add( this._dcNorma );

			_corsieSx = new System.Data.DataTable();
			// Descrizione is read-only at table level. Value edits arrive in column 2, "Valore",
			// which ColumnChanged reads by index.
			_corsieSx.Columns.Add("Descrizione").ReadOnly = true;
			_corsieSx.Columns.Add("U.M.");
			_corsieSx.Columns.Add("Valore");
			this.dataGridCorsiaSx.DataSource = _corsieSx.DefaultView;
			(this.dataGridCorsiaSx.DataSource as System.Data.DataView).AllowNew = false;

			_corsieDx = new System.Data.DataTable();
			_corsieDx.Columns.Add("Descrizione").ReadOnly = true;
			_corsieDx.Columns.Add("U.M.");
			_corsieDx.Columns.Add("Valore");
			this.dataGridCorsiaDx.DataSource = _corsieDx.DefaultView;
			(this.dataGridCorsiaDx.DataSource as System.Data.DataView).AllowNew = false;

			this._corsieSx.ColumnChanged += new System.Data.DataColumnChangeEventHandler(this.dati_ColumnSxChanged);
			this._corsieDx.ColumnChanged += new System.Data.DataColumnChangeEventHandler(this.dati_ColumnDxChanged);
			// il valore prima della modifica, che ColumnChanged rimette se la modifica è rifiutata
			this._corsieSx.ColumnChanging += (s, e) => { if (_controllaValore) _valorePrecedente = e.Row[e.Column].ToString(); };
			this._corsieDx.ColumnChanging += (s, e) => { if (_controllaValore) _valorePrecedente = e.Row[e.Column].ToString(); };
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(FormImpostaNormative));
			this.labelNorma = new System.Windows.Forms.Label();
			this.comboBoxNorma = new System.Windows.Forms.ComboBox();
			this.comboBoxTipo = new System.Windows.Forms.ComboBox();
			this.labelTipo = new System.Windows.Forms.Label();
			this.comboBoxPersonalizza = new System.Windows.Forms.ComboBox();
			this.labelPersonalizza = new System.Windows.Forms.Label();
			this.buttonSalva = new System.Windows.Forms.Button();
			this.dataGridDati = new System.Windows.Forms.DataGrid();
			this.dataGridTableStyleNormal = new System.Windows.Forms.DataGridTableStyle();
			this.dataGridTextBoxColumnDesc = new System.Windows.Forms.DataGridTextBoxColumn();
			this.dataGridTextBoxColumnUM = new System.Windows.Forms.DataGridTextBoxColumn();
			this.dataGridTextBoxColumnValore = new System.Windows.Forms.DataGridTextBoxColumn();
			this.dataGridTextBoxColumnDescEst = new System.Windows.Forms.DataGridTextBoxColumn();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonAnnulla = new System.Windows.Forms.Button();
			this.buttonNuova = new System.Windows.Forms.Button();
			this.statusBarMsg = new System.Windows.Forms.StatusBar();
			this.statusBarPanelControllo = new System.Windows.Forms.StatusBarPanel();
			this.statusBarPanelModifica = new System.Windows.Forms.StatusBarPanel();
			this.dataGridCorsiaSx = new System.Windows.Forms.DataGrid();
			this.dataGridTableStyleSx = new System.Windows.Forms.DataGridTableStyle();
			this.dataGridTextBoxColumnSxDesc = new System.Windows.Forms.DataGridTextBoxColumn();
			this.dataGridTextBoxColumnSxUM = new System.Windows.Forms.DataGridTextBoxColumn();
			this.dataGridTextBoxColumnSxVal = new System.Windows.Forms.DataGridTextBoxColumn();
			this.labelCorsiaDx = new System.Windows.Forms.Label();
			this.labelCorsiaSx = new System.Windows.Forms.Label();
			this.dataGridCorsiaDx = new System.Windows.Forms.DataGrid();
			this.dataGridTableStyleDx = new System.Windows.Forms.DataGridTableStyle();
			this.dataGridTextBoxColumnDxDesc = new System.Windows.Forms.DataGridTextBoxColumn();
			this.dataGridTextBoxColumnDxUM = new System.Windows.Forms.DataGridTextBoxColumn();
			this.dataGridTextBoxColumnDxVal = new System.Windows.Forms.DataGridTextBoxColumn();
			this.buttonHelp = new System.Windows.Forms.Button();
			this.panelNorma = new System.Windows.Forms.Panel();
			this.labelDati = new System.Windows.Forms.Label();
			this.panelCorsiaDx = new System.Windows.Forms.Panel();
			this.panelCorsiaSx = new System.Windows.Forms.Panel();
			this.pictureBoxEsempio = new System.Windows.Forms.PictureBox();
			((System.ComponentModel.ISupportInitialize)(this.dataGridDati)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanelControllo)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanelModifica)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dataGridCorsiaSx)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dataGridCorsiaDx)).BeginInit();
			this.panelCorsiaDx.SuspendLayout();
			this.panelCorsiaSx.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxEsempio)).BeginInit();
			this.SuspendLayout();
			// 
			// labelNorma
			// 
			resources.ApplyResources(this.labelNorma, "labelNorma");
			this.labelNorma.Name = "labelNorma";
			// 
			// comboBoxNorma
			// 
			this.comboBoxNorma.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			resources.ApplyResources(this.comboBoxNorma, "comboBoxNorma");
			this.comboBoxNorma.Name = "comboBoxNorma";
			this.comboBoxNorma.SelectedIndexChanged += new System.EventHandler(this.comboBoxNorma_SelectedIndexChanged);
			// 
			// comboBoxTipo
			// 
			this.comboBoxTipo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			resources.ApplyResources(this.comboBoxTipo, "comboBoxTipo");
			this.comboBoxTipo.Name = "comboBoxTipo";
			this.comboBoxTipo.SelectedIndexChanged += new System.EventHandler(this.comboBoxTipo_SelectedIndexChanged);
			// 
			// labelTipo
			// 
			resources.ApplyResources(this.labelTipo, "labelTipo");
			this.labelTipo.Name = "labelTipo";
			// 
			// comboBoxPersonalizza
			// 
			this.comboBoxPersonalizza.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			resources.ApplyResources(this.comboBoxPersonalizza, "comboBoxPersonalizza");
			this.comboBoxPersonalizza.Name = "comboBoxPersonalizza";
			this.comboBoxPersonalizza.SelectedIndexChanged += new System.EventHandler(this.comboBoxPersonalizza_SelectedIndexChanged);
			// 
			// labelPersonalizza
			// 
			resources.ApplyResources(this.labelPersonalizza, "labelPersonalizza");
			this.labelPersonalizza.Name = "labelPersonalizza";
			// 
			// buttonSalva
			// 
			resources.ApplyResources(this.buttonSalva, "buttonSalva");
			this.buttonSalva.Name = "buttonSalva";
			this.buttonSalva.Click += new System.EventHandler(this.buttonSalva_Click);
			// 
			// dataGridDati
			// 
			this.dataGridDati.AllowSorting = false;
			this.dataGridDati.CaptionVisible = false;
			this.dataGridDati.DataMember = "";
			this.dataGridDati.FlatMode = true;
			this.dataGridDati.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			resources.ApplyResources(this.dataGridDati, "dataGridDati");
			this.dataGridDati.Name = "dataGridDati";
			this.dataGridDati.PreferredColumnWidth = 150;
			this.dataGridDati.RowHeadersVisible = false;
			this.dataGridDati.TableStyles.AddRange(new System.Windows.Forms.DataGridTableStyle[] {
            this.dataGridTableStyleNormal});
			this.dataGridDati.CurrentCellChanged += new System.EventHandler(this.dataGridDati_CurrentCellChanged);
			// 
			// dataGridTableStyleNormal
			// 
			this.dataGridTableStyleNormal.AllowSorting = false;
			this.dataGridTableStyleNormal.DataGrid = this.dataGridDati;
			this.dataGridTableStyleNormal.GridColumnStyles.AddRange(new System.Windows.Forms.DataGridColumnStyle[] {
            this.dataGridTextBoxColumnDesc,
            this.dataGridTextBoxColumnUM,
            this.dataGridTextBoxColumnValore,
            this.dataGridTextBoxColumnDescEst});
			this.dataGridTableStyleNormal.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			// 
			// dataGridTextBoxColumnDesc
			// 
			this.dataGridTextBoxColumnDesc.Format = "";
			this.dataGridTextBoxColumnDesc.FormatInfo = null;
			resources.ApplyResources(this.dataGridTextBoxColumnDesc, "dataGridTextBoxColumnDesc");
			this.dataGridTextBoxColumnDesc.ReadOnly = true;
			// 
			// dataGridTextBoxColumnUM
			// 
			this.dataGridTextBoxColumnUM.Format = "";
			this.dataGridTextBoxColumnUM.FormatInfo = null;
			resources.ApplyResources(this.dataGridTextBoxColumnUM, "dataGridTextBoxColumnUM");
			this.dataGridTextBoxColumnUM.ReadOnly = true;
			// 
			// dataGridTextBoxColumnValore
			// 
			this.dataGridTextBoxColumnValore.Format = "";
			this.dataGridTextBoxColumnValore.FormatInfo = null;
			resources.ApplyResources(this.dataGridTextBoxColumnValore, "dataGridTextBoxColumnValore");
			// 
			// dataGridTextBoxColumnDescEst
			// 
			this.dataGridTextBoxColumnDescEst.Format = "";
			this.dataGridTextBoxColumnDescEst.FormatInfo = null;
			resources.ApplyResources(this.dataGridTextBoxColumnDescEst, "dataGridTextBoxColumnDescEst");
			this.dataGridTextBoxColumnDescEst.ReadOnly = true;
			// 
			// buttonOK
			// 
			resources.ApplyResources(this.buttonOK, "buttonOK");
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// buttonAnnulla
			// 
			resources.ApplyResources(this.buttonAnnulla, "buttonAnnulla");
			this.buttonAnnulla.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonAnnulla.Name = "buttonAnnulla";
			this.buttonAnnulla.Click += new System.EventHandler(this.buttonAnnulla_Click);
			// 
			// buttonNuova
			// 
			resources.ApplyResources(this.buttonNuova, "buttonNuova");
			this.buttonNuova.Name = "buttonNuova";
			this.buttonNuova.Click += new System.EventHandler(this.buttonNuova_Click);
			// 
			// statusBarMsg
			// 
			resources.ApplyResources(this.statusBarMsg, "statusBarMsg");
			this.statusBarMsg.Name = "statusBarMsg";
			this.statusBarMsg.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
            this.statusBarPanelControllo,
            this.statusBarPanelModifica});
			this.statusBarMsg.ShowPanels = true;
			this.statusBarMsg.SizingGrip = false;
			// 
			// statusBarPanelControllo
			// 
			resources.ApplyResources(this.statusBarPanelControllo, "statusBarPanelControllo");
			// 
			// statusBarPanelModifica
			// 
			resources.ApplyResources(this.statusBarPanelModifica, "statusBarPanelModifica");
			// 
			// dataGridCorsiaSx
			// 
			this.dataGridCorsiaSx.AllowSorting = false;
			resources.ApplyResources(this.dataGridCorsiaSx, "dataGridCorsiaSx");
			this.dataGridCorsiaSx.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.dataGridCorsiaSx.CaptionVisible = false;
			this.dataGridCorsiaSx.DataMember = "";
			this.dataGridCorsiaSx.FlatMode = true;
			this.dataGridCorsiaSx.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dataGridCorsiaSx.Name = "dataGridCorsiaSx";
			this.dataGridCorsiaSx.RowHeadersVisible = false;
			this.dataGridCorsiaSx.TableStyles.AddRange(new System.Windows.Forms.DataGridTableStyle[] {
            this.dataGridTableStyleSx});
			this.dataGridCorsiaSx.Navigate += new System.Windows.Forms.NavigateEventHandler(this.dataGridCorsiaSx_Navigate);
			// 
			// dataGridTableStyleSx
			// 
			this.dataGridTableStyleSx.AllowSorting = false;
			this.dataGridTableStyleSx.DataGrid = this.dataGridCorsiaSx;
			this.dataGridTableStyleSx.GridColumnStyles.AddRange(new System.Windows.Forms.DataGridColumnStyle[] {
            this.dataGridTextBoxColumnSxDesc,
            this.dataGridTextBoxColumnSxUM,
            this.dataGridTextBoxColumnSxVal});
			this.dataGridTableStyleSx.GridLineColor = System.Drawing.SystemColors.ActiveBorder;
			this.dataGridTableStyleSx.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			resources.ApplyResources(this.dataGridTableStyleSx, "dataGridTableStyleSx");
			this.dataGridTableStyleSx.RowHeadersVisible = false;
			// 
			// dataGridTextBoxColumnSxDesc
			// 
			this.dataGridTextBoxColumnSxDesc.Format = "";
			this.dataGridTextBoxColumnSxDesc.FormatInfo = null;
			resources.ApplyResources(this.dataGridTextBoxColumnSxDesc, "dataGridTextBoxColumnSxDesc");
			this.dataGridTextBoxColumnSxDesc.ReadOnly = true;
			// 
			// dataGridTextBoxColumnSxUM
			// 
			this.dataGridTextBoxColumnSxUM.Format = "";
			this.dataGridTextBoxColumnSxUM.FormatInfo = null;
			resources.ApplyResources(this.dataGridTextBoxColumnSxUM, "dataGridTextBoxColumnSxUM");
			this.dataGridTextBoxColumnSxUM.ReadOnly = true;
			// 
			// dataGridTextBoxColumnSxVal
			// 
			this.dataGridTextBoxColumnSxVal.Format = "";
			this.dataGridTextBoxColumnSxVal.FormatInfo = null;
			resources.ApplyResources(this.dataGridTextBoxColumnSxVal, "dataGridTextBoxColumnSxVal");
			// 
			// labelCorsiaDx
			// 
			this.labelCorsiaDx.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
			this.labelCorsiaDx.ForeColor = System.Drawing.Color.Black;
			resources.ApplyResources(this.labelCorsiaDx, "labelCorsiaDx");
			this.labelCorsiaDx.Name = "labelCorsiaDx";
			// 
			// labelCorsiaSx
			// 
			this.labelCorsiaSx.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
			this.labelCorsiaSx.ForeColor = System.Drawing.Color.Black;
			resources.ApplyResources(this.labelCorsiaSx, "labelCorsiaSx");
			this.labelCorsiaSx.Name = "labelCorsiaSx";
			// 
			// dataGridCorsiaDx
			// 
			this.dataGridCorsiaDx.AllowSorting = false;
			resources.ApplyResources(this.dataGridCorsiaDx, "dataGridCorsiaDx");
			this.dataGridCorsiaDx.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.dataGridCorsiaDx.CaptionVisible = false;
			this.dataGridCorsiaDx.DataMember = "";
			this.dataGridCorsiaDx.FlatMode = true;
			this.dataGridCorsiaDx.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dataGridCorsiaDx.Name = "dataGridCorsiaDx";
			this.dataGridCorsiaDx.RowHeadersVisible = false;
			this.dataGridCorsiaDx.TableStyles.AddRange(new System.Windows.Forms.DataGridTableStyle[] {
            this.dataGridTableStyleDx});
			// 
			// dataGridTableStyleDx
			// 
			this.dataGridTableStyleDx.AllowSorting = false;
			this.dataGridTableStyleDx.DataGrid = this.dataGridCorsiaDx;
			this.dataGridTableStyleDx.GridColumnStyles.AddRange(new System.Windows.Forms.DataGridColumnStyle[] {
            this.dataGridTextBoxColumnDxDesc,
            this.dataGridTextBoxColumnDxUM,
            this.dataGridTextBoxColumnDxVal});
			this.dataGridTableStyleDx.GridLineColor = System.Drawing.SystemColors.ActiveBorder;
			this.dataGridTableStyleDx.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			resources.ApplyResources(this.dataGridTableStyleDx, "dataGridTableStyleDx");
			this.dataGridTableStyleDx.RowHeadersVisible = false;
			// 
			// dataGridTextBoxColumnDxDesc
			// 
			this.dataGridTextBoxColumnDxDesc.Format = "";
			this.dataGridTextBoxColumnDxDesc.FormatInfo = null;
			resources.ApplyResources(this.dataGridTextBoxColumnDxDesc, "dataGridTextBoxColumnDxDesc");
			this.dataGridTextBoxColumnDxDesc.ReadOnly = true;
			// 
			// dataGridTextBoxColumnDxUM
			// 
			this.dataGridTextBoxColumnDxUM.Format = "";
			this.dataGridTextBoxColumnDxUM.FormatInfo = null;
			resources.ApplyResources(this.dataGridTextBoxColumnDxUM, "dataGridTextBoxColumnDxUM");
			this.dataGridTextBoxColumnDxUM.ReadOnly = true;
			// 
			// dataGridTextBoxColumnDxVal
			// 
			this.dataGridTextBoxColumnDxVal.Format = "";
			this.dataGridTextBoxColumnDxVal.FormatInfo = null;
			resources.ApplyResources(this.dataGridTextBoxColumnDxVal, "dataGridTextBoxColumnDxVal");
			// 
			// buttonHelp
			// 
			resources.ApplyResources(this.buttonHelp, "buttonHelp");
			this.buttonHelp.Name = "buttonHelp";
			this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
			// 
			// panelNorma
			// 
			resources.ApplyResources(this.panelNorma, "panelNorma");
			this.panelNorma.Name = "panelNorma";
			// 
			// labelDati
			// 
			resources.ApplyResources(this.labelDati, "labelDati");
			this.labelDati.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
			this.labelDati.ForeColor = System.Drawing.Color.Black;
			this.labelDati.Name = "labelDati";
			// 
			// panelCorsiaDx
			// 
			resources.ApplyResources(this.panelCorsiaDx, "panelCorsiaDx");
			this.panelCorsiaDx.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panelCorsiaDx.Controls.Add(this.dataGridCorsiaDx);
			this.panelCorsiaDx.Name = "panelCorsiaDx";
			// 
			// panelCorsiaSx
			// 
			resources.ApplyResources(this.panelCorsiaSx, "panelCorsiaSx");
			this.panelCorsiaSx.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panelCorsiaSx.Controls.Add(this.dataGridCorsiaSx);
			this.panelCorsiaSx.Name = "panelCorsiaSx";
			// 
			// pictureBoxEsempio
			// 
			this.pictureBoxEsempio.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			resources.ApplyResources(this.pictureBoxEsempio, "pictureBoxEsempio");
			this.pictureBoxEsempio.Name = "pictureBoxEsempio";
			this.pictureBoxEsempio.TabStop = false;
			// 
			// FormImpostaNormative
			// 
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.pictureBoxEsempio);
			this.Controls.Add(this.panelCorsiaSx);
			this.Controls.Add(this.panelCorsiaDx);
			this.Controls.Add(this.labelDati);
			this.Controls.Add(this.panelNorma);
			this.Controls.Add(this.buttonHelp);
			this.Controls.Add(this.labelCorsiaSx);
			this.Controls.Add(this.labelCorsiaDx);
			this.Controls.Add(this.statusBarMsg);
			this.Controls.Add(this.buttonNuova);
			this.Controls.Add(this.buttonAnnulla);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.dataGridDati);
			this.Controls.Add(this.buttonSalva);
			this.Controls.Add(this.comboBoxPersonalizza);
			this.Controls.Add(this.labelPersonalizza);
			this.Controls.Add(this.comboBoxTipo);
			this.Controls.Add(this.labelTipo);
			this.Controls.Add(this.comboBoxNorma);
			this.Controls.Add(this.labelNorma);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormImpostaNormative";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.Closed += new System.EventHandler(this.FormImpostaNormative_Closed);
			this.Load += new System.EventHandler(this.FormImpostaNormative_Load);
			((System.ComponentModel.ISupportInitialize)(this.dataGridDati)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanelControllo)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanelModifica)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dataGridCorsiaSx)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dataGridCorsiaDx)).EndInit();
			this.panelCorsiaDx.ResumeLayout(false);
			this.panelCorsiaSx.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxEsempio)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// DLG_STRADE is for road standards with lane grids. DLG_FERROVIE is for railway standards
		/// without them.
		/// </summary>
		enum TIPO_DIALOGO {DLG_STRADE,	DLG_FERROVIE};

		/// <summary>
		/// The dictionary must be loaded before Traduci and before any handler that calls
		/// _diz.TrMsg. Setting comboBoxNorma.SelectedIndex below raises the selection handlers in
		/// turn: standard, then type, then custom.
		/// </summary>
		void FormImpostaNormative_Load(object sender, System.EventArgs e)
		{
			IDizionarioFactoryMgd factoryDiz = IDizionarioFactoryMgd.getFactory();
			_diz = (IDizionarioMgd)factoryDiz.getDizionario("ImpostaNormative.dll");

			this.Traduci();

			// Railway mode hides both lane panels and shrinks the data grid and the form by 123
			// pixels to close the gap.
			if (_tipoNorma == (TIPONORMA) (-1))
			{
				_elencoNorme = INormaFactoryMgd.LeggiElencoNormeFerrovie();
				dataGridDati.Height -= 123;

				labelCorsiaDx.Visible = false;
				labelCorsiaSx.Visible = false;
				dataGridCorsiaDx.Visible = false;
				dataGridCorsiaSx.Visible = false;
				panelCorsiaDx.Visible = false;
				panelCorsiaSx.Visible = false;

				this.Height -= 123;

				_tipoDialogo = TIPO_DIALOGO.DLG_FERROVIE;
			}
			else if (_tipoNorma == (TIPONORMA) 999)
			{
				_elencoNorme = INormaFactoryMgd.LeggiElencoNormeStradali();
				_tipoDialogo = TIPO_DIALOGO.DLG_STRADE;
			}

			if (_normaAttiva == null)
			{
				// With no norm supplied, the current settings are read from the norm for this
				// kind: id 100 gives the standard, id 101 the type and id 5 the custom name.
				// _tipoIniziale and _personalizzata must be set before the selection below,
				// because the handlers it raises read them.
				INormaMgd normaCorr = (INormaMgd) INormaFactoryMgd.getFactory(0).getNorma((int) _tipoNorma);
				DatoMgd dato = new DatoMgd();

				int normaStandard;

				normaCorr.getDato(100, dato);
				normaStandard = dato.intero;
				normaCorr.getDato (101, dato);
				_tipoIniziale = dato.intero;
				normaCorr.getDato (5, dato);
				_personalizzata = dato.stringa;

				int indexIniziale = 0;
				int countIndex = 0;

				foreach (DatoMgd dat in _elencoNorme)
				{
					comboBoxNorma.Items.Add( dat.stringa );
					if (dat.intero == normaStandard)
						indexIniziale = countIndex;
					countIndex ++;
				}

				// If no listed standard has the current standard id, the first entry is selected.
				comboBoxNorma.SelectedIndex = indexIniziale;
			}
			else
			{
				DatoMgd dato = new DatoMgd();
				// With a norm supplied, the standard, type and custom name to select are taken
				// from it instead.
				_normaAttiva.getDato (100, dato);

				int indexSelezionato = 0;
				int countIndex = 0;

				foreach (DatoMgd dat in _elencoNorme)
				{
					comboBoxNorma.Items.Add( dat.stringa );
					if (dat.intero == dato.intero)
						indexSelezionato = countIndex;
					countIndex ++;
				}

				comboBoxNorma.SelectedIndex = indexSelezionato;

				// Looks for the position of the type whose id matches id 101 of the supplied norm.
				_normaAttiva.getDato (101, dato);
				countIndex = 0;

				foreach( DatoMgd dat in _elencoTipi )
				{
					if (dat.intero == dato.intero)
						break;
					countIndex ++;
				}
				comboBoxTipo.SelectedIndex = countIndex;

				// The combo handlers above ran on a norm created by the factory. From here on, the
				// working norm is the caller's object, so further selections and edits change that
				// one.
				_iNorma = _normaAttiva;
				_iNorma.DatoChanged += new DatoEventHandler(_iNorma_DatoChanged);

				this.CaricaDati();

				_normaAttiva.getDato (5, dato);
				string personalizzata = "";

				// An empty custom name means the "Standard" entry.
				if (dato.stringa == "")
				{
					personalizzata = "Standard";
				}
				else
				{
					personalizzata = dato.stringa;
				}

				int selectedIndex = comboBoxPersonalizza.FindString (personalizzata);
				if (selectedIndex != -1)
					comboBoxPersonalizza.SelectedIndex = selectedIndex;
			}
		}

		/// <summary>
		/// Clears the types and loads the chosen standard as the new working norm. On failure, the
		/// previous index is restored, which raises this handler again for the old standard.
		/// </summary>
		void comboBoxNorma_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			comboBoxTipo.Items.Clear();

			int indexPrec = _indexNorma;
			_indexNorma = comboBoxNorma.SelectedIndex;

			DatoMgd datoNorma = (DatoMgd) _elencoNorme[_indexNorma];
			try
			{
				INormaFactoryMgd factoryNorma = INormaFactoryMgd.getFactory(0);
				// The old norm object is released before its reference is overwritten.
				if (_iNorma != null)
					_iNorma.liberaPtr();
				_iNorma = (INormaMgd) factoryNorma.getNorma ( datoNorma.intero );

				// A norm that is not valid is handled as a load error, so the error path shows the
				// translated message.
				if (!_iNorma.isValido())
					throw new Exception ( _diz.TrMsg("Normativa non disponibile"));

				_iNorma.DatoChanged += new DatoEventHandler(_iNorma_DatoChanged);
				_elencoTipi = _iNorma.getLISTATIPI();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, _diz.TrMsg("Errore"), MessageBoxButtons.OK, MessageBoxIcon.Error );
				_indexNorma = indexPrec;
				comboBoxNorma.SelectedIndex = _indexNorma;
				return;
			}

			int normaIniziale;
			int indexCorrente;

			normaIniziale = -1;
			indexCorrente = 0;

			foreach (DatoMgd dat in _elencoTipi)
			{
				comboBoxTipo.Items.Add(dat.stringa);
				// Only the first assignment of index 0 raises the type handler; later ones leave
				// the index unchanged. The saved initial type and variant are then applied once and
				// reset, so later type and standard changes do not reapply them.
				comboBoxTipo.SelectedIndex = 0;

				if(dat.intero == _tipoIniziale)
					normaIniziale = indexCorrente;

				indexCorrente ++;
			}
			// This applies only when the saved initial type exists in the new standard. For
			// example, if types 10, 20 and 30 are listed and _tipoIniziale is 20, index 1 is
			// selected.
			if(normaIniziale != -1)
			{
				comboBoxTipo.SelectedIndex = normaIniziale;
				_tipoIniziale = -1;
				_personalizzata = "";
			}
		}

		/// <summary>
		/// Any change reported by the norm reloads the grids.
		/// </summary>
		private void _iNorma_DatoChanged(object sender, DatoEventArgs e)
		{
			this.CaricaDati();
		}

		/// <summary>
		/// Sets the type on the norm, rebuilds the custom list with "Standard" first, and shows the
		/// example image for the type.
		/// </summary>
		void comboBoxTipo_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			comboBoxPersonalizza.Items.Clear();

			int indice = comboBoxTipo.SelectedIndex;
			DatoMgd dvalore = (DatoMgd) _elencoTipi[indice];

			_iNorma.setTipo( dvalore.intero );

			ArrayList tipiP = null;
			try
			{
				// If the custom list cannot be read, the message is shown. The custom combo is
				// then left empty and the grids are not reloaded.
				tipiP = _iNorma.getLISTATIPIPersonalizzati(dvalore.intero);
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message);
				return;
			}

			int indicePersonalizza = 0;
			int indiceCorrente = 0;

			comboBoxPersonalizza.Items.Add( "Standard" );
			if(tipiP.Count > 0)
			{
				// Indices start at 1 because "Standard" is at 0. For example, with customs A and B
				// and _personalizzata "B", the items are Standard, A, B and index 2 is selected.
				// With no match, index 0 ("Standard") stays.
				foreach (DatoMgd d in tipiP)
				{
					indiceCorrente ++;
					if (d.stringa == _personalizzata)
						indicePersonalizza = indiceCorrente;
					comboBoxPersonalizza.Items.Add(d.stringa);
				}
			}

			// This selection raises the custom handler, which sets the type with the custom name
			// and reloads the data. CaricaDati below reloads again.
			comboBoxPersonalizza.SelectedIndex = indicePersonalizza;

			this.CaricaDati();

			// Imposto l'immagine di esempio
			DatoMgd dEsempio = dvalore.getCopia();
			// Id -994 fills the string of a copy of the type entry with the path of the example
			// image.
			_iNorma.getDato(-994, dEsempio);
			try
			{
				// The Bitmap constructor throws ArgumentException when the file is missing or not
				// a valid image. The catch below then clears the picture.
				Bitmap b = new Bitmap(dEsempio.stringa);
				pictureBoxEsempio.Image = b;
			}
			catch(ArgumentException)
			{
				// L'immagine non c'è
				pictureBoxEsempio.Image = null;
			}
		}

		/// <summary>
		/// "Standard" sets the type with an empty custom name, and Save is disabled because only
		/// custom variants are saved.
		/// </summary>
		void comboBoxPersonalizza_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			int indice = comboBoxTipo.SelectedIndex;
			DatoMgd dvalore = (DatoMgd) _elencoTipi[indice];

			int indiceP = comboBoxPersonalizza.SelectedIndex;
			string personalizza = comboBoxPersonalizza.Items[ comboBoxPersonalizza.SelectedIndex ].ToString();

			if(personalizza == "Standard")
			{
				_iNorma.setTipo( dvalore.intero, "" );
				buttonSalva.Enabled = false;
			}
			else
			{
				_iNorma.setTipo( dvalore.intero, personalizza );
				buttonSalva.Enabled = true;
			}

			this.CaricaDati();
		}

		/// <summary>
		/// Rebuilds the lane tables from the working norm. Only road mode fills them.
		/// </summary>
		private void CaricaDati()
		{
			_dcNorma.setDictionaryData(_iNorma,0);

			DataRow row;
			DatoMgd dato	= new DatoMgd();

			_tipiDato.Clear();

			// Clearing and filling the tables raises the column events. With the flag off, those
			// events are not taken as edits.
			_controllaValore = false;

			if (_tipoNorma == (TIPONORMA) 999)
			{
				int numeroCorsieSx;
				numeroCorsieSx	= 0;
				_corsieSx.Clear();
				_tipiDatoSx.Clear();

				DatoMgd datoSx	= new DatoMgd();
				// A data id is shown only when bit 32 is set in the flags returned by getDato. The
				// row's text comes from getDescrizioneDato with selectors 2, 4, and 5 with 3.
				if((_iNorma.getDato(103, datoSx) & 32) == 32)
				{
					string descNumCorsie = _iNorma.getDescrizioneDato(103, 2);
					string unitaNumCorsie = _iNorma.getDescrizioneDato(103, 4);
					string valoreNumCorsie = _iNorma.getDescrizioneDato(103, 5, 3);

					row = _corsieSx.NewRow();
					row["Descrizione"] = descNumCorsie;
					row["U.M."] = unitaNumCorsie;
					row["Valore"] = valoreNumCorsie;

					// The lane count is parsed from the same text shown in the row. It sets how
					// many lane ids the loop below reads.
					numeroCorsieSx = Convert.ToInt32(valoreNumCorsie);

					_tipiDatoSx.Add(103);

					_corsieSx.Rows.Add(row);
				}

				// Left lanes use ids from 20000, and the count is capped at 10. For example, a
				// count of 3 reads 20000 to 20002, and a count of 15 stops at 20009. If id 103 is
				// not shown, the count is 0 and no lane rows are added.
				for(int iDato = 20000; iDato < 20000 + numeroCorsieSx && iDato < 20010; iDato ++)
				{
					if((_iNorma.getDato(iDato, dato) & 32) == 32)
					{
						string desc = _iNorma.getDescrizioneDato(iDato, 2);
						string unita = _iNorma.getDescrizioneDato(iDato, 4);
						string valore = _iNorma.getDescrizioneDato(iDato, 5, 3);
						row = _corsieSx.NewRow();
						row["Descrizione"] = desc;
						row["U.M."] = unita;
						row["Valore"] = valore;
						// The id is added together with its row, so that row i of the table maps
						// to entry i of the id list.
						_tipiDatoSx.Add(iDato);
						_corsieSx.Rows.Add(row);
					}
				}

				int numeroCorsieDx;
				// If id 104 is not shown, the right side uses the left lane count.
				numeroCorsieDx	= numeroCorsieSx;
				_corsieDx.Clear();
				_tipiDatoDx.Clear();

				DatoMgd datoDx = new DatoMgd();
				if((_iNorma.getDato(104, datoDx) & 32) == 32)
				{
					string descNumCorsie = _iNorma.getDescrizioneDato(104, 2);
					string unitaNumCorsie = _iNorma.getDescrizioneDato(104, 4);
					string valoreNumCorsie = _iNorma.getDescrizioneDato(104, 5, 3);

					row = _corsieDx.NewRow();
					row["Descrizione"] = descNumCorsie;
					row["U.M."] = unitaNumCorsie;
					row["Valore"] = valoreNumCorsie;

					numeroCorsieDx	= Convert.ToInt32(valoreNumCorsie);

					_tipiDatoDx.Add(104);

					_corsieDx.Rows.Add(row);
				}

				// Right lanes use ids from 10000, with the same cap of 10 as the left side.
				for(int iDato = 10000; iDato < 10000 + numeroCorsieDx && iDato < 10010; iDato ++)
				{
					if((_iNorma.getDato(iDato, dato) & 32) == 32)
					{
						string desc = _iNorma.getDescrizioneDato(iDato, 2);
						string unita = _iNorma.getDescrizioneDato(iDato, 4);
						string valore = _iNorma.getDescrizioneDato(iDato, 5, 3);
						row = _corsieDx.NewRow();
						row["Descrizione"] = desc;
						row["U.M."] = unita;
						row["Valore"] = valore;
						_tipiDatoDx.Add(iDato);
						_corsieDx.Rows.Add(row);
					}

				}
			}
			_controllaValore = true;
		}

		private void dati_ColumnChanged(object sender, System.Data.DataColumnChangeEventArgs e)
		{
		}

		private void dataGridDati_CurrentCellChanged(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// A custom variant is saved before closing, and Standard is not. The DialogResult OK on
		/// the button then closes the form.
		/// </summary>
		void buttonOK_Click(object sender, System.EventArgs e)
		{
			if ( comboBoxPersonalizza.Items[comboBoxPersonalizza.SelectedIndex].ToString() != "Standard" )
			{
				_iNorma.SalvaPersonalizzata(1);
				statusBarPanelModifica.Text = "";
			}
			// A supplied norm is replaced by the working one for the caller to read through
			// NormaAttiva. Otherwise the working norm is made the current one.
			if (_normaAttiva != null)
            {
				_normaAttiva = _iNorma; 
			}
			else
			{
				_iNorma.setCNorma_Corrente();
			}
		}

		/// <summary>
		/// Saves the custom variant like OK but leaves the dialog open.
		/// </summary>
		void buttonSalva_Click(object sender, System.EventArgs e)
		{
			if ( comboBoxPersonalizza.Items[comboBoxPersonalizza.SelectedIndex].ToString() != "Standard" )
			{
				_iNorma.SalvaPersonalizzata(1);
				statusBarPanelModifica.Text = "";
			}
		}

		/// <summary>
		/// After confirmation, a data object with id 5 is set with mode 0 and saved with
		/// SalvaPersonalizzata(0). The string it then holds is added to the custom list.
		/// </summary>
		void buttonNuova_Click(object sender, System.EventArgs e)
		{
			if (MessageBox.Show(_diz.TrMsg("Conferma salvataggio nuova normativa?"), _diz.TrMsg("Nuova Personalizzata"), MessageBoxButtons.YesNo) == DialogResult.Yes)
			{
				DatoMgd dato = new DatoMgd();
				dato.tipo = 5;
				_iNorma.setDato (dato, 0);

				_iNorma.SalvaPersonalizzata(0);
				int dimPers = comboBoxPersonalizza.Items.Add( dato.stringa );

				// Rerunning the type handler rebuilds the custom list from the norm. The new entry
				// is then selected by the position it took before the rebuild.
				comboBoxTipo_SelectedIndexChanged (this, new EventArgs());
				comboBoxPersonalizza.SelectedIndex = dimPers;
				statusBarPanelModifica.Text = "";
				buttonSalva.Enabled = true;
			}
		}

		/// <summary>
		/// The working norm is released, and the DialogResult Cancel on the button closes the form.
		/// </summary>
		void buttonAnnulla_Click(object sender, System.EventArgs e)
		{
			_iNorma.liberaPtr();
		}

		/// <summary>
		/// Each grid's event goes to ColumnChanged with its own table and id list.
		/// </summary>
		private void dati_ColumnSxChanged(object sender, System.Data.DataColumnChangeEventArgs e)
		{
			if (!_controllaValore)
				return;

			ColumnChanged(dataGridCorsiaSx, _corsieSx, _tipiDatoSx);
		}

		private void dati_ColumnDxChanged(object sender, System.Data.DataColumnChangeEventArgs e)
		{
			if (!_controllaValore)
				return;

			ColumnChanged(dataGridCorsiaDx, _corsieDx, _tipiDatoDx);
		}

		/// <summary>
		/// Writes the edited value of the current cell back to the norm. On rejection it puts the
		/// text saved by ColumnChanging back into the cell, with the flag off so that the write
		/// back is not handled as a new edit.
		/// </summary>
		private void ColumnChanged(DataGrid dGrid, DataTable table, ArrayList tipiDato)
		{
			DataGridCell cell	= dGrid.CurrentCell;
			string valore		= table.Rows[cell.RowNumber][2].ToString();
			// The row number selects the data id from the parallel list filled by CaricaDati.
			int tipoDato		= (int)tipiDato[cell.RowNumber];

			DatoMgd datoNorma	= new DatoMgd();

			// Bit 4 in the flags marks a value that cannot be edited. The edit is reverted before
			// any parsing.
			if ((_iNorma.getDato (tipoDato, datoNorma) & 4) == 4)
			{
				_controllaValore = false;
				table.Rows[cell.RowNumber][2] = _valorePrecedente;
				_controllaValore = true;
				_msg = _diz.TrMsg("Dato non modificabile");
				return;
			}

			statusBarPanelModifica.Text = "";

			int	t_iniziale	= 0;
			int t_finale	= 0;

			// The id range decides how the text is stored. Ids 1 to 8 for roads or 1 to 6 for
			// railways are text. Ids 100 to 122 or 100 to 103 are integers. Ids 1000 to 1060 or
			// 1000 to 1160 are reals.
			if (_tipoDialogo == TIPO_DIALOGO.DLG_STRADE)
			{t_iniziale	= 1; t_finale	= 8;}
			else 
			{t_iniziale	= 1; t_finale	= 6;}

			if (tipoDato >= t_iniziale && tipoDato <= t_finale)
			{
				datoNorma.stringa = valore;
			}

			if (_tipoDialogo == TIPO_DIALOGO.DLG_STRADE)
			{t_iniziale	= 100; t_finale	= 122;}
			else
			{t_iniziale	= 100; t_finale	= 103;}

			// The lane count ids 103 and 104 fall in the road integer range. So "2" is accepted,
			// while "2.5" fails to parse and the old text is restored.
			if(tipoDato >= t_iniziale && tipoDato <= t_finale)
			{
				try
				{
					datoNorma.intero = int.Parse(valore);
				}
				catch (FormatException formEx)
				{
					MessageBox.Show(formEx.Message);
					_controllaValore = false;
					table.Rows[cell.RowNumber][2] = _valorePrecedente;
					_controllaValore = true;
					return;
				}
			}

			if (_tipoDialogo == TIPO_DIALOGO.DLG_STRADE)
			{t_iniziale	= 1000; t_finale	= 1060;}
			else
			{t_iniziale	= 1000; t_finale	= 1160;}

			if(tipoDato >= t_iniziale && tipoDato <= t_finale)
			{
				try
				{
					// The culture's format is cloned so that its decimal separator can be set to
					// ".". For example, "3.5" parses to 3.5 whatever the installed culture.
					NumberFormatInfo ni = (NumberFormatInfo) CultureInfo.InstalledUICulture.NumberFormat.Clone();
					ni.NumberDecimalSeparator = ".";
					datoNorma.reale = double.Parse( valore, ni );
				}
				catch (FormatException formEx)
				{
					MessageBox.Show(formEx.Message);
					_controllaValore = false;
					table.Rows[cell.RowNumber][2] = _valorePrecedente;
					_controllaValore = true;
					return;
				}
			}

			if (_tipoDialogo == TIPO_DIALOGO.DLG_STRADE)
			{
				// Lane ids in road mode are parsed as reals in the same way.
				if((tipoDato >= 20000 && tipoDato <= 20010) || (tipoDato >= 10000 && tipoDato <= 10010))
				{
					try
					{
						NumberFormatInfo ni = (NumberFormatInfo) CultureInfo.InstalledUICulture.NumberFormat.Clone();
						ni.NumberDecimalSeparator = ".";
						datoNorma.reale = double.Parse(valore, ni);
					}
					catch (FormatException formEx)
					{
						MessageBox.Show(formEx.Message);
						_controllaValore = false;
						table.Rows[cell.RowNumber][2] = _valorePrecedente;
						_controllaValore = true;
						return;
					}
				}
			}

			datoNorma.tipo = tipoDato;
			// A result of 0 from setDato means the norm refused the value, and the cell text is
			// reverted.
			if (_iNorma.setDato( datoNorma, 1 ) == 0)
			{
				_controllaValore = false;
				_msg = _diz.TrMsg("Dato non modificabile");
				table.Rows[cell.RowNumber][2] = _valorePrecedente;
				_controllaValore = true;
			}
			else
			{
				// On success the tables are rebuilt, because a changed lane count adds or removes
				// rows. The grid's current cell is then restored.
				this.CaricaDati();
				dGrid.CurrentCell = cell;
			}

			statusBarPanelModifica.Text = _diz.TrMsg("Modificato");

			// Save is enabled only for a custom variant, since "Standard" is never saved.
			if (comboBoxPersonalizza.Text != "Standard")
				buttonSalva.Enabled = true;
		}

		/// <summary>
		/// Replaces each caption with its translation, using the designer text as the lookup key.
		/// It needs _diz to be loaded first.
		/// </summary>
		private void Traduci()
		{
			this.Text								= _diz.TrMsg(this.Text);

			buttonAnnulla.Text						= _diz.TrMsg(buttonAnnulla.Text);
			buttonHelp.Text							= _diz.TrMsg(buttonHelp.Text);
			buttonNuova.Text						= _diz.TrMsg(buttonNuova.Text);
			buttonOK.Text							= _diz.TrMsg(buttonOK.Text);
			buttonSalva.Text						= _diz.TrMsg(buttonSalva.Text);
			dataGridTextBoxColumnDesc.HeaderText	= _diz.TrMsg(dataGridTextBoxColumnDesc.HeaderText);
			dataGridTextBoxColumnDescEst.HeaderText	= _diz.TrMsg(dataGridTextBoxColumnDescEst.HeaderText);
			dataGridTextBoxColumnDxDesc.HeaderText	= _diz.TrMsg(dataGridTextBoxColumnDxDesc.HeaderText);
			dataGridTextBoxColumnDxUM.HeaderText	= _diz.TrMsg(dataGridTextBoxColumnDxUM.HeaderText);
			dataGridTextBoxColumnDxVal.HeaderText	= _diz.TrMsg(dataGridTextBoxColumnDxVal.HeaderText);
			dataGridTextBoxColumnSxDesc.HeaderText	= _diz.TrMsg(dataGridTextBoxColumnSxDesc.HeaderText);
			dataGridTextBoxColumnSxUM.HeaderText	= _diz.TrMsg(dataGridTextBoxColumnSxUM.HeaderText);
			dataGridTextBoxColumnSxVal.HeaderText	= _diz.TrMsg(dataGridTextBoxColumnSxVal.HeaderText);
			dataGridTextBoxColumnUM.HeaderText		= _diz.TrMsg(dataGridTextBoxColumnUM.HeaderText);
			dataGridTextBoxColumnValore.HeaderText	= _diz.TrMsg(dataGridTextBoxColumnValore.HeaderText);
			labelCorsiaDx.Text						= _diz.TrMsg(labelCorsiaDx.Text);
			labelCorsiaSx.Text						= _diz.TrMsg(labelCorsiaSx.Text);
			labelNorma.Text							= _diz.TrMsg(labelNorma.Text);
			labelPersonalizza.Text					= _diz.TrMsg(labelPersonalizza.Text);
			labelTipo.Text							= _diz.TrMsg(labelTipo.Text);
			labelDati.Text							= _diz.TrMsg(labelDati.Text);
		}

		/// <summary>
		/// Opens the help file under the CD path at the topic for road or railway standards, chosen
		/// by the dialog kind.
		/// </summary>
		private void buttonHelp_Click(object sender, System.EventArgs e)
		{
			string helpPath = CDProjectManager.Utils().GetCDPath() + "Help\\CDHelp.chm";
			if (_tipoDialogo == TIPO_DIALOGO.DLG_STRADE)
				Help.ShowHelp(this, helpPath, "Comando_Imposta_gt_Normativa_Stradali_cdsetroad_.htm");
			else
				Help.ShowHelp(this, helpPath, "Comando_Imposta_gt_Normative_Ferroviarie_cdsetrail_.htm");
		}

		/// <summary>
		/// The dictionary is unloaded when the form closes, but only if Load managed to obtain it.
		/// </summary>
		void FormImpostaNormative_Closed(object sender, System.EventArgs e)
		{
			if(_diz != null)
				_diz.scarica();
		}

		private void dataGridCorsiaSx_Navigate(object sender, System.Windows.Forms.NavigateEventArgs ne)
		{
	
		}

		private void panel1_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
	
		}
	}
}
