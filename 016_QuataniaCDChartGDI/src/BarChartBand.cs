/*
 * Draws each visible series of the procedure as a horizontal strip of coloured segments along the
 * progressive axis, with the colour taken from each point's state, and lets the user move a
 * point's progressive by dragging it or by typing a value. MouseMove finds the point under the
 * cursor and stores it in _selectedSerie, _selectedGripIndex and _mouseHandlePoint. Draw reads
 * that state to paint the grip, a left-button drag moves the stored point, UpdateVal applies a
 * typed value to it, and MouseUp clears the handle. Draw and MouseMove must split the band height
 * the same way, or hits won't match what is on screen.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Text;
using System.Drawing;
using System.Drawing.Drawing2D;
using Quatania.CDChartElements;


namespace Quatania.CDChartGDI
{
    /// <summary>
    /// Classe che implementa le band caratterizzate da progresso e barre, in cui le barre rappresentano i cambi di stato.
    /// </summary>
    public class BarChartBand : ChartBand
    {
        /// <summary>
        /// Costruttore di default
        /// </summary>
        public BarChartBand()
            : base()
        {
        }
        /// <summary>
        /// Costruttore band
        /// </summary>
        /// <param name="procedure">procedura da visualizzare</param>
        public BarChartBand(IChartProcedure procedure)
            : base(procedure)
        {
            // The base constructor may leave the legend unset, so the series line is only hidden
            // when a legend exists.
            if (_chartLegend != null)
            {
                _chartLegend.ShowSerieLine = false;
            }
        }
        /// <summary>
        /// Aggiorna i riferimenti di dimensione e coordinate degli elementi nella legenda.
        /// </summary>
        public override void AdjustLegend()
        {
            // Only hides the series line again; no sizes or coordinates are recomputed here.
            if (_chartLegend != null)
            {
                _chartLegend.ShowSerieLine = false;
            }
        }
        /// <summary>
        /// Disegna la band sulla superficie graphic.
        /// </summary>
        /// <param name="graph">superficie da disegnare</param>
        public override void Draw(Graphics graph)
        {
            DrawLegend(graph);

            // The transform set below is undone by Restore before base.Draw, so the base class
            // draws in untransformed coordinates.
            GraphicsState gState = graph.Save();

            float originY = this._drawArea.Top;
            // Shifts X so that _iniVisibleProg falls at pixel 0, and moves Y to the band top. For
            // example, _iniVisibleProg 100 with _scaleX 2 and _scaleFactor 1 gives a shift of
            // -200.
            graph.TranslateTransform((float)((-_iniVisibleProg) * _scaleX * _scaleFactor), originY);
            graph.ScaleTransform(1, 1);

            // Only visible series get a row, so hidden ones are subtracted from the count.
            int numSeries = _procedure.Count();
            for (int i = 0; i < _procedure.Count(); i++)
            {
                if (_procedure[i].IsVisible == false)
                    numSeries--;
            }

            // The height is cut into 2n+1 equal slices, with strips in the odd slices and gaps
            // between them. With height 100 and 2 visible series, each slice is 20, and the strips
            // start at y 20 and 60. If no series is visible, the divisor is 1 and nothing is
            // drawn.
            int serieHeight = (int)(this._drawArea.Height / (numSeries * 2 + 1));
            int row = 0;
            for (int i = 0; i < _procedure.Count(); i++)
            {
                if (_procedure[i].IsVisible)
                {
                    // Each point closes the segment that starts at the previous point's X, or at
                    // _iniProg for the first point, so a point's colour fills the stretch before
                    // it.
                    float previousProg = (float)_iniProg;
                    // Placement uses the visible-row index, so a hidden series leaves no gap.
                    float yOrigin = serieHeight * (row++ * 2 + 1);
                    for (int j = 0, pointsCount = _procedure[i].Count(); j < pointsCount; j++)
                    {
                        IChartSeriePoint pnt = _procedure[i][j];
                        Color pointColor = pnt.Color;
                        // Once the segment start has passed _endProg, the remaining points of the
                        // series add nothing.
                        if (previousProg > _endProg)
                            continue;
                        double progVal = pnt.XValue;
                        // A point behind the current start, such as one out of order or before
                        // _iniProg, is skipped rather than drawn backwards.
                        if (pnt.XValue < previousProg)
                            continue;

                        // The segment end is clipped to _endProg, while the unclipped X still
                        // becomes the next start.
                        if (progVal > _endProg)
                            progVal = _endProg;
                        // A known state overrides the point's own colour; any other state keeps
                        // pnt.Color.
                        if (pnt.PointState == ChartPointState.Valid)
                        {
                            pointColor = Color.Lime;
                        }
                        else if (pnt.PointState == ChartPointState.Invalid)
                        {
                            pointColor = Color.Red;
                        }
                        else if (pnt.PointState == ChartPointState.Deprecated)
                        {
                            pointColor = Color.Yellow;
                        }
                        else if (pnt.PointState == ChartPointState.Undefined)
                        {
                            pointColor = Color.LightGray;
                        }

                        // With previousProg 10, X 30 and a scale of 2, the rectangle starts at x
                        // 20 and is 40 wide.
                        graph.FillRectangle(new SolidBrush(pointColor),
                            new RectangleF((float)(previousProg * _scaleX * _scaleFactor), yOrigin, (float)((progVal - previousProg) * _scaleX * _scaleFactor), serieHeight));
                        // Equals setting previousProg to the point's X as a float, so a point past
                        // _endProg makes the check above skip every later point.
                        previousProg += (float)(pnt.XValue - previousProg);
                    }
                }
            }

            // The grip is a 10x10 square centred on the handle's X and on the middle of the
            // selected row. Its outline is white on a dark grip colour and black on a light one.
            if (_mouseHandlePoint.HasValue)
            {
                float brightness = _gripColor.GetBrightness();
                Pen pen = null;
                if (brightness < 0.5f)
                {
                    pen = new Pen(Color.White);
                }
                else
                {
                    pen = new Pen(Color.Black);
                }
                graph.DrawRectangle(pen, (float)(_mouseHandlePoint.Value.X * _scaleX * _scaleFactor) - 5.0f, serieHeight * (_selectedSerie * 2 + 1) + serieHeight / 2 - 5, 10, 10);
                graph.FillRectangle(new SolidBrush(_gripColor), (float)(_mouseHandlePoint.Value.X * _scaleX * _scaleFactor) - 5.0f, serieHeight * (_selectedSerie * 2 + 1) + serieHeight / 2 - 5, 10, 10);
            }
            // Restoring here means base.Draw does not inherit the scroll translation.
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
            float originY = this._drawArea.Top;
            // Positions that CheckMousePosition rejects change neither the selection nor the
            // tooltip.
            if (CheckMousePosition(location, originY) == false)
            {
                return;
            }
            PointF position;
            // Converts pixels to progressive: the legend width is removed when shown, the result
            // is divided by the scale, and the scroll start is added. For example, X 250, legend
            // 50, scale 2 and a scroll start of 0 give 100. Y becomes relative to the band top.
            if (_legend)
            {
                position = new PointF((float)((location.X - _legendWidth) / (_scaleX * _scaleFactor) + _iniVisibleProg), location.Y - originY);
            }
            else
            {
                position = new PointF((float)(location.X / (_scaleX * _scaleFactor) + _iniVisibleProg), location.Y - originY);
            }

            int numSeries = _procedure.Count();
            // As in Draw, only visible series take a row, so hit rows match the drawing.
            int visibleSeries = numSeries;
            for (int i = 0; i < numSeries; i++)
            {
                if (_procedure[i].IsVisible == false)
                    visibleSeries--;
            }
            // Same slice layout as Draw, so a row index here covers the same pixels as the drawn
            // strip.
            int serieHeight = (int)(this._drawArea.Height / (visibleSeries * 2 + 1));
            bool found = false, inside = false;
            int row = -1;
            for (int i = 0; i < numSeries; i++)
            {
                if (_procedure[i].IsVisible == false)
                    continue;
                row++;
                for (int j = 0, pointsCount = _procedure[i].Count(); j < pointsCount; j++)
                {
                    IChartSeriePoint pnt = _procedure[i][j];
                    // Drag case: the left button is held on the point grabbed earlier, a handle
                    // exists, and the series is editable.
                    if (left && (j == _selectedGripIndex) && (i == _selectedSerie) && _mouseHandlePoint != null && _procedure[i].IsEditable)
                    {
                        // The new X must stay more than 1 below the next point and at least 1
                        // above the previous one; the first point must stay at least 1. With
                        // neighbours at 10 and 20, only 11 to 19 is accepted. Otherwise the method
                        // returns and nothing changes.
                        if (j > 0)
                        {
                            IChartSeriePoint prendingPoint = _procedure[i][j - 1];
                            if (position.X < prendingPoint.XValue + 1.0)
                                return;
                        }
                        else
                        {
                            if (position.X < 1.0)
                                return;
                        }
                        if (j < pointsCount - 1)
                        {
                            IChartSeriePoint succeedingPoint = _procedure[i][j + 1];
                            if (position.X > succeedingPoint.XValue - 1.0)
                                return;
                        }

                        pnt.XValue = position.X;

                        // The point is removed and put back at the same index. When it was the
                        // last point, the removal makes j equal to the count, so AddPoint appends
                        // it instead.
                        _procedure[i].RemovePoint(j);
                        if (j == pointsCount - 1)
                        {
                            _procedure[i].AddPoint(pnt);
                        }
                        else
                        {
                            _procedure[i].InsertPoint(j, pnt);
                        }
                        // The drag reports with false, while UpdateVal reports with true.
                        ModifyValue(new PointF((float)pnt.XValue, (float)pnt.YValue), false);
                        _mouseHandlePoint = new PointF((float)pnt.XValue, (float)pnt.YValue);
                        base.Invalidate();
                        // Setting found ends the scan, so the reset at the end does not drop the
                        // handle during a drag.
                        found = true;
                        break;
                    }
                    else
                    {
                        // Hover case: the cursor is within 10 progressive units of the point, not
                        // pixels, and inside this row's strip.
                        float yOrigin = serieHeight * (row * 2 + 1);
                        if (Math.Abs(position.X - pnt.XValue) < 10 && position.Y >= yOrigin && position.Y <= yOrigin + serieHeight && _procedure[i].IsEditable)
                        {
                            // A new grip is taken only when none is held, so moving over another
                            // point keeps the first selection.
                            if (_mouseHandlePoint == null)
                            {
                                _selectedGripIndex = j;
                                _selectedSerie = i;
                                _mouseHandlePoint = new PointF((float)pnt.XValue, (float)pnt.YValue);
                                base.Invalidate();
                            }
                            found = true;
                        }

                        // The first point to the right of the cursor in this row closes the
                        // segment under it. That point's state goes in the tooltip, and inside
                        // keeps later points from overwriting it.
                        if (!inside && position.X < pnt.XValue && position.Y >= yOrigin && position.Y <= yOrigin + serieHeight)
                        {
                            // The caller's builder is emptied before the new text is written.
                            string toDelete = tooltipText.ToString();
                            tooltipText.Remove(0, toDelete.Length);
                            // The it-IT culture formats N3 with a comma for decimals and dots for
                            // thousands; for example, 1234.5 becomes "1.234,500".
                            System.Globalization.CultureInfo culture = new System.Globalization.CultureInfo("it-IT", true);                        

                            if (pnt.Description == "")
                            {
                                tooltipText.Append("[" + _diz.TrMsg("Prog") + ": " + position.X.ToString("N3", culture) + "] - [" + _diz.TrMsg("Stato") + ": " + PointStateTrad(pnt.PointState) + "]");
                            }
                            else
                            {
                                tooltipText.Append("[" + _diz.TrMsg("Prog") + ": " + position.X.ToString("N3", culture) + "] - [" + _diz.TrMsg("Stato") + ": " + PointStateTrad(pnt.PointState) + "] - [" + pnt.Description + "]");
                            }

                            inside = true;
                        }
                    }
                }
                // The scan stops at the first series that has a hit, so later series cannot change
                // the selection.
                if (found)
                    return;
            }
            // When no point is hit, the handle is dropped and the band repainted so the grip
            // disappears.
            if (!found)
            {
                if (_mouseHandlePoint != null)
                {
                    _mouseHandlePoint = null;
                    base.Invalidate();
                }
            }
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
            // Releasing the button ends any drag. It returns 0 and leaves proc and position
            // unchanged.
            _mouseHandlePoint = null;
            base.Invalidate();
            return 0;
        }
        /// <summary>
        /// Imposta il valore corrente della progressiva e quello del valore collegato.
        /// </summary>
        /// <param name="val">valore corrente della progressiva</param>
        /// <param name="isValid">validità del valore</param>
        public override void UpdateVal(double val, bool isValid)
        {
            // Runs once per enable: _updateActive is cleared whether the value is taken, refused
            // or cancelled, so later values are ignored until it is set again.
            bool updateActive = _updateActive;
            _updateActive = false;
            if (updateActive & isValid)
            {
                // Uses the series and point stored by the last grab in MouseMove, with the same
                // neighbour rule as the drag.
                int elements = _procedure[_selectedSerie].Count();

                if (_selectedGripIndex > 0)
                {
                    IChartSeriePoint prendingPoint = _procedure[_selectedSerie][_selectedGripIndex - 1];
                    if (val < prendingPoint.XValue + 1.0)
                        return;
                }
                else
                {
                    if (val < 1.0)
                        return;
                }
                if (_selectedGripIndex < elements - 1)
                {
                    IChartSeriePoint succeedingPoint = _procedure[_selectedSerie][_selectedGripIndex + 1];
                    if (val > succeedingPoint.XValue - 1.0)
                        return;
                }

                IChartSeriePoint pnt = _procedure[_selectedSerie][_selectedGripIndex];
                pnt.XValue = val;
                _procedure[_selectedSerie].RemovePoint(_selectedGripIndex);
                // After the removal the count has dropped by one, so equality means the point was
                // the last and must be appended.
                if (_selectedGripIndex == _procedure[_selectedSerie].Count())
                {
                    _procedure[_selectedSerie].AddPoint(pnt);
                }
                else
                {
                    _procedure[_selectedSerie].InsertPoint(_selectedGripIndex, pnt);
                }
                ModifyValue(new PointF((float)pnt.XValue, (float)pnt.YValue), true);
                base.Invalidate();
            }
        }
        /// <summary>
        /// Funzione che dice se i punti devono essere disegnati solo all'interno dell'area allineata alla progressiva.
        /// </summary>
        /// <param name="le">Punto in questione.</param>
        /// <returns>Punto elaborato.</returns>
        public override LegendElement AlignedElements(LegendElement le)
        {
            // Marks the legend element as aligned and returns the same reference.
            LegendElement l = le;
            l.AlignedElement = true;
            return l;
        }

        private string PointStateTrad(ChartPointState pointState)
        {
            // The state is matched by its enum name. A state outside the four listed returns an
            // empty string.
            string tmpPointState = pointState.ToString();
            string retval = "";

            if (tmpPointState == "Valid")
                retval = _diz.TrMsg("Valido");
            else if (tmpPointState == "Invalid")
                retval = _diz.TrMsg("Invalido");
            else if (tmpPointState == "Deprecated")
                retval = _diz.TrMsg("Deprecato");
            else if (tmpPointState == "Undefined")
                retval = _diz.TrMsg("Indefinito");

            return retval;
        }


    }
}
