/*
 * Shows chart procedures as a dockable grid and turns grid navigation into point events.
 * UpdateData must run first: it wraps the procedures in a DataTableProcedure, puts a new
 * CDGridControl in panelTable and hooks its row-change event, and SelectElement and the handler
 * both read that grid and table. A row change reports the row's Prog and, for a data column, looks
 * up the matching series point in the procedures.
 */
using Quatania.CDChartElements;
using Quatania.CDTranslatorMgd;
using Quatania.GenericForms;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Quatania.CDStyle
{
	public class FormTable : FormDockBase
	{
		public delegate void SeriePointSelected(IChartSeriePoint point);
		public delegate void SeriePointModified(IChartSeriePoint point);
		public delegate void SeriePointProgSelected(double prog);

		private Quatania.CDTranslatorMgd.IDizionarioMgd _diz = Quatania.CDTranslatorMgd.IDizionarioFactoryMgd.getFactory().getDizionario("CDStyleControl.dll");
		public event SeriePointSelected OnSeriePointSelected;
		public event SeriePointModified OnSeriePointModified;
		public event SeriePointProgSelected OnSeriePointProgSelected;

		private DataTableProcedure _dataTable;
		private Quatania.GenericForms.CDGridControl _gridControl;

		private IContainer components;
		private System.Windows.Forms.Panel panelTable;

		public FormTable()
		{
			this.InitializeComponent();
			// InitializeComponent sets the caption from resources, so the translation has to come
			// after it.
			this.Text = _diz.TrMsg(this.Text);
			this.InitializeForDesigner();
		}

		/// <summary>
		/// Makes current the row whose Prog is nearest to prog. With rows at 0, 25 and 50, prog 30
		/// gives diffs of 30, 5 and 20, so the 25 row is selected. A tie keeps the earlier row, and
		/// an empty grid changes nothing.
		/// </summary>
		public void SelectElement(float prog)
		{
			float minDiff = 10000000;
			int imin = -1;
			for (int i = 0; i < _gridControl.ArrayRows.Count; i++)
			{
				float diff = System.Math.Abs(prog - ((DataRecordProcedure)_gridControl.ArrayRows[i]).Prog);
				if (diff < minDiff)
				{
					minDiff = diff;
					imin = i;
				}
			}
			if (imin >= 0 && imin < _gridControl.ArrayRows.Count)
			{
				_gridControl.setCurrentRecord((IDatiRecord)_gridControl.ArrayRows[imin]);
			}
		}

		public void UpdateData(Quatania.CDChartElements.IChartProcedure[] procedures)
		{
			_dataTable = new DataTableProcedure(procedures);

			_gridControl = new CDGridControl(_dataTable, 0);
			_gridControl.Dock = DockStyle.Fill;
			_gridControl.DataGridView1.AllowUserToAddRows = false;
			_gridControl.ForeColor = System.Drawing.Color.Black;
			// Clearing drops the previous grid, so the panel holds one grid at a time and only the
			// new grid's row events are hooked below.
			panelTable.Controls.Clear();
			panelTable.Controls.Add(_gridControl);
			_gridControl.aggiorna();
			_gridControl.CDGridControlCurrentRowChanged += _gridControl_CDGridControlCurrentRowChanged;
			_gridControl.DataGridView1.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.None;
		}

		private void _gridControl_CDGridControlCurrentRowChanged(object sender, DatiTableEventArgs e)
		{
			if (OnSeriePointProgSelected != null)
			{
				DataRecordProcedure record = (DataRecordProcedure)e.Record;
				OnSeriePointProgSelected(record.Prog);
			}
			// the point of the current cell goes to the properties
			DataRecordProcedure rec = (DataRecordProcedure)e.Record;
			if (OnSeriePointSelected != null && e.Dato != null && e.Dato.tipo > 1)
			{
				// Columns of tipo 2 and up map to cells from index 0, so tipo 3 reads Data[1]. The
				// procedure is matched by name and the series by code. Every matching series whose
				// count covers PointIndex raises the event.
				DataRecordProcedure.DataTable cella = rec.Data[e.Dato.tipo - 2];
				foreach (IChartProcedure proc in _dataTable.Procedures)
					for (int i = 0; proc.Name == cella.ProcName && i < proc.Count(); i++)
						if (proc[i].Code == cella.SerieCode && cella.PointIndex < proc[i].Count())
							OnSeriePointSelected(proc[i][cella.PointIndex]);
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (this.components != null))
				this.components.Dispose();
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormTable));
			this.panelTable = new System.Windows.Forms.Panel();
			this.SuspendLayout();
			// 
			// panelTable
			// 
			resources.ApplyResources(this.panelTable, "panelTable");
			this.panelTable.Name = "panelTable";
			// 
			// $this
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ControlBox = false;
			this.Controls.Add(this.panelTable);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormTable";
			this.ShowHint = Quatania.CDDockLibrary.DockState.DockBottom;
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.ResumeLayout(false);
		}
	}
}
