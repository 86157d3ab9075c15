using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using Quatania.CDChartElements;
using System;

namespace Quatania.CDChartGDI
{
    /// <summary>
    /// Classe rappresentante il chart generale, che contiene al proprio interno le band e le gestisce.
    /// </summary>
    public class Chart : IChart, IChartDrawableObject
    {
        /// <summary>
        /// Delegato per l'invalidazione del chart.
        /// </summary>
        public event ChartDelegates.ChartInvalidateHandler _invalidateHandler;
        /// <summary>
        /// Titolo del chart
        /// </summary>
        private string _title = "";
        /// <summary>
        /// Font del titolo
        /// </summary>
        private Font _titleFont = new Font(FontFamily.GenericSansSerif, 10f);
        /// <summary>
        /// Grandezza del titolo
        /// </summary>
        private SizeF _titleSize = new SizeF(0, 0);
        /// <summary>
        /// Elenco delle band del chart
        /// </summary>
        private List<IChartBand> _bands = new List<IChartBand>();
        /// <summary>
        /// Colore dello sfondo
        /// </summary>
        private Color _background = Color.White;
        /// <summary>
        /// Colore delle griglie
        /// </summary>
        private Color _gridColor = Color.Black;
        /// <summary>
        /// Colore del testo
        /// </summary>
        private Color _textColor = Color.LightGray;
        /// <summary>
        /// Indica se visualizzare o meno la legenda
        /// </summary>
        private bool _legend;
        /// <summary>
        /// Larghezza della legenda
        /// </summary>
        protected int _legendWidth;
        /// <summary>
        /// Indica se visualizzare o meno le etichette della legenda
        /// </summary>
        protected bool _labels;
        /// <summary>
        /// Indica se ridimensionare l'altezza in base alla campana
        /// </summary>
        protected bool _fitHeight;
        /// <summary>
        /// Indica che il bottone centrale del mouse sul chart e' premuto
        /// </summary>
        protected bool _isMiddlePressed;
        /// <summary>
        /// Indica la posizione del mouse prima dello spostamento
        /// </summary>
        protected Point _mouseOldLocation;
        /// <summary>
        /// Default step orizzntale
        /// </summary>
        private float _stepH = 100f;
        /// <summary>
        /// Progressiva iniziale
        /// </summary>
        private double _iniProg;
        /// <summary>
        /// Progressiva iniziale visibile
        /// </summary>
        private double _iniVisibleProg;
        /// <summary>
        /// Progressiva terminale
        /// </summary>
        private double _endProg;
        /// <summary>
        /// Progressiva corrente
        /// </summary>
        private double _currentProg;
        /// <summary>
        /// Fattore dello zoom del chart
        /// </summary>
        private double _scaleFactor = 1;
        /// <summary>
        /// Scale del chart
        /// </summary>
        private double _scale = 1;
        /// <summary>
        /// Altezza del chart
        /// </summary>
        private int _height = 10;
        /// <summary>
        /// Larghezza del chart
        /// </summary>
        private int _width = 10;
        /// <summary>
        /// Colore con cui visualizzare la progressiva corrente.
        /// </summary>
        private Color _currentProgColor = Color.Red;
        /// <summary>
        /// Font delle band
        /// </summary>
        protected Font _bandFont = new Font("Verdana", 6f);
        /// <summary>
        /// Punto del rettangolo di delineazione
        /// </summary>
        private RectangleF _drawArea;
        /// <summary>
        /// Colore sfondo del chart
        /// </summary>
        public Color Background
        {
            set
            {
                _background = value;
                // Every setter below passes the value on to existing bands; bands added later get
                // it only through the add or draw paths.
                if (_bands != null)
                {
                    // The cast assumes every band is a ChartBand; any other IChartBand throws.
                    foreach (IChartBand band in _bands)
                    {
                        ((ChartBand)band).BackgroundColor = _background;
                    }
                }
            }
        }
        /// <summary>
        /// Colore griglia del chart
        /// </summary>
        public Color GridColor
        {
            set
            {
                _gridColor = value;
            }
        }
        /// <summary>
        /// Colore testo del chart
        /// </summary>
        public Color TextColor
        {
            set
            {
                _textColor = value;
                if (_bands != null)
                {
                    foreach (IChartBand band in _bands)
                    {
                        ((ChartBand)band).TextColor = _textColor;
                    }
                }
            }
        }
        /// <summary>
        /// Indica se visualizzare la legenda o meno
        /// </summary>
        public bool Legend
        {
            set
            {
                _legend = value;
                if (_bands != null)
                {
                    foreach (IChartBand band in _bands)
                    {
                        ((ChartBand)band).Legend = _legend;
                    }
                }
            }
        }
        /// <summary>
        /// Larghezza della legenda
        /// </summary>
        public int LegendWidth
        {
            set
            {
                _legendWidth = value;
                if (_bands != null)
                {
                    foreach (IChartBand band in _bands)
                    {
                        ((ChartBand)band).LegendWidth = _legendWidth;
                    }
                }
            }
        }
        /// <summary>
        /// Indica se visualizzare le etichette della legenda
        /// </summary>
        public bool Labels
        {
            // The getter only moves _labels from false to true; once one band reports labels it
            // never returns false until set again.
            get
            {
                if (_bands != null)
                {
                    foreach (IChartBand band in _bands)
                    {
                        if (band.Labels)
                        {
                            _labels = true;
                        }
                    }
                }
                return _labels;
            }
            set
            {
                _labels = value;
                if (_bands != null)
                {
                    foreach (IChartBand band in _bands)
                    {
                        band.Labels = _labels;
                    }
                }
            }
        }
        /// <summary>
        /// Indica se ridimensionare l'altezza in base alla campana
        /// </summary>
        public bool FitHeight
        {
            get
            {
                return _fitHeight;
            }
            set
            {
                _fitHeight = value;
                if (_bands != null)
                {
                    foreach (IChartBand band in _bands)
                    {
                        band.FitHeight = _fitHeight;
                    }
                }
            }
        }
        /// <summary>
        /// Step orizzontale predefinito
        /// </summary>
        public float StepH
        {
            get
            {
                return _stepH;
            }
            set
            {
                _stepH = value;
            }
        }
        /// <summary>
        /// Progressiva iniziale
        /// </summary>
        public double IniProg
        {
            set
            {
                _iniProg = value;
                if (_bands != null)
                {
                    foreach (IChartBand band in _bands)
                    {
                        // Bands get the new initial progressive, but the scale is not recomputed
                        // here.
                        band.IniProg = _iniProg;
                    }
                }
            }
        }
        /// <summary>
        /// Progressiva iniziale visibile, per lo scroll
        /// </summary>
        public double IniVisibleProg
        {
            get
            {
                return _iniVisibleProg;
            }
            set
            {
                _iniVisibleProg = value;
                IniVisibleProgUpdate();
            }
        }
        /// <summary>
        /// Colore della progressiva corrente
        /// </summary>
        public Color CurrentProgColor
        {
            set
            {
                _currentProgColor = value;
                if (_bands != null)
                {
                    foreach (IChartBand band in _bands)
                    {
                        ((ChartBand)band).CurrentProgColor = _currentProgColor;
                    }
                }
            }
        }
        /// <summary>
        /// Aggiorna l'inizio della progressiva visibile, per lo scroll, alle varie band.
        /// </summary>
        private void IniVisibleProgUpdate()
        {
            if (_bands != null)
            {
                foreach (IChartBand band in _bands)
                {
                    band.IniVisibleProg = _iniVisibleProg;
                }
            }
        }
        /// <summary>
        /// Funzione per la notifica dell'evento di spostamento per lo scroll.
        /// </summary>
        private void SendProgEvent()
        {
            ChartEventArgs evt = new ChartEventArgs();
            evt.NewIniProg = _iniProg;
            // Handlers are optional, so a missing subscriber is skipped.
            if (_progChanged != null)
                _progChanged(evt);
        }
        /// <summary>
        /// Funzione per la notifica dell'evento di spostamento della progressiva corrente.
        /// </summary>
        private void SendCurrentProgEvent()
        {
            ChartEventArgs evt = new ChartEventArgs();
            evt.NewCurrentProg = _currentProg;
            if (_currentProgChanged != null)
                _currentProgChanged(evt);
        }
        /// <summary>
        /// Progressiva terminale
        /// </summary>
        public double EndProg
        {
            set
            {
                _endProg = value;
                if (_bands != null)
                {
                    foreach (IChartBand band in _bands)
                    {
                        band.EndProg = _endProg;
                    }
                }
            }
        }
        /// <summary>
        /// Progressiva corrente
        /// </summary>
        public double CurrentProg
        {
            set
            {
                _currentProg = value;
                if (_bands != null)
                {
                    foreach (IChartBand band in _bands)
                    {
                        band.CurrentProg = _currentProg;
                    }
                }
                // Raised on every set, even when the value has not changed.
                SendCurrentProgEvent();
            }
        }
        /// <summary>
        /// Font per il chart
        /// </summary>
        public Font BandFont
        {
            set
            {
                _bandFont = value;
            }
        }
        /// <summary>
        /// Numero di band presenti nel chart
        /// </summary>
        public int Count
        {
            get
            {
                return _bands.Count;
            }
        }
        /// <summary>
        /// Band nella posizione indicata
        /// </summary>
        /// <param name="index">indice della band</param>
        /// <returns>band nella posizione indicata</returns>
        public IChartBand this[int index]
        {
            get
            {
                return _bands[index];
            }
            set
            {
                _bands[index] = value;
            }
        }
        /// <summary>
        /// Handler per lo scroll del chart
        /// </summary>
        public event ChartDelegates.ChartProgChangedHandler _progChanged;
        /// <summary>
        /// Handler per l'avanzamento della progressiva corrente
        /// </summary>
        public event ChartDelegates.ChartCurrentProgChangedHandler _currentProgChanged;
        /// <summary>
        /// Aggiunge una band al chart utilizzando direttamente la banda da aggiungere
        /// </summary>
        /// <param name="band">Banda da aggiungere</param>
        /// <returns>Indice banda aggiunta</returns>
        public int AddChartBand(IChartBand band)
        {
            _bands.Add(band);
            // Returns the new count, which is the added index plus one.
            return _bands.Count;
        }
        /// <summary>
        /// Riempie una band, del giusto tipo, con la procedura passata, e la aggiunge al chart
        /// </summary>
        /// <param name="proc">procedura da aggiungere</param>
        /// <returns></returns>
        public int AddChartBand(IChartProcedure proc)
        {
            IChartBand band = ChartBandFactoryClass.GetFactory().GetChartBand(proc);
            if (band != null)
            {
                // A factory that recognises no band type returns null; the procedure is then
                // dropped and only the count is returned.
                _bands.Add(band);

                _bands[_bands.Count - 1].Height = proc.Height;
                _bands[_bands.Count - 1].CurrentProgColor = _currentProgColor;
                _bands[_bands.Count - 1].TextColor = _textColor;
                _bands[_bands.Count - 1].BandFont = _bandFont;
                _bands[_bands.Count - 1].Legend = _legend;
                _bands[_bands.Count - 1].IniProg = _iniProg;
                _bands[_bands.Count - 1].EndProg = _endProg;
            }
            // The first band fixes the end progressive from its own data range; later bands keep
            // it.
            if (_bands.Count == 1)
            {
                float minProg = 0;
                float maxProg = 0;
                _bands[0].GetProgLimits(out minProg, out maxProg);
                _bands[0].EndProg = maxProg;
                _endProg = maxProg;
            }
            // The scale is recomputed from all bands so the whole progressive range fits the
            // width.
            CalculateScale();
            return _bands.Count;
        }
        /// <summary>
        /// Ridimensiona il chart.
        /// </summary>
        /// <param name="height">nuova altezza del chart</param>
        /// <param name="width">nuova larghezza del chart</param>
        public void Dimension(int height, int width)
        {
            // Zero or negative sizes are ignored and the previous size is kept.
            if (height > 0)
            {
                _height = height;
            }
            if (width > 0)
            {
                _width = width;
            }
            CalculateScale();
        }
        /// <summary>
        /// Disegna tutto il chart sulla superficie graphis.
        /// </summary>
        /// <param name="graph">superficie da disegnare</param>
        public void Draw(Graphics graph)
        {
            // An infinite scale from a zero range is reset before it reaches the transforms.
            if (double.IsInfinity(_scale))
            {
                _scale = 1;
            }
            try
            {
                graph.SmoothingMode = SmoothingMode.HighQuality;

                // XOR with int.MaxValue inverts the RGB bits and keeps alpha, so the grip
                // contrasts with the background: white gives black.
                Color gripColor = Color.FromArgb(_background.ToArgb() ^ int.MaxValue);

                Rectangle backgroundRect = new Rectangle(0, 0, _width, _height);
                graph.FillRectangle(new SolidBrush(_background), backgroundRect);
                _titleSize = new SizeF();
                if (_titleFont != null)
                {
                    _titleSize = graph.MeasureString(_title, _titleFont);

                    StringFormat stringFormat = new StringFormat();
                    stringFormat.Alignment = StringAlignment.Center;
                    stringFormat.LineAlignment = StringAlignment.Center;
                    graph.DrawString(_title, _titleFont, new SolidBrush(_textColor), new PointF((float)(_width / 2), _titleSize.Height / 2 + 1), stringFormat);
                }
                // Rounded up so band positions fall on whole pixels below the title.
                _titleSize.Height = (float)Math.Ceiling(_titleSize.Height);
                if (_legend)
                {
                    // The legend column is moved out of the band coordinates and the clip keeps
                    // drawing out of it.
                    graph.TranslateTransform((float)_legendWidth, 0);

                    RectangleF newClip = graph.ClipBounds;
                    newClip.X += _legendWidth;
                    graph.SetClip(newClip);
                }

                if (_bands != null && _bands.Count > 0)
                {
                    /* trovo l'altezza totale che il rapporto tra titolo e band deve occupare */
                    double totalHeight = 0;
                    totalHeight = GetBandsHeight();
                    // Bands start 2 pixels below the title.
                    int verticalPosition = (int)Math.Round(_titleSize.Height + 2);
                    foreach (IChartBand band in _bands)
                    {
                        band.StepH = _stepH;
                        band.BackgroundColor = _background;
                        band.UpdateLegend();
                        // BandOccupation sets _drawArea, so it must run before DrawArea is handed
                        // to the band.
                        this.BandOccupation(totalHeight, verticalPosition, band);
                        band.DrawArea = _drawArea;
                        band.GripColor = gripColor;
                        band.Draw(graph);
                        // Bands are stacked in list order, each directly below the one before.
                        verticalPosition += (int)_drawArea.Height;
                    }

                    Pen myPen = new Pen(_currentProgColor);
                    myPen.Width = 0.01f;

                    // Same scroll offset as the bands, so the current progressive line stays on
                    // the data; it is undone right after.
                    graph.TranslateTransform((float)(-_iniVisibleProg * (_scale * _scaleFactor)), 0);
                    graph.DrawLine(myPen, (float)(_currentProg * (_scale * _scaleFactor)), (graph.ClipBounds.Top + _titleSize.Height + 2), (float)(_currentProg * (_scale * _scaleFactor)), graph.ClipBounds.Height);
                    graph.TranslateTransform((float)(_iniVisibleProg * (_scale * _scaleFactor)), 0);
                }
            }
            catch (System.Exception ex)
            {
                // Drawing errors are shown to the user rather than thrown out of the paint call.
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// Inserisce una band nel chart nella posizione indicata
        /// </summary>
        /// <param name="index">indice band</param>
        /// <param name="chartBand">band da inserire</param>
        public void InsertChartBand(int index, IChartBand chartBand)
        {
            // Unlike AddChartBand(proc), the band gets no colours or progressive limits and the
            // scale is not recomputed.
            _bands.Insert(index, chartBand);
        }
        /// <summary>
        /// Elimina la cartina nella posizione indicata
        /// </summary>
        /// <param name="index">indice della band</param>
        public void RemoveChartBandByIndex(int index)
        {
            _bands.RemoveAt(index);
        }
        /// <summary>
        /// Elimina la cartina con il nome indicato
        /// </summary>
        /// <param name="procedureName">nome della band da eliminare</param>
        public void RemoveChartBand(string procedureName)
        {
            // An empty name is ignored; only the first matching band is removed.
            if (procedureName != "")
            {
                int index = -1;
                int i = 0;
                foreach (IChartBand band in _bands)
                {
                    if (band.Procedure.Name == procedureName)
                    {
                        index = i;
                        break;
                    }
                    i++;
                }
                if (index >= 0)
                {
                    _bands.RemoveAt(index);
                }
            }
        }
        /// <summary>
        /// Elimina la cartina con il codice indicato
        /// </summary>
        /// <param name="procedureCode">codice della procedura nella band da eliminare</param>
        public void RemoveChartBand(int procedureCode)
        {
            int index = -1;
            int i = 0;
            foreach (IChartBand band in _bands)
            {
                if (band.Procedure.ProcCode == procedureCode)
                {
                    index = i;
                    break;
                }
                i++;
            }
            if (index >= 0)
            {
                _bands.RemoveAt(index);
            }
        }
        /// <summary>
        /// Funzione chiamata sul click del mouse sul chart.
        /// </summary>
        /// <param name="location">posizione del mouse</param>
        /// <param name="ctrl">pressione o meno del tasto ctrl</param>
        /// <param name="shift">pressione o meno del tasto shift</param>
        public void MouseDown(Point location, bool ctrl, bool shift)
        {
            foreach (IChartBand c in _bands)
            {
                c.MouseDown(location, ctrl, shift);
            }
        }
        /// <summary>
        /// Funzione chiamata sul move del mouse sul chart.
        /// </summary>
        /// <param name="location">posizione del mouse</param>
        /// <param name="left">bottone sx premuto</param>
        /// <param name="middle">bottone centrale premuto</param>
        /// <param name="right">bottone dx premuto</param>
        /// <param name="ctrl">pressione o meno del tasto ctrl</param>
        /// <param name="shift">pressione o meno del tasto shift</param>
        /// <param name="tooltipText">testo del tooltip</param>
        public void MouseMove(System.Drawing.Point location, bool left, bool middle, bool right, bool ctrl, bool shift, StringBuilder tooltipText)
        {
            // The middle button scrolls; while held, the bands receive no move events.
            if (middle)
            {
                if (_isMiddlePressed)
                {
                    // A pixel shift converted to progressive: at 2 pixels per unit, a drag of 20
                    // pixels to the right moves the start back 10.
                    double delta = (location.X - _mouseOldLocation.X) / (_scale * _scaleFactor);
                    _iniVisibleProg -= delta;
                    IniVisibleProgUpdate();
                    _mouseOldLocation = location;
                    if (_invalidateHandler != null)
                    {
                        _invalidateHandler();
                    }
                }
                else
                {
                    // The first move only records the anchor so a drag does not jump.
                    _isMiddlePressed = true;
                    _mouseOldLocation = location;
                }
            }
            else
            {
                _isMiddlePressed = false;
                foreach (IChartBand c in _bands)
                {
                    c.MouseMove(location, left, middle, right, ctrl, shift, tooltipText);
                }
            }
        }
        /// <summary>
        /// Funzione chiamata al rilascio del click del mouse sul chart.
        /// </summary>
        /// <param name="location">posizione del mouse</param>
        /// <param name="ctrl">pressione o meno del tasto ctrl</param>
        /// <param name="shift">pressione o meno del tasto shift</param>
        /// <param name="proc">procedura selezionata</param>
        /// <param name="position">posizione del progresso</param>
        /// <returns></returns>
        public float MouseUp(System.Drawing.Point location, bool ctrl, bool shift, ref IChartProcedure proc, ref int position)
        {
            // The legend width is removed here only when the legend is shown.
            float prog = (float)((location.X - (_legend ? _legendWidth : 0)) / (_scale * _scaleFactor) + _iniVisibleProg);

            position = 0;
            foreach (IChartBand band in _bands)
            {
                // Every band before the hit gets MouseUp, so bar bands drop their grips.
                band.MouseUp(location, ctrl, shift, ref proc, ref position);

                // position ends as the index of the band under the cursor, or the band count when
                // none is.
                if (band.DrawArea.Contains((float)location.X, (float)location.Y))
                {
                    proc = band.Procedure;
                    return prog;
                }
                position = position + 1;
            }
            return prog;
        }
        /// <summary>
        /// Funzione chiamata sul doppio click del mouse sul chart.
        /// </summary>
        /// <param name="location">posizione del mouse</param>
        public void MouseDoubleClick(System.Drawing.Point location)
        {
            foreach (IChartBand b in _bands)
            {
                b.MouseDoubleClick(location);
            }
        }
        /// <summary>
        /// Imposta il fattore di ZOOM del chart.
        /// </summary>
        /// <param name="factor">fattore di zoom</param>
        public void ScaleFactor(double factor)
        {
            // A factor of zero would divide by zero in the conversions, so it falls back to 1.
            if (factor == 0)
            {
                factor = 1;
            }
            _scaleFactor = factor;
            foreach (IChartBand band in _bands)
            {
                band.ScaleFactor = _scaleFactor;
            }
        }
        /// <summary>
        /// Inizializza il titolo del chart, indicandone il font e il contenuto.
        /// </summary>
        /// <param name="style">font del titolo</param>
        /// <param name="title">titolo</param>
        public void Title(Font style, string title)
        {
            _title = title;
            _titleFont = style;
        }
        /// <summary>
        /// Calcola la posizione verticale di ogni band.
        /// </summary>
        /// <param name="totalHeight">altezza totale da dividere alle band</param>
        /// <param name="verticalPosition">posizione verticale di partenza della band</param>
        /// <param name="band">band per cui calcolare la posizione</param>
        private void BandOccupation(double totalHeight, int verticalPosition, IChartBand band)
        {
            // Each band gets a share of the space below the title matching its procedure height:
            // heights 1 and 3 over 400 pixels give 100 and 300.
            int heightOcc = (int)Math.Round(band.Procedure.Height / totalHeight * (_height - (_titleSize.Height + 2)));
            RectangleF drawingArea = new RectangleF(0, verticalPosition, _width, heightOcc);
            _drawArea = drawingArea;
        }
        /// <summary>
        /// Calcola la scala di stampa del chart.
        /// </summary>
        private void CalculateScale()
        {
            // The sentinels are replaced by the first band's limits; with no bands delta is
            // negative and the scale is kept.
            float min = 1000000000f;
            float max = -1000000000f;
            foreach (IChartBand band in _bands)
            {
                float start;
                float end;
                band.GetProgLimits(out start, out end);
                if (start < min) min = start;
                if (end > max) max = end;
            }
            double delta = max - min;
            if (delta > 0)
            {
                if (_legend)
                {
                    // One pixel is taken off the width so the last progressive stays inside the
                    // area.
                    _scale = (_width - 1 - _legendWidth) / (delta);
                }
                else
                {
                    _scale = (_width - 1) / (delta);
                }
                foreach (IChartBand band in _bands)
                {
                    band.ScaleX = (float)_scale;
                }
            }
        }
        /// <summary>
        /// Calcola l'altezza totale delle band.
        /// </summary>
        /// <returns>Altezza totale delle band.</returns>
        private double GetBandsHeight()
        {
            double retVal = 0;
            if (_bands != null)
            {
                foreach (IChartBand band in _bands)
                {
                    // The sum is the denominator in BandOccupation; all zero heights give band
                    // heights that are not finite.
                    retVal += band.Procedure.Height;
                }
            }
            return retVal;
        }

        /// <summary>
        /// Imposta l'handler per l'invalidazione del chart.
        /// </summary>
        /// <param name="invHandler">Riferimento all'handler</param>
        public void SetInvalidateHandler(ChartDelegates.ChartInvalidateHandler invHandler)
        {
            // Stored here too because middle-button scrolling calls it directly.
            _invalidateHandler = invHandler;
            if (_bands != null)
            {
                foreach (IChartBand band in _bands)
                {
                    band.SetInvalidateHandler(invHandler);
                }
            }
        }
        /// <summary>
        /// Imposta l'handler per la modifica del punto corrente di una data.
        /// </summary>
        /// <param name="modValHandler">Riferimento all'handler</param>
        public void SetModifyValueHandler(ChartDelegates.ChartModifyValueHandler modValHandler)
        {
            if (_bands != null)
            {
                foreach (IChartBand band in _bands)
                {
                    band.SetModifyValueHandler(modValHandler);
                }
            }
        }
        /// <summary>
        /// Imposta l'handler per la FINE della modifica del punto corrente di una data.
        /// </summary>
        /// <param name="modEndValHandler">Riferimento all'handler</param>
        public void SetEndModifyValueHandler(ChartDelegates.ChartEndModifyValueHandler modEndValHandler)
        {
            if (_bands != null)
            {
                foreach (IChartBand band in _bands)
                {
                    band.SetEndModifyValueHandler(modEndValHandler);
                }
            }
        }
        /// <summary>
        /// Imposta l'handler per la richiesta dei punti di una data.
        /// </summary>
        /// <param name="dataReqHandler">Riferimento all'handler</param>
        public void SetDataRequestHandler(ChartDelegates.ChartDataRequestHandler dataReqHandler)
        {
            if (_bands != null)
            {
                foreach (IChartBand band in _bands)
                {
                    band.SetDataRequestHandler(dataReqHandler);
                }
            }
        }
        /// <summary>
        /// Imposta il delegato da richiamare alla modifica del current progress.
        /// </summary>
        /// <param name="progHandler">Riferimento all'handler</param>
        public void SetProgHandler(ChartDelegates.ChartProgChangedHandler progHandler)
        {
            // Added with +=, so calling twice with the same handler raises it twice.
            _progChanged += progHandler;
        }
        /// <summary>
        /// Aggiorna il valore corrente dello stato presente tramite il valore corrente della progressiva se punto attivo, se non punto attivo spostamento prima di quel punto.
        /// </summary>
        /// <param name="val">Valore visualizzabile della progressiva</param>
        /// <param name="isValid">Validità di quel dato</param>
        public void UpdateValue(double val, bool isValid)
        {
            if (_bands != null)
            {
                foreach (IChartBand band in _bands)
                {
                    band.UpdateVal(val, isValid);
                }
            }
        }
        /// <summary>
        /// Riporta lo zoom in modo da mostrare l'intera progressiva, dall'inizio alla fine.
        /// </summary>
        public void ZoomAll()
        {
            // Resets zoom and fits from the initial to the end progressive, then scrolls to the
            // initial one.
            _scaleFactor = 1;
            double totalWidth = _endProg - _iniProg;
            if (totalWidth > 0)
            {
                if (_legend)
                {
                    _scale = (_width - _legendWidth) / totalWidth;
                }
                else
                {
                    _scale = (_width) / totalWidth;
                }
                foreach (IChartBand band in _bands)
                {
                    band.ScaleX = (float)_scale;
                }
            }
            // Uses the property so the bands receive the new scroll start.
            this.IniVisibleProg = _iniProg;
        }
        /// <summary>
        /// Elimina tutte le band presenti.
        /// </summary>
        public void Clear()
        {
            _bands.Clear();
        }
        /// <summary>
        /// Calcola la massima progressiva presente nei dati delle band.
        /// </summary>
        /// <returns>massima progressiva</returns>
        public float GetDataWidth()
        {
            // Starts at 0, so with no data or only negative progressives the result is 0.
            float maxProgressive = 0;
            foreach (IChartBand band in _bands)
            {
                IChartProcedure proc = band.Procedure;
                for (int j = 0, l1 = proc.Count(); j < l1; j++)
                {
                    for (int k = 0; k < proc[j].Count(); k++)
                    {
                        float p = (float)proc[j][k].XValue;
                        if (p > maxProgressive) maxProgressive = p;
                    }
                }
            }
            return maxProgressive;
        }
        /// <summary>
        /// Calcola il limite inferiore della progressiva cosi' da cominciare
        /// a mostrare tutti i dati.
        /// senza aspettare la progressiva corrente
        /// </summary>
        /// <returns>progressiva minima assoluta</returns>
        public float GetFirstProg()
        {
            // Starts from the maximum so the minimum search has an upper bound; negative values
            // still lower it.
            double firstProgressive = GetDataWidth();
            foreach (IChartBand band in _bands)
            {
                IChartProcedure proc = band.Procedure;
                for (int j = 0, l1 = proc.Count(); j < l1; j++)
                {
                    for (int k = 0; k < proc[j].Count(); k++)
                    {
                        double p = proc[j][k].XValue;
                        firstProgressive = Math.Min(firstProgressive, p);
                    }
                }
            }
            return (float)firstProgressive;
        }
        /// <summary>
        /// Calcola il limite della progressiva visibile per lo scrolling.
        /// </summary>
        /// <returns>valore di tale progressiva</returns>
        public double GetEndVisibleProg()
        {
            double endVisibleProg = 0;
            if (_iniVisibleProg >= 0)
            {
                // Converts the visible pixel width, minus the legend when it is shown, back to
                // progressive from the scroll start.
                endVisibleProg = (_drawArea.Width - (_legend ? _legendWidth : 0)) / (_scale * _scaleFactor) + _iniVisibleProg;
            }
            else
            {
                // With a negative start the blank pixels left of zero are taken out of the visible
                // width.
                int translateDelta = (int)(Math.Abs(_iniVisibleProg) * (_scale * _scaleFactor));
                endVisibleProg = (((int)_drawArea.Width) - (_legend ? _legendWidth : 0) - translateDelta) / (_scale * _scaleFactor);
            }
            return endVisibleProg;
        }
        /// <summary>
        /// Evidenzia/riporta allo status normale la banda selzionata.
        /// </summary>
        /// <param name="proc">procedura della banda attiva</param>
        public void HighlightBand(IChartProcedure proc)
        {
            foreach (IChartBand band in _bands)
            {
                // Reference equality: only the band with exactly this procedure object is
                // highlighted; null highlights none.
                band.Highlighted = (band.Procedure == proc);
            }
        }
        /// <summary>
        /// Costruttore di default
        /// </summary>
        public Chart()
        {
        }
    }
}
