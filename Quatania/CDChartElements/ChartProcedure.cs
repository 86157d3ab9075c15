/*
 * Holds a chart procedure's settings and its ordered list of series. The list stores IChartSerie
 * items. The Series array serves XML serialization: it returns ChartSerie items as they are and
 * deep-clones any other implementation.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace Quatania.CDChartElements
{
  public class ChartProcedure : IChartProcedure
  {
    private List<IChartSerie> _series = new List<IChartSerie>();

    public string Name { get; set; } = "";
    public string Description { get; set; } = "";
    public CDChartType ChartType { get; set; }
    public int ProcCode { get; set; }
    public double Height { get; set; } = 1;
    public bool ShowDescription { get; set; }
    public double MaxVal { get; set; }
    public double MinVal { get; set; }
    public int Decimals { get; set; } = 2;
    public ChartTextStyle TextStyle { get; set; }
    public double ScaleY { get; set; } = 1;
    public double LabelTxtHeight { get; set; } = 1;

    [XmlElement("Serie")]
    public ChartSerie[] Series
    {
      // Items that are already ChartSerie come back as the same objects, so edits through the
      // array reach them; edits to clones do not.
      get { return _series.Select(s => s as ChartSerie ?? (ChartSerie)ChartElementFactory.CloneChartSerie(s)).ToArray(); }
      // Setting replaces the whole list with the array's items.
      set { _series = new List<IChartSerie>(value); }
    }

    public int Count()
    {
      return _series.Count;
    }

    public IChartSerie this[int index]
    {
      get { return _series[index]; }
      set { _series[index] = value; }
    }

    public void AddChartSerie(IChartSerie serie)
    {
      _series.Add(serie);
    }

    public void RemoveChartSerie(int index)
    {
      _series.RemoveAt(index);
    }
  }
}
