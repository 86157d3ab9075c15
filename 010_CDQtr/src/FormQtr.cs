/*
 * A Windows Forms dialog for editing a named dimensioning style for an alignment. It has three
 * tabs: general text and table settings, the axis polyline options, and per-element options held
 * in two check-box trees. QtrManager holds the current style's data: the Tr, Ret, Arc, Clo and Par
 * records plus the numbering values. On Load the last selected style is read, and InitForm fills
 * the toolbar list and all three tabs from qtman. updateElementsFromCheck copies the tree checks
 * back and SalvaSRT copies the general fields back before writing the style; both run on a style
 * switch and on any close except Cancel. Each detail panel is a new UC_ElementData built for the
 * selected node, and noCheckEvent stops check cascades while code sets check states.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using Quatania.CDEngineeringMix.Tracciato;
using Quatania.GenericDatoMgd;
using CDQtr.Properties;

namespace CDQtr
{
	public class FormQtr : Form
	{
		/// <summary>
		/// dimCurrent is first filled by LoadDimStyles and replaced with the combo text only when
		/// the form closes with a non-Cancel result, so callers should read it after the dialog
		/// returns.
		/// </summary>
		public string GetDimStyle()
		{
			return dimCurrent;
		}			
		Quatania.CDTranslatorMgd.IDizionarioMgd diz;
		QtrManager qtman;
		ITracciato trac;
		/// <summary>
		/// Loaded once, on the first InitTabGenerale call, and then kept as the combo's data
		/// source; later style switches only change the displayed text.
		/// </summary>
		List<string> layers;		
		List<string> dimStyles;		
		/// <summary>
		/// Null until InitForm loads it. Tscb_stili_SelectedIndexChanged uses this to ignore the
		/// selection change raised while InitForm fills the style combo.
		/// </summary>
		List<string> linetypes;
		/// <summary>
		/// Passed only to the ALTIMETRIA detail panel, in place of linetypes.
		/// </summary>
		List<string> layerProfilo;
		
		/// <summary>
		/// References to the nodes that InitTabElementiTracciato rebuilds on every call. The
		/// handlers compare nodes by reference, so these must be reassigned after each rebuild.
		/// </summary>
		TreeNode nodeRet;
		TreeNode nodeArc;
		TreeNode nodeClo;
		TreeNode nodePar;
		TreeNode nodeAlt;
		TreeNode nodeAllTr;
		
		/// <summary>
		/// Index of the tab shown before the current change. The numbering text boxes are parsed
		/// only when leaving tab 0.
		/// </summary>
		int lastTabIndex = 0;
		string dimCurrent = "";
		/// <summary>
		/// True while code sets Checked itself. Tv_eltrac_AfterCheck then returns at once, and
		/// Tv_polasse_AfterCheck leaves the sub-flags untouched.
		/// </summary>
		bool noCheckEvent = false;
		
		/// <summary>
		/// The same ARGB value is also written literally when the elements tree is initialised.
		/// </summary>
		Color TreeNodeSelColor = Color.FromArgb(180,226,255);
		
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.SplitContainer sc_2;
		private System.Windows.Forms.ToolStrip ts_up;
		private System.Windows.Forms.ToolStripLabel tsl_stili;
		private System.Windows.Forms.ToolStripComboBox tscb_stili;
		private System.Windows.Forms.ToolStripButton tsb_new;
		private System.Windows.Forms.ToolStripLabel tsl_tracciato;
		private System.Windows.Forms.SplitContainer sc_1;
		private System.Windows.Forms.TabControl tc_qtr;
		private System.Windows.Forms.TabPage tp_generale;
		private System.Windows.Forms.TabPage tp_polasse;
		private System.Windows.Forms.TabPage tp_elementi;
		private System.Windows.Forms.TextBox tb_htra;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox tb_htab;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.ComboBox cb_dimstyles;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.ComboBox cb_layers;
		private System.Windows.Forms.TextBox tb_numdec;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.TextBox tb_hsim;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.ComboBox cb_tipoprog;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.CheckBox ck_tab_punto;
		private System.Windows.Forms.CheckBox ck_tab_affiancate;
		private System.Windows.Forms.CheckBox ck_fill_tab;
		private System.Windows.Forms.SplitContainer sc_polasse;
		private System.Windows.Forms.TreeView tv_polasse;
		private System.Windows.Forms.SplitContainer sc_el_trac;
		private System.Windows.Forms.TreeView tv_eltrac;
		private System.Windows.Forms.GroupBox gb_numerazione;
		private System.Windows.Forms.CheckBox ck_restartNum;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.TextBox tb_ni_cen;
		private System.Windows.Forms.TextBox tb_ni_vx;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Button button2;
		private System.Windows.Forms.Button button3;
		
		/// <summary>
		/// InitializeComponent must run before the handlers are attached, because the controls do
		/// not exist until then; style data is loaded later, in the Load handler. Toolstrip items
		/// are not in any Controls collection, so Traduci cannot reach them; that is why tsl_stili
		/// and tsb_new are translated explicitly here.
		/// </summary>
		public FormQtr(Quatania.CDTranslatorMgd.IDizionarioMgd _diz, QtrManager _qtman, ITracciato _trac)
		{
			InitializeComponent();
			this.diz = _diz;
			this.qtman = _qtman;
			this.trac = _trac;
			this.Load += FormQtr_Load;
			this.FormClosing += FormQtr_FormClosing;
			this.tscb_stili.SelectedIndexChanged += Tscb_stili_SelectedIndexChanged;
			this.tc_qtr.SelectedIndexChanged += Tc_qtr_SelectedIndexChanged;
			this.tv_polasse.AfterSelect += Tv_polasse_AfterSelect;
			this.tv_polasse.AfterCheck += Tv_polasse_AfterCheck;
			this.tv_polasse.NodeMouseClick += Tv_polasse_NodeMouseClick;
			this.tv_polasse.NodeMouseDoubleClick += Tv_polasse_NodeMouseDoubleClick;
			this.tv_polasse.KeyUp += Tv_Polasse_KeyUp;
			this.tv_eltrac.AfterSelect += Tv_eltrac_AfterSelect;
			this.tv_eltrac.NodeMouseClick += Tv_eltrac_NodeMouseClick;
			this.tv_eltrac.KeyUp += Tv_eltrac_KeyUp;
			this.tv_eltrac.AfterCheck += Tv_eltrac_AfterCheck;
			this.tsb_new.Click += Tsb_new_Click;
			this.HelpButtonClicked += FormQtr_HelpButtonClicked;
			
			// 340 is the width used for tabs 0 and 1; Tc_qtr_SelectedIndexChanged widens the form
			// to 500 for the elements tab.
			Width=340;//ridimensiona finestra
			
			this.Text = diz.TrMsg(this.Text);
			this.tsl_stili.Text = diz.TrMsg(this.tsl_stili.Text);
			this.tsb_new.Text = diz.TrMsg(this.tsb_new.Text);
			Traduci(this);
		}
		
		/// <summary>
		/// The topic name itself goes through the dictionary, so each language can open its own
		/// help page inside the compiled help file under the installation folder.
		/// </summary>
		void FormQtr_HelpButtonClicked(object sender, System.ComponentModel.CancelEventArgs e)
		{
			string topic = diz.TrMsg("_Comando_Quota_tracciato_cdqtr_.htm");
			string path = Quatania.ProjectManager.CDProjectManager.Utils().GetCDPath() + @"\Help\CDHelp.chm";
			Help.ShowHelp(this, path, topic);
		}		
		
		/// <summary>
		/// Depth-first over the control tree, replacing every control's Text, containers included,
		/// with its translation. Tree node texts are translated separately when the nodes are
		/// built.
		/// </summary>
		void Traduci(Control control)
		{
		  foreach (Control c in control.Controls)
		  {	          	
		  	c.Text = diz.TrMsg(c.Text);
            Traduci(c);
		  }
		}		
		
		/// <summary>
		/// The dialog opens at the screen position of the new-style button. On OK the style is
		/// written under the new name, added to the list and made current.
		/// </summary>
		void Tsb_new_Click(object sender, EventArgs e)
		{
			//apri finestra per chiedere anche importazione da stile corrente
			FormAskNew newStiliDlg = new FormAskNew(this.qtman.StiliSRT, diz);
			newStiliDlg.StartPosition = FormStartPosition.Manual;
			Point pt = ts_up.PointToScreen(tsb_new.Bounds.Location);
			newStiliDlg.Location = pt;

			if (newStiliDlg.ShowDialog() == DialogResult.OK)
			{
				this.qtman.ScriviStile(newStiliDlg.GetStile());
				tscb_stili.Items.Add(newStiliDlg.GetStile());
				// In a DropDownList combo, setting Text to a listed item selects it. This raises
				// Tscb_stili_SelectedIndexChanged, which saves the previous style and reads the
				// new one.
				tscb_stili.Text = newStiliDlg.GetStile();
			}
		}
		
		/// <summary>
		/// The order of steps matters. First the tree checks are copied into qtman, then the data
		/// is saved under the previous name (LastSelectedSRT), and only then is the new style read.
		/// If the general fields do not parse, the combo is set back to the previous name so the
		/// invalid input stays on screen.
		/// </summary>
		void Tscb_stili_SelectedIndexChanged(object sender, EventArgs e)
		{
			//utility
			if (linetypes == null)
				return;
			
			updateElementsFromCheck();
			if (SalvaSRT(this.qtman.Settings.LastSelectedSRT) == 0)//salva lo stile precedentemente modificato
			{	
				tscb_stili.Text = this.qtman.Settings.LastSelectedSRT;				
				return;
			}
			// Moving to the first tab runs Tc_qtr_SelectedIndexChanged, which resizes the form and
			// refreshes the numbering boxes before the new style is loaded.
			tc_qtr.SelectedIndex = 0;
				
			// LeggiStile returning more than 0 means the read succeeded; only then are
			// LastSelectedSRT and the three tabs updated.
			if (this.qtman.LeggiStile(tscb_stili.Text, trac) > 0)//leggi il nuovo stile selezionato
			{
				this.qtman.Settings.LastSelectedSRT = tscb_stili.Text;
				InitTabGenerale();
				InitTabPolasse();
				InitTabElementiTracciato();
			}			
		}
		
		/// <summary>
		/// The TreeView moves its selection before KeyUp, so SelectedNode is already the newly
		/// reached node. For a parent with children, its first child is highlighted instead,
		/// matching the panel that Tv_eltrac_AfterSelect shows.
		/// </summary>
		void Tv_eltrac_KeyUp(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down)
			{
				foreach (TreeNode n in tv_eltrac.Nodes)
				{
					n.BackColor = Color.White;
					foreach (TreeNode nc in n.Nodes)
						nc.BackColor = Color.White;
				}
				
				if (tv_eltrac.SelectedNode.Parent == null)
				{
					if (tv_eltrac.SelectedNode.Nodes.Count > 0)
						tv_eltrac.SelectedNode.Nodes[0].BackColor = TreeNodeSelColor;
				}
				else
					tv_eltrac.SelectedNode.BackColor = TreeNodeSelColor;
				
				// ALTIMETRIA has no children, so its highlight is set on the node itself here.
				if (tv_eltrac.SelectedNode == nodeAlt)
					tv_eltrac.SelectedNode.BackColor = TreeNodeSelColor;
			}
		}
		
		/// <summary>
		/// Clicking a parent highlights nothing here; Tv_eltrac_AfterSelect then highlights that
		/// parent's first child.
		/// </summary>
		void Tv_eltrac_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)//imposta lo stile di selezione
		{
			foreach (TreeNode n in tv_eltrac.Nodes)
			{
				n.BackColor = Color.White;
				foreach (TreeNode nc in n.Nodes)
					nc.BackColor = Color.White;
			}
			
			if (e.Node.Parent != null)//se è padre dò la precedenza ai figli, hanno priorità
				e.Node.BackColor = TreeNodeSelColor;
			
			if (e.Node == nodeAlt)
				e.Node.BackColor = TreeNodeSelColor;
		}
		
		/// <summary>
		/// Maps the selected node to a UC_ElementData.ELEMENT value and rebuilds the right-hand
		/// panel. A parent opens the panel of its first child and highlights that child; children
		/// are matched by the keys given in InitTabElementiTracciato. A node that matches nothing
		/// leaves the panel empty.
		/// </summary>
		void Tv_eltrac_AfterSelect(object sender, TreeViewEventArgs e)
		{
			this.sc_el_trac.Panel2.Controls.Clear();
			
			UC_ElementData uc = null;
			
			//padri
			if (e.Node == nodeRet){
				nodeRet.Nodes[0].BackColor = TreeNodeSelColor;
				uc = new UC_ElementData(UC_ElementData.ELEMENT.RET_DIS, qtman, diz, linetypes);
			}
			else if (e.Node == nodeArc){
				nodeArc.Nodes[0].BackColor = TreeNodeSelColor;
				uc = new UC_ElementData(UC_ElementData.ELEMENT.ARC_CENTRO, qtman, diz, linetypes);
			}
			else if (e.Node == nodeClo){
				nodeClo.Nodes[0].BackColor = TreeNodeSelColor;
				uc = new UC_ElementData(UC_ElementData.ELEMENT.CLO_YM, qtman, diz, linetypes);
			}
			else if (e.Node == nodePar){
				nodePar.Nodes[0].BackColor = TreeNodeSelColor;
				uc = new UC_ElementData(UC_ElementData.ELEMENT.PAR_YM, qtman, diz, linetypes);
			}//altri
			else if (e.Node == nodeAllTr)
				uc = new UC_ElementData(UC_ElementData.ELEMENT.ALLTR, qtman, diz, linetypes);
			
			//figli
			else if (e.Node == nodeRet.Nodes["ret_dis"])
				uc = new UC_ElementData(UC_ElementData.ELEMENT.RET_DIS, qtman, diz, linetypes);
			else if (e.Node == nodeRet.Nodes["ret_tab"])
				uc = new UC_ElementData(UC_ElementData.ELEMENT.RET_TAB, qtman, diz, linetypes);
			else if (e.Node == nodeArc.Nodes["arc_centro"])
				uc = new UC_ElementData(UC_ElementData.ELEMENT.ARC_CENTRO, qtman, diz, linetypes);
			else if (e.Node == nodeArc.Nodes["arc_raggio"])
				uc = new UC_ElementData(UC_ElementData.ELEMENT.ARC_RAGGIO, qtman, diz, linetypes);
			else if (e.Node == nodeArc.Nodes["arc_tangenti"])
				uc = new UC_ElementData(UC_ElementData.ELEMENT.ARC_TANGENTI, qtman, diz, linetypes);
			else if (e.Node == nodeArc.Nodes["arc_dis"])
				uc = new UC_ElementData(UC_ElementData.ELEMENT.ARC_DIS, qtman, diz, linetypes);
			else if (e.Node == nodeArc.Nodes["arc_tab"])
				uc = new UC_ElementData(UC_ElementData.ELEMENT.ARC_TAB, qtman, diz, linetypes);
			else if (e.Node == nodeClo.Nodes["clo_ym"])
				uc = new UC_ElementData(UC_ElementData.ELEMENT.CLO_YM, qtman, diz, linetypes);
			else if (e.Node == nodeClo.Nodes["clo_tangenti"])
				uc = new UC_ElementData(UC_ElementData.ELEMENT.CLO_TANGENTI, qtman, diz, linetypes);
			else if (e.Node == nodeClo.Nodes["clo_dis"])
				uc = new UC_ElementData(UC_ElementData.ELEMENT.CLO_DIS, qtman, diz, linetypes);
			else if (e.Node == nodeClo.Nodes["clo_tab"])
				uc = new UC_ElementData(UC_ElementData.ELEMENT.CLO_TAB, qtman, diz, linetypes);
			else if (e.Node == nodePar.Nodes["par_ym"])
				uc = new UC_ElementData(UC_ElementData.ELEMENT.PAR_YM, qtman, diz, linetypes);
			else if (e.Node == nodePar.Nodes["par_tangenti"])
				uc = new UC_ElementData(UC_ElementData.ELEMENT.PAR_TANGENTI, qtman, diz, linetypes);
			else if (e.Node == nodePar.Nodes["par_dis"])
				uc = new UC_ElementData(UC_ElementData.ELEMENT.PAR_DIS, qtman, diz, linetypes);
			else if (e.Node == nodePar.Nodes["par_tab"])
				uc = new UC_ElementData(UC_ElementData.ELEMENT.PAR_TAB, qtman, diz, linetypes);
			
			//altimetria
			else if (e.Node == nodeAlt)
				uc = new UC_ElementData(UC_ElementData.ELEMENT.ALT, qtman, diz, layerProfilo);
			
			// Init runs only after the control is docked and added to the panel.
			if (uc != null)
			{
				uc.Dock = DockStyle.Fill;
				this.sc_el_trac.Panel2.Controls.Add(uc);
				uc.Init();
			}
		}
		
		/// <summary>
		/// After cascading the check, the selection moves to the node, or to a parent's first
		/// child, which raises AfterSelect and shows that node's panel.
		/// </summary>
		void Tv_eltrac_AfterCheck(object sender, TreeViewEventArgs e)
		{
			if (noCheckEvent)
				return;
			manageElementsChecks(e.Node);
			if (e.Node.Parent != null)
				tv_eltrac.SelectedNode = e.Node;
			else
			{
				if (e.Node.Nodes.Count > 0)
					tv_eltrac.SelectedNode = e.Node.Nodes[0];
				else
					tv_eltrac.SelectedNode = e.Node;
			}
		}
		
		/// <summary>
		/// Converts every tree check into a 1/0 flag on qtman. The string keys must match those
		/// used in InitTabElementiTracciato, because Nodes[key] returns null for an unknown key and
		/// the .Checked access then throws.
		/// </summary>
		void updateElementsFromCheck()
		{
			//padri
			qtman.Tr.el_rettifilo = (nodeRet.Checked)?1:0;
			qtman.Tr.el_arco = (nodeArc.Checked)?1:0;
			qtman.Tr.el_clotoide = (nodeClo.Checked)?1:0;
			qtman.Tr.el_parabola = (nodePar.Checked)?1:0;
			qtman.Tr.el_altimetria = (nodeAlt.Checked)?1:0;
			qtman.Tr.el_intero_tracciato = (nodeAllTr.Checked)?1:0;
			
			qtman.Ret.d_dis = (nodeRet.Nodes["ret_dis"].Checked)?1:0;
			qtman.Ret.t_tab = (nodeRet.Nodes["ret_tab"].Checked)?1:0;
			
			qtman.Arc.c_qc = (nodeArc.Nodes["arc_centro"].Checked)?1:0;
			qtman.Arc.r_drag = (nodeArc.Nodes["arc_raggio"].Checked)?1:0;
			qtman.Arc.t_dtang = (nodeArc.Nodes["arc_tangenti"].Checked)?1:0;
			qtman.Arc.dis = (nodeArc.Nodes["arc_dis"].Checked)?1:0;
			qtman.Arc.tab = (nodeArc.Nodes["arc_tab"].Checked)?1:0;
			
			qtman.Clo.ym_disegna = (nodeClo.Nodes["clo_ym"].Checked)?1:0;
			qtman.Clo.tg_disegna = (nodeClo.Nodes["clo_tangenti"].Checked)?1:0;
			qtman.Clo.qt_q = (nodeClo.Nodes["clo_dis"].Checked)?1:0;
			qtman.Clo.qt_tab = (nodeClo.Nodes["clo_tab"].Checked)?1:0;
			
			qtman.Par.ym_disegna = (nodePar.Nodes["par_ym"].Checked)?1:0;
			qtman.Par.tg_disegna = (nodePar.Nodes["par_tangenti"].Checked)?1:0;
			qtman.Par.qt_q = (nodePar.Nodes["par_dis"].Checked)?1:0;
			qtman.Par.qt_tab = (nodePar.Nodes["par_tab"].Checked)?1:0;
		}

		/// <summary>
		/// Because noCheckEvent is set, the Checked changes made here raise AfterCheck but
		/// Tv_eltrac_AfterCheck returns at once, so the cascade does not recurse.
		/// </summary>
		void manageElementsChecks(TreeNode node)
		{
			noCheckEvent = true;
			if (node.Parent == null)//padre
			{
				foreach (TreeNode nc in node.Nodes)
					nc.Checked = node.Checked;//tutti i figli uguali al padre	
			}
			else if (node.Parent != null)//figlio
			{
				if (node.Checked == true)
					node.Parent.Checked = true;//padre sempre a true se figlio a true
				
				// Counts the checked siblings, this node included. Example: ARCHI with only Centro
				// checked; unchecking Centro gives a count of 0, so ARCHI is unchecked too.
				int parentIsZero = 0;
				foreach (TreeNode nt in node.Parent.Nodes)
				{
					if (nt.Checked)
						parentIsZero++;
				}
				if (parentIsZero == 0)
					node.Parent.Checked = false;//padre solo se tutti i figli sono uguali a false
			}
			
			noCheckEvent = false;
		}
		
		/// <summary>
		/// Runs on any key release, not only arrow keys. It highlights the selected node and forces
		/// QUOTA to checked. Tv_polasse_AfterCheck still runs for that change and swaps the panel
		/// below to the QUOTA details.
		/// </summary>
		void Tv_Polasse_KeyUp(object sender, KeyEventArgs e)
		{
			foreach (TreeNode n in tv_polasse.Nodes)
				n.BackColor = Color.White;
			tv_polasse.SelectedNode.BackColor = TreeNodeSelColor;
			
			// Not a user check: the QUOTA sub-flags keep their values, as in InitTabPolasse.
			noCheckEvent = true;
			tv_polasse.Nodes[2].Checked = true;//quota
			noCheckEvent = false;
		}
		
		void Tv_polasse_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)//imposta lo stile di selezione
		{
			foreach (TreeNode n in tv_polasse.Nodes)
				n.BackColor = Color.White;
			
			e.Node.BackColor = TreeNodeSelColor;
		}		
		
		void Tv_polasse_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
		{
		}
		
		/// <summary>
		/// Runs even when noCheckEvent is set. In that case only the VERTICI flag or the TANGENTI
		/// drawing flag is written; a user check also copies its state into the node's sub-flags.
		/// QUOTA has no flag of its own, so its state exists only through its four sub-flags. The
		/// panel is then rebuilt for the node so its options show the new values.
		/// </summary>
		void Tv_polasse_AfterCheck(object sender, TreeViewEventArgs e)
		{
			UC_ElementData.ELEMENT enumEl = UC_ElementData.ELEMENT.PA_VERTICI;
			
			if (e.Node == tv_polasse.Nodes[0])
				qtman.Tr.pa_vert_quotav = (e.Node.Checked)?1:0;			
			else if (e.Node == tv_polasse.Nodes[1])
			{
				qtman.Tr.pa_tg_disegna = (e.Node.Checked)?1:0;
				if (!noCheckEvent)
					qtman.Tr.pa_tg_punti_tan=qtman.Tr.pa_tg_quota_prog=qtman.Tr.pa_tg_disegna;
				enumEl = UC_ElementData.ELEMENT.PA_TANGENTI;
			}
			else if (e.Node == tv_polasse.Nodes[2])
			{
				int quota = (e.Node.Checked)?1:0;
				if (!noCheckEvent)
					qtman.Tr.pa_quota_ang_vert=qtman.Tr.pa_quota_dist_vert=qtman.Tr.pa_quota_rettifili=qtman.Tr.pa_quota_tangenti=quota;
				enumEl = UC_ElementData.ELEMENT.PA_QUOTA;
			}
			
			sc_polasse.Panel2.Controls.Clear();
			UC_ElementData uc = new UC_ElementData(enumEl, qtman, diz, linetypes);
			uc.Dock = DockStyle.Fill;
			this.sc_polasse.Panel2.Controls.Add(uc);
			uc.Init();
		}
		
		/// <summary>
		/// Nodes are identified by position: index 0 is VERTICI, index 1 is TANGENTI, and every
		/// other index is QUOTA, so the NONE default is always overwritten.
		/// </summary>
		void Tv_polasse_AfterSelect(object sender, TreeViewEventArgs e)
		{
			if (e.Node == null)
				return;
			
			UC_ElementData.ELEMENT enumEl = UC_ElementData.ELEMENT.NONE;
			
			if (e.Node.Index == 0) enumEl = UC_ElementData.ELEMENT.PA_VERTICI;
			else if (e.Node.Index == 1) enumEl = UC_ElementData.ELEMENT.PA_TANGENTI;
			else enumEl = UC_ElementData.ELEMENT.PA_QUOTA;
			
			sc_polasse.Panel2.Controls.Clear();
			UC_ElementData uc = new UC_ElementData(enumEl, qtman, diz, linetypes);
			uc.Dock = DockStyle.Fill;
			this.sc_polasse.Panel2.Controls.Add(uc);
			uc.Init();
		}

		/// <summary>
		/// Tabs 0 and 1 use a width of 340 and the elements tab uses 500.
		/// </summary>
		void Tc_qtr_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (tc_qtr.SelectedIndex < 2)
				Width=340;//ridimensiona finestra
			else
				Width=500;
			
			if (lastTabIndex == 0)//siamo sul primo tabpage
			{
				int ret = 0;
				// If the text does not parse, TryParse sets ret to 0, so non-numeric numbering
				// text is stored as 0.
				int.TryParse(tb_ni_vx.Text, out ret);
				this.qtman.NI_vx_polasse = ret;
				int.TryParse(tb_ni_cen.Text, out ret);
				this.qtman.NI_Arc_Cen = ret;
				
				if (tc_qtr.SelectedIndex == 1){
					// The handlers are called directly rather than by selecting the node. If node
					// 0 is already selected, no AfterSelect event would be raised and the VERTICI
					// panel would not appear.
					Tv_polasse_NodeMouseClick(tv_polasse, new TreeNodeMouseClickEventArgs(tv_polasse.Nodes[0], MouseButtons.Left, 1, 0, 0));
					Tv_polasse_AfterSelect(tv_polasse, new TreeViewEventArgs(tv_polasse.Nodes[0]));
				}
				else if (tc_qtr.SelectedIndex == 2)
				{
					Tv_eltrac_NodeMouseClick(tv_eltrac, new TreeNodeMouseClickEventArgs(nodeRet, MouseButtons.Left, 1, 0, 0));
				}
			}
			
			// On returning to tab 0 the text boxes show the stored values; on entering tab 2 the
			// first RETTIFILI child is highlighted.
			if (tc_qtr.SelectedIndex == 0)
			{
				tb_ni_vx.Text = this.qtman.NI_vx_polasse.ToString();
				tb_ni_cen.Text = this.qtman.NI_Arc_Cen.ToString();
			}
			else if (tc_qtr.SelectedIndex == 2)
				Tv_eltrac_NodeMouseClick(this,new TreeNodeMouseClickEventArgs(nodeRet.Nodes[0], MouseButtons.Left, 1,0,0));
			
			lastTabIndex = tc_qtr.SelectedIndex;
		}
		
		/// <summary>
		/// Both Yes ("Salva ed Esci") and OK ("Quota") save. Cancel skips saving, and a modal
		/// dialog closed from its title bar also reports Cancel.
		/// </summary>
		void FormQtr_FormClosing(object sender, FormClosingEventArgs e)//salva il settaggio corrente
		{
			if (DialogResult != DialogResult.Cancel)
			{
				updateElementsFromCheck();
				
				//salva stile corrente
				if (SalvaSRT(this.tscb_stili.Text) == 0)
				{
					// Keeps the dialog open so the user can correct the values that SalvaSRT
					// reported as invalid.
					e.Cancel = true;
					return;
				}
				this.qtman.Settings.LastSelectedSRT = tscb_stili.Text;//rilegge il testo (nel caso sia stato editabile potrebbe essere stato cambiato senza cambio selezione)
				this.qtman.SaveSettings();
				
				// Captured for GetDimStyle only after the style was saved successfully.
				dimCurrent = cb_dimstyles.Text;
				
				int ret = 0;
				// The boxes are read only while tab 0 is shown; otherwise
				// Tc_qtr_SelectedIndexChanged already stored them when tab 0 was left.
				if (tc_qtr.SelectedIndex == 0) {
				int.TryParse(tb_ni_vx.Text, out ret);
				this.qtman.NI_vx_polasse = ret;
				int.TryParse(tb_ni_cen.Text, out ret);
				this.qtman.NI_Arc_Cen = ret; }
				this.qtman.NI_Restart = (ck_restartNum.Checked)?1:0;
				
				// Copies the VERTICI and TANGENTI checks into qtman.Tr again after the style has
				// been written; Tv_polasse_AfterCheck already keeps these two flags in step with
				// the tree.
				qtman.Tr.pa_vert_quotav = (tv_polasse.Nodes[0].Checked)?1:0;
				qtman.Tr.pa_tg_disegna = (tv_polasse.Nodes[1].Checked)?1:0;
			}
		}
		
		/// <summary>
		/// Returns 1 on success or 0 if any numeric field fails to parse. Each valid field is still
		/// copied into tr, but the style is written only when every field is valid. Parsing follows
		/// the current culture, so under a comma-decimal culture "2,5" is read as 2.5.
		/// </summary>
		int SalvaSRT(string stile)
		{
			double valore = 0;
			int decimali = 0;
			bool correct = true;
			
			TR_MGD tr = qtman.Tr;
			
			tr.layer = cb_layers.Text;
				
			if (!double.TryParse(tb_htab.Text, out valore))
				correct = false;
			else
				tr.h_testi_tab = valore;
			
			if (!double.TryParse(tb_htra.Text, out valore))
				correct = false;
			else
				tr.h_testi_tr = valore;
			
			if (!double.TryParse(tb_hsim.Text, out valore))
				correct = false;
			else
				tr.h_sim = valore;
			
			if(!int.TryParse(tb_numdec.Text, out decimali))
				correct = false;
			else
				tr.decimali = decimali;
				
			// The index into cb_tipoprog's items: 0 selects the plain "1234.25" format and 1 the
			// "Km 1+234.25" format.
			tr.tipo_prog = cb_tipoprog.SelectedIndex;
			tr.tab_su_dis = (ck_tab_affiancate.Checked)?1:0;
			tr.tab_su_punto = (ck_tab_punto.Checked)?1:0;
			tr.solid_tab = (ck_fill_tab.Checked)?1:0;
			
			if (!correct)
			{
				MessageBox.Show(null, diz.TrMsg("Dati Generali: ci sono valori non validi!"),"CIVIL Design");
				return 0;
			}
			
			// The name is the previously selected style during a style switch, or the combo text
			// when the form closes.
			qtman.Tr = tr;
			qtman.ScriviStile(stile);
			
			return 1;
		}

		void FormQtr_Load(object sender, EventArgs e)
		{		
			if (this.qtman.LeggiStile(this.qtman.Settings.LastSelectedSRT, trac) == 0)//leggi ultimo stile corrente
			{		
				MessageBox.Show(null, diz.TrMsg("Problemi durante la lettura dello stile ") + qtman.Settings.LastSelectedSRT, "CIVIL Design");
				this.Close();
			}

			InitForm();
		}

		/// <summary>
		/// The style names and text are set before linetypes is loaded, so the selection change
		/// this raises is ignored. The tab builders run last because their detail panels need
		/// linetypes and layerProfilo.
		/// </summary>
		public void InitForm()
		{
			foreach (string s in qtman.StiliSRT)
			{
				tscb_stili.Items.Add(s);
			}
			tscb_stili.Text = qtman.Settings.LastSelectedSRT;
			
			//titolo form: tracciato
			DatoMgd dm = new DatoMgd(22400);//22300:utenti2, 22400:utenti3
			trac.getDato(dm);
			this.tsl_tracciato.Text = diz.TrMsg("Tracciato:   ") + dm.stringa;
			
			tc_qtr.SelectedTab = tp_generale;
			
			linetypes = new List<string>();
			utility.LoadLineTypes(ref linetypes);
			
			layerProfilo = new List<string>();
			utility.LoadLayerProfilo(ref layerProfilo, trac.getCartiglioProfilo());

			InitTabGenerale();
			InitTabPolasse();
			InitTabElementiTracciato();
			
			// Growing the height by one pixel raises a resize of the form after the tabs are
			// filled.
			System.Drawing.Size sz = this.Size;
			sz.Height+=1;
			this.Size = sz;
		}
		
		/// <summary>
		/// Layers and dimension styles are loaded only on the first call. The layer combo is
		/// editable and accepts any name, while the dimension style combo selects only a listed
		/// name. cb_tipoprog is refilled on each call, so tipo_prog must be -1, 0 or 1; any other
		/// value makes SelectedIndex throw.
		/// </summary>
		void InitTabGenerale()
		{
			//layers
			if (layers == null)
			{
				layers = new List<string>();
				utility.LoadLayers(ref layers);
				cb_layers.DataSource = layers;
			}
			cb_layers.Text = qtman.Tr.layer;
			
			//stili di quotatura
			if (dimStyles == null)
			{
				dimStyles = new List<string>();
				utility.LoadDimStyles(ref dimStyles, ref dimCurrent);
				cb_dimstyles.DataSource = dimStyles;
				if (dimCurrent != "")
					cb_dimstyles.Text = dimCurrent;
			}
			
			tb_htab.Text = qtman.Tr.h_testi_tab.ToString();
			tb_htra.Text = qtman.Tr.h_testi_tr.ToString();
			tb_hsim.Text = qtman.Tr.h_sim.ToString();
			tb_numdec.Text = qtman.Tr.decimali.ToString();
			cb_tipoprog.Items.Clear();
			cb_tipoprog.Items.Add("1234.25");
			cb_tipoprog.Items.Add("Km 1+234.25");
			cb_tipoprog.SelectedIndex = qtman.Tr.tipo_prog;
			
			// Any non-zero flag counts as checked.
			ck_tab_affiancate.Checked = (qtman.Tr.tab_su_dis==0)?false:true;
			ck_tab_punto.Checked = (qtman.Tr.tab_su_punto==0)?false:true;
			ck_fill_tab.Checked = (qtman.Tr.solid_tab==0)?false:true;
			
			//numerazioni
			tb_ni_vx.Text = qtman.NI_vx_polasse.ToString();
			tb_ni_cen.Text = qtman.NI_Arc_Cen.ToString();
			ck_restartNum.Checked = (qtman.NI_Restart==0)?false:true;
		}
		
		/// <summary>
		/// Builds exactly three nodes in a fixed order, and the polyline handlers rely on those
		/// positions. QUOTA is checked when any of its four sub-flags equals 1; for example, only
		/// pa_quota_tangenti = 1 is enough. Here only the value 1 counts as checked.
		/// </summary>
		void InitTabPolasse()
		{
			noCheckEvent = true;
			tv_polasse.Nodes.Clear();
			tv_polasse.Nodes.Add("vertici", diz.TrMsg("VERTICI"));
			tv_polasse.Nodes.Add("tangenti", diz.TrMsg("TANGENTI"));
			tv_polasse.Nodes.Add("quota", diz.TrMsg("QUOTA"));
			
			//checkbox
			tv_polasse.Nodes[0].Checked = (qtman.Tr.pa_vert_quotav==1)?true:false;
			tv_polasse.Nodes[1].Checked = (qtman.Tr.pa_tg_disegna==1)?true:false;
			int quotaCheck = 0;
			if (qtman.Tr.pa_quota_ang_vert == 1 ||//padre deve avere una check se almeno uno dei figli è check
			    qtman.Tr.pa_quota_dist_vert == 1 ||
			    qtman.Tr.pa_quota_rettifili == 1 ||
			    qtman.Tr.pa_quota_tangenti == 1)
				quotaCheck = 1;
			tv_polasse.Nodes[2].Checked = (quotaCheck==1)?true:false;
			
			//selected
			tv_polasse.Nodes[0].BackColor = TreeNodeSelColor;//azzurrino
			
			//init dati di selectednode
			sc_polasse.Panel2.Controls.Clear();
			// Shows the VERTICI panel to match node 0, which is highlighted above.
			UC_ElementData uc = new UC_ElementData(UC_ElementData.ELEMENT.PA_VERTICI, qtman, diz, linetypes);
			uc.Dock = DockStyle.Fill;
			this.sc_polasse.Panel2.Controls.Add(uc);
			uc.Init();
			
			noCheckEvent = false;
		}
		
		/// <summary>
		/// Rebuilds the elements tree: six top-level nodes in red, with child keys that
		/// updateElementsFromCheck and Tv_eltrac_AfterSelect look up by name. Parents are assigned
		/// before children, so each child ends with its own stored flag even if
		/// Tv_eltrac_AfterCheck cascades a parent's state to its children.
		/// </summary>
		void InitTabElementiTracciato()
		{
			this.tv_eltrac.Nodes.Clear();
			//padri
			nodeRet = this.tv_eltrac.Nodes.Add("rettifili", diz.TrMsg("RETTIFILI"));
			nodeRet.ForeColor = Color.Red;
			nodeArc = this.tv_eltrac.Nodes.Add("archi", diz.TrMsg("ARCHI"));
			nodeArc.ForeColor = Color.Red;
			nodeClo = this.tv_eltrac.Nodes.Add("clotoidi", diz.TrMsg("CLOTOIDI"));
			nodeClo.ForeColor = Color.Red;
			nodePar = this.tv_eltrac.Nodes.Add("parabole", diz.TrMsg("PARABOLE CUBICHE"));
			nodePar.ForeColor = Color.Red;
			nodeAlt = this.tv_eltrac.Nodes.Add("altimetria", diz.TrMsg("ALTIMETRIA"));
			nodeAlt.ForeColor = Color.Red;
			nodeAllTr = this.tv_eltrac.Nodes.Add("alltr", diz.TrMsg("INTERO TRACCIATO"));
			nodeAllTr.ForeColor = Color.Red;
			
			//figli
			nodeRet.Nodes.Add("ret_dis", diz.TrMsg("Quota su disegno"));
			nodeRet.Nodes.Add("ret_tab", diz.TrMsg("Quota su tabella"));
			
			nodeArc.Nodes.Add("arc_centro", diz.TrMsg("Centro"));
			nodeArc.Nodes.Add("arc_raggio", diz.TrMsg("Raggio"));
			nodeArc.Nodes.Add("arc_tangenti", diz.TrMsg("Tangenti"));
			nodeArc.Nodes.Add("arc_dis", diz.TrMsg("Quota su disegno"));
			nodeArc.Nodes.Add("arc_tab", diz.TrMsg("Quota su tabella"));
			
			nodeClo.Nodes.Add("clo_ym", diz.TrMsg("Ym"));
			nodeClo.Nodes.Add("clo_tangenti", diz.TrMsg("Tangenti"));
			nodeClo.Nodes.Add("clo_dis", diz.TrMsg("Quota su disegno"));
			nodeClo.Nodes.Add("clo_tab", diz.TrMsg("Quota su tabella"));
			
			nodePar.Nodes.Add("par_ym", diz.TrMsg("Ym"));
			nodePar.Nodes.Add("par_tangenti", diz.TrMsg("Tangenti"));
			nodePar.Nodes.Add("par_dis", diz.TrMsg("Quota su disegno"));
			nodePar.Nodes.Add("par_tab", diz.TrMsg("Quota su tabella"));
			
			this.tv_eltrac.ExpandAll();
			
			//padri
			nodeRet.Checked = (qtman.Tr.el_rettifilo==0)?false:true;
			nodeArc.Checked = (qtman.Tr.el_arco==0)?false:true;
			nodeClo.Checked = (qtman.Tr.el_clotoide==0)?false:true;
			nodePar.Checked = (qtman.Tr.el_parabola==0)?false:true;
			nodeAlt.Checked = (qtman.Tr.el_altimetria==0)?false:true;
			nodeAllTr.Checked = (qtman.Tr.el_intero_tracciato==0)?false:true;
			
			//figli
			nodeRet.Nodes["ret_dis"].Checked = (qtman.Ret.d_dis==0)?false:true;
			nodeRet.Nodes["ret_tab"].Checked = (qtman.Ret.t_tab==0)?false:true;
			
			nodeArc.Nodes["arc_centro"].Checked = (qtman.Arc.c_qc==0)?false:true;
			nodeArc.Nodes["arc_raggio"].Checked = (qtman.Arc.r_drag==0)?false:true;
			nodeArc.Nodes["arc_tangenti"].Checked = (qtman.Arc.t_dtang==0)?false:true;
			nodeArc.Nodes["arc_dis"].Checked = (qtman.Arc.dis==0)?false:true;
			nodeArc.Nodes["arc_tab"].Checked = (qtman.Arc.tab==0)?false:true;
			
			nodeClo.Nodes["clo_ym"].Checked = (qtman.Clo.ym_disegna==0)?false:true;
			nodeClo.Nodes["clo_tangenti"].Checked = (qtman.Clo.tg_disegna==0)?false:true;
			nodeClo.Nodes["clo_dis"].Checked = (qtman.Clo.qt_q==0)?false:true;
			nodeClo.Nodes["clo_tab"].Checked = (qtman.Clo.qt_tab==0)?false:true;
			
			nodePar.Nodes["par_ym"].Checked = (qtman.Par.ym_disegna==0)?false:true;
			nodePar.Nodes["par_tangenti"].Checked = (qtman.Par.tg_disegna==0)?false:true;
			nodePar.Nodes["par_dis"].Checked = (qtman.Par.qt_q==0)?false:true;
			nodePar.Nodes["par_tab"].Checked = (qtman.Par.qt_tab==0)?false:true;
			
			//init dati di selectednode
			tv_eltrac.SelectedNode = nodeRet.Nodes["ret_dis"];//seleziona node e colore di selezione
			nodeRet.Nodes["ret_dis"].BackColor = Color.FromArgb(180,226,255);//azzurrino
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		void InitializeComponent()
		{
			this.sc_1 = new System.Windows.Forms.SplitContainer();
			this.ts_up = new System.Windows.Forms.ToolStrip();
			this.tsl_stili = new System.Windows.Forms.ToolStripLabel();
			this.tscb_stili = new System.Windows.Forms.ToolStripComboBox();
			this.tsb_new = new System.Windows.Forms.ToolStripButton();
			this.tsl_tracciato = new System.Windows.Forms.ToolStripLabel();
			this.sc_2 = new System.Windows.Forms.SplitContainer();
			this.tc_qtr = new System.Windows.Forms.TabControl();
			this.tp_generale = new System.Windows.Forms.TabPage();
			this.gb_numerazione = new System.Windows.Forms.GroupBox();
			this.ck_restartNum = new System.Windows.Forms.CheckBox();
			this.label7 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.tb_ni_cen = new System.Windows.Forms.TextBox();
			this.tb_ni_vx = new System.Windows.Forms.TextBox();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.ck_tab_punto = new System.Windows.Forms.CheckBox();
			this.ck_fill_tab = new System.Windows.Forms.CheckBox();
			this.ck_tab_affiancate = new System.Windows.Forms.CheckBox();
			this.cb_tipoprog = new System.Windows.Forms.ComboBox();
			this.tb_numdec = new System.Windows.Forms.TextBox();
			this.label5 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.tb_hsim = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.tb_htra = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.tb_htab = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.cb_dimstyles = new System.Windows.Forms.ComboBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.cb_layers = new System.Windows.Forms.ComboBox();
			this.tp_polasse = new System.Windows.Forms.TabPage();
			this.sc_polasse = new System.Windows.Forms.SplitContainer();
			this.tv_polasse = new System.Windows.Forms.TreeView();
			this.tp_elementi = new System.Windows.Forms.TabPage();
			this.sc_el_trac = new System.Windows.Forms.SplitContainer();
			this.tv_eltrac = new System.Windows.Forms.TreeView();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.button1 = new System.Windows.Forms.Button();
			this.button2 = new System.Windows.Forms.Button();
			this.button3 = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.sc_1)).BeginInit();
			this.sc_1.Panel1.SuspendLayout();
			this.sc_1.Panel2.SuspendLayout();
			this.sc_1.SuspendLayout();
			this.ts_up.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.sc_2)).BeginInit();
			this.sc_2.Panel1.SuspendLayout();
			this.sc_2.Panel2.SuspendLayout();
			this.sc_2.SuspendLayout();
			this.tc_qtr.SuspendLayout();
			this.tp_generale.SuspendLayout();
			this.gb_numerazione.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.tp_polasse.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.sc_polasse)).BeginInit();
			this.sc_polasse.Panel1.SuspendLayout();
			this.sc_polasse.SuspendLayout();
			this.tp_elementi.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.sc_el_trac)).BeginInit();
			this.sc_el_trac.Panel1.SuspendLayout();
			this.sc_el_trac.SuspendLayout();
			this.tableLayoutPanel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// sc_1
			// 
			this.sc_1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.sc_1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
			this.sc_1.IsSplitterFixed = true;
			this.sc_1.Location = new System.Drawing.Point(0, 0);
			this.sc_1.Name = "sc_1";
			this.sc_1.Orientation = System.Windows.Forms.Orientation.Horizontal;
			// 
			// sc_1.Panel1
			// 
			this.sc_1.Panel1.Controls.Add(this.ts_up);
			// 
			// sc_1.Panel2
			// 
			this.sc_1.Panel2.Controls.Add(this.sc_2);
			this.sc_1.Size = new System.Drawing.Size(484, 536);
			this.sc_1.SplitterDistance = 32;
			this.sc_1.SplitterWidth = 1;
			this.sc_1.TabIndex = 0;
			// 
			// ts_up
			// 
			this.ts_up.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ts_up.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.tsl_stili,
			this.tscb_stili,
			this.tsb_new,
			this.tsl_tracciato});
			this.ts_up.Location = new System.Drawing.Point(0, 0);
			this.ts_up.Name = "ts_up";
			this.ts_up.Size = new System.Drawing.Size(484, 32);
			this.ts_up.TabIndex = 0;
			this.ts_up.Text = "toolStrip1";
			// 
			// tsl_stili
			// 
			this.tsl_stili.Name = "tsl_stili";
			this.tsl_stili.Size = new System.Drawing.Size(29, 29);
			this.tsl_stili.Text = "Stili:";
			// 
			// tscb_stili
			// 
			this.tscb_stili.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.tscb_stili.Name = "tscb_stili";
			this.tscb_stili.Size = new System.Drawing.Size(120, 32);
			// 
			// tsb_new
			// 
			this.tsb_new.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsb_new.Image = global::CDQtr.Properties.Resources._new;
			this.tsb_new.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsb_new.Name = "tsb_new";
			this.tsb_new.Size = new System.Drawing.Size(23, 29);
			this.tsb_new.Text = "Nuovo stile...";
			// 
			// tsl_tracciato
			// 
			this.tsl_tracciato.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			this.tsl_tracciato.Name = "tsl_tracciato";
			this.tsl_tracciato.Size = new System.Drawing.Size(53, 29);
			this.tsl_tracciato.Text = "tracciato";
			// 
			// sc_2
			// 
			this.sc_2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.sc_2.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
			this.sc_2.IsSplitterFixed = true;
			this.sc_2.Location = new System.Drawing.Point(0, 0);
			this.sc_2.Name = "sc_2";
			this.sc_2.Orientation = System.Windows.Forms.Orientation.Horizontal;
			// 
			// sc_2.Panel1
			// 
			this.sc_2.Panel1.Controls.Add(this.tc_qtr);
			// 
			// sc_2.Panel2
			// 
			this.sc_2.Panel2.Controls.Add(this.tableLayoutPanel1);
			this.sc_2.Panel2MinSize = 32;
			this.sc_2.Size = new System.Drawing.Size(484, 503);
			this.sc_2.SplitterDistance = 470;
			this.sc_2.SplitterWidth = 1;
			this.sc_2.TabIndex = 0;
			// 
			// tc_qtr
			// 
			this.tc_qtr.Controls.Add(this.tp_generale);
			this.tc_qtr.Controls.Add(this.tp_polasse);
			this.tc_qtr.Controls.Add(this.tp_elementi);
			this.tc_qtr.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tc_qtr.Location = new System.Drawing.Point(0, 0);
			this.tc_qtr.Name = "tc_qtr";
			this.tc_qtr.SelectedIndex = 0;
			this.tc_qtr.Size = new System.Drawing.Size(484, 470);
			this.tc_qtr.TabIndex = 0;
			// 
			// tp_generale
			// 
			this.tp_generale.Controls.Add(this.gb_numerazione);
			this.tp_generale.Controls.Add(this.groupBox3);
			this.tp_generale.Controls.Add(this.cb_tipoprog);
			this.tp_generale.Controls.Add(this.tb_numdec);
			this.tp_generale.Controls.Add(this.label5);
			this.tp_generale.Controls.Add(this.label4);
			this.tp_generale.Controls.Add(this.tb_hsim);
			this.tp_generale.Controls.Add(this.label3);
			this.tp_generale.Controls.Add(this.tb_htra);
			this.tp_generale.Controls.Add(this.label2);
			this.tp_generale.Controls.Add(this.tb_htab);
			this.tp_generale.Controls.Add(this.label1);
			this.tp_generale.Controls.Add(this.groupBox2);
			this.tp_generale.Controls.Add(this.groupBox1);
			this.tp_generale.Location = new System.Drawing.Point(4, 22);
			this.tp_generale.Name = "tp_generale";
			this.tp_generale.Padding = new System.Windows.Forms.Padding(3);
			this.tp_generale.Size = new System.Drawing.Size(476, 444);
			this.tp_generale.TabIndex = 0;
			this.tp_generale.Text = "Dati Generali";
			this.tp_generale.UseVisualStyleBackColor = true;
			// 
			// gb_numerazione
			// 
			this.gb_numerazione.Controls.Add(this.ck_restartNum);
			this.gb_numerazione.Controls.Add(this.label7);
			this.gb_numerazione.Controls.Add(this.label6);
			this.gb_numerazione.Controls.Add(this.tb_ni_cen);
			this.gb_numerazione.Controls.Add(this.tb_ni_vx);
			this.gb_numerazione.Location = new System.Drawing.Point(6, 349);
			this.gb_numerazione.Name = "gb_numerazione";
			this.gb_numerazione.Size = new System.Drawing.Size(303, 85);
			this.gb_numerazione.TabIndex = 8;
			this.gb_numerazione.TabStop = false;
			this.gb_numerazione.Text = "Numerazione";
			// 
			// ck_restartNum
			// 
			this.ck_restartNum.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.ck_restartNum.Location = new System.Drawing.Point(7, 64);
			this.ck_restartNum.Name = "ck_restartNum";
			this.ck_restartNum.Size = new System.Drawing.Size(286, 17);
			this.ck_restartNum.TabIndex = 6;
			this.ck_restartNum.Text = "Ricomincia sempre numerazione";
			this.ck_restartNum.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			this.ck_restartNum.UseVisualStyleBackColor = true;
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(7, 41);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(142, 13);
			this.label7.TabIndex = 5;
			this.label7.Text = "N° iniziale centro raggio arco";
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(7, 18);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(172, 13);
			this.label6.TabIndex = 5;
			this.label6.Text = "N° iniziale vertice poligonale d\'asse";
			// 
			// tb_ni_cen
			// 
			this.tb_ni_cen.Location = new System.Drawing.Point(197, 38);
			this.tb_ni_cen.Name = "tb_ni_cen";
			this.tb_ni_cen.Size = new System.Drawing.Size(100, 20);
			this.tb_ni_cen.TabIndex = 6;
			this.tb_ni_cen.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// tb_ni_vx
			// 
			this.tb_ni_vx.Location = new System.Drawing.Point(197, 14);
			this.tb_ni_vx.Name = "tb_ni_vx";
			this.tb_ni_vx.Size = new System.Drawing.Size(100, 20);
			this.tb_ni_vx.TabIndex = 6;
			this.tb_ni_vx.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.ck_tab_punto);
			this.groupBox3.Controls.Add(this.ck_fill_tab);
			this.groupBox3.Controls.Add(this.ck_tab_affiancate);
			this.groupBox3.Location = new System.Drawing.Point(8, 255);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(301, 86);
			this.groupBox3.TabIndex = 7;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "Tablelle";
			// 
			// ck_tab_punto
			// 
			this.ck_tab_punto.AutoSize = true;
			this.ck_tab_punto.Location = new System.Drawing.Point(6, 41);
			this.ck_tab_punto.Name = "ck_tab_punto";
			this.ck_tab_punto.Size = new System.Drawing.Size(210, 17);
			this.ck_tab_punto.TabIndex = 0;
			this.ck_tab_punto.Text = "Disegna le tabelle su punto selezionato";
			this.ck_tab_punto.UseVisualStyleBackColor = true;
			// 
			// ck_fill_tab
			// 
			this.ck_fill_tab.AutoSize = true;
			this.ck_fill_tab.Location = new System.Drawing.Point(6, 63);
			this.ck_fill_tab.Name = "ck_fill_tab";
			this.ck_fill_tab.Size = new System.Drawing.Size(190, 17);
			this.ck_fill_tab.TabIndex = 0;
			this.ck_fill_tab.Text = "Disegna il riempimento delle tabelle";
			this.ck_fill_tab.UseVisualStyleBackColor = true;
			// 
			// ck_tab_affiancate
			// 
			this.ck_tab_affiancate.AutoSize = true;
			this.ck_tab_affiancate.Location = new System.Drawing.Point(6, 19);
			this.ck_tab_affiancate.Name = "ck_tab_affiancate";
			this.ck_tab_affiancate.Size = new System.Drawing.Size(190, 17);
			this.ck_tab_affiancate.TabIndex = 0;
			this.ck_tab_affiancate.Text = "Disegna le tabelle lungo il tracciato";
			this.ck_tab_affiancate.UseVisualStyleBackColor = true;
			// 
			// cb_tipoprog
			// 
			this.cb_tipoprog.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cb_tipoprog.FormattingEnabled = true;
			this.cb_tipoprog.Location = new System.Drawing.Point(209, 229);
			this.cb_tipoprog.Name = "cb_tipoprog";
			this.cb_tipoprog.Size = new System.Drawing.Size(100, 21);
			this.cb_tipoprog.TabIndex = 2;
			// 
			// tb_numdec
			// 
			this.tb_numdec.Location = new System.Drawing.Point(210, 203);
			this.tb_numdec.Name = "tb_numdec";
			this.tb_numdec.Size = new System.Drawing.Size(100, 20);
			this.tb_numdec.TabIndex = 6;
			this.tb_numdec.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(8, 230);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(102, 13);
			this.label5.TabIndex = 5;
			this.label5.Text = "Formato progressive";
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(9, 206);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(130, 13);
			this.label4.TabIndex = 5;
			this.label4.Text = "Numero decimali in tabella";
			// 
			// tb_hsim
			// 
			this.tb_hsim.Location = new System.Drawing.Point(209, 177);
			this.tb_hsim.Name = "tb_hsim";
			this.tb_hsim.Size = new System.Drawing.Size(100, 20);
			this.tb_hsim.TabIndex = 6;
			this.tb_hsim.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(9, 180);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(132, 13);
			this.label3.TabIndex = 5;
			this.label3.Text = "Altezza simboli punto [u.d.]";
			// 
			// tb_htra
			// 
			this.tb_htra.Location = new System.Drawing.Point(210, 152);
			this.tb_htra.Name = "tb_htra";
			this.tb_htra.Size = new System.Drawing.Size(100, 20);
			this.tb_htra.TabIndex = 6;
			this.tb_htra.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(9, 155);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(148, 13);
			this.label2.TabIndex = 5;
			this.label2.Text = "Altezza testi su tracciato [u.d.]";
			// 
			// tb_htab
			// 
			this.tb_htab.Location = new System.Drawing.Point(210, 128);
			this.tb_htab.Name = "tb_htab";
			this.tb_htab.Size = new System.Drawing.Size(100, 20);
			this.tb_htab.TabIndex = 6;
			this.tb_htab.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(9, 131);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(124, 13);
			this.label1.TabIndex = 5;
			this.label1.Text = "Altezza testi tabelle [u.d.]";
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.cb_dimstyles);
			this.groupBox2.Location = new System.Drawing.Point(6, 66);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(304, 54);
			this.groupBox2.TabIndex = 4;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Stile quotatura";
			// 
			// cb_dimstyles
			// 
			this.cb_dimstyles.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cb_dimstyles.FormattingEnabled = true;
			this.cb_dimstyles.Location = new System.Drawing.Point(6, 19);
			this.cb_dimstyles.Name = "cb_dimstyles";
			this.cb_dimstyles.Size = new System.Drawing.Size(292, 21);
			this.cb_dimstyles.TabIndex = 2;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.cb_layers);
			this.groupBox1.Location = new System.Drawing.Point(6, 6);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(304, 54);
			this.groupBox1.TabIndex = 3;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Layer quotatura";
			// 
			// cb_layers
			// 
			this.cb_layers.FormattingEnabled = true;
			this.cb_layers.Location = new System.Drawing.Point(6, 21);
			this.cb_layers.Name = "cb_layers";
			this.cb_layers.Size = new System.Drawing.Size(292, 21);
			this.cb_layers.TabIndex = 2;
			// 
			// tp_polasse
			// 
			this.tp_polasse.Controls.Add(this.sc_polasse);
			this.tp_polasse.Location = new System.Drawing.Point(4, 22);
			this.tp_polasse.Name = "tp_polasse";
			this.tp_polasse.Padding = new System.Windows.Forms.Padding(3);
			this.tp_polasse.Size = new System.Drawing.Size(476, 444);
			this.tp_polasse.TabIndex = 1;
			this.tp_polasse.Text = "Poligonale d\'asse";
			this.tp_polasse.UseVisualStyleBackColor = true;
			// 
			// sc_polasse
			// 
			this.sc_polasse.Dock = System.Windows.Forms.DockStyle.Fill;
			this.sc_polasse.Location = new System.Drawing.Point(3, 3);
			this.sc_polasse.Name = "sc_polasse";
			this.sc_polasse.Orientation = System.Windows.Forms.Orientation.Horizontal;
			// 
			// sc_polasse.Panel1
			// 
			this.sc_polasse.Panel1.Controls.Add(this.tv_polasse);
			this.sc_polasse.Size = new System.Drawing.Size(470, 438);
			this.sc_polasse.SplitterDistance = 85;
			this.sc_polasse.TabIndex = 0;
			// 
			// tv_polasse
			// 
			this.tv_polasse.CheckBoxes = true;
			this.tv_polasse.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tv_polasse.Location = new System.Drawing.Point(0, 0);
			this.tv_polasse.Name = "tv_polasse";
			this.tv_polasse.Size = new System.Drawing.Size(470, 85);
			this.tv_polasse.TabIndex = 0;
			// 
			// tp_elementi
			// 
			this.tp_elementi.Controls.Add(this.sc_el_trac);
			this.tp_elementi.Location = new System.Drawing.Point(4, 22);
			this.tp_elementi.Name = "tp_elementi";
			this.tp_elementi.Padding = new System.Windows.Forms.Padding(3);
			this.tp_elementi.Size = new System.Drawing.Size(476, 444);
			this.tp_elementi.TabIndex = 2;
			this.tp_elementi.Text = "Elementi del tracciato";
			this.tp_elementi.UseVisualStyleBackColor = true;
			// 
			// sc_el_trac
			// 
			this.sc_el_trac.Dock = System.Windows.Forms.DockStyle.Fill;
			this.sc_el_trac.Location = new System.Drawing.Point(3, 3);
			this.sc_el_trac.Name = "sc_el_trac";
			// 
			// sc_el_trac.Panel1
			// 
			this.sc_el_trac.Panel1.Controls.Add(this.tv_eltrac);
			this.sc_el_trac.Size = new System.Drawing.Size(470, 438);
			this.sc_el_trac.SplitterDistance = 156;
			this.sc_el_trac.TabIndex = 0;
			// 
			// tv_eltrac
			// 
			this.tv_eltrac.CheckBoxes = true;
			this.tv_eltrac.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tv_eltrac.Location = new System.Drawing.Point(0, 0);
			this.tv_eltrac.Name = "tv_eltrac";
			this.tv_eltrac.Size = new System.Drawing.Size(156, 438);
			this.tv_eltrac.TabIndex = 0;
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.ColumnCount = 3;
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33112F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33445F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33445F));
			this.tableLayoutPanel1.Controls.Add(this.button1, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.button2, 1, 0);
			this.tableLayoutPanel1.Controls.Add(this.button3, 2, 0);
			this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 1;
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel1.Size = new System.Drawing.Size(484, 32);
			this.tableLayoutPanel1.TabIndex = 0;
			// 
			// button1
			// 
			this.button1.DialogResult = System.Windows.Forms.DialogResult.Yes;
			this.button1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.button1.Image = global::CDQtr.Properties.Resources.save;
			this.button1.Location = new System.Drawing.Point(3, 3);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(155, 26);
			this.button1.TabIndex = 0;
			this.button1.Text = "Salva ed Esci";
			this.button1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.button1.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.button1.UseVisualStyleBackColor = true;
			// 
			// button2
			// 
			this.button2.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.button2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.button2.Image = global::CDQtr.Properties.Resources.ok;
			this.button2.Location = new System.Drawing.Point(164, 3);
			this.button2.Name = "button2";
			this.button2.Size = new System.Drawing.Size(155, 26);
			this.button2.TabIndex = 1;
			this.button2.Text = "Quota";
			this.button2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.button2.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.button2.UseVisualStyleBackColor = true;
			// 
			// button3
			// 
			this.button3.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.button3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.button3.Image = global::CDQtr.Properties.Resources.cancel;
			this.button3.Location = new System.Drawing.Point(325, 3);
			this.button3.Name = "button3";
			this.button3.Size = new System.Drawing.Size(156, 26);
			this.button3.TabIndex = 2;
			this.button3.Text = "Annulla";
			this.button3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.button3.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.button3.UseVisualStyleBackColor = true;
			// 
			// FormQtr
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(484, 536);
			this.Controls.Add(this.sc_1);
			this.HelpButton = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(340, 575);
			this.Name = "FormQtr";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Quota Tracciato";
			this.sc_1.Panel1.ResumeLayout(false);
			this.sc_1.Panel1.PerformLayout();
			this.sc_1.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.sc_1)).EndInit();
			this.sc_1.ResumeLayout(false);
			this.ts_up.ResumeLayout(false);
			this.ts_up.PerformLayout();
			this.sc_2.Panel1.ResumeLayout(false);
			this.sc_2.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.sc_2)).EndInit();
			this.sc_2.ResumeLayout(false);
			this.tc_qtr.ResumeLayout(false);
			this.tp_generale.ResumeLayout(false);
			this.tp_generale.PerformLayout();
			this.gb_numerazione.ResumeLayout(false);
			this.gb_numerazione.PerformLayout();
			this.groupBox3.ResumeLayout(false);
			this.groupBox3.PerformLayout();
			this.groupBox2.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.tp_polasse.ResumeLayout(false);
			this.sc_polasse.Panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.sc_polasse)).EndInit();
			this.sc_polasse.ResumeLayout(false);
			this.tp_elementi.ResumeLayout(false);
			this.sc_el_trac.Panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.sc_el_trac)).EndInit();
			this.sc_el_trac.ResumeLayout(false);
			this.tableLayoutPanel1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
