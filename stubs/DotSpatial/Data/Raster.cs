// Stand-in for DotSpatial.Data.Raster / IRaster (DotSpatial 1.x): a one-band grid of cells read from
// a GeoTIFF (BitMiracle.LibTiff.NET), an ESRI ASCII grid (.asc, also .dem in that format) or a
// USGS ASCII DEM (.dem), created in memory and saved as GeoTIFF.
using System;
using System.Globalization;
using System.IO;
using DotSpatial.Projections;

namespace DotSpatial.Data
{
    public interface IValueGrid
    {
        double this[int row, int column] { get; set; }
    }

    public interface IRaster
    {
        Type DataType { get; }
        double CellWidth { get; }
        double CellHeight { get; }
        string Filename { get; set; }
        IRasterBounds Bounds { get; set; }
        int NumRows { get; }
        int NumColumns { get; }
        int ByteSize { get; }
        int StartRow { get; }
        int EndRow { get; }
        int StartColumn { get; }
        int EndColumn { get; }
        double NoDataValue { get; set; }
        double Minimum { get; }
        double Maximum { get; }
        ProjectionInfo Projection { get; set; }
        IValueGrid Value { get; }
        void GetStatistics();
        void Save();
        void Close();
    }

    public class Raster : IRaster, IValueGrid
    {
        private readonly double[] data;
        private bool statistics;
        private double min, max;

        internal Raster(int rows, int cols, Type type)
        {
            NumRows = rows;
            NumColumns = cols;
            DataType = type;
            data = new double[(long)rows * cols];
            Bounds = new RasterBounds(rows, cols, new double[] { 0, 1, 0, rows, 0, -1 });
            NoDataValue = -9999;
            Projection = new ProjectionInfo();
        }

        public Type DataType { get; private set; }
        public double CellWidth { get { return Math.Abs(Bounds.AffineCoefficients[1]); } }
        public double CellHeight { get { return Math.Abs(Bounds.AffineCoefficients[5]); } }
        public string Filename { get; set; }
        public IRasterBounds Bounds { get; set; }
        public int NumRows { get; private set; }
        public int NumColumns { get; private set; }
        public int ByteSize { get { return DataType == typeof(double) ? 8 : DataType == typeof(byte) || DataType == typeof(sbyte) ? 1 : DataType == typeof(short) || DataType == typeof(ushort) ? 2 : 4; } }
        public int StartRow { get { return 0; } }
        public int EndRow { get { return NumRows - 1; } }
        public int StartColumn { get { return 0; } }
        public int EndColumn { get { return NumColumns - 1; } }
        public double NoDataValue { get; set; }
        public ProjectionInfo Projection { get; set; }
        public IValueGrid Value { get { return this; } }

        public double this[int row, int column]
        {
            get
            {
                if (row < 0 || column < 0 || row >= NumRows || column >= NumColumns) throw new IndexOutOfRangeException();
                return data[(long)row * NumColumns + column];
            }
            set
            {
                if (row < 0 || column < 0 || row >= NumRows || column >= NumColumns) throw new IndexOutOfRangeException();
                data[(long)row * NumColumns + column] = value;
                statistics = false;
            }
        }

        public double Minimum { get { GetStatistics(); return min; } }
        public double Maximum { get { GetStatistics(); return max; } }

        /// <summary>Minimum and maximum of the cells that are not NoData.</summary>
        public void GetStatistics()
        {
            if (statistics) return;
            min = double.MaxValue;
            max = double.MinValue;
            foreach (double v in data)
            {
                if (v == NoDataValue || double.IsNaN(v)) continue;
                min = Math.Min(min, v);
                max = Math.Max(max, v);
            }
            if (min > max) min = max = 0;
            statistics = true;
        }

        public void Save() { GeoTiff.Write(this, Filename); }

        public void Close() { }

        public static IRaster Open(string fileName)
        {
            string ext = Path.GetExtension(fileName).ToLowerInvariant();
            Raster r;
            if (ext == ".tif" || ext == ".tiff") r = GeoTiff.Read(fileName);
            else if (ext == ".dem" && !File.ReadAllText(fileName).TrimStart().StartsWith("ncols", StringComparison.OrdinalIgnoreCase)) r = UsgsDem.Read(fileName);
            else r = ReadAsc(fileName);
            r.Filename = fileName;
            return r;
        }

        /// <summary>A new raster of the given size filled with zeros, saved later to fileName.</summary>
        public static IRaster CreateRaster(string fileName, string driverCode, int xSize, int ySize, int numBands, Type dataType, string[] options)
        {
            // The driverCode, numBands and options arguments are ignored here, so the raster
            // always has one band and Save writes GeoTIFF. DotSpatial instead passes driverCode on
            // to its data manager to pick the provider and format.
            return new Raster(ySize, xSize, dataType) { Filename = fileName };
        }

        private static Raster ReadAsc(string fileName)
        {
            string[] tok = File.ReadAllText(fileName).Split(new[] { ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            int cols = 0, rows = 0, k = 0;
            double x = 0, y = 0, cell = 1, noData = -9999;
            bool centre = false;
            for (; k + 1 < tok.Length && char.IsLetter(tok[k][0]); k += 2)
            {
                double v = double.Parse(tok[k + 1], CultureInfo.InvariantCulture);
                switch (tok[k].ToLowerInvariant())
                {
                    case "ncols": cols = (int)v; break;
                    case "nrows": rows = (int)v; break;
                    case "xllcorner": x = v; break;
                    case "yllcorner": y = v; break;
                    case "xllcenter": x = v; centre = true; break;
                    case "yllcenter": y = v; break;
                    case "cellsize": cell = v; break;
                    case "nodata_value": noData = v; break;
                }
            }
            if (centre) { x -= cell / 2; y -= cell / 2; }
            Raster r = new Raster(rows, cols, typeof(float)) { NoDataValue = noData };
            r.Bounds = new RasterBounds(rows, cols, new double[] { x, cell, 0, y + rows * cell, 0, -cell });
            for (int i = 0; i < rows * cols; i++) r.data[i] = double.Parse(tok[k + i], CultureInfo.InvariantCulture);
            r.Projection = ProjectionInfo.FromPrjBeside(fileName);
            return r;
        }

        internal double[] Data { get { return data; } }
    }
}
