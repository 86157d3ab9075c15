using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using System.Collections.Generic;

using Quatania.CADFactoryMgd;
using Quatania.CADInterfaceMgd;
using Quatania.GenericDatoMgd;
using Quatania.CDTranslatorMgd;
using Quatania.CDChartControl;
using Quatania.ProjectManager;
using Quatania.CDFoundationMix;
using Quatania.Rotatorie3D;
using Quatania.CDFoundationMix.Group;
using Quatania.GenericForms;
using Quatania.CDChartElements;

namespace Quatania.Rotatorie3DApp
{
    public partial class Rot3DForm : Form
    {
        /// <summary>
        /// Translation dictionary for captions and messages, looked up once in the constructor
        /// under the name "Rotatorie3D.dll".
        /// </summary>
        private IDizionarioMgd _diz;
        /// <summary>
        /// Backing field of Rotatoria; its native pointer is released through liberaPtr both when
        /// the property is reassigned and when the form closes.
        /// </summary>
        private IRotatoria3D _rotatoria;
		/// <summary>
		/// Kept parallel to comboBoxCigli.Items: combo index i always refers to _cigli[i], because
		/// AggiornaForm clears and fills both in the same loop.
		/// </summary>
		private List<ICiglio3D> _cigli;
		/// <summary>
		/// The ciglio whose groups are shown; only comboBoxCigli_SelectedIndexChanged assigns it,
		/// and it stays null until the first selection, so grid, chart and checkbox handlers assume
		/// a selection has already been made.
		/// </summary>
		private ICiglio3D _ciglioCorrente;
        /// <summary>
        /// Remembered combo position so AggiornaForm can restore the selection after a reload;
        /// starting at 1 means the first fill selects the second ciglio when there are at least
        /// two, otherwise the first.
        /// </summary>
        private int _ciglioCorrenteIndex = 1;
        /// <summary>
        /// Calculation types offered for the current ciglio; item i of comboBoxQuoteDa corresponds
        /// to element i, and a Tipo of 1000 or more also carries a reference part in its thousands.
        /// </summary>
        private CADDatoArrayMgd _tipiCalcoloCiglioCorrente;
		/// <summary>
		/// Raised by a grid's InitChange and cleared at the end of its EndChange; while it is true
		/// the record-changed and record-removed handlers and the height-offset handler return at
		/// once, so one grid edit causes one recompute.
		/// </summary>
		private bool _groupIsChanging;
        /// <summary>
        /// True while a new ciglio is being loaded; comboBoxQuoteDa_SelectedIndexChanged then only
        /// switches the tab page and stores the type, without touching checkboxes or recomputing.
        /// </summary>
        private bool _comboBoxCigliIsChanging;

        /// <summary>
        /// The four grids share one set of handlers; handlers tell them apart by comparing a group
        /// type with DataTable.getTipo() of the table each grid currently shows.
        /// </summary>
        private CDGridControl _gridPuntiPiano;
        private CDGridControl _gridPuntiVertice;
        private CDGridControl _gridPuntiRotazione;
        private CDGridControl _gridPuntiVerifica;

        /// <summary>
        /// Created and configured in the constructor but put on the form only in Load, docked into
        /// the upper pane of splitContainerGrids.
        /// </summary>
        private CDChartControl.CDChartControl _cdChartControl;

        /// <summary>
        /// The single chart band holding every series; drawChart finds a group's series by Code,
        /// which is the group type for curves and check points and the type plus "*" for vertex and
        /// plane points.
        /// </summary>
        private IChartProcedure _proceduraCigli;

        /// <summary>
        /// Assigning a new rotatoria releases the pointer of the one held before; the form then
        /// owns the new one until it closes.
        /// </summary>
        public IRotatoria3D Rotatoria 
        {
            get { return _rotatoria; }
            set 
            {
                if (_rotatoria != null)
                {
                    _rotatoria.liberaPtr();
                }
                _rotatoria = value;
            }
        }

        // dialogo di attesa
        private WaitForm _waitForm;

        //----------------------------------------------------------------------
        // Funzioni di gestione del form
        //----------------------------------------------------------------------

        //----------------------------------------------------------------------
        public Rot3DForm()
        {   
            // inizializza il form
            InitializeComponent();
            
            // Must precede traduciStringhe, which passes every caption through _diz.TrMsg.
            _diz = IDizionarioFactoryMgd.getFactory().getDizionario("Rotatorie3D.dll");
            // traduci stringhe
            traduciStringhe();

			// impostazioni
			_cigli = new List<ICiglio3D>();

            // popola il controllo GRID profili laterali
            _gridPuntiPiano = new CDGridControl();
            // CDButtonClick lets the user pick a prog on the drawing, InitChange and EndChange
            // bracket one edit, and CurrentRowChanged highlights the selected row's prog.
            _gridPuntiPiano.CDButtonClick 
                += new DatiTableEventHandler(_gridPunti_CDButtonClick);
            _gridPuntiPiano.CDGridControlInitChange 
                += new DatiTableEventHandler(_gridPunti_CDGridControlInitChange);
            _gridPuntiPiano.CDGridControlEndChange
                += new DatiTableEventHandler(_gridPunti_CDGridControlEndChange);
            _gridPuntiPiano.CDGridControlCurrentRowChanged
                += new DatiTableEventHandler(_gridPunti_CDGridControlCurrentRowChanged);
            // Docked to fill its panel; when a checkbox hides the grid, the panel underneath shows
            // a single border instead.
            _gridPuntiPiano.Dock = DockStyle.Fill;
            panelPuntiInterp.Controls.Add(_gridPuntiPiano);

            // aggiorna bottoni
            textBoxDiffQuota.Enabled = false;
            // The offset box starts disabled with "0"; checkBoxPiano and checkBoxPianoParallelo
            // enable it later, and its Validating handler parses this text.
            textBoxDiffQuota.Text = "0";

            // popola il controllo GRID profili longitudinali (vertici)
            _gridPuntiVertice = new CDGridControl();
            // Same four handlers as the plane grid; the vertex grid lives on the "Profilo" tab.
            _gridPuntiVertice.CDButtonClick += new DatiTableEventHandler(_gridPunti_CDButtonClick);
            _gridPuntiVertice.CDGridControlInitChange
                += new DatiTableEventHandler(_gridPunti_CDGridControlInitChange);
            _gridPuntiVertice.CDGridControlEndChange
                += new DatiTableEventHandler(_gridPunti_CDGridControlEndChange);
            _gridPuntiVertice.CDGridControlCurrentRowChanged
                += new DatiTableEventHandler(_gridPunti_CDGridControlCurrentRowChanged);
            _gridPuntiVertice.Dock = DockStyle.Fill;
            panelVerticiProfilo.Controls.Add(_gridPuntiVertice);

            // popola il controllo GRID profili di rotazione
            _gridPuntiRotazione = new CDGridControl();
            // The slope grid goes on the "Pendenze" tab, whose checkbox the designer makes
            // invisible, so its shown state comes only from the ciglio's stored display flag.
            _gridPuntiRotazione.CDButtonClick += new DatiTableEventHandler(_gridPunti_CDButtonClick);
            _gridPuntiRotazione.CDGridControlInitChange
                += new DatiTableEventHandler(_gridPunti_CDGridControlInitChange);
            _gridPuntiRotazione.CDGridControlEndChange
                 += new DatiTableEventHandler(_gridPunti_CDGridControlEndChange);
            _gridPuntiRotazione.CDGridControlCurrentRowChanged
                += new DatiTableEventHandler(_gridPunti_CDGridControlCurrentRowChanged);
            _gridPuntiRotazione.Dock = DockStyle.Fill;
            panelPendenzeTras.Controls.Add(_gridPuntiRotazione);

            // popola il controllo GRID profili di riferimento
            _gridPuntiVerifica = new CDGridControl();
            // The check grid sits in the lower pane under the chart, outside the tabs, and is
            // refreshed after edits to the other groups.
            _gridPuntiVerifica.CDButtonClick += new DatiTableEventHandler(_gridPunti_CDButtonClick);
            _gridPuntiVerifica.CDGridControlInitChange
                += new DatiTableEventHandler(_gridPunti_CDGridControlInitChange);
            _gridPuntiVerifica.CDGridControlEndChange
                 += new DatiTableEventHandler(_gridPunti_CDGridControlEndChange);
            _gridPuntiVerifica.CDGridControlCurrentRowChanged
                += new DatiTableEventHandler(_gridPunti_CDGridControlCurrentRowChanged);
            _gridPuntiVerifica.Dock = DockStyle.Fill;
            panelPuntiVerifica.Controls.Add(_gridPuntiVerifica);

            // aggiunge the chart control 
            _cdChartControl = new CDChartControl.CDChartControl();
            // NewValueComplete delivers the new coordinates of a dragged point; MouseProgChanged
            // delivers the prog under the mouse, used to select the matching grid row.
            _cdChartControl.NewValueComplete += 
                new CDChartControl.CDChartControl.NewValueCompleteDelegate(_cdChartControl_NewValueComplete);
            _cdChartControl.MouseProgChanged +=
                new CDChartControl.CDChartControl.MouseProgDelegate(_cdChartControl_MouseProgChanged);

            // inizializza il grafico
            initCDChartControl();
        }

        //----------------------------------------------------------------------
        private void traduciStringhe()
        {
            // titolo
            this.Text = _diz.TrMsg(this.Text);

            // Form
            checkBoxPend.Text = _diz.TrMsg(checkBoxPend.Text);
            // Each caption is translated with its designer text as the key, so designer texts have
            // to match the dictionary entries.
            checkBoxPiano.Text = _diz.TrMsg(checkBoxPiano.Text);
            // This caption is replaced again per ciglio in comboBoxCigli_SelectedIndexChanged for
            // the inner and outer ring codes.
            checkBoxPianoParallelo.Text = _diz.TrMsg(checkBoxPianoParallelo.Text);
            checkBoxProf.Text = _diz.TrMsg(checkBoxProf.Text);
            Impostazioni.Text = _diz.TrMsg(Impostazioni.Text);
            Impostazioni.ToolTipText = _diz.TrMsg(Impostazioni.ToolTipText);
            label1.Text = _diz.TrMsg(label1.Text);
            label2.Text = _diz.TrMsg(label2.Text);
            label3.Text = _diz.TrMsg(label3.Text);
            label4.Text = _diz.TrMsg(label4.Text);
            label5.Text = _diz.TrMsg(label5.Text);
            label6.Text = _diz.TrMsg(label6.Text);
            label7.Text = _diz.TrMsg(label7.Text);
            tabPagePiano.Text = _diz.TrMsg(tabPagePiano.Text);
            tabPageProfilo.Text = _diz.TrMsg(tabPageProfilo.Text);
            tabPageProfRif.Text = _diz.TrMsg(tabPageProfRif.Text);
            toolStripButtonAggiorna.ToolTipText = _diz.TrMsg(toolStripButtonAggiorna.ToolTipText);
            toolStripButtonEsporta.Text = _diz.TrMsg(toolStripButtonEsporta.Text);
            toolStripButtonEsporta.ToolTipText = _diz.TrMsg(toolStripButtonEsporta.ToolTipText);
            toolStripButtonHelp.ToolTipText = _diz.TrMsg(toolStripButtonHelp.ToolTipText);
        }

        //----------------------------------------------------------------------
        public void AggiornaForm()
        {
            // Rebuilds the ciglio list from the rotatoria's group; called from Load and after a
            // reload, so it needs _rotatoria to be set.
            IGroup gruppo = _rotatoria.getCigli();

            // Both lists are emptied together to keep combo indexes and _cigli indexes aligned.
            _cigli.Clear();
            comboBoxCigli.Items.Clear();
            foreach (IGroupMember elem in gruppo)
            { 
                // Each group member must contain an ICiglio3D, since the result of the as cast is
                // dereferenced without a check.
                ICiglio3D ciglio = elem.getContenuto() as ICiglio3D;
                string descrizione = ciglio.getDescrizione();
                comboBoxCigli.Items.Add(descrizione);
                _cigli.Add(ciglio);
            };

            // seleziono il ciglio corrente o il primo
            if (_ciglioCorrenteIndex < comboBoxCigli.Items.Count)
            {
                // Items.Clear has reset SelectedIndex to -1, so this assignment changes the index
                // and raises comboBoxCigli_SelectedIndexChanged, which loads grids and chart; with
                // three cigli and a stored index of 1 the second one is shown.
                comboBoxCigli.SelectedIndex = _ciglioCorrenteIndex;
            }
            else
            {
                // Fallback when the stored index no longer exists, for example index 1 after a
                // reload that leaves one ciglio; at least one ciglio is required, because index 0
                // on an empty combo throws ArgumentOutOfRangeException.
                comboBoxCigli.SelectedIndex = 0;
            }
        }

        //----------------------------------------------------------------------
        private void Rot3DForm_Load(object sender, EventArgs e)
        {
            // aggiungi chart
            _cdChartControl.Dock = DockStyle.Fill;
            // The chart fills the upper pane, which the designer leaves empty apart from its dark
            // background.
            splitContainerGrids.Panel1.Controls.Add(_cdChartControl);

            // disegna automaticamente la rotatoria
            IGeneralUtilsMgd gen = CADFactory.GetGeneralUtils();
            // Every write to the CAD document in this form is wrapped in LockCurDoc(true) and
            // LockCurDoc(false), followed by UpdateDisplay and a call making the host's main
            // window active.
            gen.LockCurDoc(true);
            _rotatoria.disegna3D(null);
            gen.LockCurDoc(false);
            gen.UpdateDisplay();
            Rotatorie3DMain.SetActiveMainWindow();
          
            // aggiorna form
            Text = Text + " - " + _rotatoria.getNome();
            // The title gets the rotatoria's name before the cigli are loaded and the first one is
            // selected.
            AggiornaForm();
        }

        //----------------------------------------------------------------------
        private void Rot3DForm_FormClosing(object sender, FormClosingEventArgs e)
        {
        }

        //----------------------------------------------------------------------
        private void Rot3DForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // libera l'oggetto passato nel costruttore
            if (_rotatoria != null)
            {
                // The field is nulled after release so a later Rotatoria assignment does not call
                // liberaPtr on the same object again.
                _rotatoria.liberaPtr();
            }
            _rotatoria = null;
        }

        //----------------------------------------------------------------------
        private void aggiornaRotatoria()
        {

        }

        //----------------------------------------------------------------------
        private void toolStripButtonAggiorna_Click(object sender, EventArgs e)
        {
            // The document is locked on the UI thread before the worker starts and unlocked only
            // after Join, so the worker's aggiorna and disegna3D calls run inside the lock.
            Cursor = Cursors.WaitCursor;
            IGeneralUtilsMgd gen = CADFactory.GetGeneralUtils();
            gen.LockCurDoc(true);

            // attesa...
            _waitForm = new WaitForm();
            // The wait dialog's message is translated like the captions.
            _waitForm.Msg = _diz.TrMsg("Aggiornamento della rotatoria 3D. Attendere...");
          
            // crea thread per task lungo
            Thread newThread = new Thread(() =>
            {
                // The worker runs aggiornaThread, which ends by posting the dialog's close back to
                // the UI thread.
                this.aggiornaThread();
            });
            newThread.Start();
            // Spins until the worker thread is running, before the modal dialog opens.
            while (newThread.IsAlive == false)
            {
            }
            // ShowDialog blocks here but keeps pumping messages on the UI thread, so the close
            // posted by the worker with BeginInvoke runs and ends the dialog.
            _waitForm.ShowDialog();
            // Once the dialog has closed, the worker has already posted its close, so Join waits
            // only for the thread to exit.
            newThread.Join();   // waits for thread to finish

            gen.LockCurDoc(false);
            gen.UpdateDisplay();
            Rotatorie3DMain.SetActiveMainWindow();
            // The cigli are reread because the update may have changed them; the current index is
            // kept when it still exists.
            AggiornaForm();
            Cursor = Cursors.Arrow;
        }

        //----------------------------------------------------------------------
        private void aggiornaThread()
        {
            // Runs on the worker thread and touches only the rotatoria; the form's controls are
            // reached only through BeginInvoke.
            this._rotatoria.aggiorna();
            this._rotatoria.disegna3D(null);
            aggiornaThread_RunWorkerCompleted();
        }

        //----------------------------------------------------------------------
        private void aggiornaThread_RunWorkerCompleted()
        {
            // BeginInvoke queues _waitForm.Close on the thread that owns this form's handle, which
            // is the thread blocked in ShowDialog.
            BeginInvoke(new MethodInvoker(_waitForm.Close));
        }

        //----------------------------------------------------------------------
        private void toolStripButtonImposta_Click(object sender, EventArgs e)
        {
            // The settings dialog works on the same rotatoria object; the rotatoria is redrawn
            // only when it returns OK.
            ImpostaRotatoriaForm frm = new ImpostaRotatoriaForm(_rotatoria);
            frm.MyParentForm = this;
            if (frm.ShowDialog(this) == DialogResult.OK)
            {
                IGeneralUtilsMgd gen = CADFactory.GetGeneralUtils();
                gen.LockCurDoc(true);
                _rotatoria.disegna3D(null);
                gen.LockCurDoc(false);
                gen.UpdateDisplay();
                Rotatorie3DMain.SetActiveMainWindow();
            }
        }

        //----------------------------------------------------------------------
        private void toolStripButtonEsporta_Click(object sender, EventArgs e)
        {
            // Export first lets the user pick an insertion point in the drawing, then draws on a
            // worker thread like the reload.
            IGeneralUtilsMgd gen = CADFactory.GetGeneralUtils();

            // disabilita toolstrip
            toolStripEx1.Capture = false;

            // imposta focus su  finestra principale
            Rotatorie3DMain.EnableMainWindow(true);
            // The host window is enabled and activated and this form hidden, so the pick happens
            // in the drawing.
            Rotatorie3DMain.SetActiveMainWindow();
            Visible = false;
            Rotatorie3DMain.SetFocusMainWindow();

            // acquisisci punto di inserimento
            Point3DMgd ptIns = null;
            // GetPoint fills ptIns and returns a status; the form is shown again and the tool
            // strip takes capture back whatever the result.
            int ris = gen.GetPoint(null, _diz.TrMsg("Selezionare il punto di inserimento per i nuovi cartigli profilo:"), out ptIns);

            Visible = true;
            toolStripEx1.Capture = true;
            // A result of 0 or less ends the export before the document is locked.
            if (ris <= 0)
            {
                return;
            }

            // From here on the document stays locked until the worker has finished drawing.
            gen.LockCurDoc(true);

            // attesa...
            _waitForm = new WaitForm();
            _waitForm.Msg = _diz.TrMsg("Disegno dei tracciati e profili. Attendere...");

            // crea thread per task lungo
            Thread newThread = new Thread(() =>
            {
                // ptIns is a local assigned only by GetPoint, so the lambda hands the worker the
                // picked point.
                this.esportaThread(ptIns);
            });
            newThread.Start();
            while (newThread.IsAlive == false)
            {
            }
            _waitForm.ShowDialog();
            newThread.Join();   // waits for thread to finish

            gen.LockCurDoc(false);
            gen.UpdateDisplay();
            Rotatorie3DMain.SetActiveMainWindow();
        }

        //----------------------------------------------------------------------
        private void esportaThread(Point3DMgd ptIns)
        {
            // Runs on the worker thread; the close is posted to the UI thread once esporta
            // returns.
            this._rotatoria.esporta(ptIns);
            esportaThread_RunWorkerCompleted();
        }

        //----------------------------------------------------------------------
        private void esportaThread_RunWorkerCompleted()
        {
            // Same close mechanism as the reload: the modal ShowDialog ends when this queued call
            // runs.
            BeginInvoke(new MethodInvoker(_waitForm.Close));
        }

        //----------------------------------------------------------------------
        #region TABELLA

        //----------------------------------------------------------------------
        private void _gridPunti_CDGridControlCurrentRowChanged(object sender, DatiTableEventArgs e)
        {
            // selezione di un nuovo record della griglia
            if (e.Record != null)
            {
                // evidenzia il record
                DatoMgd dato = new DatoMgd();
                // getDato returns flags, and the masked test needs every bit of DATIFOUNDCOMPILED,
                // so rows without a compiled PROG are ignored.
                if ((((IDatiComplex)e.Record).getDato(DatiConst.PROG, dato) & DatiConst.DATIFOUNDCOMPILED) == DatiConst.DATIFOUNDCOMPILED)
                {
                    // Highlights the row's prog on the ciglio; after each redraw the other
                    // handlers call highlight with -1.
                    _ciglioCorrente.highlight(dato.reale);
                    // The chart's red marker moves to the same prog and Refresh repaints it at
                    // once.
                    _cdChartControl.CurrentProg = dato.reale;
                    _cdChartControl.Refresh();
                }
            }
        }

        //----------------------------------------------------------------------
        private void _gridPunti_CDButtonClick(object sender, DatiTableEventArgs e)
        {
            // Selezione su grafico
            if (e.Dato.tipo == DatiConst.PROG)
            {
                // Only PROG cells get a pick button action; other columns leave e.Dato untouched.
                IGeneralUtilsMgd gen = CADFactory.GetGeneralUtils();
                Point3DMgd pt = null;
                bool ok = false;
                double prog = 0;
                // ci assicuriamo di dare il focus alla mambrana interna
                Rotatorie3DMain.SetActiveMainWindow();
                // Keeps asking until the picked point maps to a prog on the current ciglio
                // (getProgDaPunto returns 1); a GetPoint result of 0 or less stops the loop and
                // leaves e.Dato as it was.
                while (!ok)
                {
                    if (gen.GetPoint(null, _diz.TrMsg("\nSelezionare il punto sul ciglio"), out pt) > 0)
                    {
                        if (_ciglioCorrente.getProgDaPunto(ref prog, pt) == 1)
                        {
                            ok = true;
                            // The prog found is written into the DatoMgd the grid passed in the
                            // event arguments.
                            e.Dato.reale = prog;
                        }
                    }
                    else
                    {
                        ok = true;
                    }
                }
            }
        }

        //----------------------------------------------------------------------
        void _gridPunti_CDGridControlInitChange(object sender, DatiTableEventArgs e)
        {
            // Marks the start of a grid edit so the record events it raises are skipped until
            // EndChange.
            _groupIsChanging = true;
        }

        //----------------------------------------------------------------------
        void _gridPunti_CDGridControlEndChange(object sender, DatiTableEventArgs e)
        {
            // aggiorna gruppo tranne verifica
            _rotatoria.ricalcola(_ciglioCorrente, DatiConst.TIPO_CALCOLO_PIANO, e.Tipo, null, e.Dato);
            // aggiorna gruppo verifica
            if (getGridPunti(e.Tipo) != _gridPuntiVerifica)
            {
                // getGridPunti maps the edited type to its grid; the check grid is refreshed only
                // when the edit was not made in the check grid itself.
                _gridPuntiVerifica.aggiorna();
            }
            IGeneralUtilsMgd gen = CADFactory.GetGeneralUtils();
            gen.LockCurDoc(true);
            // Only the current ciglio is redrawn, inside the document lock.
            _rotatoria.disegna3D(_ciglioCorrente);
            gen.LockCurDoc(false);
            gen.UpdateDisplay();
            Rotatorie3DMain.SetActiveMainWindow();
            _ciglioCorrente.highlight(-1);
            // Only the edited group's chart series are rebuilt.
            drawChart(e.Tipo);
            // Cleared after the recompute, so record events from the edit, skipped while the flag
            // was set, do not start a second recompute.
            _groupIsChanging = false;

            // Gives focus back to this form after the host window was activated.
            Focus();
        }

        //----------------------------------------------------------------------
        private int getTipoCalcolo(int tipoGruppo)
        {
            // Maps a group type to a calculation type by matching it against the table each grid
            // currently shows, testing vertex, plane, slope and check in that order; the result
            // depends on the current ciglio, and 0 means no grid shows that type.
            if (_gridPuntiVertice != null && _gridPuntiVertice.DataTable != null && tipoGruppo == _gridPuntiVertice.DataTable.getTipo())
            {
                return DatiConst.TIPO_CALCOLO_VERTICE;
            }
            else if (_gridPuntiPiano != null && _gridPuntiPiano.DataTable != null && tipoGruppo == _gridPuntiPiano.DataTable.getTipo())
            {
                return DatiConst.TIPO_CALCOLO_PIANO;
            }
            else if (_gridPuntiRotazione != null && _gridPuntiRotazione.DataTable != null && tipoGruppo == _gridPuntiRotazione.DataTable.getTipo())
            {
                return DatiConst.TIPO_CALCOLO_PENDENZA;
            }
            else if (_gridPuntiVerifica != null && _gridPuntiVerifica.DataTable != null && tipoGruppo == _gridPuntiVerifica.DataTable.getTipo())
            {
                return DatiConst.TIPO_CALCOLO_VERIFICA;
            }
            return 0;

        }

        //----------------------------------------------------------------------
        private CDGridControl getGridPunti( int tipoGruppo)
        {
            // Inverse of getTipoCalcolo: returns the grid showing the group type, or null when
            // getTipoCalcolo gives 0.
            int tipoCalc = getTipoCalcolo(tipoGruppo);
            if (tipoCalc == DatiConst.TIPO_CALCOLO_VERTICE)
            {
                return _gridPuntiVertice;
            }
            if (tipoCalc == DatiConst.TIPO_CALCOLO_PIANO)
            {
                return _gridPuntiPiano;
            }
            if (tipoCalc == DatiConst.TIPO_CALCOLO_PENDENZA)
            {
                return _gridPuntiRotazione;
            }
            if (tipoCalc == DatiConst.TIPO_CALCOLO_VERIFICA)
            {
                return _gridPuntiVerifica;
            }
            return null;
        }

        #endregion

        //----------------------------------------------------------------------
        private void comboBoxCigli_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Raised so that selecting an entry in comboBoxQuoteDa at the end only syncs the tab
            // page.
            _comboBoxCigliIsChanging = true;

            // seleziona ciglio
            _ciglioCorrenteIndex = comboBoxCigli.SelectedIndex;
			// Relies on _cigli and the combo items being in the same order.
			_ciglioCorrente = _cigli[comboBoxCigli.SelectedIndex];
            _ciglioCorrente.highlight(-1);
            // prog finale
            double lungCiglio = _ciglioCorrente.getLunghezza();
            // N3 gives three decimals with the culture's separators; a length of 1234.5 shows as
            // "1,234.500" under en-US.
            labelProgFinale.Text = lungCiglio.ToString("N3");
            // prog riferimento e depressione
            int ciglioCorrenteCodiceEnum = _ciglioCorrente.getCodiceEnum();
            // modo di calcolo
            int tipoCalc = _ciglioCorrente.getTipoCalcolo();

            // rimuove tutte le serie
            clearAllSerie(_proceduraCigli);

            // aggiorna grid punti piano
            IGroup punti = _ciglioCorrente.getPunti(DatiConst.TIPO_CALCOLO_PIANO);
            // A ciglio without a plane group gets a null table and a disabled plane page.
            _gridPuntiPiano.setDatiTable(punti as IDatiTable, 0);
            if (punti == null)
            {
                panelPagPuntiPiano.Enabled = false;
            }
            else
            {
                panelPagPuntiPiano.Enabled = true;
            }
            if (punti != null)
            {
                // Subscribes the form to the group's record events before the grid is used.
                ascoltaPunti(punti);
                // Setting Checked raises CheckedChanged only when the value changes, hence the
                // explicit handler call further down.
                if (_ciglioCorrente.getVisualizzaSuGrafico(punti.getTipo()) == 1)
                {
                    checkBoxPiano.Checked = true;
                }
                else
                {
                    checkBoxPiano.Checked = false;
                }
                // attenzione se è in calcolo a piano nulla non si deve visualizzare il piano
                if (tipoCalc == DatiConst.TIPO_CALCOLO_PIANO)
                {
                    // In plane calculation mode the plane checkbox is locked in its current state.
                    checkBoxPiano.Enabled = false;
                }
                else
                {
                    checkBoxPiano.Enabled = true;
                }
                // Called directly so grid visibility, related enable states, the stored flag and
                // the chart match the ciglio even when Checked kept its value.
                checkBoxPiano_CheckedChanged(checkBoxPiano, new EventArgs());
                // When this value changes, checkBoxPianoParallelo_CheckedChanged runs, which
                // stores the flag and goes through textBoxDiffQuota_Validated, recomputing and
                // redrawing the ciglio.
                if (_ciglioCorrente.getUsaPianoParallelo() == 1)
                {
                    checkBoxPianoParallelo.Checked = true;
                }
                else
                {
                    checkBoxPianoParallelo.Checked = false;
                }
                // aggiorna text box label checkbox
                if (ciglioCorrenteCodiceEnum == DatiConst.INTERNO)
                {
                    // For other codes the caption keeps the text of the previous ciglio.
                    checkBoxPianoParallelo.Text = _diz.TrMsg("Parallelo al piano dell'anello interno piu` quota");
                }
                else if (ciglioCorrenteCodiceEnum == DatiConst.ESTERNO)
                {
                    checkBoxPianoParallelo.Text = _diz.TrMsg("Parallelo al piano dell'anello esterno piu` quota");
                }
                // aggiorna il grafico
                drawChart(punti.getTipo());
            }

            // aggiorna grid punti vertice
            punti = _ciglioCorrente.getPunti(DatiConst.TIPO_CALCOLO_VERTICE);
            // Vertex group handled the same way as the plane group; null gives an empty grid.
            _gridPuntiVertice.setDatiTable(punti as IDatiTable, 0);
            if (punti != null)
            {
                ascoltaPunti(punti);
                if (_ciglioCorrente.getVisualizzaSuGrafico(punti.getTipo()) == 1)
                {
                    checkBoxProf.Checked = true;
                }
                else
                {
                    checkBoxProf.Checked = false;
                }
                // attenzione se è in calcolo a vertice non si deve poter visualizzare il profilo
                if (tipoCalc == DatiConst.TIPO_CALCOLO_VERTICE)
                {
                    // In vertex calculation mode the profile checkbox is locked.
                    checkBoxProf.Enabled = false;
                }
                else
                {
                    checkBoxProf.Enabled = true;
                }
                // Explicit call for the same reason as the plane checkbox.
                checkBoxProf_CheckedChanged(checkBoxProf, new EventArgs());
                // aggiorna il grafico
                drawChart(punti.getTipo());
            }

            // aggiorna grid punti rotazione
            punti = _ciglioCorrente.getPunti(DatiConst.TIPO_CALCOLO_PENDENZA);
            // Slope group; its checkbox is invisible but still drives grid visibility and the
            // stored flag.
            _gridPuntiRotazione.setDatiTable(punti as IDatiTable, 0);
            if (punti != null)
            {
                ascoltaPunti(punti);
                if (_ciglioCorrente.getVisualizzaSuGrafico(punti.getTipo()) == 1)
                {
                    checkBoxPend.Checked = true;
                }
                else
                {
                    checkBoxPend.Checked = false;
                }
                // Explicit call so the slope grid and chart follow the stored flag.
                checkBoxPend_CheckedChanged(checkBoxPend, new EventArgs());
                // aggiorna il grafico
                drawChart(punti.getTipo());
            }

            // aggiorna grid punti verifica
            punti = _ciglioCorrente.getPunti(DatiConst.TIPO_CALCOLO_VERIFICA);
            // The check group has no checkbox; drawChart still draws it only when its stored
            // display flag is set.
            _gridPuntiVerifica.setDatiTable(punti as IDatiTable, 0);
            if (punti != null)
            {
                ascoltaPunti(punti);
                // aggiorna il grafico
                drawChart(punti.getTipo());
            }

            // testi parte inferiore
            // variaibli 
            _tipiCalcoloCiglioCorrente = new CADDatoArrayMgd();
            // A fresh array is filled each time a ciglio is selected, replacing the previous
            // ciglio's types.
            _ciglioCorrente.getTipiCalcolo(_tipiCalcoloCiglioCorrente);
            comboBoxQuoteDa.Items.Clear();
            // aggiungi modi di calcolo extra se presenti aggiungendo profilo di rifiribento
            for (int indLoop = 0; indLoop < _tipiCalcoloCiglioCorrente.GetCount(); indLoop++)
            {
                // Items follow the array order, which keeps combo index i tied to array element i;
                // adding items selects nothing.
                comboBoxQuoteDa.Items.Add(_tipiCalcoloCiglioCorrente[indLoop].GetStringa());
            }
            // trova indice combo box
            int profRiferimento = 0;
            int tipoCalcoloModificato = _ciglioCorrente.getTipoCalcolo();
            // In slope mode the stored combo entry adds the reference ciglio's enum code to the
            // calculation type, so the search below compares against that sum.
            if (tipoCalcoloModificato == DatiConst.TIPO_CALCOLO_PENDENZA)
            {
                ICiglio3D ciglioRif = _ciglioCorrente.getCiglioRif();
                if (ciglioRif != null)
                {
                    profRiferimento = ciglioRif.getCodiceEnum();
                }
            }
            for (int indLoop = 0; indLoop < _tipiCalcoloCiglioCorrente.GetCount(); indLoop++)
            {
                // For example, calculation type 3 with a reference code of 2000 matches the entry
                // whose Tipo is 2003; without a reference ciglio the code adds 0.
                if (_tipiCalcoloCiglioCorrente[indLoop].Tipo == tipoCalcoloModificato
                    + profRiferimento)
                {
                    // Raises comboBoxQuoteDa_SelectedIndexChanged while _comboBoxCigliIsChanging
                    // is true; if nothing matches, the index stays -1 and that handler does not
                    // run.
                    comboBoxQuoteDa.SelectedIndex = indLoop;
                    break;
                }
            }
            // From here on a change in comboBoxQuoteDa counts as a user change and recomputes.
            _comboBoxCigliIsChanging = false;
        }

        //----------------------------------------------------------------------
        private void comboBoxQuoteDa_SelectedIndexChanged(object sender, EventArgs e)
        {
            // aggiorna tipo di calcolo del ciglio
            int comboSelectedIndex = comboBoxQuoteDa.SelectedIndex;
            // Splits the entry's Tipo into a reference part in whole thousands and a calculation
            // type: 2003 gives 2003 / 1000 * 1000 = 2000 with integer division, leaving 3; a Tipo
            // below 1000 has reference 0.
            int tipoRiferimentoCalcoloModificato = 0;
            if (_tipiCalcoloCiglioCorrente[comboSelectedIndex].Tipo >= 1000)
            {
                tipoRiferimentoCalcoloModificato = 
                    (_tipiCalcoloCiglioCorrente[comboSelectedIndex].Tipo / 1000) * 1000;    // per sicurezza tolgo le ultime 3 cifre
            }
            // The reference is stored on the ciglio before the calculation type.
            _ciglioCorrente.setProfRif(tipoRiferimentoCalcoloModificato);
            int tipoCalcoloModificato = _tipiCalcoloCiglioCorrente[comboSelectedIndex].Tipo - tipoRiferimentoCalcoloModificato;
            _ciglioCorrente.setTipoCalcolo(tipoCalcoloModificato);

            // The new type's points group; it may be null and is checked before use.
            IGroup punti = _ciglioCorrente.getPunti(tipoCalcoloModificato);
            // attiva la pagina corrispondente al tipo di calcolo
            if (tipoCalcoloModificato == DatiConst.TIPO_CALCOLO_VERTICE)
            {
                // Vertex mode shows the first tab and disables the plane page; plane mode shows
                // the second and enables it again; slope mode only switches to the third tab.
                tabControlQuoteDa.SelectedIndex = 0;
                tabPagePiano.Enabled = false;
            }
            else if (tipoCalcoloModificato == DatiConst.TIPO_CALCOLO_PIANO)
            {
                tabControlQuoteDa.SelectedIndex = 1;
                tabPagePiano.Enabled = true;
            }
            else if (tipoCalcoloModificato == DatiConst.TIPO_CALCOLO_PENDENZA)
            {
                tabControlQuoteDa.SelectedIndex = 2;
            }
            // Only a user choice changes checkboxes and recomputes; during a ciglio switch the
            // checkboxes were already set from stored flags.
            if (_comboBoxCigliIsChanging == false)
            {
                // attiva le checkbox in grafico a seconda di quali sono attive
                // e ricalcola
                if (tipoCalcoloModificato == DatiConst.TIPO_CALCOLO_VERTICE)
                {
                    // Each Checked change runs that checkbox's handler, which stores the display
                    // flag and redraws its series; the active type's checkbox is checked, and for
                    // vertex and plane also locked.
                    checkBoxProf.Checked = true;
                    checkBoxProf.Enabled = false;
                    checkBoxPend.Checked = false;
                    checkBoxPiano.Checked = false;
                    checkBoxPiano.Enabled = true;
                }
                else if (tipoCalcoloModificato == DatiConst.TIPO_CALCOLO_PIANO)
                {
                    checkBoxProf.Checked = false;
                    checkBoxProf.Enabled = true;
                    checkBoxPend.Checked = false;
                    checkBoxPiano.Checked = true;
                    checkBoxPiano.Enabled = false;
                }
                else if (tipoCalcoloModificato == DatiConst.TIPO_CALCOLO_PENDENZA)
                {
                    checkBoxProf.Checked = false;
                    checkBoxProf.Enabled = true;
                    checkBoxPend.Checked = true;
                    checkBoxPiano.Checked = false;
                    checkBoxPiano.Enabled = true;
                }
                DatoMgd compiled = new DatoMgd();
                // An empty DatoMgd is passed, with group type 0 when the new type has no points
                // group.
                _rotatoria.ricalcola(_ciglioCorrente, DatiConst.TIPO_CALCOLO_PIANO, punti != null ? punti.getTipo() : 0, null, compiled);
                IGeneralUtilsMgd gen = CADFactory.GetGeneralUtils();
                gen.LockCurDoc(true);
                _rotatoria.disegna3D(_ciglioCorrente);
                gen.LockCurDoc(false);
                gen.UpdateDisplay();
                Rotatorie3DMain.SetActiveMainWindow();
                // Grids and series are refreshed only when the new calculation type has a points
                // group.
                if (punti != null)
                {
                    // aggiorna tabella verifica
                    _gridPuntiVerifica.aggiorna();
                    // aggiorna tabella vertici se presente
                    punti = _ciglioCorrente.getPunti(DatiConst.TIPO_CALCOLO_VERTICE);
                    // The vertex, plane and slope groups are each refreshed only if the ciglio has
                    // them.
                    if (punti != null)
                    {
                        _gridPuntiVertice.aggiorna();
                        drawChart(punti.getTipo());
                    }
                    // aggiorna tabella piano se presente
                    punti = _ciglioCorrente.getPunti(DatiConst.TIPO_CALCOLO_PIANO);
                    if (punti != null)
                    {
                        _gridPuntiPiano.aggiorna();
                        drawChart(punti.getTipo());
                    }
                    // aggiorna tabella pendenza se presente
                    punti = _ciglioCorrente.getPunti(DatiConst.TIPO_CALCOLO_PENDENZA);
                    if (punti != null)
                    {
                        _gridPuntiRotazione.aggiorna();
                        drawChart(punti.getTipo());
                    }
                }
            }
        }

        //----------------------------------------------------------------------
        private void clearAllSerie(IChartProcedure proc)
        {
            // Removal goes from the last series to the first so that removing one does not shift
            // the indexes still to visit; a null procedure is left alone.
            int indLoop = 0;

            if (proc != null)
            {
                for (indLoop = proc.Count() - 1; indLoop >= 0; indLoop--)
                {
                    proc.RemoveChartSerie(indLoop);
                }
            }
        }

        //----------------------------------------------------------------------
        #region HANDLER ELEMENTI CIGLIO
        //----------------------------------------------------------------------
        // the grid edits of a group reach the form once, however often the ciglio is shown again
        private void ascoltaPunti(IGroup punti)
        {
            // Delegates compare equal by target and method, so removing fresh instances drops
            // earlier subscriptions, and removing one that was never added does nothing.
            punti.RecordAdded -= new DatiTableEventHandler(punti_RecordAdded);
            punti.RecordChanged -= new DatiTableEventHandler(punti_RecordChanged);
            punti.RecordRemoved -= new DatiTableEventHandler(punti_RecordRemoved);
            punti.RecordAdded += new DatiTableEventHandler(punti_RecordAdded);
            punti.RecordChanged += new DatiTableEventHandler(punti_RecordChanged);
            punti.RecordRemoved += new DatiTableEventHandler(punti_RecordRemoved);
        }

        //----------------------------------------------------------------------
        void punti_RecordRemoved(object sender, DatiTableEventArgs e)
        {
            // evita iterazioni dovute agli eventi a cascata
            if (_groupIsChanging)
            {
                // During a grid edit the recompute happens once in EndChange instead.
                return;
            }

            // aggiorna gruppo tranne verifica
            _rotatoria.ricalcola(_ciglioCorrente, 3, e.Tipo, null, e.Dato);
            // aggiorna gruppo verifica
            if (_gridPuntiVerifica.DataTable != null && e.Tipo != _gridPuntiVerifica.DataTable.getTipo())
            {
                // Refreshes the check grid only when it shows a table and the removal happened in
                // another group.
                _gridPuntiVerifica.aggiorna();
            }
            IGeneralUtilsMgd gen = CADFactory.GetGeneralUtils();
            gen.LockCurDoc(true);
            _rotatoria.disegna3D(_ciglioCorrente);
            gen.LockCurDoc(false);
            gen.UpdateDisplay();
            Rotatorie3DMain.SetActiveMainWindow();
            // Called with -1 after each redraw, as the other edit paths do.
            _ciglioCorrente.highlight(-1);
            drawChart(e.Tipo);
        }

        //----------------------------------------------------------------------
        void punti_RecordChanged(object sender, DatiTableEventArgs e)
        {
            // evita iterazioni dovute agli eventi a cascata
            if (_groupIsChanging)
            {
                // Same guard as for removals.
                return;
            }

            // aggiorna gruppo tranne verifica
            _rotatoria.ricalcola(_ciglioCorrente, 2, e.Tipo, e.Record as IGroupMember, e.Dato);
            // aggiorna gruppo verifica
            if (_gridPuntiVerifica.DataTable != null && e.Tipo != _gridPuntiVerifica.DataTable.getTipo())
            {
                // Same check-grid rule as for removals; the changed record is passed to ricalcola
                // as an IGroupMember.
                _gridPuntiVerifica.aggiorna();
            }
            IGeneralUtilsMgd gen = CADFactory.GetGeneralUtils();
            gen.LockCurDoc(true);
            _rotatoria.disegna3D(_ciglioCorrente);
            gen.LockCurDoc(false);
            gen.UpdateDisplay();
            Rotatorie3DMain.SetActiveMainWindow();
            _ciglioCorrente.highlight(-1);
            drawChart(e.Tipo);
        }

        //----------------------------------------------------------------------
        void punti_RecordAdded(object sender, DatiTableEventArgs e)
        {
            // inizializza punto
            ((e.Record as IGroupMember).getContenuto() as IPuntoCiglio).inizializza(_ciglioCorrente, true);
        }
        #endregion

        //----------------------------------------------------------------------
        private void buttonCiglioPrec_Click(object sender, EventArgs e)
        {
            // Wraps round: with three cigli, pressing back at index 0 selects index 2; the index
            // change reloads grids and chart.
            if (comboBoxCigli.SelectedIndex == 0)
            {
                comboBoxCigli.SelectedIndex = comboBoxCigli.Items.Count - 1;
            }
            else
            {
                comboBoxCigli.SelectedIndex--;
            }
        }

        //----------------------------------------------------------------------
        private void buttonCiglioSucc_Click(object sender, EventArgs e)
        {
            // Wraps forward: with three cigli, index 2 goes back to 0.
            if (comboBoxCigli.SelectedIndex == comboBoxCigli.Items.Count - 1)
            {
                comboBoxCigli.SelectedIndex = 0;
            }
            else
            {
                comboBoxCigli.SelectedIndex++;
            }
        }

        //----------------------------------------------------------------------
        private void initCDChartControl()
        {
            // inizializza grafico
            _cdChartControl.ChartColor = System.Drawing.Color.WhiteSmoke;
            // The start and end progs begin at 0; drawChart sets EndProg from GetLastProg after
            // each rebuild.
            _cdChartControl.ChartFont = new System.Drawing.Font("Verdana", 6F);
            _cdChartControl.ChartScale = 1;
            _cdChartControl.CurrentProg = 0;
            _cdChartControl.CurrentProgColor = System.Drawing.Color.Red;
            _cdChartControl.EndProg = 0;
            _cdChartControl.GridColor = System.Drawing.Color.Gray;
            _cdChartControl.IniProg = 0;
            _cdChartControl.Legend = false;
            _cdChartControl.LegendWidth = 0;
            _cdChartControl.Location = new System.Drawing.Point(36, 10);
            _cdChartControl.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            _cdChartControl.Name = "cdChartControl1";
            _cdChartControl.ResizeChart = true;
            _cdChartControl.Size = new System.Drawing.Size(1184, 185);
            _cdChartControl.TabIndex = 4;
            _cdChartControl.TextColor = System.Drawing.Color.Black;
            _cdChartControl.Title = "";
            _cdChartControl.TitleColor = System.Drawing.Color.Gray;
            _cdChartControl.TitleFont = new System.Drawing.Font("Verdana", 10F);
            _cdChartControl.ToolTip = true;
            // clear chart
            _cdChartControl.Clear();
            // crea nuova procedura
            // assegna procedura al chart
            _proceduraCigli = ChartElementFactory.CreateChartProcedure();
            // One procedure band is created and added to the chart; drawChart and clearAllSerie
            // add and remove series on it.
            _proceduraCigli.Height = 1;
            _proceduraCigli.ShowDescription = false;
            _proceduraCigli.ChartType = CDChartType.CD_CHART_B;
            _cdChartControl.AddChartBand(_proceduraCigli);
        }

        //----------------------------------------------------------------------
        private void drawChart(int tipoGruppoPunti)
        {
            int indice = 0;
            // Removes the old series of this group, both the one whose Code is the bare type and
            // the one with "*"; for type 5 that means "5" and "5*", and check points use the bare
            // code too.
            int count = _proceduraCigli.Count();
            // rimuove serie punti
            for (indice = count - 1; indice >= 0; indice--)
            {
                IChartSerie serieTemp = _proceduraCigli[indice];
                if (serieTemp != null)
                {
                    if (serieTemp.Code == (tipoGruppoPunti).ToString()
                        || serieTemp.Code == (tipoGruppoPunti).ToString() + "*")
                    {
                        _proceduraCigli.RemoveChartSerie(indice);
                    }
                }
            }
            // istanzia serie di punti e profilo di riferimento
            // disegna curva punti asse
            int usaPianoParallelo = _ciglioCorrente.getUsaPianoParallelo();
            // The group of the ciglio's active calculation mode is looked up so its curve can be
            // drawn continuous and the others dashed.
            int tipoCalc = _ciglioCorrente.getTipoCalcolo();
            IGroup puntiTipoCalcolo = _ciglioCorrente.getPunti(tipoCalc);
            int tipoGruppoPuntiCalc = 0;
            if (puntiTipoCalcolo != null)
            {
                tipoGruppoPuntiCalc = puntiTipoCalcolo.getTipo();
            }
            // A display flag of 0 leaves the group's series removed and only resets the end prog
            // and zoom, which is how an unchecked box hides a group.
            int visualizzaPuntiAsse = _ciglioCorrente.getVisualizzaSuGrafico(tipoGruppoPunti);
            int aggiorna = 1;
            if (visualizzaPuntiAsse == 0)
            {
                aggiorna = 0;
            }
            if (aggiorna == 0)
            {
                // setta la fine del grafico e lo zooma
                _cdChartControl.EndProg = _cdChartControl.GetLastProg();
                _cdChartControl.ZoomAll();
                return;
            }
            // Identifies which grid the group belongs to, deciding markers, colour and code below.
            int tipoCalcGruppoRisultato = getTipoCalcolo(tipoGruppoPunti);
            // disegna punti se non devono essere tutti quanti interpolati,
            // mentre se è in calcolo per piano si devono visualizzare i punti comunque
            if ((tipoCalcGruppoRisultato == DatiConst.TIPO_CALCOLO_VERIFICA
                || tipoCalcGruppoRisultato == DatiConst.TIPO_CALCOLO_VERTICE
                || (tipoCalcGruppoRisultato == DatiConst.TIPO_CALCOLO_PIANO && usaPianoParallelo == 0)))
            {

                // se ciglio è in calcolo per piano i punti non devono essere filtrati 
                IChartSerie serie = ChartElementFactory.CreateChartSerie();
                // Point series are built for check and vertex groups, and for the plane group only
                // when the parallel plane is off; the slope group gets only its curve. Editable
                // points can be dragged, which raises NewValueComplete.
                serie.IsEditable = true;

                // tipo di calcolo verifica
                if (tipoCalcGruppoRisultato == DatiConst.TIPO_CALCOLO_VERIFICA)
                {
                    // Check points keep the bare code and have no line, so they show as squares
                    // only.
                    serie.Code = tipoGruppoPunti.ToString();
                    serie.SerieLineType = "None";
                }
                    // altri tipi di calcolo
                else if (tipoCalcGruppoRisultato == DatiConst.TIPO_CALCOLO_VERTICE)
                {
                    // Vertex points are joined by a light grey line and use the "*" code.
                    serie.Code = tipoGruppoPunti.ToString() + "*";
                    serie.SerieColor = Color.LightGray;
                }
                else if (tipoCalcGruppoRisultato == DatiConst.TIPO_CALCOLO_PIANO)
                {
                    // Plane points are grey circles with no line.
                    serie.Code = tipoGruppoPunti.ToString() + "*";
                    serie.SerieColor = Color.LightGray;
                    serie.SerieLineType = "None";
                }

                // fai loop attraverso il gruppo controllo 
                DatoMgd dato = new DatoMgd();
                // Same group as the one shown in the matching grid, reached through its
                // calculation type.
                IGroup gruppoControllato = _ciglioCorrente.getPunti(tipoCalcGruppoRisultato);
                if (gruppoControllato != null)
                {
                    foreach (IGroupMember elem in gruppoControllato)
                    {
                        // Tag keeps the ciglio point so NewValueComplete can write dragged
                        // coordinates back into it.
                        ChartSeriePoint punto = ChartElementFactory.CreateChartSeriePoint() as ChartSeriePoint;
                        IPuntoCiglio puntoCastato = elem.getContenuto() as IPuntoCiglio;
                        punto.Tag = puntoCastato;
                        // One DatoMgd is reused for every read; each getDato call overwrites its
                        // reale.
                        puntoCastato.getDato(DatiConst.PROG, dato);
                        punto.XValue = dato.reale;

                        // tipo di calcolo verifica
                        if (tipoCalcGruppoRisultato == DatiConst.TIPO_CALCOLO_VERIFICA)
                        {
                            puntoCastato.getDato(DatiConst.QUOTA, dato);
                            punto.YValue = dato.reale;
                            punto.Marker = CDPointMarker.CD_POINT_MARKER_SQUARE;
                        }
                            // altri tipi di calcolo
                        else if (tipoCalcGruppoRisultato == DatiConst.TIPO_CALCOLO_VERTICE)
                        {
                            puntoCastato.getDato(DatiConst.QUOTA, dato);
                            punto.YValue = dato.reale;
                            punto.Marker = CDPointMarker.CD_POINT_MARKER_CIRCLE;
                        }
                        else if (tipoCalcGruppoRisultato == DatiConst.TIPO_CALCOLO_PIANO)
                        {
                            puntoCastato.getDato(DatiConst.QUOTA, dato);
                            punto.YValue = dato.reale;
                            punto.Marker = CDPointMarker.CD_POINT_MARKER_CIRCLE;
                        }
                        // PROG becomes the abscissa and QUOTA the ordinate of each marker.
                        serie.AddPoint(punto);
                    }
                }

                // aggiungi serie a tab
                if (serie.Count() > 0)
                {
                    // A group with no points adds no series.
                    _proceduraCigli.AddChartSerie(serie);
                }
            }

            // disegna curva punti asse
            CADDatoArrayMgd arr = _ciglioCorrente.getPuntiAltCiglio(tipoGruppoPunti);
            // The curve comes from getPuntiAltCiglio; a null or empty array only resets end prog
            // and zoom.
            if (arr == null)
            {
                aggiorna = 0;
            }
            count = 0;
            if (arr != null)
            {
                count = arr.GetCount();
            }
            if (count == 0)
            {
                aggiorna = 0;
            }
            if (aggiorna == 0)
            {
                // setta la fine del grafico e lo zooma
                _cdChartControl.EndProg = _cdChartControl.GetLastProg();
                _cdChartControl.ZoomAll();
                return;
            }
            Point3DMgd pt = new Point3DMgd();
            IChartSerie serieAltCiglio = ChartElementFactory.CreateChartSerie();
            serieAltCiglio.IsEditable = false;
            serieAltCiglio.Code = tipoGruppoPunti.ToString();
            // The curve of the group used by the active calculation mode is continuous; others are
            // dashed.
            if (tipoGruppoPuntiCalc == tipoGruppoPunti)
            {
                serieAltCiglio.SerieLineType = "Continuous";
            }
            else
            {
                serieAltCiglio.SerieLineType = "Dash";
            }
            for (indice = 0; indice < count; indice++)
            {
                // The point's x becomes the chart abscissa and y the ordinate.
                pt = arr[indice].GetPunto();
                IChartSeriePoint puntoAltCiglio = ChartElementFactory.CreateChartSeriePoint();
                puntoAltCiglio.XValue = pt.x;
                puntoAltCiglio.YValue = pt.y;
                serieAltCiglio.AddPoint(puntoAltCiglio);
            }
            // Colour comes from the swatch panels: orange for vertex, (192, 0, 192) for plane,
            // blue for slope, and black for the check group, which has no swatch.
            serieAltCiglio.SerieColor = getGruppoColor(tipoGruppoPunti);
            _proceduraCigli.AddChartSerie(serieAltCiglio);

            // setta la fine del grafico e lo zooma
            _cdChartControl.EndProg = _cdChartControl.GetLastProg();
            _cdChartControl.ZoomAll();
        }

        //----------------------------------------------------------------------
        private void _cdChartControl_NewValueComplete(object sender, CDChartEventArgs e)
        {
            // Only points of editable series carry a Tag; the drag's Y is stored as QUOTA and its
            // X as PROG on the ciglio point.
            IPuntoCiglio puntoCastato = (e.Point as ChartSeriePoint).Tag as IPuntoCiglio;
            // aggiorna quota
            DatoMgd dato = new DatoMgd(DatiConst.QUOTA);
            dato.reale = e.NewCoord.Y;
            puntoCastato.setDato(dato);
            // aggiorna prog
            dato = new DatoMgd(DatiConst.PROG);
            dato.reale = e.NewCoord.X;
            puntoCastato.setDato(dato);
            // ricalcola
            int tipoGruppoPunti = puntoCastato.getCDIstanceType();
            // The recompute receives the PROG dato just written.
            _rotatoria.ricalcola(_ciglioCorrente, DatiConst.TIPO_CALCOLO_PIANO, tipoGruppoPunti, null, dato);
            // The grid is found from the point's own group type and refreshed if one shows it; the
            // check grid is refreshed anyway.
            CDGridControl grid = getGridPunti(tipoGruppoPunti);
            if (grid != null)
            {
                grid.aggiorna();
            }
            // verifica
            _gridPuntiVerifica.aggiorna();
            IGeneralUtilsMgd gen = CADFactory.GetGeneralUtils();
            gen.LockCurDoc(true);
            _rotatoria.disegna3D(_ciglioCorrente);
            gen.LockCurDoc(false);
            gen.UpdateDisplay();
            Rotatorie3DMain.SetActiveMainWindow();
            _ciglioCorrente.highlight(-1);
            // Only the dragged point's group is rebuilt on the chart.
            drawChart(tipoGruppoPunti);
        }

        //----------------------------------------------------------------------
        private void _cdChartControl_MouseProgChanged(object sender, CDChartEventArgs e)
        {
            // va selezionata la riga i cui estremi comprendono l'ascissa di quote
            DatoMgd prog1 = new DatoMgd();
            // Two DatoMgd buffers receive the progs of each pair of adjacent rows.
            DatoMgd prog2 = new DatoMgd();
            // seleziona la tabella corrente 
            CDGridControl grid = null;
            // The grid is chosen by the visible tab; the check grid is never searched.
            if (tabControlQuoteDa.SelectedIndex == 0)
            {
                grid = _gridPuntiVertice;
            }
            else if (tabControlQuoteDa.SelectedIndex == 1)
            {
                grid = _gridPuntiPiano;
            }
            else if (tabControlQuoteDa.SelectedIndex == 2)
            {
                grid = _gridPuntiRotazione;
            }
            // cerca l'intervallo che contiene la posizione del mouse
            bool exit = false;
            // Scans adjacent row pairs and picks the later row of the first pair whose progs
            // enclose the mouse position; with progs 0, 50 and 120, position 70 selects row 2, and
            // 50 selects row 1 because the first pair already contains it.
            int indRig = 1;
            if (grid != null)
            {
                while (!exit && indRig < grid.ArrayRows.Count)
                {
                    IDatiComplex rigaPrec = grid.ArrayRows[indRig - 1] as IDatiComplex;
                    IDatiComplex rigaCor = grid.ArrayRows[indRig] as IDatiComplex;
                    if ((rigaCor.getDato(DatiConst.PROG, prog1) & DatiConst.DATIFOUNDCOMPILED) == DatiConst.DATIFOUNDCOMPILED
                        && (rigaPrec.getDato(DatiConst.PROG, prog2) & DatiConst.DATIFOUNDCOMPILED) == DatiConst.DATIFOUNDCOMPILED
                        && (e.Position >= prog2.reale && e.Position <= prog1.reale))
                    {
                        exit = true;
                        // Rows that are not current are made current through setCurrentRecord.
                        if (indRig != grid.DataGridView1.CurrentRow.Index)
                        {
                            // seleziona la grid
                            grid.setCurrentRecord((IDatiRecord)grid.ArrayRows[indRig]);
                        }
                        else  // la cella e` gia selezionata
                        {
                            // For the row that is already current, event arguments are built by
                            // hand so the same highlight and chart-marker path runs.
                            DatiTableEventArgs datiEvent = new DatiTableEventArgs(grid.DataTable.getTipo(),
                                                                                (IDatiRecord)grid.ArrayRows[indRig], new DatoMgd());
                            // evidenzia il record
                            _gridPunti_CDGridControlCurrentRowChanged(grid, datiEvent);
                        }
                    }
                    // The loop ends at the first match or when the rows run out; a grid with fewer
                    // than two rows selects nothing.
                    if (!exit)
                    {
                        indRig++;
                    }
                }
            }
        }

        private void button1_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void checkBoxProf_CheckedChanged(object sender, EventArgs e)
        {
            // Does nothing while the vertex grid has no table, such as for a ciglio without a
            // vertex group.
            if (_gridPuntiVertice != null && _gridPuntiVertice.DataTable != null)
            {
                int tipoGruppoPunti = _gridPuntiVertice.DataTable.getTipo();
                int visualizzaPuntiAsse = 0;
                if (checkBoxProf.Checked)
                {
                    // Hiding only changes visibility; the grid keeps its table, and the panel
                    // gains a border so the empty area stays visible.
                    _gridPuntiVertice.Visible = true;
                    panelVerticiProfilo.BorderStyle = BorderStyle.None;
                    visualizzaPuntiAsse = 1;
                }
                else
                {
                    _gridPuntiVertice.Visible = false;
                    panelVerticiProfilo.BorderStyle = BorderStyle.FixedSingle;
                }
                // The flag is stored on the ciglio and read back through getVisualizzaSuGrafico
                // when the ciglio is selected again and in drawChart.
                _ciglioCorrente.setVisualizzaSuGrafico(tipoGruppoPunti, visualizzaPuntiAsse);
                drawChart(tipoGruppoPunti);
            }
        }

        private void checkBoxPiano_CheckedChanged(object sender, EventArgs e)
        {
            if (_gridPuntiPiano != null && _gridPuntiPiano.DataTable != null)
            {
                int tipoGruppoPunti = _gridPuntiPiano.DataTable.getTipo();
                int visualizzaPuntiAsse = 0;
                if (checkBoxPiano.Checked)
                {
                    visualizzaPuntiAsse = 1;
                    _gridPuntiPiano.Visible = true;
                    panelPuntiInterp.BorderStyle = BorderStyle.None;
                    // Checking the plane box also enables the parallel checkbox and the offset
                    // box; unchecking disables both.
                    checkBoxPianoParallelo.Enabled = true;
                    textBoxDiffQuota.Enabled = true;
                }
                else
                {
                    _gridPuntiPiano.Visible = false;
                    panelPuntiInterp.BorderStyle = BorderStyle.FixedSingle;
                    checkBoxPianoParallelo.Enabled = false;
                    textBoxDiffQuota.Enabled = false;
                }
                _ciglioCorrente.setVisualizzaSuGrafico(tipoGruppoPunti, visualizzaPuntiAsse);
                drawChart(tipoGruppoPunti);
            }
        }

        private void checkBoxPend_CheckedChanged(object sender, EventArgs e)
        {
            if (_gridPuntiRotazione != null && _gridPuntiRotazione.DataTable != null)
            {
                int tipoGruppoPunti = _gridPuntiRotazione.DataTable.getTipo();
                int visualizzaPuntiAsse = 0;
                if (checkBoxPend.Checked)
                {
                    visualizzaPuntiAsse = 1;
                    _gridPuntiRotazione.Visible = true;
                    panelPendenzeTras.BorderStyle = BorderStyle.None;
                }
                else
                {
                    _gridPuntiRotazione.Visible = false;
                    panelPendenzeTras.BorderStyle = BorderStyle.FixedSingle;
                }
                // Same store-and-redraw step as the other checkboxes, applied to the slope group.
                _ciglioCorrente.setVisualizzaSuGrafico(tipoGruppoPunti, visualizzaPuntiAsse);
                drawChart(tipoGruppoPunti);
            }
        }

        private Color getGruppoColor(int tipoGruppoPunti)
        {
            // Colour is chosen by calculation type, so it follows the same grid matching as
            // getTipoCalcolo.
            int tipoCalc = getTipoCalcolo(tipoGruppoPunti);
            if (tipoCalc == DatiConst.TIPO_CALCOLO_VERTICE)
            {
                return panelColorProf.BackColor;
            }
            else if (tipoCalc == DatiConst.TIPO_CALCOLO_PIANO)
            {
                return panelColorPiano.BackColor;
            }
            else if (tipoCalc == DatiConst.TIPO_CALCOLO_PENDENZA)
            {
                return panelColorPendenze.BackColor;
            }
            return Color.Black;
        }

        private void textBoxDiffQuota_Validated(object sender, EventArgs e)
        {
            // The offset is applied only outside a grid edit.
            if (_groupIsChanging)
            {
                return;
            }

            // The plane grid's group type, or 0 when it has no table.
            int tipoGruppoPunti = 0;
            if (_gridPuntiPiano != null && _gridPuntiPiano.DataTable != null)
            {
                tipoGruppoPunti = _gridPuntiPiano.DataTable.getTipo();
            }
            // The offset was already stored on the ciglio in Validating; this recomputes with an
            // empty DatoMgd.
            _rotatoria.ricalcola(_ciglioCorrente, 2, tipoGruppoPunti, null, new DatoMgd());
            IGeneralUtilsMgd gen = CADFactory.GetGeneralUtils();
            gen.LockCurDoc(true);
            _rotatoria.disegna3D(_ciglioCorrente);
            gen.LockCurDoc(false);
            gen.UpdateDisplay();
            Rotatorie3DMain.SetActiveMainWindow();
            _ciglioCorrente.highlight(-1);

            // The plane points and the check grid may change with the offset, so both grids are
            // refreshed and the plane series redrawn.
            _gridPuntiPiano.aggiorna();
            _gridPuntiVerifica.aggiorna();
            drawChart(tipoGruppoPunti);
        }

        private void textBoxDiffQuota_Validating(object sender, CancelEventArgs e)
        {
            double diffQuotaPiani = 0;
            // Parsing uses the current culture; text that fails to parse sets Cancel, which keeps
            // focus in the box, skips Validated and leaves the stored offset unchanged.
            if (double.TryParse(textBoxDiffQuota.Text, out diffQuotaPiani))
            {
                _ciglioCorrente.setDiffQuotaPiani(diffQuotaPiani);
            }
            else
            {
                e.Cancel = true;
            }
        }

        private void textBoxDiffQuota_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter runs the same parse-then-apply sequence without leaving the box, stopping if
            // the text does not parse.
            if (e.KeyCode == Keys.Return)
            {
                CancelEventArgs ev = new CancelEventArgs();
                textBoxDiffQuota_Validating(sender, ev);
                if (ev.Cancel == true)
                {
                    return;
                }
                // The KeyEventArgs is passed on as plain EventArgs; the Validated handler does not
                // read it.
                textBoxDiffQuota_Validated(sender, e);
            }
        }

        private void checkBoxPianoParallelo_CheckedChanged(object sender, EventArgs e)
        {
            // The offset box is usable only while the parallel-plane option is on.
            textBoxDiffQuota.Enabled = checkBoxPianoParallelo.Checked;
            int usaPianoParallelo = 0;
            if (checkBoxPianoParallelo.Checked)
            {
                usaPianoParallelo = 1;
            }
            if (usaPianoParallelo == 1)
            {
                // With the parallel plane on, the plane grid is greyed and disabled; off, it is
                // black and editable again.
                _gridPuntiPiano.ForeColor = Color.LightGray;
                _gridPuntiPiano.Enabled = false;
            }
            else
            {
                _gridPuntiPiano.ForeColor = Color.Black;
                _gridPuntiPiano.Enabled = true;
            }
            // The flag is stored first, then Validated recomputes and redraws, which it skips
            // during a grid edit.
            _ciglioCorrente.setUsaPianoParallelo(usaPianoParallelo);
            textBoxDiffQuota_Validated(sender, e);
        }

        private void toolStripButtonHelp_Click(object sender, EventArgs e)
        {
            // The help file path is the value of GetCDPath followed by "Help\CDHelp.chm", opened
            // at this command's topic.
            string fileHelp = CDProjectManager.Utils().GetCDPath();
            fileHelp += "Help\\CDHelp.chm";
            Help.ShowHelp(this, fileHelp, "Comando_Rotatoria_3D_cdro3d_.htm");
        }
    }
}
