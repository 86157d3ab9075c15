using System;
using System.Windows.Forms;
using System.Text;
using System.Drawing;
using System.Drawing.Drawing2D;
using Quatania.CDChartElements;

namespace Quatania.CDChartGDI
{
    /// <summary>
    /// Classe che implementa le band a forma di torta.
    /// </summary>
    public class CakeChartBand : ChartBand
    {
        /// <summary>
        /// Costruttore di default.
        /// </summary>
        public CakeChartBand()
            : base()
        {
        }
        /// <summary>
        /// Costruttore band
        /// </summary>
        /// <param name="procedure">procedura da visualizzare</param>
        public CakeChartBand(IChartProcedure procedure)
            : base(procedure)
        {
        }
        /// <summary>
        /// Disegna la band sulla superficie graphic.
        /// </summary>
        /// <param name="graph">superficie da disegnare</param>
        public override void Draw(Graphics graph)
        {
            DrawLegend(graph);

            GraphicsState gState = graph.Save();

            // The origin is at the bottom and Y is flipped below, so positive angles go
            // counter-clockwise on screen.
            float originY = this._drawArea.Bottom;
            // The horizontal scroll moves the pie along with the progressive axis.
            graph.TranslateTransform((float)(-_iniVisibleProg * _scaleX * _scaleFactor), originY);
            graph.ScaleTransform(1, -1);

            // Only the first series is drawn; the others are ignored.
            int numPoints = _procedure[0].Count();
            double totalSum = 0;
            for (int i = 0; i < numPoints; i++)
            {
                IChartSeriePoint pnt = _procedure[0][i];
                // Slices are shares of this total; if it is zero, the sweep angles are not finite.
                totalSum += pnt.YValue;
            }

            // The diameter is 80% of the band height and the pie is centred with equal margins:
            // height 100 gives 80 and a 10-pixel offset.
            int radius = (int)(this._drawArea.Height * 0.8f);
            int translation = (int)((this._drawArea.Height - radius) / 2.0f);

            float startAngle = 0;
            for (int i = 0; totalSum != 0 && i < numPoints; i++)
            {
                // A Y value of 25 out of a total of 100 gives a 90-degree slice; the slices add up
                // to 360.
                float sweepAngle = (float)(_procedure[0][i].YValue * 360 / totalSum);
                // Every slice uses the same red brush, so slices only show apart where they meet.
                graph.FillPie(Brushes.Red, new Rectangle(translation, translation, radius, radius),
                                    startAngle, sweepAngle);
                startAngle += sweepAngle;
            }

            graph.Restore(gState);
            base.Draw(graph);
        }
        /// <summary>
        /// Funzione chiamata sul click del mouse sulla band.
        /// </summary>
        /// <param name="location">posizione del mouse</param>
        /// <param name="ctrl">pressione o meno del tasto ctrl</param>
        /// <param name="shift">pressione o meno del tasto shift</param>
        public override void MouseDown(Point location, bool ctrl, bool shift)
        {
        }
        /// <summary>
        /// Funzione chiamata sul move del mouse sulla band.
        /// </summary>
        /// <param name="location">posizione del mouse</param>
        /// <param name="left">bottone sx premuto</param>
        /// <param name="middle">bottone centrale premuto</param>
        /// <param name="right">bottone dx premuto</param>
        /// <param name="ctrl">pressione o meno del tasto ctrl</param>
        /// <param name="shift">pressione o meno del tasto shift</param>
        /// <param name="tooltipText">testo del tooltip</param>
        public override void MouseMove(Point location, bool left, bool middle, bool right, bool ctrl, bool shift, System.Text.StringBuilder tooltipText)
        {

        }
        /// <summary>
        /// Funzione chiamata al rilascio del click del mouse sulla band.
        /// </summary>
        /// <param name="location">posizione del mouse</param>
        /// <param name="ctrl">pressione o meno del tasto ctrl</param>
        /// <param name="shift">pressione o meno del tasto shift</param>
        /// <param name="proc">procedura selezionata</param>
        /// <param name="position">posizione del progresso</param>
        /// <returns></returns>
        public override float MouseUp(Point location, bool ctrl, bool shift, ref IChartProcedure proc, ref int position)
        {
            return 0;
        }
    }
}
