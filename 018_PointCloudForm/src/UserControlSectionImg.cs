/*
 * Draws one station's section scaled to fit the control. On each paint it builds a bounding box
 * over the typical-section vertices and the points, picks one scale for both axes so the box fits,
 * maps each point with y pointing up, and then draws the axis, the section outline, the coloured
 * points and two text lines. Nothing is cached, so a caller that changes the lists must invalidate
 * the control to see the result.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Quatania.GenericDatoMgd;

namespace PointCloudForm
{
    /// <summary>
    /// la sezione della stazione corrente: la sezione tipo e i punti (x dall'asse, quota dal
    /// profilo) colorati, in scala per stare nella finestra
    /// </summary>
    public class UserControlSectionImg : UserControl
    {
        public ArrayList PtDrawList { get; set; } = new ArrayList( );
        public string Alignname { get; set; } = "";
        public string TxtOnImg { get; set; } = "";
        /// <summary>
        /// vertici della sezione tipo (Point3DMgd)
        /// </summary>
        public ArrayList Sezionetipo { get; set; } = new ArrayList( );

        public UserControlSectionImg( )
        {
            DoubleBuffered = true;
            BackColor = Color.White;
        }

        protected override void OnPaint( PaintEventArgs e )
        {
            Graphics g = e.Graphics;
            g.Clear( Color.White );
            // The box starts as the square from -1 to 1, so its width and height are at least 2
            // and the divisions below never divide by zero.
            double x0 = -1, x1 = 1, y0 = -1, y1 = 1;
            foreach ( Point3DMgd p in Sezionetipo )
            {
                x0 = Math.Min( x0, p.x ); x1 = Math.Max( x1, p.x );
                y0 = Math.Min( y0, p.y ); y1 = Math.Max( y1, p.y );
            }
            foreach ( DrawPt p in PtDrawList )
            {
                x0 = Math.Min( x0, p._x ); x1 = Math.Max( x1, p._x );
                y0 = Math.Min( y0, p._y ); y1 = Math.Max( y1, p._y );
            }
            // Leaves 10 px on each side and 10 px at the bottom, plus 40 px at the top for the two
            // text lines. For example, with a client area of 220x250 and a box from x -5..5, y
            // -1..3: s = min(200/10, 200/4) = 20.
            float s = (float)Math.Min( ( ClientSize.Width - 20 ) / ( x1 - x0 ), ( ClientSize.Height - 50 ) / ( y1 - y0 ) );
            // Maps drawing units to pixels, flipping y so that larger heights go up. With the
            // numbers above, scr(0,0) = (10+5*20, 250-10-1*20) = (110, 220).
            Func<double, double, PointF> scr = ( x, y ) => new PointF( (float)( 10 + ( x - x0 ) * s ), (float)( ClientSize.Height - 10 - ( y - y0 ) * s ) );
            // Vertical line at x = 0 across the full height of the box.
            g.DrawLine( Pens.Gray, scr( 0, y0 ), scr( 0, y1 ) );
            // At least two vertices are needed; DrawPolygon joins the last vertex back to the
            // first.
            if ( Sezionetipo.Count > 1 )
            {
                PointF[] v = new PointF[Sezionetipo.Count];
                for ( int i = 0; i < v.Length; i++ )
                    v[i] = scr( ( (Point3DMgd)Sezionetipo[i] ).x, ( (Point3DMgd)Sezionetipo[i] ).y );
                g.DrawPolygon( Pens.Black, v );
            }
            // Each point is a 3x3 square centred on its mapped position.
            foreach ( DrawPt p in PtDrawList )
                using ( SolidBrush b = new SolidBrush( p._col ) )
                    g.FillRectangle( b, scr( p._x, p._y ).X - 1, scr( p._x, p._y ).Y - 1, 3, 3 );
            g.DrawString( Alignname, Font, Brushes.Black, 5, 5 );
            g.DrawString( TxtOnImg, Font, Brushes.Black, 5, 20 );
        }
    }
}
