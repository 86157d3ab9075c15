// Stand-in for the sign-in pages of the B2C service: the user name for a policy, with the
// "forgot password" choice of the B2C pages and cancel.
using System.Windows.Forms;

namespace Microsoft.Identity.Client
{
    internal class FormAccesso : Form
    {
        /// <summary>
        /// Only a user name is asked, with no password field, so any non-blank name signs in,
        /// unlike the B2C sign-in pages, which check the account's credentials.
        /// </summary>
        readonly TextBox utente = new TextBox { Name = "utente", Width = 220 };

        public FormAccesso(string policy, string nome)
        {
            Name = "FormAccesso";
            Text = "Accesso - " + policy;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            utente.Text = nome ?? "";
            Button ok = new Button { Text = "Accedi", DialogResult = DialogResult.OK, Enabled = utente.Text != "" };
            Button password = new Button { Text = "Password dimenticata?", DialogResult = DialogResult.Retry, AutoSize = true };
            Button annulla = new Button { Text = "Annulla", DialogResult = DialogResult.Cancel };
            utente.TextChanged += (s, e) => ok.Enabled = utente.Text.Trim() != "";
            FlowLayoutPanel p = new FlowLayoutPanel { AutoSize = true, FlowDirection = FlowDirection.TopDown, WrapContents = false, Padding = new Padding(8) };
            FlowLayoutPanel b = new FlowLayoutPanel { AutoSize = true, WrapContents = false };
            b.Controls.AddRange(new Control[] { ok, password, annulla });
            p.Controls.AddRange(new Control[] { new Label { Text = "Utente (" + policy + ")", AutoSize = true }, utente, b });
            Controls.Add(p);
            AcceptButton = ok;
            CancelButton = annulla;
        }

        public string Nome => utente.Text.Trim();
    }
}
