using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace PointCloudForm
{
    /// <summary>
    /// vista lungo il tracciato: in x la progressiva (centrata sulla progressiva corrente), in y la
    /// distanza dall'asse (sinistra in alto), i punti di tutte le stazioni colorati
    /// </summary>
    public class UserControlCleImg : UserControl
    {
        /// <summary>
        /// progressiva corrente in unità di disegno dal centro dell'intervallo
        /// </summary>
        public double CurChainage { get; set; }
        /// <summary>
        /// distanza dall'asse del punto più lontano della sezione tipo [m]
        /// </summary>
        public double Midline_distance { get; set; }
        /// <summary>
        /// larghezza della sezione tipo [m]
        /// </summary>
        public double Theoric_sec_len { get; set; } = 1;
        public ArrayList PtDrawList { get; set; } = new ArrayList( );
        public bool SaveImage { get; set; }
        public float ScalaDisegno { get; set; } = 1F;
        public float Scale_x { get; set; } = 1F;
        public float Scale_y { get; set; } = 1F;
        public string TxtOnImg { get; set; } = "";
        /// <summary>
        /// punti in coordinate della finestra, calcolati da Calc
        /// </summary>
        private PointF[] _scr = new PointF[0];
        private Color[] _col = new Color[0];

        public UserControlCleImg( )
        {
            DoubleBuffered = true;
            BackColor = Color.White;
        }

        /// <summary>
        /// calcola la posizione nella finestra dei punti da disegnare
        /// </summary>
        public void Calc( )
        {
            _scr = new PointF[PtDrawList == null ? 0 : PtDrawList.Count];
            _col = new Color[_scr.Length];
            for ( int i = 0; i < _scr.Length; i++ )
            {
                DrawPt p = (DrawPt)PtDrawList[i];
                _col[i] = p._col;
                _scr[i] = new PointF( (float)( ClientSize.Width / 2.0 + ( p._x * Scale_x - CurChainage ) * ScalaDisegno ), ClientSize.Height / 2F + p._y * Scale_y * ScalaDisegno );
            }
        }

        private void disegna( Graphics g )
        {
            float w = ClientSize.Width, h = ClientSize.Height, lim = (float)Midline_distance * Scale_y * ScalaDisegno;
            g.Clear( Color.White );
            g.DrawLine( Pens.Gray, 0, h / 2, w, h / 2 );
            g.DrawLine( Pens.LightGray, 0, h / 2 - lim, w, h / 2 - lim );
            g.DrawLine( Pens.LightGray, 0, h / 2 + lim, w, h / 2 + lim );
            g.DrawLine( Pens.Blue, w / 2, 0, w / 2, h );
            for ( int i = 0; i < _scr.Length; i++ )
                using ( SolidBrush b = new SolidBrush( _col[i] ) )
                    g.FillRectangle( b, _scr[i].X - 1, _scr[i].Y - 1, 3, 3 );
            g.DrawString( TxtOnImg, Font, Brushes.Black, 30, 5 );
        }

        protected override void OnPaint( PaintEventArgs e )
        {
            disegna( e.Graphics );
        }

        /// <summary>
        /// l'immagine corrente in bmp
        /// </summary>
        public void saveImg( ref Bitmap bmp )
        {
            bmp = new Bitmap( Math.Max( 1, ClientSize.Width ), Math.Max( 1, ClientSize.Height ) );
            using ( Graphics g = Graphics.FromImage( bmp ) )
                disegna( g );
        }

        public void UserControlCleImg_Resize( object sender, EventArgs e )
        {
            Calc( );
            Invalidate( );
        }
    }
}
