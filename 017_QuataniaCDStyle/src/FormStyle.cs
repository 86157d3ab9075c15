/*
 * Shows a chart style as a three-level tree (style, procedures, series), lets the user rearrange
 * it by drag and drop and loads, saves and deletes styles as XML files. The working style is kept
 * in _localStyle. Update builds the tree from a style, and the handlers edit that style in place
 * or report the change to listeners through the public events. The combo box lists the .xml files
 * found in StylePath, and changing its selection loads the chosen file through LoadStyleFromFile,
 * which raises OnChangeChartStyle. Tree node indexes are used directly as indexes into
 * _localStyle.Procedures and into each procedure's series, so the tree must match the style's
 * order.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml.Serialization;

using Quatania.CDChartElements;
using Quatania.CDTranslatorMgd;

namespace Quatania.CDStyle
{
	public partial class FormStyle : FormDockBase
	{
		/// <summary>
		/// Delegati e eventi per la comunicazione con CDStyle Control
		/// </summary>
		public delegate void NewChartStyle(string name);
		/// <summary>
		/// fileName is the style name without folder or extension, as passed to LoadStyleFromFile,
		/// or an empty string when the style does not come from a named file.
		/// </summary>
		public delegate void ChangeChartStyle(IChartStyle style, string fileName);
		/// <summary>
		/// Receives the node's index, its parent's index (0 for the root) and its tree level, and
		/// the listener does the actual removal.
		/// </summary>
		public delegate void DeleteStyleObject(int index, int parentIndex, int level);
		public delegate void DropStyleData(TreeNodeTagData objectTagData, TreeNodeTagData parentTagData, int index);
		public delegate void DropInternalSerieData();
		public delegate void StyleSelected(IChartStyle style);
		public delegate void StyleProcedureSelected(IChartProcedure proc);
		public delegate void StyleSerieSelected(IChartProcedure proc, IChartSerie serie);
		public delegate void StyleProcedureOperationRequest(IChartProcedure proc, int operation);
		/// <summary>
		/// Every event is checked for null before it is raised, except OnDropInternalSerieData,
		/// which the internal drop code calls directly.
		/// </summary>
		public event NewChartStyle OnNewChartStyle;
		public event ChangeChartStyle OnChangeChartStyle;
		public event DeleteStyleObject OnDeleteStyleObject;
		public event DropStyleData OnDropStyleData;
		public event DropInternalSerieData OnDropInternalSerieData;
		public event StyleSelected OnStyleSelected;
		public event StyleProcedureSelected OnStyleProcedureSelected;
		public event StyleSerieSelected OnStyleSerieSelected;
		public event StyleProcedureOperationRequest OnStyleProcedureOperationRequest;

		private string _stylePath;
		// Percorso relativo degli stili
		public string StylePath
		{
			get { return _stylePath; }
			// Setting the path at once reloads the list of styles, so the dictionary must already
			// exist, which the constructor ensures.
			set
			{
				// The value is joined directly to file names, so it needs a trailing separator:
				// "C:\Stili\" plus "Base" gives "C:\Stili\Base.xml".
				_stylePath = value;
				LoadStyles();
			}
		}

		/// <summary>
		/// Translates the interface strings, and the "Nuovo..." entry is compared in its translated
		/// form everywhere.
		/// </summary>
		private IDizionarioMgd _diz;
		/// <summary>
		/// Set by the right-click handler just before the procedure menu opens, and read by that
		/// menu's Opening handler.
		/// </summary>
		private bool _menuFromProcedure = true;
		private IChartStyle _localStyle = null;
		/// <summary>
		/// True only while DoDragDrop started by this tree is running, which tells a move inside
		/// the tree apart from a drop that comes from another tree.
		/// </summary>
		private bool _internalDrag = false;
		/// <summary>
		/// Holds the XML snapshot written by CreateMemoryStyle and read back by LoadMemoryStyle.
		/// </summary>
		private MemoryStream _memoryStream;

		public FormStyle()
		{
            InitializeComponent();

            // The dictionary is created before any text is translated, because every later line
            // depends on it.
            _diz = (IDizionarioMgd)IDizionarioFactoryMgd.getFactory().getDizionario("CDStyleControl.dll");
            InitializeForDesigner();

            Text = _diz.TrMsg(Text);
			eliminaToolStripMenuItem.Text = _diz.TrMsg(eliminaToolStripMenuItem.Text);
			operazioneToolStripMenuItem.Text = _diz.TrMsg(operazioneToolStripMenuItem.Text);
			ordinaToolStripMenuItem.Text = _diz.TrMsg(ordinaToolStripMenuItem.Text);
			salvaConNomeToolStripMenuItem.Text = _diz.TrMsg(salvaConNomeToolStripMenuItem.Text);
			salvaToolStripMenuItem.Text = _diz.TrMsg(salvaToolStripMenuItem.Text);
			toolStripButtonDelete.Text = _diz.TrMsg(toolStripButtonDelete.Text);
			toolStripSplitButtonSave.ToolTipText = _diz.TrMsg(toolStripSplitButtonSave.ToolTipText);
        }


		/// <summary>
		/// Aggiungi Procedura allo stile locale
		/// </summary>
		/// <param name="icp">Procedura aggiunta</param>
		public void AddProcedure(IChartProcedure icp)
		{
			// Needs _localStyle to be set first, by Update or LoadStyleFromFile.
			this._localStyle.AddBand(icp);
		}


		#region metodi pubblici

		/// <summary>
		/// Mantieni sincronizzato lo stile visualizzato con quello indicato da @style
		/// </summary>
		/// <param name="style">Stile di sincronizzazione</param>
		public void Update(IChartStyle style)
		{
            // The snapshot is taken before _localStyle is replaced further down, so it holds the
            // style that was current before this call.
            CreateMemoryStyle();

            treeViewStyle.Nodes.Clear();
			TreeNode startNode = treeViewStyle.Nodes.Add(style.Name);
			startNode.Checked = true;
			// Each node's Tag records its kind ("Stile", "Procedura" or "Serie") and names, which
			// the drop handler compares.
			startNode.Tag = new TreeNodeTagData("Stile", style.Name, "", "", "");
            
			foreach (IChartProcedure ap in style.Procedures)
			{
				TreeNode tn = startNode.Nodes.Add(ap.Name);
				tn.Checked = true;
				tn.Tag = new TreeNodeTagData("Procedura", ap.Name, "", "", "");
				tn.ContextMenuStrip = contextMenuStripProcedure;
				tn.ToolTipText = ap.Description;

				for (int i = 0; i < ap.Count(); ++i)
				{
					// The group is added in parentheses unless it is empty or "Scenario Corrente":
					// series "Costo" in group "Budget" is shown as "Costo (Budget)". AfterSelect
					// rebuilds this same caption to find the series again.
					string caption = ap[i].GroupName == "Scenario Corrente" || ap[i].GroupName == "" ? ap[i].Name : ap[i].Name + " (" + ap[i].GroupName + ")";
					TreeNode seriesNode = tn.Nodes.Add(caption);
					seriesNode.Checked = true;
					seriesNode.Tag = new TreeNodeTagData("Serie", ap.Name, ap[i].Name, ap[i].Code, "");
					seriesNode.ToolTipText = ap[i].Description;
				}
			}

			_localStyle = style; // Stile corrente
			// Node order follows Procedures and each procedure's series order, which the
			// selection, drag and delete handlers rely on.
			treeViewStyle.ExpandAll();
		}

		/// <summary>
		/// Carica la lista di stili dalla cartella specificata da _stylePath
		/// </summary>
		private void LoadStyles()
		{
			if (_stylePath == null || _stylePath == "") return;

			toolStripComboBoxStyles.Items.Clear();
			// Index 0 always holds the translated "Nuovo..." entry, and the XML file names follow
			// it.
			toolStripComboBoxStyles.Items.Add(_diz.TrMsg("Nuovo..."));

			if (Directory.Exists(_stylePath))
			{
				foreach (string file in Directory.GetFiles(_stylePath))
				{
					string ext = Path.GetExtension(file);
					string nome = Path.GetFileNameWithoutExtension(file);
					// Only the name without extension is listed, and the extension check ignores
					// case.
					if (ext.ToUpper() == ".XML") toolStripComboBoxStyles.Items.Add(nome);
				}
				// Selecting index 0 raises SelectedIndexChanged, which starts an empty new style.
				toolStripComboBoxStyles.SelectedIndex = 0;
			}
		}

		/// <summary>
		/// Seleziona nell'albero dello stile la procedura indicata
		/// </summary>
		/// <param name="proc">Procedura da selezionare</param>
		/// <param name="position">In caso di procedure multiple identiche indicare la posizione</param>
		public void SelectProcedure(IChartProcedure proc, int position)
		{
			if (proc != null)
			{
				int index = 0;
				// index counts every procedure node, not only the ones with the same name. With
				// procedures A, B, A, the second A is found with position 2.
				foreach (TreeNode tr in treeViewStyle.Nodes[0].Nodes)
				{
					if (((TreeNodeTagData) tr.Tag).ProcName == proc.Name && position == index)
					{
						treeViewStyle.SelectedNode = tr;
						return;
					}
					++index;
				}
			}
		}

		/// <summary>
		/// Crea la versione temporanea dello stile su memoryStream
		/// </summary>
		private void CreateMemoryStyle()
		{
			// A new stream is created on every call, so only the latest snapshot is kept.
			_memoryStream = new MemoryStream();
			XmlSerializer xs = new XmlSerializer(typeof(ChartStyle));
			xs.Serialize(_memoryStream, _localStyle);
		}

		/// <summary>
		/// Crea una versione su file dello stile
		/// </summary>
		/// <param name="fileName">Percorso del file su cui scrivere lo stile</param>
		private void CreateFileStyle(string fileName)
		{
			using (TextWriter writer = new StreamWriter(fileName))
			{
				XmlSerializer x = new XmlSerializer(typeof(ChartStyle));
				x.Serialize(writer, _localStyle);
				writer.Close();
				string obj = Path.GetFileNameWithoutExtension(fileName);
				// Selecting the saved name raises SelectedIndexChanged, which reads the file just
				// written back into _localStyle and notifies listeners.
				int index = toolStripComboBoxStyles.FindStringExact(obj);
				// Se Esiste Selezionalo
				if (index != -1)
				{
					// Any exception thrown while reloading through the selection change is
					// ignored, and the file stays written.
					try { toolStripComboBoxStyles.SelectedIndex = index; }
					catch (Exception) { ;}
				}
			}
		}
		#endregion

		#region gestione eventi di interfaccia
		/// <summary>
		/// Eventi su Combo che seleziona stili da archivio
		/// </summary>
		private void toolStripComboBoxStyles_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Mono raises the event also when the selected item is removed (Save of a new style)
			if (toolStripComboBoxStyles.SelectedItem == null) return;
			// "Nuovo..." is compared in its translated form, and deleting is disabled for it
			// because it is not a file.
			string selectedFile = toolStripComboBoxStyles.SelectedItem.ToString();
			// Sei in creazione di un nuovo Stile
			if (selectedFile == _diz.TrMsg("Nuovo..."))
			{
				toolStripButtonDelete.Enabled = false;
				LoadStyleFromFile("");
			}
			else
			{
				toolStripButtonDelete.Enabled = true;
				LoadStyleFromFile(selectedFile);
			}
		}


		/// <summary>
		/// Carica lo stile temporaneo dalla memoria
		/// </summary>
		/// <returns>Stile temporaneo (XML->Stile)</returns>
		public IChartStyle LoadMemoryStyle()
		{
			IChartStyle style = null;
			try
			{
				XmlSerializer x = new XmlSerializer(typeof(ChartStyle));
				// The stream is rewound because Serialize leaves it at its end.
				_memoryStream.Position = 0;
				style = (IChartStyle) x.Deserialize(_memoryStream);
				_localStyle = style;
			}
				catch (Exception) { ;}
			// The event is raised even if deserialization failed; then the previous _localStyle is
			// reported while null is returned.
			if (OnChangeChartStyle != null) OnChangeChartStyle(_localStyle, "");
			return style;
		}


		/// <summary>
		/// Carica stile indicato come file, nel percorso indicato da _stylePath
		/// </summary>
		/// <param name="fileSelected"></param>
		public void LoadStyleFromFile(string fileSelected)
		{
			string selectedFilePath;
			// A name with no matching file gives a new empty style in the else branch.
			selectedFilePath = _stylePath + fileSelected + ".xml";
			if (File.Exists(selectedFilePath))
			{
				using (TextReader reader = new StreamReader(selectedFilePath))
				{
					if (_localStyle == null)
					{
						_localStyle = ChartElementFactory.CreateChartStyle();
					}
					XmlSerializer x = new XmlSerializer(typeof(ChartStyle));
					_localStyle = ((IChartStyle) (x.Deserialize(reader)));
					reader.Close();
				}
			}
			else
			{
				_localStyle = ChartElementFactory.CreateChartStyle();
			}
			if (OnChangeChartStyle != null) OnChangeChartStyle(_localStyle, fileSelected);

			// Keeps the combo in step when this method is called from outside. If the selection
			// changes, the handler loads the file again.
			int index = toolStripComboBoxStyles.FindStringExact(fileSelected);
			// Se Esiste Selezionalo
			if (index != -1)
			{
				toolStripComboBoxStyles.SelectedIndex = index;
			}
		}

		/// <summary>
		/// Evento di entrata per drag&drop
		/// </summary>
		private void treeViewStyle_DragEnter(object sender, DragEventArgs e)
		{
			// Move for nodes dragged inside this tree, Copy for data dragged in from elsewhere.
			if (_internalDrag)
			{
				e.Effect = DragDropEffects.Move;
			}
			else
			{
				e.Effect = DragDropEffects.Copy;
			}
		}

		/// <summary>
		/// Evento su drop di oggetti provenienti dalla tree dati. Gestisci l'azione
		/// </summary>
		private void treeViewStyle_DragDrop(object sender, DragEventArgs e)
		{
			if (_internalDrag)
			{
				// Drag interne tra nodi.
				// Riordina l'albero e i dati corrispondenti
				Point p = ((TreeView)sender).PointToClient(new Point(e.X, e.Y));
				TreeNode targetNode = ((TreeView)sender).GetNodeAt(p);
				TreeNode draggedNode = (TreeNode)e.Data.GetData(typeof(TreeNode));

				// Level 1 is a procedure node and level 2 is a series node. Only the style data
				// changes here, and the tree nodes are not moved by this method.
				if (draggedNode.Level == 1)
				{
					// Drag&Drop di procedure
					if (targetNode != null && targetNode.Index != draggedNode.Index)
					{
						if (targetNode.Level == 1) // Vai in basso
						{
							IChartProcedure proc = _localStyle.Procedures[draggedNode.Index];
							_localStyle.Procedures.RemoveAt(draggedNode.Index);
							int targetIndex = targetNode.Index;
							// aggiusta la posizione corretta dell'inserimento nell'array
							if (draggedNode.Index < targetNode.Index) targetIndex--;
							_localStyle.Procedures.Insert(targetIndex, proc);
							OnDropInternalSerieData();
						}
					}
				}
				else if (draggedNode.Level == 2)
				{
					// Drag&Drop Internament di serie
					if (targetNode != null && targetNode.Level == 1) // procedura destinazione
					{
						// A series may move only between procedures of the same ChartType, or a
						// message is shown.
						if (_localStyle.Procedures[draggedNode.Parent.Index].ChartType == _localStyle.Procedures[targetNode.Index].ChartType)
						{
							// Sposta la serie
							IChartSerie serie = _localStyle.Procedures[draggedNode.Parent.Index][draggedNode.Index];
							// The series is added to the target before it is removed from its
							// source by index.
							_localStyle.Procedures[targetNode.Index].AddChartSerie(serie);
							_localStyle.Procedures[draggedNode.Parent.Index].RemoveChartSerie(draggedNode.Index);
							OnDropInternalSerieData();
						}
						else
						{
							MessageBox.Show(_diz.TrMsg("Procedure non compatibili!"));
						}
					}
				}
				// Cleared here as well as in ItemDrag after DoDragDrop returns.
				_internalDrag = false;
			}
			else
			{
				// Drag&Drop da altre fonti (Albero Serie)
				if (e.Data.GetDataPresent("System.Windows.Forms.TreeNode", false))
				{
					Point p = ((TreeView)sender).PointToClient(new Point(e.X, e.Y));
					TreeNode targetNode = ((TreeView)sender).GetNodeAt(p);

					if (targetNode == null)
					{
						// Il target è vuoto. Devi creare un nodo
						targetNode = treeViewStyle.Nodes[0];
					}

					TreeNode draggedNode = (TreeNode)e.Data.GetData(typeof(TreeNode));
					// Nodes from this same tree are ignored on this branch. The three accepted
					// pairs are a series onto a procedure, a procedure onto the style, and a
					// procedure onto a procedure, which sends each of its series tags one by one.
					if (targetNode.TreeView != draggedNode.TreeView)
					{
						if (((TreeNodeTagData) targetNode.Tag).Type == "Procedura" &&
							((TreeNodeTagData) draggedNode.Tag).Type == "Serie")
						{
							if (OnDropStyleData != null)
							{
								OnDropStyleData((TreeNodeTagData) draggedNode.Tag, ((TreeNodeTagData) targetNode.Tag),
								                targetNode.Index);
							}
						}
						else if (((TreeNodeTagData) targetNode.Tag).Type == "Stile" &&
						         ((TreeNodeTagData) draggedNode.Tag).Type == "Procedura")
						{
							// Only in this case is a copy of the node added here; in the other
							// cases the tree is left to the listener.
							targetNode.Nodes.Add((TreeNode) draggedNode.Clone());
							targetNode.Expand();
							if (OnDropStyleData != null)
							{
								OnDropStyleData((TreeNodeTagData) draggedNode.Tag, ((TreeNodeTagData) targetNode.Tag),
								                targetNode.Index);
							}
						}
						else if (((TreeNodeTagData) targetNode.Tag).Type == "Procedura" &&
						         ((TreeNodeTagData) draggedNode.Tag).Type == "Procedura")
						{
							foreach (TreeNodeTagData series in ((TreeNodeTagData) draggedNode.Tag).SerieTags)
							{
								if (OnDropStyleData != null)
								{
									OnDropStyleData(series, ((TreeNodeTagData) targetNode.Tag), targetNode.Index);
								}
							}
						}
						else
						{
							MessageBox.Show(_diz.TrMsg("Oggetti non compatibili"));
						}
					}
				}
			}
		}

		/// <summary>
		/// Evento di selezione di nodo nella tree
		/// </summary>
		private void treeViewStyle_AfterSelect(object sender, TreeViewEventArgs e)
		{
			TreeNode selectedNode = treeViewStyle.SelectedNode;
			// The level selects the event: 0 for the style, 1 for the procedure at the same index,
			// 2 for a series of the parent procedure.
			if (selectedNode.Level == 0)
			{
				if (OnStyleSelected != null) OnStyleSelected(_localStyle);
			}
			else if (selectedNode.Level == 1)
			{
				if (OnStyleProcedureSelected != null)
				{
					OnStyleProcedureSelected(_localStyle.Procedures[selectedNode.Index]);
				}
			}
			else if (selectedNode.Level == 2)
			{
				if (OnStyleSerieSelected != null)
				{
					// Rimuovi la descrizione 
					string nome = selectedNode.Text.Split("(".ToCharArray())[0].Trim();
					IChartProcedure proc = _localStyle.Procedures[selectedNode.Parent.Index];
					for (int i = 0; i < proc.Count(); ++i)
					{
						if (proc[i].Name == nome && (proc[i].GroupName == "Scenario Corrente" || proc[i].GroupName == "" ? proc[i].Name : proc[i].Name + " (" + proc[i].GroupName + ")") == selectedNode.Text)
						{
							OnStyleSerieSelected(proc, proc[i]);
							break;
						}
					}
				}
			}
		}

		/// <summary>
		/// Richiesta di cancellazione da menu di utente
		/// </summary>
		private void toolStripButtonDelete_Click(object sender, EventArgs e)
		{
			// Takes focus from the combo before a confirmation dialog may open.
			Focus();
			// Rimuovi lo stile selezionato
			if (!toolStripComboBoxStyles.SelectedItem.ToString().Equals(_diz.TrMsg("Nuovo...")))
			{
				int index = toolStripComboBoxStyles.SelectedIndex;
				if (index != -1)
				{
					string selectedFilePath = (string) toolStripComboBoxStyles.Items[index];

					if (MessageBox.Show(_diz.TrMsg("Conferma la cancellazione dello stile ") + selectedFilePath + "?",
					                    _diz.TrMsg("Attenzione"), MessageBoxButtons.YesNo) == DialogResult.No) return;

					string file1 = _stylePath + selectedFilePath + ".xml";
					if (File.Exists(file1))
					{
						// The entry is removed only if the file exists. Index 0 is then selected
						// in every case, which loads an empty new style.
						toolStripComboBoxStyles.Items.RemoveAt(index);
						File.Delete(file1);
					}
				}
				toolStripComboBoxStyles.SelectedIndex = 0;
			}
		}

		/// <summary>
		/// Invia richiesta di operazione su procedure
		/// </summary>
		private void operazioneToolStripMenuItem_Click(object sender, EventArgs e)
		{
			TreeNode selectedNode = treeViewStyle.SelectedNode;

			// The procedure is matched by node text, so with repeated names the first one is used.
			foreach (IChartProcedure ap in _localStyle.Procedures)
			{
				if (ap.Name == selectedNode.Text)
				{
					if (OnStyleProcedureOperationRequest != null)
					{
						int tipo = 0;
						// Dinamic is sent as operation 1 and Dimensional as 6, and any other chart
						// type sends no request.
						if (ap.ChartType == CDChartType.Dinamic)
							tipo = 1;
						else if (ap.ChartType == CDChartType.Dimensional)
							tipo = 6;
						else
							break;
						OnStyleProcedureOperationRequest(ap, tipo);
					}
					break;
				}
			}
		}
		/// <summary>
		/// Evento su Click di bottone di Menu di tipo destro
		/// </summary>
		private void treeViewStyle_MouseUp(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Right)
			{
				// A right click also selects the node under the cursor, so menu handlers that read
				// SelectedNode act on that node.
				treeViewStyle.SelectedNode = treeViewStyle.GetNodeAt(e.X, e.Y);

				if (treeViewStyle.SelectedNode != null && (treeViewStyle.SelectedNode.Level == 1 || treeViewStyle.SelectedNode.Level == 2))
				{
					if (treeViewStyle.SelectedNode.Level == 2)
					{
						// For a series the operation item is disabled when the procedure menu
						// opens.
						_menuFromProcedure = false;
					}
					else
					{
						_menuFromProcedure = true;
					}
					contextMenuStripProcedure.Show(treeViewStyle, e.Location);
				}else if (treeViewStyle.SelectedNode != null && treeViewStyle.SelectedNode.Level == 0)
				{
					// The root node gets the style menu, whose only item sorts the tree.
					contextMenuStripStyle.Show(treeViewStyle, e.Location);
				}
			}
		}
		/// <summary>
		/// Evento su richiesta di Drag&Drop
		/// </summary>
		private void treeViewStyle_ItemDrag(object sender, ItemDragEventArgs e)
		{
			TreeNode node = e.Item as TreeNode;
			// The root style node cannot be dragged.
			if (node.Level == 1 || node.Level == 2)
			{
				_internalDrag = true;
				// DoDragDrop returns only when the drag ends, so the flag is set for the whole
				// drag, including DragEnter and DragDrop on this tree.
				DoDragDrop(e.Item, DragDropEffects.Move);
				_internalDrag = false;
			}
		}

		/// <summary>
		/// Evento su richiesta di cancellazione dell'oggetto
		/// </summary>
		private void eliminaToolStripMenuItem_Click(object sender, EventArgs e)
		{
			TreeNode noded = treeViewStyle.SelectedNode;
			if (noded == null) return;
			if (OnDeleteStyleObject != null)
			{
				if (noded.Parent != null)
					OnDeleteStyleObject(noded.Index, noded.Parent.Index, noded.Level);
				else
					OnDeleteStyleObject(noded.Index, 0, noded.Level);
			}
		}

		/// <summary>
		/// Abilita le operazioni solo se il menu è aperto su una procedura
		/// </summary>
		private void contextMenuStripProcedure_Opening(object sender, System.ComponentModel.CancelEventArgs e)
		{
			operazioneToolStripMenuItem.Enabled = _menuFromProcedure;
		}

		/// <summary>
		/// Evento di scrolling automatico del TreeStyle
		/// </summary>
		private void treeViewStyle_DragOver(object sender, DragEventArgs e)
		{
			// Selects the node under the cursor while dragging, to show the drop target.
			Point tPoint = treeViewStyle.PointToClient(Cursor.Position);
			TreeViewHitTestInfo info = treeViewStyle.HitTest(tPoint);
			treeViewStyle.SelectedNode = info.Node;

			// Sends message 277 to the tree handle, with wParam 1 when the cursor is within 10
			// pixels of the bottom and 0 when it is near the top.
			if (tPoint.Y + 10 > treeViewStyle.Height) SendMessage(treeViewStyle.Handle, 277, 1, 0);
			else if (tPoint.Y < treeViewStyle.Top + 10) SendMessage(treeViewStyle.Handle, 277, 0, 0);
		}

		[DllImport("user32.dll", EntryPoint = "SendMessage")]
		private static extern int SendMessage(IntPtr hWnd, int wMsg, int wParam, int lParam);


		/// <summary>
		/// Ordina l'albero degli stili
		/// </summary>
		private void ordinaToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Sorts the nodes on screen only; Procedures keeps its order.
			treeViewStyle.Sort();
		}

		/// <summary>
		/// Salva lo stile corrente
		/// </summary>
		private void salvaToolStripMenuItem_Click(object sender, EventArgs e)
		{
			string styleName = "";
			if (toolStripComboBoxStyles.SelectedIndex != -1)
			{
				if (toolStripComboBoxStyles.SelectedItem.ToString() == _diz.TrMsg("Nuovo..."))
				{
					FormNewStyle frmns = new FormNewStyle();
					if (frmns.ShowDialog() == DialogResult.OK)
					{
						// For a new style, "Nuovo..." is removed and then put back at index 0,
						// with the new name at index 1. The removal can raise SelectedIndexChanged
						// with no selected item, which the handler ignores.
						int index = toolStripComboBoxStyles.FindString(_diz.TrMsg("Nuovo..."));
						if (index != -1) toolStripComboBoxStyles.Items.RemoveAt(index);
						styleName = _stylePath + frmns.StyleName + ".xml";
						toolStripComboBoxStyles.Items.Insert(0, frmns.StyleName);
						toolStripComboBoxStyles.Items.Insert(0, _diz.TrMsg("Nuovo..."));
					}
					else
					{
						return;
					}
				}
				else
				{
					styleName = _stylePath + toolStripComboBoxStyles.SelectedItem + ".xml";
				}
				// Reached only with a name set, since a cancelled dialog returns before this.
				this.CreateFileStyle(styleName);
			}
		}

		/// <summary>
		/// Salva lo stile corrente con un nuovo nome
		/// </summary>
		private void salvaConNomeToolStripMenuItem_Click(object sender, EventArgs e)
		{
			string styleName="";
			FormNewStyle frmns = new FormNewStyle();
			if (frmns.ShowDialog() == DialogResult.OK)
			{
				int index = toolStripComboBoxStyles.FindString(_diz.TrMsg("Nuovo..."));
				if (index != -1) toolStripComboBoxStyles.Items.RemoveAt(index);
				// Unlike Save, this always asks for a name, even when an existing file is
				// selected.
				styleName = _stylePath + frmns.StyleName + ".xml";
				toolStripComboBoxStyles.Items.Insert(0, frmns.StyleName);
				toolStripComboBoxStyles.Items.Insert(0, _diz.TrMsg("Nuovo..."));
			}
			else
			{
				return;
			}
			this.CreateFileStyle(styleName);
		}

		/// <summary>
		/// Salva lo stile nella configurazione standard
		/// </summary>
		private void toolStripSplitButtonSave_ButtonClick(object sender, EventArgs e)
		{
			// The main part of the split button does the same as the Save menu item.
			salvaToolStripMenuItem_Click(sender, e);
		}
		#endregion
	}
}
