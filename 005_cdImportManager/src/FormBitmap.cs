/*
 * Dialog for the image export options. It starts from the current pixel size and DPI, shows the
 * resulting pixel size as the multiplier changes, and after OK the caller reads Molt, Res and
 * Interp. The properties read the controls directly, so they still hold values after Cancel.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace cdImportManager
{
    /// <summary>
    /// Options of the image export: size multiplier, resolution (DPI) and interpolation of the resize.
    /// </summary>
    public class FormBitmap : Form
    {
        private readonly NumericUpDown molt = new NumericUpDown { Minimum = 1, Maximum = 20, Value = 1 };
        /// <summary>
        /// The constructor clamps the given DPI into 1..2400 before assigning it, because
        /// NumericUpDown rejects values outside its range.
        /// </summary>
        private readonly NumericUpDown res = new NumericUpDown { Minimum = 1, Maximum = 2400 };
        private readonly ComboBox interp = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly Label size = new Label { AutoSize = true };

        public FormBitmap(int width, int height, int dpi)
        {
            Text = "Image";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = MinimizeBox = false;
            ClientSize = new Size(280, 170);
            res.Value = Math.Max(1, Math.Min(2400, dpi));
            // Every InterpolationMode except Invalid is offered, and the Contains check keeps each
            // value only once.
            foreach (InterpolationMode m in Enum.GetValues(typeof(InterpolationMode)))
            {
                if (m != InterpolationMode.Invalid && !interp.Items.Contains(m))
                {
                    interp.Items.Add(m);
                }
            }
            interp.SelectedItem = InterpolationMode.HighQualityBicubic;
            // The size label follows the multiplier. For example, 800 × 600 with multiplier 3
            // shows "2400 x 1800 pixels".
            molt.ValueChanged += (s, e) => size.Text = string.Format("{0} x {1} pixels", width * Molt, height * Molt);
            size.Text = string.Format("{0} x {1} pixels", width, height);
            // Each row has a fixed y: 10, 40 and 70. The size label follows at 100 and the buttons
            // at 135.
            AddRow("Multiplier", molt, 10);
            AddRow("Resolution (DPI)", res, 40);
            AddRow("Interpolation", interp, 70);
            size.Location = new Point(10, 100);
            Controls.Add(size);
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(110, 135) };
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(195, 135) };
            Controls.Add(ok);
            Controls.Add(cancel);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        private void AddRow(string text, Control c, int y)
        {
            Controls.Add(new Label { Text = text, Location = new Point(10, y + 3), AutoSize = true });
            c.SetBounds(130, y, 140, 22);
            Controls.Add(c);
        }

        /// <summary>
        /// The multiplier box has no decimal places, so the cast to int only drops a zero fraction.
        /// </summary>
        public int Molt { get { return (int)molt.Value; } }
        public float Res { get { return (float)res.Value; } }
        public InterpolationMode Interp { get { return (InterpolationMode)interp.SelectedItem; } }
    }
}
