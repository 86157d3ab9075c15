/*
 * Common contract that IChart, IChartBand and IChartLegend all extend: each is drawn onto a
 * Graphics and receives mouse events together with button and modifier-key flags.
 */
using System.Text;
using System.Drawing;

namespace Quatania.CDChartGDI
{
    public interface IChartDrawableObject
    {
        #region Public methods
        void Draw(Graphics graph);
        void MouseDown(Point location, bool ctrl, bool shift);
        void MouseMove(Point location, bool left, bool middle, bool right, bool ctrl, bool shift, StringBuilder tooltipText);
        float MouseUp(Point location, bool ctrl, bool shift, ref Quatania.CDChartElements.IChartProcedure proc, ref int position);

        void MouseDoubleClick(Point location);
        #endregion
    }
}
