/*
 * Abstract base for one horizontal chart band. It keeps the band's pixel area, the scale that
 * turns progs into x pixels, the prog range, colours, and the IChartProcedure whose series it
 * shows. When a procedure is supplied through the constructor or the Procedure setter, the band
 * rebuilds its ChartLegend in a fixed order: UpdateLegend calls AdjustLegend, then PopulateLegend,
 * which passes each element through AlignedElements. Subclasses override Draw, the mouse methods
 * and those two hooks. They report edits, redraw requests and data requests through
 * single-subscriber callbacks registered by the Set*Handler methods.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text;
using Quatania.CDChartElements;
using Quatania.CDTranslatorMgd;
namespace Quatania.CDChartGDI
{
	public abstract class ChartBand: IChartBand
	{
		protected VerticalOrigin _verticalOrigin;
		protected ChartTextStyle _textStyle;
		protected ChartTextAlignment _textAlignment = ChartTextAlignment.Center;
		
		/// <summary>
		/// Multiplied together, _scaleX and _scaleFactor turn a prog value into an x pixel offset.
		/// HectometerChartBand.Draw multiplies by them and MouseDoubleClick divides by them.
		/// </summary>
		protected float _scaleX = 1;
		protected double _scaleFactor = 1;
		/// <summary>
		/// MouseDoubleClick raises a data request only while this holds a value.
		/// </summary>
		protected PointF? _mouseHandlePoint;
		/// <summary>
		/// Together with _selectedSerie, this picks the series and point that ModifyValue reports.
		/// Both must be valid indices into _procedure.
		/// </summary>
		protected int _selectedGripIndex;
		protected int _selectedSerie;
		protected RectangleF _drawArea;
        private double _height;
		protected float _scaleY;
        /// <summary>
        /// Prog range the band draws. _iniVisibleProg is the prog placed at the band's left edge.
        /// </summary>
        protected double _iniProg, _endProg;
        protected double _iniVisibleProg;
        protected double _currentProg;

		/// <summary>
		/// Set to true when a double click raises a data request.
		/// </summary>
		protected bool _updateActive;
        
		protected Color _currentProgColor = Color.Red;
		protected Color _gridColor = Color.LightGray;
		protected Color _gripColor = Color.DarkGray;
		protected Color _backgroundColor = Color.Black;
        protected Color _borderColor = Color.DarkGray;
        protected Color _highBorderColor = Color.BlueViolet;
		protected Color _textColor = Color.Gray;
		protected Font _bandFont = new Font("Verdana",6);

		protected bool _legend;
        /// <summary>
        /// Pixel width kept for the legend. It is subtracted from the border width and used as the
        /// offset and clip width in DrawLegend.
        /// </summary>
        protected int _legendWidth;
        protected bool _labels;
        protected bool _fitHeight;
        /// <summary>
        /// Length in progs of one block in HectometerChartBand.
        /// </summary>
        protected float _stepH;
        private bool   _highlighted;

		/// <summary>
		/// CalculateStep falls back to _maxY when no range is given and stores its rounded result
		/// in _step.
		/// </summary>
		protected double _maxY,_minY, _lenght;
		protected double _step;

		protected ChartLegend _chartLegend;
		protected IChartProcedure _procedure;
        protected IDizionarioMgd _diz;

        public RectangleF DrawArea
		{
			get
			{
				return _drawArea;
			}
			set
			{
				_drawArea = value;
			}
		}
        public double Height
        {
            get
            {
                return _height;
            }
            set
            {
                _height = value;
            }
        }
		public float ScaleX
		{
			set
			{
                _scaleX = value;
			}
		}
		/// <summary>
		/// This is the only setter here that raises the invalidate event. The other setters just
		/// store their value.
		/// </summary>
		public double ScaleFactor
		{
			set
			{
                _scaleFactor = value;
                Invalidate();
            }
		}
        public double IniProg
        {
            set
            {
                _iniProg = value;
            }
        }
        public double EndProg
        {
            set
            {
                _endProg = value;
            }
        }
        public double IniVisibleProg
        {
            set
            {
                _iniVisibleProg = value;
            }
        }
        public double CurrentProg
        {
            set
            {
                _currentProg = value;
            }
        }
        public Color CurrentProgColor
		{
			set
			{
				_currentProgColor = value;
			}
		}
		public Color GridColor
		{
			set
			{
				_gridColor = value;
			}
		}
		public Color GripColor
		{
			set
			{
				_gripColor = value;
			}
		}
		public Color BackgroundColor
		{
			set
			{
				_backgroundColor = value;
			}
		}
        public Color BorderColor
        {
            set
            {
                _borderColor = value;
            }
        }
        public Color HignBorderColor
        {
            set
            {
                _highBorderColor = value;
            }
        }
		public bool Legend
		{
			set
			{
				_legend = value;
			}
		}
        public int LegendWidth
        {
            set
            {
                _legendWidth = value;
            }
        }
        /// <summary>
        /// Also updates a legend that already exists. UpdateLegend passes the stored field to each
        /// new legend, so the value survives a rebuild.
        /// </summary>
        public Color TextColor
		{
			set
			{
				_textColor = value;
				if(_chartLegend!= null)
				{
					_chartLegend.TextColor = _textColor;
				}
			}
		}
		public Font BandFont
		{
			set
			{
				_bandFont = value;
				if(_chartLegend!= null)
				{
					_chartLegend.LegendFont = _bandFont;
				}
			}
		}
		/// <summary>
		/// Both accessors go through the procedure's ShowDescription, and the getter refreshes the
		/// cached field from it. _procedure therefore must be non-null.
		/// </summary>
		public bool Labels
		{
            set
            {
                _labels = value;
                _procedure.ShowDescription = _labels;
            }
            get
            {
                _labels = _procedure.ShowDescription;
                return _labels; 
            }
		}
		public bool FitHeight
		{
            set
            {
                _fitHeight = value;
			}
            get
            {
                return _fitHeight;
            }
        }
        public float StepH
        {
            set
            {
                _stepH = value;
            }
        }
        public bool Highlighted
        {
            set
            {
                _highlighted = value;
            }
            get
            {
                return _highlighted;
            }
        }

		public event ChartDelegates.ChartInvalidateHandler _gripHandler;
		public event ChartDelegates.ChartModifyValueHandler _modifyValueHandler;
        public event ChartDelegates.ChartEndModifyValueHandler _endModifyValueHandler;
        public event ChartDelegates.ChartDataRequestHandler _dataRequest;

        /// <summary>
        /// Asks the single registered listener, if any, to redraw.
        /// </summary>
        protected void Invalidate()
		{
			if(_gripHandler!= null)
			{
				_gripHandler();			
			}
		}
        /// <summary>
        /// Builds the event arguments before checking for listeners, so the selected series and
        /// grip indices must be valid even with no subscriber. While dragging (mouseUp false) only
        /// the modify handler fires. On mouse up only the end handler fires.
        /// </summary>
        protected void ModifyValue(PointF val, bool mouseUp)
		{
			ChartEventArgs arguments = new ChartEventArgs();
			arguments.NewValue = val;
			arguments.Procedure = _procedure;
			arguments.Serie = _procedure[_selectedSerie];
			arguments.Point = _procedure[_selectedSerie][_selectedGripIndex];
            if(_modifyValueHandler!= null && !mouseUp)
			{
				_modifyValueHandler(arguments);			
			}
            if(_endModifyValueHandler!= null)
            {
                if(mouseUp)
                {
                    _endModifyValueHandler(arguments);
                }
            }
        }
        protected void DataRequest(Point location)
        {
            if(_dataRequest!=null)
            {
                _dataRequest(location);
            }
        }
        public virtual void UpdateVal(double val, bool isValid)
        {
        }
        /// <summary>
        /// Leaves _procedure null and creates no legend. Procedure must be set before Labels,
        /// UpdateLegend or PopulateLegend are used.
        /// </summary>
        public ChartBand()
        {
           _diz = (IDizionarioMgd) IDizionarioFactoryMgd.getFactory().getDizionario("CDChartGDI.dll");        
        }
        /// <summary>
        /// The procedure is stored before CreateLegend runs, because the legend takes its title and
        /// elements from it.
        /// </summary>
        public ChartBand(IChartProcedure procedure)
        {
            _procedure = procedure;
 
			_diz = (IDizionarioMgd) IDizionarioFactoryMgd.getFactory().getDizionario("CDChartGDI.dll");        
            CreateLegend();
        }
        /// <summary>
        /// Draws only the band border. Thickness is 2 when highlighted, 0.01 otherwise.
        /// </summary>
        public virtual void Draw(Graphics	graph)
        {
            Pen bguardPen = null;
            if (_highlighted)
            {
                bguardPen = new Pen (_highBorderColor);
                bguardPen.Width = 2;
            }
            else
            {
                bguardPen = new Pen (_borderColor);
                bguardPen.Width = 0.01f;
            }

            // The width leaves out the legend strip and one more pixel, so the right edge stays
            // inside the area.
            graph.DrawRectangle(bguardPen, _drawArea.Left, _drawArea.Top, _drawArea.Width - _legendWidth - 1, _drawArea.Height);
            bguardPen.Dispose();
        }
		public virtual void MouseDown(Point location, bool ctrl, bool shift)
    	{

		}
        public virtual void MouseMove(Point location, bool left, bool middle, bool right, bool ctrl, bool shift, StringBuilder tooltipText)
		{
        }
        public virtual float MouseUp (Point location,  bool ctrl,  bool shift, ref IChartProcedure proc, ref int position)
        {
        	return 0;
		}
        /// <summary>
        /// The data request is raised only if a mouse handle point has already been recorded.
        /// </summary>
        public void MouseDoubleClick(Point location)
		{
            float vOrigin =  ((_drawArea.Bottom - _drawArea.Top) /2 ) + _drawArea.Top;
            PointF mousePointFPos = new PointF((float) (location.X / (_scaleX * _scaleFactor)), vOrigin - location.Y);
            if( _mouseHandlePoint.HasValue)
            {
                _updateActive = true;
                DataRequest(location);
            }
        }
        public void TextMode(ChartTextAlignment alignment, ChartTextStyle style)
		{
			_textStyle = style;
			_textAlignment = alignment;
		}
		public IChartProcedure Procedure
		{
			get
			{
				return _procedure;
			}
			set
			{
				_procedure = value;
                CreateLegend();
			}
		}
		/// <summary>
		/// Registers the handler only when none is set, so a second call through this method is
		/// ignored. The other three Set methods follow the same rule.
		/// </summary>
		public void SetInvalidateHandler(ChartDelegates.ChartInvalidateHandler invHandler)
		{
			if(_gripHandler == null)
			{
                _gripHandler += invHandler;
			}
		}
		public void SetModifyValueHandler(ChartDelegates.ChartModifyValueHandler modValHandler)
		{
			if(_modifyValueHandler == null)
			{
				_modifyValueHandler += modValHandler;
			}
		}
        public void SetEndModifyValueHandler(ChartDelegates.ChartEndModifyValueHandler modEndValHandler)
        {
            if (_endModifyValueHandler == null)
            {
                _endModifyValueHandler += modEndValHandler;
            }
        }
        public void SetDataRequestHandler(ChartDelegates.ChartDataRequestHandler dataReqHandler)
        {
            if(_dataRequest == null)
            {
                _dataRequest += dataReqHandler;
            }
        }
        /// <summary>
        /// Aims at about four grid steps over deltaY and rounds the step up with CorrectValue. With
        /// deltaY 0 it uses a quarter of |_maxY|; for example, _maxY -40 gives 10, which stays 10.
        /// </summary>
        protected void CalculateStep(float deltaY)
		{
			if(deltaY==0)
			{
				_step = Math.Abs(_maxY /4);
			}
			else
			{
				_step =  deltaY/4;
			}
			_step = CorrectValue((float)_step);
		}
        /// <summary>
        /// Called from CalculateStep after _step already holds the same value. Scales it by its
        /// decade, takes the ceiling, then scales back. For example, 7.5 gives 8, 0.075 gives 7.5
        /// then 8 then 0.08, and 50 gives 5 then 50. Zero stays 0; negatives take the first branch.
        /// </summary>
        private float CorrectValue(float value)
		{
			double tempVal=0;
			if(value < 0.001)
			{
				tempVal = value *10000;
			}
			else if(value < 0.01)
			{
				tempVal = value *1000;
			}
			else if(value < 0.1)
			{
				tempVal = value *100;
			}
			else if(value < 1)
			{
				tempVal = value *10;
			}
			else if(value < 10)
			{
				tempVal = value;
			}
			else if(value < 100)
			{
				tempVal = value/10;
			}
			else
			{
				tempVal = value/100;
			}
			// Ceiling, so a step is only ever rounded up, never down.
			int intVal = (int) Math.Ceiling(tempVal);
			if(value < 0.001)
			{
				value = (float) intVal/10000;
			}
			else if(value < 0.01)
			{
				value = (float) intVal/1000;
			}
			else if(_step < 0.1)
			{
				value = (float) intVal/100;
			}
			else
				if(_step < 1)
			{
				value = (float) intVal/10;
			}
			else if(_step < 10)
			{
				value = (float) intVal/1;
			}
			else if(_step < 100)
			{
				value = (float) intVal*10;
			}
			else
			{
				value = (float) intVal*100;
			}

			return value;
		}
		/// <summary>
		/// Runs whenever a procedure is assigned; the procedure must be non-null.
		/// </summary>
		protected void CreateLegend()
		{						
			UpdateLegend();
		}
		/// <summary>
		/// Replaces any existing legend with a new one titled with the procedure name. Elements
		/// added or changed earlier are lost.
		/// </summary>
		public void UpdateLegend()
		{
            
			_chartLegend = new ChartLegend(_procedure.Name, _bandFont,_gridColor,_textColor);
			// The ChartLegend constructor does not store its text colour argument, so it is set
			// here.
			_chartLegend.TextColor = _textColor;
            AdjustLegend();
			PopulateLegend();
		}
        public virtual void AdjustLegend()
        {
        }
        /// <summary>
        /// Adds one legend element per series, in series order.
        /// </summary>
        private void PopulateLegend()
		{
			if(_procedure != null)
			{
				for(int i=0; i< _procedure.Count();i++)
				{
					LegendElement legendEl = new LegendElement();
					// The group name is shown in parentheses unless it is empty or equals the
					// translated "Scenario Corrente" text.
					if(_procedure[i].GroupName != "" && _procedure[i].GroupName != _diz.TrMsg("Scenario Corrente"))
					{
                        legendEl.Text = _procedure[i].Name + "(" + _procedure[i].GroupName + ")";
                    }
					else
					{
                        legendEl.Text = _procedure[i].Name;
                    }

					Pen penLine = new Pen(_procedure[i].SerieColor);
					// A colour whose ARGB is 0 is replaced by red so the sample line is visible.
					if(penLine.Color.ToArgb()==0)
					{
						penLine = new Pen(Color.Red);
					}

                    // Matching is exact and case-sensitive. "Custom" and any unknown name give a
                    // solid line.
                    switch (_procedure[i].SerieLineType)
                    {
                        case "Continuous":
                            penLine.DashStyle = DashStyle.Solid;
                            break;
                        case "Dash":
                            penLine.DashStyle = DashStyle.Dash;
                            break;
                        case "DashDot":
                            penLine.DashStyle = DashStyle.DashDot;
                            break;
                        case "DashDotDot":
                            penLine.DashStyle = DashStyle.DashDotDot;
                            break;
                        case "Dot":
                            penLine.DashStyle = DashStyle.Dot;
                            break;
                        case "Custom":
                            penLine.DashStyle = DashStyle.Solid;
                            break;
                        default:
                            penLine.DashStyle = DashStyle.Solid;
                            break;
                    }
                    legendEl.LineType = penLine;
                    legendEl = AlignedElements(legendEl);
					_chartLegend.AddElement(legendEl);
				}
			}
        }
        /// <summary>
        /// Hook for subclasses. The base marks each element as not aligned, so ChartLegend stacks
        /// it under the previous one.
        /// </summary>
        public virtual LegendElement AlignedElements(LegendElement le)
		{
            LegendElement ele = le;
            ele.AlignedElement = false;
            return ele;
		}
		/// <summary>
		/// Draws nothing unless a legend exists and Legend is true.
		/// </summary>
		protected void DrawLegend(Graphics	graph)
		{
			if(_chartLegend != null && _legend) 
			{
                // The saved state is restored after drawing, so the shift and clip do not affect
                // later drawing. ChartLegend.Draw lays itself out from the clip bounds set here.
                GraphicsState legend = graph.Save();

                graph.TranslateTransform(-_legendWidth, 0);
                RectangleF legendRect = new RectangleF(0,_drawArea.Top,_legendWidth, _drawArea.Height);
                graph.SetClip(legendRect);
				_chartLegend.Draw(graph);
                graph.Restore(legend);
            }
        }
		/// <summary>
		/// Scans every point of every series for the smallest and largest XValue, cast to float.
		/// With no procedure or no points, ini stays 1e9 and end -1e9, so ini &gt; end means empty.
		/// </summary>
		public void GetProgLimits(out float ini, out float end)
		{
			ini = 1000000000;
			end = -1000000000;
			if(_procedure != null)
			{
				for(int i=0; i< _procedure.Count();i++)
				{
					int c = _procedure[i].Count();
					for(int j=0; j< c;j++)
					{
						IChartSeriePoint p = _procedure[i][j];
						if(p.XValue > end)
						{
							end = (float) p.XValue;
						}
						if(p.XValue < ini)
						{
							ini = (float) p.XValue;
						}
					}
				}
			}
		}
        /// <summary>
        /// Y is measured from vOrigin. With Top 100, Bottom 200 and vOrigin 150, the limits are -50
        /// and 50: Y 210 gives 60 and is rejected, Y 90 gives -60 and is rejected. When the legend
        /// is shown, points inside its strip are rejected too.
        /// </summary>
        protected bool CheckMousePosition(Point location, float vOrigin)
        {
            float top = _drawArea.Top - vOrigin;
            float bottom = _drawArea.Bottom - (int) vOrigin;
            if(_legend && location.X < _legendWidth)
                return false;
            if(location.Y > vOrigin && location.Y - vOrigin > bottom)
                return false;
            if(location.Y < vOrigin && location.Y - vOrigin < top)
                return false;
            return true;
        }
	}
}
