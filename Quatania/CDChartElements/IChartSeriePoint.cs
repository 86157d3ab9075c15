using System.Drawing;

namespace Quatania.CDChartElements
{
  /// <summary>A point of a series: X is the progressive, Y the value.</summary>
  public interface IChartSeriePoint
  {
    double XValue { get; set; }
    double YValue { get; set; }
    Color Color { get; set; }
    ChartPointState PointState { get; set; }
    string Description { get; set; }
    ChartTextAlignment TextAlignment { get; set; }
    CDPointMarker Marker { get; set; }
    ElementType ElementType { get; set; }
  }
}
