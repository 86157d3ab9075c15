using System;
using System.Drawing;
using Quatania.CDChartElements;

namespace Quatania.CDChartControl
{
  /// <summary>What a CDChartControl event reports: the visible limits, the labels state, the new
  /// scale, the progressive and band under the mouse, the point moved and where to.</summary>
  public class CDChartEventArgs : EventArgs
  {
    public double ProgIni { get; set; }
    public double ProgEnd { get; set; }
    public bool Labels { get; set; }
    public double NewValue { get; set; }
    public double Position { get; set; }
    public IChartProcedure Procedure { get; set; }
    public int BandPosition { get; set; }
    public IChartSeriePoint Point { get; set; }
    public PointF NewCoord { get; set; }
  }
}
