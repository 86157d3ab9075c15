/*
 * Draws the visible data series as a vertical bar histogram inside the band's draw area, and turns
 * mouse positions back into data coordinates for a tooltip. Draw finds the Y range of the visible
 * points in the current X window and derives _scaleY, _deltaY and _rappY from it. It then moves
 * the origin to the zero line and flips Y, draws the grid, bars, value labels and zero axis,
 * restores the graphics state and calls the base Draw. MouseMove reuses _rappY and _scaleY from
 * the latest Draw, so its values only make sense after a Draw.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Collections.Generic;
using Quatania.CDChartElements;
using System.Globalization;

namespace Quatania.CDChartGDI
{
    public class HistogramChartBand : ChartBand
    {
        public HistogramChartBand() : base()
        { }

        /// <summary>
        /// When the base constructor has created a legend, each series entry is shown with its
        /// sample line.
        /// </summary>
        public HistogramChartBand(IChartProcedure procedure) : base(procedure)
        {
            if (_chartLegend != null)
            {
                _chartLegend.ShowSerieLine = true;
            }
        }

        /// <summary>
        /// Reapplies the same legend setting as the constructor.
        /// </summary>
        public override void AdjustLegend()
        {
            if (_chartLegend != null)
            {
                _chartLegend.ShowSerieLine = true;
            }
        }

        /// <summary>
        /// Y span the bars are scaled to: max minus min when min is negative, otherwise just max,
        /// and never zero.
        /// </summary>
        private float _deltaY;
        /// <summary>
        /// Fraction of _deltaY that lies above zero; Draw and MouseMove use it to place the zero
        /// line.
        /// </summary>
        private float _rappY;

        public override void Draw(Graphics graph)
        {
            DrawLegend(graph);

            double percDisplayer = 0;

            // percDisplayer becomes the rightmost X, in data units, that fits in the area to the
            // right of the legend; a negative start is first turned into pixels and taken off that
            // width.
            if (_iniVisibleProg >= 0)
            {
                percDisplayer = (_drawArea.Width - _legendWidth) / (_scaleX * _scaleFactor) + _iniVisibleProg;
            }
            else
            {
                int almostZero = (int)(Math.Abs(_iniVisibleProg) * (_scaleX * _scaleFactor));
                percDisplayer = (((int)_drawArea.Width - _legendWidth - almostZero) / (_scaleX * _scaleFactor));
            }

            GraphicsState iniStateGraph = graph.Save();

            int totalSerie = _procedure.Count();

            for (int s = 0; s < _procedure.Count(); s++)
            {
                if (!_procedure[s].IsVisible)
                    totalSerie--;
            }

            //Trovo gli estremi dell'area nel caso di scelta di valore minimo e massimo scelti dall'utente
            _minY = 100000000;
            _maxY = -100000000;

            bool useMaxMinVal = false;

            // A user-chosen range is used only when MaxVal is strictly greater than MinVal.
            if (_procedure.MaxVal > _procedure.MinVal)
            {
                useMaxMinVal = true;
            }

            for (int serie = 0; serie < _procedure.Count(); serie++)
            {
                if (_procedure[serie].IsVisible)
                {
                    for (int i = 0; i < _procedure[serie].Count(); i++)
                    {
                        IChartSeriePoint addedPoint = _procedure[serie][i];

                        // Only points between _iniProg and _endProg count, with the upper bound
                        // compared at 3 decimals.
                        if ((addedPoint.XValue < _iniProg) || (Math.Round(addedPoint.XValue, 3) > Math.Round(_endProg, 3)))
                        {
                            continue;
                        }

                        if (addedPoint.YValue > _maxY)
                        {
                            _maxY = addedPoint.YValue;
                        }

                        if (addedPoint.YValue < _minY)
                        {
                            _minY = addedPoint.YValue;
                        }
                    }
                }
            }

            if (useMaxMinVal)
            {
                _maxY = Math.Min(_procedure.MaxVal, _maxY);
                _minY = Math.Max(_procedure.MinVal, _minY);
            }

            // Non-negative data keeps zero as the bottom of the span, so bars always rise from the
            // baseline.
            if (_minY < 0)
            {
                _deltaY = (float)(_maxY - _minY);
            }
            else
            {
                _deltaY = (float)_maxY;
            }

            if (_deltaY == 0)
            {
                _deltaY = 1;
            }

            // Fits the span into 80% of the band height, leaving 10% margins above and below.
            _scaleY = (_drawArea.Bottom - _drawArea.Top) * 0.8f / _deltaY;

            _rappY = (float)(_maxY / _deltaY);

            float h = _drawArea.Bottom - _drawArea.Top;
            float h2 = h * 0.8f;
            float h3 = (h - h2) / 2;
            // Pixel row of Y = 0: e.g. height 100, top 0, max 30, min -10 gives delta 40, _scaleY
            // 2, _rappY 0.75 and traslY 80*0.75+0+10 = 70, so 30 lands at row 10.
            float traslY = h2 * _rappY + _drawArea.Top + h3;

            graph.TranslateTransform((float)(-_iniVisibleProg * _scaleX * _scaleFactor), traslY);

            // Flips Y so positive values go up from the zero line; every text draw below undoes
            // this briefly so the text is not mirrored.
            graph.ScaleTransform(1, -1);

            // The grid step is recomputed only when no mouse handle point is set.
            if (!_mouseHandlePoint.HasValue)
            {
                CalculateStep(_deltaY);
            }

            //Creo la griglia DI BASE
            Pen gridPen = new Pen(_gridColor);
            gridPen.DashStyle = DashStyle.Solid;
            gridPen.Width = 1;

            try
            {
                //Loop per disegnare la griglia
                for (float r = Math.Min(0, (float)_minY); r <= _maxY; r += (float)_step)
                {
                    graph.DrawLine(gridPen, (float)(-_iniVisibleProg * _scaleX * _scaleFactor), r * _scaleY, (float)(percDisplayer * _scaleX * _scaleFactor), r * _scaleY);


                    graph.ScaleTransform(1, -1);
                    // With the flip undone, the label's Y must be negated to land on its grid
                    // line.
                    graph.DrawString(r.ToString("N3"), _bandFont, new SolidBrush(_gridColor), (float)(_iniVisibleProg * _scaleX * _scaleFactor), (-r) * _scaleY);
                    graph.ScaleTransform(1, -1);
                }
            }

            catch (OutOfMemoryException)
            {
                // Eccezione per step troppo piccoli
            }

            //Creo i punti nell'istogramma
            for (int serie = 0; serie < _procedure.Count(); serie++)
            {
                int numTotalPoints = _procedure[serie].IsVisible ? _procedure[serie].Count() : 0;

                for (int i = 0; i < numTotalPoints; i++)
                {
                    IChartSeriePoint addedPoint = _procedure[serie][i];

                    if (addedPoint.PointState != ChartPointState.normalPoint)
                    {
                        continue;
                    }

                    if (addedPoint.XValue < _iniProg)
                    {
                        continue;
                    }

                    // Unlike the range scan above, the upper bound here is compared after rounding
                    // to whole numbers.
                    if (Math.Round(addedPoint.XValue) > Math.Round(_endProg))
                    {
                        continue;
                    }

                    SolidBrush currBrush = new SolidBrush(_procedure[serie].SerieColor);


                    // A series colour whose ARGB is 0 (fully transparent black) would be
                    // invisible, so red is used instead.
                    if (currBrush.Color.ToArgb() == 0)
                    {
                        currBrush.Color = Color.Red;
                    }

                    float yValue;

                    yValue = (float)addedPoint.YValue;


                    // Values beyond the user range are clipped to it, so bars never leave the
                    // scaled area.
                    if (useMaxMinVal)
                    {
                        if (yValue > _procedure.MaxVal)
                        {
                            yValue = (float)_procedure.MaxVal;
                        }
                        else if (yValue < _procedure.MinVal)
                        {
                            yValue = (float)_procedure.MinVal;
                        }
                    }

                    if (yValue > 0)
                    {
                        float minPoint = 0;

                        // With a positive MinVal the bar starts at MinVal instead of zero; if the
                        // value does not exceed it, no bar is drawn.
                        if (useMaxMinVal)
                        {
                            if (yValue > _procedure.MaxVal)
                            {
                                yValue = (float)_procedure.MaxVal;
                            }
                            if (minPoint < _procedure.MinVal)
                            {
                                minPoint = (float)_procedure.MinVal;
                            }

                        }


                        if (yValue > minPoint)
                        {
                            // Bars are 5 pixels wide, centred on the point's X.
                            RectangleF minimal_rectangle = new RectangleF((float)(addedPoint.XValue * _scaleX * _scaleFactor) - 2.5f, minPoint * _scaleY, 5, (yValue - minPoint) * _scaleY);
                            graph.FillRectangle(currBrush, minimal_rectangle);
                        }
                    }
                    else
                    {
                        float yValue2;

                        yValue2 = yValue;

                        // For a zero or negative value the rectangle runs from the value up to the
                        // zero line in the flipped space.
                        RectangleF minimal_rectangle = new RectangleF((float)(addedPoint.XValue * _scaleX * _scaleFactor) - 2.5f, yValue2 * _scaleY, 5, Math.Abs((yValue * _scaleY)));
                        graph.FillRectangle(currBrush, minimal_rectangle);
                    }

                    float pX = 0, pY = 0;

                    StringFormat stringFormat = new StringFormat();
                    stringFormat.Alignment = StringAlignment.Center;

                    // Negative values put their label below the bar end and positive ones above
                    // it; the label uses the unclipped YValue.
                    if (addedPoint.YValue < 0)
                    {
                        stringFormat.LineAlignment = StringAlignment.Near;
                    }
                    else
                    {
                        stringFormat.LineAlignment = StringAlignment.Far;
                    }

                    if (_procedure.ShowDescription)
                    {
                        graph.ScaleTransform(1, -1);

                        // Shows the value with the number of decimals set on the procedure.
                        string punto = string.Format("{0}", addedPoint.YValue.ToString("N" +_procedure.Decimals.ToString()));

                        pX = (float)(addedPoint.XValue * (_scaleX * _scaleFactor));
                        pY = (float)(-addedPoint.YValue) * _scaleY;
                        graph.DrawString(punto, _bandFont, new SolidBrush(_textColor), pX, pY, stringFormat);
                        graph.ScaleTransform(1, -1);
                    }
                }

                // The zero axis is drawn inside the series loop, so it is drawn again after each
                // series, 2 pixels wide.
                gridPen.Width = 2;
                gridPen.ScaleTransform(1, 1, MatrixOrder.Prepend);
                graph.DrawLine(gridPen, (float)(_iniVisibleProg * _scaleX * _scaleFactor), (float)(0 * _scaleY), (float)(percDisplayer * _scaleX * _scaleFactor), (float)(0 * _scaleY));

                graph.ScaleTransform(1, -1);
                graph.DrawString("0", _bandFont, new SolidBrush(_gridColor), (float)(_iniVisibleProg * _scaleX * _scaleFactor), 0);
                graph.ScaleTransform(1, -1);
            }

            // Restoring before base.Draw means the base class draws without the translation and
            // flip.
            graph.Restore(iniStateGraph);

            base.Draw(graph);
        }


        public override void MouseMove(Point location, bool left, bool middle, bool right, bool ctrl, bool shift, System.Text.StringBuilder tooltipText)
        {
            float h = _drawArea.Bottom - _drawArea.Top;
            float h2 = h * 0.8f;
            float h3 = (h - h2) / 2;
            // Recomputes the zero-line row exactly as Draw does, using _rappY from the last Draw.
            float traslY = h2 * _rappY + _drawArea.Top + h3;

            // Positions rejected by CheckMousePosition leave the tooltip text unchanged.
            if (!CheckMousePosition(location, traslY))
                return;

            PointF pos;

            // When the legend is shown its width is taken off X before converting to data units.
            if (_legend)
            {
                pos = new PointF(
                    (float)((location.X - _legendWidth) / (_scaleX * _scaleFactor) + _iniVisibleProg),
                    (traslY - location.Y) / _scaleY);
            }
            else
            {
                // Y example: traslY 70, mouse Y 10 and _scaleY 2 give (70-10)/2 = 30.
                pos = new PointF(
                    (float)((location.X) / (_scaleX * _scaleFactor) + _iniVisibleProg),
                    (traslY - location.Y) / _scaleY);
            }

            string oldText = tooltipText.ToString();

            // Clears the shared builder so the tooltip holds only this band's text.
            tooltipText.Remove(0, oldText.Length);

            // Numbers use Italian formatting, whatever the current culture is.
            CultureInfo i = new CultureInfo("it-IT", true);

            tooltipText.Append("[" + _diz.TrMsg("Prog") + ": " + pos.X.ToString("N3", i) + "] - [" + _diz.TrMsg("Valore") + ": " + pos.Y.ToString("N3", i) + "]");
        }
    }
}
