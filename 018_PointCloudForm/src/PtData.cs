namespace PointCloudForm
{
    /// <summary>
    /// punto: _pt = x, y, z e distanza dal piano della sezione; _color = r, g, b
    /// </summary>
    public class PtData
    {
        public double[] _pt;
        public int[] _color = { 0, 0, 0 };

        public PtData( double x, double y, double z, double dist )
        {
            _pt = new double[] { x, y, z, dist };
        }

        public PtData( double x, double y, double z, double dist, int r, int g, int b ) : this( x, y, z, dist )
        {
            _color = new int[] { r, g, b };
        }
    }
}
