/*
 * A WinForms control that wraps an IChart from the chart factory and forwards its size, painting,
 * mouse, wheel and menu input to it. It keeps a horizontal scroll bar in step with the chart's
 * visible progressive range and raises events for the visible limits, the zoom scale, the label
 * toggle, the clicked progressive and the end of a value edit. Property setters push values into
 * the chart at once. AddChartBand reapplies every stored setting and handler, so colours and fonts
 * kept only here reach the chart when a band is added. UpdateScroll recomputes the bar from the
 * chart after each change of range, scale or visible start.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Quatania.CDChartElements;
using Quatania.CDChartGDI;
using Quatania.CDTranslatorMgd;

namespace Quatania.CDChartControl
{
  /// <summary>
  /// Control showing a band chart (Chart of Quatania.CDChartGDI): the scroll bar and the middle
  /// button scroll it, the wheel zooms, the mouse shows the values of the points in a tooltip and
  /// drags the editable ones, a click sets the current progressive, a double click on a point asks
  /// its new value; the menu shows all or toggles the labels.
  /// </summary>
  public class CDChartControl : UserControl
  {
    public delegate void LimitsChangedDelegate(object sender, CDChartEventArgs e);
    public delegate void MouseProgDelegate(object sender, CDChartEventArgs e);
    public delegate void UpdateChartDelegate(object sender, CDChartEventArgs e);
    public delegate void LabelsChartDelegate(object sender, CDChartEventArgs e);
    public delegate void NewValueCompleteDelegate(object sender, CDChartEventArgs e);

    public event LimitsChangedDelegate LimitsChanged;
    public event MouseProgDelegate MouseProgChanged;
    public event UpdateChartDelegate UpdateChartData;
    public event LabelsChartDelegate UpdateChartLabels;
    public event NewValueCompleteDelegate NewValueComplete;

    /// <summary>
    /// All drawing and hit-testing happen in this chart object. The control keeps copies of its
    /// settings so they can be reapplied to it.
    /// </summary>
    private readonly IChart _chart = ChartFactoryClass.GetFactory().GetChart();
    private readonly HScrollBar _scroll = new HScrollBar { Dock = DockStyle.Bottom };
    private readonly ToolTip _toolTip = new ToolTip();
    private readonly IDizionarioMgd _diz = IDizionarioFactoryMgd.getFactory().getDizionario("CDChartGDI.dll");
    /// <summary>
    /// _iniProg and _endProg are the full range used to size the scroll bar. _scale mirrors the
    /// factor last given to the chart and starts at 1.
    /// </summary>
    private double _iniProg, _endProg, _currentProg, _scale = 1;
    private string _title = "", _tipText = "";
    private Font _titleFont = new Font("Verdana", 9.75f);
    private Color _chartColor = Color.White;
    /// <summary>
    /// _doubleClick is set by OnMouseDoubleClick and cleared by the next left-button OnMouseUp.
    /// </summary>
    private bool _legend, _toolTipOn = true, _resizeChart = true, _doubleClick;
    private int _legendWidth;

    public CDChartControl()
    {
      DoubleBuffered = true;
      Controls.Add(_scroll);
      _scroll.Scroll += (s, e) =>
      {
        // The bar's value is used directly as the first visible progressive, because UpdateScroll
        // sets the bar's range in progressive units, rounded to whole numbers.
        _chart.IniVisibleProg = _scroll.Value;
        Invalidate();
        SendLimits();
      };
      ContextMenuStrip = new ContextMenuStrip();
      ContextMenuStrip.Items.Add(_diz.TrMsg("Mostra tutto"), null, (s, e) =>
      {
        ZoomAll();
        SendScale();
        SendLimits();
      });
      ContextMenuStrip.Items.Add(_diz.TrMsg("Etichette"), null, (s, e) =>
      {
        _chart.Labels = !_chart.Labels;
        UpdateChartLabels?.Invoke(this, new CDChartEventArgs { Labels = _chart.Labels });
        Invalidate();
      });
      // Items[1] is the labels item because it was added second. Its check mark is read from the
      // chart each time the menu opens.
      ContextMenuStrip.Opening += (s, e) => ((ToolStripMenuItem)ContextMenuStrip.Items[1]).Checked = _chart.Labels;
    }

    #region Properties
    public Color ChartColor { get { return _chartColor; } set { _chartColor = value; _chart.Background = value; } }
    /// <summary>
    /// GridColor, TextColor, CurrentProgColor and ChartFont are only copied into the chart by
    /// AddChartBand, so a change to them takes effect at the next added band.
    /// </summary>
    public Color GridColor { get; set; }
    public Color TextColor { get; set; }
    public Color TitleColor { get; set; }
    public Color CurrentProgColor { get; set; } = Color.Red;
    public Font ChartFont { get; set; } = new Font("Verdana", 6f);
    public Font TitleFont { get { return _titleFont; } set { _titleFont = value; _chart.Title(_titleFont, _title); } }
    public string Title { get { return _title; } set { _title = value ?? ""; _chart.Title(_titleFont, _title); } }
    public bool Legend { get { return _legend; } set { _legend = value; _chart.Legend = value; } }
    public int LegendWidth { get { return _legendWidth; } set { _legendWidth = value; _chart.LegendWidth = value; } }
    public bool ResizeChart { get { return _resizeChart; } set { _resizeChart = value; } }
    public bool ToolTip { get { return _toolTipOn; } set { _toolTipOn = value; } }

    // fattore di zoom
    public double ChartScale
    {
      get { return _scale; }
      set
      {
        // The setter rescales the chart and resyncs the bar, but it neither repaints nor raises
        // events. OnMouseWheel does both.
        _scale = value;
        _chart.ScaleFactor(value);
        UpdateScroll();
      }
    }

    public double IniProg { get { return _iniProg; } set { _iniProg = value; _chart.IniProg = value; UpdateScroll(); } }
    public double EndProg { get { return _endProg; } set { _endProg = value; _chart.EndProg = value; UpdateScroll(); } }
    public double CurrentProg { get { return _currentProg; } set { _currentProg = value; _chart.CurrentProg = value; } }
    public double IniVisibleProg { get { return _chart.IniVisibleProg; } set { _chart.IniVisibleProg = value; UpdateScroll(); } }
    #endregion

    #region Methods
    public void SetStepH(float stepH)
    {
      _chart.StepH = stepH;
    }

    public void UpdateChart()
    {
      UpdateScroll();
      Invalidate();
    }

    public void ZoomAll()
    {
      // _scale is reset without calling ScaleFactor. The chart is resized to the current client
      // area before ZoomAll fits the data to it. No event is raised here; the menu handler sends
      // them.
      _scale = 1;
      Dimension();
      _chart.ZoomAll();
      UpdateChart();
    }

    public void Clear()
    {
      _chart.Clear();
      Invalidate();
    }

    public void AddChartBand(IChartProcedure proc)
    {
      // Dimension runs first, so the new band is laid out at the current control size.
      Dimension();
      _chart.AddChartBand(proc);
      _chart.Background = _chartColor;
      _chart.GridColor = GridColor;
      _chart.TextColor = TextColor;
      _chart.CurrentProgColor = CurrentProgColor;
      _chart.BandFont = ChartFont;
      _chart.Legend = _legend;
      _chart.LegendWidth = _legendWidth;
      _chart.ScaleFactor(_scale);
      // le bande prendono i gestori quando ci sono
      _chart.SetInvalidateHandler(Invalidate);
      _chart.SetEndModifyValueHandler(Chart_EndModifyValue);
      _chart.SetDataRequestHandler(Chart_DataRequest);
      Invalidate();
    }

    // inizio e fine dai dati delle bande
    public void CalculateIniEndProg()
    {
      // Each setter calls UpdateScroll, so the bar is resized twice. The end is taken from
      // GetDataWidth.
      IniProg = _chart.GetFirstProg();
      EndProg = _chart.GetDataWidth();
    }

    public void RemoveChartBand(string procedureName)
    {
      _chart.RemoveChartBand(procedureName);
      Invalidate();
    }

    public void HighlightBand(IChartProcedure proc)
    {
      _chart.HighlightBand(proc);
      Invalidate();
    }

    public double GetLastProg()
    {
      return _chart.GetDataWidth();
    }
    #endregion

    private void Dimension()
    {
      // The height excludes the scroll bar docked at the bottom, which matches the clip set in
      // OnPaint.
      _chart.Dimension(ClientSize.Height - _scroll.Height, ClientSize.Width);
    }

    private void UpdateScroll()
    {
      // Example: with _iniProg 0, _endProg 500 and a visible range of 120 to 220, visibile is 100.
      // That gives Minimum 0, Maximum 500, LargeChange 100, SmallChange 10 and Value 120. A span
      // under 1 is raised to 1 so LargeChange stays positive.
      double visibile = Math.Max(1, _chart.GetEndVisibleProg() - _chart.IniVisibleProg);
      _scroll.Minimum = (int)Math.Floor(Math.Min(_iniProg, _chart.IniVisibleProg));
      _scroll.Maximum = (int)Math.Ceiling(Math.Max(_endProg, _scroll.Minimum + visibile));
      _scroll.LargeChange = (int)Math.Ceiling(visibile);
      _scroll.SmallChange = Math.Max(1, _scroll.LargeChange / 10);
      // Value is clamped into the bar's range, because a ScrollBar throws when Value is set
      // outside Minimum to Maximum.
      _scroll.Value = (int)Math.Max(_scroll.Minimum, Math.Min(_scroll.Maximum, _chart.IniVisibleProg));
    }

    private void SendLimits()
    {
      LimitsChanged?.Invoke(this, new CDChartEventArgs { ProgIni = _chart.IniVisibleProg, ProgEnd = _chart.GetEndVisibleProg() });
    }

    private void SendScale()
    {
      UpdateChartData?.Invoke(this, new CDChartEventArgs { NewValue = _scale });
    }

    private void Chart_EndModifyValue(ChartEventArgs e)
    {
      // Position carries the X of the new value.
      NewValueComplete?.Invoke(this, new CDChartEventArgs { Procedure = e.Procedure, Point = e.Point, NewCoord = e.NewValue, Position = e.NewValue.X });
    }

    // doppio clic su un punto: chiede il nuovo valore e lo passa alle bande
    private void Chart_DataRequest(Point location)
    {
      using (Form f = new Form { Text = _diz.TrMsg("Nuovo valore"), FormBorderStyle = FormBorderStyle.FixedDialog, ClientSize = new Size(200, 60), StartPosition = FormStartPosition.CenterParent, MinimizeBox = false, MaximizeBox = false })
      {
        TextBox valore = new TextBox { Name = "valore", Location = new Point(10, 8), Width = 180 };
        Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(115, 32) };
        f.Controls.AddRange(new Control[] { valore, ok });
        f.AcceptButton = ok;
        // The typed value is valid only when OK was pressed and the text parses with the current
        // culture, where a text such as "1,5" may or may not parse.
        bool valido = f.ShowDialog(this) == DialogResult.OK && double.TryParse(valore.Text, out double v);
        // On cancel or an unparsable text, the chart gets 0 together with false, telling it the
        // value is not to be used.
        _chart.UpdateValue(valido ? double.Parse(valore.Text) : 0, valido);
      }
      Invalidate();
    }

    protected override void OnResize(EventArgs e)
    {
      base.OnResize(e);
      // With ResizeChart off, the chart keeps its previous size, but the control still repaints.
      if (_resizeChart)
      {
        Dimension();
        UpdateScroll();
      }
      Invalidate();
    }

    protected override void OnPaint(PaintEventArgs e)
    {
      base.OnPaint(e);
      // The clip keeps the chart from drawing over the scroll-bar strip.
      e.Graphics.SetClip(new Rectangle(0, 0, ClientSize.Width, ClientSize.Height - _scroll.Height));
      _chart.Draw(e.Graphics);
    }

    protected override void OnMouseDown(MouseEventArgs e)
    {
      base.OnMouseDown(e);
      // Only the left button is forwarded on press. The middle and right buttons reach the chart
      // only through MouseMove.
      if (e.Button == MouseButtons.Left)
        _chart.MouseDown(e.Location, ModifierKeys.HasFlag(Keys.Control), ModifierKeys.HasFlag(Keys.Shift));
    }

    protected override void OnMouseMove(MouseEventArgs e)
    {
      base.OnMouseMove(e);
      StringBuilder testo = new StringBuilder();
      bool middle = e.Button == MouseButtons.Middle;
      // The chart writes the tooltip text into testo. A middle-button drag pans the chart, so the
      // bar is resynced while it moves.
      _chart.MouseMove(e.Location, e.Button == MouseButtons.Left, middle, e.Button == MouseButtons.Right,
        ModifierKeys.HasFlag(Keys.Control), ModifierKeys.HasFlag(Keys.Shift), testo);
      if (middle)
        UpdateScroll();
      // The tooltip is shown again only when its text changes, and an empty text hides it.
      if (_toolTipOn && testo.ToString() != _tipText)
      {
        _tipText = testo.ToString();
        if (_tipText == "")
          _toolTip.Hide(this);
        else
          _toolTip.Show(_tipText, this, e.X + 12, e.Y + 16);
      }
    }

    protected override void OnMouseUp(MouseEventArgs e)
    {
      base.OnMouseUp(e);
      if (e.Button == MouseButtons.Middle)
      {
        // The end of a middle-button pan sends the visible limits once, rather than on every move.
        SendLimits();
        return;
      }
      if (e.Button != MouseButtons.Left)
        return;
      // the release that ends a double click comes after its value was typed: it is no drag
      if (_doubleClick)
      {
        _doubleClick = false;
        return;
      }
      IChartProcedure proc = null;
      int position = 0;
      // MouseUp returns the progressive and fills the band and position through ref. Setting
      // CurrentProg also pushes the value to the chart.
      float prog = _chart.MouseUp(e.Location, ModifierKeys.HasFlag(Keys.Control), ModifierKeys.HasFlag(Keys.Shift), ref proc, ref position);
      CurrentProg = prog;
      Invalidate();
      MouseProgChanged?.Invoke(this, new CDChartEventArgs { Position = prog, Procedure = proc, BandPosition = position });
    }

    protected override void OnMouseDoubleClick(MouseEventArgs e)
    {
      base.OnMouseDoubleClick(e);
      // WinForms raises MouseDoubleClick before the second button release, so this flag is already
      // set when that OnMouseUp runs.
      _doubleClick = e.Button == MouseButtons.Left;
      _chart.MouseDoubleClick(e.Location);
    }

    protected override void OnMouseWheel(MouseEventArgs e)
    {
      base.OnMouseWheel(e);
      // One step per wheel event, whatever the size of Delta. For example, a scale of 1 becomes
      // 1.25 when rolled forward and 0.8 when rolled back.
      ChartScale = e.Delta > 0 ? _scale * 1.25 : _scale / 1.25;
      Invalidate();
      SendScale();
      SendLimits();
    }
  }
}
