/*
 * Static helpers for Windows Forms grids and the process main window. They gather the rows touched
 * by a selection, set column sizing on a CDGridControl, find a record again by pointer identity,
 * compare error codes once flag bits are removed, and activate or enable the main window through
 * user32 calls. The methods are independent and share no state.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Quatania.GenericForms;
using Quatania.CDFoundationMix;
using System.Runtime.InteropServices;
using System.Windows;
using System.Diagnostics;
using System.Drawing.Printing;

namespace Quatania.CDLabels
{
    internal static class CommonUtils
    {
        [DllImport("user32.dll", EntryPoint = "SetActiveWindow")]
        static extern IntPtr SetActiveWindow(IntPtr hwnd);
        [DllImport("user32.dll", EntryPoint = "EnableWindow")]
        static extern bool EnableWindow(IntPtr HWnd, bool Enabled);

        [DllImport("user32.dll", EntryPoint = "SetFocus")]
        internal static extern IntPtr SetFocus(IntPtr hwnd);

        /// <summary>
        /// Fills the caller's list with every row that has any selected part: whole-row selections
        /// first, then the owning rows of selected cells. Any earlier contents of the list are
        /// discarded.
        /// </summary>
        internal static void getSelectedRows(DataGridView dataGridView1, ref List<System.Windows.Forms.DataGridViewRow> SelectedRows)
        {
            SelectedRows.Clear();

            DataGridViewSelectedRowCollection sRow = dataGridView1.SelectedRows;
            if (sRow.Count != 0)
            { 
            	foreach (DataGridViewRow row in sRow) //LOOP IN RIGHE SELEZIONATE
                {
					SelectedRows.Add(row);
                }
            }
            DataGridViewSelectedCellCollection SelectedCellCollection = dataGridView1.SelectedCells;
            if (SelectedCellCollection.Count != 0)
            {
            	System.Collections.IEnumerator cell = SelectedCellCollection.GetEnumerator();

				// Contains keeps each row once, so a row that is both selected and holds selected
				// cells appears a single time.
				while (cell.MoveNext())//LOOP IN CELLE SELEZIONATE
				{                   
					if (!SelectedRows.Contains(((DataGridViewCell)cell.Current).OwningRow))
					{
                        //inserisco nella lista delle righe selezionate la riga corrispondente, solo se non l'ho già inserita in precedenza
						SelectedRows.Add(((DataGridViewCell)cell.Current).OwningRow);
					}
				}
            }
        }

        internal static void espandiColonne_CDGridControl(CDGridControl gridControl)
        {   
			// With fewer than three columns, the index-2 case never occurs and every column is set
			// to Fill.
			for (int i = 0; i < gridControl.DataGridView1.Columns.Count; i++)
			{
				
				if (i == 2) //la terza colonna (DESCRIZIONE) deve essere allargata in base al testo contenuto
				{
					gridControl.DataGridView1.Columns[i].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
				}
				else //per tutte le altre, spalmo su tutta la griglia
				{
					gridControl.DataGridView1.Columns[i].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;					
				}
			}   
        }
        /// <summary>
        /// Scans the rows in order, calls isPtrEqual on the "record" cell value, and on the first
        /// match makes that row current. The loop then stops because trovato is set.
        /// </summary>
        internal static ICDObjectMgd reimpostaObjCorrente(CDGridControl tabella, ICDObjectMgd nuovoObjCorrente)
        {
            ICDObjectMgd returnObj = null;
            try
            {
                int i = 0;
                bool trovato = false;
                for (;i < tabella.DataGridView1.RowCount && !trovato; i++)
                {
                    returnObj = (ICDObjectMgd)tabella.DataGridView1["record",i].Value;
                    trovato = returnObj.isPtrEqual(nuovoObjCorrente);
                    if (trovato)
                    {
                        tabella.setCurrentRecord((IDatiRecord)returnObj);
                    }
                }
            }
            catch 
            {
            }
            // If no row matches, the object from the last row read is returned rather than null.
            // Null comes back only when the grid has no rows.
            return returnObj;
        }


        /// <summary>
        /// Removes flag bits before comparing the code with targetCode. If bit 2048 is set, only
        /// that bit is removed; otherwise bits 4096, 8192 and 16384 are removed. Example: 12293
        /// (4096+8192+5) becomes 5 and matches target 5, but 6149 (2048+4096+5) becomes 4101 and
        /// does not.
        /// </summary>
        internal static bool errorEqualsTO(int codiceErroreIN, int targetCode)
        {
            bool resultato = true;
            int codiceErroreBase = codiceErroreIN;
            if ((codiceErroreBase & 2048) == 2048)
            {
                codiceErroreBase -= 2048;
            }
            else
            {
                if ((codiceErroreIN & 4096) == 4096)
                {
                    codiceErroreBase -= 4096;
                }
                if ((codiceErroreIN & 16384) == 16384)
                {
                    codiceErroreBase -= 16384;
                }
                if ((codiceErroreIN & 8192) == 8192)
                {
                    codiceErroreBase -= 8192;
                }
            }
            if (codiceErroreBase != targetCode)
            {
                resultato = false;
            }
            return resultato;    
        }

        internal static void _SetActiveMainWindow()
        {
            SetActiveWindow(Process.GetCurrentProcess().MainWindowHandle);
        }
        internal static void _EnableMainWindow(bool enable)
        {
            EnableWindow(Process.GetCurrentProcess().MainWindowHandle, enable);
        }
        /// <summary>
        /// Uses the main window handle as well, so it behaves the same as _EnableMainWindow.
        /// </summary>
        internal static void _EnableParentWindow(bool enable)
        {
            EnableWindow(Process.GetCurrentProcess().MainWindowHandle, enable);
        }
    }

}
