/*
 * Shows one read-only row per terrain model with its cut, fill and neutral totals. Each column's
 * name is the untranslated key and its header the translated one. Numbers are formatted N3: three
 * decimals with the current culture's group separators, 1234.5 showing as 1,234.500 in an English
 * culture. The single button is both accept and cancel, so Enter and Esc close it.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Quatania.CDTranslatorMgd;

namespace CDBIMUTILS
{
  /// <summary>Report of cut, fill and neutral totals, one row per terrain model.</summary>
  public class FormReportVolumi : Form
  {
    public FormReportVolumi(IDizionarioMgd diz, List<VolumeReport> report)
    {
      Text = diz.TrMsg("Report volumi");
      StartPosition = FormStartPosition.CenterScreen;
      ClientSize = new System.Drawing.Size(720, 240);
      var griglia = new DataGridView
      {
        Name = "griglia", Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false,
        RowHeadersVisible = false, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill,
      };
      foreach (string c in new[] { "Modello", "Area sterro [m²]", "Volume sterro [m³]", "Area riporto [m²]", "Volume riporto [m³]", "Area neutra [m²]" })
        griglia.Columns.Add(c, diz.TrMsg(c));
      foreach (VolumeReport r in report)
        griglia.Rows.Add(r.Model, r.TotStArea.ToString("N3"), r.TotStVolume.ToString("N3"), r.TotRiArea.ToString("N3"), r.TotRiVolume.ToString("N3"), r.TotNeArea.ToString("N3"));
      var chiudi = new Button { Name = "btn_chiudi", Text = diz.TrMsg("Chiudi"), Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
      Controls.Add(griglia);
      Controls.Add(chiudi);
      AcceptButton = CancelButton = chiudi;
    }
  }
}
