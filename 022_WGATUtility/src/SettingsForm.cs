/*
 * Modal dialog for the path of Whitebox GAT: the text box starts from settings.Wgat_path, and the
 * browse button fills it from a file dialog. Only OK stores the text in the Settings object passed
 * in and writes that object to settings.xml in the CD folder before closing with OK.
 */
using System;
using System.Windows.Forms;
using Quatania.ProjectManager;

namespace WGATUtility
{
  /// <summary>Percorso dell'applicazione Whitebox GAT, salvato in &lt;CD&gt;\settings.xml.</summary>
  public class SettingsForm : Form
  {
    Settings settings;
    WGATutility wgatUti;
    TextBox tb_path = new TextBox();

    public SettingsForm(Settings _settings, WGATutility _wgatUti)
    {
      settings = _settings;
      wgatUti = _wgatUti;
      Text = "Impostazioni";
      FormBorderStyle = FormBorderStyle.FixedDialog;
      MaximizeBox = MinimizeBox = false;
      StartPosition = FormStartPosition.CenterParent;
      ClientSize = new System.Drawing.Size(430, 90);
      Controls.Add(new Label { Text = "Percorso di Whitebox GAT:", Left = 10, Top = 10, AutoSize = true });
      tb_path.SetBounds(10, 30, 370, 22);
      tb_path.Name = "tb_path";
      tb_path.Text = settings.Wgat_path;
      Controls.Add(tb_path);
      Button b_sfoglia = new Button { Text = "...", Left = 385, Top = 29, Width = 35 };
      b_sfoglia.Click += b_sfoglia_Click;
      Controls.Add(b_sfoglia);
      Button b_ok = new Button { Text = "OK", Left = 260, Top = 60, Width = 75 };
      b_ok.Click += b_ok_Click;
      Controls.Add(b_ok);
      // Annulla closes with Cancel and touches neither the Settings object nor the file.
      Button b_annulla = new Button { Text = "Annulla", Left = 345, Top = 60, Width = 75, DialogResult = DialogResult.Cancel };
      Controls.Add(b_annulla);
      AcceptButton = b_ok;
      CancelButton = b_annulla;
    }

    private void b_sfoglia_Click(object sender, EventArgs e)
    {
      OpenFileDialog dialog = new OpenFileDialog();
      dialog.Title = "Seleziona l'applicazione Whitebox GAT";
      dialog.CheckFileExists = true;
      if (dialog.ShowDialog() == DialogResult.OK)
        tb_path.Text = dialog.FileName;
    }

    private void b_ok_Click(object sender, EventArgs e)
    {
      // The caller's Settings instance is changed first; the whole object is then written to the
      // file.
      settings.Wgat_path = tb_path.Text;
      SettingsSerializer.WriteXML(settings, CDProjectManager.Utils().GetCDPath() + "\\settings.xml");
      DialogResult = DialogResult.OK;
    }
  }
}
