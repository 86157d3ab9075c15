using System;
using System.Drawing;
using System.Windows.Forms;

namespace Quatania.GenericForms
{
  /// <summary>
  /// Modal "please wait" window shown while a worker thread runs. The worker closes it with Close,
  /// which goes to the window's thread; a Close that comes before the window is shown makes it
  /// close as soon as it appears.
  /// </summary>
  public class WaitForm : Form
  {
    private readonly Label label = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter };
    private readonly object blocco = new object();
    private bool chiusa;

    public WaitForm()
    {
      Text = "Civil Design";
      FormBorderStyle = FormBorderStyle.FixedDialog;
      ControlBox = false;
      ShowInTaskbar = false;
      StartPosition = FormStartPosition.CenterScreen;
      ClientSize = new Size(320, 70);
      Controls.Add(label);
    }

    public string Msg { set { label.Text = value; } }

    protected override void OnShown(EventArgs e)
    {
      base.OnShown(e);
      lock (blocco)
        if (chiusa)
          base.Close();
    }

    public new void Close()
    {
      lock (blocco)
      {
        chiusa = true;
        if (!IsHandleCreated)
          return;
      }
      if (InvokeRequired)
        BeginInvoke(new MethodInvoker(() => { if (Visible) base.Close(); }));
      else if (Visible)
        base.Close();
    }
  }
}
