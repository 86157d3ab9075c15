/*
 * Edits four general data of the roundabout through its getDato/setDato interface. The constructor
 * reads each value into a fresh DatoMgd of its type and shows it as text in a labelled row. OK
 * parses the colour as an int and the scale in the current culture. It then writes the four values
 * in order and stops at the first setDato that returns 0. Values written before such a failure
 * stay written. Cancel closes without writing anything.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Quatania.CDTranslatorMgd;
using Quatania.GenericDatoMgd;
using Quatania.Rotatorie3D;

namespace Quatania.Rotatorie3DApp
{
  /// <summary>
  /// General settings of the roundabout: layer and colour of the 3D cigli, layer and vertical
  /// scale of the exported profiles. OK writes them to the roundabout.
  /// </summary>
  public class ImpostaRotatoriaForm : Form
  {
    private readonly IRotatoria3D _rotatoria;
    private readonly IDizionarioMgd _diz = IDizionarioFactoryMgd.getFactory().getDizionario("Rotatorie3D.dll");
    private readonly TextBox textLayer3D, textColore, textLayerProfili, textScala;

    public Form MyParentForm { get; set; }

    public ImpostaRotatoriaForm(IRotatoria3D rotatoria)
    {
      _rotatoria = rotatoria;
      Text = _diz.TrMsg("Impostazioni");
      FormBorderStyle = FormBorderStyle.FixedDialog;
      MinimizeBox = MaximizeBox = false;
      StartPosition = FormStartPosition.CenterParent;
      ClientSize = new Size(300, 160);
      textLayer3D = Campo("textLayer3D", "Layer dei cigli 3D", 0, Dato(DatiConst.LAYER_3D).stringa);
      textColore = Campo("textColore", "Colore dei cigli 3D", 1, Dato(DatiConst.COLORE_3D).intero.ToString());
      textLayerProfili = Campo("textLayerProfili", "Layer di tracciati e profili", 2, Dato(DatiConst.LAYER_ESPORTA).stringa);
      // The scale is printed in the current culture, the same one ok_Click parses with, so an
      // unedited value reads back unchanged.
      textScala = Campo("textScala", "Scala verticale dei profili", 3, Dato(DatiConst.SCALA_VERTICALE).reale.ToString(CultureInfo.CurrentCulture));
      Button ok = new Button { Text = "OK", Location = new Point(130, 125), Size = new Size(75, 23) };
      Button annulla = new Button { Text = _diz.TrMsg("Annulla"), DialogResult = DialogResult.Cancel, Location = new Point(215, 125), Size = new Size(75, 23) };
      ok.Click += ok_Click;
      Controls.AddRange(new Control[] { ok, annulla });
      AcceptButton = ok;
      CancelButton = annulla;
    }

    /// <summary>
    /// Fills a new DatoMgd of the given type from the roundabout. Which field (stringa, intero,
    /// reale) is meaningful depends on the type.
    /// </summary>
    private DatoMgd Dato(int tipo)
    {
      DatoMgd d = new DatoMgd(tipo);
      _rotatoria.getDato(tipo, d);
      return d;
    }

    /// <summary>
    /// Rows are 28 px apart, with the label 3 px lower than the box so that the texts line up. Row
    /// 3 ends near y = 117, above the buttons at 125.
    /// </summary>
    private TextBox Campo(string nome, string etichetta, int riga, string valore)
    {
      Controls.Add(new Label { Text = _diz.TrMsg(etichetta), Location = new Point(10, 13 + riga * 28), Size = new Size(170, 20) });
      TextBox t = new TextBox { Name = nome, Text = valore, Location = new Point(185, 10 + riga * 28), Size = new Size(105, 20) };
      Controls.Add(t);
      return t;
    }

    // un valore non accettato lascia aperto il dialogo
    private void ok_Click(object sender, EventArgs e)
    {
      int colore;
      double scala;
      // Both parses come first in the chain, so a bad colour or scale stops it before any setDato
      // call. The layer names are trimmed before they are written.
      if (!int.TryParse(textColore.Text, out colore) || !double.TryParse(textScala.Text, NumberStyles.Float, CultureInfo.CurrentCulture, out scala)
          || _rotatoria.setDato(new DatoMgd(DatiConst.LAYER_3D) { stringa = textLayer3D.Text.Trim() }) == 0
          || _rotatoria.setDato(new DatoMgd(DatiConst.COLORE_3D) { intero = colore }) == 0
          || _rotatoria.setDato(new DatoMgd(DatiConst.LAYER_ESPORTA) { stringa = textLayerProfili.Text.Trim() }) == 0
          || _rotatoria.setDato(new DatoMgd(DatiConst.SCALA_VERTICALE) { reale = scala }) == 0)
      {
        MessageBox.Show(this, _diz.TrMsg("Valore non valido"), "Civil Design", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        return;
      }
      DialogResult = DialogResult.OK;
    }
  }
}
