// Stand-in for the small types of DotSpatial.Data (DotSpatial 1.x) that 005 uses: progress handler
// interfaces, feature types, cell indices and the bitmap source of a raster layer.
using System.Drawing;

namespace DotSpatial.Data
{
    public interface IProgressHandler { }

    public interface ICancelProgressHandler : IProgressHandler { }

    public enum FeatureType { Unspecified, Point, Line, Polygon, MultiPoint }

    /// <summary>Row and column of a raster cell; (-1, -1) for a place off the raster.</summary>
    public struct RcIndex
    {
        public int Row;
        public int Column;
        public RcIndex(int row, int column) { Row = row; Column = column; }
    }

    public interface IGetBitmap
    {
        Bitmap GetBitmap();
    }
}
