/*
 * Binds an IDatiTable to a DataGridView. setDatiTable reads the column codes into colonne and
 * builds one column per code; aggiorna then enumerates the records into righe, which runs parallel
 * to the grid's rows, and ScriviRiga fills a row from its record. Each edit is written with the
 * record's setDato and the row is then rewritten from the record, so a refused value goes back to
 * the stored one. The caricamento flag is raised while the control changes the grid itself,
 * silencing its own handlers and events. The handlers attached in OnControlAdded add records from
 * the new row, remove them with Delete and bracket changes with start and end events.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Quatania.GenericDatoMgd;

namespace Quatania.GenericForms
{
  /// <summary>
  /// Grid of the records of a table: one column per code of getCodiciRecord (tipo 9 = a state,
  /// shown as a check box coloured by the state), one row per record; an edit is written back
  /// with the record's setDato, a change of current cell raises CDGridControlCurrentRowChanged
  /// (Dato.tipo = the code of the cell's column).
  /// </summary>
  public class CDGridControl : UserControl
  {
    /// <summary>
    /// Dato holds only the column's code, in tipo; Tipo is the table's getTipo.
    /// </summary>
    public event DatiTableEventHandler CDGridControlCurrentRowChanged;

    private readonly DataGridView griglia = new DataGridView();
    private IDatiTable tabella;
    /// <summary>
    /// One DatoMgd per grid column at the same index: intero is the code, tipo the kind, stringa
    /// the header.
    /// </summary>
    private ArrayList colonne = new ArrayList();
    /// <summary>
    /// Records in grid row order, so righe[r] is row r; the grid's new row sits at index
    /// righe.Count and has no record.
    /// </summary>
    private readonly ArrayList righe = new ArrayList();
    private bool caricamento;
    // la cella dell'ultimo evento: la prima cella, che la griglia sceglie da sé, non lo solleva
    private Point ultima;

    public CDGridControl()
    {
      griglia.Name = "griglia";
      griglia.Dock = DockStyle.Fill;
      griglia.AllowUserToDeleteRows = false;
      griglia.RowHeadersVisible = false;
      griglia.SelectionMode = DataGridViewSelectionMode.CellSelect;
      griglia.CellValueChanged += griglia_CellValueChanged;
      griglia.CurrentCellChanged += griglia_CurrentCellChanged;
      // Commits a check box on its first change, so CellValueChanged fires with the click.
      griglia.CurrentCellDirtyStateChanged += (s, e) =>
      {
        if (griglia.CurrentCell is DataGridViewCheckBoxCell)
          griglia.CommitEdit(DataGridViewDataErrorContexts.Commit);
      };
      Controls.Add(griglia);
    }

    public CDGridControl(IDatiTable datiTable, int cmd) : this()
    {
      setDatiTable(datiTable, cmd);
    }

    public DataGridView DataGridView1 { get { return griglia; } }

    public IList ArrayRows { get { return righe; } }

    public void setDatiTable(IDatiTable datiTable, int cmd)
    {
      tabella = datiTable;
      colonne = new ArrayList();
      tabella.getCodiciRecord(colonne, out IParametri parametri, cmd);
      caricamento = true;
      griglia.Rows.Clear();
      griglia.Columns.Clear();
      foreach (DatoMgd c in colonne)
      {
        // Kind 9 is a state column; every other kind, TIPO_BOTTONE included, gets a text column.
        DataGridViewColumn col = c.tipo == 9 ? (DataGridViewColumn)new DataGridViewCheckBoxColumn() : new DataGridViewTextBoxColumn();
        col.Name = "C" + c.intero;
        col.HeaderText = c.stringa;
        col.SortMode = DataGridViewColumnSortMode.NotSortable;
        // The column of code 1 cannot be edited.
        col.ReadOnly = c.intero == 1;
        griglia.Columns.Add(col);
      }
      caricamento = false;
      // Part 020 (Rot3DForm) shows the records of a table as soon as it is set
      aggiorna();
    }

    // rilegge le righe della tabella
    public void aggiorna()
    {
      caricamento = true;
      righe.Clear();
      griglia.Rows.Clear();
      IEnumerator e = tabella.GetEnumerator();
      while (e.MoveNext())
      {
        IDatiRecord record = (IDatiRecord)e.Current;
        // The record enters righe before its row is added, so ScriviRiga(r) finds it at righe[r].
        righe.Add(record);
        // Rows.Add places the row before the new row, so r equals righe.Count - 1.
        int r = griglia.Rows.Add();
        ScriviRiga(r);
      }
      // Point.Empty is column 0, row 0: after a reload, a change to that cell matches it and
      // raises no event.
      ultima = Point.Empty;
      caricamento = false;
    }

    private void ScriviRiga(int r)
    {
      IDatiRecord record = (IDatiRecord)righe[r];
      DataGridViewRow riga = griglia.Rows[r];
      for (int i = 0; i < colonne.Count; i++)
      {
        DatoMgd c = (DatoMgd)colonne[i];
        if (c.tipo == 9)
        {
          // Starting at -1, a record that leaves intero unset shows unchecked and light gray; only
          // state 1 is checked (red), 0 is lime, 2 yellow.
          DatoMgd d = new DatoMgd { intero = -1 };
          record.getDato(c.intero, d);
          riga.Cells[i].Value = d.intero == 1;
          riga.Cells[i].Style.BackColor = d.intero == 0 ? Color.Lime : d.intero == 1 ? Color.Red : d.intero == 2 ? Color.Yellow : Color.LightGray;
        }
        else
          riga.Cells[i].Value = record.getDescrizioneDato(c.intero, 1);
        riga.Cells[i].ToolTipText = record.getDescrizioneDato(c.intero, 0);
      }
    }

    public void setCurrentRecord(IDatiRecord record)
    {
      // A record not in righe changes nothing; otherwise the current column is kept.
      int r = righe.IndexOf(record);
      if (r >= 0 && griglia.Columns.Count > 0)
        griglia.CurrentCell = griglia.Rows[r].Cells[griglia.CurrentCell != null ? griglia.CurrentCell.ColumnIndex : 0];
    }

    private void griglia_CurrentCellChanged(object sender, EventArgs e)
    {
      // Ignores reloads and the new row, which has no record.
      if (caricamento || griglia.CurrentCell == null || griglia.CurrentCell.RowIndex >= righe.Count)
        return;
      Point cella = new Point(griglia.CurrentCell.ColumnIndex, griglia.CurrentCell.RowIndex);
      if (cella == ultima)
        return;
      ultima = cella;
      DatoMgd colonna = new DatoMgd(((DatoMgd)colonne[griglia.CurrentCell.ColumnIndex]).intero);
      CDGridControlCurrentRowChanged?.Invoke(this, new DatiTableEventArgs(tabella.getTipo(), (IDatiRecord)righe[griglia.CurrentCell.RowIndex], colonna));
    }

    private void griglia_CellValueChanged(object sender, DataGridViewCellEventArgs e)
    {
      if (caricamento || e.RowIndex < 0 || e.RowIndex >= righe.Count)
        return;
      DatoMgd c = (DatoMgd)colonne[e.ColumnIndex];
      object valore = griglia.Rows[e.RowIndex].Cells[e.ColumnIndex].Value;
      DatoMgd d = new DatoMgd(c.intero);
      d.stringa = Convert.ToString(valore, CultureInfo.CurrentCulture);
      if (valore is bool b)
        d.intero = b ? 1 : 0;
      else if (double.TryParse(d.stringa, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.CurrentCulture, out double x))
        d.reale = x;
      else if (c.tipo == 2 || c.tipo == 3)
        d = null;
      // A null d or a zero from setDato beeps; either way the row is rewritten from the record,
      // dropping a refused value.
      if (d == null || ((IDatiRecord)righe[e.RowIndex]).setDato(d) == 0)
        System.Media.SystemSounds.Beep.Play();
      caricamento = true;
      ScriviRiga(e.RowIndex);
      caricamento = false;
    }

    // Part 020: edits wrapped in CDGridControlInitChange/EndChange, rows added (the table's addNew)
    // and removed (Delete key, the table's Remove), a column of kind TIPO_BOTTONE whose double click
    // raises CDButtonClick (the handler may set Dato.reale, which is written to the record).
    public const int TIPO_BOTTONE = 10;

    public event DatiTableEventHandler CDButtonClick;
    public event DatiTableEventHandler CDGridControlInitChange;
    public event DatiTableEventHandler CDGridControlEndChange;

    public IDatiTable DataTable { get { return tabella; } }

    // the constructor adds the grid last: its handlers come after the ones above
    protected override void OnControlAdded(ControlEventArgs e)
    {
      base.OnControlAdded(e);
      if (e.Control != griglia)
        return;
      // Dato carries only the column code; editing the new row gives a null Record.
      griglia.CellBeginEdit += (s, a) => Evento(CDGridControlInitChange, a.RowIndex, new DatoMgd(Codice(a.ColumnIndex)));
      griglia.CellValueChanged += griglia_NuovaRiga;
      griglia.CellEndEdit += griglia_CellEndEdit;
      griglia.CellDoubleClick += griglia_CellDoubleClick;
      griglia.KeyDown += griglia_KeyDown;
      // ColumnAdded fires inside setDatiTable after colonne is filled, so the column index finds
      // its code.
      griglia.ColumnAdded += (s, a) =>
      {
        if (a.Column.Index < colonne.Count && ((DatoMgd)colonne[a.Column.Index]).tipo == TIPO_BOTTONE)
          a.Column.ToolTipText = Quatania.CDTranslatorMgd.IDizionarioFactoryMgd.getFactory().getDizionario("GenericForms.dll").TrMsg("Doppio clic: scelta sul disegno");
      };
    }

    private int Codice(int colonna)
    {
      // Out-of-range columns, such as -1 for a header, give code 0.
      return colonna >= 0 && colonna < colonne.Count ? ((DatoMgd)colonne[colonna]).intero : 0;
    }

    private void Evento(DatiTableEventHandler evento, int riga, DatoMgd dato)
    {
      if (!caricamento && tabella != null)
        evento?.Invoke(this, new DatiTableEventArgs(tabella.getTipo(), riga >= 0 && riga < righe.Count ? (IDatiRecord)righe[riga] : null, dato));
    }

    private DatoMgd Valore(int riga, int colonna)
    {
      // reale is 0 when the text is not a number, since TryParse sets it so on failure.
      DatoMgd d = new DatoMgd(Codice(colonna));
      d.stringa = Convert.ToString(griglia.Rows[riga].Cells[colonna].Value, CultureInfo.CurrentCulture);
      double.TryParse(d.stringa, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.CurrentCulture, out d.reale);
      return d;
    }

    // a value typed in the new row adds a record to the table
    private void griglia_NuovaRiga(object sender, DataGridViewCellEventArgs e)
    {
      // Only a change in the new row, at index righe.Count, adds a record.
      if (caricamento || tabella == null || e.RowIndex != righe.Count)
        return;
      DatoMgd d = Valore(e.RowIndex, e.ColumnIndex);
      // Mono makes the new row a row of the grid before it writes the value in it
      if (d.stringa == "" && griglia.IsCurrentCellInEditMode && griglia.EditingControl != null)
      {
        d.stringa = griglia.EditingControl.Text;
        double.TryParse(d.stringa, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.CurrentCulture, out d.reale);
      }
      // Empty text adds nothing, and a null from addNew leaves the row without a record.
      IDatiRecord record = d.stringa == "" ? null : tabella.addNew();
      if (record == null)
        return;
      // Added before ScriviRiga, which reads righe[e.RowIndex]; the row then counts as a record
      // row.
      righe.Add(record);
      if (record.setDato(d) == 0)
        System.Media.SystemSounds.Beep.Play();
      caricamento = true;
      ScriviRiga(e.RowIndex);
      caricamento = false;
    }

    private void griglia_CellEndEdit(object sender, DataGridViewCellEventArgs e)
    {
      Evento(CDGridControlEndChange, e.RowIndex, Valore(e.RowIndex, e.ColumnIndex));
    }

    private void griglia_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
    {
      if (e.RowIndex < 0 || e.RowIndex >= righe.Count || e.ColumnIndex < 0 || ((DatoMgd)colonne[e.ColumnIndex]).tipo != TIPO_BOTTONE)
        return;
      // Discards any text being typed in the cell before the button action.
      griglia.CancelEdit();
      griglia.EndEdit();
      IDatiRecord record = (IDatiRecord)righe[e.RowIndex];
      DatoMgd d = new DatoMgd(Codice(e.ColumnIndex));
      record.getDato(d.tipo, d);
      // The handler changes the value through d.reale; the record is written only if it differs,
      // e.g. 12.5 set to 13.
      double prima = d.reale;
      Evento(CDGridControlInitChange, e.RowIndex, d);
      Evento(CDButtonClick, e.RowIndex, d);
      if (d.reale != prima)
      {
        d.stringa = "";
        record.setDato(d);
        caricamento = true;
        ScriviRiga(e.RowIndex);
        caricamento = false;
      }
      Evento(CDGridControlEndChange, e.RowIndex, d);
    }

    private void griglia_KeyDown(object sender, KeyEventArgs e)
    {
      int r = griglia.CurrentCell == null ? -1 : griglia.CurrentCell.RowIndex;
      // Delete acts only on a record row outside edit mode.
      if (e.KeyCode != Keys.Delete || griglia.IsCurrentCellInEditMode || r < 0 || r >= righe.Count)
        return;
      e.Handled = true;
      IDatiRecord record = (IDatiRecord)righe[r];
      Evento(CDGridControlInitChange, r, new DatoMgd());
      // A nonzero Remove means the record is gone: it leaves righe and the grid at the same index,
      // keeping them parallel, while caricamento silences the grid's handlers.
      if (tabella.Remove(record) != 0)
      {
        caricamento = true;
        righe.RemoveAt(r);
        griglia.Rows.RemoveAt(r);
        caricamento = false;
      }
      // Raised directly rather than through Evento, which looks the record up by row and would no
      // longer find the removed one.
      if (!caricamento && tabella != null)
        CDGridControlEndChange?.Invoke(this, new DatiTableEventArgs(tabella.getTipo(), record, new DatoMgd()));
    }
  }
}
