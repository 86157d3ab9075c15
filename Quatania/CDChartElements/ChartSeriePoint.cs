/*
 * A chart point: position, colour, state, label text, alignment, marker and alignment element
 * type.
 */
using System.Drawing;
using System.Xml.Serialization;

namespace Quatania.CDChartElements
{
  public class ChartSeriePoint : IChartSeriePoint
  {
    public double XValue { get; set; }
    public double YValue { get; set; }
    [XmlIgnore]
    public Color Color { get; set; }
    /// <summary>
    /// The colour goes to XML as this ARGB int. Tag is not serialized at all.
    /// </summary>
    public int ColorArgb { get { return Color.ToArgb(); } set { Color = Color.FromArgb(value); } }
    public ChartPointState PointState { get; set; }
    public string Description { get; set; } = "";
    public ChartTextAlignment TextAlignment { get; set; }
    public CDPointMarker Marker { get; set; }
    public ElementType ElementType { get; set; }
    [XmlIgnore]
    public object Tag { get; set; }
  }
}
