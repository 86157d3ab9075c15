/*
 * Tests for the chart and style layer. They cover series operations (logical AND and lower/upper
 * envelopes), saving a style and reloading it against a host procedure group, the table and
 * property grids wired to series and procedures, dock layout persistence, and the series colour
 * round trip through the host. Serie, Stati and Punti build and flatten series so assertions can
 * compare plain arrays. The reload test needs a fixed order: the group is registered first, then
 * the styles folder and file name are set, and only then the loaded style is read. The dock and
 * style tests share fixed temp paths and overwrite them on each run.
 */
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
using Quatania.CDChartElements;
using Quatania.CDStyle;
using Quatania.GenericDatoMgd;
using Quatania.GenericForms;
using Xunit;

namespace Quatania.Tests
{
  public class Part017Tests
  {
    /// <summary>
    /// Fake host group handed to CDStyleControl. Its GroupName is what the saved series are tagged
    /// with, so on reload they can be matched back to the procedures in Lista; the derived code at
    /// the end of the reload test shows that name in parentheses.
    /// </summary>
    private class Gruppo : IChartProcedureGroup
    {
      /// <summary>
      /// Public so tests fill it directly; Procedures and the enumerator both expose this same
      /// list.
      /// </summary>
      public List<IChartProcedure> Lista = new List<IChartProcedure>();
      public string Name { get { return "Stato attuale"; } }
      public string GroupName { get { return "Scenario Corrente"; } }
      public IEnumerable Procedures { get { return Lista; } }
      public IEnumerator GetEnumerator() { return Lista.GetEnumerator(); }
    }

    /// <summary>
    /// Returns the first series of a polyline procedure built by Part016Tests.Procedura, with xy
    /// read as flat x,y pairs. Stati calls it with no coordinates and appends its own points.
    /// </summary>
    private static IChartSerie Serie(string codice, params double[] xy)
    {
      return Part016Tests.Procedura(codice, CDChartType.Polyline, xy)[0];
    }

    /// <summary>
    /// xs alternates a boxed x value and a ChartPointState. The unboxing cast needs a real double,
    /// which is why callers write 0.0 rather than 0: a boxed int throws InvalidCastException. An
    /// odd-length xs indexes past the end on the last pair.
    /// </summary>
    private static IChartSerie Stati(string codice, params object[] xs)
    {
      IChartSerie s = Serie(codice);
      for (int i = 0; i < xs.Length; i += 2)
      {
        IChartSeriePoint p = ChartElementFactory.CreateChartSeriePoint();
        p.XValue = (double)xs[i];
        p.PointState = (ChartPointState)xs[i + 1];
        s.AddPoint(p);
      }
      return s;
    }

    /// <summary>
    /// Flattens to [x0, y0, x1, y1, ...], rounded to 3 decimals so computed crossings such as 12.5
    /// compare exactly with literals.
    /// </summary>
    private static double[] Punti(IChartSerie s)
    {
      return Enumerable.Range(0, s.Count()).SelectMany(i => new[] { s[i].XValue, s[i].YValue }).Select(v => System.Math.Round(v, 3)).ToArray();
    }

    [Fact]
    public void LaAndLogicaVaVeraDoveUnaSerieLoE()
    {
      // a is TRUE only at 100 and b only at 150; the merged result has the union of x values 0,
      // 100, 150 and 200.
      IChartSerie a = Stati("S1", 0.0, ChartPointState.CPS_FALSE, 100.0, ChartPointState.CPS_TRUE, 200.0, ChartPointState.CPS_FALSE);
      IChartSerie b = Stati("S2", 0.0, ChartPointState.CPS_FALSE, 150.0, ChartPointState.CPS_TRUE, 200.0, ChartPointState.CPS_FALSE);
      b.GroupName = "G";
      IChartSerie and = SerieOperation.LogicAnd(new List<IChartSerie> { a, b });
      // The code is "#LAND" followed by "#" and each input code in list order; a set GroupName is
      // appended in parentheses, as with "(G)" on b.
      Assert.Equal("#LAND#S1#S2(G)", and.Code);
      Assert.Equal(new[] { 0.0, 100, 150, 200 }, Enumerable.Range(0, and.Count()).Select(i => and[i].XValue));
      Assert.Equal(new[] { ChartPointState.CPS_FALSE, ChartPointState.CPS_TRUE, ChartPointState.CPS_TRUE, ChartPointState.CPS_FALSE },
        Enumerable.Range(0, and.Count()).Select(i => and[i].PointState).ToArray());
      Assert.Equal(Color.Red.ToArgb(), and[1].Color.ToArgb());
      // Duplicate inputs are not collapsed: a listed twice appears twice in the code.
      Assert.Equal("#LAND#S1#S2(G)#S1", SerieOperation.LogicAnd(new List<IChartSerie> { a, b, a }).Code);
    }

    [Fact]
    public void GliInviluppiSeguonoIlMinimoEIlMassimoDelleSerie()
    {
      // A rises 10→20→10 and B falls 15→5→15, so they cross once on each half.
      IChartSerie a = Serie("A", 0, 10, 100, 20, 200, 10);
      IChartSerie b = Serie("B", 0, 15, 100, 5, 200, 15);
      IChartSerie min = SerieOperation.SearchULSerie(new List<IChartSerie> { a, b }, true);
      Assert.Equal("#LLIMIT#A#B", min.Code);
      Assert.Equal("#LLIMIT#A#B#A", SerieOperation.SearchULSerie(new List<IChartSerie> { a, b, a }, true).Code);
      // On 0..100, A = 10 + 0.1x and B = 15 − 0.1x meet at x 25, y 12.5. On 100..200, A = 20 −
      // 0.1t and B = 5 + 0.1t meet at t 75, so x 175. The lower envelope takes A, then B through
      // its minimum at (100, 5), then A again.
      Assert.Equal(new[] { 0, 10, 25, 12.5, 100, 5, 175, 12.5, 200, 10 }, Punti(min));
      IChartSerie max = SerieOperation.SearchULSerie(new List<IChartSerie> { a, b }, false);
      Assert.Equal(new[] { 0, 15, 25, 12.5, 100, 20, 175, 12.5, 200, 15 }, Punti(max));
      // An envelope needs at least two series; one series gives null.
      Assert.Null(SerieOperation.SearchULSerie(new List<IChartSerie> { a }, true));
    }

    [Fact]
    public void UnoStileSalvatoSiRicaricaConLeSerieRiagganciateEQuelleDerivateRicalcolate()
    {
      Gruppo g = new Gruppo();
      IChartProcedure quote = ChartElementFactory.CreateChartProcedure();
      quote.Name = "Quote";
      quote.ChartType = CDChartType.Dimensional;
      quote.AddChartSerie(Serie("A", 0, 10, 100, 20, 200, 10));
      quote.AddChartSerie(Serie("B", 0, 15, 100, 5, 200, 15));
      g.Lista.Add(quote);
      // lo stile come lo compone l'editor: copia della procedura, serie col loro gruppo, una serie derivata
      IChartStyle stile = ChartElementFactory.CreateChartStyle();
      stile.Name = "Prova";
      // The style holds a clone, so changes to the copy (group tags, colour, derived series) do
      // not touch the host procedure.
      IChartProcedure copia = ChartElementFactory.CloneChartProcedure(quote);
      for (int i = 0; i < copia.Count(); i++)
        copia[i].GroupName = g.GroupName;
      // The colour is set only on the copy, so it can only come back from the saved file.
      copia[0].SerieColor = Color.FromArgb(1, 2, 3);
      // Built from the copy's series, so its inputs carry the group name and its code reflects
      // that.
      IChartSerie minimo = SerieOperation.SearchULSerie(new List<IChartSerie> { copia[0], copia[1] }, true);
      minimo.Name = "Minimo";
      copia.AddChartSerie(minimo);
      stile.AddBand(copia);
      // Ends with a separator because the file path below is built by plain concatenation and the
      // same string is later used as StylesPath.
      string dir = Path.Combine(Path.GetTempPath(), "stili017") + Path.DirectorySeparatorChar;
      Directory.CreateDirectory(dir);
      // Serialized as the concrete ChartStyle type, the same type the editor has to read back.
      using (StreamWriter w = new StreamWriter(dir + "Prova.xml"))
        new XmlSerializer(typeof(ChartStyle)).Serialize(w, stile);

      // i dati dell'host cambiano dopo il salvataggio
      quote[1][1].YValue = 0;
      string[] persi = null;
      using (CDStyleControl editor = new CDStyleControl())
      {
        editor.AddProceduresGroup(g);
        // persi stays null unless the editor reports unmatched groups; the final assertion expects
        // none.
        editor.MissedGroups += (s, gruppi) => persi = gruppi.ToArray();
        editor.StylesPath = dir;
        // Setting the file name after StylesPath loads dir + "Prova.xml".
        editor.CurrentStyleFileName = "Prova";
        IChartProcedure letta = editor.CurrentStyle.Procedures.Single();
        Assert.Equal("Prova", editor.CurrentStyle.Name);
        Assert.Equal(new[] { "A", "B", "Minimo" }, Enumerable.Range(0, 3).Select(i => letta[i].Name));
        Assert.Equal(Color.FromArgb(1, 2, 3).ToArgb(), letta[0].SerieColor.ToArgb());
        // B reads the host's new value 0, not the saved 5, yet it is a separate object from the
        // host series.
        Assert.Equal(0, letta[1][1].YValue);
        Assert.NotSame(quote[1], letta[1]);
        // The envelope is recomputed from the new B (15→0→15): 10 + 0.1x = 15 − 0.15x gives x 20,
        // y 12; 20 − 0.1t = 0.15t gives t 80, so x 180, y 12.
        Assert.Equal(new double[] { 0, 10, 20, 12, 100, 0, 180, 12, 200, 10 }, Punti(letta[2]));
        Assert.Equal("#LLIMIT#A(Scenario Corrente)#B(Scenario Corrente)", letta[2].Code);
        // FirstProg and LastProg span the x range of the loaded series, 0 to 200.
        Assert.Equal(0, editor.CurrentStyle.FirstProg);
        Assert.Equal(200, editor.CurrentStyle.LastProg);
      }
      Assert.Null(persi);
    }

    [Fact]
    public void LaModificaInTabellaArrivaAlGraficoEIlPuntoScelto()
    {
      IChartProcedure quote = Part016Tests.Procedura("Quote", CDChartType.Polyline, 0, 10, 100, 20);
      IChartProcedure altre = Part016Tests.Procedura("Altre", CDChartType.Polyline, 50, 1, 100, 2);
      using (FormTable f = new FormTable())
      {
        f.Show();
        f.UpdateData(new[] { quote, altre });
        IChartSeriePoint scelto = null;
        double prog = -1;
        f.OnSeriePointSelected += p => scelto = p;
        f.OnSeriePointProgSelected += p => prog = p;
        DataGridView g = (DataGridView)f.Controls.Find("griglia", true)[0];
        // Rows are the union of x values from both procedures: 0, 50 and 100.
        Assert.Equal(3, g.Rows.Count);
        // Quote has no point at x 50, so its cell in that row is empty, not zero.
        Assert.Equal("", g.Rows[1].Cells[1].Value);
        // Row 2 is x 100 and column 1 is Quote; the value is written as a culture-formatted string
        // and parsed back into the series point.
        g.Rows[2].Cells[1].Value = 25.5.ToString();
        Assert.Equal(25.5, quote[0][1].YValue, 3);
        // Moving the current cell to Altre's column at x 100 raises both selection events: the
        // point itself and its progressive 100.
        g.CurrentCell = g.Rows[2].Cells[2];
        Assert.Same(altre[0][1], scelto);
        Assert.Equal(100, prog);
        // Progressive 48 selects row 1, the x 50 row.
        f.SelectElement(48);
        Assert.Equal(1, g.CurrentCell.RowIndex);
      }
    }

    [Fact]
    public void GliStatiInTabellaSeguonoIlGraficoELaSpuntaCambiaSoloIlSuoTratto()
    {
      IChartProcedure verifiche = Part016Tests.Procedura("Verifiche", CDChartType.StatusSerie);
      // Removes the series the helper created, leaving only the two status series.
      verifiche.RemoveChartSerie(0);
      ChartPointState v = ChartPointState.Valid, i = ChartPointState.Invalid;
      IChartSerie arr = Stati("VIS_ARR", 0.0, v, 150.0, i, 320.0, v, 450.0, i, 600.0, v);
      verifiche.AddChartSerie(arr);
      verifiche.AddChartSerie(Stati("VIS_SOR", 0.0, v, 90.0, i, 260.0, v, 500.0, i, 600.0, v));
      using (FormTable f = new FormTable())
      {
        f.Show();
        f.UpdateData(new[] { verifiche });
        DataGridView g = (DataGridView)f.Controls.Find("griglia", true)[0];
        // righe 0 90 150 260 320 450 500 600: fra due punti vale lo stato del punto seguente
        Assert.Equal(new object[] { false, true, true, false, false, true, false, false }, g.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[1].Value));
        // Row 4 is x 320 in VIS_ARR's column, unticked because its point is valid.
        g.Rows[4].Cells[1].Value = true;
        // Ticking 320 inserts a valid point at 260, the previous row, turns 320 invalid and adds a
        // valid duplicate at 320. Only the 260..320 stretch changes; every other point keeps its
        // state.
        Assert.Equal("0V 150I 260V 320I 320V 450I 600V", string.Join(" ", Enumerable.Range(0, arr.Count()).Select(k => arr[k].XValue + (arr[k].PointState == v ? "V" : "I"))));
      }
    }

    [Fact]
    public void LeProprietaDellaProceduraSiLeggonoESiScrivonoNellaGriglia()
    {
      IChartProcedure quote = Part016Tests.Procedura("Quote", CDChartType.Polyline, 0, 10);
      using (FormProperty f = new FormProperty(new List<string>(), new List<string>()))
      {
        f.Show();
        int modifiche = 0;
        f.OnPropertyChanged += () => modifiche++;
        f.SetProcedureProperty(quote);
        DataGridView g = (DataGridView)f.Controls.Find("griglia", true)[0];
        // Rows are found by their Italian label in column 0; First throws if the label is missing.
        DataGridViewRow tipo = g.Rows.Cast<DataGridViewRow>().First(r => (string)r.Cells[0].Value == "Tipo di grafico");
        Assert.Equal("Polilinea", tipo.Cells[1].Value);
        // Writing the label "Barre" sets the procedure to CDChartType.Bar; the cell keeps the
        // label, and exactly one change event is raised.
        tipo.Cells[1].Value = "Barre";
        Assert.Equal(CDChartType.Bar, quote.ChartType);
        Assert.Equal("Barre", tipo.Cells[1].Value);
        Assert.Equal(1, modifiche);
      }
    }

    [Fact]
    public void LaDisposizioneDeiPannelliSiSalvaESiRilegge()
    {
      string file = Path.Combine(Path.GetTempPath(), "layout017.xml");
      // The file is deleted first, so the first LoadState falls back to the default layout with
      // five visible panels.
      File.Delete(file);
      using (CDStyleControl editor = new CDStyleControl())
      {
        editor.LoadState(file);
        Quatania.CDDockLibrary.DockPanel pannello = editor.Controls.OfType<Quatania.CDDockLibrary.DockPanel>().Single();
        Assert.Equal(5, pannello.Contents.Count(c => !c.IsHidden));
        // Two changes are saved: the table docked right and the chart hidden.
        pannello.Contents.OfType<FormTable>().Single().DockState = Quatania.CDDockLibrary.DockState.DockRight;
        pannello.Contents.OfType<FormGraphic>().Single().Hide();
        editor.SaveState(file);
      }
      using (CDStyleControl editor = new CDStyleControl())
      {
        editor.LoadState(file);
        Quatania.CDDockLibrary.DockPanel pannello = editor.Controls.OfType<Quatania.CDDockLibrary.DockPanel>().Single();
        Assert.Equal(Quatania.CDDockLibrary.DockState.DockRight, pannello.Contents.OfType<FormTable>().Single().DockState);
        Assert.True(pannello.Contents.OfType<FormGraphic>().Single().IsHidden);
        // FormStyle was not touched and stays docked left, as in the default layout.
        Assert.Equal(Quatania.CDDockLibrary.DockState.DockLeft, pannello.Contents.OfType<FormStyle>().Single().DockState);
      }
    }

    [Fact]
    public void IlColoreDellaSerieVaAllOspiteETornaNellaSerie()
    {
      IChartSerie serie = Serie("A", 0, 1);
      serie.SerieColor = Color.FromArgb(1, 2, 3);
      using (FormProperty f = new FormProperty(new List<string>(), new List<string>()))
      {
        f.Show();
        string chiesto = null;
        f.OnColorChanged += e => { chiesto = e.RGBColor; e.RGBColor = "10,20,30"; };
        f.SetSerieProperty(new List<string> { "Continuous" }, serie);
        DataGridView g = (DataGridView)f.Controls.Find("griglia", true)[0];
        // The colour row is the only one whose value cell is a button.
        int riga = g.Rows.Cast<DataGridViewRow>().First(r => r.Cells[1] is DataGridViewButtonCell).Index;
        // OnCellContentClick is protected, so reflection stands in for a real click on the button
        // cell.
        typeof(DataGridView).GetMethod("OnCellContentClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
          .Invoke(g, new object[] { new DataGridViewCellEventArgs(1, riga) });
        // The host receives the current colour as the string "(0),1,2,3"; whatever the handler
        // writes back ("10,20,30") becomes the new series colour.
        Assert.Equal("(0),1,2,3", chiesto);
        Assert.Equal(Color.FromArgb(10, 20, 30).ToArgb(), serie.SerieColor.ToArgb());
      }
    }
  }
}
