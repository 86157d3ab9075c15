/*
 * Holds one row of the chart data table: a progressive value in column 1 and, from column 2 on,
 * one cell per chart series, with column n stored in Data[n - 2]. DataTableProcedure fills rows
 * through setMultiDato while merging chart points. The grid reads them through getDato and
 * getDescrizioneDato. setDato writes a grid edit back both into the cell and into the matching
 * point of the procedures held by the owning table. Headers come from the static
 * ColumnDescriptions list, which every row shares and DataTableProcedure.getCodiciRecord rebuilds,
 * so it must be filled before header texts are asked for.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Quatania.GenericForms;
using Quatania.GenericDatoMgd;
using Quatania.CDChartElements;
namespace Quatania.CDStyle
{
    public class DataRecordProcedure : IDatiRecord, IDatiComplex, IEnumerator, IComparable
    {
        /// <summary>
        /// Shared by all instances: index 0 is the progressive header and index k the header of
        /// column k + 1; getDescrizioneDato returns an empty string for columns past its end.
        /// </summary>
        private static List<string> _columnDescriptions = new List<string>();
        /// <summary>
        /// Progressive of the row, the X value that every series cell in it shares; also the sort
        /// key used by CompareTo.
        /// </summary>
        private float _prog;
        /// <summary>
        /// Owning table, which setDato needs to reach the chart procedures and the previous row;
        /// the parameterless constructor leaves it null, so setDato on a series column requires the
        /// two-argument constructor.
        /// </summary>
        private DataTableProcedure _dataTableProcedure;

        public static List<string> ColumnDescriptions
        {
            get { return _columnDescriptions; }
            set { _columnDescriptions = value; }
        }

        public float Prog
        {
            get { return _prog; }
            set { _prog = value; }
        }

        private List<DataTable> _data = new List<DataTable>();
        public List<DataTable> Data
        {
            get { return _data; }
        }

        /// <summary>
        /// One series cell. pointState stays DontVisualize for value cells, which use val; status
        /// cells set chartType to StatusSerie and keep their state in pointState. ProcName,
        /// SerieCode and PointIndex locate the chart point the cell came from, so setDato can write
        /// edits back; show marks cells that were filled at all.
        /// </summary>
        public class DataTable
        {
            public float val;
            public string precision = "";
            public bool show = false;
            public CDChartType chartType;
            public ChartPointState pointState = ChartPointState.DontVisualize;
            public string ProcName = "";
            public string SerieCode = "";
            public int PointIndex = 0;
        }

        public DataRecordProcedure()
        {

        }
        /// <summary>
        /// Creates one empty cell per series column, so columns must equal the number of series;
        /// e.g. 3 series give Data[0..2] for columns 2 to 4.
        /// </summary>
        public DataRecordProcedure(int columns, DataTableProcedure dataTableProcedure)
        {
            _data = new List<DataTable>(columns);
            _dataTableProcedure = dataTableProcedure;
            for (int i = 0; i < columns; i++)
            {
                _data.Add(new DataTable());
            }            
        }

        #region IDatiRecord Members

        /// <summary>
        /// tipo_descrizione 0 asks for the header of column tipo_dato, and any other value asks for
        /// the cell text. Column 1 gives the progressive with two decimals. Higher columns index
        /// Data[tipo_dato - 2] directly, so tipo_dato must stay within 2..Data.Count + 1. Cells
        /// that were never filled, and status cells, give an empty string; value cells format val
        /// with their stored precision.
        /// </summary>
        public string getDescrizioneDato(int tipo_dato, int tipo_descrizione)
        {
            if (tipo_descrizione == 0)
            {
                if ((tipo_dato - 1) < _columnDescriptions.Count)
                    return _columnDescriptions[tipo_dato-1];
            }
            else
            {
                if (tipo_dato == 1)
                {
                    return _prog.ToString("N2");
                }
                else
                {
                    if (_data[tipo_dato - 2] != null && _data[tipo_dato - 2].show == true)
                    {
                        string testoValore = "";
                        if (_data[tipo_dato - 2] != null && _data[tipo_dato - 2].chartType != CDChartType.StatusSerie)
                            testoValore = _data[tipo_dato - 2].val.ToString(_data[tipo_dato - 2].precision);
                        return testoValore;
                    }
                }
            }
            return "";
        }

        public string getDescrizioneTipo()
        {
            return "";
        }

        public int getTipo()
        {
            return 0;
        }

        /// <summary>
        /// Fills datoMgd for column tipo_dato and returns 1, or returns 0 only when tipo_dato
        /// exceeds Data.Count + 1, which FillColors uses to count the columns. Column 1 sets only
        /// reale. A value cell sets reale, tipo 3 and intero -1. A status cell leaves reale and
        /// tipo as the caller set them and puts its state in intero: On 1, Off 0, Error 2; any
        /// other state leaves intero untouched. Columns below 1 change nothing and still return 1.
        /// </summary>
        public int getDato(int tipo_dato, DatoMgd datoMgd)
        {
            if (tipo_dato == 1)
            {
                datoMgd.reale = _prog;
            }
            else if (tipo_dato > 1)
            {
                // With 3 cells, tipo_dato 4 reads Data[2], while tipo_dato 5 gives 4 > 3 and
                // returns 0.
                if ((tipo_dato - 1) > _data.Count)
                    return 0;
                if (_data[tipo_dato - 2] != null)
                {
                    if (_data[tipo_dato - 2].pointState == ChartPointState.DontVisualize)
                    {
                        float val = (float)_data[tipo_dato - 2].val;
                        datoMgd.reale = val;
                        datoMgd.tipo = 3;
                        datoMgd.intero = -1;
                    }
                    else
                    {
                        if (_data[tipo_dato - 2].pointState == ChartPointState.On)
                        {
                            datoMgd.intero = 1;
                        }
                        else if (_data[tipo_dato - 2].pointState == ChartPointState.Off)
                        {
                            datoMgd.intero = 0;
                        }
                        else if (_data[tipo_dato - 2].pointState == ChartPointState.Error)
                        {
                            datoMgd.intero = 2;
                        }
                    }
                }
            }
            return 1;
        }

        /// <summary>
        /// Used while the table is built. nColonna 1 stores the progressive and ignores the other
        /// arguments. For series columns, tipoDato 9 marks the cell as status and converts valore
        /// to a ChartPointState; any other tipoDato stores valore as the value. Every series call
        /// sets precision and show. A null procName or serieCode keeps the stored link, so a cell
        /// can be rewritten without losing the chart point it refers to. Columns below 1 are
        /// ignored, and the result is always 1.
        /// </summary>
        public int setMultiDato(int nColonna, int tipoDato, double valore, string precision, string procName, string serieCode, int pointIndex)
        {
            if (nColonna == 1)
            {
                _prog = (float)valore;
            }
            else if (nColonna > 1)
            {
                if (tipoDato == 9)
                {
                    _data[nColonna - 2].pointState = (ChartPointState)((int)valore);
                    _data[nColonna - 2].chartType = CDChartType.StatusSerie;
                }
                else
                    _data[nColonna - 2].val = (float)valore;

                _data[nColonna - 2].precision = precision;
                _data[nColonna - 2].show = true;

                if (procName != null)
                    _data[nColonna - 2].ProcName = procName;
                if (serieCode != null)
                {
                    _data[nColonna - 2].SerieCode = serieCode;
                    _data[nColonna - 2].PointIndex = pointIndex;
                }
            }
            return 1;
        }

        /// <summary>
        /// Takes an edit from the grid, with dato.tipo carrying the column number. Column 1, and
        /// any column below it, is refused with 0, so the progressive cannot be edited here. For
        /// series columns, intero 0 becomes Off, 1 becomes On and anything else DontVisualize, so
        /// Error cannot be set through this path. The cell is updated, the change is pushed into
        /// every chart series whose procedure name and series code match the cell, and 1 is
        /// returned.
        /// </summary>
        public int setDato(DatoMgd dato)
        {
            if (dato.tipo == 1)
                return 0;
            else if (dato.tipo > 1)
            {
                ChartPointState setState = ChartPointState.DontVisualize;
                switch (dato.intero)
                {
                    case 0:
                        setState = ChartPointState.Off;
                        break;
                    case 1:
                        setState = ChartPointState.On;
                        break;
                    default:
                        setState = ChartPointState.DontVisualize;
                        break;
                }


                // A cell created as a status cell keeps taking states; any other cell takes the
                // real value as its new value.
                if (_data[dato.tipo - 2].chartType == CDChartType.StatusSerie)
                {
                    _data[dato.tipo - 2].pointState = setState;
                }
                else
                    _data[dato.tipo - 2].val = (float)(dato.reale);

                foreach (IChartProcedure proc in _dataTableProcedure.Procedures)
                {
                    if (proc.Name == _data[dato.tipo - 2].ProcName)
                    {
                        for (int i = 0; i < proc.Count(); i++)
                        {
                            if (proc[i].Code == _data[dato.tipo - 2].SerieCode)
                            {
                                if (_data[dato.tipo - 2].chartType == CDChartType.StatusSerie)
                                {
                                    // Looks for consecutive series points with X[j] < progressive
                                    // <= X[j + 1]; the break after a change stops the scan at the
                                    // segment that was edited.
                                    for (int j = 0; j < (proc[i].Count() - 1); j++)
                                    {
                                        if (proc[i][j].XValue < _prog && _prog <= proc[i][j + 1].XValue)
                                        {
                                            // Position of this row in the owning table; row 0 has
                                            // no previous row, so an edit there changes only the
                                            // cell.
                                            int x = _dataTableProcedure.Dati.IndexOf(this);
                                            // Nothing is added to the series when point j + 1,
                                            // which closes this segment, already has the new
                                            // state.
                                            if (setState != proc[i][j + 1].PointState && (x) > 0)
                                            {
                                                DataRecordProcedure recordprecedente = (_dataTableProcedure.Dati[x-1]) as DataRecordProcedure;
                                                // Example: points at X 0 and 10 (Off), the previous
                                                // row at 4 holding Off, and this row at 6 set to On.
                                                // (6, On) is inserted at index 1, then (4, Off) is
                                                // inserted at index 1 ahead of it, giving points 0,
                                                // 4 (Off), 6 (On), 10.
                                                if (setState != recordprecedente.Data[dato.tipo - 2].pointState)
                                                {
                                                    ChartSeriePoint tempPoint = new ChartSeriePoint();
                                                    tempPoint.XValue = _prog;
                                                    tempPoint.PointState = setState;
                                                    proc[i].InsertPoint(j + 1, tempPoint);
                                                    ChartSeriePoint tempPointprec = new ChartSeriePoint();
                                                    tempPointprec.XValue = recordprecedente.Prog;
                                                    tempPointprec.PointState = recordprecedente.Data[dato.tipo - 2].pointState;
                                                    proc[i].InsertPoint(j + 1, tempPointprec);
                                                    break;
                                                }
                                                else
                                                {
                                                    // When the previous row already has the new state,
                                                    // the segment's start point is moved to this row's
                                                    // progressive instead of adding points.
                                                    proc[i][j].XValue = _prog;
                                                    break;
                                                }                                                
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // Value cells write straight to the point that PointIndex
                                    // recorded when the table was built.
                                    int index = _data[dato.tipo - 2].PointIndex;
                                    proc[i][index].YValue = (float)(dato.reale);
                                }
                            }
                        }

                    }
                }
                return 1;
            }
            return 0;                       
        }
        
        
        #endregion

        #region IEnumerator Members

        /// <summary>
        /// The enumerator members keep no position: Current always throws, and MoveNext always
        /// returns true.
        /// </summary>
        public object Current
        {
            get { throw new NotSupportedException(); }
        }

        public bool MoveNext()
        {
            return true;
        }

        public void Reset()
        {
            
        }

        public string getDescrizioneRecord()
        {
            return "";
        }        

        #endregion

        #region IComparable Members

        /// <summary>
        /// Orders rows by progressive; null or any object that is not a DataRecordProcedure throws
        /// ArgumentException.
        /// </summary>
        public int CompareTo(object obj)
        {
            DataRecordProcedure record = obj as DataRecordProcedure;
            if(record != null)
            {
                return _prog.CompareTo(record._prog);
            }
            else
            {
                throw new ArgumentException("Non e' un dato corretto");
            }
        }

        #endregion

        #region IDatiRecord Members


        /// <summary>
        /// Row moves are not supported: the row stays where it is and 0 is returned.
        /// </summary>
        public int moveAfter(IDatiRecord target)
        {
            return 0;
        }

        #endregion
    }
}
