/*
 * Shows a message in a small, borderless, always-on-top window centred on the screen, while a long
 * operation runs. The caller creates it, calls Show before the work and Close after it. Empty
 * colours fall back to the system control colours. The animation kind is only kept in the form's
 * Tag.
 */
using System.Drawing;
using System.Windows.Forms;

namespace WaitWnd
{
  /// <summary>A small window with a message, shown while a long operation runs.</summary>
  public class WaitWndFun
  {
    private readonly Form finestra;

    public WaitWndFun(string msg, GIF_TYPE tipo, Color back, Color fore)
    {
      finestra = new Form
      {
        FormBorderStyle = FormBorderStyle.None,
        StartPosition = FormStartPosition.CenterScreen,
        ShowInTaskbar = false,
        TopMost = true,
        Size = new Size(320, 90),
        BackColor = back.IsEmpty ? SystemColors.Control : back,
        Tag = tipo,
      };
      finestra.Controls.Add(new Label
      {
        Text = msg,
        Dock = DockStyle.Fill,
        TextAlign = ContentAlignment.MiddleCenter,
        ForeColor = fore.IsEmpty ? SystemColors.ControlText : fore,
      });
    }

    public void Show()
    {
      finestra.Show();
      // Refresh paints the label at once, before the calling thread gets busy with the long work.
      finestra.Refresh();
    }

    public void Close()
    {
      finestra.Close();
    }
  }
}
