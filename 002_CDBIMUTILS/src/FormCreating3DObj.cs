using System.Linq;
using System.Windows.Forms;
using Quatania.CADInterfaceMgd;
using Quatania.CDTranslatorMgd;
using Quatania.ProjectManager;

namespace CDBIMUTILS
{
  /// <summary>Builds the 3D objects of the used groups when it opens: one object per alignment and
  /// object id of a group, from its faces, on the layer BIM_&lt;group layer&gt;, as a mesh or a solid
  /// after the symbol CDBIMS3DMOD; its length is the span of the faces' chainages.</summary>
  public class FormCreating3DObj : Form
  {
    public FormCreating3DObj(IDizionarioMgd diz, Model3D m3d, Hydraulics hyd)
    {
      Text = diz.TrMsg("Creazione oggetti 3D");
      FormBorderStyle = FormBorderStyle.FixedDialog;
      StartPosition = FormStartPosition.CenterScreen;
      ClientSize = new System.Drawing.Size(400, 110);
      var barra = new ProgressBar { Name = "barra", Left = 12, Top = 12, Width = 376 };
      var esito = new Label { Name = "lbl_esito", Left = 12, Top = 44, Width = 376 };
      var chiudi = new Button { Name = "btn_chiudi", Text = diz.TrMsg("Chiudi"), Left = 313, Top = 76, DialogResult = DialogResult.OK, Enabled = false };
      Controls.AddRange(new Control[] { barra, esito, chiudi });
      AcceptButton = chiudi;
      Shown += (s, e) =>
      {
        string mode3d = "MESH";
        var sym = new CADDatoArrayMgd();
        CDProjectManager.Utils().GetSym("CDBIMS3DMOD", sym);
        if (sym.GetCount() == 1)
          mode3d = sym[0].GetStringa();
        var oggetti = m3d.GetAllUsedObjectsElements().SelectMany(g => g.GroupBy(t => new { t.TracInternalName, t.Obj3DId })).ToList();
        barra.Maximum = oggetti.Count;
        int creati = 0;
        foreach (var ogg in oggetti)
        {
          var facce = new CADDatoArrayMgd();
          foreach (Model3DElement el in ogg)
            facce.Add(-1, el.EntID);
          Model3DElement primo = ogg.First();
          string tr = m3d.TracNames.TryGetValue(primo.TracInternalName, out string n) && n != "" ? n : primo.TracInternalName;
          IEntityIDMgd id;
          if (CadUtility.DrawObject3D(out id, facce, "BIM_" + primo.Layer, primo.ColorIndex, ogg.Max(t => t.Prog) - ogg.Min(t => t.Prog), mode3d, tr) != CadUtility.OBJECT3D_TYPE.NONE)
            creati++;
          barra.Value++;
          barra.Refresh();
        }
        esito.Text = string.Format(diz.TrMsg("Oggetti 3D creati: {0} di {1}"), creati, oggetti.Count);
        chiudi.Enabled = true;
      };
    }
  }
}
