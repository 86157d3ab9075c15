/*
 * Holds the title and an ordered list of LegendElements and draws them inside the clip bounds of
 * the Graphics it receives. The title sits at the top left. Each element's text is right-aligned
 * so that it ends where its sample line begins, and the line fills the right-hand third. Aligned
 * elements are spread evenly over the height; the others are stacked one text line apart. The
 * mouse methods do nothing.
 */
using System.Drawing;
using System.Collections.Generic;
using System.Text;
using Quatania.CDChartElements;

namespace Quatania.CDChartGDI
{
	public class ChartLegend : IChartLegend
    {
        private Font    _legendFont;
        private Color _gridColor = Color.Black;
        private Color _textColor = Color.Black;
        protected Color _borderColor = Color.DarkGray;
        private List<LegendElement> _elements = new List<LegendElement>();
		private string _description = "";
        private bool    _showSerieText = true;
        private bool    _showSerieLine = true;
        public Font  LegendFont
		{
			get
			{
				return _legendFont;
			}
			set
			{
				_legendFont = value;
			}
		}
        public Color GridColor
		{
			get
			{
				return _gridColor;
			}
			set
			{
				_gridColor = value;
			}
		}
        public Color TextColor
		{
			get
			{
				return _textColor;
			}
			set
			{
				_textColor = value;
			}
		}
        public Color BorderColor
        {
            set
            {
                _borderColor = value;
            }
        }
		public string Description
		{
			get
			{
				return _description;
			}
			set
			{
				_description = value;
			}
		}
        public bool ShowSerieText
        {
            get
            {
                return _showSerieText;
            }
            set
            {
                _showSerieText = value;
            }
        }
        public bool ShowSerieLine
        {
            get
            {
                return _showSerieLine;
            }
            set
            {
                _showSerieLine = value;
            }
        }
        /// <summary>
        /// Throws ArgumentOutOfRangeException from the list when index is outside 0..Count-1.
        /// </summary>
        public LegendElement this[int index]
        {
            set
            {
                _elements[index] = value;
            }
            get
            {
                return _elements[index];
            }
        }

		public ChartLegend()
		{
		}
        /// <summary>
        /// textColor is not stored. ChartBand.UpdateLegend sets TextColor right after construction.
        /// </summary>
        public ChartLegend(string description, Font font, Color gridColor, Color textColor)
		{
			_description = description;
			_legendFont = font;
			_gridColor = gridColor;
		}

		public void Draw(Graphics	graph)
		{
            // This is one third of the clip width, not one half. The sample lines occupy that
            // right-hand third.
            float halfWidth = graph.ClipBounds.Width * 1/3;
            float vertPos = 0;
            graph.DrawRectangle (new Pen(_borderColor), graph.ClipBounds.X, graph.ClipBounds.Y, graph.ClipBounds.Width, graph.ClipBounds.Height);
             PointF pos = new PointF(graph.ClipBounds.X, graph.ClipBounds.Y);
			StringFormat format = new StringFormat();
			format.Alignment = StringAlignment.Near;
			SizeF sizeStr = graph.MeasureString(_description,_legendFont);
			vertPos = sizeStr.Height;
			graph.DrawString(_description, _legendFont, new SolidBrush(_textColor), pos, format);
		        pos.Y += vertPos;

            // With a point origin, Far alignment puts the text to the left of pos.X, so the text
            // ends at pos.X.
            format.Alignment = StringAlignment.Far;
            int cont = 0;

            if(_showSerieLine)
            {
                // With lines shown, text ends at two thirds of the width. Without lines, it ends
                // at the right edge.
                pos.X = pos.X + (graph.ClipBounds.Width - halfWidth);
            }
            else
            {
                pos.X = pos.X + graph.ClipBounds.Width;
            }
            foreach(LegendElement el in _elements)
			{
                if(el.AlignedElement)
                {
                    // Splits the height into 2n+1 slots and places element k at slot 2k+1,
                    // measured from the clip top and not below the title. With 3 elements and
                    // height 70, each slot is 10 and the elements sit at 10, 30 and 50.
                    vertPos = (graph.ClipBounds.Height / (_elements.Count * 2 + 1)) * (cont * 2 + 1);
                    pos.Y = graph.ClipBounds.Y + vertPos;
                }
                sizeStr = graph.MeasureString(el.Text, _legendFont);
                if(_showSerieLine) 
                {
                    // The sample line is drawn at the vertical middle of the element's text.
                    graph.DrawLine(el.LineType, new PointF(graph.ClipBounds.X + (graph.ClipBounds.Width - halfWidth), pos.Y + sizeStr.Height/2), new PointF(graph.ClipBounds.X + graph.ClipBounds.Width - 1, pos.Y + sizeStr.Height/2));
                }
                if(_showSerieText)
                {
                    graph.DrawString(el.Text,_legendFont, new SolidBrush(_textColor),pos, format);
                }
                // Only non-aligned elements move the pen down, by their own text height.
                if(!el.AlignedElement)
                {
                    vertPos = sizeStr.Height;
                    pos.Y += vertPos;
                }
                cont++;
			}
		}

		public void MouseDown(Point location,  bool ctrl,  bool shift)
		{ 
		}

		public void MouseMove(Point location,  bool left,  bool middle, bool right, bool ctrl, bool shift, StringBuilder tooltipText)
		{
		}

		public float MouseUp (Point location,  bool ctrl,  bool shift, ref IChartProcedure proc, ref int position)
		{
			return 0;
		}
        public void MouseDoubleClick(Point location)
		{
		}
		/// <summary>
		/// Returns the new count, which is one more than the index of the added element.
		/// </summary>
		public int AddElement(LegendElement element)
		{
			_elements.Add(element);
			return _elements.Count;
		}
		public void InsertElement(int index, LegendElement element)
		{
			_elements.Insert(index, element);
		}
		public void RemoveElement(int index)
		{
			_elements.RemoveAt(index);
		}
		public int Count()
		{
			return _elements.Count;
		}
	}
}
