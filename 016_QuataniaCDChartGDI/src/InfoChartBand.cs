/*
 * Chart band that draws nothing and ignores the mouse: every override is empty, and MouseUp leaves
 * proc and position unchanged and returns 0.
 */
using System.Drawing;
using System.Text;
using Quatania.CDChartElements;

namespace Quatania.CDChartGDI
{
    public class InfoChartBand : ChartBand
    {
        public InfoChartBand() : base()
        { }

        public InfoChartBand(IChartProcedure procedure) : base(procedure)
        { }


        public override void Draw(Graphics graph)
        {
        }

        public override void MouseDown(Point location, bool ctrl, bool shift)
        {
        }

        public override void MouseMove(Point location, bool left, bool middle, bool right, bool ctrl, bool shift, StringBuilder tooltipText)
        {
        }

        public override float MouseUp(Point location, bool ctrl, bool shift, ref IChartProcedure proc, ref int position)
        {
            return 0;
        }
    }
}
