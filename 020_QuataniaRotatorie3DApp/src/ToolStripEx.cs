using System;
using System.Windows.Forms;

namespace Quatania.Rotatorie3DApp
{
  /// <summary>
  /// A tool strip that, with ClickThrough, takes the click that activates its window as a click on
  /// its buttons.
  /// </summary>
  public class ToolStripEx : ToolStrip
  {
    private const int WM_MOUSEACTIVATE = 0x21;
    private const int MA_ACTIVATE = 1;
    private const int MA_ACTIVATEANDEAT = 2;

    public bool ClickThrough { get; set; }

    protected override void WndProc(ref Message m)
    {
      base.WndProc(ref m);
      if (ClickThrough && m.Msg == WM_MOUSEACTIVATE && m.Result == (IntPtr)MA_ACTIVATEANDEAT)
        m.Result = (IntPtr)MA_ACTIVATE;
    }
  }
}
