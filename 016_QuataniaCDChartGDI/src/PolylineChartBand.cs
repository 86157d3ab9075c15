/*
 * Draws several X/Y series as separate polylines inside one chart band, and lets the user drag
 * points of editable series. Draw first finds the Y range of the points in the visible X window
 * and pads it. From that range it derives the vertical scale and the pixel row of Y=0, then draws
 * the grid, the clipped line segments, the point markers, the value labels and any held grip.
 * MouseMove and MouseUp turn pixel positions back into X/Y values using the _scaleY and _rappY
 * that Draw stores, so their positions depend on the last Draw. SearchPoint holds the drag state:
 * it picks a point within 5 pixels and moves it while the left button is down. On MouseUp it keeps
 * the new position, or restores _savePoint when the drop breaks the spacing to a neighbour.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text;
using System.Globalization;
using Quatania.CDChartElements;

namespace Quatania.CDChartGDI
{
	/// <summary>
	/// PolylineChartBand is an independent band, based on ChartBand, that 
	/// can contain simultaneously several curves,
	/// each one comprised of a series (IChartSeries) of X, Y points,
	/// to be drawn in continuous lines independently from one another (i.e. no filling).
	/// </summary>
	public class PolylineChartBand : ChartBand
	{
		/// <summary>
		/// PolylineChartBand default constructor.
		/// </summary>
		public PolylineChartBand()
			: base()
		{
		}

		/// <summary>
		/// Constructor that takes as an input a procedure.
		/// </summary>
		/// <param name="procedure">IChartProcedure</param>
		public PolylineChartBand(IChartProcedure procedure)
			: base(procedure)
		{
		}

		/// <summary>
		/// Used for drawing the polyline serie.
		/// </summary>
		/// <remarks>
		/// Actually, if a legend is associated with it, 
		/// this method modifies some legend settings, in particular the ShowSerieLine
		/// property.
		/// </remarks>
		public override void AdjustLegend()
		{
			// Only an attached legend is touched; without one the call does nothing.
			if (_chartLegend != null)
			{
				_chartLegend.ShowSerieLine = true;
			}
		}

		
		/// <summary>
		/// Total Y span of the axis after padding, set by Draw; the band height in pixels divided
		/// by it gives _scaleY.
		/// </summary>
		private float _deltaY = 0;
		/// <summary>
		/// _maxY divided by _deltaY: the share of the band height above Y=0, used by Draw and the
		/// mouse handlers to find the pixel row of Y=0.
		/// </summary>
		private float _rappY = 0;
		/// <summary>
		/// Last accepted position of the dragged point; SearchPoint puts the point back here when a
		/// drop would break the X spacing to its neighbours.
		/// </summary>
		private PointF _savePoint;

		/// <summary>
		/// Description of the previous Normal point in the series being drawn; a label shows this
		/// text at the next point, so each description lands one point later. Reset per series.
		/// </summary>
		private string _saveString = "";

		/// <summary>
		/// Chooses a label alignment for every point of series refSerie by comparing its Y with the
		/// Y of series viewSerie at the same X. It appends one format per point to
		/// formats[refSerie], whatever the point's state. The other series' value comes from an
		/// exact X match or from linear interpolation between the bracketing points. Example: view
		/// points (0,0) and (10,20) against ref point (5,12) give fracX = 0.5 and fy = 10; since 12
		/// &gt; 10 the result is Near, which after the -90 degree rotation in Draw puts the label
		/// above the point. Otherwise Far puts it below.
		/// </summary>
		private void MatchDataSeries(int refSerie, int viewSerie, List<List<StringFormat>> formats)
		{
			StringFormat sf = new StringFormat();
			double xa = 0;
			double ya = 0;
			double y = 0;

			for (int j = 0; j < _procedure[refSerie].Count(); j++)
			{
				IChartSeriePoint cs = _procedure[refSerie][j];
				xa = cs.XValue;
				ya = cs.YValue;
				// px, py start at (0,0), so a ref X before the first view point interpolates from
				// the origin; if no view point reaches xa, fy stays 0.
				double fy = 0;
				double px = 0;
				double py = 0;
				for (int i = 0; i < _procedure[viewSerie].Count(); i++)
				{
					IChartSeriePoint cspy = _procedure[viewSerie][i];
					if (cspy.XValue == xa)
					{
						fy = cspy.YValue;
						break;
					}
					else if (cspy.XValue >= xa)
					{
						double fracX = (xa - px) / (cspy.XValue - px);
						fy = (cspy.YValue - py) * fracX + py;
						break;
					}
					else
					{
						px = cspy.XValue;
						py = cspy.YValue;
					}
				}
				y = ya;
				if (y > fy)
				{
					sf.Alignment = System.Drawing.StringAlignment.Near;
				}
				else
				{
					sf.Alignment = System.Drawing.StringAlignment.Far;
				}
				formats[refSerie].Add(sf);
				// A fresh object per point is needed: the list stores references, so reusing sf
				// would leave every entry with the last alignment set.
				sf = new StringFormat();
			}
		}

		/// <summary>
		/// Builds one list of label formats per series, indexed like _procedure, which Draw reads
		/// as savedFormats[s][cont]. Matched style with exactly two series compares each series
		/// against the other. Any other case takes each point's own TextAlignment and keeps formats
		/// for Normal points only.
		/// </summary>
		private List<List<StringFormat>> CalculateStringFormats()
		{
			List<List<StringFormat>> formats = new List<List<StringFormat>>();
			if (_procedure.TextStyle == ChartTextStyle.Matched)
			{
				// Matching needs a pair; with one series, or three or more, Matched falls back to
				// per-point alignment below.
				if (_procedure.Count() == 2)
				{
					formats.Add(new List<StringFormat>());
					formats.Add(new List<StringFormat>());
					MatchDataSeries(0, 1, formats);
					MatchDataSeries(1, 0, formats);
				}
				else
				{
					for (int s = 0; s < _procedure.Count(); s++)
					{
						int count = _procedure[s].Count();
						formats.Add(new List<StringFormat>());
						for (int i = 0; i < count; i++)
						{
							IChartSeriePoint csp = _procedure[s][i];
							StringFormat sf = GetStringFormat(csp);
							// Only Normal points get an entry, as Draw advances its format index
							// only on Normal points.
							if (csp.PointState == ChartPointState.Normal)
							{
								formats[s].Add(sf);
							}
						}
					}
				}
			}
			else
			{
				for (int s = 0; s < _procedure.Count(); s++)
				{
					int count = _procedure[s].Count();
					formats.Add(new List<StringFormat>());
					for (int i = 0; i < count; i++)
					{
						IChartSeriePoint csp = _procedure[s][i];
						StringFormat sf = GetStringFormat(csp);
						if (csp.PointState == ChartPointState.Normal)
						{
							formats[s].Add(sf);
						}
					}
				}
			}
			return formats;
		}

		/// <summary>
		/// Maps a point's TextAlignment to a StringFormat. Left and Right pick Near and Far on the
		/// horizontal Alignment, Up and Down pick Near and Far on LineAlignment, and Center is
		/// Center on the other axis. Any value not listed keeps the StringFormat defaults.
		/// </summary>
		private StringFormat GetStringFormat(IChartSeriePoint csp)
		{
			StringFormat sf = new StringFormat();
			if (csp.TextAlignment == ChartTextAlignment.Center)
			{
				sf.Alignment = System.Drawing.StringAlignment.Center;
				sf.LineAlignment = System.Drawing.StringAlignment.Center;
			}
			else if (csp.TextAlignment == ChartTextAlignment.Down)
			{
				sf.Alignment = System.Drawing.StringAlignment.Center;
				sf.LineAlignment = System.Drawing.StringAlignment.Far;
			}
			else if (csp.TextAlignment == ChartTextAlignment.Up)
			{
				sf.Alignment = System.Drawing.StringAlignment.Center;
				sf.LineAlignment = System.Drawing.StringAlignment.Near;
			}
			else if (csp.TextAlignment == ChartTextAlignment.CenterLeft)
			{
				sf.Alignment = System.Drawing.StringAlignment.Near;
				sf.LineAlignment = System.Drawing.StringAlignment.Center;
			}
			else if (csp.TextAlignment == ChartTextAlignment.DownLeft)
			{
				sf.Alignment = System.Drawing.StringAlignment.Near;
				sf.LineAlignment = System.Drawing.StringAlignment.Far;
			}
			else if (csp.TextAlignment == ChartTextAlignment.UpLeft)
			{
				sf.Alignment = System.Drawing.StringAlignment.Near;
				sf.LineAlignment = System.Drawing.StringAlignment.Near;
			}
			else if (csp.TextAlignment == ChartTextAlignment.CenterRight)
			{
				sf.Alignment = System.Drawing.StringAlignment.Far;
				sf.LineAlignment = System.Drawing.StringAlignment.Center;
			}
			else if (csp.TextAlignment == ChartTextAlignment.DownRight)
			{
				sf.Alignment = System.Drawing.StringAlignment.Far;
				sf.LineAlignment = System.Drawing.StringAlignment.Far;
			}
			else if (csp.TextAlignment == ChartTextAlignment.UpRight)
			{
				sf.Alignment = System.Drawing.StringAlignment.Far;
				sf.LineAlignment = System.Drawing.StringAlignment.Near;
			}
			return sf;
		}

		/// <summary>
		/// Method used to draw the polyline curve component.
		/// </summary>
		/// <remarks>
		/// Draws the polyline curves, by packing them in the vertical size of the band,
		/// including the value axis scale and the horizontal grid.
		/// </remarks>
		/// <param name="graph">System.Drawing.Graphics device where the band is drawn</param>
		public override void Draw(Graphics graph)
		{
			// Formats are built from the full series before any drawing, then picked per drawn
			// point.
			List<List<StringFormat>> savedFormats = CalculateStringFormats();

			// Starting extremes that any qualifying point replaces; with no qualifying point both
			// keep these starting values.
			_maxY = -100000000;
			_minY = 100000000;
			float maxStringHeight = 0;

			double endPoint = 0;
			// endPoint is the X value at the right edge of the plot area and ends the grid lines.
			// Example: width 1000, legend 100, _scaleX*_scaleFactor = 2 and _iniVisibleProg = 50
			// give 900/2 + 50 = 500.
			if (_iniVisibleProg >= 0)
				endPoint = ((_drawArea.Width - _legendWidth) / (_scaleX * _scaleFactor) + _iniVisibleProg);
			else
			{
				// A negative start means blank space before X=0: its width in pixels (cartaVuota)
				// is taken off and the end is counted from 0. Example: start -20 at 2 px per unit
				// gives 40 px, so endPoint = (1000 - 100 - 40)/2 = 430.
				int cartaVuota = (int)(Math.Abs(_iniVisibleProg) * (_scaleX * _scaleFactor));
				endPoint = (((int)_drawArea.Width - _legendWidth - cartaVuota) / (_scaleX * _scaleFactor));
			}

			// A configured MaxVal above MinVal turns on clamping: the axis range is limited to it
			// and line segments are clipped to it.
			bool isValToFit = false;
			if (_procedure.MaxVal > _procedure.MinVal)
				isValToFit = true;
			//Cicla per ricavare i valori Min e Max
			for (int si = 0; si < _procedure.Count(); si++)
			{
				if (_procedure[si].IsVisible)
				{
					int count = _procedure[si].Count();
					if (count > 0)
					{
						// isInWindow is read only when _fitHeight is set; otherwise every point
						// passes that test.
						bool[] isInWindow = new bool[count];
						int primo = -1;
						int ultimo = -1;
						if (_fitHeight)
						{
							for (int i = 0; i < count; i++)
							{
								IChartSeriePoint csp1 = _procedure[si][i];
								if (primo == -1)
									primo = i;
								ultimo = i;
								isInWindow[i] = true;
							}
							// Extends the marked run by one index at each end when it does not
							// already start at 0 or end at count-1.
							if (primo > 0)
								isInWindow[primo - 1] = true;
							if (ultimo < count - 1)
								isInWindow[ultimo + 1] = true;
						}
						for (int i = 0; i < count; i++)
						{
							IChartSeriePoint congt = _procedure[si][i];
							// Dummy and Magnetic points never affect the range or the label size.
							if (congt.PointState != ChartPointState.Dummy && congt.PointState != ChartPointState.Magnetic)
							{
								if (!_fitHeight || isInWindow[i])
								{
									// Only points with X in [_iniProg, _endProg] count; the end is
									// compared after rounding to 3 decimals so a point sitting at
									// the end despite float noise is kept.
									if (!(congt.XValue < _iniProg || Math.Round(congt.XValue, 3) > Math.Round(_endProg, 3)))
									{
										if (congt.YValue > _maxY)
											_maxY = (float)congt.YValue;
										if (congt.YValue < _minY)
											_minY = (float)congt.YValue;

										string yv = "";
										if (congt.Description != "")
											yv = congt.Description;
										else
											yv = congt.YValue.ToString("N" + _procedure.Decimals.ToString());
										// The tallest label decides the space kept for text. For
										// Horizontal text that is its height; the other styles are
										// drawn turned 90 degrees, so their width becomes the
										// vertical extent.
										SizeF ss = graph.MeasureString(yv, _bandFont);
										if (_procedure.TextStyle == ChartTextStyle.Horizontal)
										{
											if (ss.Height > maxStringHeight)
												maxStringHeight = ss.Height;
										}
										else
										{
											if (ss.Width > maxStringHeight)
												maxStringHeight = ss.Width;
										}
									}
								}
							}
						}
					}
				}
			}

			// Narrows the range to the configured limits; it never widens it to them.
			if (isValToFit)
			{
				_maxY = Math.Min(_procedure.MaxVal, _maxY);
				_minY = Math.Max(_procedure.MinVal, _minY);
			}


			// A flat or single-valued series would give a zero span and divide by zero below, so a
			// span of 1 is used instead.
			double yy = _maxY - _minY;
			if (yy == 0)
				yy = 1;
			//Calcola parametri in Y
			if (_procedure.ShowDescription && _procedure.TextStyle == ChartTextStyle.Horizontal)
				_deltaY = (float)(yy * 2);
			else if (_procedure.ShowDescription && _procedure.TextStyle == ChartTextStyle.Matched)
				_deltaY = (float)(yy + (maxStringHeight * 2 / _scaleY));
			else
				_deltaY = (float)(yy * 1.2);
			// Padding is split evenly above and below. Example: data 0..10 with no labels gives yy
			// = 10 and _deltaY = 12, so the axis runs from -1 to 11. The Matched branch above
			// converts twice the label extent to data units with the _scaleY left by the previous
			// Draw, since _scaleY is only recomputed below.
			_maxY += (float)((_deltaY - yy) / 2);
			_minY -= (float)((_deltaY - yy) / 2);
			// Continuing the example, _rappY = 11/12: Y=0 sits 11/12 of the band height down from
			// the top.
			_rappY = (float)((_maxY) / _deltaY);

			float gy = 0;
			// With no series, gy stays 0 and _scaleY keeps its previous value.
			if (_procedure.Count() != 0)
			{
				if (_procedure.ShowDescription && _procedure.TextStyle == ChartTextStyle.Vertical)
				{
					// Vertical labels take twice the tallest label out of the height before
					// scaling, but gy still uses the full height.
					_scaleY = (float)(((_drawArea.Bottom - _drawArea.Top) - maxStringHeight * 2) / _deltaY);
					gy = ((_drawArea.Bottom - _drawArea.Top) * _rappY) + _drawArea.Top;
				}
				else if (_procedure.ShowDescription && _procedure.TextStyle == ChartTextStyle.Horizontal)
				{
					_scaleY = ((_drawArea.Bottom - _drawArea.Top) / _deltaY);
					gy = ((_drawArea.Bottom - _drawArea.Top) * _rappY) + _drawArea.Top;
				}
				else
				{
					// Example: height 240, top 0 and _deltaY 12 give _scaleY = 20 px per unit and
					// gy = 220, the pixel row of Y=0.
					_scaleY = ((_drawArea.Bottom - _drawArea.Top) / _deltaY);
					gy = ((_drawArea.Bottom - _drawArea.Top) * _rappY) + _drawArea.Top;
				}
			}
			DrawLegend(graph);

			System.Drawing.Drawing2D.GraphicsState state = graph.Save();
			// Moves the origin to X=_iniVisibleProg at the left and Y=0 at row gy, then flips Y so
			// larger values go up; everything below is drawn as data values times the scale
			// factors.
			graph.TranslateTransform(((float)-_iniVisibleProg * (_scaleX * (float)_scaleFactor)), gy);
			graph.ScaleTransform(1, -1);


			// While a grip is held the grid step is not recalculated, so the grid stays put during
			// a drag.
			if (!_mouseHandlePoint.HasValue)
				CalculateStep(_deltaY);

			Pen p = new Pen(_gridColor);
			p.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
			p.Width = 1;
			//disegna valori intermedi
			try
			{
				// Grid lines start at the first multiple of _step not below _minY, the band's
				// bottom, and repeat every _step up to _maxY.
				for (float cy = (float)(Math.Ceiling(_minY / _step) * _step); cy <= _maxY; cy += (float)_step)
				{
					// GDI+ reports some invalid drawing arguments as OutOfMemoryException; the
					// catch below then abandons the remaining grid lines and drawing goes on.
					graph.DrawLine(p, ((float)_iniVisibleProg) * _scaleX * (float)_scaleFactor, cy * _scaleY,
					(((float)endPoint) * _scaleX * (float)_scaleFactor), cy * _scaleY);
					// Text is drawn with the flip undone so it is not upside down, hence the
					// negated Y; the second ScaleTransform restores the flip for the next line.
					graph.ScaleTransform(1, -1);
					graph.DrawString(cy.ToString(), _bandFont, new SolidBrush(_gridColor), (float)(_iniVisibleProg * _scaleX * _scaleFactor), 0 - cy * _scaleY);
					graph.ScaleTransform(1, -1);
				}
			}
			catch (OutOfMemoryException)
			{
			}

			// first, pa and pb carry the segment being built; they are reset after each series so
			// curves never join.
			bool first = true;
			PointF pa = new PointF(0, 0);
			PointF pb = new PointF(0, 0);

			//Disegna curve
			for (int s = 0; s < _procedure.Count(); s++)
			{
				float xa = 0, ya = 0;

				int count = _procedure[s].Count();
				int cont = 0;
				Pen p1 = new Pen(_procedure[s].SerieColor);
				// A colour whose ARGB value is 0 falls back to red.
				if (p1.Color.ToArgb() == 0)
					p1 = new Pen(Color.Red);
				// Width 0 makes GDI+ draw a one-pixel line whatever the transform.
				p1.Width = 0;
				p1.DashStyle = ChartUtility.ConvertPenStyle(_procedure[s].SerieLineType);
				// Segments go into the last path in this list. A new path is started whenever a
				// segment is clipped at its far end, so the part that leaves the range and the
				// part that comes back are not joined.
				List<GraphicsPath> graphPath = new List<GraphicsPath>();
				graphPath.Add(new GraphicsPath());
				// Marker shapes for the whole series collect here and are drawn once after the
				// points.
				GraphicsPath path = new GraphicsPath(FillMode.Winding);
				bool fillSomething = false;
				_saveString = "";
				// False only while index 0 is handled and set true after every iteration, so no
				// label is drawn for the series' first point.
				bool isFirstPoint = false;
				for (int i = 0; i < count; i++)
				{
					IChartSeriePoint cssp0 = _procedure[s][i];
					if (cssp0.PointState == ChartPointState.Normal)
					{
						double x = cssp0.XValue;
						double y = cssp0.YValue;

						// Points before _iniProg (compared at 1 decimal) are only remembered as
						// the previous point.
						if (Math.Round(x, 1) < Math.Round(_iniProg, 1))
						{
							xa = (float)cssp0.XValue;
							ya = (float)cssp0.YValue;
							continue;
						}
						else if (Math.Round(xa, 1) < Math.Round(_iniProg, 1) && Math.Round(x, 1) > Math.Round(_iniProg, 1))
						{
							// This is the first point past _iniProg after one before it, so the
							// curve starts at the interpolated crossing. Example: previous (8,2),
							// this (12,6) and _iniProg 10 give fracX 0.5 and pa = (10,4). first is
							// cleared so this point becomes the segment end.
							float deltaX = (float)(x - xa);
							float fracX = ((float)_iniProg - xa) / deltaX;
							pa.X = (float)_iniProg;
							pa.Y = (float)(((y - ya) * fracX) + ya);
							first = false;
						}
						if (Math.Round(x, 1) > Math.Round(_endProg, 1))
						{
							// Both ends lie beyond _endProg, so there is nothing to draw; this
							// continue also skips the format index and the update of xa, ya.
							if (xa > _endProg)
								continue;
							// Otherwise the point is moved back to _endProg along the segment, so
							// the curve stops exactly at the end.
							float deltaX = (float)(x - xa);
							float fracX = ((float)_endProg - xa) / deltaX;
							y = ((y - ya) * (float)fracX) + ya;
							x = _endProg;
						}
						// When the series' line type converts to DashStyle.Custom no segments are
						// built; markers and labels still are.
						if (p1.DashStyle != System.Drawing.Drawing2D.DashStyle.Custom)
						{
							if (first)
							{
								pa = new PointF((float)x, (float)y);
								first = false;
							}
							else
							{
								pb = new PointF((float)x, (float)y);
								PointF ca = pa;
								PointF cb = pb;

								bool primocambio = true;
								bool gestioneSeparata = false;
								// Clips segment pa-pb to [MinVal, MaxVal]; a segment wholly above
								// or wholly below is dropped.
								if (isValToFit)
								{
									if ((pa.Y > _procedure.MaxVal && pb.Y > _procedure.MaxVal) || (pa.Y < _procedure.MinVal && pb.Y < _procedure.MinVal))
										primocambio = false;
									else
									{
										// The start is above the top, so ca slides along the
										// segment to where Y = MaxVal. Example: MaxVal 10, pa
										// (0,14) and pb (4,6) give fracX = 4/8 = 0.5 and distX =
										// 2, so ca = (2,10).
										if (pa.Y > _procedure.MaxVal)
										{
											float deltaX = (pa.Y - pb.Y);
											float fracX = (pa.Y - (float)_procedure.MaxVal) / deltaX;
											float distX = (pb.X - pa.X) * fracX;
											ca.X += distX;
											ca.Y = (float)_procedure.MaxVal;
										}
										else if (pa.Y < _procedure.MinVal)
										{
											float deltaX = (pb.Y - pa.Y);
											float fracX = ((float)_procedure.MinVal - pa.Y) / deltaX;
											float distX = (pb.X - pa.X) * fracX;
											ca.X += distX;
											ca.Y = (float)_procedure.MinVal;
										}
										// The end is outside the range, so cb is pulled back to
										// the limit and the path is marked to be split after this
										// segment.
										if (pb.Y > _procedure.MaxVal)
										{
											float deltaX = (pb.Y - pa.Y);
											float fracX = (pb.Y - (float)_procedure.MaxVal) / deltaX;
											float distX = (pb.X - pa.X) * fracX;
											cb.X -= distX;
											cb.Y = (float)_procedure.MaxVal;
											gestioneSeparata = true;
										}
										else if (pb.Y < _procedure.MinVal)
										{
											float deltaX = (pa.Y - pb.Y);
											float fracX = ((float)_procedure.MinVal - pb.Y) / deltaX;
											float distX = (pb.X - pa.X) * fracX;
											cb.X -= distX;
											cb.Y = (float)_procedure.MinVal;
											gestioneSeparata = true;
										}
									}
								}
								if (primocambio)
								{
									// Data values to pixels in the translated, flipped space.
									PointF pxa = new PointF(ca.X * _scaleX * (float)_scaleFactor, ca.Y * _scaleY);
									PointF pxb = new PointF(cb.X * _scaleX * (float)_scaleFactor, cb.Y * _scaleY);
									graphPath[graphPath.Count - 1].AddLine(pxa, pxb);
									if (gestioneSeparata)
									{
										graphPath.Add(new GraphicsPath());
										gestioneSeparata = false;
									}
								}
								// The next segment starts at the unclipped point, so its own
								// clipping is computed from the true values.
								pa = pb;
							}
						}


						// Markers are built in pixel units around the point, so their size does
						// not change with the scale. They are 10-pixel crosses, 6-pixel circles
						// and squares, and an 8-pixel-wide triangle whose apex points up because
						// of the Y flip.
						CDPointMarker marker = cssp0.Marker;
						switch (marker)
						{
							case CDPointMarker.Asterisk:
								path.StartFigure();

								PointF start = new PointF((float)(x * _scaleX * _scaleFactor - 5), (float)(y * _scaleY));
								PointF end = new PointF((float)(x * _scaleX * _scaleFactor + 5), (float)(y * _scaleY));
								path.AddLine(start, end);

								path.StartFigure();
								start = new PointF((float)(x * _scaleX * _scaleFactor), (float)(y * _scaleY - 5));
								end = new PointF((float)(x * _scaleX * _scaleFactor), (float)(y * _scaleY + 5));
								path.AddLine(start, end);

								path.StartFigure();
								RectangleF rc = new RectangleF((float)(x * _scaleX * _scaleFactor - 3), (float)(y * _scaleY - 3), 6, 6);
								path.AddEllipse(rc);
								break;
							case CDPointMarker.Dot:
								// Any filled marker makes the whole marker path of the series
								// filled instead of stroked.
								fillSomething = true;
								RectangleF rec = new RectangleF((float)(x * _scaleX * _scaleFactor - 3), (float)(y * _scaleY - 3), 6, 6);
								path.AddEllipse(rec);
								break;
							case CDPointMarker.Pin:
								path.StartFigure();
								PointF sta = new PointF((float)(x * _scaleX * _scaleFactor - 5), (float)(y * _scaleY));
								PointF en = new PointF((float)(x * _scaleX * _scaleFactor + 5), (float)(y * _scaleY));
								path.AddLine(sta, en);

								path.StartFigure();
								sta = new PointF((float)(x * _scaleX * _scaleFactor), (float)(y * _scaleY - 5));
								en = new PointF((float)(x * _scaleX * _scaleFactor), (float)(y * _scaleY + 5));
								path.AddLine(sta, en);
								break;
							case CDPointMarker.Square:
								fillSomething = true;
								RectangleF r1 = new RectangleF((float)(x * _scaleX * _scaleFactor - 3), (float)(y * _scaleY - 3), 6, 6);
								path.AddRectangle(r1);
								break;
							case CDPointMarker.Triangle:
								fillSomething = true;
								PointF[] pts = new PointF[3];
								pts[0] = new PointF((float)(x * _scaleX * _scaleFactor - 4), (float)(y * _scaleY - 3));
								pts[1] = new PointF((float)(x * _scaleX * _scaleFactor + 4), (float)(y * _scaleY - 3));
								pts[2] = new PointF((float)(x * _scaleX * _scaleFactor), (float)(y * _scaleY + 4));
								path.AddPolygon(pts);
								break;
							case CDPointMarker.None:
								break;
						}
						if (_procedure.ShowDescription)
						{
							// Labels are drawn with the flip undone, so Y positions are negated;
							// the flip is put back after the label.
							graph.ScaleTransform(1, -1);
							float posX = 0;
							float posY = 0;
							float angle = 0;
							string val = "";
							// When this point or the previous one has a description, the text
							// shown is the previous point's description, even if it is empty.
							// Otherwise it is the Y value with _procedure.Decimals decimals.
							if (cssp0.Description != "" || _saveString != "")
							{
								val = _saveString;
							}
							else
								val = cssp0.YValue.ToString("N" + _procedure.Decimals.ToString());

							// Horizontal text with a description is centred on the segment from
							// the previous point and turned to its slope. Example: a segment 20 px
							// wide and 20 px high gives an angle of -45 degrees at its midpoint.
							if (_procedure.TextStyle == ChartTextStyle.Horizontal && (cssp0.Description != "" || _saveString != ""))
							{
								if (i > 0)
								{
									float w = (float)((x - xa) * (_scaleX * _scaleFactor));
									float h = (float)(y - ya) * _scaleY;
									angle = -(float)(180 / Math.PI) * (float)(Math.Atan(h / w));
									posX = (float)((w / 2) + (xa * (_scaleX * _scaleFactor)));
									posY = -((ya * _scaleY) + (h / 2));
								}
							}
							else
							{
								// Every other label is anchored on the point itself.
								posX = (float)(x * (_scaleX * _scaleFactor));
								posY = -(float)y * _scaleY;
							}
							_saveString = cssp0.Description;
							if (isFirstPoint)
							{
								// Vertical and Matched labels are turned -90 degrees so they read
								// upward; Near alignment then puts the text above the anchor and
								// Far puts it below.
								if (_procedure.TextStyle == ChartTextStyle.Vertical)
								{
									GraphicsState gsTemp = graph.Save();
									graph.TranslateTransform(posX, posY);
									graph.RotateTransform(-90);
									graph.DrawString(val, _bandFont, new SolidBrush(_textColor), 0, 0, savedFormats[s][cont]);
									graph.Restore(gsTemp);
								}
								else if (_procedure.TextStyle == ChartTextStyle.Matched)
								{
									GraphicsState gsTemp = graph.Save();
									graph.TranslateTransform(posX, posY);
									graph.RotateTransform(-90);
									graph.DrawString(val, _bandFont, new SolidBrush(_textColor), 0, 0, savedFormats[s][cont]);
									graph.Restore(gsTemp);
								}
								else
								{
									GraphicsState gsTemp = graph.Save();
									graph.TranslateTransform(posX, posY);
									graph.RotateTransform(angle);
									StringFormat sf = new StringFormat();
									sf.Alignment = System.Drawing.StringAlignment.Center;
									graph.DrawString(val, _bandFont, new SolidBrush(_textColor), 0, 0, savedFormats[s][cont]);
									graph.Restore(gsTemp);
								}
							}
							graph.ScaleTransform(1, -1);
						}

						// cont counts the Normal points that got this far and indexes
						// savedFormats[s].
						cont++;
					}
					isFirstPoint = true;
					// Only Normal points become the previous point, with their unclipped values.
					if (cssp0.PointState == ChartPointState.Normal)
					{
						xa = (float)cssp0.XValue;
						ya = (float)cssp0.YValue;
					}
				}
				foreach (GraphicsPath gPath in graphPath)
				{
					graph.DrawPath(p1, gPath);
				}
				// Outline-only markers are stroked with the curve pen; otherwise the marker path
				// is filled in the curve colour.
				if (!fillSomething)
					graph.DrawPath(p1, path);
				else
					graph.FillPath(new SolidBrush(p1.Color), path);

				pa = new PointF(0, 0);
				pb = new PointF(0, 0);
				first = true;
			}
			if (_mouseHandlePoint.HasValue)
			{
				// The grip border is white on a dark grip colour and black on a light one; the
				// grip is a 10-pixel square centred on the held point.
				float g = _gripColor.GetBrightness();
				Pen p1 = null;
				if (g < 0.5f)
					p1 = new Pen(Color.White);
				else
					p1 = new Pen(Color.Black);
				graph.DrawRectangle(p1, (float)(_mouseHandlePoint.Value.X * _scaleX * _scaleFactor - 5), _mouseHandlePoint.Value.Y * _scaleY - 5, 10, 10);
				graph.FillRectangle(new SolidBrush(_gripColor), (float)(_mouseHandlePoint.Value.X * _scaleX * _scaleFactor - 5), _mouseHandlePoint.Value.Y * _scaleY - 5, 10, 10);
			}

			// Undoes the translate and flip before the base class draws.
			graph.Restore(state);
			base.Draw(graph);
		}

		/// <summary>
		/// Method called when a mouse button is pressed over the band area.
		/// </summary>
		/// <param name="location">Mouse location (in pixels)</param>
		/// <param name="ctrl">True if the Ctrl key is pressed</param>
		/// <param name="shift">True if the Shift key is pressed</param>
		public override void MouseDown(System.Drawing.Point location, bool ctrl, bool shift)
		{
		}

		/// <summary>
		/// Method called when mouse is moved across the band area.
		/// </summary>
		/// <param name="location">Mouse location (in pixels)</param>
		/// <param name="left">Mouse left button if true pressed</param>
		/// <param name="middle">Mouse middle button if true pressed</param>
		/// <param name="right">Mouse right button if true pressed</param>
		/// <param name="ctrl">Ctrl keypress if true pressed</param>
		/// <param name="shift">Shift keypress if true pressed</param>
		/// <param name="tooltipText">Text of the tip windows pops up in the documet</param>
		public override void MouseMove(System.Drawing.Point location,
										bool left,
										bool middle,
										bool right,
										bool ctrl,
										bool shift,
										System.Text.StringBuilder tooltipText)
		{
			// Pixel row of Y=0, computed the same way as gy in Draw from the last _rappY.
			float rapp = (float)((_drawArea.Bottom - _drawArea.Top) * _rappY) + _drawArea.Top;
			if (!CheckMousePosition(location, (float)rapp))
				return;

			PointF measure;
			if (_legend)
			{
				// Pixels to data values, the inverse of Draw, with X counted from the legend edge.
				// Example: rapp 220 and _scaleY 20 turn a mouse Y of 120 into a value of 5.
				measure = new PointF((float)((location.X - _legendWidth) / (_scaleX * _scaleFactor) + _iniVisibleProg),
							(float)(rapp - location.Y) / _scaleY);
			}
			else
			{
				measure = new PointF((float)((location.X) / (_scaleX * _scaleFactor) + _iniVisibleProg),
							(float)(rapp - location.Y) / _scaleY);
			}
			// The tooltip text is replaced, not appended to.
			string s = tooltipText.ToString();
			tooltipText.Remove(0, s.Length);
            // Italian culture formats both numbers to 3 decimals with a comma as decimal
            // separator.
            System.Globalization.CultureInfo cul = new System.Globalization.CultureInfo("it-IT", true);
			tooltipText.Append("[" + _diz.TrMsg("Prog") + ": " + measure.X.ToString("N3", cul) + "] - [" + _diz.TrMsg("Valore") + ": " + measure.Y.ToString("N3", cul) + "]");
			// SearchPoint handles hover and drag, moving the held point while the left button is
			// down.
			SearchPoint(left, measure, false);
		}

		/// <summary>
		/// Method called when the value of a curve is manually modified by the user.
		/// </summary>
		/// <param name="val">Value modified by the user</param>
		/// <param name="isValid">False if the val is not in desired range</param>
		public override void UpdateVal(double val, bool isValid)
		{
			// Any value, taken, refused or cancelled, ends the edit: _updateActive stays clear
			// until it is set again.
			bool updateActive = _updateActive;
			_updateActive = false;
			if (updateActive & isValid)
			{
				int c = _procedure[_selectedSerie].Count();
				// The value is the point's Y. As in a drag, the point's X must stay at least 1 away
				// from the neighbours on each side, and at least 1 for the first point.
				double x = _procedure[_selectedSerie][_selectedGripIndex].XValue;
				if (_selectedGripIndex > 0)
				{
					IChartSeriePoint cs = _procedure[_selectedSerie][_selectedGripIndex - 1];
					if (x < cs.XValue + 1)
						return;
				}
				else if (x < 1)
					return;
				if (_selectedGripIndex < c - 1)
				{
					IChartSeriePoint cs = _procedure[_selectedSerie][_selectedGripIndex + 1];
					if (x > cs.XValue - 1)
						return;
				}

				IChartSeriePoint csp = _procedure[_selectedSerie][_selectedGripIndex];
				csp.YValue = val;
				// Removing and reinserting at the same index passes the changed point through the
				// series' own methods. After the removal, Count equals the index only when it was
				// the last point, so it is appended.
				_procedure[_selectedSerie].RemovePoint(_selectedGripIndex);
				if (_selectedGripIndex == _procedure[_selectedSerie].Count())
					_procedure[_selectedSerie].AddPoint(csp);
				else
					_procedure[_selectedSerie].InsertPoint(_selectedGripIndex, csp);

				// Reports the change as a finished edit and schedules a redraw.
				ModifyValue(new PointF((float)csp.XValue, (float)csp.YValue), true);
				Invalidate();
			}
		}

		/// <summary>
		/// Method called when the left mouse button is released, useful when dragging is applied.
		/// </summary>
		/// <param name="location">Mouse location (in pixels)</param>
		/// <param name="ctrl">True if the Ctrl key is pressed</param>
		/// <param name="shift">True if the Shift key is pressed</param>
		/// <param name="proc">New procedure</param>
		/// <param name="position">New datumline position</param>
		/// <returns>Always 0, since this band is never translated</returns>
		public override float MouseUp(System.Drawing.Point location,
								bool ctrl,
								bool shift,
								ref IChartProcedure proc,
								ref int position)
		{
			// A drop matters only when a grip is held. The position is converted as in MouseMove,
			// and SearchPoint either commits it or restores _savePoint.
			if (_mouseHandlePoint.HasValue)
			{
				float rapp = (float)((_drawArea.Bottom - _drawArea.Top) * _rappY) + _drawArea.Top;
				PointF measure;
				if (_legend)
				{
					measure = new PointF((float)((location.X - _legendWidth) / (_scaleX * _scaleFactor) + _iniVisibleProg),
							(float)(rapp - location.Y) / _scaleY);
				}
				else
				{
					measure = new PointF((float)((location.X) / (_scaleX * _scaleFactor) + _iniVisibleProg),
							(float)(rapp - location.Y) / _scaleY);
				}
				SearchPoint(true, measure, true);
			}
			// The grip is released in every case, so the next hover starts a fresh selection.
			_mouseHandlePoint = null;
			Invalidate();
			return 0;
		}

		
		/// <summary>
		/// Finds or moves the grip within editable series. When left is set, the held point follows
		/// pt; a point within 5 pixels of pt is selected only when no grip is held. Earlier series
		/// win: once a series has a hit, later ones are not searched.
		/// </summary>
		private void SearchPoint(bool left, PointF pt, bool mouseUp)
		{
			double min = 1000000;
			bool found = false;
			for (int s = 0; s < _procedure.Count(); s++)
			{
				if (_procedure[s].IsEditable)
				{
					for (int count = _procedure[s].Count(), i = 0; i < count; i++)
					{
						IChartSeriePoint csp = _procedure[s][i];
						if (left)
						{
							// The held point may not come within 1 X unit of either neighbour, nor
							// below X=1 when it is the first. A move that would do so is ignored,
							// and on mouseUp the point is put back at _savePoint. These returns
							// leave the grip held.
							if (i == _selectedGripIndex && s == _selectedSerie && _mouseHandlePoint.HasValue)
							{
								if (_selectedGripIndex > 0)
								{
									IChartSeriePoint cs = _procedure[_selectedSerie][_selectedGripIndex - 1];
									if (pt.X < cs.XValue + 1)
									{
										if (mouseUp)
										{
											csp.XValue = _savePoint.X;
											csp.YValue = _savePoint.Y;
											ModifyValue(new PointF((float)csp.XValue, (float)csp.YValue), mouseUp);
										}
										return;
									}
								}
								else if (pt.X < 1)
								{
									if (mouseUp)
									{
										csp.XValue = _savePoint.X;
										csp.YValue = _savePoint.Y;
										ModifyValue(new PointF((float)csp.XValue, (float)csp.YValue), mouseUp);
									}
									return;
								}
								if (_selectedGripIndex < count - 1)
								{
									IChartSeriePoint cs = _procedure[_selectedSerie][_selectedGripIndex + 1];
									if (pt.X > cs.XValue - 1)
									{
										if (mouseUp)
										{
											csp.XValue = _savePoint.X;
											csp.YValue = _savePoint.Y;
											ModifyValue(new PointF((float)csp.XValue, (float)csp.YValue), mouseUp);
										}
										return;
									}
								}

								// The point is moved, remembered as the last good position and
								// reinserted at the same index (appended when last), and the grip
								// follows it.
								csp.YValue = pt.Y;
								csp.XValue = pt.X;
								_savePoint = pt;
								_procedure[s].RemovePoint(i);
								if (i == count - 1)
								{
									_procedure[s].AddPoint(csp);
								}
								else
								{
									_procedure[s].InsertPoint(i, csp);
								}
								ModifyValue(new PointF((float)csp.XValue, (float)csp.YValue), mouseUp);
								_mouseHandlePoint = new PointF((float)csp.XValue, (float)csp.YValue);
								Invalidate();

								found = true;
								break;
							}
						}
						// Distance in pixels between pt and the point. Example: at 2 px per X unit
						// and _scaleY 20, pt (10.5, 5.1) against (10, 5) gives dx = 1, dy = 2 and
						// dz ≈ 2.24, inside the 5-pixel radius.
						double dx = Math.Abs(pt.X - csp.XValue) * _scaleX * _scaleFactor;
						double dy = Math.Abs(pt.Y - csp.YValue) * _scaleY;
						double dz = Math.Sqrt(Math.Pow(dx, 2) + Math.Pow(dy, 2));
						if (dz < 5 && dz < min)
						{
							min = dz;
							// A new grip is taken only when none is held; during a drag a nearby
							// point just counts as found.
							if (!_mouseHandlePoint.HasValue)
							{
								_selectedGripIndex = i;
								_selectedSerie = s;
								_mouseHandlePoint = new PointF((float)csp.XValue, (float)csp.YValue);
								_savePoint = new PointF((float)csp.XValue, (float)csp.YValue);
								Invalidate();
							}
							found = true;
						}
					}
					if (found)
						break;
				}
			}
			// Nothing is within reach, so a hover grip is dropped.
			if (!found && _mouseHandlePoint.HasValue)
			{
				_mouseHandlePoint = null;
				Invalidate();
			}
		}
	}
}
