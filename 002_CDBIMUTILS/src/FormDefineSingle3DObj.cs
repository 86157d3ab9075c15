/*
 * A modal dialog that edits the object type, classification element, material and length of the
 * first object in an Objects3D collection. The constructor places an ObjDefinition control in the
 * upper panel, fills its combos and lists from the classification and material managers, then
 * calls SetObjectDefinitionData to preselect the object's current values. The control's three
 * callbacks keep the style and element lists in step with the user's choices, using shared fields
 * for the current classification, style and last chosen indexes. Only when the dialog closes with
 * OK does the FormClosing handler write the choices back to the object.
 */
using Quatania.CADFactoryMgd;
using Quatania.CDBIM_Classifications;
using Quatania.CDBIM_Materials;
using Quatania.CDTranslatorMgd;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

namespace CDBIMUTILS
{
    public class FormDefineSingle3DObj : Form
    {
        /// <summary>
        /// Fixed en-US culture, so the N3 quantities show "," for thousands and "." for decimals,
        /// and the length text parses back the same way whatever the machine locale is.
        /// </summary>
        readonly CultureInfo ci = new CultureInfo("en-US");
        IDizionarioMgd diz;
        ObjDefinition od;
        Quatania.CDBIM_Classifications.CdClassificationManager clsMgr;
        Quatania.CDBIM_Materials.CDMaterialManager matMgr;
        Objects3D o3d;
        Obj3D ob;
        Classification currentCls;
        UserStyle currentStyle;
        /// <summary>
        /// Last chosen class and style combo indexes, where -1 means none; OnUC_Obj_Changed
        /// restores them when the type changes from 0 to another type.
        /// </summary>
        int lastCB_class_index = -1;
        int lastCB_stili_index = -1;

        /// <summary>
        /// Names to preselect: they come from the object when it already has a classification
        /// element, otherwise from clsMgr.LoadCurrent.
        /// </summary>
        string curCls = "";
        string curStyle = "";
        /// <summary>
        /// Untranslated text; its translated form becomes item 0 of the class combo and is what the
        /// closing handler compares against to detect "no classification".
        /// </summary>
        string nessunaClassificazione = "--- Nessuna ---";
        /// <summary>
        /// Sentinel for "no type seen yet", so the first type callback shows no GUID warning.
        /// </summary>
        int precType = -9999;

        IContainer components = null;
        SplitContainer splitContainer1;
        Button button2;
        Button button1;
        Label l_matCad;
        TextBox tb_volume;
        Label label3;
        TextBox tb_area;
        Label label2;
        TextBox tb_lung;
        Label label1;
        CheckBox ck_estendi;
        Button b_help;

        public bool GetEstendiDefinizione()
        {
            return ck_estendi.Checked;
        }

        /// <summary>
        /// Only o3d.Objs3D[0] is edited, so the collection must hold at least one object. Passing
        /// showQuantities as false hides length, area and volume and enlarges the upper panel.
        /// </summary>
        public FormDefineSingle3DObj(IDizionarioMgd _diz, Objects3D _o3d, CdClassificationManager _clsMgr, CDMaterialManager _matMgr, bool showQuantities=true)
        {
            InitializeComponent();

            diz = _diz; 
            o3d = _o3d;
            clsMgr = _clsMgr;
            matMgr = _matMgr;

            l_matCad.Visible = false;

            ob = o3d.Objs3D[0];
            if (ob.IFC_GUID != "")
            {
                ck_estendi.Visible = false;
            }

            od = new ObjDefinition(diz);
            od.Dock = DockStyle.Fill;
            splitContainer1.Panel1.Controls.Add(od);

            // SetObjectDefinitionData relies on these handlers: CB_stili and LV_class are only
            // filled by them, so the class and style must reach them when selected before the
            // style and element lookups can succeed.
            od.GetClassNameDelegateCallback = OnUC_Class_Changed;
            od.GetStyleNameDelegateCallback = OnUC_Style_Changed;
            od.GetObjTypeDelegateCallback = OnUC_Obj_Changed;

            int totalAvailableH = splitContainer1.Panel1.Height;

            od.GB_class.Height = totalAvailableH / 2;

            Text = diz.TrMsg("Definizione singolo Oggetto 3D");

            od.CB_obj.DisplayMember = "Value";
            od.CB_obj.ValueMember = "Key";
            // CB_obj shows each entry's Value and returns its Key as SelectedValue; the code casts
            // SelectedValue to int, so the keys must be ints.
            od.CB_obj.DataSource = new BindingSource(o3d.ObjTypes, null);

            od.CB_obj.DrawMode = od.CB_class.DrawMode = od.CB_stili.DrawMode = DrawMode.Normal;
            
            if (ob.ClassificationElement == null)
            {
                clsMgr.LoadCurrent(ref curCls, ref curStyle);
            }
            else
            {
                curCls = ob.ClassificationName;
                curStyle = ob.UserStyleName;
            }

            // Item 0 is the "none" entry; OnUC_Class_Changed treats index 0 as clearing the
            // classification.
            od.CB_class.Items.Add(diz.TrMsg(nessunaClassificazione));
            clsMgr.Classifications.ForEach(t =>
            {
                od.CB_class.Items.Add(t.Name);
            });

            List<string> matCategories = matMgr.GetAllCategories();

            // One group per material category; a material whose Category matches no group header
            // stays ungrouped.
            if (matCategories.Count > 0)
            {
                matCategories.ForEach(t =>
                {
                    ListViewGroup grp = new ListViewGroup(t, HorizontalAlignment.Left);
                    od.LV_materiali.Groups.Add(grp);
                });
            }

            matMgr.Materials.ForEach(t =>
            {
                ListViewItem it = od.LV_materiali.Items.Add(t.Name);
                it.SubItems.Add(t.Descriprion);
                it.Tag = t;
                foreach (ListViewGroup grp in od.LV_materiali.Groups)
                {
                    if (grp.Header == t.Category) it.Group = grp;
                }
            });

            // An entity with a CAD material gets the material panel collapsed and a notice in its
            // place.
            if (ob.HasCADMaterial)
            {
                od.SC_1.Panel2Collapsed = true;
                l_matCad.Visible = true;
                l_matCad.Text = diz.TrMsg("All'entità è assegnato un materiale CAD");
            }

            od.LV_class.Columns[0].Width = 100;
            // The description column takes the rest of the width minus 10 px; for example, a list
            // 400 px wide gives 290.
            od.LV_class.Columns[1].Width = od.LV_class.Width - 110;

            od.LV_materiali.Columns[0].Width = 120;
            od.LV_materiali.Columns[1].Width = od.LV_materiali.Width - 150;

            od.LV_materiali.SetGroupState(ListViewGroupCollapse.ListViewGroupState.Collapsible, "");

            SetObjectDefinitionData();

            if (showQuantities)
            {
                double area = 0;
                double volume = 0;

                // Only area and volume come from the modeler; length is read from the object
                // itself.
                CADFactory.GetModelingUtils().GetQuantities(ob.EntId, ref area, ref volume);   //global units, not project units!

                tb_lung.Text = ob.Length.ToString("N3", ci);
                tb_area.Text = area.ToString("N3", ci);
                tb_volume.Text = volume.ToString("N3", ci);
            }
            else
            {
                //nascondo i controlli
                label1.Visible = label2.Visible = label3.Visible = false;
                tb_lung.Visible = tb_area.Visible = tb_volume.Visible = false;
                // Moves the splitter from the designer's 510 to 565, giving the freed space to the
                // upper panel.
                splitContainer1.SplitterDistance = 565;
            }

            Translate();
        }

        /// <summary>
        /// Runs each caption through the dictionary, so the designer's Italian strings appear in
        /// the user's language.
        /// </summary>
        private void Translate()
        {
            Text = diz.TrMsg(Text);
            label1.Text = diz.TrMsg(label1.Text);
            label2.Text = diz.TrMsg(label2.Text);
            label3.Text = diz.TrMsg(label3.Text);
            ck_estendi.Text = diz.TrMsg(ck_estendi.Text);
            button2.Text = diz.TrMsg(button2.Text);
        }

        /// <summary>
        /// Keeps the previous class and style indexes in tmp1 and tmp2 before overwriting them.
        /// Index 0 clears the elements and forgets the style. Otherwise the styles of the named
        /// classification are listed with none selected. A classification without styles is not
        /// kept: the class combo goes back to its previous index.
        /// </summary>
        private void OnUC_Class_Changed(string className)
        {
            var tmp1 = lastCB_class_index;
            var tmp2 = lastCB_stili_index;

            lastCB_class_index = od.CB_class.SelectedIndex;

            od.CB_stili.Items.Clear();

            if (od.CB_class.SelectedIndex == 0)
            {
                od.LV_class.Items.Clear();
                lastCB_stili_index = -1;
                return;
            }

            currentCls = clsMgr.Classifications.FirstOrDefault(t => t.Name == className);

            if (currentCls != null)
            {
                currentCls.UserStyles.ForEach(t =>
                {
                    od.CB_stili.Items.Add(t.Name);
                });

                od.CB_stili.SelectedIndex = -1;
                od.LV_class.Items.Clear();

                if (currentCls.UserStyles.Count == 0)
                {
                    od.CB_class.SelectedIndex = tmp1;
                    od.CB_stili.SelectedIndex = tmp2;
                }
            }
        }

        /// <summary>
        /// With no classification chosen this does nothing. Otherwise it rebuilds the element list
        /// from the named style, and each item's Tag holds the element that the closing handler
        /// reads back.
        /// </summary>
        private void OnUC_Style_Changed(string styleName)
        {
            if (currentCls == null) return;

            lastCB_stili_index = od.CB_stili.SelectedIndex;

            od.LV_class.Items.Clear();
            currentStyle = currentCls.UserStyles.FirstOrDefault(t => t.Name == styleName);

            if (currentStyle != null)
            {
                currentStyle.Elements.ForEach(t =>
                {
                    ListViewItem it = od.LV_class.Items.Add(t.Code);
                    it.SubItems.Add(t.Description);
                    it.Tag = t;
                    it.Selected = false;
                });
            }
        }

        /// <summary>
        /// Warns only when an earlier type is known, the new one differs and the object has a
        /// non-empty IFC GUID. For example, if the type goes from 3 to 5 on an object with a GUID,
        /// the warning appears. Type 0 forces "none" as classification and disables both the class
        /// and material group boxes, while any other type restores the remembered indexes.
        /// </summary>
        private void OnUC_Obj_Changed(int objtype)
        {
            if (precType != -9999)
            {
                if ((int)od.CB_obj.SelectedValue != precType)
                {
                    //if we are here we had an object type prior to the modification
                    //if this object has retained guid, modification to type causes no output in IFC 
                    //so we warn the user
                    //if this object has no guid from the model, it has been created by user or by valorization, so we don't warn 
                    if (ob.IFC_GUID != "")
                    {
                        MessageBox.Show(this, diz.TrMsg("Cambiando il tipo sarà perso il GUID IFC dell'oggetto!"), diz.TrMsg("Attenzione"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            }

            if ((int)od.CB_obj.SelectedValue == 0)
            {
                od.CB_class.SelectedIndex = 0;
                lastCB_class_index = 0;

                od.CB_stili.SelectedIndex = -1;
                lastCB_stili_index = -1;

                od.GB_class.Enabled = false;
                od.GB_materiali.Enabled = false;
                precType = (int)od.CB_obj.SelectedValue;
            }
            else
            {
                od.CB_class.SelectedIndex = lastCB_class_index;
                od.CB_stili.SelectedIndex = lastCB_stili_index;

                od.GB_class.Enabled = true;
                od.GB_materiali.Enabled = true;
                precType = (int)od.CB_obj.SelectedValue;
            }
        }

        /// <summary>
        /// Reapplies the constructor's column widths, so the description columns follow the new
        /// list width.
        /// </summary>
        private void FormDefineSingle3DObj_SizeChanged(object sender, EventArgs e)
        {
            od.LV_class.Columns[0].Width = 100;
            od.LV_class.Columns[1].Width = od.LV_class.Width - 110;

            od.LV_materiali.Columns[0].Width = 120;
            od.LV_materiali.Columns[1].Width = od.LV_materiali.Width - 150;
        }

        void SetObjectDefinitionData()
        {
            od.CB_obj.SelectedValue = ob.ObjType;

            // FindStringExact gives -1 when the object's classification name is missing from the
            // combo, and the remembered default curCls is tried instead.
            int iCb = od.CB_class.FindStringExact(ob.ClassificationName);
            if (iCb == -1)
            {
                od.CB_class.SelectedIndex = od.CB_class.FindStringExact(curCls);
            }
            else
            {
                od.CB_class.SelectedIndex = iCb;
            }

            if (ob.ClassificationElement != null)
            {
                iCb = od.CB_stili.FindStringExact(ob.UserStyleName);
                od.CB_stili.SelectedIndex = iCb;

                // An object with no type takes the type stored on its classification element.
                if (ob.ObjType == 0)
                {
                    od.CB_obj.SelectedValue = ob.ClassificationElement.ObjectType;
                }

                // Checks, scrolls to and highlights in green the first element whose code matches
                // the object's element.
                foreach (ListViewItem it in od.LV_class.Items)
                {
                    if (it.Text == ob.ClassificationElement.Code)
                    {
                        it.Checked = true;
                        od.LV_class.EnsureVisible(it.Index);
                        it.BackColor = Color.LightGreen;
                        break;
                    }
                }
            }
            else
            {
                iCb = od.CB_stili.FindStringExact(curStyle);
                od.CB_stili.SelectedIndex = iCb;
                od.lv_class_ClearChecks();
            }

            if (ob.Material != null)
            {
                foreach (ListViewItem it in od.LV_materiali.Items)
                {
                    // Materials are matched by reference against the Tag objects set in the
                    // constructor; the first match is checked, shown and highlighted.
                    if ((CDMaterial)it.Tag == ob.Material)
                    {
                        if (it.Group != null)
                        {
                            string grp = it.Group.Header;
                            od.LV_materiali.SetGroupState(ListViewGroupCollapse.ListViewGroupState.Expanded | ListViewGroupCollapse.ListViewGroupState.Collapsible, "");
                            od.LV_materiali.SetGroupState(ListViewGroupCollapse.ListViewGroupState.Collapsible, grp);
                        }
                        it.Checked = true;
                        it.EnsureVisible();
                        it.BackColor = Color.LightSkyBlue;
                        break;
                    }
                }
            }
            else
            {
                od.LV_materiali.SelectedItems.Clear();
            }

            // Sewer layers containing "-C-" or "-J-", and the culvert layer, get the material
            // group disabled after the material has been preselected.
            if (ob.Layer.StartsWith("BIM_SEWER3D-"))
            {
                //those sewer elements cannot have a material
                if (ob.Layer.Contains("-C-") || ob.Layer.Contains("-J-"))
                {
                    od.GB_materiali.Enabled = false;
                }
            }

            if (ob.Layer == "BIM_CULVERT3D")
            {
                od.GB_materiali.Enabled = false;
            }
        }

        /// <summary>
        /// Nothing is written unless the dialog ends with OK, so Cancel leaves the object
        /// untouched.
        /// </summary>
        private void FormDefineSingle3DObj_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (DialogResult == DialogResult.OK)
            {
                ob.ObjType = (int)od.CB_obj.SelectedValue;
                ob.ClassificationName = od.CB_class.Text;

                if (ob.ClassificationName != diz.TrMsg(nessunaClassificazione))
                {
                    ob.UserStyleName = od.CB_stili.Text;
                    ob.ClassificationElement = null;

                    // The element becomes the last checked item in the list, and stays null if
                    // none is checked.
                    foreach (ListViewItem it in od.LV_class.Items)
                    {
                        if (it.Checked)
                        {
                            ClassificationElement locCE = (ClassificationElement)it.Tag;
                            ob.ClassificationElement = locCE;
                        }
                    }
                }
                else
                {
                    ob.ClassificationName = "";
                    ob.UserStyleName = "";
                    ob.ClassificationElement = null;
                }

                // With the list disabled, the object's material is left as it was; otherwise it
                // becomes the last checked material or null.
                if (od.LV_materiali.Enabled)
                {
                    ob.Material = null;
                    foreach (ListViewItem it in od.LV_materiali.Items)
                    {
                        if (it.Checked)
                        {
                            CDMaterial m = (CDMaterial)it.Tag;
                            ob.Material = m;
                        }
                    }
                }

                double ud = 0;
                // Float plus AllowThousands under en-US lets an N3 value such as "1,234.500" parse
                // back to 1234.5. Text that cannot be parsed leaves Length unchanged. Area and
                // volume are shown only and never written.
                if (double.TryParse(tb_lung.Text, NumberStyles.Float | NumberStyles.AllowThousands, ci, out ud))
                {
                    ob.Length = ud;
                }
            }
        }

        private void b_help_Click(object sender, EventArgs e)
        {
            // The help file is looked up in the help folder under the path returned by the project
            // manager, and the topic name goes through the dictionary so each language can open
            // its own page.
            string hslocpath = Quatania.ProjectManager.CDProjectManager.Utils().GetCDPath() + @"help\cdhelp.chm";
            Help.ShowHelp(this, hslocpath, diz.TrMsg("Comando_Definizione_singolo_oggetto_3D_cddef3dobj_.htm"));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The upper panel is left empty here for the ObjDefinition control the constructor adds.
        /// The fixed lower panel holds the quantities, checkbox and buttons. The OK and Cancel
        /// buttons set DialogResult, which closes the modal form and is what FormClosing tests.
        /// </summary>
        private void InitializeComponent()
        {
            splitContainer1 = new SplitContainer();
            b_help = new Button();
            ck_estendi = new CheckBox();
            tb_volume = new TextBox();
            label3 = new Label();
            tb_area = new TextBox();
            label2 = new Label();
            tb_lung = new TextBox();
            label1 = new Label();
            l_matCad = new Label();
            button2 = new Button();
            button1 = new Button();
            ((ISupportInitialize)splitContainer1).BeginInit();
            splitContainer1.Panel2.SuspendLayout();
            splitContainer1.SuspendLayout();
            SuspendLayout();
            // 
            // splitContainer1
            // 
            splitContainer1.Dock = DockStyle.Fill;
            splitContainer1.FixedPanel = FixedPanel.Panel2;
            splitContainer1.IsSplitterFixed = true;
            splitContainer1.Location = new Point(0, 0);
            splitContainer1.Name = "splitContainer1";
            splitContainer1.Orientation = Orientation.Horizontal;
            splitContainer1.Panel2.Controls.Add(b_help);
            splitContainer1.Panel2.Controls.Add(ck_estendi);
            splitContainer1.Panel2.Controls.Add(tb_volume);
            splitContainer1.Panel2.Controls.Add(label3);
            splitContainer1.Panel2.Controls.Add(tb_area);
            splitContainer1.Panel2.Controls.Add(label2);
            splitContainer1.Panel2.Controls.Add(tb_lung);
            splitContainer1.Panel2.Controls.Add(label1);
            splitContainer1.Panel2.Controls.Add(l_matCad);
            splitContainer1.Panel2.Controls.Add(button2);
            splitContainer1.Panel2.Controls.Add(button1);
            splitContainer1.Size = new Size(464, 607);
            splitContainer1.SplitterDistance = 510;
            splitContainer1.TabIndex = 0;
            // 
            // b_help
            // 
            b_help.Location = new Point(384, 63);
            b_help.Name = "b_help";
            b_help.Size = new Size(75, 23);
            b_help.TabIndex = 5;
            b_help.Text = "?";
            b_help.UseVisualStyleBackColor = true;
            b_help.Click += b_help_Click;
            // 
            // ck_estendi
            // 
            ck_estendi.AutoSize = true;
            ck_estendi.Location = new Point(9, 67);
            ck_estendi.Name = "ck_estendi";
            ck_estendi.Size = new Size(200, 17);
            ck_estendi.TabIndex = 4;
            ck_estendi.Text = "Estendi definizione ad altri oggetti 3D";
            ck_estendi.UseVisualStyleBackColor = true;
            // 
            // tb_volume
            // 
            tb_volume.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            tb_volume.Location = new Point(372, 9);
            tb_volume.Name = "tb_volume";
            tb_volume.ReadOnly = true;
            tb_volume.Size = new Size(87, 20);
            tb_volume.TabIndex = 3;
            // 
            // label3
            // 
            label3.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            label3.AutoSize = true;
            label3.Location = new Point(324, 12);
            label3.Name = "label3";
            label3.Size = new Size(42, 13);
            label3.TabIndex = 2;
            label3.Text = "Volume";
            // 
            // tb_area
            // 
            tb_area.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            tb_area.Location = new Point(216, 9);
            tb_area.Name = "tb_area";
            tb_area.ReadOnly = true;
            tb_area.Size = new Size(87, 20);
            tb_area.TabIndex = 3;
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new Point(182, 12);
            label2.Name = "label2";
            label2.Size = new Size(29, 13);
            label2.TabIndex = 2;
            label2.Text = "Area";
            // 
            // tb_lung
            // 
            tb_lung.Location = new Point(71, 9);
            tb_lung.Name = "tb_lung";
            tb_lung.Size = new Size(87, 20);
            tb_lung.TabIndex = 3;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new Point(6, 12);
            label1.Name = "label1";
            label1.Size = new Size(59, 13);
            label1.TabIndex = 2;
            label1.Text = "Lunghezza";
            // 
            // l_matCad
            // 
            l_matCad.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            l_matCad.AutoSize = true;
            l_matCad.Location = new Point(6, 37);
            l_matCad.Name = "l_matCad";
            l_matCad.Size = new Size(43, 13);
            l_matCad.TabIndex = 1;
            l_matCad.Text = "matCad";
            // 
            // button2
            // 
            button2.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            button2.DialogResult = DialogResult.Cancel;
            button2.Location = new Point(306, 63);
            button2.Name = "button2";
            button2.Size = new Size(75, 23);
            button2.TabIndex = 0;
            button2.Text = "Annulla";
            button2.UseVisualStyleBackColor = true;
            // 
            // button1
            // 
            button1.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            button1.DialogResult = DialogResult.OK;
            button1.Location = new Point(228, 63);
            button1.Name = "button1";
            button1.Size = new Size(75, 23);
            button1.TabIndex = 0;
            button1.Text = "OK";
            button1.UseVisualStyleBackColor = true;
            // 
            // FormDefineSingle3DObj
            // 
            AutoScaleMode = AutoScaleMode.None;
            ClientSize = new Size(464, 607);
            Controls.Add(splitContainer1);
            Font = new Font("Microsoft Sans Serif", 11F, FontStyle.Regular, GraphicsUnit.Pixel, 0);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FormDefineSingle3DObj";
            ShowIcon = false;
            StartPosition = FormStartPosition.CenterParent;
            FormClosing += FormDefineSingle3DObj_FormClosing;
            SizeChanged += FormDefineSingle3DObj_SizeChanged;
            splitContainer1.Panel2.ResumeLayout(false);
            splitContainer1.Panel2.PerformLayout();
            ((ISupportInitialize)splitContainer1).EndInit();
            splitContainer1.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
