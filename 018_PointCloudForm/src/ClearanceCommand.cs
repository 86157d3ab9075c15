/*
 * Runs an interactive command that gathers the inputs of a clearance check against a point cloud
 * into one CleaData, then opens the calculation window. It asks in turn for alignment, profile,
 * typical section polyline, axis point, cloud file, band width, band limits and, for colored
 * clouds, the color mode. A cancelled or invalid answer ends the command without a window, except
 * the band limits, which are asked again. The cloud is loaded into CClearance's static store
 * before the form is built, so the form works on that shared state.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using Quatania.CADFactoryMgd;
using Quatania.CADInterfaceMgd;
using Quatania.CDEngineeringMix.Profilo;
using Quatania.CDEngineeringMix.Tracciato;
using Quatania.CDTranslatorMgd;
using Quatania.GenericDatoMgd;
using Quatania.ProjectManager;

namespace PointCloudForm
{
    /// <summary>
    /// Comando: sagoma limite lungo un tracciato sui punti di una nuvola. Chiede tracciato, profilo,
    /// sezione tipo, file della nuvola e fasce, poi apre la finestra di calcolo.
    /// </summary>
    public static class ClearanceCommand
    {
        // colori delle fasce di distanza, dalla più interna
        private static readonly Color[] _colori = { Color.Red, Color.Orange, Color.Yellow, Color.Green, Color.Cyan, Color.Blue, Color.Magenta };

        public static void Start( int activationType )
        {
            IDizionarioMgd diz = IDizionarioFactoryMgd.getFactory( ).getDizionario( "PointCloudInterface.dll" );
            if ( !CDProjectManager.IsCDInizializzato( ) )
                return;
            IEntityUtilsMgd eu = CADFactory.GetEntityUtils( );
            IGeneralUtilsMgd gu = CADFactory.GetGeneralUtils( );
            CleaData cd = new CleaData( );

            cd._tracciato = ITracciatoFactoryMgd.getFactory( 0 ).selezionaTracciato( diz.TrMsg( "Seleziona tracciato: " ), 1, 1 );
            if ( cd._tracciato == null )
                return;
            if ( eu.SelEntity( diz.TrMsg( "Seleziona profilo: " ), out IEntityIDMgd id, out Point3DMgd pt ) != 1 )
                return;
            cd._profile = CDProfilo.Carica( id );
            if ( cd._profile == null )
            {
                gu.Prompt( diz.TrMsg( "L'entità non è un profilo." ) + "\n" );
                return;
            }
            CADDatoArrayMgd v = new CADDatoArrayMgd( 10 );
            if ( eu.SelEntity( diz.TrMsg( "Seleziona sezione tipo: " ), out id, out pt ) != 1 )
                return;
            // The type test runs before the cast, and at least 3 vertices are required; a failed
            // vertex read also ends here.
            if ( !( id is IPolylineIDMgd ) || ( (IPolylineIDMgd)id ).GetVertexes( v ) != 1 || v[0].GetArray( ).GetCount( ) < 3 )
            {
                gu.Prompt( diz.TrMsg( "La sezione tipo deve essere una polilinea di almeno 3 vertici." ) + "\n" );
                return;
            }
            if ( gu.GetPoint( null, diz.TrMsg( "Punto dell'asse sulla quota del profilo: " ), out Point3DMgd asse ) <= 0 )
                return;
            cd._secpolylist = new ArrayList( );
            cd._secpolyBulges = new ArrayList( );
            // Vertices become offsets from the picked axis point with z dropped: vertex (12.5,
            // 103) with axis (10, 100) gives (2.5, 3), and every bulge is 0.
            foreach ( var d in v[0].GetArray( ) )
            {
                cd._secpolylist.Add( new Point3DMgd( d.GetPunto( ).x - asse.x, d.GetPunto( ).y - asse.y, 0 ) );
                cd._secpolyBulges.Add( 0.0 );
            }

            if ( gu.GetString( 1, diz.TrMsg( "File della nuvola di punti (XYZ, PLY): " ), out string file ) != 1 )
                return;
            // Replaces the previously loaded cloud; 0 means a missing file or no readable point.
            if ( PointCloudClearance.CClearance.LoadPointCloudMgd( file ) == 0 )
            {
                gu.Prompt( diz.TrMsg( "Nessun punto letto dal file." ) + "\n" );
                return;
            }
            // _band starts at 1.0 and is passed by ref, matching the <1> in the prompt; a -1
            // result ends the command.
            if ( gu.GetReal( diz.TrMsg( "Ampiezza della banda [m] <1>: " ), ref cd._band ) == -1 )
                return;
            if ( cd._band <= 0 )
            {
                gu.Prompt( diz.TrMsg( "L'ampiezza della banda deve essere positiva." ) + "\n" );
                return;
            }
            string limiti;
            // Repeats until every ';' part parses with invariant culture, so '1,5' or an empty
            // part as in '0;;1' asks again.
            while ( true )
            {
                if ( gu.GetString( 0, diz.TrMsg( "Limiti delle fasce di distanza [m] <0;0.5;1>: " ), out limiti ) != 1 )
                    return;
                if ( limiti == "" )
                    limiti = "0;0.5;1";
                if ( limiti.Split( ';' ).All( s => double.TryParse( s, NumberStyles.Float, CultureInfo.InvariantCulture, out _ ) ) )
                    break;
                gu.Prompt( diz.TrMsg( "I limiti delle fasce devono essere numeri separati da ';'." ) + "\n" );
            }
            // Limits become consecutive bands with open ends at ±1e9: '0;0.5;1' gives (-1e9,0)
            // red, (0,0.5) orange, (0.5,1) yellow, (1,1e9) green; colors repeat after seven, and
            // limits keep their typed order.
            double da = -1e9;
            foreach ( string s in limiti.Split( ';' ) )
            {
                double a = double.Parse( s, CultureInfo.InvariantCulture );
                cd._colors.Add( new ColorData( da, a, _colori[cd._colors.Count % _colori.Length] ) );
                da = a;
            }
            cd._colors.Add( new ColorData( da, 1e9, _colori[cd._colors.Count % _colori.Length] ) );
            // PointsColor stays false unless the cloud has colors and the answer starts with N, in
            // either case.
            if ( PointCloudClearance.CClearance.HasColors )
            {
                if ( gu.GetString( 0, diz.TrMsg( "Colori dei punti Fasce/Nuvola <Fasce>: " ), out string col ) != 1 )
                    return;
                cd.PointsColor = col.StartsWith( "N", StringComparison.OrdinalIgnoreCase );
            }
            cd._modelName = Path.GetFileNameWithoutExtension( file );
            // GetFullPath comes first, so a bare file name still yields its directory.
            Properties.Settings.Default.last_folder = Path.GetDirectoryName( Path.GetFullPath( file ) );
            Properties.Settings.Default.Save( );

            // The form is modal, and the using disposes it once it closes.
            using ( FormClearance f = new FormClearance( cd, diz ) )
                f.ShowDialog( );
        }
    }
}
