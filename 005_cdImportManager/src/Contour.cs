using System;
using System.Collections.Generic;
using System.Linq;
using DotSpatial.Data;
using DotSpatial.Topology;
using NetTopologySuite.Operation.Linemerge;
using Nts = NetTopologySuite.Geometries;

namespace cdImportManager
{
    /// <summary>
    /// Contours of a raster: lines at given levels (field "Value"), traced through the cell centres
    /// by marching squares, or bands between consecutive levels (field "Lev" = band index).
    /// </summary>
    public class Contour
    {
        public enum ContourType { Line, Polygon }

        /// <summary>Levels from min every step up to max (max added as the closing level of bands).</summary>
        public static double[] CreateLevels(double min, double max, double every, ContourType type)
        {
            List<double> lev = new List<double>();
            for (int i = 0; every > 0 && min + i * every <= max + every * 1e-9; i++)
            {
                lev.Add(Math.Round(min + i * every, 10));
            }
            if (type == ContourType.Polygon && (lev.Count == 0 || lev[lev.Count - 1] < max))
            {
                lev.Add(max);
            }
            return lev.ToArray();
        }

        public static FeatureSet Execute(IRaster r, ContourType type, double[] lev)
        {
            FeatureSet fs = new FeatureSet(type == ContourType.Line ? FeatureType.Line : FeatureType.Polygon);
            fs.Projection = r.Projection;
            if (type == ContourType.Line)
            {
                fs.DataTable.Columns.Add("Value", typeof(double));
                foreach (double l in lev)
                {
                    LineMerger merger = new LineMerger();
                    foreach (Nts.Geometry s in Segments(r, l))
                    {
                        merger.Add(s);
                    }
                    foreach (Nts.Geometry line in merger.GetMergedLineStrings())
                    {
                        IFeature f = fs.AddFeature(new LineString(line.Coordinates.Select(c => new Coordinate(c.X, c.Y))));
                        f.DataRow["Value"] = l;
                    }
                }
                return fs;
            }
            // bands: each cell takes the index of the band holding its value, then equal cells are joined
            IRaster bands = Raster.CreateRaster(null, null, r.NumColumns, r.NumRows, 1, typeof(int), null);
            bands.Bounds = r.Bounds.Copy();
            bands.NoDataValue = -1;
            bands.Projection = r.Projection;
            for (int i = 0; i < r.NumRows; i++)
            {
                for (int j = 0; j < r.NumColumns; j++)
                {
                    double v = r.Value[i, j];
                    int k = -1;
                    for (int b = 0; v != r.NoDataValue && b < lev.Length - 1 && k < 0; b++)
                    {
                        if (v >= lev[b] && (v < lev[b + 1] || (b == lev.Length - 2 && v == lev[b + 1])))
                        {
                            k = b;
                        }
                    }
                    bands.Value[i, j] = k;
                }
            }
            new DotSpatial.Tools.RasterToPolygon().Execute(bands, fs, null);
            fs.DataTable.Columns["Value"].ColumnName = "Lev";
            return fs;
        }

        /// <summary>The pieces of the level line crossing each square of four cell centres.</summary>
        private static IEnumerable<Nts.Geometry> Segments(IRaster r, double l)
        {
            Nts.GeometryFactory gf = new Nts.GeometryFactory();
            for (int i = 0; i < r.NumRows - 1; i++)
            {
                for (int j = 0; j < r.NumColumns - 1; j++)
                {
                    double tl = r.Value[i, j], tr = r.Value[i, j + 1], br = r.Value[i + 1, j + 1], bl = r.Value[i + 1, j];
                    if (new[] { tl, tr, br, bl }.Any(v => v == r.NoDataValue || double.IsNaN(v)))
                    {
                        continue;
                    }
                    // crossings on the top, right, bottom and left sides
                    Nts.Coordinate[] x = { Cross(r, l, i, j, i, j + 1), Cross(r, l, i, j + 1, i + 1, j + 1), Cross(r, l, i + 1, j, i + 1, j + 1), Cross(r, l, i, j, i + 1, j) };
                    List<Nts.Coordinate> p = x.Where(c => c != null).ToList();
                    if (p.Count == 2)
                    {
                        yield return gf.CreateLineString(p.ToArray());
                    }
                    else if (p.Count == 4)
                    {
                        // saddle: the corner on the other side of the centre value is cut off
                        bool cutTopLeft = (tl >= l) != ((tl + tr + br + bl) / 4 >= l);
                        yield return gf.CreateLineString(cutTopLeft ? new[] { x[3], x[0] } : new[] { x[0], x[1] });
                        yield return gf.CreateLineString(cutTopLeft ? new[] { x[1], x[2] } : new[] { x[2], x[3] });
                    }
                }
            }
        }

        /// <summary>Where the level crosses the side between two cell centres, or null.</summary>
        private static Nts.Coordinate Cross(IRaster r, double l, int i1, int j1, int i2, int j2)
        {
            double v1 = r.Value[i1, j1], v2 = r.Value[i2, j2];
            if ((v1 >= l) == (v2 >= l))
            {
                return null;
            }
            double t = (l - v1) / (v2 - v1);
            Coordinate a = r.CellToProj(new RcIndex(i1, j1)), b = r.CellToProj(new RcIndex(i2, j2));
            return new Nts.Coordinate(a.X + t * (b.X - a.X), a.Y + t * (b.Y - a.Y));
        }
    }
}
