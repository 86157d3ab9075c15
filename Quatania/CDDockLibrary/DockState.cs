using System;

namespace Quatania.CDDockLibrary
{
  /// <summary>Where a content is shown. An auto-hide state is shown as a docked area of its own.</summary>
  public enum DockState
  {
    Unknown = 0,
    Float = 1,
    DockTopAutoHide = 2,
    DockLeftAutoHide = 3,
    DockBottomAutoHide = 4,
    DockRightAutoHide = 5,
    Document = 6,
    DockTop = 7,
    DockLeft = 8,
    DockBottom = 9,
    DockRight = 10,
    Hidden = 11,
  }

  [Flags]
  public enum DockAreas
  {
    Float = 1,
    DockLeft = 2,
    DockRight = 4,
    DockTop = 8,
    DockBottom = 16,
    Document = 32,
  }

  public enum DocumentStyle
  {
    DockingMdi = 0,
    DockingWindow = 1,
    DockingSdi = 2,
    SystemMdi = 3,
  }

  public interface IDockContent
  {
    DockState DockState { get; set; }
    void Show(DockPanel dockPanel);
  }

  /// <summary>Gives the content saved under persistString (its type's full name), or null.</summary>
  public delegate IDockContent DeserializeDockContent(string persistString);
}
