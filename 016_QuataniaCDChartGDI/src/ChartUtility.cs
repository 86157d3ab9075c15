/*
 * Turns a line type name into a GDI+ DashStyle, ignoring letter case. Several names map to Dash
 * and to Dot, "NONE" gives Custom, and any other name gives Solid. A null name throws at ToUpper.
 */
using System;
using Quatania.CDChartElements;
using System.Drawing.Drawing2D;

namespace Quatania.CDChartGDI
{
	public static class ChartUtility
    {
        public static DashStyle ConvertPenStyle(string lineType)
        {
            DashStyle tmp = DashStyle.Solid;
            lineType = lineType.ToUpper();
            switch (lineType)
            {
                case "CONTINUOUS":
                    tmp = DashStyle.Solid;
                    break;
                case "TRATTEGGIATA":
                case "DASHED":
                case "DASH":
                    tmp = DashStyle.Dash;
                    break;
                case "PUNTEGGIATA":
                case "DOT":
                    tmp = DashStyle.Dot;
                    break;
                case "NONE":
                    tmp = DashStyle.Custom;
                    break;
                default:
                    tmp = DashStyle.Solid;
                    break;
            }
            return tmp;
        }
    }
}
