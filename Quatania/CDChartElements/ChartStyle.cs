/*
 * A chart style: layout values (progressive range, scales, text heights, and layers and styles for
 * legend and labels) and its procedures in order. Procedures hands out the live list for direct
 * use, and Bands is the serialized view of the same list.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace Quatania.CDChartElements
{
  /// <summary>A chart style as saved in the styles folder (XmlSerializer): the procedures are
  /// written as Band elements.</summary>
  public class ChartStyle : IChartStyle
  {
    private List<IChartProcedure> _procedures = new List<IChartProcedure>();

    public string Name { get; set; } = "";
    public string Title { get; set; } = "";
    [XmlIgnore]
    public List<IChartProcedure> Procedures { get { return _procedures; } }
    public float FirstProg { get; set; }
    public float LastProg { get; set; }
    public float Scale { get; set; } = 1;
    public float StepH { get; set; } = 100;
    public float LegendTextHeight { get; set; } = 2;
    public float MaxRangeProgLayout { get; set; }
    public int CADScale { get; set; } = 1000;
    public string LegendLayerName { get; set; } = "";
    public string LegendStyle { get; set; } = "";
    public string LabelsLayerName { get; set; } = "";
    public string LabelsStyle { get; set; } = "";

    [XmlElement("Band")]
    public ChartProcedure[] Bands
    {
      // Items that are not ChartProcedure are deep-cloned here, so the XML always holds concrete
      // bands.
      get { return _procedures.Select(p => p as ChartProcedure ?? (ChartProcedure)ChartElementFactory.CloneChartProcedure(p)).ToArray(); }
      // Deserialization replaces the list, so a reference taken from Procedures before then no
      // longer reflects the style.
      set { _procedures = new List<IChartProcedure>(value); }
    }

    public void AddBand(IChartProcedure procedure)
    {
      _procedures.Add(procedure);
    }

    public void RemoveBand(int index)
    {
      _procedures.RemoveAt(index);
    }
  }
}
