/*
 * Draws a band of elements, each built from a pair of consecutive series points. PrepareData runs
 * only in the procedure constructor and copies every pair into an ElementsData with start, end,
 * type and description. Draw therefore shows that snapshot, not later point changes. Draw puts the
 * origin on the band's vertical middle with Y pointing up. It draws Arc elements as straight lines
 * on that middle and the Corner types as half-ellipses bowing one way or the other. Each
 * description is then written after the flip is undone. MouseMove replaces the tooltip text with
 * the progressive under the cursor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Drawing;
using Quatania.CDChartElements;


namespace Quatania.CDChartGDI
{
    public class TangentTransChartBand : ChartBand
    {
        #region Private members

        /// <summary>
        /// One span from two consecutive series points: xIni, Type and Description come from the
        /// first point, and xEnd from the second.
        /// </summary>
        private struct ElementsData
        {
            public float xIni;
            public float xEnd;
            public ElementType Type;
            public string Description;
        }

        /// <summary>
        /// Holds one array per series, in procedure order; it stays null for the parameterless
        /// constructor or a procedure with no series.
        /// </summary>
        ElementsData[][] _elements;

        #endregion

        #region Public Methods

        public TangentTransChartBand()
            : base()
        {
        }

        public TangentTransChartBand(IChartProcedure procedure)
            : base(procedure)
        {
            if (_chartLegend != null)
            {
                _chartLegend.ShowSerieLine = false;
                _chartLegend.ShowSerieText = false;
            }
            PrepareData();
        }

        public override void AdjustLegend()
        {
            if (_chartLegend != null)
            {
                // The constructor hides the series line; this turns it on.
                _chartLegend.ShowSerieLine=true;
           }
        }

        public override void Draw(Graphics graph)
        {
            DrawLegend(graph);
            System.Drawing.Drawing2D.GraphicsState gs = graph.Save();
            // Vertical middle of the draw area; for example, Top 20 and Bottom 80 give 50.
            float zeroY = (_drawArea.Bottom - _drawArea.Top) / 2 + _drawArea.Top;
            _scaleY = 1F;
            graph.TranslateTransform((float)(-_iniVisibleProg * _scaleX * _scaleFactor),zeroY );
            // With _scaleY forced to 1, this flips Y so that positive values go up from the middle
            // line.
            graph.ScaleTransform(1, -_scaleY);
             
            PointF[][] descPos=new PointF[_procedure.Count()][];
            
            StringFormat sFormat = new StringFormat();
            sFormat.Alignment = StringAlignment.Center;
            sFormat.LineAlignment = StringAlignment.Far;
            
            // For example, a band height of 60 gives barSize 10; every Corner arc below spans one
            // barSize above and below the middle line.
            float barSize=_drawArea.Height/6F;
            
            if (_procedure.Count()>0)
            {
                #region Description positions calculation
                
                for (int i=0;i<_procedure.Count();i++)
                {
                    // descPos runs parallel to _elements[i]; j supplies the element index that
                    // foreach does not give.
                    descPos[i]=new PointF[_elements[i].Length];
                
                    int j=0;

                    foreach (ElementsData d in _elements[i])
                    {
                        // Sets label heights: Arc labels at the middle line, Corner/Corner3 at one
                        // barSize, Corner2/Corner4 at two. Any other type keeps (0, 0). X is the
                        // element midpoint in progressive units, scaled when drawn.
                        switch (d.Type)
                        {
                            case ElementType.Arc:
                                descPos[i][j] =  new PointF((d.xEnd-d.xIni)/2+d.xIni, 0);
                                break;
                            case ElementType.Corner:
                            case ElementType.Corner3:
                                descPos[i][j]= new PointF((d.xEnd-d.xIni)/2+d.xIni, barSize);
                                break;
                            case ElementType.Corner2:
                            case ElementType.Corner4:
                                descPos[i][j]= new PointF((d.xEnd-d.xIni)/2+d.xIni, barSize*2);
                                break;
                        }
                        j++;
                    }
                }
                #endregion
                
                #region Graphic data representation
                for (int i = 0; i < _procedure.Count(); i++)                    
                {
                    Pen pe=new Pen(_procedure[i].SerieColor);
                    foreach (ElementsData d in _elements[i])
                    {
                        // An element is drawn only when it lies wholly inside [_iniProg, _endProg]
                        // and does not run backward. An unpaired last element keeps xEnd 0, so one
                        // starting above 0 is skipped.
                        if (d.xIni<_iniProg||
                            d.xEnd<d.xIni||
                            d.xEnd>_endProg)
                            continue;
                        switch (d.Type)
                        {                            
                            case ElementType.Arc:
                                graph.DrawLine(pe, new PointF((float)(d.xIni * _scaleX * _scaleFactor), 0),
                                    new PointF((float)(d.xEnd * _scaleX * _scaleFactor), 0));
                                break;

                            case ElementType.Corner:
                            case ElementType.Corner3:
                                // The ellipse box runs from y = −barSize to 3·barSize and is swept
                                // from 180° to 360°. In the flipped frame, the ends sit one
                                // barSize above the middle and the arc dips to one barSize below
                                // it.
                                graph.DrawArc(pe, 
                                    (float)(d.xIni * _scaleX * _scaleFactor), 
                                    -barSize, 
                                    (float)((d.xEnd - d.xIni) * _scaleX * _scaleFactor), 
                                    barSize*4,
                                    180, 
                                    180);
                                break;

                            case ElementType.Corner4:
                            case ElementType.Corner2:
                                // The box runs from −3·barSize to barSize and is swept from 0° to
                                // 180°. The ends sit one barSize below the middle and the arc
                                // rises to one barSize above it.
                                graph.DrawArc(pe, 
                                    (float)(d.xIni * _scaleX * _scaleFactor), 
                                    -barSize*3,
                                     (float)((d.xEnd - d.xIni) * _scaleX * _scaleFactor),
                                    barSize*4,  
                                    0,
                                    180);
                                break;

                        }
                    }
                }
                #endregion

                #region Description draw
                // With _scaleY 1, this scale is −1, which undoes the flip so text is upright. From
                // here, positive Y lies below the middle line, and Far alignment rests each
                // label's bottom edge on its point.
                graph.ScaleTransform(1, 1F/-_scaleY);
                for(int i=0;i<_procedure.Count();i++)
                {                    
                    int j=0;
                    foreach (ElementsData d in _elements[i])
                    {
                        PointF p=new PointF();
                        
                        // Label X uses the same progressive-to-pixel scaling as the shapes.
                        // Descriptions are written for every element, without the range test
                        // applied to the shapes.
                        p.X=(float)(descPos[i][j].X*_scaleFactor*_scaleX);
                        p.Y=descPos[i][j].Y*_scaleY;
                                             
                        graph.DrawString(d.Description, 
                            _bandFont,
                            new SolidBrush(_textColor), 
                            p, 
                            sFormat);
                        j++;
                    }
                }
                #endregion
            }
            graph.Restore(gs);
            base.Draw(graph);
        }

        public override void MouseDown(Point location, bool ctrl, bool shift)
        {
        }

        public override void MouseMove(Point location, bool left, bool middle, bool right, bool ctrl, bool shift, StringBuilder tooltipText)
        {
            // This reduces to _drawArea.Bottom, which is the value CheckMousePosition receives.
            float zeroY = (_drawArea.Bottom - _drawArea.Top) + _drawArea.Top;

            if (!CheckMousePosition(location, zeroY))
                return;
             PointF click;            
           if (_legend)
           {
                // Inverts Draw's horizontal mapping after removing the legend width. For example,
                // X 160, _legendWidth 100, _scaleX·_scaleFactor 3 and _iniVisibleProg 50 give 60/3
                // + 50 = 70.
                click = new PointF((float)((location.X - _legendWidth) / (_scaleX * _scaleFactor) + _iniVisibleProg), ((zeroY- location.Y) / _scaleY));
           }
           else
           {

               click = new PointF((float)(location.X / (_scaleX * _scaleFactor) + _iniVisibleProg), ((zeroY - location.Y) / _scaleY));
           }

            string text = tooltipText.ToString();
            // Empties the caller's builder in place, so any earlier tooltip text is replaced
            // rather than extended.
            tooltipText.Remove(0, text.Length);
            System.Globalization.CultureInfo culture = new System.Globalization.CultureInfo("it-IT", true);
            // Only X is shown, with three decimals in Italian number formatting; for example,
            // 1234.5 becomes 1.234,500.
            tooltipText.Append("[" + _diz.TrMsg("Prog") + ": " + click.X.ToString("N3", culture) + "]");
        }

        public override float MouseUp(Point location, bool ctrl, bool shift, ref IChartProcedure proc, ref int position)
        {
            // Returns 0 and leaves proc and position unchanged.
            return 0;
        }

        #endregion

        #region Private methods
        
        private void PrepareData()
        {
            int cntPrg=_procedure.Count();
            
            if (cntPrg>0)
            {
                _elements=new ElementsData[cntPrg][];
                
                for (int i=0;i<cntPrg;i++)
                {
                    int cntEl=_procedure[i].Count();          
          
                    // Rounds the element count up, so 5 points give 3 elements and the last one
                    // holds only a start.
                    if (cntEl%2==1)
                        cntEl++;
            
                    _elements[i]=new ElementsData[cntEl/2];

                    bool addEl=true;
                    int pos=0;
                    // Resets to the real point count, since the rounded-up value would read one
                    // point too many.
                    cntEl=_procedure[i].Count();
          
                    for (int k=0;k<cntEl;k++)
                    {                                               
                        // A point that throws is skipped without toggling addEl, so the next point
                        // takes its place in the pair.
                        try
                        {
                            
                            IChartSeriePoint pred = _procedure[i][k];
                            if (addEl)
                            {
                                _elements[i][pos]=new ElementsData();
                                _elements[i][pos].xIni=(float)pred.XValue;
                                _elements[i][pos].Description=pred.Description;
                                _elements[i][pos].Type=pred.ElementType;
                                addEl=false;
                  
                            }
                            else 
                            {
                                _elements[i][pos].xEnd=(float)pred.XValue;
                                addEl=true;
                                pos++;
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }
        }

            #endregion

    }
}
