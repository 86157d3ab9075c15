/*
 * Edits the material catalogue in a seven-column grid, filled from the manager's list with each
 * material's layers joined by commas. Nothing reaches the manager until OK. B_ok_Click checks
 * every row and builds a new list. Only then does it replace mgr.Materials and set DialogResult,
 * which closes the form. A bad row shows a message and leaves both the form and the catalogue as
 * they were.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Quatania.CDTranslatorMgd;

namespace Quatania.CDBIM_Materials
{
  /// <summary>The material catalogue as a grid: a row a material (new row = add, Canc = delete),
  /// the layers separated by commas. OK writes the rows back to the manager.</summary>
  public class FormMaterials : Form
  {
    private static readonly string[] colonne = { "Nome", "Categoria", "Descrizione", "R", "G", "B", "Layer" };
    private readonly CDMaterialManager mgr;
    private readonly IDizionarioMgd diz;
    private readonly DataGridView griglia = new DataGridView { Name = "griglia", Dock = DockStyle.Fill, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill };

    public FormMaterials(CDMaterialManager _mgr, IDizionarioMgd _diz)
    {
      mgr = _mgr;
      diz = _diz;
      Text = diz.TrMsg("Gestione materiali");
      Size = new Size(760, 420);
      StartPosition = FormStartPosition.CenterParent;
      foreach (string c in colonne)
        griglia.Columns.Add(c, diz.TrMsg(c));
      foreach (CDMaterial m in mgr.Materials)
        griglia.Rows.Add(m.Name, m.Category, m.Descriprion, m.ColorRED, m.ColorGREEN, m.ColorBLUE, string.Join(",", m.Layers));

      // OK has no DialogResult of its own, so the form stays open until B_ok_Click succeeds.
      Button b_ok = new Button { Text = "OK" };
      Button b_cancel = new Button { Text = diz.TrMsg("Annulla"), DialogResult = DialogResult.Cancel };
      b_ok.Click += B_ok_Click;
      FlowLayoutPanel basso = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true, FlowDirection = FlowDirection.RightToLeft };
      basso.Controls.AddRange(new Control[] { b_cancel, b_ok });
      CancelButton = b_cancel;
      Controls.Add(griglia);
      Controls.Add(basso);
    }

    private static string Cella(DataGridViewRow r, int i)
    {
      // Null cells read as empty, and all text is trimmed.
      return (r.Cells[i].Value ?? "").ToString().Trim();
    }

    private void B_ok_Click(object sender, EventArgs e)
    {
      griglia.EndEdit();
      var nuovi = new System.Collections.Generic.List<CDMaterial>();
      foreach (DataGridViewRow r in griglia.Rows)
      {
        if (r.IsNewRow)
          continue;
        int[] rgb = new int[3];
        for (int i = 0; i < 3; i++)
        {
          // Each of R, G and B must parse as an integer from 0 to 255; for example, "300" or
          // "12.5" stops the whole save.
          if (!int.TryParse(Cella(r, 3 + i), out rgb[i]) || rgb[i] < 0 || rgb[i] > 255)
          {
            MessageBox.Show(this, diz.TrMsg("Il colore deve essere un intero da 0 a 255!"), "CIVIL Design");
            return;
          }
        }
        // A name is required, and the name plus category must be unique among the rows already
        // accepted. The same name in another category passes.
        if (Cella(r, 0) == "" || nuovi.Any(t => t.Name == Cella(r, 0) && t.Category == Cella(r, 1)))
        {
          MessageBox.Show(this, diz.TrMsg("Nome del materiale mancante o ripetuto nella categoria!"), "CIVIL Design");
          return;
        }
        // Layers: "A, B,,C" splits into A, B and C, with empty entries dropped and each entry
        // trimmed.
        nuovi.Add(new CDMaterial
        {
          Name = Cella(r, 0), Category = Cella(r, 1), Descriprion = Cella(r, 2),
          ColorRED = rgb[0], ColorGREEN = rgb[1], ColorBLUE = rgb[2],
          Layers = Cella(r, 6).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(t => t.Trim()).ToList(),
        });
      }
      mgr.Materials = nuovi;
      DialogResult = DialogResult.OK;
    }
  }
}
