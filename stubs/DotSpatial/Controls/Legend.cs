// Stand-in for DotSpatial.Controls.Legend (DotSpatial 1.x): the list of the map's layers, top layer
// first, each with the colours and texts of its categories.
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DotSpatial.Data;
using DotSpatial.Symbology;

namespace DotSpatial.Controls
{
    public class Legend : Control
    {
        public Legend() { DoubleBuffered = true; }

        public Rectangle ControlRectangle { get; set; }
        public Rectangle DocumentRectangle { get; set; }
        public bool HorizontalScrollEnabled { get; set; }
        public bool VerticalScrollEnabled { get; set; }
        public bool IsInitialized { get; set; }
        public bool ResetOnResize { get; set; }
        public int Indentation { get; set; }
        public IProgressHandler ProgressHandler { get; set; }
        public Color SelectionFontColor { get; set; }
        public Color SelectionHighlight { get; set; }
        internal Map MapControl;

        /// <summary>
        /// Draws only layer names and colour boxes, with no check boxes, no expanding and no
        /// clicking on layers, all of which DotSpatial's legend offers.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Map map = MapControl;
            if (map == null) return;
            float y = 4;
            foreach (MapLayer l in map.MapLayers.AsEnumerable().Reverse())
            {
                e.Graphics.DrawString(l.LegendText, Font, Brushes.Black, 4, y);
                y += Font.Height + 2;
                var items = l is MapRasterLayer r ? r.Symbolizer.Scheme.Categories.Select(c => new { c.LegendText, Color = c.HighColor })
                    : ((IMapFeatureLayer)l).LegendItems.OfType<FeatureCategory>().Select(c => new { c.LegendText, Color = c.Fill.A > 0 ? c.Fill : c.Outline });
                foreach (var i in items)
                {
                    using (Brush b = new SolidBrush(i.Color)) e.Graphics.FillRectangle(b, Indentation / 2, y + 2, 12, Font.Height - 4);
                    e.Graphics.DrawString(i.LegendText, Font, Brushes.Black, Indentation, y);
                    y += Font.Height + 2;
                }
            }
        }
    }
}
