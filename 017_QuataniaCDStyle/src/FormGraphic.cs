/*
 * Hosts a dockable chart panel. Callers push data and view settings through the public setters,
 * which write straight to the embedded chart control, and several of them also ask it to redraw.
 * The chart's own events are caught by private handlers and re-raised as this form's events with
 * plain arguments, each only when something has subscribed. SetGraphicProcedures rebuilds all
 * bands from a list, keeping the chart scale across the rebuild and recomputing the start and end
 * positions before drawing, while the form's Paint handler redraws the chart on every paint.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Quatania.CDChartControl;
using Quatania.CDChartElements;
using Quatania.CDTranslatorMgd;

namespace Quatania.CDStyle
{
    public partial class FormGraphic : FormDockBase
    {
        /// <summary>
        /// Mirrors the start position last given to SetIniProg; _endProg starts at 1000 and mirrors
        /// SetEndProg in the same way.
        /// </summary>
        private float _iniProg;
        private float _endProg = 1000;

        /// <summary>
        /// Dictionary used by the constructor to localize the caption and the export button's text
        /// and tooltip.
        /// </summary>
        private IDizionarioMgd _diz = IDizionarioFactoryMgd.getFactory().getDizionario("CDStyleControl.dll");

        /// <summary>
        /// Raised with the chart's new start and end positions, which are narrowed from double to
        /// float.
        /// </summary>
        public delegate void LimitsChanged(float iniProg, float endProg);
        public event LimitsChanged OnLimitsChanged;

        public delegate void CADExport(object sender);
        public event CADExport OnCADExport;

        /// <summary>
        /// Carries the chart's NewValue from an update-data event.
        /// </summary>
        public delegate void ChartUpdateData(double newScale);
        public event ChartUpdateData OnChartUpdateData;

        /// <summary>
        /// prog is the chart's Position, proc is the procedure of the band, and position is the
        /// chart's BandPosition.
        /// </summary>
        public delegate void ChartChangedProg(double prog, IChartProcedure proc, int position);
        public event ChartChangedProg OnChartChangedProg;

        public delegate void ChartChangedLabels(bool show);
        public event ChartChangedLabels OnChartChangedLabels;

        /// <summary>
        /// The designer texts are translated only after InitializeComponent has created the
        /// controls, because the controls do not exist before that call.
        /// </summary>
        public FormGraphic()
        {
            InitializeComponent();
            Text = _diz.TrMsg(Text);
            toolStripButtonExportCAD.Text = _diz.TrMsg(toolStripButtonExportCAD.Text);
            toolStripButtonExportCAD.ToolTipText = _diz.TrMsg(toolStripButtonExportCAD.ToolTipText);
            InitializeForDesigner();
        }

        /// <summary>
        /// Passes the step to the chart and then redraws at once.
        /// </summary>
        public void SetStepH(float stepH)
        {
            cdChartControlGraph.SetStepH(stepH);
            cdChartControlGraph.UpdateChart();
        }

        /// <summary>
        /// Sets the start position without redrawing; the change becomes visible on the next paint,
        /// because the Paint handler redraws the chart.
        /// </summary>
        public void SetIniProg(float iniProg)
        {
            cdChartControlGraph.IniProg = iniProg;
            _iniProg = iniProg;
        }

        public void SetEndProg(float endProg)
        {
            cdChartControlGraph.EndProg = endProg;
            _endProg = endProg;
        }

        public void SetCurrentProg(float prog)
        {
            cdChartControlGraph.CurrentProg = prog;
            cdChartControlGraph.UpdateChart();
        }

        /// <summary>
        /// Unlike SetIniProg and SetEndProg, this leaves the mirrored fields unchanged. It only
        /// invalidates the chart, so the redraw happens when Windows next paints it.
        /// </summary>
        public void SetLimits(float iniProg, float endProg)
        {
            cdChartControlGraph.IniProg = iniProg;
            cdChartControlGraph.EndProg = endProg;
            cdChartControlGraph.Invalidate();
        }

        public void ZoomAll()
        {
            cdChartControlGraph.ZoomAll();
        }

        public void SetTitle(string title)
        {
            cdChartControlGraph.Title = title;
            cdChartControlGraph.UpdateChart();
        }

        public void SetTitleHeight(float height)
        {
            // The new font keeps only the family, because Font(FontFamily, float) uses the regular
            // style with the size in points. For example, a height of 12 gives a 12 pt regular
            // title, even if the old title was bold.
            var curFont = cdChartControlGraph.TitleFont;
            cdChartControlGraph.TitleFont = new Font(curFont.FontFamily, height);
        }

        public void SetScale(float scale)
        {
            cdChartControlGraph.ChartScale = scale;
        }

        public void SetGraphicProcedures(List<IChartProcedure> procedures, string title)
        {
            // ChartScale is read before Clear and written back after the bands are added, so the
            // caller's scale survives the rebuild. CalculateIniEndProg then derives the positions
            // from the new bands before the final UpdateChart draws them. An empty list leaves a
            // cleared chart that shows only the title.
            var scale = cdChartControlGraph.ChartScale;
            cdChartControlGraph.Clear();
            foreach (var proc in procedures)
                cdChartControlGraph.AddChartBand(proc);
            cdChartControlGraph.Title = title;
            cdChartControlGraph.ChartScale = scale;
            cdChartControlGraph.CalculateIniEndProg();
            cdChartControlGraph.UpdateChart();
        }

        /// <summary>
        /// Does nothing when there is no subscriber. Otherwise it releases the tool strip's mouse
        /// capture before handing control to the handler, passing this form as the sender.
        /// </summary>
        void toolStripButtonExportCAD_Click(object sender, EventArgs e)
        {
            if (OnCADExport != null)
            {
                toolStrip1.Capture = false;
                OnCADExport(this);
            }
        }

        public void RemoveProcedure(string procedure)
        {
            cdChartControlGraph.RemoveChartBand(procedure);
        }

        public void RemoveSerie(string serie, string procedure)
        {
        }

        public void HighlightProcedure(IChartProcedure proc)
        {
            cdChartControlGraph.HighlightBand(proc);
        }

        /// <summary>
        /// The designer wires this to the chart's LimitsChanged event; the two positions arrive as
        /// double and are cast to float.
        /// </summary>
        private void cdChartControl1_LimitsChanged(object sender, CDChartEventArgs e)
        {
            if (OnLimitsChanged != null)
                OnLimitsChanged((float)e.ProgIni, (float)e.ProgEnd);
        }

        private void cdChartControlGraph_UpdateChartLabels(object sender, CDChartEventArgs e)
        {
            if (OnChartChangedLabels != null)
                OnChartChangedLabels(e.Labels);
        }

        /// <summary>
        /// Redraws the chart each time the form is painted, which is how setters that only assign a
        /// property become visible.
        /// </summary>
        private void FormGraphic_Paint(object sender, PaintEventArgs e)
        {
            cdChartControlGraph.UpdateChart();
        }

        private void cdChartControlGraph_UpdateChartData(object sender, CDChartEventArgs e)
        {
            if (OnChartUpdateData != null)
                OnChartUpdateData(e.NewValue);
        }

        private void cdChartControlGraph_MouseProgChanged(object sender, CDChartEventArgs e)
        {
            if (OnChartChangedProg != null)
                OnChartChangedProg(e.Position, e.Procedure, e.BandPosition);
        }
    }
}
