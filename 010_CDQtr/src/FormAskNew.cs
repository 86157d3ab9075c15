/*
 * A fixed dialog asks for the name of a new style. It closes with OK only when B_ok_Click accepts
 * the name, and the caller then reads the name with GetStile. A name is rejected if it is empty,
 * contains characters invalid in a file name, or matches an existing style name in any letter
 * case.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Quatania.CDTranslatorMgd;

namespace CDQtr
{
    /// <summary>
    /// Chiede il nome di un nuovo stile: non vuoto, valido come nome di file e diverso dagli stili
    /// esistenti.
    /// </summary>
    public class FormAskNew : Form
    {
        /// <summary>
        /// Existing style names, read only to reject duplicates.
        /// </summary>
        List<string> stili;
        IDizionarioMgd diz;
        TextBox tb_nome = new TextBox { Name = "tb_nome", Left = 10, Top = 28, Width = 220 };

        public FormAskNew(List<string> _stili, IDizionarioMgd _diz)
        {
            stili = _stili;
            diz = _diz;
            Text = diz.TrMsg("Nuovo stile");
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            ClientSize = new System.Drawing.Size(240, 95);
            Button b_ok = new Button { Name = "b_ok", Text = diz.TrMsg("OK"), Left = 74, Top = 60 };
            // Only b_annulla carries a DialogResult; b_ok closes the dialog indirectly, when
            // B_ok_Click sets the form's DialogResult.
            Button b_annulla = new Button { Name = "b_annulla", Text = diz.TrMsg("Annulla"), Left = 155, Top = 60, DialogResult = DialogResult.Cancel };
            b_ok.Click += B_ok_Click;
            Controls.AddRange(new Control[] { new Label { Text = diz.TrMsg("Nome del nuovo stile:"), Left = 10, Top = 8, Width = 220 }, tb_nome, b_ok, b_annulla });
            AcceptButton = b_ok;
            CancelButton = b_annulla;
        }

        public string GetStile()
        {
            // The name is trimmed, so "  Nuovo " is both checked and returned as "Nuovo".
            return tb_nome.Text.Trim();
        }

        void B_ok_Click(object sender, EventArgs e)
        {
            string nome = GetStile();
            // The explicit nine-character list is checked in addition to the platform's invalid
            // file-name characters, so those nine are rejected whatever the platform list holds.
            if (nome == "" || nome.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0 || nome.IndexOfAny(new[] { '\\', '/', ':', '*', '?', '"', '<', '>', '|' }) >= 0)
                MessageBox.Show(null, diz.TrMsg("Nome dello stile non valido!"), "CIVIL Design");
            else if (stili.Exists(s => string.Equals(s, nome, StringComparison.OrdinalIgnoreCase)))
                MessageBox.Show(null, diz.TrMsg("Lo stile esiste già!"), "CIVIL Design");
            else
                DialogResult = DialogResult.OK;
        }
    }
}
