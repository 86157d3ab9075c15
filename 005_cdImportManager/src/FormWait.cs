using System.Drawing;
using System.Windows.Forms;

namespace cdImportManager
{
    /// <summary>
    /// Progress window of the long operations: a bar of the given number of steps, or a running bar
    /// when steps is 0 or less.
    /// </summary>
    public class FormWait : Form
    {
        private readonly ProgressBar bar = new ProgressBar();

        public FormWait(int steps, string title, string message)
        {
            Text = title ?? "";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            ControlBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(320, 70);
            Controls.Add(new Label { Text = message, Location = new Point(10, 10), AutoSize = true });
            bar.SetBounds(10, 35, 300, 20);
            bar.Step = 1;
            if (steps > 0)
            {
                bar.Maximum = steps;
            }
            else
            {
                bar.Style = ProgressBarStyle.Marquee;
            }
            Controls.Add(bar);
        }

        public void PerformStep()
        {
            bar.PerformStep();
            bar.Refresh();
        }
    }
}
