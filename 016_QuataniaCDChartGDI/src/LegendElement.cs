/*
 * Holds one legend entry: its caption text, the pen for its sample line and an alignment flag,
 * kept in plain backing fields.
 */
using System.Drawing;

namespace Quatania.CDChartGDI
{
	public struct LegendElement
	{
		private string _text;
		private Pen lineType;
		private bool alignedElement;

		public string Text
		{
			get { return _text; }
			set { _text = value; }
		}
		public Pen LineType
		{
			get { return lineType; }
			set { lineType = value; }
		}
		public bool AlignedElement
		{
			get { return alignedElement; }
			set { alignedElement = value; }
		}
	}
}
