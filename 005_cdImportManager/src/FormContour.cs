/*
 * Dialog that computes contours from a raster layer. The caller assigns Layers before ShowDialog,
 * and choosing a layer fills the minimum, maximum and step from that raster. On a valid OK,
 * ok_Click builds the levels, picks a colour per line or band from the layer's symbolizer, runs
 * Contour.Execute and only then sets DialogResult. The caller reads Contours, LayerName, Lev,
 * Color and Contourtype.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DotSpatial.Controls;
using DotSpatial.Data;

namespace cdImportManager
{
    /// <summary>
    /// Contour options: raster layer, lines or bands, minimum, maximum and step. On OK the contours
    /// are computed, each level (band) coloured as the raster's legend colours its elevation.
    /// </summary>
    public class FormContour : Form
    {
        private IMapRasterLayer[] layers;
        private readonly ComboBox comboLayer = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Name = "comboLayer" };
        private readonly RadioButton radioLine = new RadioButton { Text = "Lines", Checked = true, Name = "radioLine" };
        private readonly RadioButton radioPolygon = new RadioButton { Text = "Bands", Name = "radioPolygon" };
        /// <summary>
        /// The three boxes share a ±100,000,000 range with three decimals. SetLimits writes into
        /// them, so raster limits must fit this range.
        /// </summary>
        private readonly NumericUpDown numMin = NewNumber("numMin"), numMax = NewNumber("numMax"), numStep = NewNumber("numStep");

        private static NumericUpDown NewNumber(string name)
        {
            return new NumericUpDown { Name = name, DecimalPlaces = 3, Minimum = -100000000, Maximum = 100000000 };
        }

        public FormContour()
        {
            Text = "Contours";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = MinimizeBox = false;
            ClientSize = new Size(300, 230);
            AddRow("Raster", comboLayer, 10);
            radioLine.SetBounds(130, 40, 70, 22);
            radioPolygon.SetBounds(200, 40, 80, 22);
            Controls.Add(radioLine);
            Controls.Add(radioPolygon);
            AddRow("Minimum", numMin, 70);
            AddRow("Maximum", numMax, 100);
            AddRow("Step", numStep, 130);
            comboLayer.SelectedIndexChanged += (s, e) => SetLimits();
            // OK has no DialogResult of its own, so an invalid entry keeps the dialog open. The
            // dialog closes only when ok_Click assigns OK.
            Button ok = new Button { Text = "OK", Location = new Point(130, 190), Name = "buttonOK" };
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(215, 190) };
            ok.Click += ok_Click;
            Controls.Add(ok);
            Controls.Add(cancel);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        private void AddRow(string text, Control c, int y)
        {
            Controls.Add(new Label { Text = text, Location = new Point(10, y + 3), AutoSize = true });
            c.SetBounds(130, y, 160, 22);
            Controls.Add(c);
        }

        public IMapRasterLayer[] Layers
        {
            get { return layers; }
            set
            {
                // After Clear there is no selection, so selecting index 0 raises
                // SelectedIndexChanged and fills the limits from the first layer. An empty array
                // leaves the fields as they were.
                layers = value;
                comboLayer.Items.Clear();
                comboLayer.Items.AddRange(value.Select(l => (object)l.LegendText).ToArray());
                if (value.Length > 0)
                {
                    comboLayer.SelectedIndex = 0;
                }
            }
        }

        public FeatureSet Contours { get; private set; }
        public string LayerName { get; private set; }
        public double[] Lev { get; private set; }
        public Color[] Color { get; private set; }
        public Contour.ContourType Contourtype { get; private set; }

        /// <summary>Minimum and maximum of the chosen raster, and a step of a tenth of the range.</summary>
        private void SetLimits()
        {
            IMapRasterLayer l = layers[comboLayer.SelectedIndex];
            // For example, a raster from 12.4 to 87.2 gives a minimum of 12, a maximum of 88 and a
            // step of 7.6. The step is never below 0.001.
            numMin.Value = (decimal)Math.Floor(l.Minimum);
            numMax.Value = (decimal)Math.Ceiling(l.Maximum);
            numStep.Value = Math.Max(0.001m, Math.Round((numMax.Value - numMin.Value) / 10, 3));
        }

        private void ok_Click(object sender, EventArgs e)
        {
            // Levels need a positive step and a maximum above the minimum. Otherwise there is
            // nothing to contour.
            if (numStep.Value <= 0 || numMax.Value <= numMin.Value)
            {
                MessageBox.Show("Invalid levels!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            IMapRasterLayer layer = layers[comboLayer.SelectedIndex];
            Contourtype = radioLine.Checked ? Contour.ContourType.Line : Contour.ContourType.Polygon;
            Lev = Contour.CreateLevels((double)numMin.Value, (double)numMax.Value, (double)numStep.Value, Contourtype);
            // Lines get one colour per level and bands one fewer. For example, 0 to 10 every 4
            // gives levels 0, 4, 8 and 10 for bands, so three bands are coloured at their
            // midpoints 2, 6 and 9. Lines get levels 0, 4 and 8, coloured at those values.
            int n = Contourtype == Contour.ContourType.Line ? Lev.Length : Lev.Length - 1;
            Color = new Color[n];
            for (int i = 0; i < n; i++)
            {
                Color[i] = layer.Symbolizer.GetColor(Contourtype == Contour.ContourType.Line ? Lev[i] : (Lev[i] + Lev[i + 1]) / 2);
            }
            // With zero steps the wait window shows a running bar. Refresh paints it before the
            // blocking contour computation starts.
            FormWait wait = new FormWait(0, null, "Contours...");
            wait.Show();
            wait.Refresh();
            Contours = Contour.Execute(layer.DataSet, Contourtype, Lev);
            wait.Close();
            LayerName = layer.LegendText;
            // Setting DialogResult closes the modal dialog. This happens only after every output
            // property is set.
            DialogResult = DialogResult.OK;
        }
    }
}
