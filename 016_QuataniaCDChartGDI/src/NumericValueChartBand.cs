using System.Windows.Forms;
using System.Drawing;

/// <summary>
/// Classe che implementa le singole bande del chart, quelle caratterizzate da una variabile numerica e dal suo valore corrente
/// </summary>
public class NumericValueChartBand : Quatania.CDChartGDI.ProgressiveChartBand
{
    /// <summary>
    /// Costruttore di default
    /// </summary>
    public NumericValueChartBand()
        : base()
    {
    }
    /// <summary>
    /// Costruttore della band.
    /// </summary>
    /// <param name="procedure">procedura da mostrare</param>
    public NumericValueChartBand(Quatania.CDChartElements.IChartProcedure procedure)
        : base(procedure)
    {
        // The base constructor may leave the legend unset, so the description is only applied when
        // one exists.
        if (_chartLegend != null)
        {
            _chartLegend.Description = "NumericValue";
        }
    }
    /// <summary>
    /// Disegna la band sulla superficie graphic.
    /// </summary>
    /// <param name="graph">superficie da disegnare</param>
    public override void Draw(Graphics graph)
    {
        // Set before the base draw so the base class includes the Y values when painting this
        // band.
        _showY = true;
        base.Draw(graph);
    }
}
