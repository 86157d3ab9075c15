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
    private readonly BindingSource bsCls, bsSty, bsEl;
    private readonly Label l_corrente = new Label { AutoSize = true };

    public FormClassificationManager(CdClassificationManager _mgr, IDizionarioMgd _diz)
    {
      mgr = _mgr;
      diz = _diz;
      Text = diz.TrMsg("Gestione classificazioni");
      Size = new System.Drawing.Size(760, 520);
      StartPosition = FormStartPosition.CenterParent;

      bsCls = new BindingSource { DataSource = mgr.Classifications };
      bsSty = new BindingSource(bsCls, "UserStyles");
      bsEl = new BindingSource(bsSty, "Elements");

      ComboBox cb_class = new ComboBox { Name = "cb_class", DropDownStyle = ComboBoxStyle.DropDownList, Width = 220, DataSource = bsCls, DisplayMember = "Name" };
      ComboBox cb_stili = new ComboBox { Name = "cb_stili", DropDownStyle = ComboBoxStyle.DropDownList, Width = 220, DataSource = bsSty, DisplayMember = "Name" };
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
        tb.Validated += (s, e) => bsCls.ResetCurrentItem();
        riga2.Controls.Add(new Label { Text = diz.TrMsg(etichette[i]), AutoSize = true });
        riga2.Controls.Add(tb);
      }
      TextBox tb_stile = new TextBox { Name = "tb_stile", Width = 150 };
      tb_stile.DataBindings.Add("Text", bsSty, "Name", false, DataSourceUpdateMode.OnPropertyChanged);
      tb_stile.Validated += (s, e) => bsSty.ResetCurrentItem();
      FlowLayoutPanel riga3 = Riga(new Label { Text = diz.TrMsg("Stile utente"), AutoSize = true }, cb_stili, tb_stile,
        Bottone("Nuovo stile", (s, e) => { if (bsCls.Current != null) { bsSty.Add(new UserStyle { Name = diz.TrMsg("Nuovo stile") }); bsSty.MoveLast(); } }),
        Bottone("Elimina stile", (s, e) => { if (bsSty.Current != null) bsSty.RemoveCurrent(); }));

      DataGridView griglia = new DataGridView { Name = "griglia", Dock = DockStyle.Fill, AutoGenerateColumns = false, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill };
      griglia.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "Code", HeaderText = diz.TrMsg("Codice") });
      griglia.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "Description", HeaderText = diz.TrMsg("Descrizione") });
      griglia.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "ObjectLayer", HeaderText = diz.TrMsg("Layer") });
      griglia.Columns.Add(new DataGridViewComboBoxColumn { DataPropertyName = "ObjectType", HeaderText = diz.TrMsg("Tipo Oggetto"), DataSource = CdObjectsManager.ObjectsNames.ToList(), ValueMember = "Key", DisplayMember = "Value" });
      griglia.DataSource = bsEl;
      griglia.DataError += (s, e) => e.ThrowException = false;

      Button b_ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
      Button b_cancel = new Button { Text = diz.TrMsg("Annulla"), DialogResult = DialogResult.Cancel };
      FlowLayoutPanel basso = Riga(b_cancel, b_ok, l_corrente);
      basso.Dock = DockStyle.Bottom;
      basso.FlowDirection = FlowDirection.RightToLeft;
      AcceptButton = b_ok;
      CancelButton = b_cancel;

      Controls.Add(griglia);
      Controls.Add(riga3);
      Controls.Add(riga2);
      Controls.Add(riga1);
      Controls.Add(basso);
      MostraCorrente();
      FormClosing += (s, e) => { if (DialogResult == DialogResult.OK) { griglia.EndEdit(); bsEl.EndEdit(); bsSty.EndEdit(); bsCls.EndEdit(); } };
    }

    private void MostraCorrente()
    {
      string c = "", s = "";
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
