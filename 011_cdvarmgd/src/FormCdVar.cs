/*
 * Edits the variables held by a VarMgd, one category at a time. The combo lists each distinct
 * Categoria, and selecting one rebuilds the grid with that category's variables, each row tagged
 * with its Variabile. An edit in the Valore column is first checked against the variable's Tipo,
 * then written straight into the Variabile and flagged Modificata, so the model changes before
 * anything is saved. Salva commits the open edit and calls SalvaVariabili; Ripristina calls
 * RipristinaVariabili and reloads everything. Both show a message when the call returns 0.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Quatania.CDTranslatorMgd;

namespace cdvarmgd
{
  // Editor delle variabili di CIVIL Design: per categoria, ogni valore modificato come il suo tipo permette
  public class FormCdVar : Form
  {
    private IDizionarioMgd diz;
    private VarMgd vm;
    private ComboBox comboCategoria = new ComboBox();
    private DataGridView griglia = new DataGridView();
    private Button buttonSalva = new Button();
    private Button buttonRipristina = new Button();
    private Button buttonAnnulla = new Button();

    public FormCdVar(IDizionarioMgd _diz, VarMgd _vm)
    {
      diz = _diz;
      vm = _vm;
      Text = diz.TrMsg("Variabili di CIVIL Design");
      Width = 640;
      Height = 480;
      StartPosition = FormStartPosition.CenterScreen;

      comboCategoria.Name = "comboCategoria";
      comboCategoria.DropDownStyle = ComboBoxStyle.DropDownList;
      comboCategoria.Dock = DockStyle.Top;
      // Every selection change rebuilds the grid, including the one CaricaCategorie makes when it
      // selects the first category.
      comboCategoria.SelectedIndexChanged += (s, e) => CaricaGriglia();

      griglia.Name = "griglia";
      griglia.Dock = DockStyle.Fill;
      griglia.AllowUserToAddRows = false;
      griglia.AllowUserToDeleteRows = false;
      griglia.RowHeadersVisible = false;
      griglia.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
      // Only Valore is editable; the validation and change handlers key on that column's index.
      griglia.Columns.Add(new DataGridViewTextBoxColumn { Name = "Nome", HeaderText = diz.TrMsg("Nome"), ReadOnly = true });
      griglia.Columns.Add(new DataGridViewTextBoxColumn { Name = "Descrizione", HeaderText = diz.TrMsg("Descrizione"), ReadOnly = true });
      griglia.Columns.Add(new DataGridViewTextBoxColumn { Name = "Valore", HeaderText = diz.TrMsg("Valore") });
      griglia.CellValidating += griglia_CellValidating;
      griglia.CellValueChanged += griglia_CellValueChanged;

      FlowLayoutPanel pulsanti = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
      buttonAnnulla.Text = diz.TrMsg("Annulla");
      buttonAnnulla.Click += (s, e) => { DialogResult = DialogResult.Cancel; Close(); };
      buttonSalva.Text = diz.TrMsg("Salva");
      buttonSalva.Click += buttonSalva_Click;
      buttonRipristina.Text = diz.TrMsg("Ripristina");
      buttonRipristina.Click += buttonRipristina_Click;
      pulsanti.Controls.AddRange(new Control[] { buttonAnnulla, buttonSalva, buttonRipristina });
      CancelButton = buttonAnnulla;

      // The Fill grid is added first so it is docked last, taking only the space left by the top
      // combo and the bottom button bar.
      Controls.Add(griglia);
      Controls.Add(comboCategoria);
      Controls.Add(pulsanti);
      // Runs after the grid columns exist, because selecting the first category fills the grid at
      // once.
      CaricaCategorie();
    }

    private void CaricaCategorie()
    {
      comboCategoria.Items.Clear();
      // Distinct keeps categories in the order they first appear in vm.Variabili.
      comboCategoria.Items.AddRange(vm.Variabili.Select(v => v.Categoria).Distinct().ToArray<object>());
      // With no variables, no selection change fires, so the grid has to be cleared here instead.
      if (comboCategoria.Items.Count > 0)
        comboCategoria.SelectedIndex = 0;
      else
        griglia.Rows.Clear();
    }

    private void CaricaGriglia()
    {
      griglia.Rows.Clear();
      foreach (Variabile v in vm.Variabili.Where(t => t.Categoria == (string)comboCategoria.SelectedItem))
      {
        // Each row starts with a text cell for Valore; string variables with a list of options get
        // that cell replaced below.
        int r = griglia.Rows.Add(v.Nome, v.CorreggiDescrizione(), v.Valore);
        // valori possibili separati da virgole: scelta da elenco
        if (v.Tipo == "string" && v.ValoriPossibili.Contains(","))
        {
          DataGridViewComboBoxCell cella = new DataGridViewComboBoxCell();
          cella.Items.AddRange(v.ValoriPossibili.Split(',').Select(s => s.Trim()).ToArray<object>());
          // A current value missing from the list is appended so the combo cell can hold it. For
          // example, ValoriPossibili "A, B" with Valore "C" gives the items A, B, C.
          if (!cella.Items.Contains(v.Valore))
            cella.Items.Add(v.Valore);
          cella.Value = v.Valore;
          griglia.Rows[r].Cells["Valore"] = cella;
        }
        // The Tag is how both grid handlers find the Variabile behind a row, and rows without one
        // are ignored.
        griglia.Rows[r].Tag = v;
      }
    }

    private void griglia_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
    {
      if (e.ColumnIndex != griglia.Columns["Valore"].Index || !(griglia.Rows[e.RowIndex].Tag is Variabile v))
        return;
      string valore = Convert.ToString(e.FormattedValue);
      bool ok = true;
      // Only integer and real are checked, using the invariant culture, so "1.5" is a valid real
      // but "1,5" is not; any other Tipo accepts any text.
      if (v.Tipo == "integer")
        ok = int.TryParse(valore, NumberStyles.Integer, CultureInfo.InvariantCulture, out _);
      else if (v.Tipo == "real")
        ok = double.TryParse(valore, NumberStyles.Float, CultureInfo.InvariantCulture, out _);
      if (!ok)
      {
        MessageBox.Show(this, diz.TrMsg("Valore non valido per il tipo ") + v.Tipo, "CIVIL Design");
        // Cancelling the event keeps focus in the cell until the value is corrected or the edit is
        // abandoned.
        e.Cancel = true;
      }
    }

    private void griglia_CellValueChanged(object sender, DataGridViewCellEventArgs e)
    {
      // A negative RowIndex is the header row.
      if (e.RowIndex < 0 || e.ColumnIndex != griglia.Columns["Valore"].Index || !(griglia.Rows[e.RowIndex].Tag is Variabile v))
        return;
      // The value comes from the cell's stored Value, which for a combo cell is the chosen item.
      v.Valore = Convert.ToString(griglia.Rows[e.RowIndex].Cells[e.ColumnIndex].Value);
      v.Modificata = true;
    }

    private void buttonSalva_Click(object sender, EventArgs e)
    {
      // EndEdit pushes a still-open cell edit through validation and CellValueChanged before the
      // variables are saved.
      griglia.EndEdit();
      if (vm.SalvaVariabili() == 0)
        MessageBox.Show(this, diz.TrMsg("Problemi nel salvataggio delle variabili!"), "CIVIL Design");
      // The form closes with OK even after a save problem has been reported.
      DialogResult = DialogResult.OK;
      Close();
    }

    private void buttonRipristina_Click(object sender, EventArgs e)
    {
      if (vm.RipristinaVariabili() == 0)
        MessageBox.Show(this, diz.TrMsg("Problemi nel ripristino delle variabili!"), "CIVIL Design");
      // Reloading selects the first category again and rebuilds the grid from the restored values.
      CaricaCategorie();
    }
  }
}
