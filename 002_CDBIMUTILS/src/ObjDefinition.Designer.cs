using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace CDBIMUTILS
{
    partial class ObjDefinition
    {
        /// <summary> 
        /// Variabile di progettazione necessaria.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Pulire le risorse in uso.
        /// </summary>
        /// <param name="disposing">true se le risorse gestite devono essere eliminate; false in caso contrario.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Codice generato da Progettazione componenti

        /// <summary> 
        /// Metodo necessario per il supporto della finestra di progettazione. Non modificare 
        /// il contenuto del metodo con l'editor di codice.
        /// </summary>
        private void InitializeComponent()
        {
            this.gb_class = new System.Windows.Forms.GroupBox();
            this.lv_class = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.label3 = new System.Windows.Forms.Label();
            this.cb_stili = new System.Windows.Forms.ComboBox();
            this.cb_class = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.cb_obj = new System.Windows.Forms.ComboBox();
            this.gb_materiali = new System.Windows.Forms.GroupBox();
            this.lv_materiali = new ListViewGroupCollapse.ListViewExtended();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.gb_class.SuspendLayout();
            this.gb_materiali.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // gb_class
            // 
            this.gb_class.Controls.Add(this.lv_class);
            this.gb_class.Controls.Add(this.label3);
            this.gb_class.Controls.Add(this.cb_stili);
            this.gb_class.Controls.Add(this.cb_class);
            this.gb_class.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gb_class.Location = new System.Drawing.Point(0, 0);
            this.gb_class.Name = "gb_class";
            this.gb_class.Size = new System.Drawing.Size(349, 211);
            this.gb_class.TabIndex = 5;
            this.gb_class.TabStop = false;
            this.gb_class.Text = "Classificazione oggetto";
            // 
            // lv_class
            // 
            this.lv_class.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lv_class.CheckBoxes = true;
            this.lv_class.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2});
            this.lv_class.FullRowSelect = true;
            this.lv_class.GridLines = true;
            this.lv_class.Location = new System.Drawing.Point(3, 44);
            this.lv_class.MultiSelect = false;
            this.lv_class.Name = "lv_class";
            this.lv_class.Size = new System.Drawing.Size(343, 164);
            this.lv_class.TabIndex = 1;
            this.lv_class.UseCompatibleStateImageBehavior = false;
            this.lv_class.View = System.Windows.Forms.View.Details;
            this.lv_class.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.lv_class_ItemCheck);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Codice";
            this.columnHeader1.Width = 100;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Descrizione";
            this.columnHeader2.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.columnHeader2.Width = 120;
            // 
            // label3
            // 
            this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(137, 21);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(27, 13);
            this.label3.TabIndex = 1;
            this.label3.Text = "Stile";
            // 
            // cb_stili
            // 
            this.cb_stili.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cb_stili.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cb_stili.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_stili.FormattingEnabled = true;
            this.cb_stili.Location = new System.Drawing.Point(168, 18);
            this.cb_stili.Name = "cb_stili";
            this.cb_stili.Size = new System.Drawing.Size(176, 21);
            this.cb_stili.TabIndex = 0;
            this.cb_stili.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.cb_stili_DrawItem);
            this.cb_stili.SelectedIndexChanged += new System.EventHandler(this.cb_stili_SelectedIndexChanged);
            // 
            // cb_class
            // 
            this.cb_class.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cb_class.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_class.FormattingEnabled = true;
            this.cb_class.Location = new System.Drawing.Point(6, 18);
            this.cb_class.Name = "cb_class";
            this.cb_class.Size = new System.Drawing.Size(109, 21);
            this.cb_class.TabIndex = 0;
            this.cb_class.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.cb_class_DrawItem);
            this.cb_class.SelectedIndexChanged += new System.EventHandler(this.cb_class_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(9, 11);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(78, 13);
            this.label1.TabIndex = 4;
            this.label1.Text = "Tipo di oggetto";
            // 
            // cb_obj
            // 
            this.cb_obj.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cb_obj.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cb_obj.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_obj.FormattingEnabled = true;
            this.cb_obj.Location = new System.Drawing.Point(171, 8);
            this.cb_obj.Name = "cb_obj";
            this.cb_obj.Size = new System.Drawing.Size(176, 21);
            this.cb_obj.TabIndex = 3;
            this.cb_obj.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.cb_obj_DrawItem);
            this.cb_obj.SelectedIndexChanged += new System.EventHandler(this.cb_obj_SelectedIndexChanged);
            // 
            // gb_materiali
            // 
            this.gb_materiali.Controls.Add(this.lv_materiali);
            this.gb_materiali.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gb_materiali.Location = new System.Drawing.Point(0, 0);
            this.gb_materiali.Name = "gb_materiali";
            this.gb_materiali.Size = new System.Drawing.Size(349, 240);
            this.gb_materiali.TabIndex = 6;
            this.gb_materiali.TabStop = false;
            this.gb_materiali.Text = "Materiale di CIVIL Design";
            // 
            // lv_materiali
            // 
            this.lv_materiali.CheckBoxes = true;
            this.lv_materiali.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader3,
            this.columnHeader4});
            this.lv_materiali.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lv_materiali.FullRowSelect = true;
            this.lv_materiali.GridLines = true;
            this.lv_materiali.Location = new System.Drawing.Point(3, 16);
            this.lv_materiali.MultiSelect = false;
            this.lv_materiali.Name = "lv_materiali";
            this.lv_materiali.Size = new System.Drawing.Size(343, 221);
            this.lv_materiali.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.lv_materiali.TabIndex = 0;
            this.lv_materiali.UseCompatibleStateImageBehavior = false;
            this.lv_materiali.View = System.Windows.Forms.View.Details;
            this.lv_materiali.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.lv_materiali_ItemCheck);
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Nome";
            this.columnHeader3.Width = 120;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "Descrizione";
            this.columnHeader4.Width = 120;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainer1.Location = new System.Drawing.Point(3, 38);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.gb_class);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.gb_materiali);
            this.splitContainer1.Size = new System.Drawing.Size(349, 455);
            this.splitContainer1.SplitterDistance = 211;
            this.splitContainer1.TabIndex = 7;
            // 
            // ObjDefinition
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cb_obj);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.Name = "ObjDefinition";
            this.Size = new System.Drawing.Size(355, 496);
            this.gb_class.ResumeLayout(false);
            this.gb_class.PerformLayout();
            this.gb_materiali.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.GroupBox gb_class;
        private System.Windows.Forms.ListView lv_class;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ComboBox cb_class;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cb_obj;
        private System.Windows.Forms.GroupBox gb_materiali;
        private ListViewGroupCollapse.ListViewExtended lv_materiali;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox cb_stili;
        private System.Windows.Forms.SplitContainer splitContainer1;

    }
}
