/*
 * Shows and edits the fields of an IDatiDictionary in a two-column grid. setDictionaryData asks
 * the dictionary for its field codes, gives each row a cell kind taken from the field's flags and
 * keeps the field's DatoMgd in the row's Tag; aggiorna then fills every value. An edit goes
 * through griglia_CellValueChanged, which builds a DatoMgd for the field, writes it with setDato
 * and rereads all values. The caricamento flag is raised whenever the control writes cells itself,
 * so those writes are not sent back.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Windows.Forms;
using Quatania.GenericDatoMgd;

namespace Quatania.GenericForms
{
  public delegate void DatiDictionaryEventHandler(object sender, DatiDictionaryEventArgs e);

  public class DatiDictionaryEventArgs : EventArgs
  {
    /// <summary>
    /// In CDButtonClick, Dato.tipo is the field's code and Dato.stringa its kind 5 description at
    /// the time of the click.
    /// </summary>
    public DatoMgd Dato { get; set; }
  }

  /// <summary>
  /// Grid of the fields of a dictionary (description, value): each value is edited as its kind
  /// allows and written back with setDato; read-only fields (flag 4) refuse an edit, fields with a
  /// button (flag 0x8000) raise CDButtonClick, fields with choices (flag 0x4000) show a list.
  /// </summary>
  public class CDDictionaryControl : UserControl
  {
    /// <summary>
    /// Bits of the value that Flag gets from getDato; 0x8004, for instance, gives a button cell
    /// that is also read-only.
    /// </summary>
    public const int FLAG_SOLALETTURA = 4, FLAG_BOOL = 128, FLAG_COMBO = 0x4000, FLAG_BOTTONE = 0x8000;

    public event DatiDictionaryEventHandler CDButtonClick;

    private readonly DataGridView griglia = new DataGridView();
    private IDatiDictionary dizionario;
    /// <summary>
    /// True while the control fills or rereads the cells, so griglia_CellValueChanged ignores the
    /// changes it makes itself.
    /// </summary>
    private bool caricamento;

    public CDDictionaryControl()
    {
      griglia.Name = "griglia";
      griglia.Dock = DockStyle.Fill;
      griglia.AllowUserToAddRows = false;
      griglia.AllowUserToDeleteRows = false;
      griglia.RowHeadersVisible = false;
      griglia.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
      griglia.Columns.Add(new DataGridViewTextBoxColumn { Name = "Descrizione", ReadOnly = true });
      griglia.Columns.Add(new DataGridViewTextBoxColumn { Name = "Valore" });
      griglia.ColumnHeadersVisible = false;
      griglia.CellValueChanged += griglia_CellValueChanged;
      griglia.CellContentClick += griglia_CellContentClick;
      // Check box and combo cells raise CellValueChanged only once the edit is committed;
      // committing as soon as they turn dirty writes a click or a choice back at once.
      griglia.CurrentCellDirtyStateChanged += (s, e) =>
      {
        if (griglia.CurrentCell is DataGridViewCheckBoxCell || griglia.CurrentCell is DataGridViewComboBoxCell)
          griglia.CommitEdit(DataGridViewDataErrorContexts.Commit);
      };
      Controls.Add(griglia);
    }

    public DataGridView Griglia { get { return griglia; } }

    public void resetta()
    {
      dizionario = null;
      griglia.Rows.Clear();
    }

    public object getCurrentDictionaryData()
    {
      return dizionario;
    }

    public void setDictionaryData(IDatiDictionary dati, int richiedente)
    {
      resetta();
      // Must be set before the loop, because Flag reads the flags through dizionario.
      dizionario = dati;
      ArrayList codici = new ArrayList();
      dati.getCodici(codici, out IParametri parametri, richiedente);
      caricamento = true;
      foreach (DatoMgd campo in codici)
      {
        int r = griglia.Rows.Add(campo.stringa, "");
        DataGridViewRow riga = griglia.Rows[r];
        riga.Tag = campo;
        int flag = Flag(campo.intero);
        // The button wins over the check box, which wins over the choice list; any other field
        // keeps its text cell.
        if ((flag & FLAG_BOTTONE) == FLAG_BOTTONE)
          riga.Cells[1] = new DataGridViewButtonCell();
        else if (campo.tipo == 1 || (flag & FLAG_BOOL) == FLAG_BOOL)
          riga.Cells[1] = new DataGridViewCheckBoxCell();
        else if (campo.cdObj is ICombo combo)
        {
          DataGridViewComboBoxCell cella = new DataGridViewComboBoxCell();
          ArrayList voci = new ArrayList();
          combo.getLista(voci);
          // una voce senza testo non è una scelta
          foreach (DatoMgd v in voci)
            if (!string.IsNullOrEmpty(v.stringa))
              cella.Items.Add(v.stringa);
          riga.Cells[1] = cella;
        }
        // Set after the cell is replaced, since the new cell would not keep it.
        riga.Cells[1].ReadOnly = (flag & FLAG_SOLALETTURA) == FLAG_SOLALETTURA;
      }
      caricamento = false;
      aggiorna();
    }

    // rilegge i valori di tutti i campi
    public void aggiorna()
    {
      caricamento = true;
      foreach (DataGridViewRow riga in griglia.Rows)
      {
        DatoMgd campo = (DatoMgd)riga.Tag;
        // Kind 5 is the text shown; check boxes take their state from getDato instead.
        string valore = dizionario.getDescrizioneDato(campo.intero, 5);
        DataGridViewCell cella = riga.Cells[1];
        if (cella is DataGridViewCheckBoxCell)
        {
          DatoMgd d = new DatoMgd();
          (dizionario as IDatiComplex)?.getDato(campo.intero, d);
          cella.Value = d.booleano || d.intero != 0;
        }
        else if (cella is DataGridViewComboBoxCell combo && !combo.Items.Contains(valore))
          combo.Items.Add(valore ?? "");
        if (!(cella is DataGridViewCheckBoxCell))
          cella.Value = valore ?? "";
      }
      caricamento = false;
    }

    private int Flag(int codice)
    {
      // A dictionary that is not an IDatiComplex gives flags 0, so none of its fields is read-only
      // or a button.
      if (!(dizionario is IDatiComplex complex))
        return 0;
      return complex.getDato(codice, new DatoMgd());
    }

    private void griglia_CellValueChanged(object sender, DataGridViewCellEventArgs e)
    {
      // Skips the control's own writes, the header and the description column.
      if (caricamento || e.RowIndex < 0 || e.ColumnIndex != 1)
        return;
      DataGridViewRow riga = griglia.Rows[e.RowIndex];
      DatoMgd campo = (DatoMgd)riga.Tag;
      object valore = riga.Cells[1].Value;
      DatoMgd d = new DatoMgd(campo.intero);
      // Invariant culture, so a check box gives "True" or "False" rather than a localized text.
      d.stringa = Convert.ToString(valore, CultureInfo.InvariantCulture);
      if (valore is bool b)
      {
        d.booleano = b;
        d.intero = b ? 1 : 0;
      }
      else if (riga.Cells[1] is DataGridViewComboBoxCell combo)
        d.intero = combo.Items.IndexOf(valore) + 1;
      else if (campo.tipo == 2 && int.TryParse(d.stringa, out int i))
        d.intero = i;
      else if (campo.tipo == 3 && double.TryParse(d.stringa, NumberStyles.Float, CultureInfo.CurrentCulture, out double x))
        d.reale = x;
      else if (campo.tipo == 2 || campo.tipo == 3)
      {
        // A numeric field whose text does not parse is not written; rereading puts the
        // dictionary's value back.
        aggiorna();
        return;
      }
      // un campo in sola lettura, o un valore rifiutato da setDato, torna al valore del dizionario
      if ((Flag(campo.intero) & FLAG_SOLALETTURA) == 0 && dizionario is IDatiComplex complex)
        complex.setDato(d);
      aggiorna();
    }

    private void griglia_CellContentClick(object sender, DataGridViewCellEventArgs e)
    {
      if (e.RowIndex < 0 || e.ColumnIndex != 1 || !(griglia.Rows[e.RowIndex].Cells[1] is DataGridViewButtonCell))
        return;
      DatoMgd campo = (DatoMgd)griglia.Rows[e.RowIndex].Tag;
      DatoMgd d = new DatoMgd(campo.intero);
      // Dato carries the field code in tipo; the aggiorna that follows shows whatever the handler
      // changed in the dictionary.
      d.stringa = dizionario.getDescrizioneDato(campo.intero, 5);
      CDButtonClick?.Invoke(this, new DatiDictionaryEventArgs { Dato = d });
      aggiorna();
    }
  }
}
