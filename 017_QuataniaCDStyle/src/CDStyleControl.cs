/*
 * Hosts five dockable child forms (procedures tree, graphic, style tree, table and property
 * editor) inside a dock panel and keeps them in step around one chart style held in _currentStyle.
 * Each child form's events are routed to a private handler here. The handler edits the shared
 * style and then calls UpdateStyle to push procedures, title and properties to the forms, and
 * UpdateGraphics to push scale, limits, title and step to the graphic. Procedure groups registered
 * by the host are kept in _procedureGroups; drops and double-clicks copy procedures or series from
 * them into the style. ChargeProcedureData re-links the style's stored serie codes to those
 * groups. The dock layout is saved to and restored from XML, with persisted type names mapped back
 * to the same five form instances.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using Quatania.CDChartElements;
using Quatania.CDTranslatorMgd;
using Quatania.CDDockLibrary;

namespace Quatania.CDStyle
{
	/// <summary>
	/// Control used to edit a chart style
	/// </summary>
	public class CDStyleControl : System.Windows.Forms.UserControl
	{
		// Delegates
		public delegate void CADExportDelegate(object sender, IChartStyle chartStyle);
		/// <summary>
		/// Carries a ColorEventArgs whose RGBColor text has had its parentheses removed before it
		/// reaches subscribers.
		/// </summary>
		public delegate void ColorChanged(ColorEventArgs colArgs);
		/// <summary>
		/// Receives the distinct group names that the style's series refer to but that are not
		/// among the registered groups.
		/// </summary>
		public delegate void MissedGroupsDelegate(object sender, List<string> _groups);

		// Events
		public event CADExportDelegate CADExport;
		/// <summary>
		/// Raised only from ChargeProcedureData when findMissingGroups is true and at least one
		/// group name was collected; exceptions thrown by subscribers are caught and ignored.
		/// </summary>
		public event MissedGroupsDelegate MissedGroups;
		/// <summary>
		/// Raised only when FormProperty reports a colour change and a subscriber is attached.
		/// </summary>
		public event ColorChanged OnColorChanged;

		// Members   
		private string _currentStyleFileName = "";
		/// <summary>
		/// The single style that every form displays. It is null until it is set through
		/// CurrentStyle, a new-style event or a change-style event. UpdateStyle and UpdateGraphics
		/// do nothing while it is null, but handlers that read its members directly assume it has
		/// been set.
		/// </summary>
		private IChartStyle _currentStyle;
		/// <summary>
		/// The layer and text style lists are handed to FormProperty in the constructor;
		/// _lineTypeNames is passed to it each time a serie is selected.
		/// </summary>
		private List<string> _layerNames = new List<string>();
		private List<string> _textStyleNames = new List<string>();
		private List<string> _lineTypeNames = new List<string>();
		/// <summary>
		/// The library that styles draw procedures and series from. Entries are matched by
		/// GroupName in drops, double-clicks and re-linking, and AddProceduresGroup,
		/// RemoveProceduresGroup and ClearProcedureGroups mirror their changes into
		/// _formProcedures.
		/// </summary>
		private List<IChartProcedureGroup> _procedureGroups = new List<IChartProcedureGroup>();		
		/// <summary>
		/// When false, UpdateStyle leaves the property form alone instead of resetting it to the
		/// style's own properties. Property-change handlers clear it around UpdateStyle so the item
		/// being edited stays on screen.
		/// </summary>
		private bool _updateProperties = true;

		// Dizionario
		private IDizionarioMgd _diz = (IDizionarioMgd)IDizionarioFactoryMgd.getFactory().getDizionario("CDStyleControl.dll");
		
		// Forms
		private FormProceduresTree _formProcedures = new FormProceduresTree();
		/// <summary>
		/// Created in the constructor rather than by a field initializer, because C# does not let
		/// an instance field initializer read other instance fields such as _layerNames.
		/// </summary>
		private FormProperty _formProperty;
		private FormGraphic _formGraphic = new FormGraphic();
		private FormStyle _formStyle = new FormStyle();
		private FormTable _formTable = new FormTable();
		/// <summary>
		/// Used by LoadState to turn each persisted content string back into one of the existing
		/// form instances.
		/// </summary>
		private DeserializeDockContent _deserializeDockContent;
		#region Properties
		/// <summary>
		/// Setting the style refreshes every form through UpdateStyle. It does not re-link series
		/// or call UpdateGraphics, so scale and limits reach the graphic only through other paths.
		/// </summary>
		public IChartStyle CurrentStyle
		{
			get { return _currentStyle; }
			set 
			{ 
				_currentStyle = value;
				UpdateStyle(); 
			}
		}
		/// <summary>
		/// The getter reads the path from _formStyle. The setter stores the new path and then
		/// reassigns the current file name, so the style is loaded again from the new location.
		/// </summary>
		public string StylesPath
		{
			get { return _formStyle.StylePath; }
			set 
			{ 
				if (_formStyle != null)
				{
					_formStyle.StylePath = value;
					// Goes through the property rather than the field so that LoadStyleFromFile
					// runs again with the unchanged file name.
					CurrentStyleFileName = _currentStyleFileName;
				}
			}
		}
		/// <summary>
		/// Assigning a name both records it and asks _formStyle to load that file, even when the
		/// name is unchanged.
		/// </summary>
		public string CurrentStyleFileName
		{
			get { return _currentStyleFileName; }
			set 
			{ 
				_currentStyleFileName = value; 
				_formStyle.LoadStyleFromFile(value);
			}
		}
		public List<string> LayerNames
		{
			get { return _layerNames; }
			set { _layerNames = value; }
		}
		public List<string> TextStyleNames
		{
			get { return _textStyleNames; }
			set { _textStyleNames = value; }
		}
		public List<string> LineTypeNames
		{
			get { return _lineTypeNames; }
			set { _lineTypeNames = value; }
		}
		#endregion
		#region Constructors and Destructors
		/// <summary>
		/// Default constructor
		/// </summary>
		public CDStyleControl()
		{
			// Must run first: it creates contextMenuStripForms and dockPanel1, which the steps
			// below and every later method rely on.
			InitializeComponent();
			_formProperty = new FormProperty(_layerNames, _textStyleNames);
			// Wraps GetContentFromPersistString so that dockPanel1.LoadFromXml can resolve saved
			// panes.
			_deserializeDockContent = new DeserializeDockContent(GetContentFromPersistString);
			// Events from forms
			_formStyle.OnNewChartStyle += new FormStyle.NewChartStyle(_formStyle_OnNewChartStyle);
			// Together with the subscription above, these lines connect every child form event to
			// a handler in this control; all cross-form updates in this file go through those
			// handlers.
			_formStyle.OnChangeChartStyle += new FormStyle.ChangeChartStyle(_formStyle_OnChangeChartStyle);
			_formStyle.OnDropStyleData += new FormStyle.DropStyleData(_formStyle_OnDropStyleData);
			_formStyle.OnDropInternalSerieData += new FormStyle.DropInternalSerieData(_formStyle_OnDropInternalSerieData);
			_formStyle.OnDeleteStyleObject += new FormStyle.DeleteStyleObject(_formStyle_OnDeleteStyleObject);
			_formStyle.OnStyleProcedureSelected += new FormStyle.StyleProcedureSelected(_formStyle_OnStyleProcedureSelected);
			_formStyle.OnStyleSerieSelected += new FormStyle.StyleSerieSelected(_formStyle_OnStyleSerieSelected);
			_formStyle.OnStyleSelected += new FormStyle.StyleSelected(_formStyle_OnStyleSelected);
			_formStyle.OnStyleProcedureOperationRequest += new FormStyle.StyleProcedureOperationRequest(_formStyle_OnStyleProcedureOperationRequest);
			_formProperty.OnPropertyChanged += new FormProperty.PropertyChanged(_formProperty_OnPropertyChanged);
			_formProperty.OnStylePropertyChanged += new FormProperty.StylePropertyChanged(_formProperty_OnStylePropertyChanged);
			_formProperty.OnColorChanged += new FormProperty.ColorChanged(_formProperty_OnColorChanged);
			_formGraphic.OnLimitsChanged += new FormGraphic.LimitsChanged(_formGraphic_OnLimitsChanged);
			_formGraphic.OnCADExport += new FormGraphic.CADExport(_formGraphic_OnCADExport);
			_formGraphic.OnChartUpdateData += new FormGraphic.ChartUpdateData(_formGraphic_OnChartUpdateData);
			_formGraphic.OnChartChangedProg += new FormGraphic.ChartChangedProg(_formGraphic_OnChartChangedProg);
			_formGraphic.OnChartChangedLabels += new FormGraphic.ChartChangedLabels(_formGraphic_OnChartChangedLabels);
			_formTable.OnSeriePointModified += new FormTable.SeriePointModified(_formTable_OnSeriePointModified);
			_formTable.OnSeriePointSelected += new FormTable.SeriePointSelected(_formTable_OnSeriePointSelected);
			_formTable.OnSeriePointProgSelected += new FormTable.SeriePointProgSelected(_formTable_OnSeriePointProgSelected);
			_formProcedures.OnProcDoubleClick += new FormProceduresTree.ProcDoubleClick(_formProcedures_OnProcDoubleClick);			

			//
			// Traduzione del menu.
			//			
			IDizionarioMgd diz = (IDizionarioMgd)IDizionarioFactoryMgd.getFactory().getDizionario("CDStyleControl.dll");			
			// Indexes 0 to 4 follow the AddRange order in InitializeComponent (style, graphic,
			// table, properties, procedures). Reordering the items there means changing these
			// indexes.
			contextMenuStripForms.Items[0].Text	= diz.TrMsg("Stile");
			contextMenuStripForms.Items[1].Text	= diz.TrMsg("Grafico");
			contextMenuStripForms.Items[2].Text	= diz.TrMsg("Tabella");
			contextMenuStripForms.Items[3].Text	= diz.TrMsg("Proprietà");
			contextMenuStripForms.Items[4].Text	= diz.TrMsg("Procedure");

		}
		#endregion
		#region Forms Events

		/// <summary>
		/// Edits the caller's args object in place: for example "(255,0,0)" is forwarded as
		/// "255,0,0". If no one is subscribed, the string is left untouched.
		/// </summary>
		private void _formProperty_OnColorChanged(ColorEventArgs colArgs)
		{
			if (OnColorChanged != null)
			{
				colArgs.RGBColor = colArgs.RGBColor.Replace("(", "");
				colArgs.RGBColor = colArgs.RGBColor.Replace(")", "");
				OnColorChanged(colArgs);
			}
		}
		/// <summary>
		/// Called when the chart request to change labels visibility state
		/// </summary>
		/// <param name="show">New labels visibility state</param>
		private void _formGraphic_OnChartChangedLabels(bool show)
		{
			// Applies the label visibility to every procedure of the style, then refreshes all
			// forms through UpdateProperties, which calls UpdateStyle.
			foreach (IChartProcedure proc in _currentStyle.Procedures)
			{
				proc.ShowDescription = show;
			}
			UpdateProperties();
		}
		/// <summary>
		/// Propagates a position picked on the graphic to the table row and to the style tree node;
		/// the double is narrowed to float for the table.
		/// </summary>
		private void _formGraphic_OnChartChangedProg(double prog, IChartProcedure proc, int position)
		{
			_formTable.SelectElement((float)prog);
			_formStyle.SelectProcedure(proc, position);
		}
		/// <summary>
		/// The reverse direction: a table row selection moves the graphic's current position.
		/// </summary>
		private void _formTable_OnSeriePointProgSelected(double prog)
		{
			_formGraphic.SetCurrentProg((float)prog);
		}
		/// <summary>
		/// Called whene the style is modified inside the style form
		/// </summary>
		private void _formStyle_OnDropInternalSerieData()
		{
			UpdateStyle();
		}
		/// <summary>
		/// Called when the chart request an update because the scale changed
		/// </summary>
		private void _formGraphic_OnChartUpdateData(double newScale)
		{
			// Only UpdateStyle runs here, so SetScale is not sent back to the graphic that
			// reported the new scale.
			_currentStyle.Scale = (float)newScale;
			UpdateStyle();
		}
		/// <summary>
		/// Called then de CAD form request an export
		/// </summary>
		/// <param name="sender">Requesting form</param>
		private void _formGraphic_OnCADExport(object sender)
		{
			// Re-raises the request with this control as sender, together with the current style,
			// to be exported.
			if (CADExport != null)
			{
				CADExport(this, _currentStyle);
			}
		}
		/// <summary>
		/// Remote serie operation
		/// </summary>
		/// <param name="proc">Curren procedure</param>
		private void _formStyle_OnStyleProcedureOperationRequest(IChartProcedure proc, int operation)
		{
			// The dialog chooses an operation, input series and a name. LogicAnd combines the
			// series; LowerLimit and UpperLimit call SearchULSerie with true and false
			// respectively. A null result adds nothing. The refresh after the dialog runs even
			// when the dialog is cancelled.
			FormOperation form = new FormOperation(proc, operation);
			if (form.ShowDialog() == DialogResult.OK)
			{
				if (form.OpSelected == EnumOperation.LogicAnd)
				{
					IChartSerie newSerie = SerieOperation.LogicAnd(form.Series);
					if (newSerie != null)
					{
						newSerie.Name = form.SerieName;
						proc.AddChartSerie(newSerie);
					}
				}
				else if (form.OpSelected == EnumOperation.LowerLimit)
				{
					IChartSerie newSerie = SerieOperation.SearchULSerie(form.Series, true);
					if (newSerie != null)
					{
						newSerie.Name = form.SerieName;
						proc.AddChartSerie(newSerie);
					}
				}
				else if (form.OpSelected == EnumOperation.UpperLimit)
				{
					IChartSerie newSerie = SerieOperation.SearchULSerie(form.Series, false);
					if (newSerie != null)
					{
						newSerie.Name = form.SerieName;
						proc.AddChartSerie(newSerie);
					}
				}
				
			}
			UpdateStyle();
			UpdateGraphics();
			_formTable.UpdateData(_currentStyle.Procedures.ToArray());
		}
		/// <summary>
		/// Called when a seriePoint is selected inside the table form
		/// </summary>
		/// <param name="point">Selected seriePoint</param>
		private void _formTable_OnSeriePointSelected(IChartSeriePoint point)
		{
			// Shows the selected point in the property form without touching the style.
			_formProperty.SetSeriePointProperty(point);
		}
		/// <summary>
		/// Called wheen a seriePoint is modified inside the table form
		/// </summary>
		/// <param name="point">Selected seriePoint</param>
		private void _formTable_OnSeriePointModified(IChartSeriePoint point)
		{		
			// Only scale, limits, title and step are re-pushed to the graphic; the other forms are
			// not refreshed.
			UpdateGraphics();
		}
		/// <summary>
		/// Called when the limits of the chart 
		/// </summary>
		/// <param name="iniProg">Initial progressive</param>
		/// <param name="endProg">Ending progressive</param>
		private void _formGraphic_OnLimitsChanged(float iniProg, float endProg)
		{
			// Records the new limits in the style without refreshing any form.
			_currentStyle.FirstProg = iniProg;
			_currentStyle.LastProg = endProg;
		}
		/// <summary>
		/// Called when the current style is selected
		/// </summary>
		/// <param name="style">Current style</param>
		private void _formStyle_OnStyleSelected(IChartStyle style)
		{
			// A null style skips the property update but still retitles the tab and clears any
			// highlight on the graphic.
			if (style != null)
			{
				_formProperty.SetStyleProperty(style);
			}
			_formProperty.TabText = _diz.TrMsg("Proprietà stile");
			_formGraphic.HighlightProcedure(null);
		}		
		/// <summary>
		/// Called when the property form user change some values
		/// </summary>
		private void _formProperty_OnPropertyChanged()
		{
			// Clearing _updateProperties keeps UpdateStyle from replacing the procedure or serie
			// being edited with the style's properties. The flag is restored before UpdateGraphics
			// redraws.
			_updateProperties = false;
			UpdateStyle();
			_updateProperties = true;
			UpdateGraphics();
		}
		/// <summary>
		/// Called then atategy property is changed
		/// </summary>
		private void _formProperty_OnStylePropertyChanged(string type)
		{
			// The type string selects what to push: "IniProg" and "EndProg" send one limit to the
			// graphic, and "Name" refreshes the style tree without resetting the property form.
			// Any other value only triggers UpdateGraphics and the tab retitle.
			if (type == "IniProg")
			{
				_formGraphic.SetIniProg(_currentStyle.FirstProg);
			}
			else if (type == "EndProg")
			{
				_formGraphic.SetEndProg(_currentStyle.LastProg);
			}
			else if (type == "Name")
			{
				_updateProperties = false;
				UpdateStyle();
				_updateProperties = true;
			}
			UpdateGraphics();
			_formProperty.TabText = _diz.TrMsg("Proprietà stile");
		}		
		/// <summary>
		/// Called when a serie is selected inside the form
		/// </summary>
		/// <param name="serie">Selected serie</param>
		private void _formStyle_OnStyleSerieSelected(IChartProcedure proc, IChartSerie serie)
		{
			// Shows the serie's properties with the available line type names and highlights the
			// procedure that owns it on the graphic.
			_formProperty.SetSerieProperty(_lineTypeNames, serie);
			_formProperty.TabText = _diz.TrMsg("Proprietà serie");
			_formGraphic.HighlightProcedure(proc);
		}		
		/// <summary>
		/// Called when a procedure is selected inside the form
		/// </summary>
		/// <param name="proc">Selected procedure</param>
		private void _formStyle_OnStyleProcedureSelected(IChartProcedure proc)
		{
			// Shows the procedure's properties and highlights it on the graphic.
			_formProperty.SetProcedureProperty(proc);
			_formProperty.TabText = _diz.TrMsg("Proprietà procedura");
			_formGraphic.HighlightProcedure(proc);
		}
		/// <summary>
		/// Called when user change ChartStyle between stile form
		/// </summary>
		/// <param name="style">New style</param>
		/// <param name="fileName">Path file nome</param>
		private void _formStyle_OnChangeChartStyle(IChartStyle style, string fileName)
		{
			// An empty fileName keeps the previous file name. The new style is re-linked to the
			// registered groups (which may raise MissedGroups). Any exception from that step is
			// discarded so that both refreshes still run.
			if (fileName != "")
			{
				_currentStyleFileName = fileName;
			}
			_currentStyle = style;						
			try
			{								
				ChargeProcedureData(true);
			}
			catch (Exception){}	
			UpdateStyle();
			UpdateGraphics();
		}
		/// <summary>
		/// Called when user creates a new ChartStyle inside the style form
		/// </summary>
		/// <param name="name">Name of the new style</param>
		private void _formStyle_OnNewChartStyle(string name)
		{
			// The new style gets only its name; its limits and scale stay at the factory defaults
			// until AdjustEndProg or the property form changes them.
			_currentStyle = ChartElementFactory.CreateChartStyle();			
			_currentStyle.Name = name;
			UpdateStyle();
		}
		/// <summary>
		/// Drag procedure or serie inside the style
		/// </summary>
		/// <param name="objectTagData"></param>
		private void _formStyle_OnDropStyleData(TreeNodeTagData objectTagData, TreeNodeTagData parentTagData, int index)
		{
			// "Procedura" drops look up the group by SetName and the procedure by ProcName. The
			// procedure is cloned, every serie of the clone is stamped with the group name, and
			// the clone is appended as a band. The break stops at the first procedure with that
			// name in each matching group. When this makes the style's first procedure, the limits
			// are fitted to its data.
			if (objectTagData.Type == "Procedura")
			{
				foreach (IChartProcedureGroup group in _procedureGroups)
				{
					if (group.GroupName == objectTagData.SetName)
					{
						foreach (IChartProcedure procedure in group)
						{
							if (procedure.Name == objectTagData.ProcName)
							{
								IChartProcedure internalProc = ChartElementFactory.CloneChartProcedure(procedure);
								// Counts down from Count()-1 to 0; a procedure with no series runs
								// zero iterations.
								for (int i = internalProc.Count(); i-- > 0; )
								{
									internalProc[i].GroupName = group.GroupName;
								}
								_currentStyle.AddBand(internalProc);
								break;
							}
						}
					}
				}
				if (_currentStyle.Procedures.Count == 1)
				{
					AdjustEndProg();								
				}

			}
			else if (objectTagData.Type == "Serie")
			{
				// "Serie" drops add the library serie object itself, not a clone, to the style
				// procedure at the target index, after setting its GroupName to the source group.
				foreach (IChartProcedureGroup group in _procedureGroups)
				{
					if (group.GroupName == objectTagData.SetName)
					{
						foreach (IChartProcedure procedure in group)
						{
							for (int i = 0, count = procedure.Count(); i < count; i++)
							{
								if (procedure.Name == objectTagData.ProcName)
								{
									if (procedure[i].Name == objectTagData.SerieName)
									{
										procedure[i].GroupName = group.GroupName;
										_currentStyle.Procedures[index].AddChartSerie(procedure[i]);
									}
								}
							}
						}
					}
				}
			}
			UpdateStyle();
		}

		/// <summary>
		/// Delete procedure or serie inside the style
		/// </summary>
		/// <param name="index"></param>
		/// <param name="parentIndex"></param>
		/// <param name="level"></param>
		private void _formStyle_OnDeleteStyleObject(int index, int parentIndex, int level)
		{
			// Level 0 resets the whole style but keeps its name, level 1 removes the procedure at
			// index, and level 2 removes serie index from procedure parentIndex. Any other level
			// only refreshes.
			if (level == 0)//style
			{		
				Clear();
			}
			else if (level == 1)
			{				
				_currentStyle.RemoveBand(index);
			}
			else if (level == 2)
			{
				_currentStyle.Procedures[parentIndex].RemoveChartSerie(index);
			}
			UpdateStyle();
		}
		#endregion
		#region Events Handlers
		//
		// Paint a placeholder at design time
		//
		private void dockPanel1_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			// Draws a centred name on white only at design time; at run time nothing is painted
			// here.
			if (DesignMode)
			{
				e.Graphics.FillRectangle(Brushes.White,this.ClientRectangle);
				StringFormat format = new StringFormat();
				format.Alignment = StringAlignment.Center;
				format.LineAlignment = StringAlignment.Center;
				e.Graphics.DrawString("CDStyleControl",new Font("Verdana",20),Brushes.Blue,this.ClientRectangle,format);
			}
		}
		//
		// Show/Hide the graphic
		//
		private void graficoToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			// The Checked flag mirrors the pane's visibility, and each click flips both. The
			// table, properties, procedures and style items below work the same way.
			if (graficoToolStripMenuItem.Checked)
			{
				graficoToolStripMenuItem.Checked = false;
				_formGraphic.Hide();
			}
			else
			{
				graficoToolStripMenuItem.Checked = true;
				_formGraphic.Show();				
			}			
		}
		//
		// Show/Hide the table
		//
		private void tabellaToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			if (tabellaToolStripMenuItem.Checked)
			{
				tabellaToolStripMenuItem.Checked = false;
				_formTable.Hide();
			}
			else
			{
				tabellaToolStripMenuItem.Checked = true;
				_formTable.Show();				
			}
		}
		//
		// Show/Hide the properties
		//
		private void proprietàToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			if (proprietàToolStripMenuItem.Checked)
			{
				proprietàToolStripMenuItem.Checked = false;
				_formProperty.Hide();
			}
			else
			{
				proprietàToolStripMenuItem.Checked = true;
				_formProperty.Show();				
			}
		}
		//
		// Show/Hide the procedures
		//
		private void procedureToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			if (procedureToolStripMenuItem.Checked)
			{
				procedureToolStripMenuItem.Checked = false;
				_formProcedures.Hide();
			}
			else
			{
				procedureToolStripMenuItem.Checked = true;
				_formProcedures.Show();
			}
		}
		//
		// Show/Hide the style
		//
		private void styleToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			if (styleToolStripMenuItem.Checked)
			{
				styleToolStripMenuItem.Checked = false;
				_formStyle.Hide();
			}
			else
			{
				styleToolStripMenuItem.Checked = true;
				_formStyle.Show();
			}			
		}
		//
		// Update the state of menu entries
		//
		private void contextMenuStrip1_Opening(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Re-reads visibility from each pane before the menu shows, because panes can also be
			// closed from the dock panel itself.
			graficoToolStripMenuItem.Checked = !_formGraphic.IsHidden;
			tabellaToolStripMenuItem.Checked = !_formTable.IsHidden;
			styleToolStripMenuItem.Checked = !_formStyle.IsHidden;
			procedureToolStripMenuItem.Checked = !_formProcedures.IsHidden;			
			proprietàToolStripMenuItem.Checked = !_formProperty.IsHidden;
		}
		/// <summary>
		/// Add item procedure to the style when pressed in the procedures tree
		/// </summary>
		private void _formProcedures_OnProcDoubleClick(TreeNode node)
		{
			// The node's Tag must be a TreeNodeTagData or the cast throws. Unlike the drop
			// handler, there is no break, so every procedure in the group with that name is cloned
			// and added.
			TreeNodeTagData objectTagData = (TreeNodeTagData)node.Tag;
			foreach (IChartProcedureGroup group in _procedureGroups)
			{
				if (group.GroupName == objectTagData.SetName)
				{
					foreach (IChartProcedure procedure in group)
					{						
						if (procedure.Name == objectTagData.ProcName)
						{
							IChartProcedure internalProc = ChartElementFactory.CloneChartProcedure(procedure);
							for (int i = internalProc.Count(); i-- > 0; )
							{
								internalProc[i].GroupName = group.GroupName;
							}
							_currentStyle.AddBand(internalProc);
						}
					}
				}
			}
			if (_currentStyle.Procedures.Count == 1)
			{
				AdjustEndProg();			
			}
			UpdateStyle();
		}
		/// <summary>
		/// Adjust chartSyle start and end progressive
		/// </summary>
		private void AdjustEndProg()
		{
			// LastProg becomes the largest X over all points of all series, and FirstProg the
			// smallest. For example, two series spanning X 5 to 120 and X 30 to 400 give 5 and
			// 400. Both values are sent to the graphic before ZoomAll, and then every form is
			// refreshed.
			_currentStyle.LastProg = GetStyleDataWidth(_currentStyle);
			_currentStyle.FirstProg = GetFirstProg(_currentStyle);
			_formGraphic.SetEndProg(_currentStyle.LastProg);
			_formGraphic.SetIniProg(_currentStyle.FirstProg);
			_formGraphic.ZoomAll();
			UpdateStyle();
		}
		#endregion
		#region Interface Methods 
		/// <summary>
		/// Add a procedures group to the available procedures
		/// </summary>
		/// <param name="group">Procedures group</param>
		public void AddProceduresGroup(IChartProcedureGroup group)
		{
			// Groups with an empty Name are ignored; adding the same group twice is not prevented.
			if (group.Name != "")
			{
				_procedureGroups.Add(group);
				_formProcedures.Add(group);
			}
		}				
		/// <summary>
		/// Remove a procedures group
		/// </summary>
		/// <param name="name">Name of the group</param>
		public void RemoveProceduresGroup(string name)
		{
			// Removes the group from the tree form first, then removes only the first list entry
			// whose GroupName matches. An unknown name leaves the list unchanged.
			_formProcedures.RemoveProcedureGroup(name);
			for (int i = 0; i < _procedureGroups.Count; i++)
			{
				if (_procedureGroups[i].GroupName == name)
				{
					_procedureGroups.RemoveAt(i);
					break;
				}
			}
		}
		/// <summary>
		/// Replace a procedures group
		/// </summary>
		/// <param name="group">group to replace</param>
		public void ReplaceProceduresGroup(IChartProcedureGroup group)
		{
			// Replaces only the first matching entry in _procedureGroups; _formProcedures is not
			// touched, and a group with an unknown name is not added.
			for (int i = 0; i < _procedureGroups.Count; i++)
			{
				if (_procedureGroups[i].GroupName == group.GroupName)
				{
					_procedureGroups[i] = group;
					break;
				}
			}
		}
		/// <summary>
		/// Refresh the style inside the forms
		/// </summary>
		public void UpdateProperties()
		{
			// Public entry point for a full refresh of every form from the current style.
			UpdateStyle();
		}
		#endregion

		#region Private Methods
		/// <summary>
		/// Update the style inside the forms
		/// </summary>
		private void UpdateStyle()
		{
			// Order of pushes: procedures and title to the graphic, the style tree, the property
			// form (unless suppressed by _updateProperties), then the table.
			if (_currentStyle != null)
			{	
				_formGraphic.SetGraphicProcedures(_currentStyle.Procedures,_currentStyle.Title);
				_formStyle.Update(_currentStyle);
				if (_updateProperties)
				{
					_formProperty.SetStyleProperty(_currentStyle);
					_formProperty.TabText = _diz.TrMsg("Proprietà stile");
				}
				_formTable.UpdateData(_currentStyle.Procedures.ToArray());
			}				
		}
		/// <summary>
		/// Update scale and limits on graphics
		/// </summary>
		private void UpdateGraphics()
		{
			// Sends only the scalar display settings of the style to the graphic; the procedures
			// themselves are sent by UpdateStyle.
			if (_currentStyle != null)
			{
				_formGraphic.SetScale(_currentStyle.Scale);
				_formGraphic.SetLimits(_currentStyle.FirstProg, _currentStyle.LastProg);
				_formGraphic.SetTitle(_currentStyle.Title);
				_formGraphic.SetStepH(_currentStyle.StepH);			
			}
		}
		/// <summary>
		/// Update internal procedure data reattaching the serie data on the ChartStyle
		/// </summary>
		private void ChargeProcedureData(bool findMissingGroups)
		{
			// Re-links each stored serie of the style to live data from the registered groups. A
			// code starting with '#' describes a derived serie: its first token is the operation
			// and the rest are operands, each written as code or code(group). For example,
			// "#LAND#A1#B2(G)" splits into LAND, A1 and B2(G). Any other code is replaced by a
			// clone of the library serie with the same code, keeping the stored display settings.
			List<string> missingGroups = new List<string>();
			foreach (IChartProcedure proc in _currentStyle.Procedures)
			{							
				for (int i = 0, count = proc.Count(); i < count; i++)
				{					
					// The empty check comes first so that reading Code[0] never hits an empty
					// string.
					if ((proc[i].Code != "") && (proc[i].Code[0] == '#'))
					{						
						string[] operations = proc[i].Code.Split(new char[]{'#'}, StringSplitOptions.RemoveEmptyEntries);
						string[] sous;
						List<IChartSerie> theSeries = new List<IChartSerie>();
						bool OneSerFind = false;
						// Starts at 1 because operations[0] is the operation name, not an operand.
						for (int k = 1; k < operations.Length; k++)
						{													
							sous = operations[k].Split(new char[]{'('});
							string myGroup = "";
							// Remembers how many series were found before this operand, so the
							// nested loops can stop as soon as this operand gets a match.
							int foundBefore = theSeries.Count;
							if (sous.Length == 2)
							{
								// With exactly one '(' the operand names a group: "B2(G)" splits
								// into "B2" and "G)", and dropping the last character leaves the
								// group "G".
								myGroup = sous[1].Substring(0, sous[1].Length -1);
							}
							// With no registered groups, operands are not searched and no message
							// is shown; OneSerFind stays false.
							if (_procedureGroups.Count > 0)
							{								
								foreach (IChartProcedureGroup group in _procedureGroups)
								{
									foreach (IChartProcedure procedure in group)
									{											
										for (int l = 0; l < procedure.Count(); l++)
										{
											// Without a group, the first serie with a matching
											// code in any group is taken. With a group, the group
											// name must match too, and the found serie is stamped
											// with that group.
											if (myGroup == "")
											{
												if (procedure[l].Code == sous[0])
												{
													theSeries.Add(procedure[l]);
													OneSerFind = true;
													break;
												}
											}
											else
											{
												if ((procedure[l].Code == sous[0]) && (myGroup == group.GroupName))
												{
													procedure[l].GroupName = myGroup;
													theSeries.Add(procedure[l]);
													OneSerFind = true;
													break;
												}
											}
										}
										if (theSeries.Count > foundBefore)
										{
											break;
										}
									}
									if (theSeries.Count > foundBefore)
									{
										break;
									}
								}
								// OneSerFind records whether any operand has matched so far, not
								// just this one. When it is still false, a message is shown and
								// the remaining operands are skipped.
								if (!OneSerFind)
								{									               
									MessageBox.Show(_diz.TrMsg("Serie non trovata!"));
									break;
								}
							}
						}
						// The combined serie replaces the stored entry but keeps the stored
						// entry's name and colour. An operation other than LAND, LLIMIT or ULIMIT
						// leaves newSerie null, so the entry stays as loaded.
						if (OneSerFind)
						{
							IChartSerie newSerie = null;
							if (operations[0] == "LAND")
							{
								newSerie = SerieOperation.LogicAnd(theSeries);
							}
							else if (operations[0] == "LLIMIT")
							{
								newSerie = SerieOperation.SearchULSerie(theSeries, true);
							}
							else if (operations[0] == "ULIMIT")
							{
								newSerie = SerieOperation.SearchULSerie(theSeries, false);
							}
							if (newSerie != null)
							{
								newSerie.Name = proc[i].Name;
								newSerie.SerieColor = proc[i].SerieColor;							
								proc[i] = newSerie;
							}
						}
					}
					else
					{
						// A match needs the same code and a compatible group. The group "Scenario
						// Corrente" also matches entries whose group name is empty. The break
						// leaves only the j loop, so a later procedure or group that matches again
						// repeats the replacement.
						bool allFound = false;
						foreach (IChartProcedureGroup group in _procedureGroups)
						{							
							foreach (IChartProcedure procedure in group)
							{								
								for (int j = 0; j < procedure.Count(); j++)
								{									
									if (procedure[j].Code == proc[i].Code)
									{
										string localGroupName = "Scenario Corrente";
										if (group.GroupName != "Scenario Corrente")
										{
											localGroupName = group.GroupName;
										}										
										if ((localGroupName == proc[i].GroupName) || ((localGroupName == "Scenario Corrente") && (proc[i].GroupName == "")))
										{
											// The display settings are saved first because the
											// clone below carries the library serie's own values;
											// they are copied back afterwards.
											Color color = proc[i].SerieColor;
											string unit = proc[i].MeasureUnit;
											string serieLineType = proc[i].SerieLineType;					
											int colorIndex = proc[i].ColorIndex;
											string name = proc[i].Name;
											string description = proc[i].Description;
											proc[i] = ChartElementFactory.CloneChartSerie(procedure[j]);
											
											proc[i].SerieColor = color;
											proc[i].MeasureUnit = unit;
											proc[i].SerieLineType = serieLineType;
											proc[i].ColorIndex = colorIndex;
											proc[i].Name = name;
											proc[i].Description = description;
											proc[i].GroupName = localGroupName;
											allFound = true;
											break;
										}
									}
								}
							}									
						}
						// An unmatched serie from a named group (not empty and not "Scenario
						// Corrente") that is not yet listed is collected once. An unmatched serie
						// from no group, from "Scenario Corrente", or from a group already listed
						// shows a message instead, but only when any groups are registered.
						if (!allFound && findMissingGroups)
						{	
							//we exclude serie from no groups, or from current projects
							if ((missingGroups.IndexOf(proc[i].GroupName) == -1) && (proc[i].GroupName != "Scenario Corrente") && (proc[i].GroupName != ""))
							{
								missingGroups.Add(proc[i].GroupName);
							}
							else
							{
								if (_procedureGroups.Count > 0)
								{
									MessageBox.Show("Serie <" + proc[i].Name + " " + proc[i].GroupName + "> non trovata!");
								}
							}
						}						
					}
				}
			}
			//If we have some missed projects entrys, them ask to reload
			if (findMissingGroups && (missingGroups.Count > 0))
			{
				// All collected names are sent in one event so the host can reload those groups.
				if (MissedGroups != null)
				{
					try
					{
						MissedGroups(this, missingGroups);
					}
					catch (Exception)
					{
					}
				}				
			}
			// Always runs, so the limits are refitted to the re-linked data even when nothing
			// changed.
			AdjustEndProg();
		}
		#endregion

		#region Public Methods
		/// <summary>
		/// Reset the current style
		/// </summary>
		public void Clear()
		{
			// Keeps only the name of the old style; _currentStyle must already be set.
			string name = _currentStyle.Name;
			_currentStyle = ChartElementFactory.CreateChartStyle();			
			_currentStyle.Name = name;
			UpdateStyle();
		}
		/// <summary>
		/// Remove all procedures previously stored
		/// </summary>
		public void ClearProcedureGroups()
		{
			// Empties both the library list and the tree form that mirrors it.
			_procedureGroups.Clear();
			_formProcedures.ClearProcedures();
		}
		/// <summary>
		/// Update style data (after base updates) - reattach the serie
		/// </summary>
		public void UpdateStyleData()
		{
			// Passing false suppresses MissedGroups and the messages for plain series; a derived
			// serie with no operand found still shows its message.
			ChargeProcedureData(false);
			UpdateStyle();
			Trace.WriteLine("1");
		}
		/// <summary>
		/// Extract the last progressive from the procedures data
		/// </summary>
		/// <param name="proc">The procedure to use</param>
		public float GetProcedureDataWidth(IChartProcedure proc)
		{			
			// Starts at 0, so a procedure with no points, or with only negative X values, yields
			// 0. For example, points at X 12 and 340 yield 340.
			float lastProg = 0;
			for (int i = proc.Count(); i-- > 0; )
			{
				for (int j = 0; j < proc[i].Count(); j++)
				{
					float tempLastProg = (float)proc[i][j].XValue;
					if (tempLastProg > lastProg)
					{
						lastProg = tempLastProg;
					}
				}
			}						
			return lastProg;
		}
		/// <summary>
		/// Extract the first progressive from the procedures data
		/// </summary>
		/// <param name="style">The style to use</param>
		public float GetFirstProg(IChartStyle style)
		{	
			// A style with no procedures yields 0. If its procedures contain no points,
			// float.MaxValue is returned unchanged.
			if (style.Procedures.Count == 0)
			{
				return 0;
			}
			float firstProg = float.MaxValue;
			foreach (IChartProcedure proc in style.Procedures)
			{
				for (int i = proc.Count(); i-- > 0; )
				{
					for (int j = 0; j < proc[i].Count(); j++)
					{
						float tempFirstProg = (float)proc[i][j].XValue;
						if (tempFirstProg < firstProg)
						{
							firstProg = tempFirstProg;
						}
					}
				}
			}
			return firstProg;
		}	
		/// <summary>
		/// Extract the last progressive from the procedures data
		/// </summary>
		/// <param name="style">The style to use</param>
		public float GetStyleDataWidth(IChartStyle style)
		{
			// Takes the largest per-procedure maximum and never goes below 0; for example, widths
			// 150 and 420 give 420.
			float lastProg = 0;
			foreach (IChartProcedure proc in style.Procedures)
			{				
				float width = GetProcedureDataWidth(proc);
				if (width > lastProg)
				{
					lastProg = width;
				}
			}
			return lastProg;
		}


		#endregion
		
		#region State methods
		/// <summary>
		/// Save the dock status
		/// </summary>
		/// <param name="fileName">File d</param>
		public void SaveState(string fileName)
		{
			// Writes the current dock layout of all panes to the given XML file.
			dockPanel1.SaveAsXml(fileName);						
		}
		/// <summary>
		/// Load the dock status
		/// </summary>
		/// <param name="fileName"></param>
		public void LoadState(string fileName)
		{
			// With no saved file, all five forms are shown in dockPanel1 with default placement;
			// any exception is traced and the remaining panes are not shown.
			if (File.Exists(fileName))
			{
				dockPanel1.LoadFromXml(fileName, _deserializeDockContent);
			}
			else
			{
				try
				{
					_formProcedures.Show(dockPanel1);
					_formGraphic.Show(dockPanel1);
					_formStyle.Show(dockPanel1);
					_formTable.Show(dockPanel1);
					_formProperty.Show(dockPanel1);
				}
				catch (Exception err)
				{
					System.Diagnostics.Trace.WriteLine(err.Message);
				}
			}
		}
		/// <summary>
		/// Saved layouts identify panes by full type name. An unrecognised name returns null, so
		/// that pane is not restored.
		/// </summary>
		private IDockContent GetContentFromPersistString(string persistString)
		{
			if (persistString == typeof(FormStyle).ToString())
				return _formStyle;
			else if (persistString == typeof(FormGraphic).ToString())
				return _formGraphic;			
			else if (persistString == typeof(FormProceduresTree).ToString())
				return _formProcedures;			
			else if (persistString == typeof(FormProperty).ToString())
				return _formProperty;			
			else if (persistString == typeof(FormTable).ToString())
				return _formTable;			
			else
				return null;
		}
		#endregion

		/// <summary>
		/// Disposes the designer container when called from Dispose rather than from the finalizer.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		private System.ComponentModel.IContainer components;
		private Quatania.CDDockLibrary.DockPanel dockPanel1;
		private System.Windows.Forms.ContextMenuStrip contextMenuStripForms;
		private System.Windows.Forms.ToolStripMenuItem styleToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem graficoToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem tabellaToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem proprietàToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem procedureToolStripMenuItem;

		/// <summary>
		/// Builds the dock panel skin and the context menu, starts every menu item as checked, and
		/// attaches the menu to dockPanel1 so that right-clicking the panel opens it.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			Quatania.CDDockLibrary.DockPanelSkin dockPanelSkin1 = new Quatania.CDDockLibrary.DockPanelSkin();
			Quatania.CDDockLibrary.AutoHideStripSkin autoHideStripSkin1 = new Quatania.CDDockLibrary.AutoHideStripSkin();
			Quatania.CDDockLibrary.DockPanelGradient dockPanelGradient1 = new Quatania.CDDockLibrary.DockPanelGradient();
			Quatania.CDDockLibrary.TabGradient tabGradient1 = new Quatania.CDDockLibrary.TabGradient();
			Quatania.CDDockLibrary.DockPaneStripSkin dockPaneStripSkin1 = new Quatania.CDDockLibrary.DockPaneStripSkin();
			Quatania.CDDockLibrary.DockPaneStripGradient dockPaneStripGradient1 = new Quatania.CDDockLibrary.DockPaneStripGradient();
			Quatania.CDDockLibrary.TabGradient tabGradient2 = new Quatania.CDDockLibrary.TabGradient();
			Quatania.CDDockLibrary.DockPanelGradient dockPanelGradient2 = new Quatania.CDDockLibrary.DockPanelGradient();
			Quatania.CDDockLibrary.TabGradient tabGradient3 = new Quatania.CDDockLibrary.TabGradient();
			Quatania.CDDockLibrary.DockPaneStripToolWindowGradient dockPaneStripToolWindowGradient1 = new Quatania.CDDockLibrary.DockPaneStripToolWindowGradient();
			Quatania.CDDockLibrary.TabGradient tabGradient4 = new Quatania.CDDockLibrary.TabGradient();
			Quatania.CDDockLibrary.TabGradient tabGradient5 = new Quatania.CDDockLibrary.TabGradient();
			Quatania.CDDockLibrary.DockPanelGradient dockPanelGradient3 = new Quatania.CDDockLibrary.DockPanelGradient();
			Quatania.CDDockLibrary.TabGradient tabGradient6 = new Quatania.CDDockLibrary.TabGradient();
			Quatania.CDDockLibrary.TabGradient tabGradient7 = new Quatania.CDDockLibrary.TabGradient();
			this.dockPanel1 = new Quatania.CDDockLibrary.DockPanel();
			this.contextMenuStripForms = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.styleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.graficoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.tabellaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.proprietàToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.procedureToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.contextMenuStripForms.SuspendLayout();
			this.SuspendLayout();
			// 
			// dockPanel1
			// 
			this.dockPanel1.ActiveAutoHideContent = null;
			this.dockPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dockPanel1.DockBackColor = System.Drawing.Color.WhiteSmoke;
			this.dockPanel1.DocumentStyle = Quatania.CDDockLibrary.DocumentStyle.DockingSdi;
			this.dockPanel1.Location = new System.Drawing.Point(0, 0);
			this.dockPanel1.Name = "dockPanel1";
			this.dockPanel1.Size = new System.Drawing.Size(500, 500);
			dockPanelGradient1.EndColor = System.Drawing.SystemColors.ControlLight;
			dockPanelGradient1.StartColor = System.Drawing.SystemColors.ControlLight;
			autoHideStripSkin1.DockStripGradient = dockPanelGradient1;
			tabGradient1.EndColor = System.Drawing.SystemColors.Control;
			tabGradient1.StartColor = System.Drawing.SystemColors.Control;
			tabGradient1.TextColor = System.Drawing.SystemColors.ControlDarkDark;
			autoHideStripSkin1.TabGradient = tabGradient1;
			dockPanelSkin1.AutoHideStripSkin = autoHideStripSkin1;
			tabGradient2.EndColor = System.Drawing.SystemColors.ControlLightLight;
			tabGradient2.StartColor = System.Drawing.SystemColors.ControlLightLight;
			tabGradient2.TextColor = System.Drawing.SystemColors.ControlText;
			dockPaneStripGradient1.ActiveTabGradient = tabGradient2;
			dockPanelGradient2.EndColor = System.Drawing.SystemColors.Control;
			dockPanelGradient2.StartColor = System.Drawing.SystemColors.Control;
			dockPaneStripGradient1.DockStripGradient = dockPanelGradient2;
			tabGradient3.EndColor = System.Drawing.SystemColors.ControlLight;
			tabGradient3.StartColor = System.Drawing.SystemColors.ControlLight;
			tabGradient3.TextColor = System.Drawing.SystemColors.ControlText;
			dockPaneStripGradient1.InactiveTabGradient = tabGradient3;
			dockPaneStripSkin1.DocumentGradient = dockPaneStripGradient1;
			tabGradient4.EndColor = System.Drawing.SystemColors.ActiveCaption;
			tabGradient4.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
			tabGradient4.StartColor = System.Drawing.SystemColors.GradientActiveCaption;
			tabGradient4.TextColor = System.Drawing.SystemColors.ActiveCaptionText;
			dockPaneStripToolWindowGradient1.ActiveCaptionGradient = tabGradient4;
			tabGradient5.EndColor = System.Drawing.SystemColors.Control;
			tabGradient5.StartColor = System.Drawing.SystemColors.Control;
			tabGradient5.TextColor = System.Drawing.SystemColors.ControlText;
			dockPaneStripToolWindowGradient1.ActiveTabGradient = tabGradient5;
			dockPanelGradient3.EndColor = System.Drawing.SystemColors.ControlLight;
			dockPanelGradient3.StartColor = System.Drawing.SystemColors.ControlLight;
			dockPaneStripToolWindowGradient1.DockStripGradient = dockPanelGradient3;
			tabGradient6.EndColor = System.Drawing.SystemColors.GradientInactiveCaption;
			tabGradient6.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
			tabGradient6.StartColor = System.Drawing.SystemColors.GradientInactiveCaption;
			tabGradient6.TextColor = System.Drawing.SystemColors.ControlText;
			dockPaneStripToolWindowGradient1.InactiveCaptionGradient = tabGradient6;
			tabGradient7.EndColor = System.Drawing.Color.Transparent;
			tabGradient7.StartColor = System.Drawing.Color.Transparent;
			tabGradient7.TextColor = System.Drawing.SystemColors.ControlDarkDark;
			dockPaneStripToolWindowGradient1.InactiveTabGradient = tabGradient7;
			dockPaneStripSkin1.ToolWindowGradient = dockPaneStripToolWindowGradient1;
			dockPanelSkin1.DockPaneStripSkin = dockPaneStripSkin1;
			this.dockPanel1.Skin = dockPanelSkin1;
			this.dockPanel1.TabIndex = 0;
			this.dockPanel1.Paint += new System.Windows.Forms.PaintEventHandler(this.dockPanel1_Paint);
			this.dockPanel1.ContextMenuStrip = this.contextMenuStripForms;
			// 
			// contextMenuStripForms
			// 
			this.contextMenuStripForms.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.styleToolStripMenuItem,
            this.graficoToolStripMenuItem,
            this.tabellaToolStripMenuItem,
            this.proprietàToolStripMenuItem,
            this.procedureToolStripMenuItem});
			this.contextMenuStripForms.Name = "contextMenuStrip1";
			this.contextMenuStripForms.Size = new System.Drawing.Size(129, 114);
			this.contextMenuStripForms.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
			// 
			// styleToolStripMenuItem
			// 
			this.styleToolStripMenuItem.Checked = true;
			this.styleToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
			this.styleToolStripMenuItem.Name = "styleToolStripMenuItem";
			this.styleToolStripMenuItem.Size = new System.Drawing.Size(128, 22);
			this.styleToolStripMenuItem.Text = "&Stile";
			this.styleToolStripMenuItem.Click += new System.EventHandler(this.styleToolStripMenuItem_Click);
			// 
			// graficoToolStripMenuItem
			// 
			this.graficoToolStripMenuItem.Checked = true;
			this.graficoToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
			this.graficoToolStripMenuItem.Name = "graficoToolStripMenuItem";
			this.graficoToolStripMenuItem.Size = new System.Drawing.Size(128, 22);
			this.graficoToolStripMenuItem.Text = "&Grafico";
			this.graficoToolStripMenuItem.Click += new System.EventHandler(this.graficoToolStripMenuItem_Click);
			// 
			// tabellaToolStripMenuItem
			// 
			this.tabellaToolStripMenuItem.Checked = true;
			this.tabellaToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
			this.tabellaToolStripMenuItem.Name = "tabellaToolStripMenuItem";
			this.tabellaToolStripMenuItem.Size = new System.Drawing.Size(128, 22);
			this.tabellaToolStripMenuItem.Text = "&Tabella";
			this.tabellaToolStripMenuItem.Click += new System.EventHandler(this.tabellaToolStripMenuItem_Click);
			// 
			// proprietàToolStripMenuItem
			// 
			this.proprietàToolStripMenuItem.Checked = true;
			this.proprietàToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
			this.proprietàToolStripMenuItem.Name = "proprietàToolStripMenuItem";
			this.proprietàToolStripMenuItem.Size = new System.Drawing.Size(128, 22);
			this.proprietàToolStripMenuItem.Text = "&Proprietà";
			this.proprietàToolStripMenuItem.Click += new System.EventHandler(this.proprietàToolStripMenuItem_Click);
			// 
			// procedureToolStripMenuItem
			// 
			this.procedureToolStripMenuItem.Checked = true;
			this.procedureToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
			this.procedureToolStripMenuItem.Name = "procedureToolStripMenuItem";
			this.procedureToolStripMenuItem.Size = new System.Drawing.Size(128, 22);
			this.procedureToolStripMenuItem.Text = "P&rocedure";
			this.procedureToolStripMenuItem.Click += new System.EventHandler(this.procedureToolStripMenuItem_Click);
			// 
			// CDStyleControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.dockPanel1);
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.Name = "CDStyleControl";
			this.Size = new System.Drawing.Size(500, 500);
			this.contextMenuStripForms.ResumeLayout(false);
			this.ResumeLayout(false);

		}
	}
	/// <summary>
	/// Event data for colour changes. The control rewrites RGBColor in place before forwarding it.
	/// </summary>
	public class ColorEventArgs : System.EventArgs 
	{
		public string RGBColor;
	};
}
