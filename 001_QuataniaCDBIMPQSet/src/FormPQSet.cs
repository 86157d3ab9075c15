/*
 * Lets the user view and edit the property sets and quantity sets that a PQ_Manager keeps per IFC
 * class. The left side is a tree of sets and the right side is a grid of the selected set's
 * entries. LoadTreeView builds the tree from pqManager.Psets and Qsets, and AfterSelect copies the
 * chosen set into the grid. BeforeSelect copies the grid back into that set just before the
 * selection moves, so edits reach a set only when another node is selected or the form closes with
 * OK. psList and qsList are the manager's own lists for the current class, so sets added, removed
 * or edited here change the manager directly. In manage mode (OnlyManage) the object type comes
 * from a combo box and right-click menus handle user sets; otherwise the value column is shown for
 * entering values.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

using Quatania.ProjectManager;
using Quatania.CDTranslatorMgd;
using Quatania.CDBIM_Objects;

namespace Quatania.CDBIM_PQ_Set
{
  public partial class FormPQSet : Form
  {
    /// <summary>
    /// Fixed culture for the N3 formatting and parsing of quantities, so the decimal point does not
    /// follow the user's locale.
    /// </summary>
    CultureInfo ci = new CultureInfo("en-US");
    PQ_Manager pqManager; 
    IDizionarioMgd diz;
    /// <summary>
    /// "CDBIMPQSET" selects the assign/edit title and help topic; any other command selects the
    /// manage ones.
    /// </summary>
    string cmd = "";

    /// <summary>
    /// Rebuilt by every LoadTreeView; handlers compare a node or its Parent against these
    /// references to tell what kind of set it holds.
    /// </summary>
    TreeNode rootNode;
    TreeNode psetNode;
    TreeNode qsetNode;
    TreeNode customPsetNode;
    TreeNode customQsetNode;
    /// <summary>
    /// The same list objects stored in pqManager.Psets and Qsets for the current IFC class, so
    /// changes through them change the manager.
    /// </summary>
    List<PropertySet> psList;
    List<QuantitySet> qsList;

    public FormPQSet( PQ_Manager _pqManager, IDizionarioMgd _diz, string command )
    {
      InitializeComponent();

      pqManager = _pqManager;
      diz       = _diz;
      cmd = command;

      // The designer texts act as keys for the dictionary's translation.
      Text = diz.TrMsg( Text );
      l_IfcObj.Text        = diz.TrMsg( l_IfcObj.Text );
      b_cancel.Text        = diz.TrMsg( b_cancel.Text );

      if( command == "CDBIMPQSET" )
      {
        this.Text = diz.TrMsg( "Assegna/Edita Proprietà e Quantità" );
      }
      else
      {
        this.Text = diz.TrMsg( "Gestione Proprietà e Quantità" );
      }

      // The object-type combo is shown only in manage mode; otherwise the type stays as
      // pqManager.ObjType was set by the caller.
      splitContainer3.Panel1Collapsed = !pqManager.OnlyManage;
      cb_IfcObj.DisplayMember = "Value";
      cb_IfcObj.ValueMember   = "Key";
      // Key is the value and Value the display text; cb_IfcObj_SelectedIndexChanged casts the
      // selected Key to int.
      cb_IfcObj.DataSource = new BindingSource( CdObjectsManager.ObjectsNames, null );
      // The tree has no menu until a right click in manage mode picks one in
      // tvPQset_NodeMouseClick.
      tvPQset.ContextMenuStrip = null;
      dgvData.ContextMenuStrip = cmsDGV;

      // The tree is loaded before the grid columns exist. This works because LoadTreeView selects
      // only the root, for which AfterSelect just clears rows.
      this.LoadTreeView();

      // Column order is fixed: 0 name, 1 type, 2 value, 3 unit. The handlers below address cells
      // by these indexes.
      dgvData.Columns.Add( "tag"  , diz.TrMsg( "Dato"   ) );
      dgvData.Columns.Add( "type" , diz.TrMsg( "Tipo"   ) );
      dgvData.Columns.Add( "value", diz.TrMsg( "Valore" ) );
      dgvData.Columns.Add( "unit" , diz.TrMsg( "Unità" ) );
      // In manage mode the value column is hidden and the type column takes the spare width.
      if( pqManager.OnlyManage )
      {
        dgvData.Columns[2].Visible = false;
      }
      dgvData.Columns[0].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
      if( !pqManager.OnlyManage )
      {
        dgvData.Columns[1].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
        dgvData.Columns[2].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
        dgvData.Columns[3].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
      }
      else
      {
        dgvData.Columns[1].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
        dgvData.Columns[2].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
        dgvData.Columns[3].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
      }
    }

    /// <summary>
    /// Rebuilds the tree for pqManager.ObjType. It creates a root named "object (IfcClass)", four
    /// group nodes, and one child per set whose Tag holds the set object, filed under the standard
    /// or user group by IsCustom. Sets are looked up by IFC class, so object types sharing a class
    /// share the same lists.
    /// </summary>
    private void LoadTreeView()
    {
      this.tvPQset.Nodes.Clear();

      // Type 0 leaves the tree and the grid empty.
      if( pqManager.ObjType == 0 )
      {
        this.dgvData.Rows.Clear();
        return;
      }

      string objName  = CdObjectsManager.GetObjectName( pqManager.ObjType );
      string objClass = CdObjectsManager.GetObjectIfcClass( pqManager.ObjType );
      string rootName = objName + " (" + objClass + ")";

      rootNode = this.tvPQset.Nodes.Insert( 0, rootName, rootName );
      // The keys name the group nodes, but the rest of the code tells them apart by reference.
      psetNode   = rootNode.Nodes.Insert( 0, "pset", "Property Sets" );
      qsetNode   = rootNode.Nodes.Insert( 1, "qset", "Quantity Sets" );
      customPsetNode = rootNode.Nodes.Insert( 2, "custompset", diz.TrMsg( "Property Set Utente" ) );
      customQsetNode = rootNode.Nodes.Insert( 3, "customqset", diz.TrMsg( "Quantity Set Utente" ) );

      psetNode.ForeColor = Color.MediumBlue;
      qsetNode.ForeColor = Color.MediumBlue;

      customPsetNode.ForeColor = Color.Blue;
      customQsetNode.ForeColor = Color.Blue;

      if( pqManager.Psets.ContainsKey( objClass ) )
      {
        psList = pqManager.Psets[objClass];

        psList.ForEach( t =>
        {
          if( !t.IsCustom )
          {
            TreeNode tn = psetNode.Nodes.Add( t.Name, t.Name );
            tn.Tag = t;
          }
          else
          {
            TreeNode tn = customPsetNode.Nodes.Add( t.Name, t.Name );
            tn.Tag = t;
          }
        } );
      }
      else
      {
        // A class with no catalogue file gets an empty list, so sets added for it are its own.
        psList = new List<PropertySet>();
        pqManager.Psets.Add( objClass, psList );
      }

      if( pqManager.Qsets.ContainsKey( objClass ) )
      {
        qsList = pqManager.Qsets[objClass];

        qsList.ForEach( t =>
        {
          if( !t.IsCustom )
          {
            TreeNode tn = qsetNode.Nodes.Add( t.Name, t.Name );
            tn.Tag = t;
          }
          else
          {
            TreeNode tn = customQsetNode.Nodes.Add( t.Name, t.Name );
            tn.Tag = t;
          }
        } );
      }
      else
      {
        qsList = new List<QuantitySet>();
        pqManager.Qsets.Add( objClass, qsList );
      }

      // Selecting the root fires AfterSelect, which clears the grid.
      this.tvPQset.SelectedNode = rootNode;
      this.tvPQset.ExpandAll();
    }

    /// <summary>
    /// Fills the grid from the selected set with one row per property or quantity, in the order of
    /// Properties or Quantities. BeforeSelect relies on that order when reading the rows back. Root
    /// and group nodes only clear the grid.
    /// </summary>
    private void tvPQset_AfterSelect( object sender, TreeViewEventArgs e )
    {
      if( e.Node == rootNode || e.Node.Parent == rootNode )
      {
        this.dgvData.Rows.Clear();
        return;
      }

      this.dgvData.Rows.Clear();
      PropertySet ps = null;
      QuantitySet qs = null;
      // Nodes under the two property groups carry PropertySet tags; every other set node carries a
      // QuantitySet.
      if( e.Node.Parent == psetNode || e.Node.Parent == customPsetNode )
      {
        ps = (PropertySet)e.Node.Tag;
      }
      else
      {
        qs = (QuantitySet)e.Node.Tag;
      }

      if( ps != null )
      {
        // Property sets have no unit, so column 3 is hidden.
        dgvData.RowCount = ps.Properties.Count;
        dgvData.Columns[3].Visible = false;
        for( int i = 0; i < ps.Properties.Count; i++ )
        {
          dgvData[0, i].Value = ps.Properties.ElementAt( i ).Key;
          dgvData[0, i].ReadOnly = true;
          dgvData[0, i].Style.BackColor = Color.LightGray;

          // The value cell's ValueType comes from the property's declared type, so the grid
          // converts typed input and raises DataError on text it cannot convert.
          Type type = PQ_Manager.GetPropertyType( ps.Properties.ElementAt( i ).Value );
          dgvData[1, i].Value = type.Name;
          dgvData[1, i].ReadOnly = true;
          dgvData[1, i].Style.BackColor = Color.LightGray;
          dgvData[2, i].ValueType = type;

          // Booleans get a combo with an empty choice plus True and False. The stored value is
          // cast to string, so bool values live in Values as the text "True" or "False".
          if( type == typeof(bool) )
          {
            DataGridViewComboBoxCell cmbCell = new DataGridViewComboBoxCell();
            cmbCell.Items.Add( "" );
            cmbCell.Items.Add( "True" );
            cmbCell.Items.Add( "False" );
            dgvData[2, i] = cmbCell;

            if( ps.Values.ContainsKey( (string)dgvData[0, i].Value ) )
            {
              if( ps.Values[(string)dgvData[0, i].Value] != null )
              {
                if( ps.Values[(string)dgvData[0, i].Value].Value != null )
                {
                  string val = (string)ps.Values[(string)dgvData[0, i].Value].Value;
                  dgvData[2, i].Value = val;
                }
              }
            }
          }
          else
          {
            if( ps.Values.ContainsKey( (string)dgvData[0, i].Value ) )
            {
              object val = ps.Values[(string)dgvData[0, i].Value].Value;
              if( val != null )
              {
                dgvData[2, i].Value = val;
              }
            }
          }
          // Values is read by position here, so its order must match Properties. A red name cell
          // is the extend marker, which BeforeSelect turns back into Extend and cms_Extend_Click
          // toggles.
          if( ps.Values.ElementAt( i ).Value.Extend )
          {
            dgvData[0, i].Style.BackColor = Color.Red;
          }
          else
          {
            dgvData[2, i].Style.BackColor = Color.White;
          }
        }
      }
      else
      {
        dgvData.Columns[3].Visible = true;
        dgvData.RowCount = qs.Quantities.Count;
        for( int i = 0; i < qs.Quantities.Count; i++ )
        {
          dgvData[0, i].Value = qs.Quantities.ElementAt( i ).Key;
          dgvData[0, i].ReadOnly = true;
          dgvData[0, i].Style.BackColor = Color.LightGray;

          // One value type, taken from the manager, serves every quantity.
          Type type = pqManager.GetQuantityType();
          // The Q_ prefix is removed, so a type such as Q_CD_LENGTH becomes CD_LENGTH. That text
          // drives the unit lookup and the comparisons below.
          dgvData[1, i].Value = qs.Quantities.ElementAt( i ).Value.Replace( "Q_", "" );
          dgvData[1, i].ReadOnly = true;
          dgvData[1, i].Style.BackColor = Color.LightGray;
          dgvData[2, i].ValueType = type;

          dgvData[3, i].ReadOnly = true;
          dgvData[3, i].Value = BIM_QUANTITY_UNITS.CDQuantityUnit.GetUnit( (string)dgvData[1, i].Value );
          dgvData[3, i].Style.BackColor = Color.LightGray;

          // A quantity missing from Values leaves its value cell empty.
          if( qs.Values.ContainsKey( (string)dgvData[0, i].Value ) )
          {
            var val = qs.Values[(string)dgvData[0, i].Value].Value;
            if( val != null )
            {
              // Doubles are rounded to three decimals by formatting with N3 and parsing back. For
              // example, 1234.56789 becomes "1,234.568" and then 1234.568, because the en-US parse
              // accepts the thousands comma.
              if( type == typeof( double ) )
              {
                string s = ((double)val).ToString( "N3", ci );
                // CD_LENGTH, CD_AREA and CD_VOLUME quantities show pqManager.Lung, Area or Volume,
                // whatever value is stored.
                if( (string)dgvData[1, i].Value == "CD_LENGTH" )
                {
                  s = pqManager.Lung.ToString( "N3", ci );
                }
                else if( (string)dgvData[1, i].Value == "CD_AREA" )
                {
                  s = pqManager.Area.ToString( "N3", ci );
                }
                else if( (string)dgvData[1, i].Value == "CD_VOLUME" )
                {
                  s = pqManager.Volume.ToString( "N3", ci );
                }
                dgvData[2, i].Value = Convert.ToDouble( s, ci );
              }
              else
              {
                dgvData[2, i].Value = val;
              }
            }
            else
            {
              // With no stored value, only those three types get a number; all others show an
              // empty cell.
              string s = "";
              if( (string)dgvData[1, i].Value == "CD_LENGTH" )
              {
                s = pqManager.Lung.ToString( "N3", ci );
              }
              else if( (string)dgvData[1, i].Value == "CD_AREA" )
              {
                s = pqManager.Area.ToString( "N3", ci );
              }
              else if( (string)dgvData[1, i].Value == "CD_VOLUME" )
              {
                s = pqManager.Volume.ToString( "N3", ci );
              }
              if( s != "" )
              {
                dgvData[2, i].Value = Convert.ToDouble( s, ci );
              }
              else
              {
                dgvData[2, i].Value = null;
              }
            }
          }
        }
      }
    }

    /// <summary>
    /// Returns true when any property value of any set in psList is marked Extend; quantity sets
    /// are not examined. The return only leaves the lambda for the current set, but res is never
    /// reset once it is true. A null psList gives false.
    /// </summary>
    internal bool IsMultiEntity()
    {
      bool res = false;
      psList?.ForEach( t =>
      {
        foreach( var key in t.Values.Keys )
        {
          if( t.Values[key].Extend )
          {
            res = true;
            return;
          }
        }
      } );
      return res;
    }

    /// <summary>
    /// Writes the grid back into the set still shown, which is tvPQset.SelectedNode until the
    /// selection moves. The set is found by node text in psList or qsList, and each row is matched
    /// to its Values entry by the name in column 0.
    /// </summary>
    private void tvPQset_BeforeSelect( object sender, TreeViewCancelEventArgs e )
    {
      TreeNode tn = this.tvPQset.SelectedNode;
      if( tn == null )
        return;

      if( tn == rootNode || tn.Parent == rootNode )
        return;

      if( tn.Parent == psetNode || tn.Parent == customPsetNode )
      {
        PropertySet ps = psList.FirstOrDefault( t => t.Name == tn.Text );
        if( ps == null )
          return;

        Dictionary<string, PropertyValue> values = ps.Values;
        // If Values does not hold one entry per declared property, nothing is written and the grid
        // edits are dropped.
        if( values == null || values.Count != ps.Properties.Count )
          return;

        for( int t = 0; t < dgvData.RowCount; t++ )
        {
          // Type, value and the red extend marker are copied for each row; a bool row stores the
          // combo's text.
          values[dgvData[0, t].Value.ToString()].Type = dgvData[2, t].ValueType;
          values[dgvData[0, t].Value.ToString()].Value = dgvData[2, t].Value;
          if( dgvData[0, t].Style.BackColor == Color.Red )
          {
            values[dgvData[0, t].Value.ToString()].Extend = true;
          }
          else
          {
            values[dgvData[0, t].Value.ToString()].Extend = false;
          }
        }
      }
      else if( tn.Parent == qsetNode || tn.Parent == customQsetNode )
      {
        QuantitySet qs = qsList.FirstOrDefault( t => t.Name == tn.Text );
        if( qs == null )
          return;

        Dictionary<string, QuantityValue> values = qs.Values;
        if( values == null || values.Count != qs.Quantities.Count )
          return;

        for( int t = 0; t < dgvData.RowCount; t++ )
        {
          // Quantities whose type contains CD_ store the PQ_Manager.CDQ marker instead of the
          // shown number, which AfterSelect took from pqManager.Lung, Area or Volume. The type is
          // read by row position from Quantities.
          if( !qs.Quantities.Values.ElementAt( t ).Contains( "CD_" ) )
          {
            values[dgvData[0, t].Value.ToString()].Value = dgvData[2, t].Value;
          }
          else
          {
            values[dgvData[0, t].Value.ToString()].Value = PQ_Manager.CDQ;
          }          
        }
      }      
    }

    private void dgvData_DataError( object sender, DataGridViewDataErrorEventArgs e )
    {
      MessageBox.Show( this, "Valore non valido!", "CIVIL Design" );
    }

    /// <summary>
    /// With OK, selecting the root fires BeforeSelect, which commits the grid of the set still
    /// shown. Cancel skips this step, but edits committed on earlier node changes are already in
    /// the manager's lists.
    /// </summary>
    private void FormPQSet_FormClosing( object sender, FormClosingEventArgs e )
    {
      if( this.DialogResult == DialogResult.OK )
      {
        this.tvPQset.SelectedNode = rootNode;
      }
    }

    /// <summary>
    /// Opens the add dialog for property sets when the custom property group is selected, and for
    /// quantity sets otherwise. The new set gets a node under the matching user group and is
    /// selected, so AfterSelect shows it.
    /// </summary>
    private void cmsTV_Aggiungi_Click( object sender, EventArgs e )
    {
      AddPQSetForm f = null;
      if( this.tvPQset.SelectedNode == customPsetNode )
      {
        f = new AddPQSetForm( psList, null, diz, null, null );
        if( f.ShowDialog() == DialogResult.OK )
        {
          PropertySet ps = f.GetPsAdded();
          TreeNode tn = customPsetNode.Nodes.Add( ps.Name, ps.Name );
          tn.Tag = ps;
          this.tvPQset.ExpandAll();
          this.tvPQset.SelectedNode = tn;
        }
      }
      else
      {
        f = new AddPQSetForm( null, qsList, diz, null, null );
        if( f.ShowDialog() == DialogResult.OK )
        {
          QuantitySet qs = f.GetQsAdded();
          TreeNode tn = customQsetNode.Nodes.Add( qs.Name, qs.Name );
          tn.Tag = qs;
          this.tvPQset.ExpandAll();
          this.tvPQset.SelectedNode = tn;
        }
      }
    }

    /// <summary>
    /// Deletes a user set after confirmation, from the shared list by name and from the tree. Nodes
    /// outside the two user groups are ignored. The root is then selected, which clears the grid.
    /// </summary>
    private void cmsTV_Elimina_Click( object sender, EventArgs e )
    {
      string name = this.tvPQset.SelectedNode.Text;
      if( this.tvPQset.SelectedNode.Parent == customPsetNode )
      {
        if( MessageBox.Show( this, diz.TrMsg( "Questa operazione comporta la cancellazione delle proprietà dagli oggetti del disegno!\nProcedere ugualmente?" ),
          "CIVIL Design", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation ) == System.Windows.Forms.DialogResult.No )
          return;

        var ps = psList.FirstOrDefault( t => t.Name == name );
        if( ps != null )
        {
          psList.Remove( ps );
        }
        this.tvPQset.SelectedNode.Remove();
        this.tvPQset.SelectedNode = rootNode;
      }
      else if( this.tvPQset.SelectedNode.Parent == customQsetNode )
      {
        if( MessageBox.Show( this, diz.TrMsg( "Questa operazione comporta la cancellazione delle quantità dagli oggetti del disegno!\nProcedere ugualmente" ),
          "CIVIL Design", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation ) == System.Windows.Forms.DialogResult.No )
          return;

        var qs = qsList.FirstOrDefault( t => t.Name == name );
        if( qs != null)
        {
          qsList.Remove( qs );
        }
        this.tvPQset.SelectedNode.Remove();
        this.tvPQset.SelectedNode = rootNode;
      }
    }

    /// <summary>
    /// Reopens the dialog on the selected user set, then redraws the grid from the edited set's
    /// definitions and gives the node the new name. Value cells are left empty here, and
    /// BeforeSelect stores whatever the grid holds when the selection next moves.
    /// </summary>
    private void cmsTV_Modifica_Click( object sender, EventArgs e )
    {
      AddPQSetForm f = null;
      if( this.tvPQset.SelectedNode.Parent == customPsetNode )
      {
        PropertySet ps = (PropertySet)this.tvPQset.SelectedNode.Tag;
        f = new AddPQSetForm( psList, null, diz, ps, null );
        if( f.ShowDialog() == DialogResult.OK )
        {
          dgvData.Rows.Clear();
          PropertySet ps1 = f.GetPsEdited();

          this.tvPQset.SelectedNode.Text = ps1.Name;

          int i = 0;
          dgvData.RowCount = ps1.Properties.Count;
          foreach( var prop in ps1.Properties )
          {
            dgvData[0, i].Value = prop.Key;
            dgvData[0, i].ReadOnly = true;
            dgvData[0, i].Style.BackColor = Color.LightGray;

            Type type = PQ_Manager.GetPropertyType( prop.Value );
            dgvData[1, i].Value = type.Name;
            dgvData[2, i].ValueType = type;
            dgvData[1, i].ReadOnly = true;
            dgvData[1, i].Style.BackColor = Color.LightGray;

            i++;
          }
        }
      }
      else if( this.tvPQset.SelectedNode.Parent == customQsetNode )
      {
        QuantitySet qs = (QuantitySet)this.tvPQset.SelectedNode.Tag;
        f = new AddPQSetForm( null, qsList, diz, null, qs );
        if( f.ShowDialog() == DialogResult.OK )
        {
          dgvData.Rows.Clear();
          QuantitySet qs1 = f.GetQsEdited();

          this.tvPQset.SelectedNode.Text = qs1.Name;
          int i = 0;
          dgvData.RowCount = qs1.Quantities.Count;
          foreach( var quan in qs1.Quantities )
          {
            dgvData[0, i].Value = quan.Key;
            dgvData[0, i].ReadOnly = true;
            dgvData[0, i].Style.BackColor = Color.LightGray;

            dgvData[1, i].Value = quan.Value.Replace( "Q_", "" );
            dgvData[2, i].ValueType = typeof(double);
            dgvData[1, i].ReadOnly = true;
            dgvData[1, i].Style.BackColor = Color.LightGray;

            dgvData[3, i].Value = BIM_QUANTITY_UNITS.CDQuantityUnit.GetUnit( (string)dgvData[1, i].Value );
            dgvData[3, i].ReadOnly = true;
            dgvData[3, i].Style.BackColor = Color.LightGray;
            i++;
          }
        }
      }
    }

    /// <summary>
    /// Shared Click handler for both cross-type menu items: sender tells copy from removal, and
    /// only removal asks for confirmation.
    /// </summary>
    private void cmsTV_ExtendPQset( object sender, EventArgs e )
    {
      if( sender == cmsTV_ExtendOtherObj )
      {
        CopyDeletePQsetOtherObj( true );
      }
      else if( sender == cmsTV_DeleteOtherObj )
      {
        if( MessageBox.Show( this, diz.TrMsg( "Questa operazione comporta la cancellazione delle proprietà dagli oggetti del disegno!\nProcedere ugualmente?" ),
          "CIVIL Design", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation ) == System.Windows.Forms.DialogResult.No )
          return;

        CopyDeletePQsetOtherObj( false );
      }
    }

    /// <summary>
    /// Copies the selected user set to the IFC classes of the object types the user picks, or
    /// removes the set with the same name from them. Types of the current class are not offered,
    /// since Psets and Qsets are keyed by class and those types already share its list. Type keys
    /// of 0 or less are also left out.
    /// </summary>
    private void CopyDeletePQsetOtherObj( bool copy )
    {
      var tn = this.tvPQset.SelectedNode;

      string typeClass = CdObjectsManager.GetObjectIfcClass( pqManager.ObjType );
      List<Tuple<bool, string>> listObjNames = new List<Tuple<bool, string>>();
      foreach( var obj in CdObjectsManager.ObjectsNames )
      {
        if( ( ( CdObjectsManager.GetObjectIfcClass( obj.Key ) != typeClass ) && ( obj.Key > 0 ) ) )
          listObjNames.Add( new Tuple<bool, string>( false, obj.Value ) );
      }
      FormSelectObjs f = new FormSelectObjs( listObjNames, diz );
      // Only entries whose Item1 is true are acted on after the dialog. Tuple is immutable, so a
      // selection can only appear as entries replaced in listObjNames.
      if( f.ShowDialog() == DialogResult.OK )
      {
        if( tn.Parent == customPsetNode )
        {
          var ps = psList.FirstOrDefault( t => t.Name == tn.Text );
          if( ps != null )
          {
            foreach( var objName in listObjNames )
            {
              if( objName.Item1 )
              {
                int typeObj = CdObjectsManager.GetObjectType( objName.Item2 );
                if( ( typeObj == pqManager.ObjType ) && !copy ) continue;
                string objClass = CdObjectsManager.GetObjectIfcClass( typeObj );
                // Classes with no entry in Psets are skipped, not created. Copying adds the same
                // PropertySet object, and only when no set of that name exists, so the target
                // shares later edits. Removing drops the first set with that name.
                if( pqManager.Psets.ContainsKey( objClass ) )
                {
                  var p = pqManager.Psets[objClass].FirstOrDefault( t => t.Name == ps.Name );
                  if( p == null && copy )
                  {
                    pqManager.Psets[objClass].Add( ps );
                  }
                  else if( p != null && !copy )
                  {
                    pqManager.Psets[objClass].Remove( p );
                  }
                }
              }
            }
          }
        }
        else if( tn.Parent == customQsetNode )
        {
          var qs = qsList.FirstOrDefault( t => t.Name == tn.Text );
          if( qs != null )
          {
            foreach( var objName in listObjNames )
            {
              if( objName.Item1 )
              {
                int typeObj = CdObjectsManager.GetObjectType( objName.Item2 );
                if( ( typeObj == pqManager.ObjType ) && !copy ) continue;
                string objClass = CdObjectsManager.GetObjectIfcClass( typeObj );
                if( pqManager.Qsets.ContainsKey( objClass ) )
                {
                  var p = pqManager.Qsets[objClass].FirstOrDefault( t => t.Name == qs.Name );
                  if( p == null && copy )
                  {
                    pqManager.Qsets[objClass].Add( qs );
                  }
                  else if( p != null && !copy )
                  {
                    pqManager.Qsets[objClass].Remove( p );
                  }
                }
              }
            }
          }
        }
      }
    }

    /// <summary>
    /// A right click picks the tree menu for the clicked node, in manage mode only. A user group
    /// offers New, a user set offers Delete, Edit and extend to other types, and any other node
    /// gets no menu.
    /// </summary>
    private void tvPQset_NodeMouseClick( object sender, TreeNodeMouseClickEventArgs e )
    {
      if( e.Button == MouseButtons.Right )
      {
        if( !pqManager.OnlyManage )
          return;

        if( e.Node == customPsetNode || e.Node == customQsetNode )
        {
          this.cmsTV_Aggiungi.Visible = true;
          this.cmsTV_Elimina.Visible = false;
          this.cmsTV_Modifica.Visible = false;
          this.cmsTV_ExtendOtherObj.Visible = false;
          this.toolStripSeparator1.Visible = false;
          this.tvPQset.ContextMenuStrip = this.cmsTV;
        }
        else if( e.Node.Parent == customPsetNode || e.Node.Parent == customQsetNode )
        {
          this.cmsTV_Aggiungi.Visible = false;
          this.cmsTV_Elimina.Visible = true;
          this.cmsTV_Modifica.Visible = true;
          this.cmsTV_ExtendOtherObj.Visible = true;
          this.toolStripSeparator1.Visible = true;
          this.tvPQset.ContextMenuStrip = this.cmsTV;
        }
        else
        {
          this.tvPQset.ContextMenuStrip = null;
        }
      }
    }

    /// <summary>
    /// In manage mode, a new object type sets pqManager.ObjType from the selected Key and rebuilds
    /// the tree.
    /// </summary>
    private void cb_IfcObj_SelectedIndexChanged( object sender, EventArgs e )
    {
      if( !pqManager.OnlyManage )
        return;

      var val = cb_IfcObj.SelectedValue;
      int type = (int)val;
      pqManager.ObjType = type;
      this.LoadTreeView();
    }

    private void dgvData_CellMouseDown( object sender, DataGridViewCellMouseEventArgs e )
    {
      if( e.Button != MouseButtons.Right )
      {
        dgvData.ContextMenuStrip = null;
        return;
      }

      // The extend menu appears only for a right click on the value column of a property set row,
      // not on its header. Column e.ColumnIndex - 2 is column 0, which carries the extend marker.
      if( e.ColumnIndex != 2 || e.RowIndex < 0 )
      {
        dgvData.ContextMenuStrip = null;
        return;
      }
      
      // Only property set rows get the extend menu, and its check mirrors whether the row's name
      // cell is red.
      if( tvPQset.SelectedNode.Parent == psetNode || tvPQset.SelectedNode.Parent == customPsetNode )
      {
        dgvData.ContextMenuStrip = cmsDGV;
        cms_Extend.Text = diz.TrMsg( "Estendi proprietà in uscita" );
        if( dgvData[e.ColumnIndex - 2, e.RowIndex].Style.BackColor != Color.Red )
        {
          cms_Extend.Checked = false;
        }
        else
        {
          cms_Extend.Checked = true;
        }
      }
    }

    /// <summary>
    /// CheckOnClick has already flipped Checked, so it holds the new state. Checking turns red the
    /// name cell of each selected cell's row whose value is not empty; for example, with rows 1 and
    /// 3 selected and row 3 blank, only row 1 is marked. Unchecking turns every selected row back
    /// to grey.
    /// </summary>
    private void cms_Extend_Click( object sender, EventArgs e )
    {
      if( this.cms_Extend.Checked )
      {
        for( int i = 0; i < dgvData.SelectedCells.Count; i++ )
        {
          if( dgvData.SelectedCells[i].Value != null && dgvData.SelectedCells[i].Value.ToString() != "" )
          {
            dgvData[0, dgvData.SelectedCells[i].RowIndex].Style.BackColor = Color.Red;
          }
        }
      }
      else
      {
        for( int i = 0; i < dgvData.SelectedCells.Count; i++ )
        {
          dgvData[0, dgvData.SelectedCells[i].RowIndex].Style.BackColor = Color.LightGray;
        }
      }
    }

    /// <summary>
    /// Outside manage mode the root is drawn bold, and assigning its text again makes the tree
    /// re-measure the node for the bold font.
    /// </summary>
    private void FormPQSet_Shown( object sender, EventArgs e )
    {
      if( !pqManager.OnlyManage )
      {
        Font f = new Font( tvPQset.Font, FontStyle.Bold );
        this.rootNode.NodeFont = f;
        this.rootNode.Text += string.Empty;
      }
    }

    /// <summary>
    /// Checks string-typed cells only. The texts pset and qset are refused, and so are True and
    /// False, which would match the text the bool combo stores. e.Cancel keeps the user in the
    /// cell.
    /// </summary>
    private void dgvData_CellValidating( object sender, DataGridViewCellValidatingEventArgs e )
    {
      if( dgvData[e.ColumnIndex, e.RowIndex].ValueType == typeof( string ) )
      {
        if( (string)(e.FormattedValue) == "pset" || (string)(e.FormattedValue) == "qset" )
        {
          MessageBox.Show( this, diz.TrMsg( "La stringa non può essere usata come valore.\nCambiare stringa." ), "CIVIL Design" );
          e.Cancel = true;
        }
        else if( (string)(e.FormattedValue) == "True" || (string)(e.FormattedValue) == "False" )
        {
          MessageBox.Show( this, diz.TrMsg( "La stringa non può essere usata come valore!\nCambiare stringa o impostare il campo come Booleano" ), "CIVIL Design" );
          e.Cancel = true;
        }
      }
    }

    /// <summary>
    /// Opens cdhelp.chm under the install path given by the project manager, at the topic for the
    /// current command; the topic name also passes through the dictionary.
    /// </summary>
    private void b_help_Click( object sender, EventArgs e )
    {
      string helpPath = CDProjectManager.Utils().GetCDPath() + @"help\cdhelp.chm";
      if( cmd == "CDBIMPQSET" )
      {
        Help.ShowHelp( this, helpPath, diz.TrMsg( @"Comando_Assegna_Modifica_Propriet_e_Quantit_cdbimpqset_.htm" ) );
      }
      else
      {
        Help.ShowHelp( this, helpPath, diz.TrMsg( @"Comando_Gestione_Propriet_e_Quantit_cdbimpqman_.htm" ) );
      }
    }
  }
}
