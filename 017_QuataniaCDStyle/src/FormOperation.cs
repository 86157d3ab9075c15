/*
 * Dialog that combines several series of one procedure through a chosen operation into a new named
 * series. The constructor lists the procedure's series names as checkboxes and offers only the
 * operations allowed by a bit mask. The combo box selection sets OpSelected, and OK stays disabled
 * until at least two series are checked and a name is typed. Clicking OK copies the name to
 * SerieName and appends the checked series objects to Series, which the caller reads after the
 * dialog closes.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Quatania.CDChartElements;
using Quatania.CDTranslatorMgd;

namespace Quatania.CDStyle
{
    public partial class FormOperation : Form
    {
        private IChartProcedure _proc;
        /// <summary>
        /// LogicAnd remains the value when the parameterless constructor is used, since that
        /// constructor fills no combo box.
        /// </summary>
        private EnumOperation _opSelected = EnumOperation.LogicAnd;
        private string _serieName = "";

        /// <summary>
        /// Only buttonOk_Click fills this list, and it appends, so a list assigned through the
        /// setter keeps its earlier items.
        /// </summary>
        private List<IChartSerie> _series = new List<IChartSerie>();

        private IDizionarioMgd _diz = IDizionarioFactoryMgd.getFactory().getDizionario("CDStyleControl.dll");

        public EnumOperation OpSelected
        {
            get { return _opSelected; }
            set { _opSelected = value; }
        }

        public string SerieName
        {
            get { return _serieName; }
            set { _serieName = value; }
        }

        public List<IChartSerie> Series
        {
            get { return _series; }
            set { _series = value; }
        }

        private void Translate()
        {
            Text = _diz.TrMsg(Text);
            buttonCancel.Text = _diz.TrMsg(buttonCancel.Text);
            buttonOk.Text = _diz.TrMsg(buttonOk.Text);
            labelOperation.Text = _diz.TrMsg(labelOperation.Text);
            labelSerie.Text = _diz.TrMsg(labelSerie.Text);
            labelSerieName.Text = _diz.TrMsg(labelSerieName.Text);
        }

        public FormOperation()
        {
            InitializeComponent();
            Translate();
            _series = new List<IChartSerie>();
        }

        /// <summary>
        /// operation is a bit mask: 1 offers "And Logico", 2 offers "Limite inferiore" and 4 offers
        /// "Limite superiore". For example, 6 offers the two limits and preselects the lower one.
        /// At least one bit must be set, because index 0 is selected at the end, and that selection
        /// fires comboBoxOperation_SelectedIndexChanged, which sets _opSelected.
        /// </summary>
        public FormOperation(IChartProcedure proc, int operation)
        {
            InitializeComponent();
            Translate();
            _proc = proc;
            for (int i = 0; i < proc.Count(); i++)
                checkedListBoxSerie.Items.Add(proc[i].Name);
            if ((operation & 1) == 1)
                comboBoxOperation.Items.Add(_diz.TrMsg("And Logico"));
            if ((operation & 2) == 2)
                comboBoxOperation.Items.Add(_diz.TrMsg("Limite inferiore"));
            if ((operation & 4) == 4)
                comboBoxOperation.Items.Add(_diz.TrMsg("Limite superiore"));
            comboBoxOperation.SelectedIndex = 0;
        }

        /// <summary>
        /// ItemCheck fires before the item's state changes, so the count of checked items is
        /// corrected by the change in progress. With two checked and a third being checked, tot
        /// goes from 2 to 3; with two checked and one being cleared, it goes from 2 to 1, which
        /// disables OK. CheckState value 0 is Unchecked.
        /// </summary>
        private void checkedListBoxSerie_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            var tot = 0;
            for (var i = 0; i < checkedListBoxSerie.Items.Count; i++)
            {
                if (checkedListBoxSerie.GetItemCheckState(i) == CheckState.Checked)
                    tot++;
            }
            if (e.CurrentValue == 0 || e.CurrentValue == CheckState.Indeterminate)
            {
                if (e.NewValue == CheckState.Checked)
                    tot++;
            }
            else if (e.NewValue != CheckState.Checked)
            {
                tot--;
            }
            buttonOk.Enabled = tot > 1 && textBoxSerieName.Text != "";
        }

        /// <summary>
        /// Compares the selected text with the translated labels, so it must use the same
        /// dictionary strings the constructor added. A text that matches none of them leaves
        /// _opSelected unchanged.
        /// </summary>
        private void comboBoxOperation_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if ((string)comboBoxOperation.SelectedItem == _diz.TrMsg("And Logico"))
            {
                _opSelected = EnumOperation.LogicAnd;
            }
            else if ((string)comboBoxOperation.SelectedItem == _diz.TrMsg("Limite inferiore"))
            {
                _opSelected = EnumOperation.LowerLimit;
            }
            else if ((string)comboBoxOperation.SelectedItem == _diz.TrMsg("Limite superiore"))
            {
                _opSelected = EnumOperation.UpperLimit;
            }
        }

        /// <summary>
        /// Runs before the dialog closes with OK. Each checked name is compared with every series
        /// of the procedure, so every series carrying that name is added.
        /// </summary>
        private void buttonOk_Click(object sender, System.EventArgs e)
        {
            _serieName = textBoxSerieName.Text;
            foreach (string s in checkedListBoxSerie.CheckedItems)
            {
                for (int i = 0; i < _proc.Count(); i++)
                {
                    if (_proc[i].Name == s)
                        _series.Add(_proc[i]);
                }
            }
        }

        /// <summary>
        /// Can read CheckedItems directly, because here that collection is already current, unlike
        /// inside the ItemCheck handler.
        /// </summary>
        private void textBoxSerieName_TextChanged(object sender, System.EventArgs e)
        {
            buttonOk.Enabled = checkedListBoxSerie.CheckedItems.Count > 1 && textBoxSerieName.Text != "";
        }
    }
}
