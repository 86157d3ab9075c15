/*
 * Dockable panel that shows chart procedure groups as a three-level tree: a translated root, one
 * node per group, and under each group one node per visible procedure. Each node carries a
 * TreeNodeTagData tag, and each procedure tag also lists tags for its series. The list of groups
 * is kept alongside the root's children, and removals use the same index in both, so the two must
 * stay in the same order. Dragging a node starts a copy drag that carries the node itself, and
 * double-clicking a procedure node raises OnProcDoubleClick.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Quatania.CDChartElements;
using Quatania.CDTranslatorMgd;

namespace Quatania.CDStyle
{
    public partial class FormProceduresTree : FormDockBase
    {
        /// <summary>
        /// Holds the added groups in insertion order; the removal methods index it in step with the
        /// root node's children.
        /// </summary>
        private List<IChartProcedureGroup> _chartProcedureGroups = new List<IChartProcedureGroup>();

        private IDizionarioMgd _diz = IDizionarioFactoryMgd.getFactory().getDizionario("CDStyleControl.dll");

        public delegate void ProcDoubleClick(TreeNode node);
        public event ProcDoubleClick OnProcDoubleClick;

        /// <summary>
        /// The root node is created here, and every later method that reads Nodes[0] depends on it
        /// existing.
        /// </summary>
        public FormProceduresTree()
        {
            InitializeComponent();
            InitializeForDesigner();
            treeViewProcedures.Nodes.Add(_diz.TrMsg("Procedure"));
            Text = _diz.TrMsg(Text);
        }

        /// <summary>
        /// The group is stored even when a node with its GroupName key already exists; only a new
        /// key builds a subtree. The node text falls back to Name when GroupName is empty, and
        /// "Scenario Corrente" is the only label that is translated.
        /// </summary>
        public void Add(IChartProcedureGroup group)
        {
            _chartProcedureGroups.Add(group);

            var root = treeViewProcedures.Nodes[0];
            if (root.Nodes.IndexOfKey(group.GroupName) == -1)
            {
                var groupName = group.GroupName == "" ? group.Name : group.GroupName;
                if (groupName == "Scenario Corrente")
                    groupName = _diz.TrMsg(groupName);
                var node = root.Nodes.Add(group.GroupName, groupName);
                node.Tag = new TreeNodeTagData("Gruppo", group.GroupName, "", "", group.GroupName);
                node.Checked = true;
                node.ToolTipText = group.Name; 

                foreach (IChartProcedure proc in group.Procedures)
                {
                    // Procedures of type CDInvisible get no node.
                    if (proc.ChartType == CDChartType.CDInvisible) continue;
                    var childNode = node.Nodes.Add(proc.Name);
                    childNode.Tag = new TreeNodeTagData("Procedura", proc.Name, "", "", group.GroupName);
                    childNode.ToolTipText = proc.Description;
                    childNode.Checked = true;
                    // A procedure is shown in bold when any of its series has at least one
                    // element; the scan stops at the first such series.
                    bool pieno = false;
                    int totsub = proc.Count();
                    for(int i=0; i<totsub;i++)
                    {
                        if (proc[i].Count() > 0)
                        {
                            pieno = true;
                            break;
                        }
                    }
                    if(pieno)
                        childNode.NodeFont = new Font(Font, FontStyle.Bold);
                    // Takes every other series, at indices 0, 2, 4 and so on; with five series,
                    // tags are made for indices 0, 2 and 4.
                    for (int i = 0; i < proc.Count(); i = i +2 )
                    {
                        TreeNodeTagData tagData = new TreeNodeTagData("Serie", proc.Name, proc[i].Name, proc[i].Code, group.GroupName);
                        ((TreeNodeTagData)childNode.Tag).SerieTags.Add(tagData);
                    }
                }
            }

            // Expands the whole tree after every add, including when no new node was built.
            treeViewProcedures.ExpandAll();
        }

        /// <summary>
        /// Matches on the displayed text and uses the match's position among the root's children as
        /// the index into the group list.
        /// </summary>
        public void RemoveProcedureGroup(string name)
        {
            int i = 0;
            foreach (TreeNode node in treeViewProcedures.Nodes[0].Nodes)
            {
                if (node.Text == name)
                {
                    treeViewProcedures.Nodes.Remove(node);
                    _chartProcedureGroups.RemoveAt(i);
                    return;
                }
                i++;
            }
        }

        /// <summary>
        /// Looks the group up by node key, which is its GroupName, and does nothing when no node
        /// has that key.
        /// </summary>
        public void Replace(string name, IChartProcedureGroup group)
        {
            var root = treeViewProcedures.Nodes[0];
            var i = root.Nodes.IndexOfKey(name);
            if (i != -1)
            {
                root.Nodes.RemoveAt(i);
                _chartProcedureGroups.RemoveAt(i);
                Add(group);
                _chartProcedureGroups.Add(group);
            }
        }

        /// <summary>
        /// The new root gets the translated text as both its key and its label.
        /// </summary>
        public void ClearProcedures()
        {
            _chartProcedureGroups.Clear();
            treeViewProcedures.Nodes.Clear();
            treeViewProcedures.Nodes.Add(_diz.TrMsg("Procedure"), _diz.TrMsg("Procedure"));
        }

        private void treeViewProcedures_ItemDrag(object sender, ItemDragEventArgs e)
        {
            DoDragDrop(e.Item, DragDropEffects.Copy);
        }

        /// <summary>
        /// Level 2 is a procedure node, which sits under a group under the root; a selected root or
        /// group node is ignored.
        /// </summary>
        private void treeViewProcedures_DoubleClick(object sender, EventArgs e)
        {
            var node = treeViewProcedures.SelectedNode;
            if (OnProcDoubleClick != null && node != null && node.Level == 2)
                OnProcDoubleClick(node);
        }
    }
}
