/*
 * Collects loft options: a ruled check box, a normals choice read by index, and a layer list that
 * is enabled only while the per-layer check box is on. The layers of the caller's sorted
 * dictionary fill the list, checked from their values. On closing with OK, each checked layer is
 * set to true in that dictionary; unchecked layers keep their old value. The getters read the
 * controls after the dialog has closed.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Quatania.CDTranslatorMgd;

namespace CDBIMUTILS
{
  /// <summary>Loft options (ruled, normals) and, with the layer filter, the layers whose sections
  /// are lofted one group each: on OK the chosen layers are set to true.</summary>
  public class FormCDLoft : Form
  {
    private readonly SortedDictionary<string, bool> layers;
    private readonly CheckBox ck_rigato = new CheckBox { Name = "ck_rigato", AutoSize = true };
    private readonly ComboBox cb_normale = new ComboBox { Name = "cb_normale", DropDownStyle = ComboBoxStyle.DropDownList, Width = 220 };
    private readonly CheckBox ck_filtro = new CheckBox { Name = "ck_filtro", AutoSize = true };
    private readonly CheckedListBox lista = new CheckedListBox { Name = "lista", Dock = DockStyle.Fill, CheckOnClick = true, Enabled = false };

    public FormCDLoft(IDizionarioMgd diz, SortedDictionary<string, bool> _layers)
    {
      layers = _layers;
      Text = diz.TrMsg("Loft delle sezioni");
      Size = new System.Drawing.Size(340, 460);
      StartPosition = FormStartPosition.CenterParent;
      ck_rigato.Text = diz.TrMsg("Loft rigato");
      ck_filtro.Text = diz.TrMsg("Un loft per ogni layer scelto");
      foreach (string n in new[] { "Nessuna", "Sezione iniziale", "Sezione finale", "Sezioni iniziale e finale", "Tutte le sezioni" })
        cb_normale.Items.Add(diz.TrMsg(n));
      // Index 0 is the first of the five entries, so no normals unless the user chooses.
      cb_normale.SelectedIndex = 0;
      foreach (string l in layers.Keys)
        lista.Items.Add(l, layers[l]);
      ck_filtro.CheckedChanged += (s, e) => lista.Enabled = ck_filtro.Checked;
      FlowLayoutPanel alto = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true, FlowDirection = FlowDirection.TopDown };
      alto.Controls.AddRange(new Control[] { ck_rigato, new Label { Text = diz.TrMsg("Normali alle sezioni"), AutoSize = true }, cb_normale, ck_filtro });
      Button b_ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
      Button b_cancel = new Button { Text = diz.TrMsg("Annulla"), DialogResult = DialogResult.Cancel };
      FlowLayoutPanel basso = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true, FlowDirection = FlowDirection.RightToLeft };
      basso.Controls.AddRange(new Control[] { b_cancel, b_ok });
      AcceptButton = b_ok;
      CancelButton = b_cancel;
      Controls.Add(lista);
      Controls.Add(alto);
      Controls.Add(basso);
      FormClosing += (s, e) =>
      {
        if (DialogResult == DialogResult.OK)
          foreach (string l in lista.CheckedItems.Cast<string>().ToList())
            layers[l] = true;
      };
    }

    public bool GetRuled() { return ck_rigato.Checked; }
    /// <summary>
    /// 0 to 4, in the order of the five entries added above.
    /// </summary>
    public int GetNormal() { return cb_normale.SelectedIndex; }
    public bool FiltroLayer() { return ck_filtro.Checked; }
  }
}
