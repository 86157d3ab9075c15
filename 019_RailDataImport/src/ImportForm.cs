/*
 * Collects the settings for a CSV import (file path, a minimum value in mm and three layer names)
 * and hands them to the caller. Load fills the fields from saved application settings. Choosing a
 * file proposes layer names built from a line name that ImportMgr reads from that file. The layer
 * buttons open LayerForm for picking. Ok checks the number, saves the settings, and sets the
 * public properties and DialogResult.OK only when the file exists, so a caller should read those
 * properties only after ShowDialog returns OK.
 */
using System;
using System.Windows.Forms;
using System.IO;

namespace RailDataImport
{
    public partial class ImportForm : Form
    {
        public ImportForm()
        {
            InitializeComponent();
            // traduci le stringhe!
            traduciStringhe();
        }
        /// <summary>
        /// Uses each control's designer text as the dictionary key and replaces it with the
        /// translation, so it must run after InitializeComponent has created the controls and set
        /// their default text.
        /// </summary>
        private void traduciStringhe()
        {
            this.Text = _diz.TrMsg("Importa dati da carrello" );

            file_lab.Text = _diz.TrMsg(file_lab.Text);
            groupBox_elev.Text = _diz.TrMsg(groupBox_elev.Text);
            label_elev.Text = _diz.TrMsg(label_elev.Text);
            label_leftlayer.Text = _diz.TrMsg(label_leftlayer.Text);
            label_centerlayer.Text = _diz.TrMsg(label_centerlayer.Text);
            label_rightlayer.Text = _diz.TrMsg(label_rightlayer.Text);
            left_button_layer.Text = _diz.TrMsg(left_button_layer.Text);
            left_button_layer.Text = _diz.TrMsg(left_button_layer.Text);
            center_button_layer.Text = _diz.TrMsg(center_button_layer.Text);
            right_button_layer.Text = _diz.TrMsg(right_button_layer.Text);
            button_canc.Text = _diz.TrMsg(button_canc.Text);
            
            
        }
        
        private void button_sel_Click(object sender, EventArgs e)
        {
            
            openFileDialog1.Filter = "csv files (*.csv)|*.csv";
            // After Load this box holds the saved directory, so the dialog opens where the last
            // import came from.
            openFileDialog1.InitialDirectory = textBox_file.Text;
            openFileDialog1.Title = _diz.TrMsg("Seleziona il file da importare");

            // Only a confirmed pick changes the form; cancelling the picker leaves the path and
            // layer boxes as they were.
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                textBox_file.Text = openFileDialog1.FileName;

                ImportMgr mgr = new ImportMgr();
                string _line_name;

                // The line name from the chosen file becomes the prefix of all three layer names:
                // "L1" gives "L1LEFT", "L1CENTER" and "L1RIGHT". This overwrites any layer names
                // typed before the pick.
                mgr.GetLineName(openFileDialog1.FileName, out _line_name);
                
                textBox_leftlay.Text = _line_name + "LEFT";
                textBox_centerlay.Text = _line_name + "CENTER";
                textBox_rightlay.Text = _line_name + "RIGHT";
            
            }
            
        }
        private void button_canc_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Formats mindelta with the invariant culture, so the text reads back through the
        /// invariant TryParse in button_ok_Click.
        /// </summary>
        private void ImportForm_Load(object sender, EventArgs e)
        {
            textBox_file.Text = Properties.Settings.Default.curDir;
            textBox_leftlay.Text = Properties.Settings.Default.leftlayer;
            textBox_mincant.Text = Properties.Settings.Default.mindelta.ToString(System.Globalization.CultureInfo.InvariantCulture);
            textBox_centerlay.Text = Properties.Settings.Default.centerlayer;
            textBox_rightlay.Text = Properties.Settings.Default.rightlayer;
        }

        /// <summary>
        /// Settings are saved before the file check, so a missing file still keeps the edited
        /// values on disk and leaves the form open for correction.
        /// </summary>
        private void button_ok_Click(object sender, EventArgs e)
        {
            //salva le info dei layer
            Properties.Settings.Default.leftlayer = textBox_leftlay.Text;
            // Warns and stops on empty or non-numeric text before anything is saved to disk. The
            // invariant culture means "2.5" reads as 2.5 on any Windows locale, matching the format
            // written at load.
            double mindelta;
            if (!Double.TryParse(textBox_mincant.Text, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out mindelta))
            {
                MessageBox.Show(_diz.TrMsg("Valore minimo non valido"), _diz.TrMsg("Attenzione"));
                return;
            }
            Properties.Settings.Default.mindelta = mindelta;
            Properties.Settings.Default.centerlayer = textBox_centerlay.Text;
            Properties.Settings.Default.rightlayer = textBox_rightlay.Text;
            Properties.Settings.Default.Save(); //salva nel disco

            if (File.Exists(textBox_file.Text))
            {

                // Stores only the folder, e.g. "C:\data\run.csv" gives "C:\data", which
                // button_sel_Click then uses as the picker's starting directory.
                Properties.Settings.Default.curDir = Path.GetDirectoryName(textBox_file.Text);
                Properties.Settings.Default.Save();//salva nel disco		
                this.Fullpathname = textBox_file.Text;
                this.Mincant = mindelta;
                this.Left_lay = textBox_leftlay.Text;
                this.Center_lay = textBox_centerlay.Text;
                this.Right_lay = textBox_rightlay.Text;

                // Setting DialogResult to OK is the signal that the properties above are filled.
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            else
            {
                MessageBox.Show(_diz.TrMsg("File non trovato. Imposta file esistente"), 
                                _diz.TrMsg("Attenzione"));
            }
        }

        /// <summary>
        /// Each click creates a new LayerForm, and the text box changes only when that form returns
        /// OK.
        /// </summary>
        private void left_button_layer_Click(object sender, EventArgs e)
        {
            LayerForm _layform = new LayerForm();
            _layform.Owner = this.ParentForm;
            if (_layform.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                textBox_leftlay.Text = _layform.Selected_layer;
            }
        }
        /// <summary>
        /// Follows the same pattern as the left button, but fills the center box.
        /// </summary>
        private void center_button_layer_Click(object sender, EventArgs e)
        {
            LayerForm _layform = new LayerForm();
            _layform.Owner = this.ParentForm;
            if (_layform.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                textBox_centerlay.Text = _layform.Selected_layer;
            }
        }
        /// <summary>
        /// Follows the same pattern as the left button, but fills the right box.
        /// </summary>
        private void right_button_layer_Click(object sender, EventArgs e)
        {
            LayerForm _layform = new LayerForm();
            _layform.Owner = this.ParentForm;
            if (_layform.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                textBox_rightlay.Text = _layform.Selected_layer;
            }
        }
    }
}
