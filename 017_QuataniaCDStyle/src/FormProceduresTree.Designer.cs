using System.ComponentModel;
using System.Windows.Forms;

namespace Quatania.CDStyle
{
    partial class FormProceduresTree
    {
        /// <summary>
        /// Variabile di progettazione necessaria.
        /// </summary>
        private IContainer components;
        private TreeView treeViewProcedures;

        /// <summary>
        /// Pulire le risorse in uso.
        /// </summary>
        /// <param name="disposing">ha valore true se le risorse gestite devono essere eliminate, false in caso contrario.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Metodo necessario per il supporto della finestra di progettazione. Non modificare
        /// il contenuto del metodo con l'editor di codice.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(FormProceduresTree));
            this.treeViewProcedures = new System.Windows.Forms.TreeView();
            this.SuspendLayout();
            // 
            // treeViewProcedures
            // 
            resources.ApplyResources(this.treeViewProcedures, "treeViewProcedures");
            this.treeViewProcedures.Name = "treeViewProcedures";
            this.treeViewProcedures.ShowNodeToolTips = true;
            this.treeViewProcedures.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.treeViewProcedures_ItemDrag);
            this.treeViewProcedures.DoubleClick += new System.EventHandler(this.treeViewProcedures_DoubleClick);
            // 
            // FormProceduresTree
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ControlBox = false;
            this.Controls.Add(this.treeViewProcedures);
            this.DockAreas = ((Quatania.CDDockLibrary.DockAreas)((((Quatania.CDDockLibrary.DockAreas.DockLeft | Quatania.CDDockLibrary.DockAreas.DockRight)
                        | Quatania.CDDockLibrary.DockAreas.DockTop)
                        | Quatania.CDDockLibrary.DockAreas.DockBottom)
                        | Quatania.CDDockLibrary.DockAreas.Document));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormProceduresTree";
            this.ShowHint = Quatania.CDDockLibrary.DockState.DockLeftAutoHide;
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);

        }
    }
}
