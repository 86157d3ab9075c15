/*
 * Builds in code a modal editor over the manager's Classifications list. Two chained
 * BindingSources drive it: bsCls over the list and bsSty over the current classification's
 * UserStyles. Through them the combos, text boxes and buttons change the list objects in place.
 * The element grid is unbound. MostraElementi fills it from the current style. SalvaElementi
 * checks the rows and writes them back to the style held in stileInGriglia. It runs before each
 * change of style and when OK closes the form, and a failed check keeps the form open.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Quatania.CDBIM_Objects;
using Quatania.CDTranslatorMgd;

namespace Quatania.CDBIM_Classifications
{
  /// <summary>The classification manager: classifications, their user styles and elements (added,
  /// edited and deleted in place) and the current classification and style.</summary>
  public class FormClassificationManager : Form
  {
    private readonly CdClassificationManager mgr;
    private readonly IDizionarioMgd diz;
    private readonly BindingSource bsCls, bsSty;
    private readonly DataGridView griglia = new DataGridView { Name = "griglia", Dock = DockStyle.Fill, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill };
    /// <summary>
    /// The style the grid was filled from. Rows are saved to it, because by the time CurrentChanged
    /// fires bsSty already points to the new style.
    /// </summary>
    private UserStyle stileInGriglia;
    private readonly Label l_corrente = new Label { AutoSize = true };

    public FormClassificationManager(CdClassificationManager _mgr, IDizionarioMgd _diz)
    {
      mgr = _mgr;
      diz = _diz;
      Text = diz.TrMsg("Gestione classificazioni");
      Size = new System.Drawing.Size(760, 520);
      StartPosition = FormStartPosition.CenterParent;

      bsCls = new BindingSource { DataSource = mgr.Classifications };
      // Bound by member name through bsCls, so its items follow the current classification.
      bsSty = new BindingSource(bsCls, "UserStyles");

      ComboBox cb_class = new ComboBox { Name = "cb_class", DropDownStyle = ComboBoxStyle.DropDownList, Width = 220, DataSource = bsCls, DisplayMember = "Name" };
      ComboBox cb_stili = new ComboBox { Name = "cb_stili", DropDownStyle = ComboBoxStyle.DropDownList, Width = 220, DataSource = bsSty, DisplayMember = "Name" };
      // Imposta corrente stores the selected names in the manager at once; the file gets them only
      // if the dialog ends with OK.
      FlowLayoutPanel riga1 = Riga(new Label { Text = diz.TrMsg("Classificazione"), AutoSize = true }, cb_class,
        Bottone("Nuova", (s, e) => { bsCls.Add(new Classification { Name = diz.TrMsg("Nuova classificazione") }); bsCls.MoveLast(); }),
        Bottone("Elimina", (s, e) => { if (bsCls.Current != null) bsCls.RemoveCurrent(); }),
        Bottone("Imposta corrente", (s, e) => { mgr.SetCurrent((bsCls.Current as Classification)?.Name, (bsSty.Current as UserStyle)?.Name); MostraCorrente(); }));
      FlowLayoutPanel riga2 = Riga();
      string[] campi = { "Name", "Source", "Edition", "EditionDate", "Location" };
      string[] etichette = { "Nome", "Fonte", "Edizione", "Data edizione", "Posizione" };
      for (int i = 0; i < campi.Length; i++)
      {
        string campo = campi[i];
        TextBox tb = new TextBox { Name = "tb_" + campo, Width = campo == "Location" ? 200 : 100 };
        tb.DataBindings.Add("Text", bsCls, campo, false, DataSourceUpdateMode.OnPropertyChanged);
        // Resets the current item after editing, so the lists that show Name display the new text.
        tb.Validated += (s, e) => bsCls.ResetCurrentItem();
        riga2.Controls.Add(new Label { Text = diz.TrMsg(etichette[i]), AutoSize = true });
        riga2.Controls.Add(tb);
      }
      TextBox tb_stile = new TextBox { Name = "tb_stile", Width = 150 };
      tb_stile.DataBindings.Add("Text", bsSty, "Name", false, DataSourceUpdateMode.OnPropertyChanged);
      tb_stile.Validated += (s, e) => bsSty.ResetCurrentItem();
      // Nuovo stile acts only when there is a current classification, whose UserStyles list
      // receives the new style.
      FlowLayoutPanel riga3 = Riga(new Label { Text = diz.TrMsg("Stile utente"), AutoSize = true }, cb_stili, tb_stile,
        Bottone("Nuovo stile", (s, e) => { if (bsCls.Current != null) { bsSty.Add(new UserStyle { Name = diz.TrMsg("Nuovo stile") }); bsSty.MoveLast(); } }),
        Bottone("Elimina stile", (s, e) => { if (bsSty.Current != null) bsSty.RemoveCurrent(); }));

      griglia.Columns.Add("Code", diz.TrMsg("Codice"));
      griglia.Columns.Add("Description", diz.TrMsg("Descrizione"));
      griglia.Columns.Add("ObjectLayer", diz.TrMsg("Layer"));
      griglia.Columns.Add("ObjectType", diz.TrMsg("Tipo Oggetto"));
      bsSty.CurrentChanged += (s, e) => MostraElementi();
      // First fill: stileInGriglia is still null here, so nothing is saved.
      MostraElementi();

      Button b_ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
      Button b_cancel = new Button { Text = diz.TrMsg("Annulla"), DialogResult = DialogResult.Cancel };
      FlowLayoutPanel basso = Riga(b_cancel, b_ok, l_corrente);
      basso.Dock = DockStyle.Bottom;
      basso.FlowDirection = FlowDirection.RightToLeft;
      AcceptButton = b_ok;
      CancelButton = b_cancel;

      // Docking runs from the last control added. So basso takes the bottom, riga1 to riga3 stack
      // down from the top, and the grid fills what remains.
      Controls.Add(griglia);
      Controls.Add(riga3);
      Controls.Add(riga2);
      Controls.Add(riga1);
      Controls.Add(basso);
      MostraCorrente();
      FormClosing += (s, e) =>
      {
        // OK closes the form only when the grid's rows pass SalvaElementi; cancel skips the check.
        if (DialogResult == DialogResult.OK && !SalvaElementi())
          e.Cancel = true;
      };
    }

    // the elements of the current style: a row each, the object type by its name
    private void MostraElementi()
    {
      if (!SalvaElementi())
        return;
      stileInGriglia = bsSty.Current as UserStyle;
      griglia.Rows.Clear();
      griglia.Enabled = stileInGriglia != null;
      if (stileInGriglia != null)
        foreach (ClassificationElement el in stileInGriglia.Elements)
          griglia.Rows.Add(el.Code, el.Description, el.ObjectLayer, CdObjectsManager.GetObjectName(el.ObjectType));
    }

    private bool SalvaElementi()
    {
      // Commits a cell still being edited so its value is counted.
      griglia.EndEdit();
      if (stileInGriglia == null)
        return true;
      var elementi = new System.Collections.Generic.List<ClassificationElement>();
      foreach (DataGridViewRow r in griglia.Rows)
      {
        if (r.IsNewRow)
          continue;
        // Trimmed text of the four cells, empty for null, in the order code, description, layer
        // and object type name.
        string[] c = Enumerable.Range(0, 4).Select(i => (r.Cells[i].Value ?? "").ToString().Trim()).ToArray();
        // One row without a code, or with a type name not among CdObjectsManager's names, fails
        // the whole save and leaves the style unchanged.
        if (c[0] == "" || !CdObjectsManager.ObjectsNames.ContainsValue(c[3]))
        {
          MessageBox.Show(this, diz.TrMsg("Codice mancante o tipo di oggetto sconosciuto!"), "CIVIL Design");
          return false;
        }
        elementi.Add(new ClassificationElement { Code = c[0], Description = c[1], ObjectLayer = c[2], ObjectType = CdObjectsManager.GetObjectType(c[3]) });
      }
      // Replaces the list whole, so rows deleted in the grid also leave the style.
      stileInGriglia.Elements = elementi;
      return true;
    }

    private void MostraCorrente()
    {
      string c = "", s = "";
      // Shows the names the manager holds: the loaded ones or those last set with Imposta
      // corrente.
      mgr.LoadCurrent(ref c, ref s);
      l_corrente.Text = diz.TrMsg("Corrente: ") + c + " / " + s;
    }

    private Button Bottone(string testo, EventHandler click)
    {
      Button b = new Button { Text = diz.TrMsg(testo), AutoSize = true };
      b.Click += click;
      return b;
    }

    private static FlowLayoutPanel Riga(params Control[] controlli)
    {
      FlowLayoutPanel p = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true, WrapContents = true };
      p.Controls.AddRange(controlli);
      return p;
    }
  }
}
