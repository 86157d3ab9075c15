/*
 * Modal dialog that lists the element types with their starting checks, three import options and
 * the 3D representation. On OK, b_ok_Click runs before the dialog closes and removes the unchecked
 * types from the native list by index, so the order of the items here must follow that list. The
 * caller then reads IsExistProp, IsExistGeom, IsNew and _3DRepresentationType.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Quatania.CDTranslatorMgd;

namespace CDIFCApp
{
    /// <summary>
    /// The element types read from the IFC file, each with its check, and the import choices. On OK
    /// the unchecked types are removed from the native module's list, so only the checked ones are
    /// imported.
    /// </summary>
    public class FormIfcElementImportFilter : Form
    {
        private IDizionarioMgd diz;
        private CheckedListBox clb_elementi = new CheckedListBox();
        private CheckBox ck_existProp = new CheckBox();
        private CheckBox ck_existGeom = new CheckBox();
        private CheckBox ck_new = new CheckBox();
        private ComboBox cb_representation = new ComboBox();

        public bool IsExistProp { get { return ck_existProp.Checked; } }
        public bool IsExistGeom { get { return ck_existGeom.Checked; } }
        public bool IsNew { get { return ck_new.Checked; } }
        /// <summary>
        /// The combo index is used directly as the IFCREPRESENTATION_TYPE value, as the constructor
        /// does when it preselects BREP, so the item order must follow that enum.
        /// </summary>
        public int _3DRepresentationType { get { return cb_representation.SelectedIndex; } }

        public FormIfcElementImportFilter(List<Tuple<bool, string>> elList, IDizionarioMgd _diz)
        {
            diz = _diz;
            Text = diz.TrMsg("Filtro elementi IFC");
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(360, 390);

            Controls.Add(new Label { Text = diz.TrMsg("Elementi da importare:"), Location = new Point(10, 10), AutoSize = true });
            clb_elementi.SetBounds(10, 30, 340, 180);
            clb_elementi.CheckOnClick = true;
            // Item positions follow elList, and the removal by index relies on this.
            foreach (var el in elList)
                clb_elementi.Items.Add(el.Item2, el.Item1);
            Controls.Add(clb_elementi);

            ck_existProp.Text = diz.TrMsg("Aggiorna le proprietà degli elementi esistenti");
            ck_existGeom.Text = diz.TrMsg("Aggiorna la geometria degli elementi esistenti");
            ck_new.Text = diz.TrMsg("Importa i nuovi elementi");
            // By default existing properties are updated and new elements are imported, while
            // existing geometry is left as it is.
            ck_existProp.Checked = ck_new.Checked = true;
            // The three check boxes are stacked 26 pixels apart, at y = 220, 246 and 272. After
            // the loop y is 298, where the representation row goes, with its label 3 pixels lower
            // so the text lines up.
            int y = 220;
            foreach (CheckBox ck in new[] { ck_existProp, ck_existGeom, ck_new })
            {
                ck.SetBounds(10, y, 340, 22);
                Controls.Add(ck);
                y += 26;
            }
            Controls.Add(new Label { Text = diz.TrMsg("Rappresentazione 3D"), Location = new Point(10, y + 3), AutoSize = true });
            cb_representation.DropDownStyle = ComboBoxStyle.DropDownList;
            cb_representation.Items.AddRange(new object[] { "Brep", "Tessellation" });
            cb_representation.SelectedIndex = (int)IFCREPRESENTATION_TYPE.BREP;
            cb_representation.SetBounds(170, y, 180, 22);
            Controls.Add(cb_representation);

            // The buttons have fixed positions near the bottom of the 390-pixel client area, below
            // the last row, which ends at about 320.
            Button b_ok = new Button { Text = diz.TrMsg("Importa"), DialogResult = DialogResult.OK, Bounds = new Rectangle(190, 350, 75, 25) };
            Button b_cancel = new Button { Text = diz.TrMsg("Annulla"), DialogResult = DialogResult.Cancel, Bounds = new Rectangle(275, 350, 75, 25) };
            // The Click handler runs before the modal dialog closes, so the native list is trimmed
            // before ShowDialog returns OK. Cancel never touches it.
            b_ok.Click += b_ok_Click;
            Controls.Add(b_ok);
            Controls.Add(b_cancel);
            AcceptButton = b_ok;
            CancelButton = b_cancel;
        }

        // from the last index down, so the indexes still to remove stay valid
        private void b_ok_Click(object sender, EventArgs e)
        {
            // For example, with five items where 1 and 3 are unchecked, index 3 is removed first
            // and then index 1. Index 1 still points to the same entry because only the entries
            // after it have shifted.
            for (int i = clb_elementi.Items.Count - 1; i >= 0; i--)
                if (!clb_elementi.GetItemChecked(i))
                    CDIFCApp.unmanagedRemoveIfcImpElementName(i);
        }
    }
}
