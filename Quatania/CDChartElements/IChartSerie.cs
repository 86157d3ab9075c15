/*
 * Declares a series whose points are read by position and changed only through AddPoint,
 * InsertPoint and RemovePoint. IsVisible can only be read, while IsEditable can also be set.
 */
using System.Drawing;

namespace Quatania.CDChartElements
{
  /// <summary>A series of points; Code identifies it in its group (GroupName).</summary>
  public interface IChartSerie
  {
    int Count();
    IChartSeriePoint this[int index] { get; }
    string Name { get; set; }
    string GroupName { get; set; }
    string Code { get; set; }
    string Description { get; set; }
    string MeasureUnit { get; set; }
    string SerieLineType { get; set; }
    Color SerieColor { get; set; }
    int ColorIndex { get; set; }
    bool IsVisible { get; }
    bool IsEditable { get; set; }
    void AddPoint(IChartSeriePoint point);
    void InsertPoint(int index, IChartSeriePoint point);
    void RemovePoint(int index);
  }
}
