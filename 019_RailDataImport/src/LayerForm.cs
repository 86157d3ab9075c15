/*
 * Modal dialog for picking one layer of the drawing. The constructor lays out a sorted list, OK
 * and Cancel, then fills the list once with the names that FindLayerNamesByNamePrefix returns for
 * an empty prefix. OK or a double-click stores the selected name and closes with DialogResult.OK.
 * Cancel closes without touching Selected_layer, which stays "". The caller reads Selected_layer
 * after ShowDialog.
 */
using System;
using System.Windows.Forms;
using Quatania.CADFactoryMgd;
using Quatania.CADInterfaceMgd;
using Quatania.CDTranslatorMgd;

namespace RailDataImport
{
    /// <summary>
    /// Scelta di uno dei layer del disegno per un piano quotato.
    /// </summary>
    public class LayerForm : Form
    {
        private IDizionarioMgd _diz = IDizionarioFactoryMgd.getFactory().getDizionario("RailDataImport.dll");
        private ListBox listBox_layer = new ListBox();
        private Button button_ok = new Button();
        private Button button_canc = new Button();

        private string _selected_layer = "";
        public string Selected_layer
        {
            get { return _selected_layer; }
        }

        public LayerForm()
        {
            Text = _diz.TrMsg("Seleziona layer");
            ClientSize = new System.Drawing.Size(260, 300);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;

            listBox_layer.Name = "listBox_layer";
            listBox_layer.SetBounds(12, 12, 236, 238);
            listBox_layer.Sorted = true;
            // Double-click goes through the OK handler, so a double-click with nothing selected
            // leaves the dialog open.
            listBox_layer.DoubleClick += button_ok_Click;

            button_ok.Name = "button_ok";
            button_ok.Text = _diz.TrMsg("Ok");
            button_ok.SetBounds(60, 262, 66, 27);
            button_ok.Click += button_ok_Click;

            button_canc.Name = "button_canc";
            button_canc.Text = _diz.TrMsg("Annulla");
            button_canc.SetBounds(134, 262, 66, 27);
            // A button's DialogResult closes the modal form without needing a handler.
            button_canc.DialogResult = DialogResult.Cancel;

            Controls.Add(listBox_layer);
            Controls.Add(button_ok);
            Controls.Add(button_canc);
            AcceptButton = button_ok;
            CancelButton = button_canc;

            CADDatoArrayMgd layers = new CADDatoArrayMgd();
            CADFactory.GetTableUtils().FindLayerNamesByNamePrefix("", layers);
            foreach (CADDatoArrayMgd.CADDato layer in layers)
                listBox_layer.Items.Add(layer.GetStringa());
        }

        private void button_ok_Click(object sender, EventArgs e)
        {
            // With no selection the dialog stays open and the previous value is kept.
            if (listBox_layer.SelectedItem == null)
                return;
            _selected_layer = (string)listBox_layer.SelectedItem;
            // Setting DialogResult on a modal form closes it.
            DialogResult = DialogResult.OK;
        }
    }
}
