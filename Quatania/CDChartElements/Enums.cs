namespace Quatania.CDChartElements
{
  // Parts 016, 017 and 020 name the same values in different words: names with one value are
  // aliases. The order within one value makes ToString give the name that is compared with it:
  // 017's in CDChartType (its property grid), the bar band's in ChartPointState (its tooltip).

  /// <summary>Kind of band that draws a procedure.</summary>
  public enum CDChartType
  {
    NoChartType = 0,
    ChartPolyline = 1,
    Polyline = 1,
    Dimensional = 1,
    CD_CHART_B = 1,
    Bar = 2,
    ChartBarOrizR = 2,
    Dinamic = 2,
    StatusSerie = 2,
    Tangent = 3,
    Chainage = 4,
    ChartProgressive = 4,
    PolylineRef = 5,
    Hectometer = 6,
    ChartHectMetriche = 6,
    Info = 7,
    ChartTangentTrans = 8,
    TangentTransition = 8,
    ChartCake = 9,
    Cake = 9,
    Histogram = 10,
    ChartHistogram = 10,
    Draw2D = 11,
    ChartNumericValue = 12,
    NumericValue = 12,
    CDInvisible = 13,
  }

  /// <summary>State of a point: Off/On/Error in the data grid, Valid/Invalid/Deprecated in bars, the
  /// CPS_ values of the logical operations, Normal/Dummy/Magnetic in polylines.</summary>
  public enum ChartPointState
  {
    Off = 0,
    Normal = 0,
    normalPoint = 0,
    Valid = 0,
    CPS_FALSE = 0,
    On = 1,
    CPS_TRUE = 1,
    Invalid = 1,
    Error = 2,
    Deprecated = 2,
    CPS_NODATA = 2,
    Undefined = 3,
    DontVisualize = 3,
    CPS_UNKNOWN = 3,
    Dummy = 4,
    Magnetic = 5,
  }

  public enum ChartTextStyle
  {
    Horizontal = 0,
    Vertical = 1,
    OutVertical = 2,
    Matched = 3,
  }

  public enum ChartTextAlignment
  {
    TextCenter = 0,
    TextCenterTop = 1,
    TextCenterBottom = 2,
    TextLeft = 3,
    TextLeftTop = 4,
    TextLeftBottom = 5,
    TextRight = 6,
    TextRightTop = 7,
    TextRightBottom = 8,
    Center = TextCenter,
    Up = TextCenterTop,
    Down = TextCenterBottom,
    CenterLeft = TextLeft,
    UpLeft = TextLeftTop,
    DownLeft = TextLeftBottom,
    CenterRight = TextRight,
    UpRight = TextRightTop,
    DownRight = TextRightBottom,
  }

  public enum CDPointMarker
  {
    None = 0,
    Asterisk = 1,
    Dot = 2,
    Pin = 3,
    Square = 4,
    Triangle = 5,
    CD_POINT_MARKER_CIRCLE = Dot,
    CD_POINT_MARKER_SQUARE = Square,
  }

  /// <summary>Element of a vertical alignment: straight (Arc), convex (Corner, Corner3) or concave
  /// (Corner2, Corner4) curve.</summary>
  public enum ElementType
  {
    NORMAL = 0,
    TANGENT = 1,
    CONVEX_CIRCULAR = 2,
    CONCAVE_CIRCULAR = 3,
    CONVEX_PARABOLIC = 4,
    CONCAVE_PARABOLIC = 5,
    Arc = TANGENT,
    Corner = CONVEX_CIRCULAR,
    Corner2 = CONCAVE_CIRCULAR,
    Corner3 = CONVEX_PARABOLIC,
    Corner4 = CONCAVE_PARABOLIC,
  }
}
