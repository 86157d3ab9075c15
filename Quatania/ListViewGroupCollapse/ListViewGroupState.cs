using System;

namespace ListViewGroupCollapse
{
  /// <summary>States of a list view group (the LVGS_ values of the list view control).</summary>
  [Flags]
  public enum ListViewGroupState
  {
    Normal = 0,
    Expanded = 0,
    Collapsed = 1,
    Hidden = 2,
    NoHeader = 4,
    Collapsible = 8,
  }
}
