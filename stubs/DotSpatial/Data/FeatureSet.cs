// Stand-in for DotSpatial.Data.FeatureSet / IFeatureSet / IFeature (DotSpatial 1.x): vector
// features with an attribute table, read from and saved as shapefiles (.shp/.shx/.dbf, and .prj
// when the coordinate system is known) through NetTopologySuite.IO.Esri.Shapefile.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using DotSpatial.Projections;
using DotSpatial.Topology;
using NetTopologySuite.IO.Esri;
using NetTopologySuite.IO.Esri.Shapefiles.Writers;
using Nts = NetTopologySuite.Geometries;

namespace DotSpatial.Data
{
    public interface IFeature
    {
        IList<Coordinate> Coordinates { get; }
        DataRow DataRow { get; }
    }

    public class Feature : IFeature
    {
        internal Nts.Geometry Geometry;
        internal Feature(Nts.Geometry g, DataRow row) { Geometry = g; DataRow = row; }

        /// <summary>All the vertices of the shape, part after part.</summary>
        public IList<Coordinate> Coordinates { get { return Geometry.Coordinates.Select(c => new Coordinate(c.X, c.Y)).ToList(); } }
        public DataRow DataRow { get; private set; }
    }

    public interface IFeatureSet
    {
        IList<IFeature> Features { get; }
        string Filename { get; set; }
        string Name { get; set; }
        FeatureType FeatureType { get; }
        ProjectionInfo Projection { get; set; }
        DataTable DataTable { get; }
        IFeature AddFeature(IBasicGeometry geometry);
        void SaveAs(string fileName, bool overwrite);
        void Save();
    }

    public class FeatureSet : IFeatureSet
    {
        public FeatureSet(FeatureType featureType)
        {
            FeatureType = featureType;
            Features = new List<IFeature>();
            DataTable = new DataTable();
            Projection = new ProjectionInfo();
        }

        public IList<IFeature> Features { get; private set; }
        public string Filename { get; set; }
        public string Name { get; set; }
        public FeatureType FeatureType { get; private set; }
        public ProjectionInfo Projection { get; set; }
        public DataTable DataTable { get; private set; }

        public IFeature AddFeature(IBasicGeometry geometry) { return AddFeature(geometry.ToGeometry()); }

        internal IFeature AddFeature(Nts.Geometry g)
        {
            DataRow row = DataTable.NewRow();
            DataTable.Rows.Add(row);
            Feature f = new Feature(g, row);
            Features.Add(f);
            return f;
        }

        internal Nts.Envelope Extent
        {
            get
            {
                Nts.Envelope e = new Nts.Envelope();
                foreach (Feature f in Features) e.ExpandToInclude(f.Geometry.EnvelopeInternal);
                return e;
            }
        }

        internal static FeatureSet Open(string fileName)
        {
            NetTopologySuite.Features.Feature[] read = Shapefile.ReadAllFeatures(fileName);
            ShapeType st = Shapefile.GetShapeType(fileName);
            FeatureSet fs = new FeatureSet(st.IsPolygon() ? FeatureType.Polygon : st.IsPolyLine() ? FeatureType.Line : st.IsMultiPoint() ? FeatureType.MultiPoint : FeatureType.Point);
            fs.Filename = fileName;
            fs.Name = Path.GetFileNameWithoutExtension(fileName);
            fs.Projection = ProjectionInfo.FromPrjBeside(fileName);
            foreach (NetTopologySuite.Features.Feature f in read)
            {
                foreach (string n in f.Attributes.GetNames())
                    if (!fs.DataTable.Columns.Contains(n)) fs.DataTable.Columns.Add(n, f.Attributes[n] == null ? typeof(string) : f.Attributes[n].GetType());
                DataRow row = fs.AddFeature(f.Geometry).DataRow;
                foreach (string n in f.Attributes.GetNames()) row[n] = f.Attributes[n] ?? DBNull.Value;
            }
            return fs;
        }

        public void Save() { SaveAs(Filename, true); }

        public void SaveAs(string fileName, bool overwrite)
        {
            if (!overwrite && File.Exists(fileName)) throw new IOException(fileName + " exists");
            ShapeType st = FeatureType == FeatureType.Polygon ? ShapeType.Polygon : FeatureType == FeatureType.Line ? ShapeType.PolyLine
                : FeatureType == FeatureType.MultiPoint ? ShapeType.MultiPoint : ShapeType.Point;
            ShapefileWriterOptions opt = new ShapefileWriterOptions(st);
            foreach (DataColumn c in DataTable.Columns)
            {
                // Only number columns get a numeric field, and every other type, dates and
                // booleans included, is written as 254-character text, where DotSpatial writes
                // date and logical fields.
                if (c.DataType == typeof(int) || c.DataType == typeof(short) || c.DataType == typeof(byte)) opt.AddNumericInt32Field(c.ColumnName);
                else if (c.DataType == typeof(long)) opt.AddNumericInt64Field(c.ColumnName);
                else if (c.DataType == typeof(double) || c.DataType == typeof(float) || c.DataType == typeof(decimal)) opt.AddNumericDoubleField(c.ColumnName);
                else opt.AddCharacterField(c.ColumnName, 254);
            }
            if (DataTable.Columns.Count == 0) opt.AddNumericInt32Field("FID");
            opt.Projection = Projection == null ? null : Projection.ToEsriString();
            File.Delete(Path.ChangeExtension(fileName, ".prj"));
            using (ShapefileWriter w = Shapefile.OpenWrite(fileName, opt))
            {
                int fid = 0;
                foreach (Feature f in Features)
                {
                    w.Geometry = f.Geometry;
                    foreach (DataColumn c in DataTable.Columns)
                        w.Fields[c.ColumnName].Value = f.DataRow[c] == DBNull.Value ? null : f.DataRow[c];
                    if (DataTable.Columns.Count == 0) w.Fields["FID"].Value = fid++;
                    w.Write();
                }
            }
            Filename = fileName;
        }
    }
}
