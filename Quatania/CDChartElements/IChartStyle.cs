/*
 * Declares a style made of its bands and the layout, legend and label settings used to draw them.
 * Procedures is exposed as a list, and AddBand and RemoveBand change the bands by procedure or by
 * position.
 */
using System.Collections.Generic;

namespace Quatania.CDChartElements
{
  /// <summary>A chart style: its procedures (bands) with the layout and CAD settings.</summary>
  public interface IChartStyle
  {
    string Name { get; set; }
    string Title { get; set; }
    List<IChartProcedure> Procedures { get; }
    float FirstProg { get; set; }
    float LastProg { get; set; }
    float Scale { get; set; }
    float StepH { get; set; }
    float LegendTextHeight { get; set; }
    float MaxRangeProgLayout { get; set; }
    int CADScale { get; set; }
    string LegendLayerName { get; set; }
    string LegendStyle { get; set; }
    string LabelsLayerName { get; set; }
    string LabelsStyle { get; set; }
    void AddBand(IChartProcedure procedure);
    void RemoveBand(int index);
  }
}
