// Stand-in for the map layers of DotSpatial.Controls (DotSpatial 1.x): raster layers drawn with
// their colour scheme, feature layers drawn with their categories, and the map's layer list.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using DotSpatial.Data;
using DotSpatial.Projections;
using DotSpatial.Symbology;
using Nts = NetTopologySuite.Geometries;

namespace DotSpatial.Controls
{
    public interface IMapLayer
    {
        bool IsSelected { get; set; }
        string LegendText { get; set; }
        ProjectionInfo Projection { get; }
    }

    public interface IMapRasterLayer : IMapLayer, IGetBitmap
    {
        int NumRows { get; }
        int NumColumns { get; }
        IRaster DataSet { get; }
        double NoDataValue { get; }
        double Maximum { get; }
        double Minimum { get; }
        IRasterSymbolizer Symbolizer { get; }
        IRasterBounds Bounds { get; }
        string Filename { get; }
        IGetBitmap BitmapGetter { get; }
    }

    public interface IMapFeatureLayer : IMapLayer
    {
        IFeatureSet DataSet { get; }
        IFeatureScheme Symbology { get; set; }
        IEnumerable<ILegendItem> LegendItems { get; }
    }

    public abstract class MapLayer : IMapLayer
    {
        public bool IsSelected { get; set; }
        public string LegendText { get; set; }
        public abstract ProjectionInfo Projection { get; }
        internal abstract Nts.Envelope Extent { get; }
        internal abstract void Draw(Graphics g, Func<double, double, PointF> toPixel);
    }

    public class MapRasterLayer : MapLayer, IMapRasterLayer
    {
        private Bitmap bitmap;

        public MapRasterLayer(IRaster raster)
        {
            DataSet = raster;
            raster.GetStatistics();
            Symbolizer = new RasterSymbolizer(raster);
            LegendText = raster.Filename == null ? "Raster" : Path.GetFileNameWithoutExtension(raster.Filename);
        }

        public IRaster DataSet { get; private set; }
        public int NumRows { get { return DataSet.NumRows; } }
        public int NumColumns { get { return DataSet.NumColumns; } }
        public double NoDataValue { get { return DataSet.NoDataValue; } }
        public double Maximum { get { return DataSet.Maximum; } }
        public double Minimum { get { return DataSet.Minimum; } }
        public IRasterSymbolizer Symbolizer { get; private set; }
        public IRasterBounds Bounds { get { return DataSet.Bounds; } }
        public string Filename { get { return DataSet.Filename; } }
        public override ProjectionInfo Projection { get { return DataSet.Projection; } }
        public IGetBitmap BitmapGetter { get { return this; } }

        /// <summary>The raster drawn with its colour scheme, one pixel a cell.</summary>
        public Bitmap GetBitmap()
        {
            if (bitmap != null) return bitmap;
            bitmap = new Bitmap(NumColumns, NumRows);
            bitmap.SetResolution(96, 96);
            for (int i = 0; i < NumRows; i++)
                for (int j = 0; j < NumColumns; j++) bitmap.SetPixel(j, i, Symbolizer.GetColor(DataSet.Value[i, j]));
            return bitmap;
        }

        internal override Nts.Envelope Extent
        {
            get
            {
                Nts.Envelope e = new Nts.Envelope();
                foreach (Topology.Coordinate c in new[] { Bounds.TopLeft(), Bounds.BottomLeft(), Bounds.BottomRight() }) e.ExpandToInclude(c.X, c.Y);
                double[] a = Bounds.AffineCoefficients;
                e.ExpandToInclude(a[0] + a[1] * NumColumns, a[3] + a[4] * NumColumns);
                return e;
            }
        }

        internal override void Draw(Graphics g, Func<double, double, PointF> toPixel)
        {
            Topology.Coordinate tl = Bounds.TopLeft(), bl = Bounds.BottomLeft();
            double[] a = Bounds.AffineCoefficients;
            g.InterpolationMode = InterpolationMode.NearestNeighbor;
            g.PixelOffsetMode = PixelOffsetMode.Half;
            PointF p0 = toPixel(tl.X, tl.Y), p1 = toPixel(a[0] + a[1] * NumColumns, a[3] + a[4] * NumColumns), p2 = toPixel(bl.X, bl.Y);
            if (a[2] == 0 && a[4] == 0)
                g.DrawImage(GetBitmap(), new RectangleF(p0.X, p0.Y, p1.X - p0.X, p2.Y - p0.Y), new RectangleF(0, 0, NumColumns, NumRows), GraphicsUnit.Pixel);
            else
                g.DrawImage(GetBitmap(), new[] { p0, p1, p2 });
        }
    }

    public class MapFeatureLayer : MapLayer, IMapFeatureLayer
    {
        private static readonly Color[] defaults = { Color.Blue, Color.DarkGreen, Color.Purple, Color.DarkOrange, Color.Brown };
        private static int count;

        public MapFeatureLayer(IFeatureSet featureSet)
        {
            DataSet = featureSet;
            LegendText = featureSet.Name;
            // Colours come from a fixed round of five, shared by all feature layers through the
            // static counter, so the nth layer created always gets the same colour; DotSpatial
            // gives a new layer a random colour.
            Color c = defaults[count++ % defaults.Length];
            Symbology = featureSet.FeatureType == FeatureType.Polygon ? (IFeatureScheme)new PolygonScheme { Categories = { new PolygonCategory(Color.FromArgb(60, c), c, 1) } }
                : new LineScheme { Categories = { new LineCategory(c, 1) } };
        }

        public IFeatureSet DataSet { get; private set; }
        public IFeatureScheme Symbology { get; set; }
        public IEnumerable<ILegendItem> LegendItems { get { return Symbology.GetCategories(); } }
        public override ProjectionInfo Projection { get { return DataSet.Projection; } }
        internal override Nts.Envelope Extent { get { return ((FeatureSet)DataSet).Extent; } }

        internal override void Draw(Graphics g, Func<double, double, PointF> toPixel)
        {
            g.SmoothingMode = SmoothingMode.AntiAlias;
            foreach (Feature f in DataSet.Features)
            {
                FeatureCategory cat = Symbology.GetCategories().FirstOrDefault(k => k.Matches(f.DataRow));
                if (cat == null) continue;
                using (Pen pen = new Pen(cat.Outline, (float)Math.Max(cat.Width, 1)))
                    for (int i = 0; i < f.Geometry.NumGeometries; i++)
                    {
                        Nts.Geometry part = f.Geometry.GetGeometryN(i);
                        if (part is Nts.Polygon poly)
                        {
                            using (GraphicsPath path = new GraphicsPath(FillMode.Alternate))
                            {
                                foreach (Nts.LineString ring in new[] { poly.ExteriorRing }.Concat(poly.InteriorRings))
                                    path.AddPolygon(ring.Coordinates.Select(c => toPixel(c.X, c.Y)).ToArray());
                                using (Brush b = new SolidBrush(cat.Fill)) g.FillPath(b, path);
                                if (cat.Width > 0) g.DrawPath(pen, path);
                            }
                        }
                        else if (part.NumPoints > 1)
                            g.DrawLines(pen, part.Coordinates.Select(c => toPixel(c.X, c.Y)).ToArray());
                        else if (part.NumPoints == 1)
                        {
                            PointF p = toPixel(part.Coordinate.X, part.Coordinate.Y);
                            g.DrawRectangle(pen, p.X - 2, p.Y - 2, 4, 4);
                        }
                    }
            }
        }
    }

    public class MapPolygonLayer : MapFeatureLayer
    {
        public MapPolygonLayer(IFeatureSet featureSet) : base(featureSet) { }

        /// <summary>
        /// This property can only be set, and setting it replaces the whole scheme with one
        /// category of outline width 1 that takes just the fill and outline colours; DotSpatial's
        /// Symbolizer can also be read.
        /// </summary>
        public PolygonSymbolizer Symbolizer
        {
            set { Symbology = new PolygonScheme { Categories = { new PolygonCategory(value.Fill, value.Outline, 1) } }; }
        }
    }

    public interface IMapLayerCollection
    {
        int Count { get; }
        IMapLayer this[int index] { get; }
        void Clear();
        IMapLayer Add(string fileName);
        IMapFeatureLayer Add(IFeatureSet featureSet);
        IMapRasterLayer Add(IRaster raster);
        bool Remove(IMapLayer layer);
    }

    public class MapLayerCollection : List<MapLayer>, IMapLayerCollection
    {
        private readonly Map map;
        internal MapLayerCollection(Map map) { this.map = map; }

        IMapLayer IMapLayerCollection.this[int index] { get { return this[index]; } }

        void IMapLayerCollection.Clear() { Clear(); map.ResetBuffer(); }

        /// <summary>A shapefile as a feature layer, any other file as a raster layer.</summary>
        public IMapLayer Add(string fileName)
        {
            // DotSpatial chooses the reader from its registered data providers; here only a .shp
            // extension, in any letter case, leads away from Raster.Open.
            if (Path.GetExtension(fileName).ToLowerInvariant() == ".shp") return Add(FeatureSet.Open(fileName));
            return Add(Raster.Open(fileName));
        }

        public IMapFeatureLayer Add(IFeatureSet featureSet)
        {
            // Only polygons get a subclass here, and lines and points stay plain MapFeatureLayer;
            // DotSpatial returns a MapLineLayer or MapPointLayer for them.
            MapFeatureLayer l = featureSet.FeatureType == FeatureType.Polygon ? new MapPolygonLayer(featureSet) : new MapFeatureLayer(featureSet);
            base.Add(l);
            map.ResetBuffer();
            return l;
        }

        public IMapRasterLayer Add(IRaster raster)
        {
            MapRasterLayer l = new MapRasterLayer(raster);
            base.Add(l);
            map.ResetBuffer();
            return l;
        }

        public bool Remove(IMapLayer layer)
        {
            bool r = base.Remove(layer as MapLayer);
            map.ResetBuffer();
            return r;
        }
    }
}
