/*
 * Builds per-order stream-network tables (segment count, mean length, mean area for each order)
 * and derives the Horton ratios RB, RL and RA with their means. Input comes from typing, clipboard
 * paste, or CAD entities whose extended data carry an order, a length and an area. caricaStrahler
 * aggregates the entities into N, L_M and S_M and sets ordineMax, then setDataToForm writes those
 * lists into dataGridViewHorton. The calculate button validates that grid, reads it back into the
 * same lists, runs CalcolaParametriHorton and shows the results in dataGridViewResults. ordineMax
 * must be set before the grids are rebuilt, because it decides how many rows each grid gets.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Quatania.CDTranslatorMgd;
using Quatania.CADFactoryMgd ;
using System.Diagnostics ;
using System.Globalization ;
using System.Linq ;
using Quatania.CADInterfaceMgd ;
using Quatania.GenericDatoMgd ;

namespace WGATUtility
{
    /// <summary>
    /// DIALOG PER L'INSERIMENTO DEI DATI E CALCOLO DEI PARAMETRI DI HORTON 
    /// 
    /// </summary>
    public partial class ParametriHorton : System.Windows.Forms.Form
    {
        /// <summary>
        /// Translation dictionary. Every caption, header and message goes through its TrMsg before
        /// it is shown.
        /// </summary>
        private IDizionarioMgd _diz;     
        /// <summary>
        /// Main window handle of the hosting process. It is captured on Load and used by the user32
        /// wrappers while the user picks entities by hand.
        /// </summary>
        private IntPtr _CADWindowHandle;

        /// <summary>
        /// Fixed culture for formatting and reading grid numbers, so '.' is the decimal mark and
        /// ',' the thousands separator whatever the machine culture. For example, 1234 formatted
        /// "N0" gives "1,234".
        /// </summary>
        CultureInfo ci = new CultureInfo("en-US");

        // dati di Horton      
        public List<int> N = new List<int>();
        /// <summary>
        /// Index j of N, L_M and S_M describes order j+1. Per the grid headers, L_M is in km and
        /// S_M in km². The lists are public so a caller can preload them before setDataToForm or
        /// read them after a calculation.
        /// </summary>
        public List<double> L_M = new List<double>();
        public List<double> S_M = new List<double>();

        /// <summary>
        /// Ratio lists rebuilt by every CalcolaParametriHorton call. Each holds one entry fewer
        /// than its source list.
        /// </summary>
        List<double> RB = new List<double>();
        List<double> RA = new List<double>();
        List<double> RL = new List<double>();

        /// <summary>
        /// One element per accepted entity, holding the order, length and area read from its
        /// extended data. It is created anew by each caricaStrahler call and is null before the
        /// first selection.
        /// </summary>
        private List<HortonElement> ListHortonEl;

        /// <summary>
        /// Arithmetic means of RB, RA and RL. They are reset to 0 at the start of every
        /// calculation.
        /// </summary>
        private double rb_m, ra_m, rl_m;        // rapporto di biforcazione medio (in linea)
        /// <summary>
        /// Sizes the input grid (ordineMax rows) and the results grid (ordineMax - 1 rows). It also
        /// appears in the exponent of the geometric RB formula.
        /// </summary>
        private int ordineMax;                  // ordine massimo per la rete
        /// <summary>
        /// After a manual selection this holds the summed lengths of the top-order elements times
        /// 1000. After an automatic selection it holds their plain summed length.
        /// </summary>
        private double lungAstaOrdineMax;       // lunghezza dell'asta di ordine massimo

        /// <summary>
        /// Plain accessors over the private fields, letting the caller read the results once the
        /// dialog closes.
        /// </summary>
        public double RB_m               // proprieta
        {
            get { return rb_m; }
            set { rb_m = value; }
        }

        public double RA_m               // proprieta
        {
            get { return ra_m; }
            set { ra_m = value; }
        }

        public double RL_m               // proprieta
        {
            get { return rl_m; }
            set { rl_m = value; }
        }

        public int OrdineMax               // proprieta
        {
            get { return ordineMax; }
            set { ordineMax = value; }
        }

        public double LungAstaOrdineMax               // proprieta
        {
            get { return lungAstaOrdineMax; }
            set { lungAstaOrdineMax = value; }
        }

      
        // ctor
        public ParametriHorton(IDizionarioMgd diz)
        {
            // Must run first, since every later step touches controls created here.
            InitializeComponent();
            this._diz = diz;

            // Checking the manual radio raises rb_Smanual_CheckedChanged, which enables Seleziona
            // and disables Calcola. ck_calc checked selects the geometric formulas by default.
            this.rb_Smanual.Checked = true;
            this.ck_calc.Checked = true;

            // Empties the labels and both grids so the dialog opens with no leftover rows or
            // result text.
            pulisciDialog();
            traduciStringhe();
        }

        /// <summary>
        /// Traduzioni delle stringhe
        /// </summary>
        private void traduciStringhe()
        {
            // The title is looked up from a literal. Every other control uses its current designer
            // text as the lookup key.
            this.Text = _diz.TrMsg("Parametri di Horton");           
            
            this.b_accetta.Text =  _diz.TrMsg(this.b_accetta.Text); 
            this.b_CalcHortonParam.Text =  _diz.TrMsg(this.b_CalcHortonParam.Text); 
            this.b_selectStrhaler.Text =  _diz.TrMsg(this.b_selectStrhaler.Text); 
            this.l_arrow.Text =  _diz.TrMsg(this.l_arrow.Text); 
            this.L_m.HeaderText = _diz.TrMsg(this.L_m.HeaderText); 
            this.l_RAm.Text =  _diz.TrMsg(this.l_RAm.Text); 
            this.l_RBm.Text =  _diz.TrMsg(this.l_RBm.Text); 
            this.l_RLm.Text =  _diz.TrMsg(this.l_RLm.Text); 
            this.N_elem.HeaderText = _diz.TrMsg(this.N_elem.HeaderText); 
            this.ordine.HeaderText = _diz.TrMsg(this.ordine.HeaderText); 
            this.ordineResRb.HeaderText = _diz.TrMsg(this.ordineResRb.HeaderText); 
            this.ordineResRLRA.HeaderText = _diz.TrMsg(this.ordineResRLRA.HeaderText); 
            this.RA_col.HeaderText = _diz.TrMsg(this.RA_col.HeaderText); 
            this.RB_col.HeaderText = _diz.TrMsg(this.RB_col.HeaderText); 
            this.RL_col.HeaderText = _diz.TrMsg(this.RL_col.HeaderText); 
            this.S_m.HeaderText = _diz.TrMsg(this.S_m.HeaderText); 
            this.toolStripMenuItemCopia.Text =  _diz.TrMsg(this.toolStripMenuItemCopia.Text); 
            this.toolStripMenuItemCopia2.Text =  _diz.TrMsg(this.toolStripMenuItemCopia2.Text); 
            this.toolStripMenuItemIncolla.Text =  _diz.TrMsg(this.toolStripMenuItemIncolla.Text); 
            this.rb_Smanual.Text =  _diz.TrMsg(this.rb_Smanual.Text); 
            this.rb_Sauto.Text = _diz.TrMsg(this.rb_Sauto.Text);
            this.ck_calc.Text = _diz.TrMsg(this.ck_calc.Text);
            this.b_Sauto.Text = _diz.TrMsg(this.b_Sauto.Text);

            // intestazioni colonne datagrid          
            foreach (DataGridViewColumn c in this.dataGridViewHorton.Columns)    
            {
                c.HeaderText = _diz.TrMsg(c.HeaderText);                
            }

            foreach (DataGridViewColumn c in this.dataGridViewResults.Columns)
            {
                c.HeaderText = _diz.TrMsg(c.HeaderText);
            }
        }      

        
        /// <summary>
        /// A value of 1 also empties N, L_M and S_M. Any other value keeps them, which lets
        /// setDataToForm refill the grid from them. Because the results grid gets ordineMax - 1
        /// rows, ordineMax needs to be at least 1 when this runs. The exit button stays hidden
        /// until a calculation succeeds.
        /// </summary>
        public void InizializzaForm(int azzeraStrutture)
        {
            // se arriva a 1 pulisce anche le strutture
            if (azzeraStrutture == 1)
            {
                N.Clear();
                L_M.Clear();
                S_M.Clear();
            }

            // datagridviewhorton
            dataGridViewHorton.Rows.Clear();
            // Old ratios are dropped so they never sit beside new input.
            dataGridViewResults.Rows.Clear();

            // clear dati griglia
            if (dataGridViewHorton.RowCount != 0)
            {
                for (int j = 0; j < dataGridViewHorton.RowCount; j++)
                    dataGridViewHorton.Rows.RemoveAt(j);
            }

            // nasconde bottone esci fin quando non si sono calcolati i parametri
            b_accetta.Visible = false;

            // azzera righe grid
            dataGridViewHorton.RowCount = ordineMax;
            // Writes the order numbers as text. With ordineMax 4, rows 0 to 3 show "1" to "4".
            for (int j = 0; j < dataGridViewHorton.RowCount; j++)
            {
                int val = j + 1;
                dataGridViewHorton[0, j].Value = val.ToString();               
            }

            // non editabile col. Ordine
            dataGridViewHorton.Columns[0].DefaultCellStyle.BackColor = Color.LightGray;

            // column not sortable and not resizable
            for (int i = 0; i < dataGridViewHorton.Columns.Count; i++)
            {
                // Sorting is disabled so row j always stays order j+1, which every reader of the
                // grid relies on.
                dataGridViewHorton.Columns[i].SortMode = DataGridViewColumnSortMode.NotSortable;
                dataGridViewHorton.Columns[i].Resizable = DataGridViewTriState.False;
            }

            // **********
            // datagridviewresults
            // **********

            // clear dati griglia
            if (dataGridViewResults.RowCount != 0)
            {
                for (int j = 0; j < dataGridViewResults.RowCount; j++)
                    dataGridViewResults.Rows.RemoveAt(j);
            }

            // azzera righe grid
            dataGridViewResults.RowCount = ordineMax - 1;

            // column not sortable and not resizable
            for (int i = 0; i < dataGridViewResults.Columns.Count; i++)
            {
                dataGridViewResults.Columns[i].SortMode = DataGridViewColumnSortMode.NotSortable;
                dataGridViewResults.Columns[i].Resizable = DataGridViewTriState.False;

                // Columns 0 and 2 hold order numbers and are greyed. The ratio columns get red
                // text.
                if (i == 0 || i == 2)      // cols ordine non editabile
                    dataGridViewResults.Columns[i].DefaultCellStyle.BackColor = Color.LightGray;
                else
                    dataGridViewResults.Columns[i].DefaultCellStyle.ForeColor = Color.Red;
            }

            // pulisce labels
            this.l_arrow.Text = "";
            // Result labels are emptied until the next calculation fills them.
            this.l_RBm.Text = "";
            this.l_RLm.Text = "";
            this.l_RAm.Text = "";
            this.L_ord_max.Text = "";
        }


        /// <summary>
        /// Rebuilds the grid with InizializzaForm(0), which keeps the lists, then writes N as "N0",
        /// L_M as "F3" and S_M as "F6". Each list must have no more entries than the ordineMax grid
        /// rows. For example, 0.0123456 is shown as "0.012346".
        /// </summary>
        public void setDataToForm()
        {
            // prepara la griglia
            InizializzaForm(0);

            // riempie i dati
            if (N != null)
            {
                for (int j = 0; j < N.Count; j++)
                {
                    dataGridViewHorton[1, j].Value = N[j].ToString("N0", ci);
                }
            }

            if (L_M != null)
            {
                for (int j = 0; j < L_M.Count; j++)
                {
                    dataGridViewHorton[2, j].Value = L_M[j].ToString("F3", ci);
                }
            }

            if (S_M != null)
            {
                for (int j = 0; j < S_M.Count; j++)
                {
                    dataGridViewHorton[3, j].Value = S_M[j].ToString("F6", ci);
                }
            }
        }

        // reset dialog
        public void pulisciDialog()
        {
            // pulisce labels
            this.l_arrow.Text = "";
            // Empties the four result labels and the rows of both grids. Unlike InizializzaForm it
            // neither re-adds order rows nor touches the lists.
            this.l_RBm.Text = "";
            this.l_RLm.Text = "";
            this.l_RAm.Text = "";
            this.L_ord_max.Text = "";

            // --------
            // pulizia dataGridViewHorton 
            dataGridViewHorton.Rows.Clear();
            int numRighe = dataGridViewHorton.Rows.Count;
            for (int i = 0; i < numRighe; i++)
            {
                DataGridViewRow riga1 = dataGridViewHorton.Rows[i];
                dataGridViewHorton.Rows.Remove(riga1);
            }
            // --------
            // pulizia dataGridViewResults 
            dataGridViewResults.Rows.Clear();
            for (int i = 0; i < numRighe; i++)
            {
                DataGridViewRow riga1 = dataGridViewResults.Rows[i];
                dataGridViewResults.Rows.Remove(riga1);
            }
           
        }

        // GESTIONE CLIP E DEL BOARD 
        private void dataGridViewHorton_KeyDown(object sender, KeyEventArgs e)
        {
            // Ctrl+C reuses the context-menu copy handler, so both paths copy the same selection.
            if (e.Control && e.KeyCode == Keys.C)
            {
                // Copy to clipboard, as the context menu's Copia
                toolStripMenuItemCopia_Click(sender, e);
                e.Handled = true;
            }
            else if (e.Control && e.KeyCode == Keys.V)
            {
                // Clipboard text is split into rows on '\n' and into cells on '\t'. A block copied
                // from a spreadsheet therefore lands as a block starting at the current cell.
                string pasteData = Clipboard.GetText();
                string[] lines = pasteData.Split('\n');

                // This local row index shadows the culture field ci inside this method.
                int ci = this.dataGridViewHorton.CurrentCell.RowIndex;
                int cj = this.dataGridViewHorton.CurrentCell.ColumnIndex;

                // Pasting that starts in the order column is ignored entirely.
                if (cj == 0)       // se prova ad incollare nella col. ordine non fa niente
                    return;

                // The message is only a warning. The paste still goes on, and rows past the end of
                // the grid are dropped by the check in the loop.
                if (lines.Length > this.dataGridViewHorton.Rows.Count)
                {
                    MessageBox.Show(_diz.TrMsg("Dimensione dei dati non compatibile con la griglia!"));
                }

                foreach (string line in lines)
                {
                    // Stops at the grid's last row or at the first empty line, such as the empty
                    // piece left after a trailing newline.
                    if (ci >= dataGridViewHorton.RowCount || line.Length <= 0)
                        break;

                    string[] cells = line.Split('\t');

                    for (int i = 0; i < cells.GetLength(0); ++i)
                    {
                        // blocca incolla oltre l'ultima colonna
                        if (cj + i >= dataGridViewHorton.ColumnCount)
                            break;

                        // Extra cells past the last column are dropped. For example, three values
                        // pasted from column 2 fill columns 2 and 3 only.
                        dataGridViewHorton[cj + i, ci].Value = Convert.ChangeType(cells[i], dataGridViewHorton[cj + i, ci].ValueType);
                    }
                    ci++;
                }
            }
            else if (e.KeyCode == Keys.Delete)
            {
                // When whole rows are selected, the grid is rebuilt from the unselected rows.
                // Otherwise only the selected cells are blanked.
                if (dataGridViewHorton.SelectedRows.Count != 0)
                {
                    List<object[]> valori = new List<object[]>();

                    foreach (DataGridViewRow row in dataGridViewHorton.Rows)
                    {
                        int numRiga = row.Index;

                        // The last row is left out only when it is the empty row for new data.
                        if (numRiga != dataGridViewHorton.Rows.Count - 1 || Convert.ToString(row.Cells[0].Value) != "")
                        {
                            // controlla se righe nelle righe selezionate
                            int found = 0;
                            // A row is kept, with its four cell values, only when it matches none
                            // of the selected rows.
                            foreach (DataGridViewRow selectedRow in dataGridViewHorton.SelectedRows)
                            {
                                if (row == selectedRow)       // se trova la riga la conta
                                    found++;

                            }
                            if (found == 0)       // se non l'ha trovata la aggiunge
                                valori.Add(new object[] { row.Cells[0].Value, row.Cells[1].Value, row.Cells[2].Value, row.Cells[3].Value });
                        }
                    }

                    // svuota di nuovo la tabella
                    dataGridViewHorton.Rows.Clear();

                    if (valori.Count != 0)       // se è stato cancellato qualcosa grava i dati
                    {
                        // The kept rows keep their old order numbers, since nothing renumbers
                        // them. If every row was deleted, valori is empty and the grid is left
                        // with no rows.
                        dataGridViewHorton.RowCount = valori.Count + 1;		    // valori + riga vuota per inserimento dati

                        // scrive valori a partire dalla prima riga
                        for (int i = 0; i < valori.Count; i++)
                        {
                            for (int k = 0; k < 4; k++)
                                dataGridViewHorton.Rows[i].Cells[k].Value = valori[i][k];
                        }
                    }
                }
                else
                {
                    // Order cells cannot be selected (see selCell), so this blanks data cells
                    // only.
                    foreach (DataGridViewCell cell in dataGridViewHorton.SelectedCells)
                        cell.Value = "";
                }
            }

            // Runs after every key press reaching this handler, not only the shortcuts. An invalid
            // cell therefore raises a message box on any key.
            controlladataGridViewHorton();

        }

        // controlla che i dati della griglia siano corretti
        private bool controlladataGridViewHorton()
        {
            // Checks each cell row by row: column 0 as an int, columns 1 to 3 as double. It
            // returns false at the first problem. These checks parse with the thread's current
            // culture, whereas b_CalcHortonParam_Click reads with ci.
            bool erroreRiga = false;

            for (int i = 0; i < dataGridViewHorton.RowCount; i++)
            {
                for (int j = 0; j < 4; j++)
                {
                    // A null cell, or an empty order cell in the row, is turned into "" and ends
                    // the check with false through the else branch, without any message.
                    if (dataGridViewHorton[j, i].Value == null || dataGridViewHorton[0, i].Value.ToString() == "")  // se primmo elem 
                    {
                        dataGridViewHorton[j, i].Value = "";
                        erroreRiga = true;
                    }


                    if (!erroreRiga)
                    {
                        // The conversions are made only to test the text, and their results are
                        // discarded. A failure shows the exception message and returns false.
                        try
                        {
                            if (j != 0)      // se valori double
                                Convert.ToDouble(dataGridViewHorton[j, i].Value.ToString());
                            else
                                Convert.ToInt32(dataGridViewHorton[j, i].Value.ToString());
                        }
                        catch (Exception e1)
                        {
                            MessageBox.Show(e1.Message);
                            return false;
                        }

                        erroreRiga = false;
                    }
                    else
                        return false;

                }
            }

            return true;
        }

        // calcola i param di Horton
        private void b_CalcHortonParam_Click(object sender, EventArgs e)
        {
            // Nothing is read or computed unless every grid cell passes the check.
            if (controlladataGridViewHorton())
            {
                // leggo dati
                N.Clear();
                L_M.Clear();
                S_M.Clear();

                int elem;
                double valN, valS;
                for (int i = 0; i < dataGridViewHorton.RowCount; i++)
                {
                    // AllowThousands lets a count written as "N0", such as "1,234", read back as
                    // 1234.
                    elem = int.Parse(Convert.ToString(dataGridViewHorton[1, i].Value, ci), NumberStyles.Integer | NumberStyles.AllowThousands, ci);
                    N.Add(elem);

                    // Lengths and areas are read with ci, so '.' is the decimal mark.
                    valN = Convert.ToDouble(dataGridViewHorton[2, i].Value, ci);
                    L_M.Add(valN);

                    valS = Convert.ToDouble(dataGridViewHorton[3, i].Value, ci);
                    S_M.Add(valS);
                }

                // calcolo param di horton
                int tipoCalc = 0;  // metodo geometrico
                // Checked uses the geometric formulas (0). Unchecked uses ratios of consecutive
                // orders (1).
                if (!this.ck_calc.Checked)   // metodo incrementale
                    tipoCalc = 1;

                // The geometric RB uses ordineMax, set by the last selection or by the caller,
                // rather than the grid's row count.
                CalcolaParametriHorton(tipoCalc);


                // riempio dialog
                l_arrow.Text = "----->";
                l_arrow.Font = new Font(l_arrow.Font, FontStyle.Bold);
                l_RBm.Text = _diz.TrMsg("RB(medio) = ")   + this.RB_m.ToString("F2", ci);
                l_RLm.Text = _diz.TrMsg("RL(medio) = ") + this.RL_m.ToString("F2", ci);
                l_RAm.Text = _diz.TrMsg("RA(medio) = ") + this.RA_m.ToString("F2", ci);
                // The label states metres. The value is lungAstaOrdineMax exactly as the selection
                // left it.
                L_ord_max.Text = _diz.TrMsg("Lunghezza Asta Ordine Massimo [m] = ") + this.lungAstaOrdineMax.ToString("F3", ci);

                l_RBm.ForeColor = Color.Red;
                l_RLm.ForeColor = Color.Red;
                l_RAm.ForeColor = Color.Red;


                // Row i shows RB[i] under order i+1, and RL[i] and RA[i] under order i+2. The
                // results grid gets one row per entry of RB, and RL and RA hold as many entries,
                // since all three come from the same input rows.
                dataGridViewResults.RowCount = RB.Count;
                for (int i = 0; i < dataGridViewResults.RowCount; i++)
                {
                    // Order columns hold ints here, while ratios are written as "F2" text.
                    dataGridViewResults[0, i].Value = (i + 1);
                    dataGridViewResults[1, i].Value = this.RB[i].ToString("F2", ci);
                    dataGridViewResults[2, i].Value = (i + 2);
                    dataGridViewResults[3, i].Value = this.RL[i].ToString("F2", ci);
                    dataGridViewResults[4, i].Value = this.RA[i].ToString("F2", ci);
                }

                // abilita il bottone esci
                b_accetta.Visible = true;
            }
        }


        // calcola i param di Horton
        private void CalcolaParametriHorton(int tipoCalc)
        {
            // Clears the previous ratios and means. Each loop then pairs entry i with entry i+1,
            // so lists of length n give n-1 ratios.
            RB.Clear();
            RL.Clear();
            RA.Clear();
            RB_m = 0;
            RL_m = 0;
            RA_m = 0;
            double valRb = 0;
            double valRl = 0;
            double valRa = 0;

            // ***************
            // calcolo valori RB, RL e RA
            // ***************

            for (int i = 0; i < N.Count - 1; i++)
            {
                // Geometric RB is N[i]^(1/(ordineMax-(i+1))), taking the top order as one segment.
                // With ordineMax 3 and N [9,3,1]: i=0 gives 9^(1/2)=3, i=1 gives 3^(1/1)=3. When
                // ordineMax <= i+1 the exponent would be undefined, so it falls back to the plain
                // ratio.
                if (ordineMax > i + 1 && tipoCalc == 0)
                {
                    valRb = Math.Pow(N[i], 1.0 / (ordineMax - (i + 1)));
                    RB.Add(valRb);
                }
                else
                {
                    // The cast keeps the fraction: 9/4 gives 2.25, not 2. A zero N[i+1] gives
                    // infinity rather than an exception, since this is double division.
                    valRb = (double)N[i] / N[i + 1];
                    RB.Add(valRb);
                }
            }


            for (int i = 0; i < L_M.Count - 1; i++)
            {
                if (tipoCalc == 0)
                {
                    // Geometric RL is the mean growth factor from order 1 to order i+2. With L_M
                    // [0.5,1.5,4.5]: i=0 gives 3, and i=1 gives 9^(1/2)=3. The incremental form
                    // gives 3 and 3 as well.
                    valRl = Math.Pow(L_M[i + 1] / L_M[0], 1.0 / (i + 1));
                }
                else
                {
                    valRl = L_M[i + 1] / L_M[i];
                }
                RL.Add(valRl);
            }

            for (int i = 0; i < S_M.Count - 1; i++)
            {
                if (tipoCalc == 0)
                {                   
                    // Same pair of formulas as RL, applied to the mean areas.
                    valRa = Math.Pow(S_M[i + 1] / S_M[0], 1.0 / (i + 1));                                      
                }
                else
                {
                    valRa = S_M[i + 1] / S_M[i];
                }
                RA.Add(valRa);
            }

            // ****** 
            // calcolo valori medi            
            for (int i = 0; i < RB.Count; i++)
            {
                // Each term is divided by the count before adding. RB [3,4] gives 1.5+2 = 3.5.
                this.RB_m = this.RB_m + RB[i] / RB.Count;
            }

            for (int i = 0; i < RL.Count; i++)
            {
                this.RL_m = this.RL_m + RL[i] / RL.Count;
            }

            for (int i = 0; i < RB.Count; i++)
            {
                this.RA_m = this.RA_m + RA[i] / RA.Count;
            }
        }

        // per evitare la selezione dela prima colonna -> ordine
        private void selCell(object sender, DataGridViewCellStateChangedEventArgs e)
        {
            // Any order-column cell is unselected as soon as it becomes selected. Copy and Delete
            // therefore never touch order numbers.
            if (e.Cell.ColumnIndex == 0)
                e.Cell.Selected = false;
        }

        private void selCell2(object sender, DataGridViewCellStateChangedEventArgs e)
        {
            // Columns 0 and 2 both hold order numbers in the results grid.
            if (e.Cell.ColumnIndex == 0 || e.Cell.ColumnIndex == 2)    // RB e RLRA
                e.Cell.Selected = false;

        }

        private void toolStripMenuItemCopia_Click(object sender, EventArgs e)
        {
            // GetClipboardContent returns null when nothing is selected, so the clipboard is then
            // left unchanged.
            DataObject dati = this.dataGridViewHorton.GetClipboardContent();
            if (dati != null)
                Clipboard.SetDataObject(dati);
        }

        private void toolStripMenuItemIncolla_Click(object sender, EventArgs e)
        {
            string pasteData = Clipboard.GetText();
            string[] lines = pasteData.Split('\n');

            int ci = this.dataGridViewHorton.CurrentCell.RowIndex;
            int cj = this.dataGridViewHorton.CurrentCell.ColumnIndex;

            if (cj == 0)       // se prova ad incollare nella col. ordine non fa niente
                return;

            if (lines.Length > this.dataGridViewHorton.Rows.Count)
            {
                MessageBox.Show(_diz.TrMsg("Dimensione dei dati non compatibile con la griglia!"));
            }

            foreach (string line in lines)
            {
                if (ci >= dataGridViewHorton.RowCount || line.Length <= 0)
                    break;

                string[] cells = line.Split('\t');

                for (int i = 0; i < cells.GetLength(0); ++i)
                {
                    // blocca incolla oltre l'ultima colonna
                    if (cj + i >= dataGridViewHorton.ColumnCount)
                        break;

                    dataGridViewHorton[cj + i, ci].Value = Convert.ChangeType(cells[i], dataGridViewHorton[cj + i, ci].ValueType);
                }
                ci++;
            }
        }

        private void toolStripMenuItemCopia2_Click(object sender, EventArgs e)
        {
            // Copies the selected result cells. The order columns cannot be selected (selCell2).
            Clipboard.SetDataObject(this.dataGridViewResults.GetClipboardContent());
        }

        private void b_accetta_Click(object sender, EventArgs e)
        {
            // The button's DialogResult is OK, so a modal caller receives OK. It is visible only
            // after a successful calculation.
            this.Close();
        }

        private void b_selectStrhaler_Click(object sender, EventArgs e)
        {
            // Both Seleziona and Calcola are wired here. The sender decides between manual picking
            // (0) and automatic selection (1).
            if ((sender as Button) == b_selectStrhaler)
                caricaStrahler(0);
            else
                caricaStrahler(1);
        }

        private void caricaStrahler(int tipoAnalisi)
        {
            // Selects the tagged entities and reads order, length and area from their extended
            // data into ListHortonEl. It then aggregates them per order into N, L_M and S_M, and
            // refreshes the grid when an order is found.
            IEntityUtilsMgd ge = CADFactory.GetEntityUtils();
            CADDatoArrayMgd arrEnts = new CADDatoArrayMgd();
            CADDatoArrayMgd arrDatiCommon = new CADDatoArrayMgd();
            Point3DMgd ptRif = new Point3DMgd();

            // crea filtro per selezionare solo le ASTE caricate dal programma 
            CADDatoArrayMgd arrfilter = new CADDatoArrayMgd();
            // This pair, passed to SSGetEntity as the filter, limits the selection to entities
            // carrying the "CD-C_STRAHLER" tag.
            arrfilter.Add(1001, "CD-C_STRAHLER");

            int success = 0;
            if (tipoAnalisi == 0)		// selezione manuale
            {
                // The CAD window is enabled, activated and focused, and the dialog hidden, so the
                // user can pick there. Afterwards the dialog reappears and the main window is
                // disabled again.
                _EnableMainWindow(true );
                _SetActiveMainWindow();
                
                // il dialog non deve interferire con la selezione
                this.Visible = false;
                _SetFocusMainWindow();
                
                // The result is compared with 1 below to decide success.
                success = 	ge.SSGetEntity(arrEnts, null, null, null, arrfilter, 10000);
                
                this.Visible = true;
                _EnableMainWindow(false);
            }
            else        // selezione automatica
            {
                // The automatic branch passes "_X" as the selection mode instead of asking the
                // user to pick.
                success = ge.SSGetEntity(arrEnts, "_X", null, null, arrfilter, 10000);
            }

            if (success == 1)
            {
                // preleva dati xdata select
                ListHortonEl = new List<HortonElement>();
                CADDatoArrayMgd cdArr = new CADDatoArrayMgd();
                for (int i = 0; i < arrEnts.GetCount(); i++)
                {
                    IEntityIDMgd idEnt = arrEnts[i].GetEntityID();
                    if (idEnt != null)
                    {
                        cdArr = new CADDatoArrayMgd();

                        // Automatic mode keeps only entities whose layer starts with
                        // CD-STRAHLER-BAS or CD-STRAHLER-NET. The comparison is case-insensitive
                        // through ToUpper.
                        if (tipoAnalisi == 1) // se automatico controlla anche che l'entità sia un arco di basino o di rete
                        {
                            string lay = "";
                            idEnt.GetLayer(ref lay);
                            if (!lay.ToUpper().StartsWith("CD-STRAHLER-BAS") && !lay.ToUpper().StartsWith("CD-STRAHLER-NET"))
                                continue;
                        }

                        if (idEnt.GetXData(cdArr) == 1 && cdArr.GetCount() != 0)      // dati di xdato
                        {
                            // If the marker string is not found, pos stays 0 and the values are
                            // read from entries 1 to 3.
                            int pos = 0;
                            // ricerca posizione dove parte il tipo dato dell'xdata
                            for (int j = 0; j < cdArr.GetCount(); j++)
                            {
                                if (cdArr[j].TipoFisico == 3 && cdArr[j].GetStringa() == "CD-C_STRAHLER")    
                                {
                                    pos = j;
                                    break;
                                }
                            }

                            // crea l'elemento della struttura per il calcolo
                            HortonElement el = new HortonElement();
                            // Order, length and area follow the marker at offsets 1, 2 and 3.
                            el.Ordine = cdArr[pos + 1].GetIntero();
                            el.Lung = cdArr[pos + 2].GetDouble();
                            el.Area = cdArr[pos + 3].GetDouble();
                            ListHortonEl.Add(el);
                        }
                    }
                }

                // The lists are emptied even when no valid order turns up below.
                N.Clear();
                L_M.Clear();
                S_M.Clear();

                

                int ordineMaxNew = 0;
                this.LungAstaOrdineMax = 0;

                if (tipoAnalisi == 0)     // se è manuale prende quelli del basino superiore
                {
                    // For each order from 1 to the maximum, averages length and area over its
                    // elements. Orders with no elements are skipped, so later orders shift to
                    // lower indices. For example, orders 1 and 3 only give two entries while the
                    // grid gets three rows.
                    ordineMaxNew = H_el_FindMaxOrdine();

                    for (int j = 0; j < ordineMaxNew; j++)
                    {
                        int num = 0;
                        double valL = 0;
                        double valS = 0;
                        foreach (HortonElement el in ListHortonEl)
                        {
                            if (el.Ordine == j + 1)
                            {
                                num++;
                                valL = valL + el.Lung;
                                valS = valS + el.Area;

                                // l'ultima lunghezza del tratto di ordine massimo
                                if (el.Ordine == ordineMaxNew)
                                    this.LungAstaOrdineMax = this.LungAstaOrdineMax + el.Lung * 1000;     // Km-> m
                            }
                        }

                        if (num != 0)
                        {
                            N.Add(num);
                            L_M.Add(valL / num);
                            S_M.Add(valS / num);
                        }
                    }
                }
                else     // se automatico prende quelli del basino inferiore (con area = 0)
                {
                    // The order count comes only from entities with zero area. It is 0 when no
                    // such entity exists, as with an empty selection, and the selection fails.
                    ordineMaxNew = ListHortonEl.Where(t => t.Area == 0).Select(t => t.Ordine).DefaultIfEmpty(0).Max();     

                    // normalizzazione perchè LINQ non tiene in conto i buchi! 
                    var z = 0;
                    // For each order, el1 holds the zero-area elements, which give the count and
                    // the length sum. el2 holds the zero-length elements, whose areas are summed.
                    // For example, lengths 1200 and 800 give 2000/2/1000 = 1.0, and a 3,000,000
                    // area sum gives 3e6/2/1e6 = 1.5.
                    while (z < ordineMaxNew)
                    {
                        var el1 = ListHortonEl.Where(t => t.Ordine == z + 1 && t.Area == 0);

                        int num = el1.Count();

                        if (num != 0)
                        {
                            var el2 = ListHortonEl.Where(t => t.Ordine == z + 1 && t.Lung == 0);
                            
                            N.Add(num);
                            L_M.Add(el1.Sum(t => t.Lung) / num / 1000);         // bisogna dividere per il num perchè qui non ci sono solo gli elementi finali
                            S_M.Add(el2.Sum(t => t.Area) / num / 1000000);     
                        }

                        z++;
                    }

                    // Here the top-order length is the plain sum, with no unit factor, unlike the
                    // manual branch.
                    this.LungAstaOrdineMax = ListHortonEl.Where(t => t.Ordine == ordineMaxNew && t.Area == 0).Sum(t => t.Lung);
                }

                // riempie i valori
                if (ordineMaxNew != 0)
                {
                    // ordineMax changes only on a non-zero result. setDataToForm then rebuilds the
                    // grid at the new size.
                    ordineMax = ordineMaxNew;
                    setDataToForm();                   
                    return;
                }
                else
                    MessageBox.Show(_diz.TrMsg("Selezione non riuscita!"));         
            }
            else
                MessageBox.Show(_diz.TrMsg("Selezione non riuscita!"));         
        }

        /// <summary>
        /// Returns 0 for an empty list. It needs ListHortonEl to be set, which only caricaStrahler
        /// does.
        /// </summary>
        public int H_el_FindMaxOrdine()
        {
            int max = 0;
           
            foreach (HortonElement el in ListHortonEl)
            {
                if (el.Ordine > max)
                    max = el.Ordine;
            }

            return max;
        }

        #region Gestione prescelta

        /// <summary>
        /// These user32 calls are used only through the wrappers below, to hand the CAD window to
        /// the user during manual picking.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern bool EnableWindow(IntPtr HWnd, bool Enabled);

        [DllImport("user32.dll")]
        static extern IntPtr SetActiveWindow(IntPtr hwnd);

        [DllImport("user32.dll")]
        static extern IntPtr SetFocus(IntPtr hwnd);

        void _EnableMainWindow(bool enable)
        {
            EnableWindow(_CADWindowHandle, enable);
        }
        void _SetActiveMainWindow()
        {
            SetActiveWindow(_CADWindowHandle);
        }
        void _SetFocusMainWindow()
        {
            SetFocus(_CADWindowHandle);
        }

        #endregion

        /// <summary>
        /// Until Load runs, _CADWindowHandle keeps its default IntPtr.Zero.
        /// </summary>
        private void ParametriHorton_Load(object sender, EventArgs e)
        {
            // preleva nel contesto il processo del CAD
            _CADWindowHandle = System.Diagnostics.Process.GetCurrentProcess().MainWindowHandle;
        }

        private void aggiungiRigaToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataGridViewHorton.Rows.Add();
        }

        private void aggiungiRigaToolStripMenuItem_Click_1(object sender, EventArgs e)
        {
            // Appends a row whose cells are all empty, including the order column.
            dataGridViewHorton.Rows.Add();
        }

        private void rb_Smanual_CheckedChanged(object sender, EventArgs e)
        {
            // Each radio handler leaves exactly one of the two selection buttons enabled.
            b_selectStrhaler.Enabled = this.rb_Smanual.Checked;
            b_Sauto.Enabled = !this.rb_Smanual.Checked;
        }

        private void rb_Sauto_CheckedChanged(object sender, EventArgs e)
        {
            b_Sauto.Enabled = this.rb_Sauto.Checked;
            b_selectStrhaler.Enabled = !this.rb_Sauto.Checked;
        }

      
    }
}
