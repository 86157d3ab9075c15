/*
 * Tests the profile chart library through its factories: bands are stacked, drawn to bitmaps, and
 * then driven with synthetic mouse moves, clicks, drags, zooms and value edits. A shared helper
 * builds a procedure holding one series from x, y pairs, and a second one makes a 601-pixel chart
 * with an elevation polyline band and a state bar band, both spanning progressives 0 to 600. The
 * last test hosts the WinForms control in a form and calls its protected mouse handlers through
 * reflection.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text;
using System.Windows.Forms;
using Quatania.CDChartControl;
using Quatania.CDChartElements;
using Quatania.CDChartGDI;
using Xunit;

namespace Quatania.Tests
{
  public class Part016Tests
  {
    /// <summary>
    /// Builds one procedure with one series whose name and code are both nome, with a point for
    /// each x, y pair in order.
    /// </summary>
    internal static IChartProcedure Procedura(string nome, CDChartType tipo, params double[] xy)
    {
      IChartProcedure p = ChartElementFactory.CreateChartProcedure();
      p.Name = nome;
      p.ChartType = tipo;
      IChartSerie s = ChartElementFactory.CreateChartSerie();
      s.Name = s.Code = nome;
      for (int i = 0; i < xy.Length; i += 2)
      {
        IChartSeriePoint pt = ChartElementFactory.CreateChartSeriePoint();
        pt.XValue = xy[i];
        pt.YValue = xy[i + 1];
        s.AddPoint(pt);
      }
      p.AddChartSerie(s);
      return p;
    }

    // a chart 601 px wide over progressives 0..600: one pixel a metre
    private static IChart Grafico(out IChartProcedure quote, out IChartProcedure stati)
    {
      IChart chart = ChartFactoryClass.GetFactory().GetChart();
      chart.Dimension(400, 601);
      quote = Procedura("Quote", CDChartType.Polyline, 0, 10, 200, 30, 400, 20, 600, 10);
      // A bar band with all Y values 0, so its two runs cover 0–300 and 300–600.
      stati = Procedura("Stati", CDChartType.Bar, 0, 0, 300, 0, 600, 0);
      chart.AddChartBand(quote);
      chart.AddChartBand(stati);
      using (Bitmap b = new Bitmap(601, 400))
      using (Graphics g = Graphics.FromImage(b))
        chart.Draw(g);
      return chart;
    }

    // i pixel della colonna 150 con la progressiva corrente in prog
    private static string Colonna(IChart chart, double prog)
    {
      // Sets the current progressive before drawing, so each call redraws with the marker in the
      // new place.
      chart.CurrentProg = prog;
      StringBuilder pixel = new StringBuilder();
      using (Bitmap b = new Bitmap(601, 400))
      {
        using (Graphics g = Graphics.FromImage(b))
        {
          g.SetClip(new Rectangle(0, 0, 601, 400));
          chart.Draw(g);
        }
        // The whole of pixel column 150 becomes one string, so two renderings can be compared by
        // equality.
        for (int y = 0; y < 400; y++)
          pixel.Append(b.GetPixel(150, y).ToArgb()).Append(',');
      }
      return pixel.ToString();
    }

    [Fact]
    public void LeBandeSiImpilanoSulleProgressiveEDisegnanoLaProgressivaCorrente()
    {
      IChart chart = Grafico(out IChartProcedure quote, out IChartProcedure stati);
      Assert.Equal(2, chart.Count);
      Assert.Equal(0f, chart.GetFirstProg());
      Assert.Equal(600f, chart.GetDataWidth());
      // A current progressive of 150 changes column 150, while 0 and 500 leave it the same.
      Assert.NotEqual(Colonna(chart, 0), Colonna(chart, 150));
      Assert.Equal(Colonna(chart, 0), Colonna(chart, 500));
      // il clic risponde la progressiva e la banda sotto il mouse
      IChartProcedure proc = null;
      int posizione = -1;
      // One pixel per metre, so x = 450 returns progressive 450, and y = 300 falls on the second
      // band.
      Assert.Equal(450f, chart.MouseUp(new Point(450, 300), false, false, ref proc, ref posizione));
      Assert.Same(stati, proc);
      Assert.Equal(1, posizione);
      Assert.IsType<PolylineChartBand>(ChartBandFactoryClass.GetFactory().GetChartBand(quote));
      // il tooltip della banda a stati dice lo stato del tratto
      StringBuilder tip = new StringBuilder();
      // Moves down column 450 until the tooltip names a state.
      for (int y = 200; y < 400 && !tip.ToString().Contains("Stato"); y++)
        chart.MouseMove(new Point(450, y), false, false, false, false, false, tip);
      Assert.Equal("[Prog: 450,000] - [Stato: Valido]", tip.ToString());
    }

    [Fact]
    public void IlTastoCentraleScorreEloZoomRestringeLaFinestra()
    {
      IChart chart = Grafico(out _, out _);
      int ridisegni = 0;
      chart.SetInvalidateHandler(() => ridisegni++);
      // The second argument is the middle button; the drag from 300 to 250 moves the window 50 m
      // forward and asks for one redraw.
      chart.MouseMove(new Point(300, 100), false, true, false, false, false, new StringBuilder());
      chart.MouseMove(new Point(250, 100), false, true, false, false, false, new StringBuilder());
      Assert.Equal(50, chart.IniVisibleProg, 6);
      Assert.Equal(1, ridisegni);
      chart.ScaleFactor(2);
      // Factor 2 halves the visible 600 m to 300 m from the start of 50, so the window ends at
      // 350.
      Assert.Equal(350, chart.GetEndVisibleProg(), 0);
      chart.ZoomAll();
      Assert.Equal(0, chart.IniVisibleProg);
      Assert.Equal(600, chart.GetEndVisibleProg(), 0);
    }

    [Fact]
    public void IlPuntoSottoIlMouseSiMostraESiTrascina()
    {
      IChart chart = Grafico(out IChartProcedure quote, out _);
      int ridisegni = 0;
      ChartEventArgs fine = null;
      chart.SetInvalidateHandler(() => ridisegni++);
      chart.SetEndModifyValueHandler(e => fine = e);
      StringBuilder tip = new StringBuilder();
      // cerca la riga del punto (200, 30): il suo grip si accende entro 5 pixel
      int y = 0;
      // Moves down column 200 until a grip lights up and asks for a redraw; y ends one row past
      // that row.
      for (y = 0; y < 400 && ridisegni == 0; y++)
        chart.MouseMove(new Point(200, y), false, false, false, false, false, tip);
      Assert.True(ridisegni > 0);
      Assert.StartsWith("[Prog: 200,000] - [Valore: ", tip.ToString());
      // The left button is down while moving 10 px right and 8 px up, so the point moves to 210
      // with a higher value.
      chart.MouseMove(new Point(210, y - 8), true, false, false, false, false, tip);
      // quote and y are passed by ref only because MouseUp needs ref arguments; the value it
      // returns is not checked.
      chart.MouseUp(new Point(210, y - 8), false, false, ref quote, ref y);
      Assert.Equal(210, quote[0][1].XValue, 0);
      Assert.True(quote[0][1].YValue > 30);
      Assert.Same(quote[0][1], fine.Point);
      Assert.Equal((float)quote[0][1].YValue, fine.NewValue.Y);
    }

    [Fact]
    public void UnValoreRifiutatoChiudeLaModificaDelPunto()
    {
      IChart chart = Grafico(out IChartProcedure quote, out IChartProcedure stati);
      int ridisegni = 0;
      chart.SetInvalidateHandler(() => ridisegni++);
      int y;
      for (y = 0; y < 400 && ridisegni == 0; y++)
        chart.MouseMove(new Point(300, y), false, false, false, false, false, new StringBuilder());
      // y is one row past the first redraw, still within the grip's reach, so the double click
      // opens the state point at 300 for editing.
      chart.MouseDoubleClick(new Point(300, y));
      // oltre il punto seguente: rifiutato
      chart.UpdateValue(700, true);
      for (y = 0, ridisegni = 0; y < 400 && ridisegni == 0; y++)
        chart.MouseMove(new Point(200, y), false, false, false, false, false, new StringBuilder());
      chart.MouseDoubleClick(new Point(200, y));
      // Passing false ends this edit without writing a value, so the 250 that follows has no point
      // to apply to.
      chart.UpdateValue(0, false);
      // il valore dopo appartiene a un'altra modifica
      chart.UpdateValue(250, true);
      Assert.Equal(300, stati[0][1].XValue);
      Assert.Equal(30, quote[0][1].YValue);
      // la quota di un punto non ha i limiti delle progressive dei vicini
      chart = Grafico(out quote, out _);
      chart.SetInvalidateHandler(() => ridisegni++);
      for (y = 0, ridisegni = 0; y < 400 && ridisegni == 0; y++)
        chart.MouseMove(new Point(200, y), false, false, false, false, false, new StringBuilder());
      chart.MouseDoubleClick(new Point(200, y));
      // The neighbours' progressives are 0 and 400, yet a height of 450 is kept.
      chart.UpdateValue(450, true);
      Assert.Equal(450, quote[0][1].YValue);
    }

    [Fact]
    public void UnaSerieNascostaNonTieneLaSuaRigaNelleBarre()
    {
      IChart chart = ChartFactoryClass.GetFactory().GetChart();
      chart.Dimension(400, 601);
      IChartProcedure stati = Procedura("Nascosta", CDChartType.Bar, 0, 0, 600, 0);
      ((ChartSerie)stati[0]).IsVisible = false;
      stati.AddChartSerie(Procedura("Seconda", CDChartType.Bar, 0, 0, 600, 0)[0]);
      // The invalid state is what draws the second series' middle run in red at column 300.
      stati[1][1].PointState = ChartPointState.Invalid;
      stati[0][1].Description = "Nascosta";
      stati[1][1].Description = "Seconda";
      chart.AddChartBand(stati);
      var rossi = new System.Collections.Generic.List<int>();
      using (Bitmap b = new Bitmap(601, 400))
      {
        using (Graphics g = Graphics.FromImage(b))
          chart.Draw(g);
        for (int y = 0; y < 400; y++)
          if (b.GetPixel(300, y).ToArgb() == Color.Red.ToArgb())
            rossi.Add(y);
      }
      // il tooltip della seconda serie sta sulle righe disegnate, la nascosta non ne ha
      var sotto = new System.Collections.Generic.List<int>();
      for (int y = 0; y < 400; y++)
      {
        StringBuilder tip = new StringBuilder();
        chart.MouseMove(new Point(300, y), false, false, false, false, false, tip);
        Assert.DoesNotContain("Nascosta", tip.ToString());
        if (tip.ToString().Contains("Seconda"))
          sotto.Add(y);
      }
      Assert.NotEmpty(rossi);
      Assert.All(rossi, y => Assert.Contains(y, sotto));
      // Every red row has the tooltip, and at most one row more than the red ones has it.
      Assert.InRange(sotto.Count, rossi.Count, rossi.Count + 1);
    }

    [Fact]
    public void UnaBandaProgressiveSenzaSerieRestaVuota()
    {
      IChartProcedure prog = Procedura("Progressive", CDChartType.Chainage);
      // Removing the only series leaves the Chainage band with nothing to draw.
      prog.RemoveChartSerie(0);
      using (Bitmap b = new Bitmap(601, 400))
      using (Graphics g = Graphics.FromImage(b))
        Assert.Null(Record.Exception(() => ChartBandFactoryClass.GetFactory().GetChartBand(prog).Draw(g)));
    }

    [Fact]
    public void ITipiDiLineaDiventanoTratteggi()
    {
      Assert.Equal(DashStyle.Dash, ChartUtility.ConvertPenStyle("tratteggiata"));
      Assert.Equal(DashStyle.Dot, ChartUtility.ConvertPenStyle("DOT"));
      // "None" maps to Custom, not to Solid.
      Assert.Equal(DashStyle.Custom, ChartUtility.ConvertPenStyle("None"));
      Assert.Equal(DashStyle.Solid, ChartUtility.ConvertPenStyle("Qualsiasi"));
    }

    [Fact]
    public void IlControlloRiportaZoomEClicAlChiamante()
    {
      using (Form f = new Form { ClientSize = new Size(601, 417) })
      {
        CDChartControl.CDChartControl c = new CDChartControl.CDChartControl { Dock = DockStyle.Fill };
        f.Controls.Add(c);
        f.Show();
        IChartProcedure quote = Procedura("Quote", CDChartType.ChartPolyline, 0, 10, 600, 20);
        c.AddChartBand(quote);
        c.CalculateIniEndProg();
        c.ZoomAll();
        c.Refresh();
        Assert.Equal(600, c.GetLastProg());
        CDChartEventArgs zoom = null, clic = null;
        c.UpdateChartData += (s, e) => zoom = e;
        c.MouseProgChanged += (s, e) => clic = e;
        c.GetType().GetMethod("OnMouseWheel", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
          .Invoke(c, new object[] { new MouseEventArgs(MouseButtons.None, 0, 10, 10, 120) });
        // One wheel notch, a delta of 120, reports a zoom of 1.25.
        Assert.Equal(1.25, zoom.NewValue);
        c.GetType().GetMethod("OnMouseUp", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
          .Invoke(c, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 300, 200, 0) });
        Assert.Same(quote, clic.Procedure);
        Assert.Equal(0, clic.BandPosition);
        // After the 1.25 zoom the 601-pixel width shows 600 / 1.25 = 480 m, so pixel 300 from a
        // start at 0 lands on 240.
        Assert.Equal(240, clic.Position, 0);

        // doppio clic su un punto: il valore scritto resta dopo il rilascio del tasto
        c.Clear();
        quote = Procedura("Quote", CDChartType.ChartPolyline, 0, 10, 240, 15, 600, 20);
        c.AddChartBand(quote);
        c.ZoomAll();
        c.Refresh();
        bool ridisegno = false;
        c.Invalidated += (s, e) => ridisegno = true;
        // A local helper that finds the control's protected mouse handlers by name.
        System.Reflection.MethodInfo mouse(string nome) => c.GetType().GetMethod(nome, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
        int y;
        // Moves down column 300 until the control invalidates, which shows a point is under the
        // mouse.
        for (y = 0; y < 400 && !ridisegno; y++)
          mouse("OnMouseMove").Invoke(c, new object[] { new MouseEventArgs(MouseButtons.None, 0, 300, y, 0) });
        // Registers a handler for the dialog titled "Nuovo valore" that the double click opens; it
        // types 35 and accepts it.
        Bim.AllApertura(x => x.Text == "Nuovo valore", d => { d.Controls["valore"].Text = "35"; ((Button)d.AcceptButton).PerformClick(); });
        mouse("OnMouseDoubleClick").Invoke(c, new object[] { new MouseEventArgs(MouseButtons.Left, 2, 300, y, 0) });
        // A mouse-up after the edit must not undo the value written through the dialog.
        mouse("OnMouseUp").Invoke(c, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 300, y, 0) });
        Assert.Equal(35, quote[0][1].YValue);
      }
    }
  }
}
