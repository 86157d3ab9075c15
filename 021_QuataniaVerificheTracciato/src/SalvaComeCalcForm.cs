/*
 * Asks how to save a calculation: either as an XML file named from a folder, the route name and a
 * scenario name, or by replacing the current scenario. The caller sets NomeTracciato, NomeCalcolo
 * and SostituisciCorrenteAllowed before showing the form, because the Load handler reads them.
 * Edits to the folder or scenario name rebuild the full file name. OK copies the checkbox and the
 * name into the fields exposed by SostituisciCorrente and NuovoNomeCalcolo.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Quatania.CDTranslatorMgd;
using Quatania.ProjectManager;

namespace Quatania.VerificheTracciato
{
    public partial class SalvaComeCalcForm : Form
    {
        private IDizionarioMgd _diz;
        private string _nomeCalcolo;
        private string _nomeTracciato;
        private string _fullFileName;
        /// <summary>
        /// Stays false unless OK is pressed with the checkbox ticked.
        /// </summary>
        private bool _sostituisciCorrente=false;
        public string NuovoNomeCalcolo
        {
            get { return _nuovoNomeCalcolo; }
        }
        public bool SostituisciCorrente
        {
            get { return _sostituisciCorrente; }
        }
        public bool SostituisciCorrenteAllowed
        {
            get { return _sostituisciCorrenteAllowed; }
            set { _sostituisciCorrenteAllowed = value; }
        }
        /// <summary>
        /// When false, Load disables the replace checkbox, so only saving to a file is possible.
        /// </summary>
        private bool _sostituisciCorrenteAllowed = true;
        private string _nuovoNomeCalcolo;

        public SalvaComeCalcForm()
        {
            InitializeComponent();
            traduciStringhe();
        }
        private void traduciStringhe()
        {
            _diz = IDizionarioFactoryMgd.getFactory().getDizionario("VerificheTracciatoApp.dll") as IDizionarioMgd;
            this.Text = _diz.TrMsg(this.Text);
            buttonAnnulla.Text = _diz.TrMsg(buttonAnnulla.Text); 
            buttonOK.Text = _diz.TrMsg(buttonOK.Text);
            buttonPercorso.Text = _diz.TrMsg(buttonPercorso.Text); 
            checkBoxScenarioCorrente.Text = _diz.TrMsg(checkBoxScenarioCorrente.Text); 
            label1.Text = _diz.TrMsg(label1.Text); 
            label2.Text = _diz.TrMsg(label2.Text); 
            label3.Text = _diz.TrMsg(label3.Text); 
            labelCalcolo.Text = _diz.TrMsg(labelCalcolo.Text); 
            labelNomeTracciato.Text = _diz.TrMsg(labelNomeTracciato.Text);
            textBoxNomeScenario.Text = _diz.TrMsg(textBoxNomeScenario.Text);
        }
        public String NomeFile
        {
            get { return _fullFileName; }
        }
        public String NomeTracciato
        {
            get { return _nomeTracciato; }
            set { _nomeTracciato = value; }
        }

        public String NomeCalcolo
        {
            get { return _nomeCalcolo; }
            set { _nomeCalcolo = value; }
        }

        private void EsportaCalcForm_Load(object sender, EventArgs e)
        {
            
            // Built from two separately translated pieces around the quoted calculation name.
            labelCalcolo.Text = _diz.TrMsg("Salva") + " \"" + NomeCalcolo + "\" " + _diz.TrMsg("come...");
            labelNomeTracciato.Text = NomeTracciato;
            // Path.GetDirectoryName returns null for a null or root path; in that case the
            // process's current directory is used. The trailing backslash lets
            // aggiornaFullFileName join the parts by plain concatenation. Setting the text raises
            // TextChanged, so NomeFile is filled before the form is shown.
            string px = Path.GetDirectoryName(CDProjectManager.Utils().GetCurDocFullFileName());
            if (px != null)
                textBoxPercorso.Text = px + "\\";
            else
                textBoxPercorso.Text = Directory.GetCurrentDirectory() + "\\";
            if (!_sostituisciCorrenteAllowed)
            {// non posso modificare se stesso
                checkBoxScenarioCorrente.Enabled = false;
            }
            
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Runs only for OK. After Cancel, SostituisciCorrente stays false and NuovoNomeCalcolo
            // keeps its earlier value, null on a fresh form. The name is read even if the file
            // panel is disabled.
            _sostituisciCorrente = checkBoxScenarioCorrente.Checked;
            _nuovoNomeCalcolo = textBoxNomeScenario.Text;
        }

        private void buttonPercorso_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
            if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
            {
                textBoxPercorso.Text = folderBrowserDialog.SelectedPath;
                // Each assignment raises TextChanged, so the full name is recomputed after the
                // path is set and again after the backslash is added.
                if (!textBoxPercorso.Text.EndsWith("\\"))
                    textBoxPercorso.Text += "\\";
            }
        }
        private void aggiornaFullFileName()
        {
             // For example, folder "C:\Dati\", route "T1" and scenario "S2" give
             // "C:\Dati\T1-S2.xml". A null route name adds nothing, so "-S2.xml" follows the
             // folder.
             _fullFileName = textBoxPercorso.Text + _nomeTracciato
                 + "-" + textBoxNomeScenario.Text + ".xml";
            textBoxFullFileName.Text = _fullFileName;
        }

        private void textBoxPercorso_TextChanged(object sender, EventArgs e)
        {
            aggiornaFullFileName();
        }

        private void checkBoxScenarioCorrente_CheckedChanged(object sender, EventArgs e)
        {
            // Replacing the current scenario disables the path and name inputs.
            if (checkBoxScenarioCorrente.Checked)
            {
                panelSalvaFile.Enabled = false;
                
            }
            else
            {
                panelSalvaFile.Enabled = true;
                
            }
        }

        private void textBoxNomeScenario_TextChanged(object sender, EventArgs e)
        {
            aggiornaFullFileName();
        }

       
    }
}
