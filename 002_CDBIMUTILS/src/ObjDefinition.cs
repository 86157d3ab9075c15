/*
 * A user control for picking an object type, a classification code with a style, and one material,
 * which reports combo selections back to its host through three callback fields. The constructor
 * translates the designer captions through the dictionary. The SelectedIndexChanged handlers pass
 * the chosen text or index to the callbacks. The two ItemCheck handlers make each checkbox list
 * act as a single choice by remembering the last item handled and tinting it. All three combos are
 * owner-drawn by one shared routine, and the inner controls are exposed as read-only properties so
 * the host can reach them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Quatania.CDBIM_Classifications;
using Quatania.CDBIM_Materials;
using Quatania.CDBIM_Objects;

using Quatania.CADInterfaceMgd;
using Quatania.CDTranslatorMgd;


namespace CDBIMUTILS
{
    public partial class ObjDefinition : UserControl
    {
        /// <summary>
        /// These callbacks are invoked without a null check, so each must be assigned before its
        /// combo's selection can change, and that includes changes the host makes in code.
        /// </summary>
        public delegate void GetClassNameDelegate(String name);
        public GetClassNameDelegate GetClassNameDelegateCallback;

        public delegate void GetStyleNameDelegate(String name);
        public GetStyleNameDelegate GetStyleNameDelegateCallback;

        public delegate void GetObjTypeDelegate(int objtype);
        public GetObjTypeDelegate GetObjTypeDelegateCallback;

        /// <summary>
        /// Last item handled by each list's ItemCheck handler; it stays null until the first check
        /// event on that list.
        /// </summary>
        private IDizionarioMgd diz;
        private ListViewItem lastClassItemChecked;
        private ListViewItem lastMaterialItemChecked;

        public GroupBox GB_class
        {
            get { return this.gb_class; }
        }
        public ListView LV_class
        {
            get { return this.lv_class; }
        }
        public ComboBox CB_class
        {
            get { return this.cb_class; }
        }
        public ComboBox CB_stili
        {
            get { return this.cb_stili; }
        }
        public ComboBox CB_obj
        {
            get { return this.cb_obj; }
        }
        
        public GroupBox GB_materiali
        {
            get { return this.gb_materiali; }
        }
        public ListViewGroupCollapse.ListViewExtended LV_materiali
        {
            get { return this.lv_materiali; }
        }

        public SplitContainer SC_1
        {
            get { return this.splitContainer1; }
        }

        /// <summary>
        /// Captions are translated only after InitializeComponent has set them, so the designer
        /// text is what TrMsg receives; _diz must not be null here.
        /// </summary>
        public ObjDefinition(IDizionarioMgd _diz)
        {
            InitializeComponent();
            
            this.diz = _diz;
            label1.Text = diz.TrMsg(label1.Text);
            label3.Text = diz.TrMsg(label3.Text);
            gb_class.Text = diz.TrMsg(gb_class.Text);
            gb_materiali.Text = diz.TrMsg(gb_materiali.Text);
            lv_class.Columns[0].Text = diz.TrMsg(lv_class.Columns[0].Text);
            lv_class.Columns[1].Text = diz.TrMsg(lv_class.Columns[1].Text);
            lv_materiali.Columns[0].Text = diz.TrMsg(lv_materiali.Columns[0].Text);
            lv_materiali.Columns[1].Text = diz.TrMsg(lv_materiali.Columns[1].Text);

            LV_materiali.SendToBack();
        }

        private void cb_class_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.GetClassNameDelegateCallback(cb_class.Text);
        }

        public void cb_stili_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.GetStyleNameDelegateCallback(cb_stili.Text);
        }

        /// <summary>
        /// ItemCheck fires before Checked changes. If a different item is checked while the
        /// remembered one is still checked, the remembered one is unchecked, which raises this
        /// handler again for that item; the nested call sees it as the remembered item and clears
        /// its colour. The new item then becomes the remembered one and turns light green, while a
        /// repeat event on the remembered item clears its colour instead. Example: A is checked and
        /// the user checks B, so A is unchecked and uncoloured and B turns green.
        /// </summary>
        private void lv_class_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (lastClassItemChecked != null && lastClassItemChecked.Checked && lastClassItemChecked != lv_class.Items[e.Index])
            {
                lastClassItemChecked.Checked = false;
                lastClassItemChecked.BackColor = Color.Empty;
            }
            Boolean found = false;
            if (lastClassItemChecked != null && lastClassItemChecked == lv_class.Items[e.Index])
            {
                found=true;
            }

            lastClassItemChecked = lv_class.Items[e.Index];
            if (!found)
            {
                lastClassItemChecked.BackColor = Color.LightGreen;
            }
            else
            {
                lastClassItemChecked.BackColor = Color.Empty;
            }
        }

        /// <summary>
        /// Same single-choice logic as lv_class_ItemCheck, using light sky blue as the highlight.
        /// </summary>
        private void lv_materiali_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (lastMaterialItemChecked != null && lastMaterialItemChecked.Checked && lastMaterialItemChecked != lv_materiali.Items[e.Index])
            {
                lastMaterialItemChecked.Checked = false;
                lastMaterialItemChecked.BackColor = Color.Empty;
            }
            Boolean found = false;
            if (lastMaterialItemChecked != null && lastMaterialItemChecked == lv_materiali.Items[e.Index])
            {
                found = true;
            }

            lastMaterialItemChecked = lv_materiali.Items[e.Index];
            if (!found)
            {
                lastMaterialItemChecked.BackColor = Color.LightSkyBlue;
            }
            else
            {
                lastMaterialItemChecked.BackColor = Color.Empty;
            }
        }

        /// <summary>
        /// Unchecks every item but does not reset the remembered item itself.
        /// </summary>
        public void lv_class_ClearChecks()
        {
            foreach (ListViewItem i in lv_class.Items)
            {
                i.Checked = false;
            }
        }

        public void lv_materiali_ClearChecks()
        {
            foreach (ListViewItem i in lv_materiali.Items)
            {
                i.Checked = false;
            }
        }

        /// <summary>
        /// Passes the zero-based position in cb_obj, or -1 when nothing is selected, and not the
        /// key of the KeyValuePair stored at that position.
        /// </summary>
        private void cb_obj_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.GetObjTypeDelegateCallback(cb_obj.SelectedIndex);
        }

        private void cb_obj_DrawItem(object sender, DrawItemEventArgs e)
        {
            DrawCombo(cb_obj ,e);
        }

        /// <summary>
        /// Shared owner-draw routine. cb_obj items must be KeyValuePair&lt;int,string&gt; and show
        /// their Value, while the other combos show ToString. The state is compared for exact
        /// equality: the disabled edit box and a plain unfocused row are drawn black on white, and
        /// any other combination, such as a selected row, is drawn white on blue. An index of -1
        /// draws nothing.
        /// </summary>
        private void DrawCombo(ComboBox combo,DrawItemEventArgs e)
        {
            Graphics g = e.Graphics;
            Rectangle r = e.Bounds;

            if (e.Index >= 0)
            {
                string n = "";
                if (combo == cb_obj)
                {
                    n = ((KeyValuePair<int, string>)combo.Items[e.Index]).Value;
                }
                else
                {
                    n = combo.Items[e.Index].ToString();
                }

                if (e.State == (DrawItemState.ComboBoxEdit | DrawItemState.Disabled | DrawItemState.NoAccelerator | DrawItemState.NoFocusRect))
                {
                    e.Graphics.FillRectangle(new SolidBrush(Color.White), r);
                    g.DrawString(n, e.Font, Brushes.Black, r);
                    e.DrawFocusRectangle();
                }
                else if (e.State == (DrawItemState.NoAccelerator | DrawItemState.NoFocusRect))
                {
                    e.Graphics.FillRectangle(new SolidBrush(Color.White), r);
                    g.DrawString(n, e.Font, Brushes.Black, r);
                    e.DrawFocusRectangle();
                }
                else
                {
                    e.Graphics.FillRectangle(new SolidBrush(Color.Blue), r);
                    g.DrawString(n, e.Font, Brushes.White, r);
                    e.DrawFocusRectangle();
                }
            }
            g.Dispose();
        }

        private void cb_class_DrawItem(object sender, DrawItemEventArgs e)
        {
            DrawCombo(cb_class, e);
        }

        private void cb_stili_DrawItem(object sender, DrawItemEventArgs e)
        {
            DrawCombo(cb_stili, e);
        }
    }
}
