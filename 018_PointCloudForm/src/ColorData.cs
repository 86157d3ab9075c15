using System.Drawing;

namespace PointCloudForm
{
    /// <summary>
    /// fascia di distanza [_from, _to) e suo colore
    /// </summary>
    public class ColorData
    {
        public double _from;
        public double _to;
        public Color _col;

        public ColorData( double from, double to, Color col )
        {
            _from = from;
            _to = to;
            _col = col;
        }
    }
}
