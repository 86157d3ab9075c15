/*
 * Builds in code the window of the checks of one alignment, where every tab is a ScenarioTabPage
 * holding a scenario controller. Each change of a tab's scenario or of its calculations rebuilds
 * the whole tree from all tabs, and every calculation node carries its calculation in Tag, which
 * is how the drawing dialog reaches the calculations. Tabs are found by NomeInterno for the
 * current scenario and by ToolTipText for files already open. Opening and saving both end in
 * apriScenario, so a file is never shown in two tabs. On close, every tab releases its scenario.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Quatania.CADFactoryMgd;
using Quatania.CDEngineeringMix;
using Quatania.CDEngineeringMix.Tracciato;
using Quatania.CDEngineeringMix.Visibilita;
using Quatania.CDTranslatorMgd;
using Quatania.GenericDatoMgd;

namespace Quatania.VerificheTracciato
{
    /// <summary>
    /// Main window of the sight-distance checks of one alignment: the tree alignment -> scenario ->
    /// calculation, one tab per open scenario (the current one and those opened from file) and the
    /// buttons that open, save and draw them.
    /// </summary>
    public class VerificheTracciatoForm : Form
    {
        /// <summary>
        /// Fixed name of the current scenario's tab; ScenarioCorrente finds the tab by it, and
        /// salvaCome uses it to tell the current scenario from those opened from file.
        /// </summary>
        public const string SCENARIO_CORRENTE = "Scenario Corrente";
        private IDizionarioMgd _diz = IDizionarioFactoryMgd.getFactory().getDizionario("VerificheTracciatoApp.dll");
        /// <summary>
        /// Released by Start after the dialog closes; the form reads it and passes it to each tab
        /// it creates.
        /// </summary>
        private ITracciato _tracciato;
        /// <summary>
        /// _nomeTracciato is the name shown in the title, the root node and the messages;
        /// _nomeInterno is the root node's tooltip and the NomeTracciato of the current scenario.
        /// </summary>
        private string _nomeTracciato, _nomeInterno;
        private TreeView treeViewCalc = new TreeView { Name = "treeViewCalc", Dock = DockStyle.Left, Width = 230, ShowNodeToolTips = true };
        private TabControl tabScenari = new TabControl { Name = "tabScenari", Dock = DockStyle.Fill, ShowToolTips = true };

        public VerificheTracciatoForm(ITracciato tracciato)
        {
            _tracciato = tracciato;
            // Each DatoMgd is a request that getDato fills with the value of its code, read into
            // nome and nomeInterno.
            DatoMgd nome = new DatoMgd(22400), nomeInterno = new DatoMgd(22403);
            tracciato.getDato(nome);
            tracciato.getDato(nomeInterno);
            _nomeTracciato = nome.stringa;
            _nomeInterno = nomeInterno.stringa;
            Text = _diz.TrMsg("Verifiche di visibilità") + " - " + _nomeTracciato;
            ClientSize = new Size(820, 480);
            StartPosition = FormStartPosition.CenterScreen;

            // With RightToLeft flow, the first added button, Chiudi, sits at the right edge and
            // the others follow to its left in the order added.
            FlowLayoutPanel pulsanti = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
            Button buttonChiudi = new Button { Name = "buttonChiudi", Text = _diz.TrMsg("Chiudi"), DialogResult = DialogResult.Cancel };
            Button buttonDisegna = new Button { Name = "buttonDisegna", Text = _diz.TrMsg("Disegna Verifiche..."), AutoSize = true };
            Button buttonSalvaCome = new Button { Name = "buttonSalvaCome", Text = _diz.TrMsg("Salva come..."), AutoSize = true };
            Button buttonApri = new Button { Name = "buttonApri", Text = _diz.TrMsg("Apri..."), AutoSize = true };
            buttonDisegna.Click += (s, e) => disegnaVerifiche();
            buttonSalvaCome.Click += (s, e) => salvaCome();
            buttonApri.Click += (s, e) => apri();
            pulsanti.Controls.AddRange(new Control[] { buttonChiudi, buttonDisegna, buttonSalvaCome, buttonApri });
            // Chiudi carries DialogResult Cancel, so both it and the Esc key close the modal form.
            CancelButton = buttonChiudi;
            // The Fill control is added before the docked tree and panel: WinForms docks the
            // controls added last first, so the tab control takes only the space they leave.
            Controls.Add(tabScenari);
            Controls.Add(treeViewCalc);
            Controls.Add(pulsanti);
            // Each tab releases its scenario here; the alignment itself is left to Start.
            FormClosed += (s, e) =>
            {
                foreach (ScenarioTabPage tab in tabScenari.TabPages)
                    tab.ScenarioCtrl.liberaScenario();
            };

            // lo scenario corrente parte con un calcolo su tutto il tracciato
            CDScenarioVerifica corrente = new CDScenarioVerifica { NomeTracciato = _nomeInterno };
            // aggiungiScenario hooks CalcoliCambiati before the first calculation is added on the
            // next line.
            aggiungiScenario(SCENARIO_CORRENTE, corrente);
            ScenarioCorrente.ScenarioCtrl.aggiungiCalcolo();
        }

        /// <summary>
        /// Null when no tab is selected.
        /// </summary>
        private ScenarioTabPage ScenarioSelezionato
        {
            get { return tabScenari.SelectedTab as ScenarioTabPage; }
        }

        /// <summary>
        /// Linear search by NomeInterno; null if no tab carries SCENARIO_CORRENTE.
        /// </summary>
        private ScenarioTabPage ScenarioCorrente
        {
            get
            {
                foreach (ScenarioTabPage tab in tabScenari.TabPages)
                    if (tab.NomeInterno == SCENARIO_CORRENTE)
                        return tab;
                return null;
            }
        }

        /// <summary>
        /// The live collection: aggiornaAlbero clears it, so nodes held across a rebuild are no
        /// longer in the tree.
        /// </summary>
        public TreeNodeCollection NodiCalcoli
        {
            get { return treeViewCalc.Nodes; }
        }

        // false (con un messaggio) se lo scenario non è di questo tracciato
        private bool impostaScenario(ScenarioTabPage tab, IScenarioVerifica scenario)
        {
            // On a refusal the handler below is not hooked and the tab is left as it was.
            if (!tab.setScenario(scenario))
            {
                MessageBox.Show(_diz.TrMsg("Lo scenario non è del tracciato ") + _nomeTracciato);
                return false;
            }
            // From now on, any change to this tab's calculations rebuilds the whole tree.
            tab.ScenarioCtrl.CalcoliCambiati += (s, e) => aggiornaAlbero();
            // Rebuilds at once, since setScenario may have changed the calculations of a tab
            // already in the tree.
            aggiornaAlbero();
            return true;
        }

        private bool aggiungiScenario(string fullName, IScenarioVerifica scenario)
        {
            ScenarioTabPage tab = new ScenarioTabPage(fullName, _tracciato);
            // The tab is set up before it is added, so a scenario of another alignment never
            // reaches the tab control.
            if (!impostaScenario(tab, scenario))
                return false;
            tabScenari.TabPages.Add(tab);
            tabScenari.SelectedTab = tab;
            // Needed again because the rebuild inside impostaScenario ran before this tab was in
            // TabPages.
            aggiornaAlbero();
            return true;
        }

        // apre il file in una nuova scheda, o lo ricarica nella sua
        public bool apriScenario(string file)
        {
            // On null nothing changes: no tab is added or reloaded.
            CDScenarioVerifica scenario = CDScenarioVerifica.Carica(file);
            if (scenario == null)
            {
                MessageBox.Show(_diz.TrMsg("Impossibile leggere il file ") + file);
                return false;
            }
            // An open tab whose ToolTipText equals the path gets the reloaded scenario in place;
            // otherwise a new tab is created with the path as its name.
            foreach (ScenarioTabPage tab in tabScenari.TabPages)
                if (tab.ToolTipText == file)
                {
                    tabScenari.SelectedTab = tab;
                    return impostaScenario(tab, scenario);
                }
            return aggiungiScenario(file, scenario);
        }

        private void apri()
        {
            using (OpenFileDialog dlg = new OpenFileDialog { Filter = _diz.TrMsg("Scenari") + " (*.xml)|*.xml" })
                if (dlg.ShowDialog(this) == DialogResult.OK)
                    apriScenario(dlg.FileName);
        }

        // nel file che la finestra costruisce (poi aperto in una scheda), o al posto dello scenario
        // corrente
        public void salvaCome()
        {
            // Acts on the selected tab; with none selected nothing happens.
            ScenarioTabPage tab = ScenarioSelezionato;
            if (tab == null)
                return;
            using (SalvaComeCalcForm dlg = new SalvaComeCalcForm())
            {
                dlg.NomeTracciato = _nomeTracciato;
                dlg.NomeCalcolo = tab.Text;
                // Replacing the current scenario is offered only for tabs other than the current
                // one.
                dlg.SostituisciCorrenteAllowed = tab.NomeInterno != SCENARIO_CORRENTE;
                if (dlg.ShowDialog(this) != DialogResult.OK)
                    return;
                if (dlg.SostituisciCorrente)
                {
                    // The current tab gets a copia of the selected scenario; no file is written on
                    // this path.
                    impostaScenario(ScenarioCorrente, tab.ScenarioCtrl.Scenario.copia());
                }
                else if (tab.ScenarioCtrl.Scenario.salva(dlg.NomeFile) != 1)
                    MessageBox.Show(_diz.TrMsg("Impossibile scrivere il file ") + dlg.NomeFile);
                else
                    apriScenario(dlg.NomeFile);
            }
        }

        // il numero di entità disegnate
        public int disegnaVerifiche()
        {
            int n = 0;
            // The dialog gets the tree's nodes, so it works from the calculations the tree shows
            // at that moment.
            using (DisRaggiForm dlg = new DisRaggiForm(treeViewCalc.Nodes))
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    n = dlg.disegnaRaggiVisuali();
                    // E.g. 12 drawn entities print "12 entità disegnate" (translated) on the CAD
                    // command line.
                    CADFactory.GetGeneralUtils().Prompt(n + " " + _diz.TrMsg("entità disegnate") + "\n");
                }
            // 0 when the dialog is cancelled.
            return n;
        }

        // tracciato -> scenari -> calcoli (verdi con visibilità ovunque, rossi senza in qualche stazione)
        private void aggiornaAlbero()
        {
            treeViewCalc.Nodes.Clear();
            TreeNode nodoTrac = treeViewCalc.Nodes.Add(_nomeTracciato);
            nodoTrac.ToolTipText = _nomeInterno;
            foreach (ScenarioTabPage tab in tabScenari.TabPages)
            {
                TreeNode nodoScen = nodoTrac.Nodes.Add(tab.Text);
                nodoScen.ToolTipText = tab.ToolTipText;
                IScenarioVerifica scenario = tab.ScenarioCtrl.Scenario;
                // A tab without a scenario still gets its node, with no children.
                for (int i = 0; scenario != null && i < scenario.getNumCalcoli(); i++)
                {
                    ICalcoloVisibilitaVerifica c = scenario.getCalcolo(i);
                    TreeNode nodoCalc = nodoScen.Nodes.Add(c.Nome);
                    nodoCalc.Tag = c;
                    // Invariant culture keeps the dot as decimal separator, and 0.### keeps up to
                    // three decimals: PkIniziale 0, PkFinale 1250.4567 and Distanza 80 give
                    // "Progressive 0 - 1250.457, distanza 80".
                    nodoCalc.ToolTipText = string.Format(CultureInfo.InvariantCulture, "{0} {1:0.###} - {2:0.###}, {3} {4:0.###}", _diz.TrMsg("Progressive"), c.PkIniziale, c.PkFinale, _diz.TrMsg("distanza"), c.Distanza);
                    // 1 gives green and 2 red; any other value keeps the default color.
                    int calc = c.isCalculated();
                    if (calc == 1)
                        nodoCalc.ForeColor = Color.LimeGreen;
                    else if (calc == 2)
                        nodoCalc.ForeColor = Color.Red;
                }
            }
            treeViewCalc.ExpandAll();
        }
    }
}
