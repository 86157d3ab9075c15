using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ListViewGroupCollapse
{
  /// <summary>A list view whose groups can be made collapsible, collapsed or expanded.</summary>
  public class ListViewExtended : ListView
  {
    private const int LVM_SETGROUPINFO = 0x1093;
    private const int LVGF_STATE = 0x4;

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    private struct LVGROUP
    {
      public int cbSize;
      public int mask;
      public IntPtr pszHeader;
      public int cchHeader;
      public IntPtr pszFooter;
      public int cchFooter;
      public int iGroupId;
      public int stateMask;
      public int state;
      public int uAlign;
    }

    [DllImport("user32.dll", EntryPoint = "SendMessageW")]
    private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, ref LVGROUP lParam);

    /// <summary>Gives the state to the group with that header, or to every group with "".</summary>
    public void SetGroupState(ListViewGroupState state, string groupHeader)
    {
      if (!IsHandleCreated)
        return;
      for (int i = 0; i < Groups.Count; i++)
      {
        if (groupHeader != "" && Groups[i].Header != groupHeader)
          continue;
        LVGROUP g = new LVGROUP { mask = LVGF_STATE, iGroupId = i, stateMask = (int)state, state = (int)state };
        g.cbSize = Marshal.SizeOf(g);
        SendMessage(Handle, LVM_SETGROUPINFO, (IntPtr)i, ref g);
      }
    }
  }
}
