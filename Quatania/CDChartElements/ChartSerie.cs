/*
 * A chart series: names, line type, colour and visibility, plus an ordered list of points. Color
 * is excluded from XML, so the colour is serialized as an ARGB integer through SerieColorArgb.
 * Points exposes the points as ChartSeriePoint, cloning those of other types.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Xml.Serialization;

namespace Quatania.CDChartElements
{
  public class ChartSerie : IChartSerie
  {
    private List<IChartSeriePoint> _points = new List<IChartSeriePoint>();

    public string Name { get; set; } = "";
    public string GroupName { get; set; } = "";
    public string Code { get; set; } = "";
    public string Description { get; set; } = "";
    public string MeasureUnit { get; set; } = "";
    public string SerieLineType { get; set; } = "Continuous";
    [XmlIgnore]
    public Color SerieColor { get; set; }
    /// <summary>
    /// Round-trips the colour as one int; for example, opaque red reads as -65536 (0xFFFF0000).
    /// </summary>
    public int SerieColorArgb { get { return SerieColor.ToArgb(); } set { SerieColor = Color.FromArgb(value); } }
    public int ColorIndex { get; set; }
    public bool IsVisible { get; set; } = true;
    public bool IsEditable { get; set; } = true;

    [XmlElement("Point")]
    public ChartSeriePoint[] Points
    {
      get { return _points.Select(p => p as ChartSeriePoint ?? ChartElementFactory.CloneChartSeriePoint(p)).ToArray(); }
      set { _points = new List<IChartSeriePoint>(value); }
    }

    public int Count()
    {
      return _points.Count;
    }

    public IChartSeriePoint this[int index]
    {
      // Only a getter: points change through AddPoint, InsertPoint and RemovePoint.
      get { return _points[index]; }
    }

    public void AddPoint(IChartSeriePoint point)
    {
      _points.Add(point);
    }

    public void InsertPoint(int index, IChartSeriePoint point)
    {
      // An index equal to Count appends.
      _points.Insert(index, point);
    }

    public void RemovePoint(int index)
    {
      _points.RemoveAt(index);
    }
  }
}
