/*
 * Holds only colours and gradient directions, as nested objects that are all created when the skin
 * is made. A caller can therefore set, for example,
 * Skin.DockPaneStripSkin.DocumentGradient.ActiveTabGradient.TextColor directly, without creating
 * the levels in between. Tab gradients add a text colour and direction to a start and end colour.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Quatania.CDDockLibrary
{
  // The colours of the dock panel's strips and tabs: the panel draws its tabs with the system
  // look, so the skin is only kept.
  public class DockPanelSkin
  {
    public AutoHideStripSkin AutoHideStripSkin { get; set; } = new AutoHideStripSkin();
    public DockPaneStripSkin DockPaneStripSkin { get; set; } = new DockPaneStripSkin();
  }

  public class AutoHideStripSkin
  {
    public DockPanelGradient DockStripGradient { get; set; } = new DockPanelGradient();
    public TabGradient TabGradient { get; set; } = new TabGradient();
  }

  public class DockPaneStripSkin
  {
    public DockPaneStripGradient DocumentGradient { get; set; } = new DockPaneStripGradient();
    public DockPaneStripToolWindowGradient ToolWindowGradient { get; set; } = new DockPaneStripToolWindowGradient();
  }

  public class DockPanelGradient
  {
    public Color StartColor { get; set; }
    public Color EndColor { get; set; }
  }

  /// <summary>
  /// Extends a plain start and end colour with the tab's text colour and the gradient's direction.
  /// </summary>
  public class TabGradient : DockPanelGradient
  {
    public Color TextColor { get; set; }
    public LinearGradientMode LinearGradientMode { get; set; }
  }

  public class DockPaneStripGradient
  {
    public TabGradient ActiveTabGradient { get; set; } = new TabGradient();
    public DockPanelGradient DockStripGradient { get; set; } = new DockPanelGradient();
    public TabGradient InactiveTabGradient { get; set; } = new TabGradient();
  }

  /// <summary>
  /// Adds the two caption gradients to the settings shared with document tabs.
  /// </summary>
  public class DockPaneStripToolWindowGradient : DockPaneStripGradient
  {
    public TabGradient ActiveCaptionGradient { get; set; } = new TabGradient();
    public TabGradient InactiveCaptionGradient { get; set; } = new TabGradient();
  }
}
