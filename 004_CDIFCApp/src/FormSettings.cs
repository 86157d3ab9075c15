using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Quatania.CADFactoryMgd;
using Quatania.CDTranslatorMgd;
using Quatania.GenericDatoMgd;

namespace CDIFCApp
{
    /// <summary>
    /// Export settings: representation, thickness of points and polylines, author, IFC version and
    /// model translation (two points, typed or picked in the drawing with the dialogs hidden).
    /// OK writes the values into the settings it was given.
    /// </summary>
    public class FormSettings : Form
    {
        private IfcSettings settings;
        private IDizionarioMgd diz;
        public Form FormChiamante { get; set; }

        private ComboBox cb_representation = new ComboBox();
        private ComboBox cb_ifcVer = new ComboBox();
        private NumericUpDown nud_pointThick = Numero();
        private NumericUpDown nud_polyThick = Numero();
        private CheckBox ck_polyPntSolid = new CheckBox();
        private TextBox tb_givenName = new TextBox();
        private TextBox tb_familyName = new TextBox();
        private TextBox tb_organization = new TextBox();
        private CheckBox ck_traslazione = new CheckBox();
        private NumericUpDown[] nud_from = { Numero(), Numero(), Numero() };
        private NumericUpDown[] nud_to = { Numero(), Numero(), Numero() };
        private Button b_ok = new Button();
        private Button b_cancel = new Button();
        private int y = 10;

        public FormSettings(IfcSettings _settings, IDizionarioMgd _diz)
        {
            settings = _settings;
            diz = _diz;
            Text = diz.TrMsg("Impostazioni IFC");
            Icon = Icon.FromHandle(Properties.Resources.settings16.GetHicon());
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(430, 400);

            cb_representation.DropDownStyle = ComboBoxStyle.DropDownList;
            cb_representation.Items.AddRange(settings.GetRepresentationStrings().Values.ToArray());
            Riga("Rappresentazione 3D", cb_representation);
            cb_ifcVer.DropDownStyle = ComboBoxStyle.DropDownList;
            cb_ifcVer.Items.AddRange(new object[] { "IFC4", "IFC4X1" });
            Riga("Versione IFC", cb_ifcVer);
            Riga("Spessore punti", nud_pointThick);
            Riga("Spessore polilinee", nud_polyThick);
            Riga("", ck_polyPntSolid).Text = diz.TrMsg("Punti e polilinee come solidi");
            Riga("Nome", tb_givenName);
            Riga("Cognome", tb_familyName);
            Riga("Organizzazione", tb_organization);
            Riga("", ck_traslazione).Text = diz.TrMsg("Trasla il modello");
            RigaPunto("Da punto", nud_from);
            RigaPunto("A punto", nud_to);

            b_ok.Text = diz.TrMsg("OK");
            b_ok.DialogResult = DialogResult.OK;
            b_ok.SetBounds(260, y + 10, 75, 25);
            b_ok.Click += b_ok_Click;
            b_cancel.Text = diz.TrMsg("Annulla");
            b_cancel.DialogResult = DialogResult.Cancel;
            b_cancel.SetBounds(345, y + 10, 75, 25);
            Controls.Add(b_ok);
            Controls.Add(b_cancel);
            AcceptButton = b_ok;
            CancelButton = b_cancel;
            ClientSize = new Size(430, y + 45);

            cb_representation.SelectedIndex = settings.GetRepresentationStrings().Keys.ToList().IndexOf(settings.RepresentationType);
            cb_ifcVer.SelectedItem = settings.IfcVer;
            if (cb_ifcVer.SelectedIndex < 0) cb_ifcVer.SelectedIndex = 0;
            nud_pointThick.Value = (decimal)settings.PointThick;
            nud_polyThick.Value = (decimal)settings.PolyThick;
            ck_polyPntSolid.Checked = settings.IsPolyPntSolid;
            tb_givenName.Text = settings.GivenName;
            tb_familyName.Text = settings.FamilyName;
            tb_organization.Text = settings.Organization;
            ck_traslazione.Checked = settings.IsModelTraslation;
            MostraPunto(nud_from, settings.PntFrom);
            MostraPunto(nud_to, settings.PntTo);
        }

        private Control Riga(string etichetta, Control c)
        {
            Controls.Add(new Label { Text = diz.TrMsg(etichetta), Location = new Point(10, y + 3), AutoSize = true });
            c.SetBounds(150, y, 270, 22);
            Controls.Add(c);
            y += 30;
            return c;
        }

        private void RigaPunto(string etichetta, NumericUpDown[] xyz)
        {
            Controls.Add(new Label { Text = diz.TrMsg(etichetta), Location = new Point(10, y + 3), AutoSize = true });
            for (int i = 0; i < 3; i++)
            {
                xyz[i].SetBounds(100 + i * 85, y, 80, 22);
                Controls.Add(xyz[i]);
            }
            Button pick = new Button { Text = "...", Bounds = new Rectangle(360, y - 1, 60, 24) };
            pick.Click += (s, e) => PrendiPunto(xyz);
            Controls.Add(pick);
            y += 30;
        }

        private static NumericUpDown Numero()
        {
            return new NumericUpDown { DecimalPlaces = 3, Minimum = -1000000000, Maximum = 1000000000 };
        }

        private static void MostraPunto(NumericUpDown[] xyz, Point3DMgd p)
        {
            double[] v = { p?.x ?? 0, p?.y ?? 0, p?.z ?? 0 };
            for (int i = 0; i < 3; i++)
                xyz[i].Value = (decimal)v[i];
        }

        // the dialogs turn transparent while the point is picked in the drawing (hiding a modal
        // dialog would close it)
        private void PrendiPunto(NumericUpDown[] xyz)
        {
            if (FormChiamante != null) FormChiamante.Opacity = 0;
            Opacity = 0;
            Point3DMgd pt;
            if (CADFactory.GetGeneralUtils().GetPoint(null, diz.TrMsg("\nSelezionare il punto:"), out pt) == 1)
                MostraPunto(xyz, pt);
            if (FormChiamante != null) FormChiamante.Opacity = 1;
            Opacity = 1;
        }

        private void b_ok_Click(object sender, EventArgs e)
        {
            settings.RepresentationType = settings.GetRepresentationStrings().Keys.ElementAt(cb_representation.SelectedIndex);
            settings.IfcVer = (string)cb_ifcVer.SelectedItem;
            settings.PointThick = (double)nud_pointThick.Value;
            settings.PolyThick = (double)nud_polyThick.Value;
            settings.IsPolyPntSolid = ck_polyPntSolid.Checked;
            settings.GivenName = tb_givenName.Text;
            settings.FamilyName = tb_familyName.Text;
            settings.Organization = tb_organization.Text;
            settings.IsModelTraslation = ck_traslazione.Checked;
            settings.PntFrom = new Point3DMgd((double)nud_from[0].Value, (double)nud_from[1].Value, (double)nud_from[2].Value);
            settings.PntTo = new Point3DMgd((double)nud_to[0].Value, (double)nud_to[1].Value, (double)nud_to[2].Value);
        }
    }
}
