/*
 * Draws a band that marks each point of the procedure's first series as a vertical line at the
 * point's progressive X. When the procedure asks for descriptions, each line also gets a rotated
 * numeric label. Draw maps a progressive p to screen x = (p − _iniVisibleProg) · _scaleX ·
 * _scaleFactor. It then restores the graphics state before drawing the legend and the base band.
 * MouseDown is empty, and MouseUp returns 0 without touching its ref arguments.
 */
using System;
using System.Linq;
using System.Text;
using System.Drawing;

namespace Quatania.CDChartGDI
{
    /// <summary>
    /// Summary description for ProgressiveChartBand.
    /// </summary>
    public class ProgressiveChartBand : ChartBand
    {
        /// <summary>
        /// Selects the label value in Draw: when true, the point's YValue is printed; otherwise its
        /// XValue is.
        /// </summary>
        protected bool _showY;

        public ProgressiveChartBand()
            : base()
        {
        }

        public ProgressiveChartBand(CDChartElements.IChartProcedure procedure)
            :base(procedure)
        {
            // The legend may be absent; when present, it shows only the fixed description, with no
            // series text or series line.
            if (_chartLegend != null)
            {
                _chartLegend.Description = "Progressive";
                _chartLegend.ShowSerieText = false;
                _chartLegend.ShowSerieLine = false;
            }
        }

        #region IChartBand Members

        #region Public methods

        public override void AdjustLegend()
        {
            if (_chartLegend != null)
            {
                // Re-hides only the series line; the description and series text keep whatever
                // they were last set to.
                _chartLegend.ShowSerieLine = false;
            }
        }

        #region Draw

        public override void Draw(Graphics graph)
        {
            System.Drawing.Drawing2D.GraphicsState gs = graph.Save();
            // Shifts the origin so the start of the visible window lands at x = 0. For example,
            // with _iniVisibleProg 100, _scaleX 2 and _scaleFactor 1.5, a point at 110 is drawn at
            // 110·3 − 100·3 = 30.
            graph.TranslateTransform((float)(-_iniVisibleProg * _scaleX * _scaleFactor), 0);
            StringFormat sFormat = new StringFormat();
            sFormat.Alignment = StringAlignment.Center;
            // Combined with the −90° rotation below, Center/Far centres each label on the band's
            // middle, places it just left of its line, and makes it read upward.
            sFormat.LineAlignment = StringAlignment.Far;

            // Only the first series of the procedure is drawn; with no series the band stays empty.
            int cntVal = _procedure.Count() > 0 ? _procedure[0].Count() : 0;
            Pen pe = new Pen(cntVal > 0 ? _procedure[0].SerieColor : Color.Black);
            // An ARGB value of 0, as Color.Empty gives, would draw invisible lines, so the pen
            // falls back to black.
            if (pe.Color.ToArgb() == 0)
                pe = new Pen(Color.Black);
            
            for (int i = 0; i < cntVal; i++)
            {
                CDChartElements.IChartSeriePoint pred = _procedure[0][i];
                // Points outside [_iniProg, _endProg] are skipped; both ends of the range are
                // inclusive.
                if ((pred.XValue < _iniProg) || (pred.XValue > _endProg))
                    continue;
                if (_procedure.ShowDescription)
                {
                    System.Drawing.Drawing2D.GraphicsState gsP = graph.Save();
                    // Moves the origin to the point's line at the vertical middle of the band, so
                    // the label is rotated around that spot.
                    graph.TranslateTransform((float)(pred.XValue * _scaleX * _scaleFactor), _drawArea.Top+_drawArea.Height/2);
                    graph.ScaleTransform(1, 1);
                    graph.RotateTransform(-90f);
                    // Builds a custom format with _procedure.Decimals zeros after the point; for
                    // example, Decimals 2 gives "0.00", so 3.14159 prints as 3.14 in the current
                    // culture.
                    StringBuilder stDec = new StringBuilder("0.");
                    char[] dec = new char[_procedure.Decimals];
                    for (int j = 0; j < _procedure.Decimals; j++)
                        dec[j] = '0';
                    stDec.Append(dec);
                    string valore = "";
                    if (_showY)
                        valore = pred.YValue.ToString(stDec.ToString());
                    else
                        valore = pred.XValue.ToString(stDec.ToString());
                    graph.DrawString(valore, _bandFont, new SolidBrush(_textColor), 00, 0, sFormat);
                    // Restoring here keeps the following DrawLine in the outer frame, which is
                    // translated but not rotated.
                    graph.Restore(gsP);
                }
                graph.DrawLine(pe, (float)(pred.XValue * _scaleX * _scaleFactor), _drawArea.Top,
                    (float)(pred.XValue * _scaleX * _scaleFactor), _drawArea.Bottom);
            }
            // Drops the progressive shift, so the legend and the base band draw in the caller's
            // coordinates.
            graph.Restore(gs);

            DrawLegend(graph);
            base.Draw(graph);
        }

        #endregion

        #region MouseEvents

        public override void MouseDown(Point location, bool ctrl, bool shift)
        {
        }

        public override void MouseMove(Point location, bool left, bool middle, bool right, bool ctrl, bool shift, StringBuilder tooltipText)
        {
            float bottom = _drawArea.Bottom;

            if (!CheckMousePosition(location, bottom))
                return;
           PointF click;            
           if (_legend)
           {
               click = new PointF((float)((location.X - _legendWidth) / (_scaleX * _scaleFactor) + _iniVisibleProg), ((bottom - location.Y) / _scaleY));
           }
           else
           {
               click = new PointF((float)(location.X / (_scaleX * _scaleFactor) + _iniVisibleProg), ((bottom - location.Y) / _scaleY));
           }
           
        }

        public override float MouseUp(Point location, bool ctrl, bool shift, ref CDChartElements.IChartProcedure proc, ref int position)
        {
            return 0;
        }

        #endregion

        #endregion

        #endregion
    }
}
