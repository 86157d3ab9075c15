/*
 * Edits one property set or quantity set in a dialog. The constructor fills a name box and a
 * two-column grid (field, type) from the set being edited. The OK handler checks the name against
 * the other sets of the list and checks every row, and only then writes the name and fields back.
 * Before the field dictionary is replaced, Aggiorna matches old fields to grid rows through each
 * row's Tag, records renames, type changes and deletions in the set's Changes, and carries values
 * over to the new names. A new set is created only on a valid OK.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Quatania.CDTranslatorMgd;

namespace Quatania.CDBIM_PQ_Set
{
  /// <summary>New or edited user property set (or quantity set): its name and its fields with their
  /// types. A new set is added to the list given; an edited one is changed in place and keeps the
  /// record of its renamed, retyped and deleted fields in Changes.</summary>
  public class AddPQSetForm : Form
  {
    /// <summary>
    /// The types offered for each kind of set; a row's type must be one of these or a type already
    /// present in the edited set (see tipi).
    /// </summary>
    private static readonly string[] tipiProprieta = { "IfcLabel", "IfcText", "IfcIdentifier", "IfcDateTime", "PEnum_Status", "IfcBoolean", "IfcInteger", "IfcReal", "IfcLengthMeasure", "IfcAreaMeasure", "IfcVolumeMeasure" };
    private static readonly string[] tipiQuantita = { "Q_LENGTH", "Q_AREA", "Q_VOLUME", "Q_COUNT", "Q_WEIGHT", "Q_TIME", "CD_LENGTH", "CD_AREA", "CD_VOLUME" };

    private readonly List<PropertySet> psList;
    private readonly List<QuantitySet> qsList;
    private readonly IDizionarioMgd diz;
    private PropertySet ps;
    private QuantitySet qs;
    private readonly bool isPset;
    private readonly List<string> tipi;
    private readonly TextBox tb_nome = new TextBox { Name = "tb_nome", Width = 300 };
    private readonly DataGridView griglia = new DataGridView { Name = "griglia", Dock = DockStyle.Fill, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill };

    public AddPQSetForm(List<PropertySet> _psList, List<QuantitySet> _qsList, IDizionarioMgd _diz, PropertySet psEdit, QuantitySet qsEdit)
    {
      psList = _psList;
      qsList = _qsList;
      diz = _diz;
      ps = psEdit;
      qs = qsEdit;
      // Any quantity list or quantity set makes this a quantity-set form: (psList, null, null,
      // null) edits a property set, (null, qsList, null, null) a quantity set.
      isPset = !(qsList != null || qs != null);
      bool nuovo = ps == null && qs == null;
      Text = diz.TrMsg(isPset ? (nuovo ? "Nuova Property Set" : "Modifica Property Set") : (nuovo ? "Nuova Quantity Set" : "Modifica Quantity Set"));
      Size = new System.Drawing.Size(520, 400);
      StartPosition = FormStartPosition.CenterParent;

      Dictionary<string, string> campi = isPset ? ps?.Properties : qs?.Quantities;
      // Union adds types already used by the edited set and drops duplicates, so a loaded set with
      // a type outside the standard list still passes the check on OK.
      tipi = (isPset ? tipiProprieta : tipiQuantita).Union(campi?.Values ?? Enumerable.Empty<string>()).ToList();
      griglia.Columns.Add("Campo", diz.TrMsg("Campo"));
      griglia.Columns.Add("Tipo", diz.TrMsg("Tipo"));
      tb_nome.Text = isPset ? ps?.Name : qs?.Name;
      if (campi != null)
        foreach (var c in campi)
          griglia.Rows[griglia.Rows.Add(c.Key, c.Value)].Tag = c.Key;

      Button b_ok = new Button { Text = "OK" };
      Button b_cancel = new Button { Text = diz.TrMsg("Annulla"), DialogResult = DialogResult.Cancel };
      // OK has no DialogResult of its own, so a failed check leaves the form open; B_ok_Click sets
      // OK only after everything has been written.
      b_ok.Click += B_ok_Click;
      FlowLayoutPanel alto = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
      alto.Controls.AddRange(new Control[] { new Label { Text = diz.TrMsg("Nome"), AutoSize = true }, tb_nome,
        new Label { Text = diz.TrMsg("Tipi: ") + string.Join(", ", tipi), AutoSize = true, MaximumSize = new System.Drawing.Size(480, 0) } });
      FlowLayoutPanel basso = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true, FlowDirection = FlowDirection.RightToLeft };
      basso.Controls.AddRange(new Control[] { b_cancel, b_ok });
      CancelButton = b_cancel;
      Controls.Add(griglia);
      Controls.Add(alto);
      Controls.Add(basso);
    }

    /// <summary>
    /// The Added and Edited getters return the same field; after a cancel on a new set it is still
    /// null.
    /// </summary>
    public PropertySet GetPsAdded() { return ps; }
    public PropertySet GetPsEdited() { return ps; }
    public QuantitySet GetQsAdded() { return qs; }
    public QuantitySet GetQsEdited() { return qs; }

    private void B_ok_Click(object sender, EventArgs e)
    {
      // Commits the cell being typed in, otherwise its value would not be read below.
      griglia.EndEdit();
      string nome = tb_nome.Text.Trim();
      // The set being edited is excluded by reference, so it may keep its own name; the comparison
      // is exact and case-sensitive on the trimmed text.
      IEnumerable<string> altriNomi = isPset ? (psList ?? new List<PropertySet>()).Where(t => t != ps).Select(t => t.Name)
                                             : (qsList ?? new List<QuantitySet>()).Where(t => t != qs).Select(t => t.Name);
      if (nome == "" || altriNomi.Contains(nome))
      {
        MessageBox.Show(this, diz.TrMsg("Nome mancante o già esistente!"), "CIVIL Design");
        return;
      }
      var campi = new Dictionary<string, string>();
      var righe = new Dictionary<string, DataGridViewRow>();
      foreach (DataGridViewRow r in griglia.Rows)
      {
        if (r.IsNewRow)
          continue;
        string campo = (r.Cells[0].Value ?? "").ToString().Trim();
        string tipo = (r.Cells[1].Value ?? "").ToString().Trim();
        // The first empty field, unknown type or repeated field name stops the whole save with a
        // message; nothing has been changed at that point.
        if (campo == "" || !tipi.Contains(tipo) || campi.ContainsKey(campo))
        {
          MessageBox.Show(this, diz.TrMsg("Campo mancante o ripetuto, o tipo non valido!"), "CIVIL Design");
          return;
        }
        campi.Add(campo, tipo);
        if (r.Tag != null)
          righe.Add((string)r.Tag, r);
      }

      if (isPset)
      {
        if (ps == null)
        {
          ps = new PropertySet { IsCustom = true };
          // The new set goes into the given list only now, after validation, so a cancelled or
          // rejected dialog adds nothing.
          psList?.Add(ps);
        }
        // Aggiorna must run before Properties is replaced, because it reads the old fields from
        // ps.Properties.
        ps.Values = Aggiorna(ps.Properties, campi, righe, ps.Changes, ps.Values, () => new PropertyValue());
        ps.Name = nome;
        ps.Properties = campi;
      }
      else
      {
        if (qs == null)
        {
          qs = new QuantitySet { IsCustom = true };
          qsList?.Add(qs);
        }
        qs.Values = Aggiorna(qs.Quantities, campi, righe, qs.Changes, qs.Values, () => new QuantityValue());
        qs.Name = nome;
        qs.Quantities = campi;
      }
      DialogResult = DialogResult.OK;
    }

    // records the changes of the old fields and moves their values to the new names
    private static Dictionary<string, T> Aggiorna<T>(Dictionary<string, string> vecchi, Dictionary<string, string> nuovi, Dictionary<string, DataGridViewRow> righe,
                                                    List<Modification> changes, Dictionary<string, T> valori, Func<T> nuovo)
    {
      var risultato = new Dictionary<string, T>();
      foreach (var v in vecchi)
      {
        // A field whose row was deleted has no entry in righe, so the new name and type stay null
        // and the record below marks a deletion; the cell text is trimmed before it is used as a
        // key of nuovi.
        string nomeNuovo = righe.ContainsKey(v.Key) ? (string)righe[v.Key].Cells[0].Value : null;
        string tipoNuovo = nomeNuovo == null ? null : nuovi[nomeNuovo.Trim()];
        nomeNuovo = nomeNuovo?.Trim();
        if (nomeNuovo == v.Key && tipoNuovo == v.Value)
          continue;
        // Searching by ModifiedField extends the record left by an earlier edit of the same set: a
        // renamed to b, then b renamed to c, leaves one record a to c.
        Modification m = changes.FirstOrDefault(t => t.ModifiedField == v.Key);
        if (m == null)
          changes.Add(new Modification { OriginalField = v.Key, ModifiedField = nomeNuovo, OriginalType = v.Value, ModifiedType = tipoNuovo });
        else
        {
          m.ModifiedField = nomeNuovo;
          m.ModifiedType = tipoNuovo;
        }
      }
      foreach (var n in nuovi)
      {
        // FirstOrDefault on the dictionary gives a null Key when no tagged row has this name, as
        // for a field the user added.
        var vecchio = righe.FirstOrDefault(r => ((string)r.Value.Cells[0].Value).Trim() == n.Key).Key;
        // A value survives only if its field kept its type: Altezza IfcReal renamed H, still
        // IfcReal, keeps its value; retyped to IfcInteger it gets a fresh one from the factory.
        risultato.Add(n.Key, vecchio != null && vecchi[vecchio] == n.Value && valori.ContainsKey(vecchio) ? valori[vecchio] : nuovo());
      }
      return risultato;
    }
  }
}
