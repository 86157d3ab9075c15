using System.Drawing;

namespace PointCloudForm
{
    /// <summary>
    /// punto da disegnare, in metri, con il suo colore
    /// </summary>
    public class DrawPt
    {
        public float _x;
        public float _y;
        public Color _col;

        public DrawPt( float x, float y, Color col )
        {
            _x = x;
            _y = y;
            _col = col;
        }
    }
}
