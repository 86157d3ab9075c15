/*
 * Declares a band's settings and an editable, indexed list of its series. Count gives how many
 * series there are, the indexer reads or replaces one by position, and AddChartSerie and
 * RemoveChartSerie change the list.
 */
namespace Quatania.CDChartElements
{
  /// <summary>A procedure: the series one band draws, with the band's settings.</summary>
  public interface IChartProcedure
  {
    string Name { get; set; }
    string Description { get; set; }
    CDChartType ChartType { get; set; }
    int ProcCode { get; set; }
    double Height { get; set; }
    bool ShowDescription { get; set; }
    double MaxVal { get; set; }
    double MinVal { get; set; }
    int Decimals { get; set; }
    ChartTextStyle TextStyle { get; set; }
    double ScaleY { get; set; }
    double LabelTxtHeight { get; set; }
    int Count();
    IChartSerie this[int index] { get; set; }
    void AddChartSerie(IChartSerie serie);
    void RemoveChartSerie(int index);
  }
}
