/*
 * Shows the entries of a list as check boxes, each pre-checked from its Item1. On closing with OK,
 * every checked index has its tuple replaced with Item1 true, in the caller's list. Entries the
 * user unchecks keep their old tuple, so a true is never turned back to false.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Quatania.CDTranslatorMgd;

namespace Quatania.CDBIM_PQ_Set
{
  /// <summary>Choice of object types: on OK the chosen entries of the list are replaced in place
  /// with Item1 = true.</summary>
  public class FormSelectObjs : Form
  {
    /// <summary>
    /// The caller's list, changed in place; its order is the order of the check box items.
    /// </summary>
    private readonly List<Tuple<bool, string>> oggetti;
    private readonly CheckedListBox lista = new CheckedListBox { Name = "lista", Dock = DockStyle.Fill, CheckOnClick = true };

    public FormSelectObjs(List<Tuple<bool, string>> _oggetti, IDizionarioMgd diz)
    {
      oggetti = _oggetti;
      Text = diz.TrMsg("Selezione tipi di oggetto");
      Size = new System.Drawing.Size(340, 420);
      StartPosition = FormStartPosition.CenterParent;
      foreach (var o in oggetti)
        lista.Items.Add(o.Item2, o.Item1);
      Button b_ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
      Button b_cancel = new Button { Text = diz.TrMsg("Annulla"), DialogResult = DialogResult.Cancel };
      FlowLayoutPanel basso = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true, FlowDirection = FlowDirection.RightToLeft };
      basso.Controls.AddRange(new Control[] { b_cancel, b_ok });
      AcceptButton = b_ok;
      CancelButton = b_cancel;
      Controls.Add(lista);
      Controls.Add(basso);
      // Indexes of lista match those of oggetti because the items were added in list order.
      FormClosing += (s, e) =>
      {
        if (DialogResult == DialogResult.OK)
          foreach (int i in lista.CheckedIndices)
            oggetti[i] = new Tuple<bool, string>(true, oggetti[i].Item2);
      };
    }
  }
}
