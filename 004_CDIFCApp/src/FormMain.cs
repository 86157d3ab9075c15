/*
 * Shows a dialog for picking which elements of an IFC manager's model go into an IFC export, or
 * for choosing a file to import, depending on the write flag. In export mode InitializeTreeViewEL
 * builds a category tree from the manager's element collections. Selecting a node makes
 * treeViewEL_AfterSelect fill listViewEL with checkable rows, one per element or one per layer for
 * points and polylines, each row's Tag pointing at a model element. Checks reach each element's
 * IsToExport only through LoadListViewEL_Data, which runs before every selection change and when
 * the dialog closes with OK, so list state and model state can differ in between. Settings are
 * read from and written to cdifcsettings.xml, and their IFC version decides whether alignments can
 * be selected.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

using System.IO;

using Quatania.CDBIM_Objects;


namespace CDIFCApp
{
    /// <summary>
    /// One form serves both export and import; the write flag given to the constructor picks the
    /// layout, and nothing later switches it.
    /// </summary>
    public class FormMain : Form
    {
        /// <summary>
        /// Source of every element collection shown; in this form only the IsToExport flags of its
        /// elements are written.
        /// </summary>
        private IFCManagerMgd ifcMgd;
        /// <summary>
        /// Translator through which every visible string passes, including help topic names.
        /// </summary>
        private Quatania.CDTranslatorMgd.IDizionarioMgd diz;
        /// <summary>
        /// Holds the folder passed in until the constructor appends the settings file name; from
        /// then on it is the full path that b_settings_Click writes to.
        /// </summary>
        private string pathSettings = "";
        /// <summary>
        /// True for export, false for import; chooses the layout, the file dialog, the help topic
        /// and whether element checks are validated on close.
        /// </summary>
        private bool write = true;
        private bool isFull = true;
        /// <summary>
        /// ColumnToSort and OrderOfSort on this sorter persist across column clicks and across tree
        /// selections.
        /// </summary>
        private ListViewColumnSorter lvColumnSorter = new ListViewColumnSorter();

        private IfcSettings settings;
        /// <summary>
        /// Returns the same object the form edits, so a caller reading it after the dialog closes
        /// sees the chosen version and the alignment offsets saved from the panel.
        /// </summary>
        public IfcSettings getSettings(){return settings;}

        /// <summary>
        /// _pathcd is used as a prefix with no separator added, so it must already end with one for
        /// the settings file to sit inside that folder.
        /// </summary>
        public FormMain(IFCManagerMgd _ifcMgd, Quatania.CDTranslatorMgd.IDizionarioMgd _diz,string _pathcd, bool _write, bool _isFull)
        {
         
            this.InitializeComponent();
            ifcMgd = _ifcMgd;
            diz = _diz;
            pathSettings = _pathcd;
            write = _write; isFull = _isFull;

            // The mode branch below replaces the title and two of these button texts again; the
            // browse and settings captions keep the translation made here.
            this.Text = diz.TrMsg(this.Text);
            buttonBrowse.Text = diz.TrMsg(buttonBrowse.Text);
            buttonCancel.Text = diz.TrMsg(buttonCancel.Text);
            this.b_settings.Text = diz.TrMsg(b_settings.Text);
            this.buttonEsporta.Text = diz.TrMsg(buttonEsporta.Text);

            // The separator goes in only when alignment entries follow, so the menu is either the
            // two designer items alone or those two, a separator at index 2 and one entry per
            // alignment from index 3 on, which ManageExportChecks relies on.
            if (ifcMgd.ALIGNMENT_elements.Count > 0)
            { // Siccome il ToolStripSeparator non è accessibile in fase di progettazione 
                // viene messo qui se occorre.
                cmsTree.Items.Add(new ToolStripSeparator());
            }
            // Menu contestuale per selezionare/deseleziona elementi relativi 
            // ai tracciati del progetto.
            foreach (ALIGNMENT_Single_Element aSE in ifcMgd.ALIGNMENT_elements)
            {
                // Items.Add returns a ToolStripItem, so it is cast back to reach Tag; image 17 is
                // also the image of the alignment tree node.
                var item = (ToolStripMenuItem)cmsTree.Items.Add(
                    diz.TrMsg( "Seleziona Oggetti TR: \"") + aSE.Nome + "\"",
                    imgList.Images[17],
                    new EventHandler(tsm_Add_Tracciato_Click));
                // The alignment element rides in Tag so the shared click handler knows which
                // alignment name to match.
                item.Tag = aSE;
            }



            // Example: a folder "dir\\" becomes "dir\\cdifcsettings.xml".
            pathSettings = pathSettings + "cdifcsettings.xml";
            // The empty IfcSettings serves as the template for reading; a null result falls back
            // to default settings on the next line.
            settings = (IfcSettings)ObjectSerializer.ReadXML(new IfcSettings(), pathSettings);
            if (settings == null) settings = new IfcSettings();


            if (write)
            {
                // Must stay after the settings load, because the tree reads settings.IfcVer to
                // grey the alignment node.
                InitializeTreeViewEL();
                this.Text = diz.TrMsg("Esportazione IFC");
                buttonEsporta.Text = diz.TrMsg("Esporta");
                buttonCancel.Text = diz.TrMsg("Annulla");
                splitContainer3.Panel2Collapsed = true;

                // With the sorter assigned, setting Sorting makes the list keep its rows ordered
                // through lvColumnSorter, starting by text.
                listViewEL.ListViewItemSorter = lvColumnSorter;
                lvColumnSorter._SortModifier = ListViewColumnSorter.SortModifiers.SortByText;
                listViewEL.Sorting = SortOrder.Ascending;
            }
            else
            {
                this.Text = diz.TrMsg("Importazione IFC");
                buttonEsporta.Text = diz.TrMsg("Importa");
                buttonCancel.Text = diz.TrMsg("Annulla");
                // Import needs only the file row, so the tree and list panel is hidden, the window
                // shrunk to the bottom strip and the settings button hidden.
                splitContainer1.Panel1Collapsed = true;

                this.Size = new System.Drawing.Size(500, 110);
                b_settings.Visible = false;
            }

        }


        // Solo Esportazione

        private void InitializeTreeViewEL()
        {   
            // Clearing first lets b_settings_Click call this again after a version change without
            // duplicating nodes.
            treeViewEL.Nodes.Clear();
            rootNode = treeViewEL.Nodes.Add("MODELLO", diz.TrMsg("MODELLO"), 0, 0);

            // se ci sono superfici, aggiungo il nodo relativo
            if (ifcMgd.DTM_Elements.Count > 0)
            { dtmNode = treeViewEL.Nodes[0].Nodes.Add("DTM", diz.TrMsg("DTM"), 4, 4);  }

            // se ci sono punti, aggiungo il nodo relativo
            if (ifcMgd.POINT_elements.Count > 0)
            { pntNode = treeViewEL.Nodes[0].Nodes.Add("POINT", diz.TrMsg("Punti"), 16, 16);  }

            // se ci sono polilinee, aggiungo i nodi relativi
            if (ifcMgd.POLYLINE_elements.Count > 0)
            {                
                // Both polyline nodes are added whenever any polyline exists, so if all polylines
                // are 2D the 3D node lists nothing, and the other way round.
                p2dNode = treeViewEL.Nodes[0].Nodes.Add("POLY2D", diz.TrMsg("Polilinee 2D"), 14, 14);
                p3dNode = treeViewEL.Nodes[0].Nodes.Add("POLY3D", diz.TrMsg("Polilinee 3D"), 15, 15);
            }           

            // Nodo degli OBJ3D
            // Aggiungo un nodo per ogni tipo di OBJ3D: - OBJ3D_FOOTING
            //                                          - OBJ3D_WALL
            //                                          - ecc...
            List<SingleElement> objsElements = new List<SingleElement>();
            // Copying into a List<SingleElement> lets ToLookup group the elements by ObjType
            // through the base type.
            objsElements.AddRange(ifcMgd.OBJ3D_Elements);
            var groupOfObj = objsElements.ToLookup(t => t.ObjType);
            // Walking type codes rather than lookup keys keeps the nodes in code order; elements
            // of types 8 and 7 give a node for 7 first, then one for 8.
            for (int i = 0; i < CdObjectsManager.ObjectsNames.Count; i++)
            { 
                if (groupOfObj.Contains(i))
                {
                    string name = CdObjectsManager.GetObjectName(i);
                    int img = getImageIndex(i);
                    // Tag holds the int type code; AfterSelect tests Tag != null to recognise
                    // these nodes and ManageExportChecks casts it back to int.
                    treeViewEL.Nodes[0].Nodes.Add(name, name, img, img).Tag = i;
                } 
            }
            

            
            // sistemi di drenaggio. Aggiunge dei nodi con nomi delle reti
            if (ifcMgd.CULVERT_Elements.Count > 0)
            { culvertNode = this.rootNode.Nodes.Add("CULVERT", diz.TrMsg("Tombini idraulici"), 3, 3); }
            // One child per distinct NomeRete; its text is the network name, later matched against
            // NomeRete to filter rows and flags.
            if (ifcMgd.SEWER_Elements.Count > 0)
            {
                cdsewerNode = this.rootNode.Nodes.Add("CDSEWER", diz.TrMsg("Sisitemi di drenaggio"), 2, 2);
                var gr = ifcMgd.SEWER_Elements.ToLookup(t => t.NomeRete).ToList();
                gr.ForEach(t => 
                {   cdsewerNode.Nodes.Add(t.Key, t.Key, 2, 2);     });
            }
            // reti tecnologiche
            if (ifcMgd.NET_elements.Count > 0)
            { netNode = this.rootNode.Nodes.Add("NET", diz.TrMsg("Reti tecnologiche"), 35, 35);
              // Same per-network children as the sewer nodes, using the net elements' NomeRete.
              var gr = ifcMgd.NET_elements.ToLookup(t => t.NomeRete).ToList();
              gr.ForEach(t =>
              { netNode.Nodes.Add(t.Key, t.Key, 35, 35); });
            }                

            // Nodo Asse tracciato
            if (ifcMgd.ALIGNMENT_elements.Count > 0)
            { trNode = treeViewEL.Nodes[0].Nodes.Add("ALIGNMENT", diz.TrMsg("Tracciato"), 17, 17);  }

            // La voce Tracciato è grigia con il check IfcVer=IFC4... forse non serve il test ma non guasta!
            if (trNode != null)
            {
                // In IFC4 mode the alignment node is greyed and labelled IFC4X1;
                // treeViewEL_BeforeSelect refuses grey nodes and the root list leaves alignments
                // out.
                if (settings.IfcVer == "IFC4")
                {
                    trNode.ForeColor = System.Drawing.SystemColors.GrayText;
                    trNode.Text = diz.TrMsg("Tracciati (IFC4X1)");
                }
                else
                {
                    // Colour and text are reset explicitly because a rebuild after a settings
                    // change may move the node back out of the greyed state.
                    trNode.ForeColor = System.Drawing.SystemColors.WindowText;
                    trNode.Text = diz.TrMsg("Tracciati");
                }
            }            

            treeViewEL.SelectedNode = treeViewEL.Nodes[0];
            treeViewEL.ExpandAll();
        }


        // decodifica "objType" ritornando il codice dell'immagine da visualizzare associata
        // l'oggetto CD
        private int getImageIndex(int objType)
        {
            // Maps an object type code to an image list index; codes without a case fall back to
            // 1, the same as FOOTING, and some codes share an image, e.g. 10, 11 and 12 all give
            // 12.
            switch (objType)
            {
                case 2://BUCKLING,
                    return 6;//bucklings;
                case 3://CULVERT,
                    return 7;//culverts;
                case 7://FOOTING,
                    return 1;//footing;
                case 4://CDSEWER,
                    return 3;//sewer;
                case 6://GUTTER,
                    return 5;//gutter;
                case 1://PAVING,
                    return 8;//paving;
                case 9://PILE,
                    return 9;//pile;
                case 5://ROCKCUT,
                    return 10;//rockcut;
                case 13://ROADLAYERS,
                    return 11;//roadlayers;
                case 10://LEVEL,
                case 11://EMBARKMENT,
                case 12://SUBGRADE,
                    return 12;//structs;
                case 8://WALL,
                    return 13;//walls;
                case 14://POLYLINE2D,
                     return 18;//polyline2D;
                case 15://POLYLINE3D,
                     return 19;//polyline3D;
                case 16://POINT,
                     return 20;//points;
                case 17://ALIGNMENT,
                     return 21;//alignments;
                case 23://BEAM,
                     return 22;//beam;
                case 20://BALLAST
                     return 23;//ballast
                case 18://BEARING
                     return 24;//bearing
                case 24://DECK
                     return 25;//deck
                case 22://RAILING
                     return 26;//railing
                case 19://SLEEPER
                     return 27;//sleeper
                case 21://TENDON
                     return 28;//tendon
                case 25://TENDONANCHOR
                     return 29;//tendonanchor
                case 26://TRACK
                     return 30;//track
                case 27://CABLE
                     return 31;//cable
                case 28://CABLEFITTING
                     return 32;//cablefitting
                case 29://CABLECARRIER
                     return 33;//cablecarrier
                case 30://CABLECARRIERFITTING
                     return 34;//cablecarrierfitting
                default:
                    return 1;//footing;
            }
        }

        // Solo Esportazione
        private void treeViewEL_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Panel2 is reopened only by the alignment branch, so every other selection hides the
            // offsets editor.
            splitContainer3.Panel2Collapsed = true;

            // se è stato modificato qualcosa lo riscrivo!
            if (splitContainer3.Panel2.Controls.Count>0 && 
                ( splitContainer3.Panel2.Controls[0] as UC_AlignmentSet) != null)
            {
                // Offsets edited in the panel are copied into settings before the control is
                // discarded below; without this those edits would be lost.
                var uc = (splitContainer3.Panel2.Controls[0] as UC_AlignmentSet);
                this.settings.Alignment_offset = uc.Offsets;
            }
            splitContainer3.Panel2.Controls.Clear();


            // Repainting is suspended until EndUpdate at the end while columns and many rows are
            // added.
            listViewEL.BeginUpdate();
            // Rows collected here go in with one AddRange per branch; branches that call Items.Add
            // directly put their rows in at once, ahead of that batch.
            var list = new List<ListViewItem>();


            // Columns are added on every selection because listViewEL.Clear in BeforeSelect
            // removes columns along with rows.
            if (e.Node == obj3DsNode || e.Node == rootNode)
            {
                //set top level heading text                
                int iChecked = 1;
                // iChecked is the image index of the first column header: 0 for the root node, 1
                // otherwise.
                if (e.Node == rootNode)   iChecked = 0;
                listViewEL.Columns.Add("CK", "", 50, HorizontalAlignment.Left, iChecked);

                listViewEL.Columns.Add("LAYER_ID", diz.TrMsg("Layer / Nome"), 150, HorizontalAlignment.Left, -1);
                listViewEL.Columns.Add("TIPO", diz.TrMsg("Oggetto"), 100, HorizontalAlignment.Left, -1);
                // The last column takes the remaining width: 50 + 150 + 100 plus 5 spare make 305,
                // so a list 464 wide gives 159.
                listViewEL.Columns.Add("TR", diz.TrMsg("Tracciato"), this.listViewEL.Width - 305, HorizontalAlignment.Left, -1);

                //add items to list view
                ifcMgd.OBJ3D_Elements.ForEach(t =>
                 {
                     var item = new ListViewItem("", getImageIndex(t.ObjType));
                     item.SubItems.Add(t.Layer);
                     item.SubItems.Add(CdObjectsManager.GetObjectName(t.ObjType));
                     item.SubItems.Add(t.Handled_TR);
                     item.Tag = t;
                     item.Checked = t.IsToExport;
                     list.Add(item);
                 });

                ifcMgd.SEWER_Elements.ForEach(t =>
                {
                    var item = new ListViewItem("", getImageIndex(t.ObjType));
                    // Sewer rows are named by junction, or by branch when the junction name is
                    // "-".
                    if (t.NomeJunc == "-") item.SubItems.Add(t.NomeRamo);
                    else item.SubItems.Add(t.NomeJunc);                    
                    item.SubItems.Add(CdObjectsManager.GetObjectName(t.ObjType));
                    item.SubItems.Add(t.Handled_TR);
                    item.Tag = t;
                    item.Checked = t.IsToExport;
                    list.Add(item);
                });

                //NET_Single_Element
                ifcMgd.NET_elements.ForEach(t =>
                {
                    var item = new ListViewItem("", getImageIndex(t.ObjType));
                    // Net rows use the node name and fall back to the branch name when the node
                    // name is empty.
                    if (t.NomeNodo != "") item.SubItems.Add(t.NomeNodo);
                    else item.SubItems.Add(t.NomeRamo);
                    item.SubItems.Add(CdObjectsManager.GetObjectName(t.ObjType));
                    item.SubItems.Add("");// se Pipe ci vorrà il tacciato
                    item.Tag = t;
                    item.Checked = t.IsToExport;
                    list.Add(item);
                });

                ifcMgd.CULVERT_Elements.ForEach(t =>
                {
                    var item = new ListViewItem("", getImageIndex(t.ObjType));
                    item.SubItems.Add(t.Nome);
                    item.SubItems.Add(CdObjectsManager.GetObjectName(t.ObjType));
                    item.SubItems.Add(t.Handled_TR);
                    item.Tag = t;
                    item.Checked = t.IsToExport;
                    list.Add(item);
                });

                // The root list also shows alignments, DTMs, points and polylines, which the other
                // list built here does not.
                if (e.Node == rootNode)
                {

                    // Alignment rows are left out in IFC4 mode, matching the greyed tree node.
                    if (settings.IfcVer != "IFC4")
                        ifcMgd.ALIGNMENT_elements.ForEach(t =>
                        {
                            var item = this.listViewEL.Items.Add("", 17);
                            item.SubItems.Add(t.Nome);
                            item.SubItems.Add(CdObjectsManager.GetObjectName(t.ObjType));
                            item.Tag = t;
                            item.Checked = t.IsToExport;
                        });

                    //add items to list view
                    ifcMgd.DTM_Elements.ForEach(t =>
                    {
                        var item = this.listViewEL.Items.Add("", 4);
                        item.SubItems.Add(t.Layer);
                        item.SubItems.Add(CdObjectsManager.GetObjectName(t.ObjType));
                        item.Tag = t;
                        item.Checked = t.IsToExport;
                    });

                    // One row per point layer, tagged with the layer's first element;
                    // LoadListViewEL_Data copies the row's check to every point on that layer, so
                    // the first element's flag stands for the whole layer.
                    var gr = ifcMgd.POINT_elements.ToLookup(t => t.Layer).ToList();
                    gr.ForEach(t =>
                    {
                        var item = new ListViewItem("", 16);
                        item.SubItems.Add(t.Key);
                        item.SubItems.Add(CdObjectsManager.GetObjectName(t.First().ObjType));
                        item.Tag = t.First();
                        item.Checked = t.First().IsToExport;
                        list.Add(item);
                    });

                    // 2D and 3D polylines are grouped separately, so a layer holding both gives
                    // two rows, one with image 14 and one with 15.
                    var gr2d = ifcMgd.POLYLINE_elements.Where(t => t.Is2D).ToList().ToLookup(t => t.Layer).ToList();
                    gr2d.ForEach(t =>
                    {
                        var item = new ListViewItem("", 14);
                        item.SubItems.Add(t.Key);
                        item.SubItems.Add(CdObjectsManager.GetObjectName(t.First().ObjType));
                        item.Tag = t.First();
                        item.Checked = t.First().IsToExport;
                        list.Add(item);
                    });

                    var gr3d = ifcMgd.POLYLINE_elements.Where(t => !t.Is2D).ToList().ToLookup(t => t.Layer).ToList();
                    gr3d.ForEach(t =>
                    {
                        var item = new ListViewItem("", 15);
                        item.SubItems.Add(t.Key);
                        item.SubItems.Add(CdObjectsManager.GetObjectName(t.First().ObjType));
                        item.Tag = t.First();
                        item.Checked = t.First().IsToExport;
                        list.Add(item);
                    });
                }


                listViewEL.Items.AddRange(list.ToArray());
            }
            else if (e.Node.Parent == rootNode && e.Node.Tag != null)
            {
                // The type code is recovered from the node text, which InitializeTreeViewEL set
                // with GetObjectName; the Tag != null test above keeps DTM, point, polyline and
                // network nodes out of this branch.
                int objType = CdObjectsManager.GetObjectType(e.Node.Text);
                int img = getImageIndex(objType);


                listViewEL.Columns.Add("CK", "", 50, HorizontalAlignment.Left, img);
                // The layer column gets the width left after 50, 100 and 5 spare: 464 gives 309.
                listViewEL.Columns.Add("Lay", diz.TrMsg("Layer"), this.listViewEL.Width - 50 - 5 - 100, HorizontalAlignment.Left, -1);
                listViewEL.Columns.Add("Tr", diz.TrMsg("Tracciato"), 100, HorizontalAlignment.Left, -1);


                //add items to list view
                foreach (var t in ifcMgd.OBJ3D_Elements.Where(t => t.ObjType == objType).ToList())
                {
                    var item = new ListViewItem("", img);
                    item.SubItems.Add(t.Layer);
                    item.SubItems.Add(t.Handled_TR);
                    item.Tag = t;
                    item.Checked = t.IsToExport;
                    list.Add(item);
                }

                listViewEL.Items.AddRange(list.ToArray());
                listViewEL.HeaderStyle = ColumnHeaderStyle.Clickable;
            }
            else if (e.Node == dtmNode)
            {
                listViewEL.Columns.Add("CK", "", 50, HorizontalAlignment.Left, 4);
                listViewEL.Columns.Add("DTM", diz.TrMsg("LAYER \"-DTM\"")
                                        , this.listViewEL.Width - 155, HorizontalAlignment.Left, -1);
                listViewEL.Columns.Add("NFACES", diz.TrMsg("N° Elementi"), 100, HorizontalAlignment.Left, -1);
                // DTM rows are listed one per element with its face count in the last column.
                for (int i = 0; i < ifcMgd.DTM_Elements.Count; i++)
                {
                    var item = listViewEL.Items.Add("", 4);
                    item.SubItems.Add(ifcMgd.DTM_Elements[i].Layer);
                    item.SubItems.Add(ifcMgd.DTM_Elements[i].NumFaces.ToString());                    
                    item.Tag = ifcMgd.DTM_Elements[i];
                    item.Checked = ifcMgd.DTM_Elements[i].IsToExport;
                }
                listViewEL.HeaderStyle = ColumnHeaderStyle.Clickable;
            }
            else if (e.Node == pntNode)
            {
                listViewEL.Columns.Add("CK", "", 50, HorizontalAlignment.Left, 14);
                listViewEL.Columns.Add("POINT", diz.TrMsg("LAYER")
                                        , this.listViewEL.Width - 155, HorizontalAlignment.Left, -1);
                listViewEL.Columns.Add("NPOINT", diz.TrMsg("N° Elementi"), 100, HorizontalAlignment.Left, -1);
                // The count column shows points per layer; five points on layer A and two on B
                // give two rows showing 5 and 2.
                var gr = ifcMgd.POINT_elements.ToLookup(t => t.Layer).ToList();
                gr.ForEach(t =>
                {
                    var item = new ListViewItem("", 16);
                    item.SubItems.Add(t.Key);
                    item.SubItems.Add(t.Count().ToString());
                    item.Tag = t.First();
                    item.Checked = t.First().IsToExport;
                    list.Add(item);
                });
                listViewEL.Items.AddRange(list.ToArray());

            }
            else if (e.Node == p2dNode)
            {
                listViewEL.Columns.Add("CK", "", 50, HorizontalAlignment.Left, 14);
                listViewEL.Columns.Add("POLY2D", diz.TrMsg("LAYER"), this.listViewEL.Width - 155, HorizontalAlignment.Left, -1);
                listViewEL.Columns.Add("NPOLY2D", diz.TrMsg("N° Elementi"), 100, HorizontalAlignment.Left, -1);

                var gr2d = ifcMgd.POLYLINE_elements.Where(t => t.Is2D).ToList().ToLookup(t => t.Layer).ToList();
                gr2d.ForEach(t =>
                {
                    var item = new ListViewItem("", 14);
                    item.SubItems.Add(t.Key);
                    item.SubItems.Add(t.Count().ToString());
                    item.Tag = t.First();
                    item.Checked = t.First().IsToExport;
                    list.Add(item);
                });
                listViewEL.Items.AddRange(list.ToArray());

                listViewEL.HeaderStyle = ColumnHeaderStyle.Clickable;
            }
            else if (e.Node == p3dNode)
            {
                listViewEL.Columns.Add("CK", "", 50, HorizontalAlignment.Left, 15);
                listViewEL.Columns.Add("POLY3D", diz.TrMsg("LAYER"), this.listViewEL.Width - 155, HorizontalAlignment.Left, -1);
                listViewEL.Columns.Add("NPOLY3D", diz.TrMsg("N° Elementi"), 100, HorizontalAlignment.Left, -1);

                var gr3d = ifcMgd.POLYLINE_elements.Where(t => !t.Is2D).ToList().ToLookup(t => t.Layer).ToList();
                gr3d.ForEach(t =>
                {
                    var item = new ListViewItem("", 15);
                    item.SubItems.Add(t.Key);
                    item.SubItems.Add(t.Count().ToString());
                    item.Tag = t.First();
                    item.Checked = t.First().IsToExport;
                    list.Add(item);
                });
                listViewEL.Items.AddRange(list.ToArray());
                listViewEL.HeaderStyle = ColumnHeaderStyle.Clickable;
            }
            else if (e.Node == trNode)
            {
                // The alignment node opens the offsets editor under the list, loaded from
                // settings; its values go back into settings when the selection moves or the
                // dialog closes with OK.
                this.splitContainer3.Panel2Collapsed = false;
                UC_AlignmentSet uc = new UC_AlignmentSet(diz);
                uc.Dock = DockStyle.Fill;
                this.splitContainer3.Panel2.Controls.Add(uc);
                uc.Offsets = settings.Alignment_offset;

                listViewEL.Columns.Add("CK", "", 50, HorizontalAlignment.Left, 17);
                listViewEL.Columns.Add("ALIGNMENT", diz.TrMsg("Nome tracciato"), this.listViewEL.Width - 55, HorizontalAlignment.Left, -1);

                ifcMgd.ALIGNMENT_elements.ForEach(t =>
                {
                    var item = this.listViewEL.Items.Add("", 17);
                    item.SubItems.Add(t.Nome);
                    item.Tag = t;
                    item.Checked = t.IsToExport;
                });
            }
            else if (e.Node.Parent == cdsewerNode || e.Node == cdsewerNode)
            {
                listViewEL.Columns.Add("CK", "", 50, HorizontalAlignment.Left, 2);
                listViewEL.Columns.Add("NOME", diz.TrMsg("Nome elemento"), 150, HorizontalAlignment.Left, -1);
                if (e.Node == cdsewerNode) 
                    listViewEL.Columns.Add("RETE", diz.TrMsg("Nome rete"), 100, HorizontalAlignment.Left, -1);
                else
                    listViewEL.Columns.Add("TIPO", diz.TrMsg("Tipo"), 100, HorizontalAlignment.Left, -1);
                listViewEL.Columns.Add("TR", diz.TrMsg("Tracciato"), this.listViewEL.Width - 305, HorizontalAlignment.Left, -1);

                List<SEWER_Single_Element> list1 = null;

                // The network node lists every sewer element, a child node only those whose
                // NomeRete equals its text; the middle column likewise shows the network name or
                // the object type.
                if (e.Node == cdsewerNode) 
                    list1 = ifcMgd.SEWER_Elements;
                else 
                    list1 = ifcMgd.SEWER_Elements.Where(t => t.NomeRete == e.Node.Text).ToList();
                //add items to list view
                foreach (var t in list1)
                {
                    var item = new ListViewItem("", getImageIndex(t.ObjType));
                    // Same naming as the root list with the test reversed: NomeJunc unless it is
                    // "-", then NomeRamo.
                    if (t.NomeJunc != "-") item.SubItems.Add(t.NomeJunc);
                    else item.SubItems.Add(t.NomeRamo);
                    
                    if (e.Node == cdsewerNode) 
                        item.SubItems.Add(t.NomeRete);
                    else 
                        item.SubItems.Add(CdObjectsManager.GetObjectName(t.ObjType));

                    item.SubItems.Add(t.Handled_TR);
                    item.Tag = t;
                    item.Checked = t.IsToExport;
                    list.Add(item);
                }

                listViewEL.Items.AddRange(list.ToArray());

                listViewEL.HeaderStyle = ColumnHeaderStyle.Clickable;
            }
            else if (e.Node == culvertNode )
            {
                listViewEL.Columns.Add("CK", "", 50, HorizontalAlignment.Left, 3);
                listViewEL.Columns.Add("CULVERT", diz.TrMsg("Nome tombino"), 100, HorizontalAlignment.Left, -1);
                listViewEL.Columns.Add("TR", diz.TrMsg("Tracciato"), this.listViewEL.Width - 155, HorizontalAlignment.Left, -1);

                //add items to list view
                foreach (var t in ifcMgd.CULVERT_Elements)
                {
                    var item = new ListViewItem("", getImageIndex(t.ObjType));
                    item.SubItems.Add(t.Nome);
                    item.SubItems.Add(t.Handled_TR);
                    item.Tag = t;
                    item.Checked = t.IsToExport;
                    list.Add(item);
                }
                listViewEL.Items.AddRange(list.ToArray());

                listViewEL.HeaderStyle = ColumnHeaderStyle.Clickable;
            }
            else if (e.Node.Parent == netNode || e.Node == netNode)
            {
                listViewEL.Columns.Add("CK", "", 50, HorizontalAlignment.Left, 35);
                listViewEL.Columns.Add("NOME", diz.TrMsg("Nome elemento"), 150, HorizontalAlignment.Left, -1);
                if (e.Node == netNode) 
                    listViewEL.Columns.Add("RETE", diz.TrMsg("Nome rete"), this.listViewEL.Width - 155, HorizontalAlignment.Left, -1);
                else
                    listViewEL.Columns.Add("TIPO", diz.TrMsg("Tipo"), this.listViewEL.Width - 155, HorizontalAlignment.Left, -1);

                

                List<NET_Single_Element> list1 = null;

                if (e.Node == netNode)
                    list1 = ifcMgd.NET_elements;
                else
                    list1 = ifcMgd.NET_elements.Where(t => t.NomeRete == e.Node.Text).ToList();
                //add items to list view
                foreach (var t in list1)
                {
                    // Net rows go straight into Items instead of through the batch list.
                    var item = this.listViewEL.Items.Add("", getImageIndex(t.ObjType));
                    if (t.NomeNodo != "") item.SubItems.Add(t.NomeNodo);
                    else item.SubItems.Add(t.NomeRamo);
                    
                    if (e.Node == netNode) 
                        item.SubItems.Add(t.NomeRete);
                    else 
                        item.SubItems.Add(CdObjectsManager.GetObjectName(t.ObjType));

                    item.Tag = t;
                    item.Checked = t.IsToExport;
                }
                listViewEL.Items.AddRange(list.ToArray());
                listViewEL.HeaderStyle = ColumnHeaderStyle.Clickable;
            }
            else
            {
                // A node no branch above handles shows an empty list with the offsets panel
                // hidden.
                this.splitContainer3.Panel2Collapsed = true;
            }
            listViewEL.EndUpdate(); 

        }

        private void treeViewEL_BeforeSelect(object sender, TreeViewCancelEventArgs e)
        {
            // Grey nodes, i.e. the alignment node in IFC4 mode, cannot be selected; the selection
            // and its list stay as they were.
            if (System.Drawing.SystemColors.GrayText == e.Node.ForeColor)
            {
                e.Cancel = true;
                if (e.Node == trNode)
                {
                    MessageBox.Show(null, diz.TrMsg( "Usare il pulsante \"Impostazioni\" per modificare la versione IFC."),
                        "CIVIL Design",
                        MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                return;
            }            
            // Order matters: the current rows' checks must reach the model before Clear drops
            // them; Clear also removes the columns, which AfterSelect re-adds for the new node.
            LoadListViewEL_Data();
            listViewEL.Clear();            
        }

        private void LoadListViewEL_Data()
        {
            // carico i dati della listview
            foreach (ListViewItem lvi in listViewEL.Items)
            {
                // Every row's Tag is a model element set by AfterSelect; point and polyline rows
                // stand for a layer and are spread, other rows set only their own element.
                SingleElement en = (SingleElement)lvi.Tag;
                if (en is POLYLINE_Single_Element)
                {
                    POLYLINE_Single_Element pse = (POLYLINE_Single_Element)en;
                    // A point or polyline row stands for a whole layer, so its check is copied to
                    // every element with that Layer. The match is on Layer and Is2D, so 2D and 3D
                    // polylines on the same layer keep their own flags.
                    ifcMgd.POLYLINE_elements.Where(u => u.Layer == pse.Layer && u.Is2D == pse.Is2D).ToList().ForEach(t => 
                    { t.IsToExport = lvi.Checked; });
                }
                else if (en is POINT_Single_Element)
                {
                    POINT_Single_Element ptse = (POINT_Single_Element)en;
                    // A point row stands for a whole layer, so its check goes to every point on
                    // that layer.
                    ifcMgd.POINT_elements.Where(u => u.Layer == ptse.Layer).ToList().ForEach(t =>
                    { t.IsToExport = lvi.Checked; });
                }
                else
                    en.IsToExport = lvi.Checked;
            }

            // Offsets are saved here as well because FormClosing reaches this method without any
            // selection change.
            if (splitContainer3.Panel2.Controls.Count > 0 &&
                (splitContainer3.Panel2.Controls[0] as UC_AlignmentSet) != null)
            {
                var uc = (splitContainer3.Panel2.Controls[0] as UC_AlignmentSet);
                this.settings.Alignment_offset = uc.Offsets;
            }
        }


        /// <summary>
        /// Clicking column 0 toggles all rows: if any row is unchecked all become checked,
        /// otherwise all are unchecked. Three rows with one unchecked become three checked; a
        /// second click clears them.
        /// </summary>
        private void listViewEL_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // CheckBoxes
            if (e.Column == 0)
            {
                bool notAllChecked = false;
                foreach (ListViewItem item in listViewEL.Items)
                { if (item.Checked == false) { notAllChecked = true; break; } }

                if (notAllChecked)
                { foreach (ListViewItem item in listViewEL.Items) item.Checked = true; }
                else
                { foreach (ListViewItem item in listViewEL.Items) item.Checked = false; }
            }
            else
            {
                // Clicking the sorted column again flips the direction; clicking another column
                // keeps the current direction and only changes the column.
                if (e.Column == lvColumnSorter.ColumnToSort)
                {
                    if (lvColumnSorter.OrderOfSort == SortOrder.Ascending)
                        lvColumnSorter.OrderOfSort = SortOrder.Descending;
                    else
                        lvColumnSorter.OrderOfSort = SortOrder.Ascending;
                }
                // Set the column number that is to be sorted; default to ascending.
                lvColumnSorter.ColumnToSort = e.Column;

                // Perform the sort with these new sort options.
                this.listViewEL.Sort();
            }
        }

        private void buttonBrowse_Click(object sender, EventArgs e)
        {
            if (write)
            {
                // A save dialog is used for export since the target may not exist yet, an open
                // dialog for import; tb_file is read-only, so these dialogs are the only way to
                // set the path.
                SaveFileDialog sfd = new SaveFileDialog();
                sfd.Filter = "IFC file (*.ifc)|*.ifc";
                sfd.RestoreDirectory = true;
                sfd.Title = diz.TrMsg("Salva file IFC");
                if (sfd.ShowDialog() == DialogResult.OK)
                    tb_file.Text = sfd.FileName;
            }
            else
            {
                OpenFileDialog ofd = new OpenFileDialog();
                ofd.Filter = "IFC File (*.ifc)|*.ifc";
                ofd.RestoreDirectory = true;
                ofd.Title = diz.TrMsg("Apri file IFC");
                if (ofd.ShowDialog() == DialogResult.OK)
                    tb_file.Text = ofd.FileName;
            }
        }

        /// <summary>
        /// Validation runs only when closing with OK, set by buttonEsporta's DialogResult; setting
        /// e.Cancel keeps the dialog open with every choice intact.
        /// </summary>
        private void FormMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (DialogResult == DialogResult.OK)
            {
                // Flushes the visible checks so AreElementsToExport sees the latest state; it runs
                // before the file test, so flags are saved even if closing is refused.
                if (write)
                { LoadListViewEL_Data(); }

                if (tb_file.Text == "")
                {
                    MessageBox.Show(this, diz.TrMsg("Selezionare un file IFC!"),
                        "CIVIL Design",
                        MessageBoxButtons.OK);
                    e.Cancel = true;
                    return;

                }

                // Import mode skips the element test, since nothing is chosen for export.
                if (!AreElementsToExport() && write)
                {
                    MessageBox.Show(this, diz.TrMsg("Selezionare almeno un elemento da esportare!"),
                        "CIVIL Design",
                        MessageBoxButtons.OK);
                    e.Cancel = true;
                    return;
                }
            }            
        }

        /// <summary>
        /// Returns true at the first flagged element in any of the eight collections, and false
        /// only when none is flagged, including when every collection is empty.
        /// </summary>
        private bool AreElementsToExport()
        {
            foreach (DTM_Single_Element se in ifcMgd.DTM_Elements)
            { if (se.IsToExport) return true; }

            foreach (SEWER_Single_Element se in ifcMgd.SEWER_Elements)
            { if (se.IsToExport) return true; }

            foreach (CULVERT_Single_Element se in ifcMgd.CULVERT_Elements)
            { if (se.IsToExport) return true; }

            foreach (OBJ3D_Single_Element se in ifcMgd.OBJ3D_Elements)
            { if (se.IsToExport) return true; }

            foreach (POLYLINE_Single_Element se in ifcMgd.POLYLINE_elements)
            { if (se.IsToExport) return true; }

            foreach (POINT_Single_Element se in ifcMgd.POINT_elements)
            { if (se.IsToExport) return true; }

            foreach (ALIGNMENT_Single_Element se in ifcMgd.ALIGNMENT_elements)
            { if (se.IsToExport) return true; }

            foreach (NET_Single_Element se in ifcMgd.NET_elements)
            { if (se.IsToExport) return true; }

            return false;
        }

        internal string GetIFCfile()
        {            
            // Full path as chosen in the dialog, or empty if none was chosen.
            return tb_file.Text;
        }

        internal string GetIFCfileName()
        {
            // Strips folder and extension: "dir\\model.ifc" gives "model".
            return Path.GetFileNameWithoutExtension(tb_file.Text);
        }

        private void buttonHelp_Click(object sender, EventArgs e)
        {
            // The help file path is GetCDPath's result with "Help\\CDHelp.chm" appended directly;
            // the topic name is translated too and chosen by mode.
            string fn =  Quatania.ProjectManager.CDProjectManager.Utils().GetCDPath() + "Help\\CDHelp.chm";
            if (write)
                Help.ShowHelp(this, fn, diz.TrMsg("Comando_Esporta_modello_IFC_cdifc_.htm"));
            else
                Help.ShowHelp(this, fn, diz.TrMsg("Comando_Importa_modello_IFC_cdimpifc_.htm"));
        }

        private void b_settings_Click(object sender, EventArgs e)
        {
            // The version is captured before the dialog, which receives this same settings object,
            // and compared afterwards to decide whether the tree needs rebuilding.
            string ifcVer = settings.IfcVer;
            FormSettings form = new FormSettings(settings, diz);
            form.FormChiamante = this;
            if (form.ShowDialog() == DialogResult.OK)
            {
                // Settings are persisted only on OK, to the full path built in the constructor.
                ObjectSerializer.WriteXML(settings, pathSettings);

                // se la versione è stata cambiata ricreo il treeview azzerando anche la visualizzazione
                if (ifcVer != settings.IfcVer) InitializeTreeViewEL();
            }           
        }

        




        /// <summary>
        /// Image indices used across the form, by tree nodes, list rows, getImageIndex and the
        /// alignment menu entries, are positions in this list, so reordering its images changes
        /// those icons.
        /// </summary>
        private ImageList imgList;
        /// <summary>
        /// Category nodes are assigned in InitializeTreeViewEL and stay null when their category
        /// has no elements; the selection handlers identify categories by comparing against these
        /// fields.
        /// </summary>
        private TreeNode rootNode;
        private TreeNode trNode;
        private TreeNode obj3DsNode;
        private TreeNode cdsewerNode;
        private TreeNode culvertNode;
        private TreeNode netNode;
        private TreeNode dtmNode;
        private TreeNode p2dNode;
        private TreeNode p3dNode;
        private TreeNode pntNode;

        private IContainer components;
        private SplitContainer splitContainer1;
        private SplitContainer splitContainer2;
        private Button buttonBrowse;
        private TextBox tb_file;
        private Button buttonEsporta;
        private Button buttonCancel;
        private Button buttonHelp;
        private TreeView treeViewEL;
        private ListView listViewEL;
        private SplitContainer splitContainer3;
        private Button b_settings;
        /// <summary>
        /// Holds the two designer items, then, when alignments exist, a separator and one entry per
        /// alignment added by the constructor.
        /// </summary>
        private ContextMenuStrip cmsTree;
        private ToolStripMenuItem tsm_AddToExport;
        private ToolStripMenuItem tms_RemoveFromExport;

        /// <summary>
        /// Sets the export flag in the model for the whole selected category and mirrors it on the
        /// visible rows, which belong to that same category because AfterSelect built them from it.
        /// </summary>
        private void ManageExportChecks(bool enable)
        {
            var selItem = this.treeViewEL.SelectedNode;

            if (selItem == rootNode)
            {
                // The root case sets culverts, DTMs, OBJ3D, sewer, net, polyline and point
                // elements.
                ifcMgd.CULVERT_Elements.ForEach(t =>{t.IsToExport = enable;});
                ifcMgd.DTM_Elements.ForEach(t =>{t.IsToExport = enable;});
                ifcMgd.OBJ3D_Elements.ForEach(t =>{t.IsToExport = enable;});
                ifcMgd.SEWER_Elements.ForEach(t =>{t.IsToExport = enable;});
                ifcMgd.NET_elements.ForEach(t =>{t.IsToExport = enable;});
                ifcMgd.POLYLINE_elements.ForEach(t =>{t.IsToExport = enable;});
                ifcMgd.POINT_elements.ForEach(t =>{t.IsToExport = enable;});

                foreach (ListViewItem item in listViewEL.Items)
                    item.Checked = enable;
            }
            else if (selItem == dtmNode)
            {
                ifcMgd.DTM_Elements.ForEach(t => { t.IsToExport = enable; });
                foreach (ListViewItem item in listViewEL.Items)
                    item.Checked = enable;
            }
            else if (selItem == p2dNode)
            {
                ifcMgd.POLYLINE_elements.Where(t => t.Is2D).ToList().ForEach(u => {u.IsToExport = enable;});
                foreach (ListViewItem item in listViewEL.Items)
                    item.Checked = enable;
            }
            else if (selItem == p3dNode)
            {
                ifcMgd.POLYLINE_elements.Where(t => !t.Is2D).ToList().ForEach(u => { u.IsToExport = enable; });
                foreach (ListViewItem item in listViewEL.Items)
                    item.Checked = enable;
            }
            else if (selItem == pntNode)
            {
                ifcMgd.POINT_elements.ForEach(t => { t.IsToExport = enable; });
                foreach (ListViewItem item in listViewEL.Items)
                    item.Checked = enable;
            }
            else if (selItem == trNode)
            {
                ifcMgd.ALIGNMENT_elements.ForEach(t => { t.IsToExport = enable; });
                foreach (ListViewItem item in listViewEL.Items)
                    item.Checked = enable;
            }
            else if (selItem == cdsewerNode)
            {
                ifcMgd.SEWER_Elements.ForEach(t => { t.IsToExport = enable; });
                foreach (ListViewItem item in listViewEL.Items)
                    item.Checked = enable;
            }
            else if (selItem.Parent == cdsewerNode)
            {
                // A network child affects only elements whose NomeRete equals the node text, the
                // same set its list shows, so checking every row matches the model.
                ifcMgd.SEWER_Elements.ForEach(t => { 
                    if (t.NomeRete == selItem.Text) t.IsToExport = enable; 
                });
                foreach (ListViewItem item in listViewEL.Items)
                    item.Checked = enable;
            }
            else if (selItem == netNode)
            {
                ifcMgd.NET_elements.ForEach(t => { t.IsToExport = enable; });
                foreach (ListViewItem item in listViewEL.Items)
                    item.Checked = enable;
            }
            else if (selItem.Parent == netNode)
            {
                ifcMgd.NET_elements.ForEach(t => {
                    if (t.NomeRete == selItem.Text) t.IsToExport = enable;
                });
                foreach (ListViewItem item in listViewEL.Items)
                    item.Checked = enable;
            }
            else if (selItem == culvertNode)
            {
                ifcMgd.CULVERT_Elements.ForEach(t => { t.IsToExport = enable; });
                foreach (ListViewItem item in listViewEL.Items)
                    item.Checked = enable;
            }
            else   // CdObjectsManager.OBJ3D
            {
                // The remaining nodes are OBJ3D type nodes, whose Tag holds the int type code set
                // in InitializeTreeViewEL.
                int tipo = (int)selItem.Tag;
                ifcMgd.OBJ3D_Elements.Where(t => t.ObjType == tipo).ToList().ForEach(x => { x.IsToExport = enable; });
                foreach (ListViewItem item in listViewEL.Items)
                    item.Checked = enable;
            }


            // The alignment entries start at index 3, after the two designer items and the
            // separator, and their Checked follows the flag.
            if (cmsTree.Items.Count > 2)
            {
                for (int i = 3; i < cmsTree.Items.Count; i++)
                    ((ToolStripMenuItem)cmsTree.Items[i]).Checked = enable;
            }
               
        }

        private void tsm_AddToExport_Click(object sender, EventArgs e)
        {
            ManageExportChecks(true);
        }

        private void tms_RemoveFromExport_Click(object sender, EventArgs e)
        {
            ManageExportChecks(false);
        }

        private void buttonEsporta_Click(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Attiva gli elementi associati al Tracciato
        /// </summary>
        private void tsm_Add_Tracciato_Click(object sender, EventArgs e)
        {
            // The clicked entry's Tag holds the alignment element attached in the constructor.
            var name = ((ALIGNMENT_Single_Element)((ToolStripMenuItem)sender).Tag).Nome;

            // Only checks rows, never unchecks them, and only rows currently shown; the model
            // flags follow when LoadListViewEL_Data next runs.
            foreach (ListViewItem item in listViewEL.Items)
            {
                // Ciclo tutti gli oggetti e se associati a quel tracciato li seleziono
                if (item.Tag is OBJ3D_Single_Element objE)
                { if (objE.Handled_TR == name) item.Checked = true; }

                if (item.Tag is SEWER_Single_Element sewerE)
                { if (sewerE.Handled_TR == name) item.Checked = true; }

                if (item.Tag is CULVERT_Single_Element culvertE)
                { if (culvertE.Handled_TR == name) item.Checked = true; }
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components owns the context menu and image list, both created with it in
            // InitializeComponent, so disposing it releases them.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMain));
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.treeViewEL = new System.Windows.Forms.TreeView();
            this.cmsTree = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsm_AddToExport = new System.Windows.Forms.ToolStripMenuItem();
            this.tms_RemoveFromExport = new System.Windows.Forms.ToolStripMenuItem();
            this.imgList = new System.Windows.Forms.ImageList(this.components);
            this.splitContainer3 = new System.Windows.Forms.SplitContainer();
            this.listViewEL = new System.Windows.Forms.ListView();
            this.b_settings = new System.Windows.Forms.Button();
            this.buttonBrowse = new System.Windows.Forms.Button();
            this.tb_file = new System.Windows.Forms.TextBox();
            this.buttonEsporta = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonHelp = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.cmsTree.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer3)).BeginInit();
            this.splitContainer3.Panel1.SuspendLayout();
            this.splitContainer3.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splitContainer1.IsSplitterFixed = true;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.splitContainer2);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.b_settings);
            this.splitContainer1.Panel2.Controls.Add(this.buttonBrowse);
            this.splitContainer1.Panel2.Controls.Add(this.tb_file);
            this.splitContainer1.Panel2.Controls.Add(this.buttonEsporta);
            this.splitContainer1.Panel2.Controls.Add(this.buttonCancel);
            this.splitContainer1.Panel2.Controls.Add(this.buttonHelp);
            this.splitContainer1.Size = new System.Drawing.Size(734, 411);
            this.splitContainer1.SplitterDistance = 338;
            this.splitContainer1.TabIndex = 0;
            // 
            // splitContainer2
            // 
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.Location = new System.Drawing.Point(0, 0);
            this.splitContainer2.Name = "splitContainer2";
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.treeViewEL);
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this.splitContainer3);
            this.splitContainer2.Size = new System.Drawing.Size(734, 338);
            this.splitContainer2.SplitterDistance = 266;
            this.splitContainer2.TabIndex = 0;
            // 
            // treeViewEL
            // 
            this.treeViewEL.ContextMenuStrip = this.cmsTree;
            this.treeViewEL.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeViewEL.ImageIndex = 0;
            this.treeViewEL.ImageList = this.imgList;
            this.treeViewEL.Location = new System.Drawing.Point(0, 0);
            this.treeViewEL.Name = "treeViewEL";
            this.treeViewEL.SelectedImageIndex = 0;
            this.treeViewEL.Size = new System.Drawing.Size(266, 338);
            this.treeViewEL.TabIndex = 0;
            this.treeViewEL.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(this.treeViewEL_BeforeSelect);
            this.treeViewEL.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeViewEL_AfterSelect);
            // 
            // cmsTree
            // 
            this.cmsTree.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsm_AddToExport,
            this.tms_RemoveFromExport});
            this.cmsTree.Name = "cmsTree";
            this.cmsTree.Size = new System.Drawing.Size(168, 48);
            // 
            // tsm_AddToExport
            // 
            this.tsm_AddToExport.Image = global::CDIFCApp.Properties.Resources.plus;
            this.tsm_AddToExport.Name = "tsm_AddToExport";
            this.tsm_AddToExport.Size = new System.Drawing.Size(167, 22);
            this.tsm_AddToExport.Text = "Seleziona Tutto";
            this.tsm_AddToExport.Click += new System.EventHandler(this.tsm_AddToExport_Click);
            // 
            // tms_RemoveFromExport
            // 
            this.tms_RemoveFromExport.Image = global::CDIFCApp.Properties.Resources.minus;
            this.tms_RemoveFromExport.Name = "tms_RemoveFromExport";
            this.tms_RemoveFromExport.Size = new System.Drawing.Size(167, 22);
            this.tms_RemoveFromExport.Text = "Deseleziona Tutto";
            this.tms_RemoveFromExport.Click += new System.EventHandler(this.tms_RemoveFromExport_Click);
            // 
            // imgList
            // 
            this.imgList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgList.ImageStream")));
            this.imgList.TransparentColor = System.Drawing.Color.Transparent;
            this.imgList.Images.SetKeyName(0, "model.png");
            this.imgList.Images.SetKeyName(1, "obj3d16.png");
            this.imgList.Images.SetKeyName(2, "SEWER.bmp");
            this.imgList.Images.SetKeyName(3, "CULVERT.bmp");
            this.imgList.Images.SetKeyName(4, "DTM.BMP");
            this.imgList.Images.SetKeyName(5, "duct16.png");
            this.imgList.Images.SetKeyName(6, "manhole16.png");
            this.imgList.Images.SetKeyName(7, "pipe16.png");
            this.imgList.Images.SetKeyName(8, "terrain16.png");
            this.imgList.Images.SetKeyName(9, "footing16.png");
            this.imgList.Images.SetKeyName(10, "gutter16.png");
            this.imgList.Images.SetKeyName(11, "pile16.png");
            this.imgList.Images.SetKeyName(12, "roadLayers16.png");
            this.imgList.Images.SetKeyName(13, "wall16.png");
            this.imgList.Images.SetKeyName(14, "polyline2D_16.png");
            this.imgList.Images.SetKeyName(15, "polyline3D_16.png");
            this.imgList.Images.SetKeyName(16, "points16.png");
            this.imgList.Images.SetKeyName(17, "tracciato.png");
            this.imgList.Images.SetKeyName(18, "beam16.png");
            this.imgList.Images.SetKeyName(19, "slab16.png");
            this.imgList.Images.SetKeyName(20, "plate16.png");
            this.imgList.Images.SetKeyName(21, "column16.png");
            this.imgList.Images.SetKeyName(22, "ballast.png");
            this.imgList.Images.SetKeyName(23, "bearing.png");
            this.imgList.Images.SetKeyName(24, "deck.png");
            this.imgList.Images.SetKeyName(25, "railing.png");
            this.imgList.Images.SetKeyName(26, "sleepers.png");
            this.imgList.Images.SetKeyName(27, "Tendon.png");
            this.imgList.Images.SetKeyName(28, "track.png");
            this.imgList.Images.SetKeyName(29, "TendonAnchor.png");
            this.imgList.Images.SetKeyName(30, "cable16.png");
            this.imgList.Images.SetKeyName(31, "cableFitting16.png");
            this.imgList.Images.SetKeyName(32, "carrier16.png");
            this.imgList.Images.SetKeyName(33, "carrierFitting.png");
            this.imgList.Images.SetKeyName(34, "pipeFitting16.png");
            this.imgList.Images.SetKeyName(35, "net16.png");
            // 
            // splitContainer3
            // 
            this.splitContainer3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer3.Location = new System.Drawing.Point(0, 0);
            this.splitContainer3.Name = "splitContainer3";
            this.splitContainer3.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer3.Panel1
            // 
            this.splitContainer3.Panel1.Controls.Add(this.listViewEL);
            this.splitContainer3.Size = new System.Drawing.Size(464, 338);
            this.splitContainer3.SplitterDistance = 280;
            this.splitContainer3.TabIndex = 1;
            // 
            // listViewEL
            // 
            this.listViewEL.CheckBoxes = true;
            this.listViewEL.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listViewEL.FullRowSelect = true;
            this.listViewEL.HideSelection = false;
            this.listViewEL.Location = new System.Drawing.Point(0, 0);
            this.listViewEL.Name = "listViewEL";
            this.listViewEL.Size = new System.Drawing.Size(464, 280);
            this.listViewEL.SmallImageList = this.imgList;
            this.listViewEL.TabIndex = 0;
            this.listViewEL.UseCompatibleStateImageBehavior = false;
            this.listViewEL.View = System.Windows.Forms.View.Details;
            this.listViewEL.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listViewEL_ColumnClick);
            // 
            // b_settings
            // 
            this.b_settings.Image = ((System.Drawing.Image)(resources.GetObject("b_settings.Image")));
            this.b_settings.Location = new System.Drawing.Point(3, 37);
            this.b_settings.Name = "b_settings";
            this.b_settings.Size = new System.Drawing.Size(95, 25);
            this.b_settings.TabIndex = 3;
            this.b_settings.Text = "Impostazioni";
            this.b_settings.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.b_settings.UseVisualStyleBackColor = true;
            this.b_settings.Click += new System.EventHandler(this.b_settings_Click);
            // 
            // buttonBrowse
            // 
            this.buttonBrowse.Image = ((System.Drawing.Image)(resources.GetObject("buttonBrowse.Image")));
            this.buttonBrowse.Location = new System.Drawing.Point(3, 7);
            this.buttonBrowse.Name = "buttonBrowse";
            this.buttonBrowse.Size = new System.Drawing.Size(95, 25);
            this.buttonBrowse.TabIndex = 2;
            this.buttonBrowse.Text = "IFC ...";
            this.buttonBrowse.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.buttonBrowse.UseVisualStyleBackColor = true;
            this.buttonBrowse.Click += new System.EventHandler(this.buttonBrowse_Click);
            // 
            // tb_file
            // 
            this.tb_file.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_file.Location = new System.Drawing.Point(104, 10);
            this.tb_file.Name = "tb_file";
            this.tb_file.ReadOnly = true;
            this.tb_file.Size = new System.Drawing.Size(627, 20);
            this.tb_file.TabIndex = 1;
            // 
            // buttonEsporta
            // 
            this.buttonEsporta.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonEsporta.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonEsporta.Image = ((System.Drawing.Image)(resources.GetObject("buttonEsporta.Image")));
            this.buttonEsporta.Location = new System.Drawing.Point(511, 37);
            this.buttonEsporta.Name = "buttonEsporta";
            this.buttonEsporta.Size = new System.Drawing.Size(86, 25);
            this.buttonEsporta.TabIndex = 0;
            this.buttonEsporta.Text = "Esporta";
            this.buttonEsporta.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.buttonEsporta.UseVisualStyleBackColor = true;
            this.buttonEsporta.Click += new System.EventHandler(this.buttonEsporta_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(603, 37);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(61, 25);
            this.buttonCancel.TabIndex = 0;
            this.buttonCancel.Text = "Annulla";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // buttonHelp
            // 
            this.buttonHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonHelp.Location = new System.Drawing.Point(670, 37);
            this.buttonHelp.Name = "buttonHelp";
            this.buttonHelp.Size = new System.Drawing.Size(61, 25);
            this.buttonHelp.TabIndex = 0;
            this.buttonHelp.Text = "?";
            this.buttonHelp.UseVisualStyleBackColor = true;
            this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
            // 
            // FormMain
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(734, 411);
            this.Controls.Add(this.splitContainer1);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FormMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Esportazione IFC";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormMain_FormClosing);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
            this.splitContainer2.ResumeLayout(false);
            this.cmsTree.ResumeLayout(false);
            this.splitContainer3.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer3)).EndInit();
            this.splitContainer3.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
