using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using Quatania.CADFactoryMgd;
using Quatania.CADInterfaceMgd;
using Quatania.GenericDatoMgd;

namespace PointCloudClearance
{
    /// <summary>
    /// Calcolo della sagoma limite sulla nuvola di punti: la nuvola caricata (file di testo
    /// XYZ[RGB] o PLY), i punti vicini a un segmento della sezione, le distanze dalla sezione tipo,
    /// i punti di una stazione salvati come disegno.
    /// </summary>
    public class CClearance
    {
        /// <summary>
        /// la nuvola caricata: x, y, z, r, g, b di ogni punto
        /// </summary>
        private static List<double[]> _punti = new List<double[]>( );
        /// <summary>
        /// true se ogni punto della nuvola ha il suo colore
        /// </summary>
        public static bool HasColors { get; private set; }

        /// <summary>
        /// carica la nuvola di punti dal file; il numero di punti, 0 se il file non si legge
        /// </summary>
        public static int LoadPointCloudMgd( string file )
        {
            _punti.Clear( );
            HasColors = false;
            if ( !File.Exists( file ) )
                return 0;
            byte[] bytes = File.ReadAllBytes( file );
            bool colori;
            if ( bytes.Length > 3 && Encoding.ASCII.GetString( bytes, 0, 3 ) == "ply" )
                colori = leggiPly( bytes );
            else
                colori = leggiTesto( Encoding.UTF8.GetString( bytes ) );
            HasColors = colori && _punti.Count > 0;
            return _punti.Count;
        }

        // righe di numeri separati da spazi, virgole, punti e virgola o tab: x y z [r g b]
        private static bool leggiTesto( string testo )
        {
            bool colori = true;
            foreach ( string riga in testo.Split( '\n' ) )
            {
                string[] campi = riga.Split( new char[] { ' ', ',', ';', '\t', '\r' }, StringSplitOptions.RemoveEmptyEntries );
                double[] p = new double[6];
                int n = 0;
                while ( n < campi.Length && n < 6 && double.TryParse( campi[n], NumberStyles.Float, CultureInfo.InvariantCulture, out p[n] ) )
                    n++;
                if ( n < 3 )
                    continue;
                colori &= n == 6;
                _punti.Add( p );
            }
            return colori;
        }

        private static readonly Dictionary<string, int> _dimTipi = new Dictionary<string, int>
        {
            { "char", 1 }, { "uchar", 1 }, { "int8", 1 }, { "uint8", 1 }, { "short", 2 }, { "ushort", 2 }, { "int16", 2 }, { "uint16", 2 },
            { "int", 4 }, { "uint", 4 }, { "int32", 4 }, { "uint32", 4 }, { "float", 4 }, { "float32", 4 }, { "double", 8 }, { "float64", 8 },
        };

        // PLY ascii o binary_little_endian: le proprietà x, y, z [red, green, blue] dell'elemento vertex
        private static bool leggiPly( byte[] bytes )
        {
            string testo = Encoding.ASCII.GetString( bytes );
            int fine = testo.IndexOf( "end_header" );
            if ( fine < 0 )
                return false;
            int inizio = testo.IndexOf( '\n', fine ) + 1;
            string formato = "";
            int nVertici = 0;
            bool inVertex = false;
            List<string> tipi = new List<string>( ), nomi = new List<string>( );
            foreach ( string riga in testo.Substring( 0, fine ).Split( '\n' ) )
            {
                string[] c = riga.Trim( ).Split( ' ' );
                if ( c[0] == "format" )
                    formato = c[1];
                else if ( c[0] == "element" )
                {
                    inVertex = c[1] == "vertex";
                    if ( inVertex )
                        nVertici = int.Parse( c[2] );
                    else if ( nVertici == 0 )
                        return false; // il vertex deve essere il primo elemento
                }
                else if ( c[0] == "property" && inVertex && c.Length == 3 && _dimTipi.ContainsKey( c[1] ) )
                {
                    tipi.Add( c[1] );
                    nomi.Add( c[2] );
                }
            }
            int[] idx = { nomi.IndexOf( "x" ), nomi.IndexOf( "y" ), nomi.IndexOf( "z" ), nomi.IndexOf( "red" ), nomi.IndexOf( "green" ), nomi.IndexOf( "blue" ) };
            if ( idx[0] < 0 || idx[1] < 0 || idx[2] < 0 )
                return false;
            double[] val = new double[nomi.Count];
            if ( formato == "ascii" )
            {
                string[] righe = testo.Substring( inizio ).Split( '\n' );
                for ( int i = 0; i < nVertici && i < righe.Length; i++ )
                {
                    string[] c = righe[i].Split( new char[] { ' ', '\t', '\r' }, StringSplitOptions.RemoveEmptyEntries );
                    for ( int k = 0; k < val.Length && k < c.Length; k++ )
                        val[k] = double.Parse( c[k], CultureInfo.InvariantCulture );
                    aggiungi( val, idx );
                }
            }
            else if ( formato == "binary_little_endian" )
            {
                BinaryReader br = new BinaryReader( new MemoryStream( bytes, inizio, bytes.Length - inizio ) );
                for ( int i = 0; i < nVertici; i++ )
                {
                    for ( int k = 0; k < val.Length; k++ )
                        val[k] = leggiValore( br, tipi[k] );
                    aggiungi( val, idx );
                }
            }
            else
                return false;
            return idx[3] >= 0 && idx[4] >= 0 && idx[5] >= 0;
        }

        private static double leggiValore( BinaryReader br, string tipo )
        {
            switch ( tipo )
            {
                case "char": case "int8": return br.ReadSByte( );
                case "uchar": case "uint8": return br.ReadByte( );
                case "short": case "int16": return br.ReadInt16( );
                case "ushort": case "uint16": return br.ReadUInt16( );
                case "int": case "int32": return br.ReadInt32( );
                case "uint": case "uint32": return br.ReadUInt32( );
                case "float": case "float32": return br.ReadSingle( );
                default: return br.ReadDouble( );
            }
        }

        private static void aggiungi( double[] val, int[] idx )
        {
            double[] p = new double[6];
            for ( int k = 0; k < 6; k++ )
                p[k] = idx[k] >= 0 ? val[idx[k]] : 0;
            _punti.Add( p );
        }

        // distanza in pianta del punto x, y dal segmento p1-p2
        private static double distSegmento( double x, double y, double x1, double y1, double x2, double y2 )
        {
            double dx = x2 - x1, dy = y2 - y1, l2 = dx * dx + dy * dy;
            double t = l2 == 0 ? 0 : Math.Max( 0, Math.Min( 1, ( ( x - x1 ) * dx + ( y - y1 ) * dy ) / l2 ) );
            return Math.Sqrt( Math.Pow( x - x1 - t * dx, 2 ) + Math.Pow( y - y1 - t * dy, 2 ) );
        }

        /// <summary>
        /// i punti della nuvola entro dist dal segmento p1-p2 (nel rettangolo ptMin-ptMax allargato
        /// di dist): in lista x, y, z (double) e, con colori, r, g, b (ushort); il numero di punti
        /// </summary>
        public int GetModelPointNearPolyMgd( double[] ptMin, double[] ptMax, double dist, double[] p1, double[] p2, ArrayList lista, bool colori )
        {
            int n = 0;
            foreach ( double[] p in _punti )
            {
                if ( p[0] < ptMin[0] - dist || p[0] > ptMax[0] + dist || p[1] < ptMin[1] - dist || p[1] > ptMax[1] + dist )
                    continue;
                if ( distSegmento( p[0], p[1], p1[0], p1[1], p2[0], p2[1] ) > dist )
                    continue;
                lista.Add( p[0] );
                lista.Add( p[1] );
                lista.Add( p[2] );
                if ( colori )
                {
                    lista.Add( (ushort)p[3] );
                    lista.Add( (ushort)p[4] );
                    lista.Add( (ushort)p[5] );
                }
                n++;
            }
            return n;
        }

        // i vertici della sezione tipo, chiusa, con gli archi (bulge) spezzati in 16 corde
        private static List<double[]> anello( ArrayList poly, ArrayList bulges )
        {
            List<double[]> r = new List<double[]>( );
            for ( int i = 0; i < poly.Count; i++ )
            {
                Point3DMgd a = (Point3DMgd)poly[i], b = (Point3DMgd)poly[( i + 1 ) % poly.Count];
                double bulge = bulges != null && i < bulges.Count ? (double)bulges[i] : 0;
                r.Add( new double[] { a.x, a.y } );
                if ( bulge == 0 )
                    continue;
                double c = Math.Sqrt( Math.Pow( b.x - a.x, 2 ) + Math.Pow( b.y - a.y, 2 ) ), off = ( 1 - bulge * bulge ) / ( 4 * bulge );
                double cx = ( a.x + b.x ) / 2 - ( b.y - a.y ) * off, cy = ( a.y + b.y ) / 2 + ( b.x - a.x ) * off;
                double raggio = Math.Sqrt( Math.Pow( a.x - cx, 2 ) + Math.Pow( a.y - cy, 2 ) ), a0 = Math.Atan2( a.y - cy, a.x - cx ), teta = 4 * Math.Atan( bulge );
                for ( int k = 1; k < 16 && c > 0; k++ )
                    r.Add( new double[] { cx + raggio * Math.Cos( a0 + teta * k / 16 ), cy + raggio * Math.Sin( a0 + teta * k / 16 ) } );
            }
            return r;
        }

        /// <summary>
        /// dimensioni della sezione tipo: ris[0] = larghezza trasversale (x massima - minima),
        /// ris[1] = distanza dall'asse del punto più lontano
        /// </summary>
        public void GetDistanceFromZeroMgd( ArrayList poly, ArrayList bulges, double[] ris )
        {
            List<double[]> r = anello( poly, bulges );
            if ( r.Count == 0 )
                return;
            double min = double.MaxValue, max = double.MinValue;
            foreach ( double[] p in r )
            {
                min = Math.Min( min, p[0] );
                max = Math.Max( max, p[0] );
            }
            ris[0] = max - min;
            ris[1] = Math.Max( Math.Abs( min ), Math.Abs( max ) );
        }

        /// <summary>
        /// per ognuno degli n punti di projPt (x dall'asse, quota dal profilo, distanza dal piano):
        /// in ptInDistList distanza dal piano, x e distanza dalla sezione tipo (negativa all'interno),
        /// in planePtDist x, quota e distanza dalla sezione tipo, in ptList il suo PtData
        /// </summary>
        public void GetPointInDistanceFromPolyMgd( double[] projPt, int n, ArrayList bulges, ArrayList poly, ArrayList ptInDistList, ArrayList planePtDist, ArrayList projectedPtList, ArrayList ptList )
        {
            List<double[]> r = anello( poly, bulges );
            for ( int i = 0; i < n; i++ )
            {
                double x = projPt[3 * i], y = projPt[3 * i + 1];
                double d = double.MaxValue;
                bool dentro = false;
                for ( int k = 0; k < r.Count; k++ )
                {
                    double[] a = r[k], b = r[( k + 1 ) % r.Count];
                    d = Math.Min( d, distSegmento( x, y, a[0], a[1], b[0], b[1] ) );
                    if ( ( a[1] > y ) != ( b[1] > y ) && x < a[0] + ( y - a[1] ) * ( b[0] - a[0] ) / ( b[1] - a[1] ) )
                        dentro = !dentro;
                }
                if ( dentro )
                    d = -d;
                ptInDistList.Add( projPt[3 * i + 2] );
                ptInDistList.Add( x );
                ptInDistList.Add( d );
                planePtDist.Add( x );
                planePtDist.Add( y );
                planePtDist.Add( d );
                ptList.Add( projectedPtList[i] );
            }
        }

        /// <summary>
        /// salva i punti della lista (come GetModelPointNearPolyMgd) come punti di un disegno; 1 se
        /// salvato
        /// </summary>
        public int SavePtInBandAsdwg( ArrayList lista, string file, bool colori )
        {
            CadDrawing dwg = new CadDrawing( );
            int passo = colori ? 6 : 3;
            for ( int i = 0; i + passo <= lista.Count; i += passo )
            {
                CADDatoArrayMgd dati = new CADDatoArrayMgd( );
                dati.Add( 10, new Point3DMgd( (double)lista[i], (double)lista[i + 1], (double)lista[i + 2] ) );
                if ( colori )
                    dati.Add( 420, ( (ushort)lista[i + 3] << 16 ) | ( (ushort)lista[i + 4] << 8 ) | (ushort)lista[i + 5] );
                dwg.NuovaEntita( 10029, dati ); // POINT
            }
            try
            {
                dwg.Save( file );
            }
            catch ( Exception )
            {
                return 0;
            }
            return 1;
        }
    }
}
