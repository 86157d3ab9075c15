/*
 * Builds sample chart data for a 600 m road as one group of procedures. There are state series for
 * visibility, elevation lines, and chainage and hectometre series. Calling it twice with different
 * delta values gives a current scenario and a variant. Delta moves some state changes and lifts
 * the terrain line.
 */
using System;
using System.Drawing;
using Quatania.CDChartElements;

namespace Quatania.Examples.StyleEditor
{
  /// <summary>
  /// Sample data of a 600 m road: visibility checks (state series), elevations (polylines) and the
  /// chainage, for the current scenario and a variant whose values differ by delta.
  /// </summary>
  public static class DatiEsempio
  {
    public static GruppoProcedure Gruppo(string nome, string gruppo, double delta)
    {
      GruppoProcedure g = new GruppoProcedure(nome, gruppo);

      IChartProcedure verifiche = Procedura("Verifiche visibilità", CDChartType.Dinamic);
      // With delta 10 the stopping-sight states change at 0, 160, 320 and 440.
      verifiche.AddChartSerie(Stati("Visibilità arresto", "VIS_ARR", Color.Green, 0, 150 + delta, 320, 450 - delta));
      verifiche.AddChartSerie(Stati("Visibilità sorpasso", "VIS_SOR", Color.Blue, 0, 90, 260 + delta, 500));
      g.Add(verifiche);

      IChartProcedure quote = Procedura("Quote", CDChartType.Dimensional);
      quote.AddChartSerie(Linea("Quota terreno", "Q_TER", Color.Brown, x => 120 + 6 * Math.Sin(x / 60) + delta / 20));
      quote.AddChartSerie(Linea("Quota progetto", "Q_PRO", Color.Red, x => 118 + x / 100));
      quote.AddChartSerie(Linea("Quota falda", "Q_FAL", Color.Blue, x => 114 + 3 * Math.Cos(x / 90)));
      g.Add(quote);

      IChartProcedure prog = Procedura("Progressive", CDChartType.Chainage);
      // The chainage and hectometre series are constant zero lines over the same 25 m stations.
      prog.AddChartSerie(Linea("Sezioni", "SEZ", Color.Black, x => 0));
      g.Add(prog);

      IChartProcedure ettometriche = Procedura("Ettometriche", CDChartType.Hectometer);
      ettometriche.AddChartSerie(Linea("Ettometriche", "ETT", Color.Black, x => 0));
      g.Add(ettometriche);
      return g;
    }

    private static IChartProcedure Procedura(string nome, CDChartType tipo)
    {
      IChartProcedure p = ChartElementFactory.CreateChartProcedure();
      p.Name = nome;
      p.Description = nome;
      p.ChartType = tipo;
      return p;
    }

    private static IChartSerie Serie(string nome, string codice, Color colore)
    {
      IChartSerie s = ChartElementFactory.CreateChartSerie();
      s.Name = nome;
      s.Code = codice;
      s.Description = nome;
      s.SerieColor = colore;
      s.MeasureUnit = "[m]";
      return s;
    }

    // stati alternati: ogni punto chiude il tratto che lo precede
    private static IChartSerie Stati(string nome, string codice, Color colore, params double[] cambi)
    {
      IChartSerie s = Serie(nome, codice, colore);
      // States alternate from Valid. For example, changes at 0, 150, 320 and 450 give Valid,
      // Invalid, Valid, Invalid, and the closing point at 600 takes the next state, Valid.
      ChartPointState stato = ChartPointState.Valid;
      foreach (double x in cambi)
      {
        IChartSeriePoint p = ChartElementFactory.CreateChartSeriePoint();
        p.XValue = x;
        p.PointState = stato;
        s.AddPoint(p);
        stato = stato == ChartPointState.Valid ? ChartPointState.Invalid : ChartPointState.Valid;
      }
      // A closing point at 600 ends the last stretch at the road's end whatever the last change.
      IChartSeriePoint fine = ChartElementFactory.CreateChartSeriePoint();
      fine.XValue = 600;
      fine.PointState = stato;
      s.AddPoint(fine);
      return s;
    }

    private static IChartSerie Linea(string nome, string codice, Color colore, Func<double, double> quota)
    {
      IChartSerie s = Serie(nome, codice, colore);
      // 25 m steps from 0 to 600 inclusive give 25 points.
      for (double x = 0; x <= 600; x += 25)
      {
        IChartSeriePoint p = ChartElementFactory.CreateChartSeriePoint();
        p.XValue = x;
        // Rounded to centimetres. For example, the project line gives 118 at 0 and 124 at 600, and
        // the terrain line at 0 with delta 20 gives 120 + 1 = 121.
        p.YValue = Math.Round(quota(x), 2);
        p.Color = colore;
        s.AddPoint(p);
      }
      return s;
    }
  }
}
