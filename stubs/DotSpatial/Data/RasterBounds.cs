// Stand-in for DotSpatial.Data.RasterBounds and its extension methods: the affine georeferencing of
// a raster (X0, dx/col, dx/row, Y0, dy/col, dy/row, at the top-left corner of the top-left cell).
using System;
using DotSpatial.Topology;

namespace DotSpatial.Data
{
    public interface IRasterBounds
    {
        double[] AffineCoefficients { get; set; }
        int NumRows { get; }
        int NumColumns { get; }
        IRasterBounds Copy();
    }

    public class RasterBounds : IRasterBounds
    {
        public double[] AffineCoefficients { get; set; }
        public int NumRows { get; private set; }
        public int NumColumns { get; private set; }

        public RasterBounds(int numRows, int numColumns, double[] affine)
        {
            NumRows = numRows;
            NumColumns = numColumns;
            AffineCoefficients = affine;
        }

        public IRasterBounds Copy() { return new RasterBounds(NumRows, NumColumns, (double[])AffineCoefficients.Clone()); }
    }

    public static class RasterBoundsExt
    {
        /// <summary>The map position of a (fractional) column and row.</summary>
        internal static Coordinate At(this IRasterBounds b, double col, double row)
        {
            double[] c = b.AffineCoefficients;
            return new Coordinate(c[0] + c[1] * col + c[2] * row, c[3] + c[4] * col + c[5] * row);
        }

        /// <summary>The cell holding a map position, or (-1, -1) off the raster.</summary>
        public static RcIndex ProjToCell(this IRasterBounds b, Coordinate p)
        {
            double[] c = b.AffineCoefficients;
            double det = c[1] * c[5] - c[2] * c[4];
            double col = Math.Floor((c[5] * (p.X - c[0]) - c[2] * (p.Y - c[3])) / det);
            double row = Math.Floor((c[1] * (p.Y - c[3]) - c[4] * (p.X - c[0])) / det);
            if (row < 0 || col < 0 || row >= b.NumRows || col >= b.NumColumns) return new RcIndex(-1, -1);
            return new RcIndex((int)row, (int)col);
        }

        public static Coordinate TopLeft(this IRasterBounds b) { return b.At(0, 0); }
        public static Coordinate BottomLeft(this IRasterBounds b) { return b.At(0, b.NumRows); }
        public static Coordinate BottomRight(this IRasterBounds b) { return b.At(b.NumColumns, b.NumRows); }

        public static RcIndex ProjToCell(this IRaster r, Coordinate p) { return r.Bounds.ProjToCell(p); }

        /// <summary>The centre of a cell.</summary>
        public static Coordinate CellToProj(this IRaster r, RcIndex i) { return r.Bounds.At(i.Column + 0.5, i.Row + 0.5); }
    }
}
