/*
 * Draws a strip of alternating black and white blocks, each _stepH progs long, from _iniProg to
 * _endProg, centred vertically in the band. Each block has an upper and a lower half of opposite
 * colours, and the pattern swaps at each step. The legend then goes on the left and the base
 * border around the band. The legend shows text only, and mouse input is ignored.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text;
using System.Windows.Forms;

using Quatania.CDChartElements;


namespace Quatania.CDChartGDI
{
	public class HectometerChartBand : ChartBand
	{

        /// <summary>
        /// Sets no procedure, so no legend is built.
        /// </summary>
        public HectometerChartBand()
        {
        }
        public HectometerChartBand(IChartProcedure procedure):base(procedure)
        {
            if(_chartLegend != null)
			{
				// The description is set on the legend that the base constructor built.
				_chartLegend.Description = _diz.TrMsg("Ettometriche");
			}
		}

		public override void AdjustLegend()
		{
			if(_chartLegend != null)
			{
				_chartLegend.ShowSerieLine = false;
			}
        }
        public override void Draw(Graphics	graph)
        {
            float vOrigin = _drawArea.Height /2 + _drawArea.Top;

            // Each half of the strip is 10 pixels tall, or half the band height if the band is
            // shorter than 20.
            float y=10;
            if(y*2 > _drawArea.Height)
            {
                y = _drawArea.Height /2;
            }
            GraphicsState state = graph.Save();
            // Moves _iniVisibleProg to x 0 and the vertical centre to y 0, then flips y so that
            // positive values point up.
            graph.TranslateTransform((float) -(_iniVisibleProg * _scaleX * _scaleFactor), vOrigin);
            graph.ScaleTransform(1, -1);

            // Rounds the start down to a multiple of _stepH; for example, 1234 with step 100 gives
            // 1200.
            float iniProgStep = (float)(_iniProg - _iniProg % _stepH);
            bool white = true;
            int c = 0;
            Pen penText = Pens.Black;

            // On a very dark background the outlines are drawn in white instead of black.
            if(_backgroundColor.R < 32 && _backgroundColor.G < 32 && _backgroundColor.B < 32)
            {
                penText = Pens.White;
            }
            float deltaProg = _stepH;
            // If float rounding leaves the start off a multiple, the first block is shortened so
            // it ends on the next one.
            if(iniProgStep % deltaProg != 0)
            {
                deltaProg = _stepH - iniProgStep % deltaProg;
            }
            // Both sides are rounded to 3 decimals so float drift does not add or drop a final
            // block.
            while(Math.Round((double)iniProgStep, 3) <= Math.Round(_endProg,3))
            {
                // The last block is cut to reach _endProg plus 0.01. With a start of 1200, a step
                // of 100 and an end of 1250, the width is 50.01.
                if(iniProgStep + deltaProg > _endProg)
                {
                    deltaProg = (float)_endProg - (float)iniProgStep + (float)0.01;
                }
                // Because y is flipped, the rectangle at -y is the lower half. This branch draws
                // the lower half white and the upper half black; the other branch does the
                // reverse.
                if(white)
                {
				
                    graph.DrawRectangle(penText, (float) (iniProgStep * _scaleX * _scaleFactor), -y, (float) (deltaProg * _scaleX * _scaleFactor), y);
                    graph.FillRectangle(Brushes.White, new RectangleF((float) (iniProgStep * _scaleX * _scaleFactor), -y, (float) (deltaProg * _scaleX * _scaleFactor), y));
                    graph.DrawRectangle(penText, (float) (iniProgStep * _scaleX * _scaleFactor), 0, (float) (deltaProg * _scaleX * _scaleFactor), y);
                    graph.FillRectangle(Brushes.Black, new RectangleF((float) (iniProgStep * _scaleX * _scaleFactor), 0, (float) (deltaProg * _scaleX * _scaleFactor), y));
                    white = false;
                }
                else
                {
				
                    graph.DrawRectangle(penText, (float) (iniProgStep * _scaleX * _scaleFactor), 0, (float) (deltaProg * _scaleX * _scaleFactor), y);
                    graph.FillRectangle(Brushes.White, new RectangleF((float) (iniProgStep * _scaleX * _scaleFactor), 0, (float) (deltaProg * _scaleX * _scaleFactor), y));
                    graph.DrawRectangle(penText, (float) (iniProgStep * _scaleX * _scaleFactor), -y, (float) (deltaProg * _scaleX * _scaleFactor), y);
                    graph.FillRectangle(Brushes.Black, new RectangleF((float) (iniProgStep * _scaleX * _scaleFactor), -y, (float) (deltaProg * _scaleX * _scaleFactor), y));
                    white = true;
                }
                // Very thin blocks advance by one whole prog so the loop still ends. At 1300 with
                // an end of 1300, the width is 0.01 and the next start 1301 exits the loop.
                if(deltaProg < 1)
                {
                    iniProgStep++;
                }
                else
                {
                    iniProgStep += deltaProg;
                }
                // Resets the width after the shortened first or last block.
                deltaProg = _stepH;
                c++;
            }
            // The transform is restored first, because the legend and the border use untransformed
            // pixel coordinates.
            graph.Restore(state);
            DrawLegend(graph);
            base.Draw(graph); 
        }
		public override void MouseDown(Point location,  bool ctrl,  bool shift)
		{
		}
        public override void MouseMove(Point location,  bool left,  bool middle, bool right, bool ctrl, bool shift, StringBuilder tooltipText)
		{
		}
		public override float MouseUp (Point location,  bool ctrl,  bool shift, ref IChartProcedure proc, ref int position)
		{
			return 0;
        }
    }
}
