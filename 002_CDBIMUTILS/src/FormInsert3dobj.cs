/*
 * Offers three insertion modes as radio buttons, each with its combo box on the same row: ordinary
 * point objects, a point attribute, or special objects, with object keys sorted. OK checks that
 * the combo of the chosen mode has a selection and otherwise keeps the form open. SelectedObjKey
 * is filled only in mode 1 and SelectedSpecialObj only in mode 3. GetIportMode gives the mode as
 * 1, 2 or 3, and GetWhereToFind turns the attribute entry into its number.
 */
using System.Linq;
using System.Windows.Forms;
using Quatania.CDTranslatorMgd;

namespace CDBIMUTILS
{
  /// <summary>Choice of the 3D point object to insert: one object on the selected points (mode 1),
  /// the object named by an attribute of each survey point (mode 2: PUNTO0, PUNTO5 or PUNTO6), or a
  /// special object (mode 3).</summary>
  public class FormInsert3dobj : Form
  {
    public string SelectedObjKey { get; set; } = "";
    public SinglePointObject SelectedSpecialObj { get; set; }

    private readonly RadioButton rb_oggetto, rb_attributo, rb_speciale;
    private readonly ComboBox cb_oggetti, cb_attributo, cb_speciali;
    /// <summary>
    /// One number for each entry of cb_attributo, in the same order: index 1 (Codice) gives 5.
    /// </summary>
    private static readonly int[] attributi = { 0, 5, 6 };

    public FormInsert3dobj(IDizionarioMgd diz, PointObjects pObjs)
    {
      Text = diz.TrMsg("Inserimento oggetti 3D");
      FormBorderStyle = FormBorderStyle.FixedDialog;
      MaximizeBox = MinimizeBox = false;
      StartPosition = FormStartPosition.CenterScreen;
      ClientSize = new System.Drawing.Size(420, 200);
      // All three radio buttons are direct children of the form, so checking one unchecks the
      // others.
      rb_oggetto = Scelta("rb_oggetto", diz.TrMsg("Oggetto su punti o blocchi"), 12, true);
      cb_oggetti = Lista("cb_oggetti", 12, pObjs.Objs.Where(t => t.Value.SpecialType == SinglePointObject.SPECIAL_POINT_OBJ_TYPE.NONE).Select(t => t.Key).OrderBy(k => k).ToArray());
      rb_attributo = Scelta("rb_attributo", diz.TrMsg("Oggetto dall'attributo del punto"), 48, false);
      cb_attributo = Lista("cb_attributo", 48, new[] { diz.TrMsg("Simbolo (PUNTO0)"), diz.TrMsg("Codice (PUNTO5)"), diz.TrMsg("Progressiva (PUNTO6)") });
      rb_speciale = Scelta("rb_speciale", diz.TrMsg("Oggetto speciale"), 84, false);
      cb_speciali = Lista("cb_speciali", 84, pObjs.Objs.Where(t => t.Value.SpecialType != SinglePointObject.SPECIAL_POINT_OBJ_TYPE.NONE).Select(t => t.Key).OrderBy(k => k).ToArray());
      var ok = new Button { Name = "btn_ok", Text = "OK", Left = 240, Top = 160, DialogResult = DialogResult.OK };
      var annulla = new Button { Name = "btn_annulla", Text = diz.TrMsg("Annulla"), Left = 330, Top = 160, DialogResult = DialogResult.Cancel };
      ok.Click += (s, e) =>
      {
        // la scelta del modo richiede il suo oggetto
        ComboBox cb = rb_oggetto.Checked ? cb_oggetti : rb_attributo.Checked ? cb_attributo : cb_speciali;
        // A kind with no objects leaves its combo at -1.
        if (cb.SelectedIndex < 0)
        {
          // The button has already set OK before Click runs; resetting to None cancels the close.
          DialogResult = DialogResult.None;
          return;
        }
        SelectedObjKey = rb_oggetto.Checked ? (string)cb_oggetti.SelectedItem : "";
        // The combo items are keys of pObjs.Objs, so the lookup finds the chosen object.
        SelectedSpecialObj = rb_speciale.Checked ? pObjs.Objs[(string)cb_speciali.SelectedItem] : null;
      };
      Controls.AddRange(new Control[] { ok, annulla });
      AcceptButton = ok;
      CancelButton = annulla;
    }

    private RadioButton Scelta(string nome, string testo, int top, bool scelta)
    {
      var rb = new RadioButton { Name = nome, Text = testo, Left = 12, Top = top, Width = 200, Checked = scelta };
      Controls.Add(rb);
      return rb;
    }

    private ComboBox Lista(string nome, int top, object[] voci)
    {
      var cb = new ComboBox { Name = nome, Left = 220, Top = top, Width = 185, DropDownStyle = ComboBoxStyle.DropDownList };
      cb.Items.AddRange(voci);
      // Combos with entries start on the first one; an empty one stays at -1.
      if (voci.Length > 0)
        cb.SelectedIndex = 0;
      Controls.Add(cb);
      return cb;
    }

    public int GetIportMode() { return rb_oggetto.Checked ? 1 : rb_attributo.Checked ? 2 : 3; }
    /// <summary>
    /// No attribute selected gives 0, the same as the first entry.
    /// </summary>
    public int GetWhereToFind() { return cb_attributo.SelectedIndex < 0 ? 0 : attributi[cb_attributo.SelectedIndex]; }
  }
}
