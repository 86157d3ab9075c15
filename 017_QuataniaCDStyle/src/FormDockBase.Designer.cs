namespace Quatania.CDStyle
{
    public class FormDockBase : CDDockLibrary.DockContent
    {
        /// <summary> 
        /// Variabile di progettazione necessaria.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripBase;
        private System.Windows.Forms.ToolStripMenuItem altoToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem sinistraToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem destraToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem bassoToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;

        public FormDockBase()
        {
            InitializeComponent();
        }

        protected void InitializeForDesigner()
        {
            CDTranslatorMgd.IDizionarioMgd diz = (CDTranslatorMgd.IDizionarioMgd)CDTranslatorMgd.IDizionarioFactoryMgd.getFactory().getDizionario("CDStyleControl.dll");
            this.altoToolStripMenuItem.Text = diz.TrMsg(this.altoToolStripMenuItem.Text);
            this.bassoToolStripMenuItem.Text = diz.TrMsg(this.bassoToolStripMenuItem.Text);
            this.destraToolStripMenuItem.Text = diz.TrMsg(this.destraToolStripMenuItem.Text);
            this.sinistraToolStripMenuItem.Text = diz.TrMsg(this.sinistraToolStripMenuItem.Text);
        }

        private void fluttuanteToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            this.DockState = CDDockLibrary.DockState.Float;
        }

        private void sinistraToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            this.DockState = CDDockLibrary.DockState.DockLeft;
        }

        private void altoToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            this.DockState = CDDockLibrary.DockState.DockTop;
        }

        private void destraToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            this.DockState = CDDockLibrary.DockState.DockRight;
        }

        private void bassoToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            this.DockState = CDDockLibrary.DockState.DockBottom;
        }

        private void internoToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            
        }
        
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormDockBase));
            this.contextMenuStripBase = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.sinistraToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.altoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.destraToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.bassoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.contextMenuStripBase.SuspendLayout();
            this.SuspendLayout();
            // 
            // contextMenuStripBase
            // 
            this.contextMenuStripBase.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.sinistraToolStripMenuItem,
            this.altoToolStripMenuItem,
            this.destraToolStripMenuItem,
            this.bassoToolStripMenuItem,
            this.toolStripMenuItem2});
            this.contextMenuStripBase.Name = "contextMenuStrip1";
            resources.ApplyResources(this.contextMenuStripBase, "contextMenuStripBase");
            // 
            // sinistraToolStripMenuItem
            // 
            this.sinistraToolStripMenuItem.Name = "sinistraToolStripMenuItem";
            resources.ApplyResources(this.sinistraToolStripMenuItem, "sinistraToolStripMenuItem");
            this.sinistraToolStripMenuItem.Click += new System.EventHandler(this.sinistraToolStripMenuItem_Click);
            // 
            // altoToolStripMenuItem
            // 
            this.altoToolStripMenuItem.Name = "altoToolStripMenuItem";
            resources.ApplyResources(this.altoToolStripMenuItem, "altoToolStripMenuItem");
            this.altoToolStripMenuItem.Click += new System.EventHandler(this.altoToolStripMenuItem_Click);
            // 
            // destraToolStripMenuItem
            // 
            this.destraToolStripMenuItem.Name = "destraToolStripMenuItem";
            resources.ApplyResources(this.destraToolStripMenuItem, "destraToolStripMenuItem");
            this.destraToolStripMenuItem.Click += new System.EventHandler(this.destraToolStripMenuItem_Click);
            // 
            // bassoToolStripMenuItem
            // 
            this.bassoToolStripMenuItem.Name = "bassoToolStripMenuItem";
            resources.ApplyResources(this.bassoToolStripMenuItem, "bassoToolStripMenuItem");
            this.bassoToolStripMenuItem.Click += new System.EventHandler(this.bassoToolStripMenuItem_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            resources.ApplyResources(this.toolStripMenuItem2, "toolStripMenuItem2");
            // 
            // FormDockBase
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CloseButton = false;
            this.Name = "FormDockBase";
            this.ShowHint = CDDockLibrary.DockState.Document;
            this.TabPageContextMenuStrip = this.contextMenuStripBase;
            this.contextMenuStripBase.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
