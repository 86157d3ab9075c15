/*
 * Lists the groups of the section model, each checked if any of its elements is used, and the
 * sewer networks, checked from their IsUsed. Only OK writes back: every element's IsUsed follows
 * whether its layer is checked, each network's follows its check box, and DeleteObj3D follows the
 * delete box. Cancel leaves the model and networks as they were.
 */
using System.Linq;
using System.Windows.Forms;
using Quatania.CDTranslatorMgd;

namespace CDBIMUTILS
{
  /// <summary>Choice of the groups (layers 3D_*) of the section model and of the sewer networks whose
  /// 3D objects are built, or, with "Elimina", deleted.</summary>
  public class FormProject3DObj : Form
  {
    public bool DeleteObj3D { get; set; }

    public FormProject3DObj(IDizionarioMgd diz, Model3D m3d, Hydraulics hyd)
    {
      Text = diz.TrMsg("Oggetti 3D da modello");
      FormBorderStyle = FormBorderStyle.FixedDialog;
      MaximizeBox = MinimizeBox = false;
      StartPosition = FormStartPosition.CenterScreen;
      ClientSize = new System.Drawing.Size(420, 330);
      var gruppi = new CheckedListBox { Name = "lb_gruppi", Left = 12, Top = 28, Width = 396, Height = 140, CheckOnClick = true };
      // Groups are the keys of Lay_ids; an element whose layer is not among them never shows here
      // and becomes unused on OK.
      foreach (string lay in m3d.Lay_ids.Keys)
        gruppi.Items.Add(lay, m3d.Elements.Any(t => t.Layer == lay && t.IsUsed));
      var reti = new CheckedListBox { Name = "lb_reti", Left = 12, Top = 194, Width = 396, Height = 70, CheckOnClick = true };
      foreach (Sewer s in hyd.RetiSewer)
        reti.Items.Add(s.NomeRete, s.IsUsed);
      var elimina = new CheckBox { Name = "ck_elimina", Text = diz.TrMsg("Elimina gli oggetti 3D dei gruppi scelti"), Left = 12, Top = 270, Width = 396 };
      var ok = new Button { Name = "btn_ok", Text = "OK", Left = 240, Top = 298, DialogResult = DialogResult.OK };
      var annulla = new Button { Name = "btn_annulla", Text = diz.TrMsg("Annulla"), Left = 330, Top = 298, DialogResult = DialogResult.Cancel };
      ok.Click += (s, e) =>
      {
        foreach (Model3DElement el in m3d.Elements)
          el.IsUsed = gruppi.CheckedItems.Contains(el.Layer);
        for (int i = 0; i < hyd.RetiSewer.Count; i++)
          hyd.RetiSewer[i].IsUsed = reti.GetItemChecked(i);
        DeleteObj3D = elimina.Checked;
      };
      Controls.AddRange(new Control[]
      {
        new Label { Text = diz.TrMsg("Gruppi del modello 3D:"), Left = 12, Top = 8, Width = 396 }, gruppi,
        new Label { Text = diz.TrMsg("Reti fognarie:"), Left = 12, Top = 174, Width = 396 }, reti, elimina, ok, annulla,
      });
      AcceptButton = ok;
      CancelButton = annulla;
    }
  }
}
