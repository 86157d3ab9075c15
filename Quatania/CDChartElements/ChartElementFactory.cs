/*
 * Creates the chart classes behind their interfaces and makes deep copies of them.
 * CloneChartProcedure copies a procedure's settings, then clones each series in order.
 * CloneChartSerie does the same for points, so a clone shares no series or point with its source.
 * The concrete classes use these clones to turn items of other types into their own for XML
 * serialization.
 */
using System.Drawing;

namespace Quatania.CDChartElements
{
  /// <summary>Creates the chart elements; clones copy the series and points, not share them.</summary>
  public static class ChartElementFactory
  {
    public static IChartStyle CreateChartStyle()
    {
      return new ChartStyle();
    }

    public static IChartProcedure CreateChartProcedure()
    {
      return new ChartProcedure();
    }

    public static IChartSerie CreateChartSerie()
    {
      return new ChartSerie();
    }

    public static IChartSeriePoint CreateChartSeriePoint()
    {
      return new ChartSeriePoint();
    }

    // the point of a derived series: description, tag, progressive, value and colour
    public static IChartSeriePoint CreateChartSeriePoint(string description, string tag, double x, double y, byte r, byte g, byte b)
    {
      // Colour from three bytes with full alpha; for example, 255, 0, 0 gives opaque red.
      return new ChartSeriePoint { Description = description, Tag = tag, XValue = x, YValue = y, Color = Color.FromArgb(r, g, b) };
    }

    public static IChartProcedure CloneChartProcedure(IChartProcedure proc)
    {
      ChartProcedure c = new ChartProcedure
      {
        Name = proc.Name, Description = proc.Description, ChartType = proc.ChartType, ProcCode = proc.ProcCode,
        Height = proc.Height, ShowDescription = proc.ShowDescription, MaxVal = proc.MaxVal, MinVal = proc.MinVal,
        Decimals = proc.Decimals, TextStyle = proc.TextStyle, ScaleY = proc.ScaleY, LabelTxtHeight = proc.LabelTxtHeight
      };
      // Series are appended in source order, so indexes match the original's.
      for (int i = 0; i < proc.Count(); i++)
        c.AddChartSerie(CloneChartSerie(proc[i]));
      return c;
    }

    public static IChartSerie CloneChartSerie(IChartSerie serie)
    {
      ChartSerie c = new ChartSerie
      {
        Name = serie.Name, GroupName = serie.GroupName, Code = serie.Code, Description = serie.Description,
        MeasureUnit = serie.MeasureUnit, SerieLineType = serie.SerieLineType, SerieColor = serie.SerieColor,
        ColorIndex = serie.ColorIndex, IsVisible = serie.IsVisible, IsEditable = serie.IsEditable
      };
      // Points are appended in source order, so a cloned series keeps the same point indexes.
      for (int i = 0; i < serie.Count(); i++)
        c.AddPoint(CloneChartSeriePoint(serie[i]));
      return c;
    }

    /// <summary>
    /// Internal so the chart classes can convert points. Tag is read through the concrete class, so
    /// a point of another type clones with a null Tag. Only the Tag reference is copied, not the
    /// object.
    /// </summary>
    internal static ChartSeriePoint CloneChartSeriePoint(IChartSeriePoint p)
    {
      return new ChartSeriePoint
      {
        XValue = p.XValue, YValue = p.YValue, Color = p.Color, PointState = p.PointState, Description = p.Description,
        TextAlignment = p.TextAlignment, Marker = p.Marker, ElementType = p.ElementType, Tag = (p as ChartSeriePoint)?.Tag
      };
    }
  }
}
