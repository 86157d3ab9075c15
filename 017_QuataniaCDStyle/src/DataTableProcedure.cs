/*
 * Turns the points of a set of chart procedures into a table with one row per progressive, which a
 * generic grid can show and edit. The constructor merges the points of every series into rows
 * sorted by X rounded to two decimals: one DataRecordProcedure per distinct X, with one column per
 * series after the progressive. It then fills gaps in status columns and rewrites status cells
 * with FillColors. getCodiciRecord describes the same columns, in the same procedure and series
 * order, and rebuilds the static header list of DataRecordProcedure. Rows keep a reference to this
 * table, and setDato uses its Dati and Procedures to push edits back into the chart points.
 */
using System.Collections;
using System.Collections.Generic;
using Quatania.CDTranslatorMgd;
using Quatania.GenericDatoMgd;
using Quatania.CDChartElements;
using System.Windows.Forms;
using System.Drawing;
using Quatania.GenericForms;
using System;
namespace Quatania.CDStyle
{
    public class DataTableProcedure : IDatiTable
    {
        /// <summary>
        /// Rows sorted by progressive. The parameterless constructor leaves this and _procedures
        /// null, so the table members need the constructor that takes procedures.
        /// </summary>
        private List<IDatiRecord> _dati;
        public List<IDatiRecord> Dati
        {
            get { return _dati; }
        }

        private IChartProcedure[] _procedures;
        public IChartProcedure[] Procedures
        {
            get { return _procedures;}
        }

        /// <summary>
        /// Dictionary used to translate the progressive header and the table title.
        /// </summary>
        private IDizionarioMgd _diz = (IDizionarioMgd)IDizionarioFactoryMgd.getFactory().getDizionario("CDStyleControl.dll");

        public DataTableProcedure()
        {

        }
        /// <summary>
        /// Series columns are numbered 2, 3, ... in procedure order and then in series order. E.g.
        /// procedures with 2 and 1 series give columns 2, 3 and 4 and columnsData 4, so each row
        /// gets 3 cells.
        /// </summary>
        public DataTableProcedure(IChartProcedure[] procedures )
        {
            _diz = (IDizionarioMgd)IDizionarioFactoryMgd.getFactory().getDizionario("CDStyleControl.dll");
            _procedures = procedures;

            // Calcolo colonne di visualizzazione tabella dati (+1 per la progressiva)
            int columnsData = 1;
            foreach (IChartProcedure proc in _procedures)
            {
                columnsData += proc.Count();
            }            

            // Fill Data

            int columnProcedure = 1;
            // columnProcedure is the progressive column; columnSerie is the column of the series
            // being merged and advances once per series.
            int columnSerie = 2;

            DatoMgd dato = new DatoMgd();
            _dati = new List<IDatiRecord>();
            // indexProgChoosed is a cursor over _dati, and tempProg is the progressive of the row
            // under it; both carry over between the points of one series.
            int indexProgChoosed = 0;
            double tempProg = 0;
            foreach (IChartProcedure proc in _procedures)
            {
                for (int i = 0; i < proc.Count(); i++)
                {
                    // Each new series restarts the cursor at the first row.
                    if (_dati.Count > 0)
                    {
                        indexProgChoosed = 0;
                        _dati[0].getDato(1, dato);
                        tempProg = dato.reale;
                    }

                    for (int j = 0; j < proc[i].Count(); j++)
                    {
                        bool bInserisciInPosizione = false;
                        int iIndexInsertPosition = -1;
                        bool bInserisci = false;

                        // The first series (column 2) appends one row per point; later series are
                        // merged by walking the cursor forward. Because the cursor only moves
                        // forward, rows stay sorted only when each series lists its points by
                        // ascending X.
                        if (columnSerie > 2)
                        {
                            // Progressives are compared rounded to two decimals, so X values 5.001
                            // and 5.004 land in the same row. The cursor stops at the first row
                            // not below the point, or at the last row.
                            while ((indexProgChoosed < _dati.Count - 1) && (Math.Round(tempProg, 2) < Math.Round(proc[i][j].XValue, 2)))
                            {
                                indexProgChoosed++;
                                _dati[indexProgChoosed].getDato(1, dato);
                                tempProg = dato.reale;
                            }
                            // Example: rows at 0, 5 and 10, and a second series with points at 5
                            // and 7. Point 5 matches row 1 and fills it. Point 7 moves the cursor
                            // to row 2 (10 > 7), and a new row is inserted there. A point beyond
                            // the last row sets neither flag and is appended.
                            if (Math.Round(tempProg, 2) == Math.Round(proc[i][j].XValue, 2))
                            {
                                bInserisciInPosizione = true;
                                iIndexInsertPosition = indexProgChoosed;
                            }
                            else if (Math.Round(tempProg, 2) > Math.Round(proc[i][j].XValue, 2))
                            {
                                bInserisci = true;
                                iIndexInsertPosition = indexProgChoosed;
                            }
                        }

                        if (!bInserisciInPosizione)
                        {
                            // A new row gets one cell per series. The progressive is written
                            // first, then this series' cell; passing j as the point index links
                            // the cell to proc[i][j].
                            IDatiRecord record = new DataRecordProcedure(columnsData - 1, this);
                            dato.tipo = 3;
                            dato.intero = columnProcedure;
                            dato.reale = proc[i][j].XValue;

                            (record as DataRecordProcedure).setMultiDato(dato.intero, dato.tipo, dato.reale, dato.stringa, proc.Name, proc[i].Code, j);

                            if (proc.ChartType == CDChartType.StatusSerie)
                            {
                                dato.tipo = 9;
                                dato.intero = columnSerie;
                                dato.reale = (int)proc[i][j].PointState;
                            }
                            else
                            {
                                dato.tipo = 3;
                                dato.intero = columnSerie;
                                dato.reale = proc[i][j].YValue;
                                // Value cells format with the procedure's decimals; e.g. Decimals
                                // 2 gives "N2".
                                dato.stringa = "N" + proc.Decimals.ToString();
                            }

                            (record as DataRecordProcedure).setMultiDato(dato.intero, dato.tipo, dato.reale, dato.stringa, proc.Name, proc[i].Code, j);

                            if (bInserisci)
                            {
                                // After inserting before the cursor row, the cursor moves on, so
                                // it still points at the same larger row for the next point.
                                _dati.Insert((indexProgChoosed), record);
                                indexProgChoosed++;
                            }
                            else
                            {
                                _dati.Add(record);
                            }
                        }
                        else
                        {
                            if (proc.ChartType == CDChartType.StatusSerie)
                            {
                                dato.tipo = 9;
                                dato.intero = columnSerie;
                                dato.reale = (int)proc[i][j].PointState;
                            }
                            else
                            {
                                dato.tipo = 3;
                                dato.intero = columnSerie;
                                dato.reale = proc[i][j].YValue;
                                dato.stringa = "N" + proc.Decimals.ToString();
                            }

                            // An existing row with the same rounded progressive just receives this
                            // series' cell.
                            if ((_dati.Count > 0) && (_dati[iIndexInsertPosition] != null))
                            {
                                (_dati[iIndexInsertPosition] as DataRecordProcedure).setMultiDato(dato.intero, dato.tipo, dato.reale, dato.stringa,
                                proc.Name, proc[i].Code, j);
                            }                            
                        }
                    }
                    columnSerie++;
                }
            }

            // Second pass, over status columns only. Walking rows from last to first, each row
            // without a point of that series takes the state of the nearest later point, or -1
            // when there is no later point. The cell is written as a status cell carrying the
            // series' procedure name and code, so edits on these rows still reach the series in
            // setDato.
            int visualColumt = 2;
            for (int proceduresIterator = 0; proceduresIterator < _procedures.Length; proceduresIterator++)
            {
                bool isStatusSerie = _procedures[proceduresIterator].ChartType == CDChartType.StatusSerie ? true : false;
                for (int serieIterator = 0; serieIterator < _procedures[proceduresIterator].Count(); serieIterator++)
                {
                    if (isStatusSerie)
                    {
                        int curState = -1;
                        for (int iterator = _dati.Count - 1; iterator >= 0; iterator--)
                        {
                            DataRecordProcedure record = (_dati[iterator]) as DataRecordProcedure;
                            DatoMgd datomgd = new DatoMgd();
                            DatoMgd datomgdToSend = new DatoMgd();
                            record.getDato(visualColumt, datomgd);
                            // Cells still at DontVisualize report intero -1 from getDato; those
                            // are the ones filled here.
                            if (datomgd.intero >= 0)
                            {
                                // The rows before a point take its state, as the chart draws
                                // each point's state back to the previous point.
                                if (datomgd.intero == (int)ChartPointState.On)
                                {
                                    curState = (int)ChartPointState.On;
                                }
                                else if (datomgd.intero == (int)ChartPointState.Off)
                                {
                                    curState = (int)ChartPointState.Off;
                                }
                                else if (datomgd.intero == (int)ChartPointState.Error)
                                {
                                    curState = (int)ChartPointState.Error;
                                }
                            }
                            else
                            {
                                datomgdToSend.tipo = 9;
                                datomgdToSend.intero = visualColumt;
                                datomgdToSend.reale = curState;
                                // The row index is passed as the point index; status cells never
                                // read PointIndex.
                                record.setMultiDato(datomgdToSend.intero, datomgdToSend.tipo, datomgdToSend.reale, datomgdToSend.stringa ,
                                    _procedures[proceduresIterator].Name, (_procedures[proceduresIterator][serieIterator]).Code, iterator);

                            }
                        }
                    }
                    visualColumt++;
                }
            }
            FillColors();
        }
        #region IDatiTable Members

        /// <summary>
        /// Post-processes status cells; an empty table is left as it is. The column count comes
        /// from probing row 0 until getDato returns 0: e.g. 3 cells answer for columns 2 to 4, and
        /// column 5 stops the loop, giving 3. Each column is then walked from the last row up,
        /// remembering the last state seen. A cell that leaves both preset values, a status cell in
        /// none of the handled states, is rewritten with code 0 after Off, 1 after On, 2 after
        /// Error or DontVisualize, and 3 otherwise, including when nothing was seen yet.
        /// </summary>
        private void FillColors()
        {
            int colorColumn = 0;
            if (_dati.Count < 1)
                return;
            int columnIndex = 0;
            DatoMgd dato = new DatoMgd();
            for (; (_dati[0]).getDato(columnIndex + 2, dato) != 0; columnIndex++) ;
            colorColumn = columnIndex;

            for (int colorV = 0; colorV < colorColumn; colorV++)
            {
                int lastState = -1;


                for (columnIndex = _dati.Count - 1; columnIndex >= 0; columnIndex--)
                {
                    dato = new DatoMgd();
                    dato.tipo = 9;
                    dato.intero = -1;
                    // Presetting tipo 9 and intero -1 separates the cases: value cells overwrite
                    // tipo with 3 and are skipped, while status cells in On, Off or Error
                    // overwrite intero.
                    if ((_dati[columnIndex]).getDato(colorV + 2, dato) != 0 && dato.tipo == 9)
                    {
                        if (dato.intero != -1)
                        {
                            lastState = (int)dato.intero;
                        }
                        else
                        {
                            // The rewrite passes a null procedure name and series code, so the
                            // cell keeps its link to its chart point.
                            DatoMgd datoColor = new DatoMgd();
                            datoColor.intero = colorV + 2;
                            datoColor.reale = Color.Gray.ToArgb();

                            datoColor.tipo = 9;
                            
                            if (lastState == (int)ChartPointState.Off)
                            {
                                datoColor.reale = 0;
                            }
                            else if (lastState == (int)ChartPointState.On)
                            {
                                datoColor.reale = 1;
                            }
                            else if ((lastState == (int)ChartPointState.Error)
                                || (lastState == (int)ChartPointState.DontVisualize))
                            {
                                datoColor.reale = 2;
                            }
                            else
                            {
                                datoColor.reale = 3;
                            }
                            (_dati[columnIndex] as DataRecordProcedure).setMultiDato(datoColor.intero, datoColor.tipo, datoColor.reale, datoColor.stringa,
                                null, null, 0);
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Rows cannot be removed or added through the interface: these members return 0 or null
        /// and leave _dati unchanged.
        /// </summary>
        public int Remove(IDatiRecord record)
        {
            return 0;
        }

        public IDatiRecord addNew(IDatiRecord beforeThis)
        {
            return null;
        }

        public IDatiRecord addNew()
        {
            return null;
        }

        public int getCodiciRecord(ArrayList arrayCodici)
        {
            return 0;
        }

        public int getCodiciRecord(ArrayList arrayCodici, out IParametri parametri)
        {
            parametri = null;
            return 0;
        }

        /// <summary>
        /// Describes the columns for the grid. Column 1 is the translated progressive header with a
        /// metres suffix, then comes one entry per series in the constructor's order: tipo 9 for
        /// status series and 3 for value series. Group names other than "Scenario Corrente" or
        /// empty are appended in parentheses, and value series add their measure unit. The method
        /// also clears and refills the static DataRecordProcedure.ColumnDescriptions, so the last
        /// call sets the headers for every row of every table. cmd is not used.
        /// </summary>
        public int getCodiciRecord(ArrayList arrayCodiciMgd, out IParametri parametriMgd, int cmd)
        {
            string progressiva = _diz.TrMsg("Progressiva");
            DatoMgd progDato = new DatoMgd();
            progDato.tipo = 3;
            progDato.intero = 1;
            progDato.stringa = progressiva + " [m]";
            
            arrayCodiciMgd.Add(progDato);
            DataRecordProcedure.ColumnDescriptions.Clear();
            DataRecordProcedure.ColumnDescriptions.Add(progressiva + " [m]");
            int progressiveColumt = 2;
            foreach (IChartProcedure proc in _procedures)
            {
                for(int i=0;i<proc.Count();i++)
                {
                    if(proc.ChartType == CDChartType.StatusSerie)
                    {
                        DatoMgd dato = new DatoMgd();
                        dato.tipo = 9;
                        dato.intero = progressiveColumt;
                        if (proc[i].GroupName != "Scenario Corrente" && proc[i].GroupName != "")
                        {
                            dato.stringa = proc[i].Name + " (" + proc[i].GroupName + ")";
                        }
                        else
                        {
                            dato.stringa = proc[i].Name;
                        }
                        arrayCodiciMgd.Add(dato);
                    }
                    else
                    {
                        DatoMgd dato = new DatoMgd();
                        dato.tipo = 3;
                        dato.intero = progressiveColumt;
                        if (proc[i].GroupName != "Scenario Corrente" && proc[i].GroupName != "")
                        {
                            dato.stringa = proc[i].Name + " (" + proc[i].GroupName + ")" + " " +  proc[i].MeasureUnit;
                        }
                        else
                        {
                            dato.stringa = proc[i].Name + " " +  proc[i].MeasureUnit;
                        }
                        arrayCodiciMgd.Add(dato);
                    }
                    // Row headers use Description rather than Name, and they add the measure unit
                    // for status series too.
                    DataRecordProcedure.ColumnDescriptions.Add(proc[i].Description + " " + proc[i].MeasureUnit);
                    progressiveColumt++;
                }
            }
            // Callers get the stub parameters object and a 0 result.
            parametriMgd = new DataTableParametri();
            return 0;
        }

        public int getTipo()
        {
            return 0;
        }

        /// <summary>
        /// The table itself carries no data: getDato and setDato return 0 without touching their
        /// argument.
        /// </summary>
        public int getDato(int tipo_dato, DatoMgd datoMgd)
        {
            return 0;
        }

        public int setDato(DatoMgd dato)
        {
            return 0;
        }

        /// <summary>
        /// Enumerates the rows in their sorted order.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            return _dati.GetEnumerator();
        }

        /// <summary>
        /// Table title, translated through the dictionary.
        /// </summary>
        public string getDescrizioneTable()
        {
            return _diz.TrMsg("Dati serie");
        }

        #endregion
    }
}
