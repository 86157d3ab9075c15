namespace Quatania.CDBIM_PQ_Set
{
  partial class FormPQSet
  {
    private System.ComponentModel.IContainer components = null;

    protected override void Dispose( bool disposing )
    {
      if( disposing && ( components != null ) )
      {
        components.Dispose();
      }
      base.Dispose( disposing );
    }

    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this.splitContainer1 = new System.Windows.Forms.SplitContainer();
      this.splitContainer2 = new System.Windows.Forms.SplitContainer();
      this.splitContainer3 = new System.Windows.Forms.SplitContainer();
      this.l_IfcObj = new System.Windows.Forms.Label();
      this.cb_IfcObj = new System.Windows.Forms.ComboBox();
      this.tvPQset = new System.Windows.Forms.TreeView();
      this.cmsTV = new System.Windows.Forms.ContextMenuStrip( this.components );
      this.cmsTV_Aggiungi = new System.Windows.Forms.ToolStripMenuItem();
      this.cmsTV_Elimina = new System.Windows.Forms.ToolStripMenuItem();
      this.cmsTV_Modifica = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
      this.cmsTV_ExtendOtherObj = new System.Windows.Forms.ToolStripMenuItem();
      this.cmsTV_DeleteOtherObj = new System.Windows.Forms.ToolStripMenuItem();
      this.dgvData = new System.Windows.Forms.DataGridView();
      this.b_ok = new System.Windows.Forms.Button();
      this.b_help = new System.Windows.Forms.Button();
      this.b_cancel = new System.Windows.Forms.Button();
      this.cmsDGV = new System.Windows.Forms.ContextMenuStrip( this.components );
      this.cms_Extend = new System.Windows.Forms.ToolStripMenuItem();
      ( (System.ComponentModel.ISupportInitialize)( this.splitContainer1 ) ).BeginInit();
      this.splitContainer1.Panel1.SuspendLayout();
      this.splitContainer1.Panel2.SuspendLayout();
      this.splitContainer1.SuspendLayout();
      ( (System.ComponentModel.ISupportInitialize)( this.splitContainer2 ) ).BeginInit();
      this.splitContainer2.Panel1.SuspendLayout();
      this.splitContainer2.Panel2.SuspendLayout();
      this.splitContainer2.SuspendLayout();
      ( (System.ComponentModel.ISupportInitialize)( this.splitContainer3 ) ).BeginInit();
      this.splitContainer3.Panel1.SuspendLayout();
      this.splitContainer3.Panel2.SuspendLayout();
      this.splitContainer3.SuspendLayout();
      this.cmsTV.SuspendLayout();
      ( (System.ComponentModel.ISupportInitialize)( this.dgvData ) ).BeginInit();
      this.cmsDGV.SuspendLayout();
      this.SuspendLayout();
      // 
      // splitContainer1
      // 
      this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
      this.splitContainer1.Location = new System.Drawing.Point( 0, 0 );
      this.splitContainer1.Name = "splitContainer1";
      this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
      this.splitContainer1.Panel1.Controls.Add( this.splitContainer2 );
      this.splitContainer1.Panel2.Controls.Add( this.b_ok );
      this.splitContainer1.Panel2.Controls.Add( this.b_help );
      this.splitContainer1.Panel2.Controls.Add( this.b_cancel );
      this.splitContainer1.Size = new System.Drawing.Size( 719, 441 );
      this.splitContainer1.SplitterDistance = 391;
      this.splitContainer1.TabIndex = 0;
      // 
      // splitContainer2
      // 
      this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
      this.splitContainer2.Location = new System.Drawing.Point( 0, 0 );
      this.splitContainer2.Name = "splitContainer2";
      this.splitContainer2.Panel1.Controls.Add( this.splitContainer3 );
      this.splitContainer2.Panel2.Controls.Add( this.dgvData );
      this.splitContainer2.Size = new System.Drawing.Size( 719, 391 );
      this.splitContainer2.SplitterDistance = 353;
      this.splitContainer2.TabIndex = 0;
      // 
      // splitContainer3
      // 
      this.splitContainer3.Dock = System.Windows.Forms.DockStyle.Fill;
      this.splitContainer3.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
      this.splitContainer3.IsSplitterFixed = true;
      this.splitContainer3.Location = new System.Drawing.Point( 0, 0 );
      this.splitContainer3.Name = "splitContainer3";
      this.splitContainer3.Orientation = System.Windows.Forms.Orientation.Horizontal;
      this.splitContainer3.Panel1.Controls.Add( this.l_IfcObj );
      this.splitContainer3.Panel1.Controls.Add( this.cb_IfcObj );
      this.splitContainer3.Panel2.Controls.Add( this.tvPQset );
      this.splitContainer3.Size = new System.Drawing.Size( 353, 391 );
      this.splitContainer3.SplitterDistance = 32;
      this.splitContainer3.SplitterWidth = 1;
      this.splitContainer3.TabIndex = 0;
      // 
      // l_IfcObj
      // 
      this.l_IfcObj.AutoSize = true;
      this.l_IfcObj.Location = new System.Drawing.Point( 12, 9 );
      this.l_IfcObj.Name = "l_IfcObj";
      this.l_IfcObj.Size = new System.Drawing.Size( 78, 13 );
      this.l_IfcObj.TabIndex = 2;
      this.l_IfcObj.Text = "Tipo di oggetto";
      // 
      // cb_IfcObj
      // 
      this.cb_IfcObj.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right ) ) );
      this.cb_IfcObj.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cb_IfcObj.FormattingEnabled = true;
      this.cb_IfcObj.Location = new System.Drawing.Point( 123, 6 );
      this.cb_IfcObj.Name = "cb_IfcObj";
      this.cb_IfcObj.Size = new System.Drawing.Size( 224, 21 );
      this.cb_IfcObj.TabIndex = 1;
      this.cb_IfcObj.SelectedIndexChanged += new System.EventHandler( this.cb_IfcObj_SelectedIndexChanged );
      // 
      // tvPQset
      // 
      this.tvPQset.ContextMenuStrip = this.cmsTV;
      this.tvPQset.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tvPQset.Location = new System.Drawing.Point( 0, 0 );
      this.tvPQset.Name = "tvPQset";
      this.tvPQset.Size = new System.Drawing.Size( 353, 358 );
      this.tvPQset.TabIndex = 0;
      this.tvPQset.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler( this.tvPQset_BeforeSelect );
      this.tvPQset.AfterSelect += new System.Windows.Forms.TreeViewEventHandler( this.tvPQset_AfterSelect );
      this.tvPQset.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler( this.tvPQset_NodeMouseClick );
      // 
      // cmsTV
      // 
      this.cmsTV.Items.AddRange( new System.Windows.Forms.ToolStripItem[] {
        this.cmsTV_Aggiungi,
        this.cmsTV_Elimina,
        this.cmsTV_Modifica,
        this.toolStripSeparator1,
        this.cmsTV_ExtendOtherObj,
        this.cmsTV_DeleteOtherObj} );
      this.cmsTV.Name = "cmsTV";
      this.cmsTV.Size = new System.Drawing.Size( 181, 142 );
      // 
      // cmsTV_Aggiungi
      // 
      this.cmsTV_Aggiungi.Name = "cmsTV_Aggiungi";
      this.cmsTV_Aggiungi.Size = new System.Drawing.Size( 180, 22 );
      this.cmsTV_Aggiungi.Text = "Nuovo";
      this.cmsTV_Aggiungi.Click += new System.EventHandler( this.cmsTV_Aggiungi_Click );
      // 
      // cmsTV_Elimina
      // 
      this.cmsTV_Elimina.Name = "cmsTV_Elimina";
      this.cmsTV_Elimina.Size = new System.Drawing.Size( 180, 22 );
      this.cmsTV_Elimina.Text = "Elimina";
      this.cmsTV_Elimina.Click += new System.EventHandler( this.cmsTV_Elimina_Click );
      // 
      // cmsTV_Modifica
      // 
      this.cmsTV_Modifica.Name = "cmsTV_Modifica";
      this.cmsTV_Modifica.Size = new System.Drawing.Size( 180, 22 );
      this.cmsTV_Modifica.Text = "Modifica";
      this.cmsTV_Modifica.Click += new System.EventHandler( this.cmsTV_Modifica_Click );
      // 
      // toolStripSeparator1
      // 
      this.toolStripSeparator1.Name = "toolStripSeparator1";
      this.toolStripSeparator1.Size = new System.Drawing.Size( 177, 6 );
      // 
      // cmsTV_ExtendOtherObj
      // 
      this.cmsTV_ExtendOtherObj.Name = "cmsTV_ExtendOtherObj";
      this.cmsTV_ExtendOtherObj.Size = new System.Drawing.Size( 180, 22 );
      this.cmsTV_ExtendOtherObj.Text = "Estendi ad altri tipi";
      this.cmsTV_ExtendOtherObj.Click += new System.EventHandler( this.cmsTV_ExtendPQset );
      // 
      // cmsTV_DeleteOtherObj
      // 
      this.cmsTV_DeleteOtherObj.Name = "cmsTV_DeleteOtherObj";
      this.cmsTV_DeleteOtherObj.Size = new System.Drawing.Size( 180, 22 );
      this.cmsTV_DeleteOtherObj.Text = "Rimuovi da altri tipi";
      this.cmsTV_DeleteOtherObj.Click += new System.EventHandler( this.cmsTV_ExtendPQset );
      // 
      // dgvData
      // 
      this.dgvData.AllowUserToAddRows = false;
      this.dgvData.AllowUserToDeleteRows = false;
      this.dgvData.AllowUserToResizeRows = false;
      this.dgvData.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
      this.dgvData.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
      this.dgvData.Dock = System.Windows.Forms.DockStyle.Fill;
      this.dgvData.Location = new System.Drawing.Point( 0, 0 );
      this.dgvData.Name = "dgvData";
      this.dgvData.RowHeadersVisible = false;
      this.dgvData.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
      this.dgvData.Size = new System.Drawing.Size( 362, 391 );
      this.dgvData.TabIndex = 0;
      this.dgvData.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler( this.dgvData_CellMouseDown );
      this.dgvData.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler( this.dgvData_CellValidating );
      this.dgvData.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler( this.dgvData_DataError );
      // 
      // b_ok
      // 
      this.b_ok.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right ) ) );
      this.b_ok.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.b_ok.Location = new System.Drawing.Point( 472, 12 );
      this.b_ok.Name = "b_ok";
      this.b_ok.Size = new System.Drawing.Size( 75, 23 );
      this.b_ok.TabIndex = 0;
      this.b_ok.Text = "OK";
      this.b_ok.UseVisualStyleBackColor = true;
      // 
      // b_help
      // 
      this.b_help.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right ) ) );
      this.b_help.Location = new System.Drawing.Point( 634, 12 );
      this.b_help.Name = "b_help";
      this.b_help.Size = new System.Drawing.Size( 75, 23 );
      this.b_help.TabIndex = 0;
      this.b_help.Text = "?";
      this.b_help.UseVisualStyleBackColor = true;
      this.b_help.Click += new System.EventHandler( this.b_help_Click );
      // 
      // b_cancel
      // 
      this.b_cancel.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right ) ) );
      this.b_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.b_cancel.Location = new System.Drawing.Point( 553, 12 );
      this.b_cancel.Name = "b_cancel";
      this.b_cancel.Size = new System.Drawing.Size( 75, 23 );
      this.b_cancel.TabIndex = 0;
      this.b_cancel.Text = "Annulla";
      this.b_cancel.UseVisualStyleBackColor = true;
      // 
      // cmsDGV
      // 
      this.cmsDGV.Items.AddRange( new System.Windows.Forms.ToolStripItem[] {
        this.cms_Extend} );
      this.cmsDGV.Name = "cmsDGV";
      this.cmsDGV.Size = new System.Drawing.Size( 111, 26 );
      // 
      // cms_Extend
      // 
      this.cms_Extend.CheckOnClick = true;
      this.cms_Extend.Name = "cms_Extend";
      this.cms_Extend.Size = new System.Drawing.Size( 110, 22 );
      this.cms_Extend.Text = "Extend";
      this.cms_Extend.Click += new System.EventHandler( this.cms_Extend_Click );
      // 
      // FormPQSet
      // 
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
      this.ClientSize = new System.Drawing.Size( 719, 441 );
      this.Controls.Add( this.splitContainer1 );
      this.Font = new System.Drawing.Font( "Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, 0 );
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.MinimumSize = new System.Drawing.Size( 735, 480 );
      this.Name = "FormPQSet";
      this.ShowIcon = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "Proprietà e Quantità";
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler( this.FormPQSet_FormClosing );
      this.Shown += new System.EventHandler( this.FormPQSet_Shown );
      this.splitContainer1.Panel1.ResumeLayout( false );
      this.splitContainer1.Panel2.ResumeLayout( false );
      ( (System.ComponentModel.ISupportInitialize)( this.splitContainer1 ) ).EndInit();
      this.splitContainer1.ResumeLayout( false );
      this.splitContainer2.Panel1.ResumeLayout( false );
      this.splitContainer2.Panel2.ResumeLayout( false );
      ( (System.ComponentModel.ISupportInitialize)( this.splitContainer2 ) ).EndInit();
      this.splitContainer2.ResumeLayout( false );
      this.splitContainer3.Panel1.ResumeLayout( false );
      this.splitContainer3.Panel1.PerformLayout();
      this.splitContainer3.Panel2.ResumeLayout( false );
      ( (System.ComponentModel.ISupportInitialize)( this.splitContainer3 ) ).EndInit();
      this.splitContainer3.ResumeLayout( false );
      this.cmsTV.ResumeLayout( false );
      ( (System.ComponentModel.ISupportInitialize)( this.dgvData ) ).EndInit();
      this.cmsDGV.ResumeLayout( false );
      this.ResumeLayout( false );
    }

    private System.Windows.Forms.SplitContainer splitContainer1;
    private System.Windows.Forms.SplitContainer splitContainer2;
    private System.Windows.Forms.TreeView tvPQset;
    private System.Windows.Forms.DataGridView dgvData;
    private System.Windows.Forms.Button b_cancel;
    private System.Windows.Forms.Button b_ok;
    private System.Windows.Forms.ContextMenuStrip cmsTV;
    private System.Windows.Forms.ToolStripMenuItem cmsTV_Aggiungi;
    private System.Windows.Forms.ToolStripMenuItem cmsTV_Elimina;
    private System.Windows.Forms.ToolStripMenuItem cmsTV_Modifica;
    private System.Windows.Forms.Label l_IfcObj;
    private System.Windows.Forms.ComboBox cb_IfcObj;
    private System.Windows.Forms.SplitContainer splitContainer3;
    private System.Windows.Forms.ContextMenuStrip cmsDGV;
    private System.Windows.Forms.ToolStripMenuItem cms_Extend;
    private System.Windows.Forms.Button b_help;
    private System.Windows.Forms.ToolStripMenuItem cmsTV_ExtendOtherObj;
    private System.Windows.Forms.ToolStripMenuItem cmsTV_DeleteOtherObj;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
  }
}
