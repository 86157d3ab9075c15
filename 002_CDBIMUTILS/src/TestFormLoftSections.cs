/*
 * Dialog that shows the names of the given sections and lets the user tick which section layers to
 * loft, and whether to join them into one solid. It writes the choice into the caller's own list
 * object, so after ShowDialog returns OK the caller reads that list and calls GetUnisci for the
 * join option. Nothing is written on Cancel.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Quatania.CDEngineeringMix.Sezione;
using Quatania.CDTranslatorMgd;
using Quatania.GenericDatoMgd;

namespace CDBIMUTILS
{
  /// <summary>The sections found for the chosen labels and the section layers to loft: on OK the
  /// chosen layers are replaced in place with Item2 = true; "Unisci" lofts one solid through all.</summary>
  public class TestFormLoftSections : Form
  {
    private readonly List<Tuple<string, bool>> layers;
    private readonly CheckedListBox lista = new CheckedListBox { Name = "lista", Dock = DockStyle.Fill, CheckOnClick = true };
    private readonly CheckBox ck_unisci = new CheckBox { Name = "ck_unisci", AutoSize = true, Dock = DockStyle.Bottom };

    public TestFormLoftSections(List<ISezioneMgd> sezioni, List<Tuple<string, bool>> _layers, IDizionarioMgd diz)
    {
      // This is the caller's list, not a copy, so the FormClosing handler changes the list the
      // caller still holds.
      layers = _layers;
      Text = diz.TrMsg("Loft delle sezioni");
      Size = new System.Drawing.Size(340, 460);
      StartPosition = FormStartPosition.CenterParent;
      ListBox sez = new ListBox { Name = "sezioni", Dock = DockStyle.Top, Height = 120, SelectionMode = SelectionMode.None };
      // Each name is read through getDato into a DatoMgd, and its stringa text is shown. The list
      // box is read-only because SelectionMode is None.
      foreach (ISezioneMgd s in sezioni)
      {
        DatoMgd nome = new DatoMgd();
        s.getDato((int)ISezioneMgd.ESezMember.eSezNome, nome);
        sez.Items.Add(nome.stringa);
      }
      // The index of each item here is the same as its index in layers, and the closing handler
      // relies on that when it uses CheckedIndices.
      foreach (var l in layers)
        lista.Items.Add(l.Item1, l.Item2);
      ck_unisci.Text = diz.TrMsg("Unisci: un solido per tutte le sezioni");
      Button b_ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
      Button b_cancel = new Button { Text = diz.TrMsg("Annulla"), DialogResult = DialogResult.Cancel };
      FlowLayoutPanel basso = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true, FlowDirection = FlowDirection.RightToLeft };
      basso.Controls.AddRange(new Control[] { b_cancel, b_ok });
      AcceptButton = b_ok;
      CancelButton = b_cancel;
      // Docked controls are laid out from the last one added back to the first. The bottom panel
      // and check box take the bottom edge, the two labels and the section list stack from the
      // top, and lista, added first, fills what is left.
      Controls.Add(lista);
      Controls.Add(new Label { Text = diz.TrMsg("Layer da unire"), Dock = DockStyle.Top });
      Controls.Add(sez);
      Controls.Add(new Label { Text = diz.TrMsg("Sezioni"), Dock = DockStyle.Top });
      Controls.Add(ck_unisci);
      Controls.Add(basso);
      // The handler runs on every close but changes the list only for OK. It rebuilds each checked
      // tuple with Item2 = true, because tuples cannot be changed in place.
      FormClosing += (s, e) =>
      {
        if (DialogResult == DialogResult.OK)
          foreach (int i in lista.CheckedIndices)
            layers[i] = new Tuple<string, bool>(layers[i].Item1, true);
      };
    }

    public bool GetUnisci() { return ck_unisci.Checked; }
  }
}
