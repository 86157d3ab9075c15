/*
 * Provides a dialog for assigning an object type, a classification element and a material to each
 * layer of 3D objects. The tree lists a root node and one node per layer. Selecting a layer fills
 * the embedded ObjDefinition editor from the first Obj3D on that layer. Before the selection moves
 * away, BeforeSelect copies the editor's choices back onto every Obj3D of the layer being left.
 * Three callbacks from the editor keep the style combo and element list in step with the
 * classification, style and object type combos.
 */
namespace CDBIMUTILS
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;

    using Quatania.CDBIM_Classifications;
    using Quatania.CDBIM_Materials;
    using Quatania.CDTranslatorMgd;
    using Quatania.ProjectManager;

    /// <summary>
    /// Nothing is written back except through treeObjs_BeforeSelect, so each edit reaches the
    /// objects only when another node is selected, including the root selection forced on an OK
    /// close.
    /// </summary>
    public class FormDefine3DObj : Form
    {
        private IDizionarioMgd diz;
        private TreeNode root;
        /// <summary>
        /// Single editor shared by all layers; its controls hold the current layer's choices until
        /// BeforeSelect copies them back.
        /// </summary>
        private ObjDefinition od;
        private Objects3D o3d;
        private CdClassificationManager clsMgr;
        private CDMaterialManager matMgr;
        private Classification currentCls;
        /// <summary>
        /// Set by OnUC_Style_Changed; SetFormClassification uses it to find an element by layer
        /// when an object has no stored element.
        /// </summary>
        private UserStyle currentStyle;
        private IContainer components;
        private SplitContainer splitContainer1;
        private SplitContainer splitContainer2;
        private TreeView treeObjs;
        private Button b_help;
        private Button b_ok;
        private Button b_cancel;
        /// <summary>
        /// Remembered combo indices, saved so a rejected classification can be rolled back and an
        /// object type switched back from 0 can restore the earlier choice.
        /// </summary>
        private int lastCB_class_index = -1;
        private int lastCB_stili_index = -1;
        /// <summary>
        /// Defaults filled by clsMgr.LoadCurrent, used when an object's own classification or style
        /// is not found.
        /// </summary>
        private string curCls = "";
        private string curStyle = "";
        /// <summary>
        /// Placeholder shown at index 0 of CB_class; BeforeSelect compares its translated text to
        /// detect "no classification".
        /// </summary>
        private string nessunaClassificazione = "--- Nessuna ---";
        private ImageList imageList1;
        private Label l_mat;

        public FormDefine3DObj(
            IDizionarioMgd _diz,
            Objects3D _o3d,
            CdClassificationManager _clsMgr,
            CDMaterialManager _matMgr)
        {
            // Must run first, because l_mat and the split containers used below are created there.
            InitializeComponent();

            this.diz = _diz;
            o3d = _o3d;
            clsMgr = _clsMgr;
            matMgr = _matMgr;
            l_mat.Visible = false;

            // definition form
            od = new ObjDefinition(diz);
            od.Dock = DockStyle.Fill;
            splitContainer2.Panel2.Controls.Add(od);

            // Wires the editor's combo change notifications to this form, so this form fills the
            // classification and style lists.
            od.GetClassNameDelegateCallback = new ObjDefinition.GetClassNameDelegate(OnUC_Class_Changed);
            od.GetStyleNameDelegateCallback = new ObjDefinition.GetStyleNameDelegate(OnUC_Style_Changed);
            od.GetObjTypeDelegateCallback = new ObjDefinition.GetObjTypeDelegate(OnUC_Obj_Changed);

            Text = diz.TrMsg("Definizione Oggetti 3D");

            InitializeTreeObj();
            od.Visible = false;
            od.CB_obj.DrawMode = od.CB_class.DrawMode = od.CB_stili.DrawMode = DrawMode.Normal;
            od.CB_obj.DisplayMember = "Value";
            od.CB_obj.ValueMember = "Key";
            // ObjTypes is bound as key/value pairs, so SelectedValue is a key, and it is cast to
            // int everywhere; key 0 means no object type and disables the classification and
            // material groups.
            od.CB_obj.DataSource = new BindingSource(o3d.ObjTypes, null);

            clsMgr.LoadCurrent(ref curCls, ref curStyle);

            // The placeholder occupies index 0, so classification n in clsMgr.Classifications ends
            // up at combo index n+1.
            od.CB_class.Items.Add(diz.TrMsg(nessunaClassificazione));
            clsMgr.Classifications.ForEach(t =>
                {
                    od.CB_class.Items.Add(t.Name);
                });

            var cats = matMgr.GetAllCategories();

            // One list group per material category, with the category name as header so materials
            // can be matched to it below.
            if (cats.Count > 0)
            {
                cats.ForEach(t =>
                    {
                        var gr = new ListViewGroup(t, HorizontalAlignment.Left);
                        od.LV_materiali.Groups.Add(gr);
                    });
            }

            matMgr.Materials.ForEach(t =>
                {
                    var lc = od.LV_materiali.Items.Add(t.Name);
                    lc.SubItems.Add(t.Descriprion);
                    lc.Tag = t;
                    // A material whose category matches no group header stays ungrouped; if
                    // several headers match, the last one wins.
                    foreach (ListViewGroup gr in od.LV_materiali.Groups)
                    {
                        if (gr.Header == t.Category)
                        {
                            lc.Group = gr;
                        }
                    }
                });

            // Width example: a 500 px class list gets columns of 100 and 390 px;
            // FormDefine3DObj_SizeChanged recomputes these widths on resize.
            od.LV_class.Columns[0].Width = 100;
            od.LV_class.Columns[1].Width = od.LV_class.Width - 110;

            od.LV_materiali.Columns[0].Width = od.LV_materiali.Width - 150;
            od.LV_materiali.Columns[1].Width = 120;

            Translate();
        }

        /// <summary>
        /// Only the title and the Cancel caption go through the dictionary; OK and "?" keep their
        /// designer text.
        /// </summary>
        private void Translate()
        {
            this.Text = diz.TrMsg(this.Text);
            b_cancel.Text = diz.TrMsg(b_cancel.Text);
        }

        /// <summary>
        /// Old indices are copied before lastCB_class_index is overwritten, so they are still
        /// available for the rollback below.
        /// </summary>
        private void OnUC_Class_Changed(string className)
        {
            int old_cls = lastCB_class_index;
            int old_sty = lastCB_stili_index;
            lastCB_class_index = od.CB_class.SelectedIndex;

            od.CB_stili.Items.Clear();
            // Index 0 is the placeholder, so the element list is emptied and no style is
            // remembered.
            if (od.CB_class.SelectedIndex == 0)
            {
                od.LV_class.Items.Clear();
                lastCB_stili_index = -1;
                return;
            }

            // Lookup by name takes the first classification with that name; if none matches, the
            // style combo stays empty.
            currentCls = clsMgr.Classifications.FirstOrDefault(t => t.Name == className);

            if (currentCls != null)
            {
                currentCls.UserStyles.ForEach(t =>
                    {
                        od.CB_stili.Items.Add(t.Name);
                    });

                od.CB_stili.SelectedIndex = -1;
                // A classification without user styles cannot be used, so the combos return to the
                // previous classification and style.
                if (currentCls.UserStyles.Count == 0)
                {
                    od.CB_class.SelectedIndex = old_cls;
                    od.CB_stili.SelectedIndex = old_sty;
                }
            }
        }

        private void OnUC_Style_Changed(string styleName)
        {
            // Styles only make sense once a classification has been resolved by
            // OnUC_Class_Changed.
            if (currentCls == null)
            {
                return;
            }

            lastCB_stili_index = od.CB_stili.SelectedIndex;

            od.LV_class.Items.Clear();
            currentStyle = currentCls.UserStyles.FirstOrDefault(t => t.Name == styleName);

            if (currentStyle != null)
            {
                currentStyle.Elements.ForEach(t =>
                    {
                        // Each row keeps its ClassificationElement in Tag; SetFormClassification
                        // and BeforeSelect read elements back from Tag.
                        var li = od.LV_class.Items.Add(t.Code);
                        li.SubItems.Add(t.Description);
                        li.Tag = t;
                        li.Selected = false;
                    });
            }
        }

        /// <summary>
        /// The decision uses the bound SelectedValue rather than the objtype argument.
        /// </summary>
        private void OnUC_Obj_Changed(int objtype)
        {
            // Type 0 forces the placeholder classification and clears the style. The remembered
            // indices are reset too, so picking a real type afterwards restores "none" rather than
            // an older choice.
            if ((int)od.CB_obj.SelectedValue == 0)
            {
                od.CB_class.SelectedIndex = 0;
                lastCB_class_index = 0;
                od.CB_stili.SelectedIndex = -1;
                lastCB_stili_index = -1;
                od.GB_class.Enabled = false;
                od.GB_materiali.Enabled = false;
                return;
            }

            // Restores whatever classification and style were remembered before the type was set
            // to 0.
            od.CB_class.SelectedIndex = lastCB_class_index;
            od.CB_stili.SelectedIndex = lastCB_stili_index;
            od.GB_class.Enabled = true;
            od.GB_materiali.Enabled = true;

        }

        /// <summary>
        /// Node key and text are the raw layer name, and both select handlers match Obj3D.Layer
        /// against node Text.
        /// </summary>
        private void InitializeTreeObj()
        {
            this.root = this.treeObjs.Nodes.Insert(0, "Layer Oggetti 3D", diz.TrMsg("Layer Oggetti 3D"), 0, 0);

            foreach (string layer in o3d.LayerList)
            {
                // Insert position is Math.Min(1, count): the first layer goes to index 0 and each
                // later one to index 1. Layers A, B, C therefore appear as A, C, B, with the first
                // kept first and the rest reversed.
                this.treeObjs.Nodes[0].Nodes.Insert(Math.Min(1, this.treeObjs.Nodes[0].Nodes.Count), layer, layer, 1, 1);
            }

            // Selecting the root here raises BeforeSelect while no node is selected yet, which
            // that handler ignores.
            this.treeObjs.SelectedNode = this.root;
            this.treeObjs.ExpandAll();
        }

        /// <summary>
        /// Fills the editor from the first Obj3D whose Layer equals the node text; the root has no
        /// objects, so the editor is hidden.
        /// </summary>
        private void treeObjs_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (e.Node == root)
            {
                od.Visible = false;
                return;
            }

            // se il layer è di una fognatura
            if (e.Node.Text.StartsWith("BIM_SEWER3D-") && e.Node.Text.Contains("-C-"))
            {
                od.Visible = true;
                od.SC_1.Panel2Collapsed = true;
                od.CB_obj.Enabled = false;
                l_mat.Visible = true;

                l_mat.Text = diz.TrMsg("Il layer contiene oggetti con materiali predefiniti.");

                Obj3D tmp = o3d.Objs3D.FirstOrDefault(t => t.Layer == e.Node.Text);

                if (tmp != null)
                {
                    od.CB_obj.SelectedValue = tmp.ObjType;
                    SetFormClassification(tmp);
                }

                return;
            }

            // se il layer è di una fognatura Omnia
            if (e.Node.Text.StartsWith("BIM_SEWER3D-") && e.Node.Text.Contains("-J-"))
            {
                od.Visible = true;
                od.SC_1.Panel2Collapsed = true;
                od.CB_obj.Enabled = false;
                l_mat.Visible = true;

                l_mat.Text = diz.TrMsg("Il layer contiene oggetti con materiali predefiniti.");

                Obj3D tmp = o3d.Objs3D.FirstOrDefault(t => t.Layer == e.Node.Text);
                if (tmp != null)
                {
                    od.CB_obj.SelectedValue = tmp.ObjType;
                    SetFormClassification(tmp);
                }

                return;
            }


            // se il layer è relativo ad un attraversamento ferroviario
            if (e.Node.Text.StartsWith("BIM_CULVERT3D"))
            {
                od.Visible = true;
                od.SC_1.Panel2Collapsed = true;
                od.CB_obj.Enabled = false;
                l_mat.Visible = true;

                l_mat.Text = diz.TrMsg("Il layer contiene oggetti con materiali predefiniti.");

                Obj3D tmp = o3d.Objs3D.FirstOrDefault(t => t.Layer == e.Node.Text);

                if (tmp != null)
                {
                    od.CB_obj.SelectedValue = tmp.ObjType;
                    SetFormClassification(tmp);
                }

                return;
            }

            // General layer: material panel shown and object type editable, unless the
            // CAD-material check below collapses the panel again.
            od.Visible = true;
            od.SC_1.Panel2Collapsed = false;
            od.CB_obj.Enabled = true;

            Obj3D obj = o3d.Objs3D.FirstOrDefault(t => t.Layer == e.Node.Text);
            if (obj != null)
            {
                od.CB_obj.SelectedValue = obj.ObjType;
                SetFormClassification(obj);
                // Checks are cleared first so that at most the object's own material ends up
                // checked; the match is by reference to the CDMaterial in Tag.
                od.lv_materiali_ClearChecks();

                if (obj.Material != null)
                {
                    foreach (ListViewItem li in od.LV_materiali.Items)
                    {
                        if ((CDMaterial)li.Tag == obj.Material)
                        {
                            li.Checked = true;
                            od.LV_materiali.EnsureVisible(li.Index);
                            li.BackColor = System.Drawing.Color.LightSkyBlue;
                            break;
                        }
                    }
                }
                else
                {
                    od.LV_materiali.SelectedItems.Clear();
                }

                // If any object on the layer has a CAD material, the panel is collapsed, so
                // BeforeSelect will not overwrite the materials of that layer.
                if (o3d.Objs3D.FirstOrDefault(t => t.HasCADMaterial && t.Layer == e.Node.Text) != null)
                {
                    od.SC_1.Panel2Collapsed = true;
                    l_mat.Visible = true;
                    l_mat.Text = diz.TrMsg("Il layer selezionato contiene un oggetto con materiale CAD associato");
                }
                else
                {
                    l_mat.Visible = false;
                }
            }

            // With type 0 the groups are disabled and the classification is reset to the
            // placeholder, matching OnUC_Obj_Changed.
            if ((int)od.CB_obj.SelectedValue == 0)
            {
                od.GB_class.Enabled = false;
                od.GB_materiali.Enabled = false;
                od.CB_class.SelectedIndex = 0;
                od.CB_stili.SelectedIndex = -1;
            }
        }

        /// <summary>
        /// Selects the classification by exact name, falling back to curCls; if neither is found,
        /// FindStringExact gives -1 and nothing is selected.
        /// </summary>
        private void SetFormClassification(Obj3D ob)
        {
            int i = od.CB_class.FindStringExact(ob.ClassificationName);
            if (i == -1)
            {
                od.CB_class.SelectedIndex = od.CB_class.FindStringExact(curCls);
            }
            else
            {
                od.CB_class.SelectedIndex = i;
            }

            // Stored element: its style is selected by name and its type overrides the combo. The
            // element list row holding the same element in Tag is checked, scrolled into view and
            // highlighted.
            if (ob.ClassificationElement != null)
            {
                i = od.CB_stili.FindStringExact(ob.UserStyleName);
                od.CB_stili.SelectedIndex = i;
                od.CB_obj.SelectedValue = ob.ClassificationElement.ObjectType;
                foreach (ListViewItem li in od.LV_class.Items)
                {
                    if (ob.ClassificationElement == (ClassificationElement)li.Tag)
                    {
                        li.Checked = true;
                        od.LV_class.EnsureVisible(li.Index);
                        li.BackColor = System.Drawing.Color.LightGreen;
                        SetCombos(false);
                        return;
                    }
                }
            }
            else
            {
                // No stored element: the default style curStyle is selected and checks are
                // cleared. An element of currentStyle whose ObjectLayer equals the object's layer
                // is then matched to a row by its Code text.
                i = od.CB_stili.FindStringExact(curStyle);
                od.CB_stili.SelectedIndex = i;
                od.lv_class_ClearChecks();

                if (currentStyle != null)
                {
                    ClassificationElement elem = currentStyle.Elements.FirstOrDefault(t => t.ObjectLayer == ob.Layer);
                    if (elem != null)
                    {
                        od.CB_obj.SelectedValue = elem.ObjectType;
                        foreach (ListViewItem li in od.LV_class.Items)
                        {
                            if (li.Text == elem.Code)
                            {
                                li.Checked = true;
                                od.LV_class.EnsureVisible(li.Index);
                                li.BackColor = System.Drawing.Color.LightGreen;
                                SetCombos(false);
                                return;
                            }
                        }
                    }
                    else
                    {
                        SetCombos(true);
                    }
                }
            }
        }

        /// <summary>
        /// Commits the editor to the layer being left. It skips when no node is selected yet (the
        /// first selection) or when leaving the root, and never cancels the change.
        /// </summary>
        private void treeObjs_BeforeSelect(object sender, TreeViewCancelEventArgs e)
        {
            if (this.treeObjs.SelectedNode == null)
            {
                return;
            }

            if (treeObjs.SelectedNode == root)
            {
                return;
            }

            Obj3D ob = new Obj3D();

            ob.ObjType = (int)od.CB_obj.SelectedValue;
            ob.ClassificationName = od.CB_class.Text;
            // The element is kept only if it is checked and its ObjectType equals the chosen type;
            // with several such rows, the last one wins.
            if (ob.ClassificationName != diz.TrMsg(nessunaClassificazione))
            {
                ob.UserStyleName = od.CB_stili.Text;
                ob.ClassificationElement = null;
                foreach (ListViewItem li in od.LV_class.Items)
                {
                    if (li.Checked)
                    {
                        ClassificationElement cls = (ClassificationElement)li.Tag;
                        if (cls.ObjectType == ob.ObjType)
                        {
                            ob.ClassificationElement = cls;
                        }
                    }
                }
            }
            else
            {
                // The placeholder is stored as empty strings, so a later load finds no
                // classification and falls back to curCls.
                ob.ClassificationName = "";
                ob.UserStyleName = "";
                ob.ClassificationElement = null;
            }

            // A collapsed material panel means the layer's materials are fixed, so none are read.
            // Otherwise the last checked row wins, and no checked row gives null.
            if (!od.SC_1.Panel2Collapsed)
            {
                // imposto il materiale
                ob.Material = null;
                foreach (ListViewItem li in od.LV_materiali.Items)
                {
                    if (li.Checked)
                    {
                        CDMaterial m = (CDMaterial)li.Tag;
                        ob.Material = m;
                    }
                }
            }

            // Every object of the layer receives the same values, not only the first one used to
            // fill the editor.
            List<Obj3D> Objs = o3d.Objs3D.Where(t => t.Layer == treeObjs.SelectedNode.Text).ToList();
            foreach (Obj3D ob1 in Objs)
            {
                ob1.ClassificationElement = ob.ClassificationElement;
                ob1.ClassificationName = ob.ClassificationName;
                ob1.UserStyleName = ob.UserStyleName;
                ob1.ObjType = ob.ObjType;
                if (!od.SC_1.Panel2Collapsed)
                {
                    ob1.Material = ob.Material;
                }
            }
        }

        /// <summary>
        /// Keeps the description column filling the list; for example, a 600 px material list gets
        /// a second column of 450 px.
        /// </summary>
        private void FormDefine3DObj_SizeChanged(object sender, EventArgs e)
        {
            od.LV_class.Columns[0].Width = 100;
            od.LV_class.Columns[1].Width = od.LV_class.Width - 110;
            od.LV_materiali.Columns[0].Width = 120;
            od.LV_materiali.Columns[1].Width = od.LV_materiali.Width - 150;
        }

        private void FormDefine3DObj_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Selecting the root raises BeforeSelect, which commits the layer still being edited
            // before the question is asked. Answering No cancels the close, but that commit stays
            // applied.
            if (DialogResult == DialogResult.OK)
            {
                this.treeObjs.SelectedNode = this.root;
                Obj3D ob = o3d.Objs3D.FirstOrDefault(t => t.IFC_GUID != "");
                if (ob != null)
                {
                    string s = diz.TrMsg("Il GUID IFC degli oggetti a cui sia stato modificato il \"Tipo Oggetto\" sarà eliminato!\n\nContinuare?");
                    if (MessageBox.Show(this, s, diz.TrMsg("Attenzione"), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.No)
                    {
                        e.Cancel = true;
                    }
                }
            }
        }

        private void SetCombos(bool enabled)
        {
        }

        private void b_help_Click(object sender, EventArgs e)
        {
            // The help path is the install path with the help file name appended; the topic name
            // also passes through the dictionary.
            string helpPath = CDProjectManager.Utils().GetCDPath() + "help\\cdhelp.chm";
            Help.ShowHelp(this, helpPath, diz.TrMsg("Comando_Definizione_globale_Oggetti_3D_cddef3dobjs_.htm"));

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// A horizontal split keeps a fixed bottom strip for the label and buttons, above a
        /// vertical split with the tree on the left and the editor on the right. OK and Cancel set
        /// DialogResult, which the FormClosing handler reads.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FormDefine3DObj));
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.treeObjs = new System.Windows.Forms.TreeView();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.l_mat = new System.Windows.Forms.Label();
            this.b_help = new System.Windows.Forms.Button();
            this.b_ok = new System.Windows.Forms.Button();
            this.b_cancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splitContainer1.IsSplitterFixed = true;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.splitContainer2);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.l_mat);
            this.splitContainer1.Panel2.Controls.Add(this.b_help);
            this.splitContainer1.Panel2.Controls.Add(this.b_ok);
            this.splitContainer1.Panel2.Controls.Add(this.b_cancel);
            this.splitContainer1.Size = new System.Drawing.Size(784, 561);
            this.splitContainer1.SplitterDistance = 520;
            this.splitContainer1.TabIndex = 0;
            // 
            // splitContainer2
            // 
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.Location = new System.Drawing.Point(0, 0);
            this.splitContainer2.Name = "splitContainer2";
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.treeObjs);
            this.splitContainer2.Size = new System.Drawing.Size(784, 520);
            this.splitContainer2.SplitterDistance = 347;
            this.splitContainer2.TabIndex = 0;
            // 
            // treeObjs
            // 
            this.treeObjs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeObjs.HideSelection = false;
            this.treeObjs.ImageIndex = 0;
            this.treeObjs.ImageList = this.imageList1;
            this.treeObjs.Location = new System.Drawing.Point(0, 0);
            this.treeObjs.Name = "treeObjs";
            this.treeObjs.SelectedImageIndex = 0;
            this.treeObjs.Size = new System.Drawing.Size(347, 520);
            this.treeObjs.TabIndex = 0;
            this.treeObjs.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(this.treeObjs_BeforeSelect);
            this.treeObjs.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeObjs_AfterSelect);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "obj3d.png");
            this.imageList1.Images.SetKeyName(1, "layer.png");
            // 
            // l_mat
            // 
            this.l_mat.AutoSize = true;
            this.l_mat.Location = new System.Drawing.Point(12, 13);
            this.l_mat.Name = "l_mat";
            this.l_mat.Size = new System.Drawing.Size(32, 13);
            this.l_mat.TabIndex = 1;
            this.l_mat.Text = "l_mat";
            // 
            // b_help
            // 
            this.b_help.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.b_help.Location = new System.Drawing.Point(706, 8);
            this.b_help.Name = "b_help";
            this.b_help.Size = new System.Drawing.Size(75, 23);
            this.b_help.TabIndex = 0;
            this.b_help.Text = "?";
            this.b_help.UseVisualStyleBackColor = true;
            this.b_help.Click += new System.EventHandler(this.b_help_Click);
            // 
            // b_ok
            // 
            this.b_ok.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.b_ok.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.b_ok.Location = new System.Drawing.Point(544, 8);
            this.b_ok.Name = "b_ok";
            this.b_ok.Size = new System.Drawing.Size(75, 23);
            this.b_ok.TabIndex = 0;
            this.b_ok.Text = "OK";
            this.b_ok.UseVisualStyleBackColor = true;
            // 
            // b_cancel
            // 
            this.b_cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.b_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.b_cancel.Location = new System.Drawing.Point(625, 8);
            this.b_cancel.Name = "b_cancel";
            this.b_cancel.Size = new System.Drawing.Size(75, 23);
            this.b_cancel.TabIndex = 0;
            this.b_cancel.Text = "Annulla";
            this.b_cancel.UseVisualStyleBackColor = true;
            // 
            // FormDefine3DObj
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(784, 561);
            this.Controls.Add(this.splitContainer1);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(600, 480);
            this.Name = "FormDefine3DObj";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormDefine3DObj_FormClosing);
            this.SizeChanged += new System.EventHandler(this.FormDefine3DObj_SizeChanged);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
            this.splitContainer2.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
