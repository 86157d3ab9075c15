/*
 * Collects a source coordinate system code, a geoid and, optionally, a destination file, and
 * validates them before closing with OK. The code is checked by CDCoordSys.InizializzaDesc, which
 * fills the buffers exposed as CartSystDesc and Cod_proj. The geoid is then checked by
 * gestioneQuote, and on success it is written back into the caller's StringBuilder. Any failure
 * shows a message and leaves the dialog open, so the user can correct the input.
 */
using System;
using System.Text;
using System.Windows.Forms;
using Quatania.CDTranslatorMgd;

namespace MissionMgr
{
    /// <summary>
    /// Scelta del sistema cartografico d'origine (codice, descritto da InizializzaDesc), del geoide
    /// (gestioneQuote) e, se richiesto, del file di destinazione.
    /// </summary>
    public class CoordSysForm : Form
    {
        private IDizionarioMgd _diz;
        /// <summary>
        /// This is the caller's own buffer. It is changed in place only after gestioneQuote
        /// succeeds, so a cancelled dialog leaves it exactly as it was passed in.
        /// </summary>
        private StringBuilder _geoidCode;
        private ComboBox comboSistema = new ComboBox { Name = "comboSistema", Width = 200 };
        private Label labelDesc = new Label { Name = "labelDesc", AutoSize = true };
        private TextBox textGeoide = new TextBox { Name = "textGeoide", Width = 200 };
        private TextBox textFile = new TextBox { Name = "textFile", Width = 300 };
        private Button buttonFile = new Button { Text = "...", Width = 30 };

        /// <summary>
        /// Codice, CartSystDesc and Cod_proj are replaced by new builders on each OK press, so a
        /// reference taken before OK never sees the result.
        /// </summary>
        public StringBuilder Codice { get; private set; } = new StringBuilder();
        public StringBuilder CartSystDesc { get; private set; } = new StringBuilder();
        public StringBuilder Cod_proj { get; private set; } = new StringBuilder();
        public string Fullpathfile { get; private set; } = "";

        public CoordSysForm(IDizionarioMgd diz, string codice, string desc, string codProj, StringBuilder geoidCode,
                            bool showDestFolder, string cruiseTimeMin)
        {
            _diz = diz;
            _geoidCode = geoidCode;
            Text = _diz.TrMsg("Sistema di coordinate");
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            comboSistema.Items.AddRange(new object[] { "WGS84", "UTM32N", "UTM33N", "UTM34N" });
            // The code is set as text rather than as a selection, so a code outside the four
            // listed is kept and can also be typed in.
            comboSistema.Text = codice;
            labelDesc.Text = desc;
            textGeoide.Text = geoidCode.ToString();
            Button ok = new Button { Name = "buttonOK", Text = "OK" };
            Button annulla = new Button { Name = "buttonAnnulla", Text = _diz.TrMsg("Annulla"), DialogResult = DialogResult.Cancel };
            ok.Click += buttonOK_Click;
            buttonFile.Click += buttonFile_Click;
            AcceptButton = ok;
            CancelButton = annulla;

            TableLayoutPanel t = new TableLayoutPanel { ColumnCount = 3, AutoSize = true, Dock = DockStyle.Fill };
            t.Controls.Add(new Label { Text = _diz.TrMsg("Sistema d'origine"), AutoSize = true }, 0, 0);
            t.Controls.Add(comboSistema, 1, 0);
            t.Controls.Add(labelDesc, 1, 1);
            t.Controls.Add(new Label { Text = _diz.TrMsg("Geoide"), AutoSize = true }, 0, 2);
            t.Controls.Add(textGeoide, 1, 2);
            // Without showDestFolder, textFile is never shown and Fullpathfile comes back empty.
            if (showDestFolder)
            {
                t.Controls.Add(new Label { Text = _diz.TrMsg("File destinazione"), AutoSize = true }, 0, 3);
                t.Controls.Add(textFile, 1, 3);
                t.Controls.Add(buttonFile, 2, 3);
            }
            // cruiseTimeMin is displayed exactly as the caller passes it.
            t.Controls.Add(new Label { Text = _diz.TrMsg("Tempo di volo (min.sec)") + ": " + cruiseTimeMin, AutoSize = true }, 1, 4);
            t.Controls.Add(ok, 0, 5);
            t.Controls.Add(annulla, 1, 5);
            Controls.Add(t);
        }

        private void buttonFile_Click(object sender, EventArgs e)
        {
            // The filter offers two choices: CSV files and all files.
            SaveFileDialog dlg = new SaveFileDialog { Filter = "CSV (*.csv)|*.csv|*.*|*.*" };
            if (dlg.ShowDialog() == DialogResult.OK)
                textFile.Text = dlg.FileName;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Each buffer is created with capacity 256 for the called methods to fill.
            Codice = new StringBuilder(comboSistema.Text.Trim(), 256);
            CartSystDesc = new StringBuilder(256);
            Cod_proj = new StringBuilder(256);
            // An empty code skips the lookup and leaves the description empty, so checking moves
            // on to the geoid. A return of -1 keeps the dialog open.
            if (Codice.Length > 0 && CDCoordSys.InizializzaDesc(Codice, CartSystDesc, Cod_proj) == -1)
            {
                MessageBox.Show(_diz.TrMsg("Sistema cartografico sconosciuto"), "Civil Design");
                return;
            }
            // The label shows the looked-up description even if the geoid check below fails.
            labelDesc.Text = CartSystDesc.ToString();

            StringBuilder desc = new StringBuilder(256);
            StringBuilder geoide = new StringBuilder(textGeoide.Text.Trim(), 256);
            StringBuilder griglia = new StringBuilder(256);
            StringBuilder msg = new StringBuilder(256);
            int unita = 0, tipoInterp = 0;
            // Only a return of 1 counts as success. Otherwise the text that gestioneQuote left in
            // msg is translated and shown.
            if (CDCoordSys.gestioneQuote(desc, geoide, ref unita, griglia, ref tipoInterp, msg) != 1)
            {
                MessageBox.Show(_diz.TrMsg(msg.ToString()), "Civil Design");
                return;
            }
            // The geoid text as it stands after the call is what goes back to the caller.
            _geoidCode.Clear().Append(geoide.ToString());
            Fullpathfile = textFile.Text.Trim();
            // The ok button has no DialogResult of its own, so only this line closes the dialog;
            // every failure above keeps it open.
            DialogResult = DialogResult.OK;
        }
    }
}
