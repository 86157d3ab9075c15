namespace Quatania.CDStyle
{
    partial class FormStyle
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormStyle));
			this.treeViewStyle = new System.Windows.Forms.TreeView();
			this.contextMenuStripProcedure = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.operazioneToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.eliminaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStrip1 = new System.Windows.Forms.ToolStrip();
			this.toolStripComboBoxStyles = new System.Windows.Forms.ToolStripComboBox();
			this.toolStripSplitButtonSave = new System.Windows.Forms.ToolStripSplitButton();
			this.salvaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.salvaConNomeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripButtonDelete = new System.Windows.Forms.ToolStripButton();
			this.contextMenuStripStyle = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.ordinaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.contextMenuStripProcedure.SuspendLayout();
			this.toolStrip1.SuspendLayout();
			this.contextMenuStripStyle.SuspendLayout();
			this.SuspendLayout();
			// 
			// treeViewStyle
			// 
			this.treeViewStyle.AllowDrop = true;
			resources.ApplyResources(this.treeViewStyle, "treeViewStyle");
			this.treeViewStyle.HideSelection = false;
			this.treeViewStyle.Name = "treeViewStyle";
			this.treeViewStyle.ShowNodeToolTips = true;
			this.treeViewStyle.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.treeViewStyle_ItemDrag);
			this.treeViewStyle.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeViewStyle_AfterSelect);
			this.treeViewStyle.DragDrop += new System.Windows.Forms.DragEventHandler(this.treeViewStyle_DragDrop);
			this.treeViewStyle.DragEnter += new System.Windows.Forms.DragEventHandler(this.treeViewStyle_DragEnter);
			this.treeViewStyle.DragOver += new System.Windows.Forms.DragEventHandler(this.treeViewStyle_DragOver);
			this.treeViewStyle.MouseUp += new System.Windows.Forms.MouseEventHandler(this.treeViewStyle_MouseUp);
			// 
			// contextMenuStripProcedure
			// 
			this.contextMenuStripProcedure.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.operazioneToolStripMenuItem,
            this.toolStripSeparator2,
            this.eliminaToolStripMenuItem});
			this.contextMenuStripProcedure.Name = "contextMenuStripProcedure";
			resources.ApplyResources(this.contextMenuStripProcedure, "contextMenuStripProcedure");
			this.contextMenuStripProcedure.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStripProcedure_Opening);
			// 
			// operazioneToolStripMenuItem
			// 
			this.operazioneToolStripMenuItem.Name = "operazioneToolStripMenuItem";
			resources.ApplyResources(this.operazioneToolStripMenuItem, "operazioneToolStripMenuItem");
			this.operazioneToolStripMenuItem.Click += new System.EventHandler(this.operazioneToolStripMenuItem_Click);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
			// 
			// eliminaToolStripMenuItem
			// 
			this.eliminaToolStripMenuItem.Name = "eliminaToolStripMenuItem";
			resources.ApplyResources(this.eliminaToolStripMenuItem, "eliminaToolStripMenuItem");
			this.eliminaToolStripMenuItem.Click += new System.EventHandler(this.eliminaToolStripMenuItem_Click);
			// 
			// toolStrip1
			// 
			this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripComboBoxStyles,
            this.toolStripSplitButtonSave,
            this.toolStripButtonDelete});
			resources.ApplyResources(this.toolStrip1, "toolStrip1");
			this.toolStrip1.Name = "toolStrip1";
			// 
			// toolStripComboBoxStyles
			// 
			this.toolStripComboBoxStyles.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.toolStripComboBoxStyles.Name = "toolStripComboBoxStyles";
			resources.ApplyResources(this.toolStripComboBoxStyles, "toolStripComboBoxStyles");
			this.toolStripComboBoxStyles.SelectedIndexChanged += new System.EventHandler(this.toolStripComboBoxStyles_SelectedIndexChanged);
			// 
			// toolStripSplitButtonSave
			// 
			this.toolStripSplitButtonSave.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripSplitButtonSave.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.salvaToolStripMenuItem,
            this.salvaConNomeToolStripMenuItem});
			resources.ApplyResources(this.toolStripSplitButtonSave, "toolStripSplitButtonSave");
			this.toolStripSplitButtonSave.Name = "toolStripSplitButtonSave";
			this.toolStripSplitButtonSave.ButtonClick += new System.EventHandler(this.toolStripSplitButtonSave_ButtonClick);
			// 
			// salvaToolStripMenuItem
			// 
			this.salvaToolStripMenuItem.Name = "salvaToolStripMenuItem";
			resources.ApplyResources(this.salvaToolStripMenuItem, "salvaToolStripMenuItem");
			this.salvaToolStripMenuItem.Click += new System.EventHandler(this.salvaToolStripMenuItem_Click);
			// 
			// salvaConNomeToolStripMenuItem
			// 
			this.salvaConNomeToolStripMenuItem.Name = "salvaConNomeToolStripMenuItem";
			resources.ApplyResources(this.salvaConNomeToolStripMenuItem, "salvaConNomeToolStripMenuItem");
			this.salvaConNomeToolStripMenuItem.Click += new System.EventHandler(this.salvaConNomeToolStripMenuItem_Click);
			// 
			// toolStripButtonDelete
			// 
			this.toolStripButtonDelete.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButtonDelete.ForeColor = System.Drawing.Color.Black;
			resources.ApplyResources(this.toolStripButtonDelete, "toolStripButtonDelete");
			this.toolStripButtonDelete.Name = "toolStripButtonDelete";
			this.toolStripButtonDelete.Click += new System.EventHandler(this.toolStripButtonDelete_Click);
			// 
			// contextMenuStripStyle
			// 
			this.contextMenuStripStyle.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ordinaToolStripMenuItem});
			this.contextMenuStripStyle.Name = "contextMenuStripStyle";
			resources.ApplyResources(this.contextMenuStripStyle, "contextMenuStripStyle");
			// 
			// ordinaToolStripMenuItem
			// 
			this.ordinaToolStripMenuItem.Name = "ordinaToolStripMenuItem";
			resources.ApplyResources(this.ordinaToolStripMenuItem, "ordinaToolStripMenuItem");
			this.ordinaToolStripMenuItem.Click += new System.EventHandler(this.ordinaToolStripMenuItem_Click);
			// 
			// FormStyle
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ControlBox = false;
			this.Controls.Add(this.toolStrip1);
			this.Controls.Add(this.treeViewStyle);
			this.DockAreas = ((Quatania.CDDockLibrary.DockAreas)(((((Quatania.CDDockLibrary.DockAreas.Float | Quatania.CDDockLibrary.DockAreas.DockLeft) 
            | Quatania.CDDockLibrary.DockAreas.DockRight) 
            | Quatania.CDDockLibrary.DockAreas.DockTop) 
            | Quatania.CDDockLibrary.DockAreas.DockBottom)));
			this.Name = "FormStyle";
			this.ShowHint = Quatania.CDDockLibrary.DockState.DockLeft;
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.contextMenuStripProcedure.ResumeLayout(false);
			this.toolStrip1.ResumeLayout(false);
			this.toolStrip1.PerformLayout();
			this.contextMenuStripStyle.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

        }

        #endregion

		private System.Windows.Forms.TreeView treeViewStyle;
		private System.Windows.Forms.ToolStrip toolStrip1;
		private System.Windows.Forms.ToolStripComboBox toolStripComboBoxStyles;
		private System.Windows.Forms.ContextMenuStrip contextMenuStripProcedure;
		private System.Windows.Forms.ToolStripMenuItem operazioneToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.ToolStripMenuItem eliminaToolStripMenuItem;
		private System.Windows.Forms.ToolStripButton toolStripButtonDelete;
		private System.Windows.Forms.ContextMenuStrip contextMenuStripStyle;
		private System.Windows.Forms.ToolStripMenuItem ordinaToolStripMenuItem;
		private System.Windows.Forms.ToolStripSplitButton toolStripSplitButtonSave;
		private System.Windows.Forms.ToolStripMenuItem salvaToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem salvaConNomeToolStripMenuItem;
    }
}
