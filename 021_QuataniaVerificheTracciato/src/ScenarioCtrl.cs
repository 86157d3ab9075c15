/*
 * Edits one visibility-check scenario of an alignment. inizializza binds the scenario and
 * alignment, fills the three text boxes and adds one grid row per calculation, with the
 * calculation object in the row's Tag. Edits in the boxes and the grid are written straight into
 * the scenario, and every change to the calculations raises CalcoliCambiati. The add, remove and
 * calculate actions need the scenario and alignment that inizializza set. liberaScenario releases
 * the scenario and empties the grid and the station list.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Quatania.CDEngineeringMix;
using Quatania.CDEngineeringMix.Tracciato;
using Quatania.CDEngineeringMix.Visibilita;
using Quatania.CDTranslatorMgd;
using Quatania.GenericDatoMgd;

namespace Quatania.VerificheTracciato
{
    /// <summary>
    /// Edits a scenario: obstacles layer, driver offset and step, its calculations (name, chainages,
    /// required distance) and shows the stations of the selected calculation.
    /// </summary>
    public class ScenarioCtrl : UserControl
    {
        /// <summary>
        /// Raised after a calculation is added, removed, edited or computed.
        /// </summary>
        public event EventHandler CalcoliCambiati;
        private IDizionarioMgd _diz = IDizionarioFactoryMgd.getFactory().getDizionario("VerificheTracciatoApp.dll");
        private IScenarioVerifica _scenario;
        private ITracciato _tracciato;
        private string _nomeInterno;
        private TextBox textLayer, textOffset, textPasso;
        private DataGridView gridCalcoli = new DataGridView { Name = "gridCalcoli", Dock = DockStyle.Fill, AllowUserToAddRows = false, AllowUserToDeleteRows = false, RowHeadersVisible = false, SelectionMode = DataGridViewSelectionMode.FullRowSelect, MultiSelect = false };
        private ListView listStazioni = new ListView { Name = "listStazioni", Dock = DockStyle.Bottom, Height = 150, View = View.Details, FullRowSelect = true };

        public IScenarioVerifica Scenario
        {
            get { return _scenario; }
        }

        public ScenarioCtrl()
        {
            TableLayoutPanel campi = new TableLayoutPanel { Dock = DockStyle.Top, AutoSize = true, ColumnCount = 2 };
            textLayer = Campo(campi, "textLayer", "Layer ostacoli:");
            textOffset = Campo(campi, "textOffset", "Distanza conducente dall'asse:");
            textPasso = Campo(campi, "textPasso", "Passo:");
            // The boxes write through on every keystroke. A text that does not parse as a number
            // is ignored, so the scenario keeps the last valid value. While no scenario is bound,
            // edits go nowhere.
            textLayer.TextChanged += (s, e) => { if (_scenario != null) _scenario.LayerOstacoli = textLayer.Text; };
            textOffset.TextChanged += (s, e) => { if (_scenario != null && Numero(textOffset.Text, out double v)) _scenario.Offset = v; };
            textPasso.TextChanged += (s, e) => { if (_scenario != null && Numero(textPasso.Text, out double v)) _scenario.Passo = v; };

            foreach (string c in new[] { "Nome", "Pk iniziale", "Pk finale", "Distanza", "Esito" })
                gridCalcoli.Columns.Add(c, _diz.TrMsg(c));
            // Only the first four columns are editable, and the cell handler ignores column 4.
            gridCalcoli.Columns[4].ReadOnly = true;
            gridCalcoli.CellValueChanged += gridCalcoli_CellValueChanged;
            gridCalcoli.SelectionChanged += (s, e) => mostraStazioni();
            foreach (string c in new[] { "Progressiva", "Distanza visibile", "Esito" })
                listStazioni.Columns.Add(_diz.TrMsg(c), 110);

            FlowLayoutPanel pulsanti = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 34 };
            Button buttonAggiungi = new Button { Name = "buttonAggiungi", Text = _diz.TrMsg("Aggiungi"), AutoSize = true };
            Button buttonRimuovi = new Button { Name = "buttonRimuovi", Text = _diz.TrMsg("Rimuovi"), AutoSize = true };
            Button buttonCalcola = new Button { Name = "buttonCalcola", Text = _diz.TrMsg("Calcola"), AutoSize = true };
            buttonAggiungi.Click += (s, e) => aggiungiCalcolo();
            buttonRimuovi.Click += (s, e) => rimuoviCalcolo();
            buttonCalcola.Click += (s, e) => calcola();
            pulsanti.Controls.AddRange(new Control[] { buttonAggiungi, buttonRimuovi, buttonCalcola });
            Controls.Add(gridCalcoli);
            Controls.Add(listStazioni);
            Controls.Add(pulsanti);
            Controls.Add(campi);
        }

        private TextBox Campo(TableLayoutPanel campi, string nome, string etichetta)
        {
            campi.Controls.Add(new Label { Text = _diz.TrMsg(etichetta), AutoSize = true, Anchor = AnchorStyles.Left });
            TextBox t = new TextBox { Name = nome, Width = 160 };
            campi.Controls.Add(t);
            return t;
        }

        /// <summary>
        /// Uses the invariant culture, so "1.5" parses and "1,5" does not.
        /// </summary>
        private static bool Numero(object testo, out double v)
        {
            return double.TryParse(Convert.ToString(testo), NumberStyles.Float, CultureInfo.InvariantCulture, out v);
        }

        /// <summary>
        /// Rounds to at most three decimals with no trailing zeros: 12.34567 becomes "12.346" and
        /// 100.0 becomes "100".
        /// </summary>
        private static string Testo(double v)
        {
            return v.ToString("0.###", CultureInfo.InvariantCulture);
        }

        /// <summary>False when the scenario is missing or belongs to another alignment.</summary>
        public bool inizializza(string nomeInterno, IScenarioVerifica scenario, ITracciato tracciato)
        {
            _nomeInterno = nomeInterno;
            _scenario = scenario;
            _tracciato = tracciato;
            // The fields are stored before this check, so a failed call still replaces the bound
            // scenario and alignment.
            if (scenario == null || tracciato == null)
                return false;
            // The alignment's string datum 22403 must equal the scenario's NomeTracciato.
            // Otherwise nothing is shown and false is returned.
            DatoMgd nome = new DatoMgd(22403);
            tracciato.getDato(nome);
            if (scenario.NomeTracciato != nome.stringa)
                return false;
            textLayer.Text = scenario.LayerOstacoli;
            textOffset.Text = Testo(scenario.Offset);
            textPasso.Text = Testo(scenario.Passo);
            // One row per calculation, in the scenario's order.
            for (int i = 0; i < scenario.getNumCalcoli(); i++)
                aggiungiRiga(scenario.getCalcolo(i));
            return true;
        }

        /// <summary>
        /// After liberaPtr the reference is dropped, so text-box edits stop reaching it. The text
        /// boxes themselves keep their text.
        /// </summary>
        public void liberaScenario()
        {
            if (_scenario != null)
                _scenario.liberaPtr();
            _scenario = null;
            gridCalcoli.Rows.Clear();
            listStazioni.Items.Clear();
        }

        private void aggiungiRiga(ICalcoloVisibilitaVerifica c)
        {
            // Rows.Add returns the new row's index. The Tag links the row to its calculation for
            // the edit, result and station handlers.
            DataGridViewRow r = gridCalcoli.Rows[gridCalcoli.Rows.Add(c.Nome, Testo(c.PkIniziale), Testo(c.PkFinale), Testo(c.Distanza), "")];
            r.Tag = c;
            mostraEsito(r);
        }

        private void mostraEsito(DataGridViewRow r)
        {
            // isCalculated: 0 means not computed (black text), 1 means verified (green), 2 means
            // insufficient visibility (red).
            int esito = (r.Tag as ICalcoloVisibilitaVerifica).isCalculated();
            r.Cells[4].Value = _diz.TrMsg(esito == 0 ? "non calcolato" : esito == 1 ? "visibilità verificata" : "visibilità insufficiente");
            r.Cells[4].Style.ForeColor = esito == 1 ? Color.LimeGreen : esito == 2 ? Color.Red : Color.Black;
        }

        // un valore non valido torna quello del calcolo
        private void gridCalcoli_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Header cells and the read-only result column are skipped.
            if (e.RowIndex < 0 || e.ColumnIndex > 3)
                return;
            DataGridViewCell cella = gridCalcoli.Rows[e.RowIndex].Cells[e.ColumnIndex];
            ICalcoloVisibilitaVerifica c = gridCalcoli.Rows[e.RowIndex].Tag as ICalcoloVisibilitaVerifica;
            if (c == null)
                return;
            if (e.ColumnIndex == 0)
                c.Nome = Convert.ToString(cella.Value);
            else if (!Numero(cella.Value, out double v))
                cella.Value = Testo(e.ColumnIndex == 1 ? c.PkIniziale : e.ColumnIndex == 2 ? c.PkFinale : c.Distanza);
            else if (e.ColumnIndex == 1)
                c.PkIniziale = v;
            else if (e.ColumnIndex == 2)
                c.PkFinale = v;
            else
                c.Distanza = v;
            // Raised for every accepted cell change, including a value that was put back.
            CalcoliCambiati?.Invoke(this, EventArgs.Empty);
        }

        // un calcolo su tutto il tracciato, con la distanza dell'ultimo
        public ICalcoloVisibilitaVerifica aggiungiCalcolo()
        {
            // The alignment's reals 22153 and 22154 are passed as the new calculation's two
            // chainage values.
            DatoMgd ini = new DatoMgd(22153), fin = new DatoMgd(22154);
            _tracciato.getDato(ini);
            _tracciato.getDato(fin);
            int n = _scenario.getNumCalcoli();
            // With two calculations, the new one is named "Calcolo 3" (translated) and copies the
            // distance of the second. With none, the distance is 100.
            double distanza = n > 0 ? _scenario.getCalcolo(n - 1).Distanza : 100;
            ICalcoloVisibilitaVerifica c = _scenario.aggiungiCalcolo(_diz.TrMsg("Calcolo") + " " + (n + 1), ini.reale, fin.reale, distanza);
            aggiungiRiga(c);
            CalcoliCambiati?.Invoke(this, EventArgs.Empty);
            return c;
        }

        private void rimuoviCalcolo()
        {
            if (gridCalcoli.CurrentRow == null)
                return;
            // The calculation is taken from the current row's Tag and removed from the scenario
            // before the row is removed from the grid.
            _scenario.rimuoviCalcolo(gridCalcoli.CurrentRow.Tag as ICalcoloVisibilitaVerifica);
            gridCalcoli.Rows.Remove(gridCalcoli.CurrentRow);
            CalcoliCambiati?.Invoke(this, EventArgs.Empty);
        }

        // il numero di stazioni calcolate
        public int calcola()
        {
            // The scenario computes every calculation, so every row's result is refreshed, not
            // only the selected one.
            int n = _scenario.calcola(_tracciato);
            foreach (DataGridViewRow r in gridCalcoli.Rows)
                mostraEsito(r);
            mostraStazioni();
            CalcoliCambiati?.Invoke(this, EventArgs.Empty);
            return n;
        }

        private void mostraStazioni()
        {
            listStazioni.Items.Clear();
            // With no current row, a Tag that is not a calculation, or no stations, the list stays
            // empty.
            StazioneVisibilita[] stazioni = gridCalcoli.CurrentRow == null ? null : (gridCalcoli.CurrentRow.Tag as ICalcoloVisibilitaVerifica)?.getStazioni();
            if (stazioni == null)
                return;
            foreach (StazioneVisibilita s in stazioni)
                listStazioni.Items.Add(new ListViewItem(new[] { Testo(s.Pk), Testo(s.DistanzaVisibile), _diz.TrMsg(s.Visibile ? "visibile" : "non visibile") }) { ForeColor = s.Visibile ? Color.LimeGreen : Color.Red });
        }
    }
}
