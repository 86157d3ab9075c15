using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Quatania.CDChartControl;

namespace Quatania.CDStyle
{
    partial class FormGraphic
    {
        /// <summary>
        /// Variabile di progettazione necessaria.
        /// </summary>
        private IContainer components;
        private CDChartControl.CDChartControl cdChartControlGraph;
        private ToolStrip toolStrip1;
        private ToolStripButton toolStripButtonExportCAD;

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
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(FormGraphic));
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonExportCAD = new System.Windows.Forms.ToolStripButton();
            this.cdChartControlGraph = new Quatania.CDChartControl.CDChartControl();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonExportCAD});
            resources.ApplyResources(this.toolStrip1, "toolStrip1");
            this.toolStrip1.Name = "toolStrip1";
            // 
            // toolStripButtonExportCAD
            // 
            this.toolStripButtonExportCAD.ForeColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.toolStripButtonExportCAD, "toolStripButtonExportCAD");
            this.toolStripButtonExportCAD.Name = "toolStripButtonExportCAD";
            this.toolStripButtonExportCAD.Click += new System.EventHandler(this.toolStripButtonExportCAD_Click);
            // 
            // cdChartControlGraph
            // 
            resources.ApplyResources(this.cdChartControlGraph, "cdChartControlGraph");
            this.cdChartControlGraph.BackColor = System.Drawing.SystemColors.Control;
            this.cdChartControlGraph.ChartColor = System.Drawing.SystemColors.Control;
            this.cdChartControlGraph.ChartFont = new System.Drawing.Font("Verdana", 6F);
            this.cdChartControlGraph.ChartScale = 1;
            this.cdChartControlGraph.CurrentProg = 0D;
            this.cdChartControlGraph.CurrentProgColor = System.Drawing.Color.Red;
            this.cdChartControlGraph.EndProg = 0D;
            this.cdChartControlGraph.GridColor = System.Drawing.SystemColors.ControlDarkDark;
            this.cdChartControlGraph.IniProg = 0D;
            this.cdChartControlGraph.IniVisibleProg = 0D;
            this.cdChartControlGraph.Legend = true;
            this.cdChartControlGraph.LegendWidth = 150;
            this.cdChartControlGraph.Name = "cdChartControlGraph";
            this.cdChartControlGraph.ResizeChart = true;
            this.cdChartControlGraph.TextColor = System.Drawing.Color.Black;
            this.cdChartControlGraph.Title = "";
            this.cdChartControlGraph.TitleColor = System.Drawing.Color.Silver;
            this.cdChartControlGraph.TitleFont = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cdChartControlGraph.ToolTip = true;
            this.cdChartControlGraph.LimitsChanged += new CDChartControl.CDChartControl.LimitsChangedDelegate(this.cdChartControl1_LimitsChanged);
            this.cdChartControlGraph.MouseProgChanged += new CDChartControl.CDChartControl.MouseProgDelegate(this.cdChartControlGraph_MouseProgChanged);
            this.cdChartControlGraph.UpdateChartData += new CDChartControl.CDChartControl.UpdateChartDelegate(this.cdChartControlGraph_UpdateChartData);
            this.cdChartControlGraph.UpdateChartLabels += new CDChartControl.CDChartControl.LabelsChartDelegate(this.cdChartControlGraph_UpdateChartLabels);
            // 
            // FormGraphic
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CloseButton = false;
            this.ControlBox = false;
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.cdChartControlGraph);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormGraphic";
            this.ShowHint = Quatania.CDDockLibrary.DockState.Document;
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.FormGraphic_Paint);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

    }
}
