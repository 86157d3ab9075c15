using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Quatania.CDTranslatorMgd;
using Quatania.GenericDatoMgd;
using Quatania.CDFoundationMix;
using Quatania.CADFactoryMgd;
using Quatania.CADInterfaceMgd;
using Quatania.CDEngineeringMix;

namespace PointCloudForm
{
    /// <summary>
    /// classe della finestra
    /// </summary>
    [ToolboxBitmap( typeof( UserControlView ) )]  // Specifies the BMP file to use for the component bitmap image.
    public partial class UserControlView : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// variabile per gestire i dati di input.
        /// </summary>
        private CleaData _cleadata = null;
        /// <summary>
        /// progressiva iniziale di allineamento.
        /// </summary>
        private double _inichain_align;
        /// <summary>
        /// progressiva di fine di allineamento.
        /// </summary>
        private double _endchain_align;
        /// <summary>
        /// progressiva iniziale di calcolo.
        /// </summary>
        private double _inichain_range;
        /// <summary>
        /// progressiva di fine di calcolo.
        /// </summary>
        private double _endchain_range;
        /// <summary>
        /// punto 3d relativo al centro del piano
        /// </summary>
        private Point3DMgd _planeCenterPt = null;
        /// <summary>
        /// pannello per la visualizzazione delle sezioni
        /// </summary>
        private UserControlSectionImg _sectionview;
        /// <summary>
        /// flag per vista in 3d delle sezioni
        /// </summary>
        private bool _exportsection3D = false;
        /// <summary>
        /// valore della progressiva corrente normalizzato al valore inizilae di calcolo
        /// </summary>
        private double _trackbar_pos = 0;
        /// <summary>
        /// valore associato ala barra di scorrimento
        /// </summary>
        private int _trackbar_prevVal = 0;

        /// <summary>
        /// proprietà cleadata
        /// </summary>
        public CleaData Cleadata
        {
            get { return _cleadata; }
            set { _cleadata = value; }
        }
        /// <summary>
        /// proprietà scala disegno, settabile da finestra padre
        /// </summary>
        [System.ComponentModel.Browsable( true )]
        public float ScalaDisegno
        {
            get { return _scalaDisegno; }
            set
            {
                // Invalidate followed by Update repaints the image at once.
                _scalaDisegno = value;
                userControlCleImg1.ScalaDisegno = value;
                userControlCleImg1.Invalidate( );
                userControlCleImg1.Update( );
            }
        }
        /// <summary>
        /// pannello per la visualizzazione delle sezioni
        /// </summary>
        public UserControlSectionImg Sectionview
        {
            get { return _sectionview; }
            set { _sectionview = value; }
        }
        /// <summary>
        /// proprietà flag vista 3d
        /// </summary>
        public bool Exportsection3D
        {
            get { return _exportsection3D; }
            set { _exportsection3D = value; }
        }
        /// <summary>
        /// proprietà progressiva corrente usata dalla barra di scorrimento
        /// </summary>
        public double Trackbar_pos
        {
            get { return _trackbar_pos; }
            set { _trackbar_pos = value; }
        }
        /// <summary>
        /// proprietà per il controllo del valore della barra di scorrimento
        /// </summary>
        public int Trackbar_prevVal
        {
            get { return _trackbar_prevVal; }
            set { _trackbar_prevVal = value; }
        }
        /// <summary>
        /// struttura che definisce gli indici di confronto di indice della barra di scorrimento e l'indice del PtDataGroup
        /// </summary>
        /// <remarks>
        /// la barra di scorrimento, per problemi di performance, può generare un evento velocemente per cui non sempre la posizione del cursore attuale coincide con il dato indice corrente.
        /// Pertanto, nell'evento associato alla barra di scorrimento bisogna mappare l'indice che fornisce la barra con l'indice del PtDataGroup associato
        /// </remarks>
        public class TrackbarIndex
        {
            /// <summary>
            /// indice della barra di scorrimento
            /// </summary>
            public int trackbarIndex;
            /// <summary>
            /// indice del PtDataGroup nella struttura planePtGroups di UserControlView
            /// </summary>
            public int planeptGroupIndex;
        }
        /// <summary>
        /// dizionario per traduzione
        /// </summary>
        private IDizionarioMgd _diz = IDizionarioFactoryMgd.getFactory( ).getDizionario( "pointcloudinterface.dll" );
        /// <summary>
        /// classe per il calcolo della distanza dall'asse e la creazione della sezione piana
        /// </summary>
        private PointCloudClearance.CClearance _clea = new PointCloudClearance.CClearance( );
        /// <summary>
        /// nome del tracciato
        /// </summary>
        private string _alignname = "";

        /// <summary>
        /// lista delle stazioni di calcolo
        /// </summary>
        private ArrayList _sectionchains = new ArrayList( );
        /// <summary>
        /// lista di distanze lungo l'asse e della distanza totale: len_e_distanza_asse[0]= distanza lungo l'asse, len_e_distanza_asse[1]=distanza del punto piu` lontano 
        /// </summary>
        private double[] _len_e_distanza_asse = { 1, 0 };
        /// <summary>
        /// angolo gamma della banda di ricerca
        /// </summary>
        /// <remarks>
        /// definisce le dimensioni di una banda ortogonale all'allineamento e di raggio appena maggiore della banda principale di calcolo della sezione
        /// </remarks>
        private double _gamma = 15.0;
        /// <summary>
        /// allargamento della banda di ricerca
        /// </summary>
        private double _bandwider = 1.0;
        /// <summary>
        /// scala da applicare al disegno
        /// </summary>
        private float _scalaDisegno = 1.0F;
        /// <summary>
        /// lista di punti da disegnare
        /// </summary>
        private ArrayList _ptDrawList = new ArrayList( );
        /// <summary>
        /// lista di punti da salvare nei PtDataGroup, necessaria per la visualizzazione della sezione 3d
        /// </summary>
        private ArrayList _planePtGroups = new ArrayList( );
        /// <summary>
        /// nome della cartella di output della sezione 3d in formato dwg
        /// </summary>
        private string _section3d_folder = "Section3D";

        /// <summary>
        /// lista degli indici di confronto di indice della barra di scorrimento e l'indice del PtDataGroup
        /// </summary>
        private ArrayList _trackbarIndexes = new ArrayList( );
        /// <summary>
        /// costruttore
        /// </summary>
        public UserControlView( )
        {
            InitializeComponent( );
            // Must run after InitializeComponent, because it uses the designer texts as dictionary
            // keys. Running it twice would pass already translated text as keys.
            translate( );
        }
        /// <summary>
        /// inizializzazione dati in input
        /// </summary>
        public void DataInitialize( )
        {
            if ( _cleadata != null && _cleadata._tracciato != null )
            {
                Quatania.GenericDatoMgd.DatoMgd datal = new DatoMgd( );

                datal.tipo = 22153; //Infab
                // Bit 0 of the return must be set. Otherwise the method stops and the alignment
                // limits keep their previous values.
                if ( ( _cleadata._tracciato.getDato( datal ) & 1 ) != 1 )
                    return;
                _inichain_align = datal.reale;

                datal.tipo = 22154; //Endab
                if ( ( _cleadata._tracciato.getDato( datal ) & 1 ) != 1 )
                    return;
                _endchain_align = datal.reale;
                // The trackbar shows alignment limits, truncated to int, only while no range is
                // set. A range of 0 to 0 counts as unset.
                if ( _inichain_range == 0 && _endchain_range == 0 )
                {
                    trackBar1.Minimum = (int)_inichain_align;
                    trackBar1.Maximum = (int)_endchain_align;
                    textBox_curprog.Text = _inichain_align.ToString( );
                }
            }
        }
        /// <summary>
        /// traduzioni
        /// </summary>
        private void translate( )
        {
            button_calc.Text = _diz.TrMsg( button_calc.Text );
            checkBox_sec3d.Text = _diz.TrMsg( checkBox_sec3d.Text );
            label_curprog.Text = _diz.TrMsg( label_curprog.Text );
            label_endprog.Text = _diz.TrMsg( label_endprog.Text );
            label_iniprog.Text = _diz.TrMsg( label_iniprog.Text );
            label_left.Text = _diz.TrMsg( label_left.Text );
            labelright.Text = _diz.TrMsg( labelright.Text );
            labelzoom.Text = _diz.TrMsg( labelzoom.Text );
        }


        /// <summary>
        /// salvatggio della sezione corrente in immagine Bitmap
        /// </summary>
        /// <param name="bmp">bitmap immagine di output</param>
        /// <returns></returns>
        public bool saveCleImage( ref Bitmap bmp )
        {
            // Always returns true.
            userControlCleImg1.saveImg( ref bmp );
            return true;
        }
        /// <summary>
        /// assegnamento intervallo di calcolo su viariabile stringa
        /// </summary>
        /// <param name="range">intervallo di calcolo in stringa</param>
        public void getChainRange( ref string range )
        {
            // Only the start box is checked. With an empty start box, range stays as passed in.
            // Otherwise it is "start-end", for example "100-120".
            if ( textBox_inichain.Text.ToString( ).Length > 0 )
            {
                range = textBox_inichain.Text;
                range += "-";
                range += textBox_endchain.Text;
            }
        }
        /// <summary>
        /// ritorna la progressiva corrente in stringa
        /// </summary>
        /// <returns></returns>
        public string getCurChainageStr( )
        {
            return textBox_curprog.Text;
        }

        /// <summary>
        /// restituisce la progressiva corrente da disegnare nell'immagine delle sezioni
        /// </summary>
        /// <returns>ritorna la progressiva in valore double</returns>
        private double getCurChainageInDraw( )
        {
            // x of the current chainage in drawing units, measured from the middle of the range.
            // For range 100–120, position 105 gives (-10 + 5) × Scale_x, and 110 gives 0.
            return ( -( _endchain_range - _inichain_range ) / 2 + ( Trackbar_pos - _inichain_range ) ) * userControlCleImg1.Scale_x;
        }
        /// <summary>
        /// restituisce la progressiva corrente da disegnare nell'immagine delle sezioni
        /// </summary>
        /// <returns>ritorna la progressiva in valore double</returns>
        private double getCurChainageInDraw2( double curchainage )
        {
            return ( -( _endchain_range - _inichain_range ) / 2 + ( curchainage - _inichain_range ) ) * userControlCleImg1.Scale_x;

        }

        /// <summary>
        /// funzione per il calcolo delle sezioni nell'intervallo di progressive stabilito
        /// </summary>
        /// <returns>false se non sono stati impostati dati</returns>
        private bool calculateAllSections( )
        {
            bool ret = false;
            string section3d_path = "";
            if ( _exportsection3D )
            {
                // The output folder is last_folder followed by Section3D, created if absent. The
                // flag is read only here, at the start of the calculation.
                section3d_path = Properties.Settings.Default.last_folder;
                if ( section3d_path[section3d_path.Length - 1] != '\\' )
                    section3d_path += "\\";
                section3d_path += _section3d_folder;
                if ( !System.IO.Directory.Exists( section3d_path ) )
                    System.IO.Directory.CreateDirectory( section3d_path );

                section3d_path += "\\";
            }

            if ( _cleadata._tracciato != null && _cleadata._profile != null && _cleadata._secpolylist != null )
            {
                _ptDrawList.Clear( );
                _planePtGroups.Clear( );
                Trackbar_pos = _inichain_range;
                int increment = 1;
                if ( prepareSectionChains( ) )
                {
                    // Trackbar values are station indices offset by the truncated start, not
                    // chainages. Start 100.7 with 5 stations gives Minimum 100 and Maximum 104.
                    trackBar1.Minimum = (int)_inichain_range;
                    trackBar1.Maximum = trackBar1.Minimum + (int)( _sectionchains.Count - 1 );
                    Trackbar_prevVal = (int)Trackbar_pos;
                    trackBar1.SmallChange = increment;
                    // Roughly a third of the stations, at least 1. For example, 4 steps give (4 /
                    // 3) + 1 = 2.
                    trackBar1.LargeChange = ( trackBar1.Maximum - trackBar1.Minimum ) / 3 + 1;
                    // _planePtGroups was already cleared, so any ValueChanged raised by these
                    // assignments finds no groups and indexes nothing stale.
                    trackBar1.Value = trackBar1.Minimum;
                    trackBar1.TickFrequency = increment;


                    _trackbarIndexes.Clear( );
                    for ( int i = 0; i < _sectionchains.Count; i++ )
                    {
                        TrackbarIndex ti = new TrackbarIndex( );
                        // With an increment of 1, group index = trackbar value - Minimum.
                        ti.trackbarIndex = trackBar1.Minimum + ( i * increment );
                        ti.planeptGroupIndex = i;
                        _trackbarIndexes.Add( ti );
                    }

                    this.Cursor = Cursors.WaitCursor;
                    // The drawing x origin is the middle of the range. Each station's offset
                    // starts at -range / 2 and grows by the same step used in
                    // prepareSectionChains.
                    double ini_band_from_prog = -( _endchain_range - _inichain_range ) / 2;

                    _clea.GetDistanceFromZeroMgd( _cleadata._secpolylist, _cleadata._secpolyBulges, _len_e_distanza_asse );
                    // Forced to 1 so a zero is never passed on as Midline_distance.
                    if ( _len_e_distanza_asse[1] == 0 )
                        _len_e_distanza_asse[1] = 1;
                    bool first = true;
                    foreach ( double curChain in _sectionchains )
                    {
                        ArrayList planePtDraw = new ArrayList( ); //lista che memorizza i punti da disegnare nell'immagine
                        double azimuth = 0;
                        get_align_3DPt( curChain, out azimuth );

                        double coef_a, coef_b, coef_d, modulo_vet;
                        coef_a = coef_b = coef_d = modulo_vet = 0;
                        getPlaneData( azimuth, out coef_a, out coef_b, out coef_d, out modulo_vet );

                        ArrayList ptInPCBandlist = new ArrayList( );
                        int ptInPCBandNum = getPointsInPCBand( coef_a, coef_b, modulo_vet, ref ptInPCBandlist );

                        // Each station without points opens a modal message box, and the loop
                        // waits for it.
                        if ( ptInPCBandNum > 0 )
                        {
                            if ( _exportsection3D )
                            {
                                string filepath = section3d_path;
                                // The '.' is replaced so the name has a single dot before the
                                // extension. ToString follows the current culture, so with a comma
                                // separator the comma stays. Chainage 100.5 gives model_100_5.dwg.
                                filepath += _cleadata._modelName + "_" + curChain.ToString( ).Replace( '.', '_' ) + ".dwg";

                                _clea.SavePtInBandAsdwg( ptInPCBandlist, filepath, Cleadata.PointsColor );
                            }


                            ArrayList projectedPtList = new ArrayList( );
                            getProjectedPtInPlane( ptInPCBandNum, ptInPCBandlist, coef_a, coef_b, coef_d, ref projectedPtList );

                            // The raw band values are not read again after projection.
                            ptInPCBandlist.Clear( );
                            ArrayList ptInDistList = new ArrayList( );
                            ArrayList ptList = new ArrayList( );
                            ArrayList planePtDist = new ArrayList( );
                            getDistancePtInPlane( projectedPtList, ref ptList, coef_a, coef_b, modulo_vet, ref ptInDistList, ref planePtDist );
                            projectedPtList.Clear( );

                            if ( ptInDistList.Count > 0 )
                            {
                                Color col = new Color( );
                                int j = 0;
                                // Each point takes a triple, since i + j equals 3i. Integer
                                // division drops an incomplete tail.
                                for ( int i = 0; i < ptInDistList.Count / 3; i++ )
                                {
                                    //punto visualizzato nell'area di disegno
                                    double ptx = (double)ptInDistList[i + j] + ini_band_from_prog;
                                    double pty = (double)planePtDist[i + j];
                                    j++;
                                    double arg2 = (double)ptInDistList[i + j];
                                    double pty2 = (double)planePtDist[i + j];
                                    j++;
                                    // The third value of the triple picks the colour band.
                                    double dist = (double)ptInDistList[i + j];

                                    //colore del punto in base alla distanza
                                    if ( Cleadata.PointsColor == false )
                                    {
                                        getColorFromDistance( dist, _cleadata._colors, out col );
                                    }
                                    else
                                    {
                                        // Relies on ptList holding one PtData per triple, in the
                                        // same order.
                                        PtData d = (PtData)ptList[i];
                                        col = Color.FromArgb( 255, d._color[0], d._color[1], d._color[2] );
                                    }

                                    DrawPt pt = new DrawPt( (float)ptx, (float)arg2, col );
                                    _ptDrawList.Add( pt );

                                    DrawPt pt2 = new DrawPt( (float)pty, (float)pty2, col );
                                    planePtDraw.Add( pt2 );
                                }
                            }
                            ptInDistList.Clear( );
                            ptList.Clear( );
                        }
                        else
                        {
                            MessageBox.Show( "station= " + curChain.ToString( ) + " numpunti= " + ptInPCBandNum.ToString( ) );
                        }
                        // A group is added for every station, even one with no points. This keeps
                        // group i aligned with station i and with trackbar value Minimum + i.
                        PtDataGroup ptd = new PtDataGroup( curChain, planePtDraw );
                        _planePtGroups.Add( ptd );

                        // The first station's points go to the section view, so it shows a section
                        // before the trackbar moves.
                        if ( first == true )
                        {
                            PtDataGroup ptf = (PtDataGroup)_planePtGroups[0];
                            //assegnazione dei valori alla variabile della finestra dove si visualizza la sezione
                            _sectionview.PtDrawList = ptf.PtList;
                            first = false;
                        }
                        //progressiva stazinoe successiva all'area di lavoro _bandwider
                        ini_band_from_prog += _cleadata._band * _bandwider;
                    }
                    this.Cursor = Cursors.Default;
                    ret = true;
                }
                else
                {
                    MessageBox.Show( _diz.TrMsg( "Intervallo di calcolo non corretto. Calcolo non eseguito." ) );
                }
                if ( ret )
                {
                    // Scale_x must be set before getCurChainageInDraw is called, because it
                    // multiplies by it. For example, height 213 and section length 10.65 give 20
                    // px per metre, used on both axes to keep proportions.
                    userControlCleImg1.Scale_y = (float)( userControlCleImg1.ClientRectangle.Height / _len_e_distanza_asse[0] );
                    userControlCleImg1.Scale_x = userControlCleImg1.Scale_y;
                    userControlCleImg1.CurChainage = getCurChainageInDraw( );
                    // Integer division first. Width 471 gives 157 × 2 = 314, placed at x = 235.5 -
                    // 157 = 78.
                    double tbw = (float)( this.ClientRectangle.Width / 3 * 2 );
                    if ( tbw > this.ClientRectangle.Width )
                        tbw = this.ClientRectangle.Width;
                    trackBar1.Width = (int)tbw;
                    trackBar1.Location = new System.Drawing.Point( (int)( this.ClientRectangle.Width / 2.0 - tbw / 2 ), trackBar1.Location.Y );
                    userControlCleImg1.Theoric_sec_len = _len_e_distanza_asse[0];
                    userControlCleImg1.Midline_distance = _len_e_distanza_asse[1];



                    string range = "";
                    getChainRange( ref range );
                    userControlCleImg1.TxtOnImg = _diz.TrMsg( "Prog. [m]: " ) + "(" + range + ")";
                    userControlCleImg1.PtDrawList = _ptDrawList;
                    userControlCleImg1.Calc( );
                    userControlCleImg1.Invalidate( );
                    userControlCleImg1.Update( );

                    if ( _cleadata._tracciato != null )
                    {
                        Quatania.GenericDatoMgd.DatoMgd datal = new DatoMgd( );
                        datal.tipo = 22400;
                        _cleadata._tracciato.getDato( datal );
                        _alignname = datal.stringa;
                        _sectionview.Alignname = _alignname;
                    }
                    // Reads textBox_curprog, which button_calc_Click sets to the start chainage
                    // just before calling this method.
                    _sectionview.TxtOnImg = _diz.TrMsg( "Prog. [m]: " ) + getCurChainageStr( );
                    _sectionview.Invalidate( );
                    _sectionview.Update( );
                }
            }
            else
            {
                MessageBox.Show( _diz.TrMsg( "E' necessario selezionare un tracciato, un profilo e una sezione tipo." ) );
            }
            return ret;
        }
        /// <summary>
        /// calcola la distanza dei pnti proiettati alla distanza dall'asse in progressiva
        /// </summary>
        /// <param name="projectedPtList">lista di punti proiettati le posizione proiettata in x e y e la z originale</param>
        /// <param name="ptList">lst di punti nel formato PtData</param>
        /// <param name="coef_b">eq. del piano coefficiente asse y</param>
        /// <param name="modulo_vet">modulo del vettore normale al punto al piane</param>
        /// <param name="ptInDistList">lista di punti calcolati nel formato ptInDistList[i]= distanza su linea dell'allineamento, ptInDistList[i+1]= distanza dall'allineamento, ptInDistList[i+2]= distanza dal punto di coordinate x=0 e y=0</param>
        /// <param name="planePtDraw">lista di punti in formato DrawPt nelle x e y corrette nell'area di disegno</param>
        private void getDistancePtInPlane( ArrayList projectedPtList, ref ArrayList ptList, double coef_a, double coef_b, double modulo_vet, ref ArrayList ptInDistList, ref ArrayList planePtDraw )
        {
            double[] projPt = new double[projectedPtList.Count * 3];
            int k = 0;
            for ( int i = 0; i < projectedPtList.Count; i++ )
            {
                PtData pd = (PtData)projectedPtList[i];
                //correzione per riportare il centro dei punti nel punto predefinito
                double x = ( ( pd._pt[0] - _planeCenterPt.x ) * coef_b - ( pd._pt[1] - _planeCenterPt.y ) * coef_a ) / modulo_vet;
                // Height is taken relative to the profile elevation at the station, which
                // get_align_3DPt stored in _planeCenterPt.z.
                double y = pd._pt[2] - _planeCenterPt.z;
                // projPt uses a stride of 3 (position, height, plane offset), because i + k equals
                // 3i.
                projPt[i + k] = x;
                k++;
                projPt[i + k] = y;
                k++;
                projPt[i + k] = pd._pt[3];
            }
            //calcolo della distanza dall'asse e punti di intersezione sulla polilinea
            _clea.GetPointInDistanceFromPolyMgd( projPt, projectedPtList.Count, _cleadata._secpolyBulges, _cleadata._secpolylist, ptInDistList, planePtDraw, projectedPtList, ptList );
        }
        /// <summary>
        /// calcola la posizione dei punti 3D
        /// </summary>
        /// <param name="ptInPCBandlist">lista di punti contenuti nella banda di proiezione e distanza di intersezione con l'allineamento formattato in x, y, z, intdistanza</param>
        /// <param name="coef_a">eq del piano, coefficiente asse x</param>
        /// <param name="coef_b">eq del piano, coefficiente asse y</param>
        /// <param name="coef_d">eq del piano, coefficiente termine noto</param>
        /// <param name="projectedPtList">restituisce una lista di PtData con la x e y dei punti proiettati nello spazio 2D</param>
        private void getProjectedPtInPlane( double pointNum, ArrayList ptInPCBandlist, double coef_a, double coef_b, double coef_d, ref ArrayList projectedPtList )
        {
            if ( Cleadata.PointsColor == false )
            {
                int j = 0;
                // Without colours the stride is 3 per point (x, y, z), because i + j equals 3i
                // here. The flag tested must match the PointsColor value passed to
                // GetModelPointNearPolyMgd, or every point after the first is read from the wrong
                // slots.
                for ( int i = 0; i < pointNum; i++ )
                {
                    //punti in input 2D
                    double arg0 = (double)ptInPCBandlist[i + j];
                    j++;
                    double arg1 = (double)ptInPCBandlist[i + j];
                    j++;

                    //calcolo delle coordinata x e y dei punti proejttati
                    double projpt1 = ( arg0 - coef_a * ( coef_a * arg0 + coef_b * arg1 + coef_d ) ) / ( System.Math.Pow( coef_a, 2 ) + System.Math.Pow( coef_b, 2 ) );
                    double projpt2 = ( arg1 - coef_b * ( coef_a * arg0 + coef_b * arg1 + coef_d ) ) / ( System.Math.Pow( coef_a, 2 ) + System.Math.Pow( coef_b, 2 ) );
                    // The plane is vertical, so z is carried over unchanged.
                    double projpt3 = (double)ptInPCBandlist[i + j];
                    // Signed offset of the point from the section plane. It is positive on the
                    // side the normal (coef_a, coef_b) points to. With azimuth 0 and the centre at
                    // x = 50, a point at x = 53 gives dist = 3 and projected x = 50. This value
                    // goes on as the fourth PtData value and becomes the third value per point in
                    // getDistancePtInPlane.
                    double dist = ( coef_a * arg0 + coef_b * arg1 + coef_d ) / System.Math.Sqrt( System.Math.Pow( coef_a, 2 ) + System.Math.Pow( coef_b, 2 ) );

                    PtData p = new PtData( projpt1, projpt2, projpt3, dist );
                    projectedPtList.Add( p );
                }
            }
            else
            {

                int j = 0;
                for ( int i = 0; i < pointNum; i++ )
                {
                    //punti in input 2D
                    double arg0 = (double)ptInPCBandlist[i + j];
                    j++;
                    double arg1 = (double)ptInPCBandlist[i + j];
                    j++;

                    //calcolo delle coordinata x e y dei punti proejttati
                    double projpt1 = ( arg0 - coef_a * ( coef_a * arg0 + coef_b * arg1 + coef_d ) ) / ( System.Math.Pow( coef_a, 2 ) + System.Math.Pow( coef_b, 2 ) );
                    double projpt2 = ( arg1 - coef_b * ( coef_a * arg0 + coef_b * arg1 + coef_d ) ) / ( System.Math.Pow( coef_a, 2 ) + System.Math.Pow( coef_b, 2 ) );
                    double projpt3 = (double)ptInPCBandlist[i + j];
                    double dist = ( coef_a * arg0 + coef_b * arg1 + coef_d ) / System.Math.Sqrt( System.Math.Pow( coef_a, 2 ) + System.Math.Pow( coef_b, 2 ) );
                    j++;
                    // Colour mode uses a stride of 6 per point: x, y, z, r, g, b. For example,
                    // point 2 starts at index 12. The casts unbox, so the colour entries must be
                    // boxed ushort and the coordinates boxed double, or an InvalidCastException is
                    // thrown.
                    int r = (ushort)ptInPCBandlist[i + j];
                    j++;
                    int g = (ushort)ptInPCBandlist[i + j];
                    j++;
                    int b = (ushort)ptInPCBandlist[i + j];
                    PtData p = new PtData( projpt1, projpt2, projpt3, dist, r, g, b );
                    projectedPtList.Add( p );

                }
            }
        }
        /// <summary>
        /// calcola le coordinate della posizione corrente sul tracciato
        /// </summary>
        /// <param name="curChain">valore numerico in coordinata curvilinea</param>
        /// <param name="azimuth">azimuth del tracciato nella progressiva</param>
        private void get_align_3DPt( double curChain, out double azimuth )
        {
            // Created once and reused for every station. Its z is overwritten from the profile at
            // each chainage.
            if ( _planeCenterPt == null )
                _planeCenterPt = new Point3DMgd( );

            azimuth = 0;
            double slope = 0;
            Point3DMgd ptInc = new Point3DMgd( );
            _cleadata._tracciato.getDatiAProg( curChain, _planeCenterPt, ref azimuth, ptInc, ref slope );

            //calcola la curva di livello relativa al tracciato corrente
            Quatania.GenericDatoMgd.DatoMgd datob = new DatoMgd( );
            datob.tipo = 3148;
            _cleadata._profile.getDato( curChain, datob );
            _planeCenterPt.z = datob.reale;

        }
        /// <summary>
        /// calcola i dati di calcolo del piano
        /// </summary>
        /// <param name="azimuth">azimuth del punto</param>
        /// <param name="coef_a">coefficiente rispetto all'asse x</param>
        /// <param name="coef_b">coefficiente rispetto all'asse y</param>
        /// <param name="coef_d">termine noto</param>
        /// <param name="modulo_vet">modulo del vettore normale al piano</param>
        private void getPlaneData( double azimuth, out double coef_a, out double coef_b, out double coef_d, out double modulo_vet )
        {
            //equazione del piano verticale perpendicolare al punto del percorso
            //coef_a =  x coordinate 
            //coef_b = y coordinate
            //coef_d = k termine noto
            //formula della polilinea 
            //passante per punto e con azimuth = 0.5*pi
            //considerando i coefficienti A=cos(az) & B=sin(az) => formula retta passate per 2 punti = A(x - x1) + B(y - y1) = 0 
            // A*x + B*y + ( -A*x1 - B*y1 ) = 0 
            coef_a = coef_b = coef_d = 0;
            coef_a = System.Math.Cos( azimuth );
            coef_b = System.Math.Sin( azimuth );
            // Line through the station centre with normal (cos az, sin az): A(x - x1) + B(y - y1)
            // = 0.
            coef_d = -coef_a * _planeCenterPt.x - coef_b * _planeCenterPt.y;

            //modulo del vettore perpendicolare al punto
            modulo_vet = System.Math.Sqrt( System.Math.Pow( coef_a, 2 ) + System.Math.Pow( coef_b, 2 ) );
        }
        /// <summary>
        /// restituisce i punti all'interno delle band di ricerca
        /// </summary>
        /// <param name="coef_a">coefficiente rispetto all'asse x</param>
        /// <param name="coef_b">coefficiente rispetto all'asse y</param>
        /// <param name="modulo_vet">modulo del vettore perpendicolare all'azimuth del punto</param>
        /// <param name="ptInPCBandlist">lista di punti trovati nella banda di ricerca</param>
        /// <returns>ritrona il numero di punti trovati</returns>
        private int getPointsInPCBand( double coef_a, double coef_b, double modulo_vet, ref ArrayList ptInPCBandlist )
        {
            //calcolo della banda di ricerca per il calcolo della distanza dei punti del modello dall'asse
            //calcolo dell'incrocio sul pino sulla banda per individuzione punti nel modello
            //calcola l'inclinazione del raggio rispetto alla polilinea
            //calcolo estremi di ricerca punti del modello nel tracciato
            //ricerca nel modello la vicinanza del punto al raggio piano considerando le differenze in distanza delle coordinate piane generatailla prova 1 e la distanza rilevata nell'operazione 1 trova l'operazione con differenza minima
            //step1: generazione del rggio nel punto corrente del percorso
            //calcolo degli estremi in direzione ortogonale all'azimuth _gamma
            double[] planeCoordi1 = { _planeCenterPt.x + _gamma * ( ( -coef_b ) / modulo_vet ), _planeCenterPt.y + _gamma * ( coef_a / modulo_vet ), 0 };
            // The two ends lie _gamma (15) either side of the centre, along the direction (-b, a)
            // of the section line. With azimuth 0 the centre (cx, cy) gives ends (cx, cy+15) and
            // (cx, cy-15).
            double[] planeCoordi2 = { _planeCenterPt.x - _gamma * ( ( -coef_b ) / modulo_vet ), _planeCenterPt.y - _gamma * ( coef_a / modulo_vet ), 0 };
            double[] planeCoordi3 = { 0, 0, 0 }; //punto di minima distanza trovata
            //calcolo degli estremi del rettangolo di ricerca
            if ( planeCoordi1[0] <= planeCoordi2[0] )
            {
                // planeCoordi3 becomes the minimum corner and planeCoordi4 the maximum corner of
                // the box around the segment, whatever the azimuth.
                planeCoordi3[0] = planeCoordi1[0];
            }
            else
            {
                planeCoordi3[0] = planeCoordi2[0];
            }
            if ( planeCoordi1[1] <= planeCoordi2[1] )
            {
                planeCoordi3[1] = planeCoordi1[1];
            }
            else
            {
                planeCoordi3[1] = planeCoordi2[1];
            }

            double[] planeCoordi4 = { 0, 0, 0 }; //punto di massima distanza trovata
            if ( planeCoordi1[0] >= planeCoordi2[0] )
            {
                planeCoordi4[0] = planeCoordi1[0];
            }
            else
            {
                planeCoordi4[0] = planeCoordi2[0];
            }
            if ( planeCoordi1[1] >= planeCoordi2[1] )
            {
                planeCoordi4[1] = planeCoordi1[1];
            }
            else
            {
                planeCoordi4[1] = planeCoordi2[1];
            }

            //lista dei punti
            return _clea.GetModelPointNearPolyMgd( planeCoordi3, planeCoordi4, _cleadata._band * 1.5, planeCoordi1, planeCoordi2, ptInPCBandlist, Cleadata.PointsColor );
        }

        /// <summary>
        /// calcola il colore del punto in base alla distanza
        /// </summary>
        /// <param name="dist">distanza dall'asse</param>
        /// <param name="colors">lista di distanze in intervalli</param>
        /// <param name="col">il colore che ritorna calcolato per output</param>
        private void getColorFromDistance( double dist, List<ColorData> colors, out Color col )
        {
            col = Color.Black;
            for ( int i = 0; i < colors.Count; i++ )
            {
                //colore^dei punti da disegnare
                if ( dist >= colors[i]._from && dist < colors[i]._to )
                {
                    col = colors[i]._col;
                    break;
                }
            }
        }


        /// <summary>
        /// handler per il cambiamento del valore della barra di scura
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void numericUpDown1_ValueChanged( object sender, EventArgs e )
        {
            // The designer limits this to 0.1–10, default 1.0.
            ScalaDisegno = (float)( (float)numericUpDown1.Value );
        }
        /// <summary>
        /// definizione della lista delle progressive di calcolo delle statzioni
        /// </summary>
        /// <returns></returns>
        private bool prepareSectionChains( )
        {
            bool bret = false;
            _sectionchains.Clear( );
            //input dell'intervallo di proressive di calcolo
            if ( _inichain_range >= _inichain_align && _inichain_range <= _endchain_align &&
                _endchain_range >= _inichain_align && _endchain_range <= _endchain_align &&
                _inichain_range < _endchain_range )
            {
                double ini_chain = (double)_inichain_range;
                // Stations run from the start chainage in steps of _band * _bandwider. The 0.01
                // margin keeps the end station when accumulated rounding pushes it just past the
                // end. For example, 100 to 110 with band 2.5 gives 100, 102.5, 105, 107.5 and 110.
                // _band must be positive, or curChain never passes the end.
                for ( double curChain = ini_chain; curChain <= _endchain_range + 0.01; curChain += _cleadata._band * _bandwider )
                {
                    _sectionchains.Add( curChain );
                    bret = true;
                }
            }
            return bret;
        }
        /// <summary>
        /// handler per il movimento della barra di scorrimento, attiva il calcolo della sezione
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void trackBar1_Scroll( object sender, EventArgs e )
        {
            // Set on user scroll only. ValueChanged does not read it.
            Trackbar_prevVal = trackBar1.Value;
            if ( trackBar1.Value < trackBar1.Minimum )
            {
                trackBar1.Value = trackBar1.Minimum;
                return;
            }
            else if ( trackBar1.Value > trackBar1.Maximum )
            {
                trackBar1.Value = trackBar1.Maximum;
                return;
            }
        }
        /// <summary>
        /// handker per il cambiamento del valore della barra di scorrimento
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void trackBar1_ValueChanged( object sender, EventArgs e )
        {
            this.Cursor = Cursors.WaitCursor;

            // Linear scan for the entry matching the value. If none matches, the caption keeps its
            // previous text and only the redraw runs.
            foreach ( TrackbarIndex tkbind in _trackbarIndexes )
            {
                if ( tkbind.trackbarIndex <= trackBar1.Maximum && tkbind.trackbarIndex >= trackBar1.Minimum && tkbind.trackbarIndex == trackBar1.Value )
                {
                    // Guards the window after _planePtGroups is cleared, before it is filled
                    // again.
                    if ( _planePtGroups.Count > 0 )
                    {
                        PtDataGroup ptd = (PtDataGroup)_planePtGroups[tkbind.planeptGroupIndex];
                        //assegnazione dei valori alla variabile della finestra dove si visualizza la sezione
                        _sectionview.PtDrawList = ptd.PtList;
                        Trackbar_pos = ptd.Chainage;
                        textBox_curprog.Text = ptd.Chainage.ToString( );
                        textBox_curprog.Update( );
                    }
                    break;
                }
            }
            userControlCleImg1.CurChainage = getCurChainageInDraw( );
            userControlCleImg1.Calc( );
            userControlCleImg1.Invalidate( );
            userControlCleImg1.Update( );

            _sectionview.Alignname = _alignname;
            _sectionview.TxtOnImg = _diz.TrMsg( "Prog. [m]: " ) + textBox_curprog.Text;
            _sectionview.Invalidate( );
            _sectionview.Update( );
            this.Cursor = Cursors.Default;
        }
        /// <summary>
        /// handkler per la modifica del valore della progressiva iniziale
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void textBox_inichain_TextChanged( object sender, EventArgs e )
        {
            double d = 0;
            // Text that does not parse, including an empty box, keeps the last valid value.
            // Parsing follows the current culture.
            if ( double.TryParse( textBox_inichain.Text.ToString( ), out d ) )
            {
                _inichain_range = d;
            }
        }
        /// <summary>
        /// handler per la modifica del valore della progressiva finale
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void textBox_endchain_TextChanged( object sender, EventArgs e )
        {
            double d = 0;
            if ( double.TryParse( textBox_endchain.Text.ToString( ), out d ) )
            {
                _endchain_range = d;
            }
        }
        /// <summary>
        /// handler per il ricalcolo dell'intervallo
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button_calc_Click( object sender, EventArgs e )
        {
            this.Cursor = Cursors.WaitCursor;
            // Set before the calculation because calculateAllSections builds the section caption
            // from this text.
            textBox_curprog.Text = _inichain_range.ToString( );
            textBox_curprog.Update( );
            calculateAllSections( );
            this.Cursor = Cursors.Default;
        }
        /// <summary>
        /// handler per il ridisegno su ogni riadimensionamento della finestra
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UserControlView_Resize( object sender, EventArgs e )
        {
            userControlCleImg1.UserControlCleImg_Resize( sender, e );
        }


        /// <summary>
        /// handler per il caricamento del pannello dell'immagine
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void userControlCleImg1_Load( object sender, EventArgs e )
        {

        }
        /// <summary>
        /// handler per l'impostazione del flag di vista della sezione 3d
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void checkBox_sec3d_CheckedChanged( object sender, EventArgs e )
        {
            if ( checkBox_sec3d.Checked )
            {
                // Takes effect at the next Calcola, since calculateAllSections reads the flag only
                // at its start.
                Exportsection3D = true;
            }
            else
            {
                Exportsection3D = false;
            }
        }

        private void UserControlView_Load( object sender, EventArgs e )
        {
            toolTip1.AutoPopDelay = 5000;
            toolTip1.InitialDelay = 1000;
            toolTip1.ReshowDelay = 500;
            toolTip1.ShowAlways = true;
            toolTip1.SetToolTip( numericUpDown1 ,_diz.TrMsg("Zoom dei punti, imposta prima di Calcola"));
            toolTip1.SetToolTip( labelzoom ,_diz.TrMsg("Zoom dei punti, imposta prima di Calcola"));
            toolTip1.SetToolTip( checkBox_sec3d ,_diz.TrMsg("Salva punti 3D, imposta  prima di Calcola"));
            toolTip1.SetToolTip( button_calc ,_diz.TrMsg("Calcola punti dell'intervallo scelto"));
            toolTip1.SetToolTip( textBox_inichain ,_diz.TrMsg("Definisci inizio intervallo di calcolo"));
            toolTip1.SetToolTip( textBox_endchain ,_diz.TrMsg("Definisci fine intervallo di calcolo"));
            toolTip1.SetToolTip( textBox_curprog ,_diz.TrMsg("Progressiva corrente su intervallo calcolato"));
            toolTip1.SetToolTip( label_curprog ,_diz.TrMsg("Progressiva corrente su intervallo calcolato"));
            toolTip1.SetToolTip( trackBar1 ,_diz.TrMsg("Modifica progr. corrente con freccia sinistra o destra"));
        }
    }
}
