/*
 * Shows a modal dialog for exporting a PLY file. The user picks binary or ASCII output, PixySFM
 * compliance, and a coordinate precision. At construction, the dialog's texts are translated
 * through a dictionary obtained from a factory. The public properties are filled only when the
 * dialog closes with OK. The precision controls are enabled only while ASCII is selected.
 */
using System;
using System.Windows.Forms;
using Quatania.CDTranslatorMgd;


namespace PointCloudForm.Loader_pc
{
  public partial class LabeledMessageBox : Form
  {
    public bool IsBinary { get; set; }
    public bool IsPixyCompliant { get; set; }
    public int CoordinatePrecision { get; set; } = 4;

    private IDizionarioMgd diz;

    public LabeledMessageBox()
    {
      diz = (IDizionarioMgd)IDizionarioFactoryMgd.getFactory().getDizionario("PointCloudInterface.dll");
      InitializeComponent();

      // This overwrites the designer's placeholder texts, so it must come after
      // InitializeComponent, which creates the controls.
      this.rb_ascii.Text = this.diz.TrMsg("ASCII");
      this.rb_numeric.Text = this.diz.TrMsg("Binario");
      this.msg.Text = this.diz.TrMsg("Selezionare il tipo di formato:");
      this.pixyFileCompliance.Text = this.diz.TrMsg("Conforme PixySFM");
      this.Text = this.diz.TrMsg("Esportazione file Ply");
      this.coordinatePrecisionLabel.Text = this.diz.TrMsg("Precisione Coordinate:");
    }

    private void LabeledMessageBox_FormClosing(object sender, FormClosingEventArgs e)
    {
      // Cancel or the title-bar close leaves the earlier values, for example CoordinatePrecision
      // stays 4 on a new dialog.
      if (this.DialogResult == DialogResult.OK)
      {
        IsBinary = rb_numeric.Checked;
        IsPixyCompliant = pixyFileCompliance.Checked;
        // The designer limits the value to 0–6, so this conversion cannot overflow.
        CoordinatePrecision = decimal.ToInt32(this.coordinatePrecisionUpDown.Value);
      }
    }

    private void rb_ascii_CheckedChanged(object sender, EventArgs e)
    {
      // Precision only matters for ASCII output.
      coordinatePrecisionUpDown.Enabled = true;
      coordinatePrecisionLabel.Enabled = true;
    }

    private void rb_numeric_CheckedChanged(object sender, EventArgs e)
    {
      coordinatePrecisionUpDown.Enabled = false;
      coordinatePrecisionLabel.Enabled = false;
    }
  }
}
