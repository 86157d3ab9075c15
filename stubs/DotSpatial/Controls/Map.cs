// Stand-in for DotSpatial.Controls.Map (DotSpatial 1.x): the map control that draws its layers,
// pans with the mouse (Pan mode) or leaves the clicks to the form (Select mode), zooms with the
// wheel and reports the map position of the mouse.
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DotSpatial.Data;
using DotSpatial.Projections;
using DotSpatial.Topology;
using Nts = NetTopologySuite.Geometries;

namespace DotSpatial.Controls
{
    /// <summary>
    /// Only three modes here; DotSpatial's FunctionMode also has zoom, info, measure and label
    /// modes.
    /// </summary>
    public enum FunctionMode { None, Pan, Select }

    public enum ActionMode { Always, Never, Prompt, PromptOnce }

    public class GeoMouseArgs : MouseEventArgs
    {
        public GeoMouseArgs(MouseEventArgs e, Coordinate location) : base(e.Button, e.Clicks, e.X, e.Y, e.Delta) { GeographicLocation = location; }
        public Coordinate GeographicLocation { get; private set; }
    }

    public class Map : Control
    {
        private readonly MapLayerCollection layers;
        private double left, top, scale = 1;        // map position of the top-left pixel, map units a pixel
        private Point? panFrom;

        public Map()
        {
            layers = new MapLayerCollection(this);
            DoubleBuffered = true;
        }

        /// <summary>
        /// These flags are only stored, and no drawing or zooming code here reads them, while
        /// DotSpatial uses several of them for its back buffer, label collisions, selection and
        /// zoom limits.
        /// </summary>
        public bool CollectAfterDraw { get; set; }
        public bool CollisionDetection { get; set; }
        public bool ExtendBuffer { get; set; }
        public bool IsBusy { get; set; }
        public bool IsZoomedToMaxExtent { get; set; }
        public bool RedrawLayersWhileResizing { get; set; }
        public bool SelectionEnabled { get; set; }
        public bool ZoomOutFartherThanMaxExtent { get; set; }
        public FunctionMode FunctionMode { get; set; }
        private Legend legend;
        public Legend Legend { get { return legend; } set { legend = value; if (value != null) value.MapControl = this; } }
        public IProgressHandler ProgressHandler { get; set; }
        /// <summary>
        /// Only stored: layers are drawn in their own coordinates without reprojecting or
        /// prompting, while DotSpatial uses these modes when a layer's projection is missing or
        /// differs from the map's.
        /// </summary>
        public ActionMode ProjectionModeDefine { get; set; }
        public ActionMode ProjectionModeReproject { get; set; }

        public event EventHandler<GeoMouseArgs> GeoMouseMove;

        public IMapLayerCollection Layers { get { return layers; } }

        /// <summary>The coordinate system of the first layer that has one.</summary>
        public ProjectionInfo Projection { get { return layers.Select(l => l.Projection).FirstOrDefault(p => p != null) ?? new ProjectionInfo(); } }

        public IMapLayer AddLayer(string fileName) { return layers.Add(fileName); }

        public IMapFeatureLayer[] GetFeatureLayers() { return layers.OfType<IMapFeatureLayer>().ToArray(); }

        public IMapRasterLayer[] GetRasterLayers() { return layers.OfType<IMapRasterLayer>().ToArray(); }

        public void ZoomToMaxExtent()
        {
            Nts.Envelope e = new Nts.Envelope();
            foreach (MapLayer l in layers) e.ExpandToInclude(l.Extent);
            if (e.IsNull) return;
            int w = Math.Max(ClientSize.Width, 1), h = Math.Max(ClientSize.Height, 1);
            scale = Math.Max(e.Width / w, e.Height / h);
            if (scale <= 0) scale = 1;
            left = e.Centre.X - scale * w / 2;
            top = e.Centre.Y + scale * h / 2;
            IsZoomedToMaxExtent = true;
            ResetBuffer();
        }

        public Coordinate PixelToProj(Point p) { return new Coordinate(left + p.X * scale, top - p.Y * scale); }

        private PointF ProjToPixel(double x, double y) { return new PointF((float)((x - left) / scale), (float)((top - y) / scale)); }

        public void ResetBuffer()
        {
            Invalidate();
            if (Legend != null) Legend.Invalidate();
        }

        internal MapLayerCollection MapLayers { get { return layers; } }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            foreach (MapLayer l in layers.ToArray()) l.Draw(e.Graphics, ProjToPixel);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (FunctionMode == FunctionMode.Pan && e.Button == MouseButtons.Left) panFrom = e.Location;
            base.OnMouseDown(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (panFrom.HasValue)
            {
                left -= (e.X - panFrom.Value.X) * scale;
                top += (e.Y - panFrom.Value.Y) * scale;
                panFrom = e.Location;
                Invalidate();
            }
            base.OnMouseMove(e);
            if (GeoMouseMove != null) GeoMouseMove(this, new GeoMouseArgs(e, PixelToProj(e.Location)));
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            panFrom = null;
            base.OnMouseUp(e);
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            Coordinate c = PixelToProj(e.Location);
            scale *= e.Delta > 0 ? 0.8 : 1.25;
            left = c.X - e.X * scale;
            top = c.Y + e.Y * scale;
            Invalidate();
            base.OnMouseWheel(e);
        }
    }
}
