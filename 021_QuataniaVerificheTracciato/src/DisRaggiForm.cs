/*
 * Shows a checkable copy of a three-level tree of visibility calculations passed in by the caller,
 * and lets the user choose what to draw for the checked leaves. The constructor translates the
 * captions and keeps a reference to the source nodes, and the Load handler builds the local tree
 * from them. Checking a node runs the DiagVisCtrl helpers on its children and parent. After the
 * dialog closes, the caller can invoke disegnaRaggiVisuali, which reads the checked leaves and the
 * option controls and asks each calculation to draw itself.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Quatania.CDEngineeringMix.Visibilita;
using Quatania.CDTranslatorMgd;

namespace Quatania.VerificheTracciato
{
    public partial class DisRaggiForm : Form
    {
        private IDizionarioMgd _diz;
        /// <summary>
        /// Source tree from the caller; it is only read, at Load time, to build treeViewRaggiVis.
        /// </summary>
        private TreeNodeCollection _treeViewCalcNodes;
        /// <summary>
        /// Set while the DiagVisCtrl helpers run, so any AfterCheck events they raise return at
        /// once instead of recursing.
        /// </summary>
        private bool _isChecking = false;
        
        public DisRaggiForm(TreeNodeCollection treeViewCalcNodes)
        {
            InitializeComponent();
            traduciStringhe();
            _treeViewCalcNodes = treeViewCalcNodes;
        }
        private void traduciStringhe()
        {
            _diz = IDizionarioFactoryMgd.getFactory().getDizionario("VerificheTracciatoApp.dll") as IDizionarioMgd;
            this.Text = _diz.TrMsg(this.Text);
            buttonAnnulla.Text = _diz.TrMsg(buttonAnnulla.Text);
            buttonOK.Text = _diz.TrMsg(buttonOK.Text);
            checkBoxDisDistVis.Text = _diz.TrMsg(checkBoxDisDistVis.Text);
            checkBoxDisVisLib.Text = _diz.TrMsg(checkBoxDisVisLib.Text);
            checkBoxPuntiOst.Text = _diz.TrMsg(checkBoxPuntiOst.Text);
            checkBoxEsitoVer.Text = _diz.TrMsg(checkBoxEsitoVer.Text);
            label1.Text = _diz.TrMsg(label1.Text);
        }
        private void DisRaggiForm_Load(object sender, EventArgs e)
        {
            checkBoxDisVisLib.Checked = true;
            checkBoxDisDistVis.Checked = true;
            checkBoxPuntiOst.Checked = false;
            // Copies three levels: top nodes, their children, and the calculation leaves under
            // those; deeper nodes are not copied.
            foreach (TreeNode nodoPrec in _treeViewCalcNodes)
            {
                TreeNode nodoTrac = treeViewRaggiVis.Nodes.Add(nodoPrec.Text);
                foreach (TreeNode nodoSuce in nodoPrec.Nodes)
                {
                    TreeNode nodoSceVer=nodoTrac.Nodes.Add(nodoSuce.Text);
                    foreach(TreeNode nodoCalcola in nodoSuce.Nodes)
                    {
                        TreeNode nodoCalc = nodoSceVer.Nodes.Add(nodoCalcola.Text);
                        nodoCalc.ToolTipText = nodoCalcola.ToolTipText;
                        // The leaf shares the same Tag object as the source node, so the drawing
                        // later acts on the caller's calculation objects.
                        nodoCalc.Tag = nodoCalcola.Tag;
                        int calc = (nodoCalcola.Tag as ICalcoloVisibilitaVerifica).isCalculated();
                        // A leaf is coloured by isCalculated: 1 gives lime green, 2 gives red, and
                        // any other value keeps the default colour.
                        if (calc == 1)
                            nodoCalc.ForeColor = Color.LimeGreen;
                        else if (calc == 2)
                            nodoCalc.ForeColor = Color.Red;
                    }
                    
                    nodoSceVer.ToolTipText = nodoSuce.ToolTipText;
                }
                nodoTrac.ToolTipText = nodoPrec.ToolTipText;
            }
            treeViewRaggiVis.ExpandAll();
        }

        private void treeViewRaggiVis_AfterCheck(object sender, TreeViewEventArgs e)
        {
            // If checkFigli or checkPadre change Checked on other nodes, AfterCheck is raised
            // again; this guard ignores those nested events.
            if (_isChecking) return;

            _isChecking = true;
            DiagVisCtrl.checkFigli(e.Node);
            DiagVisCtrl.checkPadre(e.Node);
            _isChecking = false;

        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// Returns the sum of the entity counts returned by each checked leaf's
        /// disegnaRaggiVisuali; with no checked leaves it returns 0.
        /// </summary>
        public int disegnaRaggiVisuali()
        {
            int totNumEnt = 0;
            foreach (TreeNode treeNodeSuce in this.treeViewRaggiVis.Nodes)
                foreach (TreeNode treeNodeScen in treeNodeSuce.Nodes)
                    foreach (TreeNode calcnode in treeNodeScen.Nodes)
                    {
                        if (calcnode.Checked && calcnode.Tag != null && calcnode.Tag is ICalcoloVisibilitaVerifica)
                        {
                            ICalcoloVisibilitaVerifica calcolo = (calcnode.Tag as ICalcoloVisibilitaVerifica);
                            // Each drawing option is passed as 0 or 1, taken from its checkbox.
                            int disVisLibera=0,disDistVis=0,disPuntiOst=0;
                            double spess=-1;
                            if(checkBoxDisVisLib.Checked)
                                disVisLibera=1;
                            if(checkBoxDisDistVis.Checked)
                                disDistVis=1 ;
                            if(checkBoxPuntiOst.Checked)
                                disPuntiOst=1;
                            if (checkBoxEsitoVer.Checked)
                            {
                                // The thickness is parsed with the current culture. For example,
                                // "3" gives 3.0, and text that does not parse leaves spess at 0.
                                // With the result checkbox cleared, -1 is passed.
                                double.TryParse(textBoxSpessore.Text,out spess);
                            }
                            else
                                spess = -1;
                            
                            int NumEntElaborate = calcolo.disegnaRaggiVisuali(disVisLibera, disDistVis, disPuntiOst, spess);
                            totNumEnt += NumEntElaborate;
                        }
                    }
            return totNumEnt;
            
        }
        
        
    }
}
