// Stand-in for the USGS ASCII DEM driver behind DotSpatial's Raster.Open: logical record A (the
// first 1024 characters: reference system, resolution) and the B profiles (columns south to
// north), read into a grid whose cells are centred on the elevation posts.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using DotSpatial.Projections;

namespace DotSpatial.Data
{
    internal static class UsgsDem
    {
        private static double Num(string s) { return double.Parse(s.Trim().Replace('D', 'E').Replace('d', 'E'), CultureInfo.InvariantCulture); }

        internal static Raster Read(string fileName)
        {
            string text = File.ReadAllText(fileName);
            string a = text.Substring(0, 1024);
            int refSystem = (int)Num(a.Substring(168, 6));
            double zUnit = (int)Num(a.Substring(546, 6)) == 1 ? 0.3048 : 1;
            double dx = Num(a.Substring(828, 12)), dy = Num(a.Substring(840, 12)), dz = Num(a.Substring(852, 12));
            if (refSystem == 0) { dx /= 3600; dy /= 3600; }     // arc-seconds to degrees
            string[] tok = text.Substring(1024).Split(new[] { ' ', '\r', '\n', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            List<double[]> profiles = new List<double[]>();    // x, y of the first post, then elevations
            for (int k = 0; k + 9 <= tok.Length;)
            {
                int m = (int)Num(tok[k + 2]);
                double x = Num(tok[k + 4]), y = Num(tok[k + 5]), datum = Num(tok[k + 6]);
                if (refSystem == 0) { x /= 3600; y /= 3600; }
                double[] p = new double[m + 2];
                p[0] = x; p[1] = y;
                for (int i = 0; i < m; i++)
                {
                    double e = Num(tok[k + 9 + i]);
                    p[i + 2] = e <= -32767 ? double.NaN : (datum + e * dz) * zUnit;
                }
                profiles.Add(p);
                k += 9 + m;
            }
            double bottom = profiles.Min(p => p[1]), top = profiles.Max(p => p[1] + (p.Length - 3) * dy);
            int rows = (int)Math.Round((top - bottom) / dy) + 1, cols = profiles.Count;
            Raster r = new Raster(rows, cols, typeof(float)) { NoDataValue = -32767 };
            r.Bounds = new RasterBounds(rows, cols, new[] { profiles[0][0] - dx / 2, dx, 0, top + dy / 2, 0, -dy });
            for (int i = 0; i < rows * cols; i++) r.Data[i] = r.NoDataValue;
            for (int c = 0; c < cols; c++)
            {
                double[] p = profiles[c];
                for (int i = 2; i < p.Length; i++)
                {
                    int row = (int)Math.Round((top - p[1]) / dy) - (i - 2);
                    if (!double.IsNaN(p[i]) && row >= 0 && row < rows) r.Data[(long)row * cols + c] = p[i];
                }
            }
            r.Projection = new ProjectionInfo { IsLatLon = refSystem == 0 };
            return r;
        }
    }
}
