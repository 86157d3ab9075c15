/*
 * Declares the callback signatures that the chart and band Set...Handler methods accept. Progress,
 * value-change and end-of-change callbacks receive ChartEventArgs, data requests receive a Point,
 * and invalidation takes no argument.
 */
using System.Drawing;

namespace Quatania.CDChartGDI
{
    public static class ChartDelegates
    {
        public delegate void ChartProgChangedHandler(ChartEventArgs evArgs);
        
        public delegate void ChartModifyValueHandler(ChartEventArgs evArgs);

        public delegate void ChartEndModifyValueHandler(ChartEventArgs evArgs);

        public delegate void ChartCurrentProgChangedHandler(ChartEventArgs evArgs);
        
        public delegate void ChartDataRequestHandler(Point location);
        
        public delegate void ChartInvalidateHandler();
    }
}
