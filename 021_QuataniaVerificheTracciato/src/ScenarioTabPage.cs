/*
 * A tab page that hosts at most one ScenarioCtrl for a scenario of the given route. The tab title
 * is the file name without its extension. setScenario replaces the hosted control and reports
 * whether the new one initialised.
 */
using System.IO;
using System.Windows.Forms;
using Quatania.CDEngineeringMix;
using Quatania.CDEngineeringMix.Tracciato;
using Quatania.CDTranslatorMgd;

namespace Quatania.VerificheTracciato
{
    class ScenarioTabPage:TabPage
    {
        public string NomeInterno
        {
            get { return nomeInterno; }
        }
        public ScenarioCtrl ScenarioCtrl
        {
            get { return _scenarioCtrl; }
        }
        public ScenarioTabPage(string fullName, ITracciato tracciato)
        {
            _diz = IDizionarioFactoryMgd.getFactory().getDizionario("VerificheTracciatoApp.dll") as IDizionarioMgd;
            _tracciato = tracciato;
            string nome = Path.GetFileNameWithoutExtension(fullName);
            nomeInterno = nome;
            // Only this name is translated; other titles and tooltips are shown exactly as given.
            if (nome == "Scenario Corrente")
            {
                this.Text = _diz.TrMsg(nome);
                this.ToolTipText = _diz.TrMsg(fullName);
            }
            else 
            {
                this.Text = nome;
                this.ToolTipText = fullName;
            }
        }
        public bool setScenario(IScenarioVerifica scenario)
        {
            // Releases and removes any earlier control, so the page never holds more than one
            // ScenarioCtrl.
            if (_scenarioCtrl != null && this.Controls.Contains(_scenarioCtrl))
                _scenarioCtrl.liberaScenario();
            // Controls.Clear does not dispose the removed control, so the old one is disposed
            // explicitly on the next line.
            this.Controls.Clear();
            if (_scenarioCtrl != null)
                _scenarioCtrl.Dispose();
            _scenarioCtrl = new ScenarioCtrl();
            // On failure the page is left empty and false is returned, while _scenarioCtrl still
            // refers to the failed control. The next setScenario disposes it without calling
            // liberaScenario again.
            if (!_scenarioCtrl.inizializza(NomeInterno, scenario, _tracciato))
            {
                _scenarioCtrl.liberaScenario();
                return false;
            }
            _scenarioCtrl.Dock = DockStyle.Fill;
            this.Controls.Add(_scenarioCtrl);
            return true;
        }
        private ScenarioCtrl _scenarioCtrl;
        private ITracciato _tracciato;
        IDizionarioMgd _diz;
        private string nomeInterno;
    }
}
