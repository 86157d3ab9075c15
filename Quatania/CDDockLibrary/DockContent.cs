/*
 * A form whose TabText and DockState setters pass each change on to its DockPanel. A content has
 * no panel until Show(DockPanel) is called, and until then changes are only stored. Hide and Show
 * switch IsHidden and let the panel take the content out or put it back.
 */
using System.Windows.Forms;

namespace Quatania.CDDockLibrary
{
  /// <summary>
  /// A form shown inside a DockPanel: as a tab of one of the panel's areas (left, right, top,
  /// bottom, document), or floating as its own window.
  /// </summary>
  public class DockContent : Form, IDockContent
  {
    private DockState _dockState = DockState.Unknown;
    private string _tabText;

    public DockPanel DockPanel { get; private set; }
    public DockState ShowHint { get; set; } = DockState.Unknown;
    public DockAreas DockAreas { get; set; } = DockAreas.Float | DockAreas.DockLeft | DockAreas.DockRight | DockAreas.DockTop | DockAreas.DockBottom | DockAreas.Document;
    public bool CloseButton { get; set; } = true;
    public ContextMenuStrip TabPageContextMenuStrip { get; set; }
    public bool IsHidden { get; private set; } = true;

    public string TabText
    {
      // When no tab text has been set, the tab shows the form's Text.
      get { return _tabText ?? Text; }
      set
      {
        _tabText = value;
        DockPanel?.Rename(this);
      }
    }

    public DockState DockState
    {
      get { return _dockState; }
      set
      {
        _dockState = value;
        // Before Show(DockPanel), or while hidden, the new state is only stored and takes effect
        // at the next Show.
        if (DockPanel != null && !IsHidden)
          DockPanel.Place(this);
      }
    }

    public void Show(DockPanel dockPanel)
    {
      DockPanel = dockPanel;
      // A state of Unknown or Hidden is replaced. For example, if ShowHint is DockLeft the content
      // opens on the left, and if ShowHint is Unknown it opens as a document.
      if (_dockState == DockState.Unknown || _dockState == DockState.Hidden)
        _dockState = ShowHint == DockState.Unknown ? DockState.Document : ShowHint;
      IsHidden = false;
      dockPanel.Place(this);
    }

    public new void Show()
    {
      // With no panel the content behaves as a plain form.
      if (DockPanel == null)
        base.Show();
      else
        Show(DockPanel);
    }

    public new void Hide()
    {
      // IsHidden is set first so that Place removes the content without showing it again.
      IsHidden = true;
      if (DockPanel != null)
        DockPanel.Place(this);
      else
        base.Hide();
    }

    protected internal virtual string GetPersistString()
    {
      // The full type name is the key SaveAsXml writes and the DeserializeDockContent callback
      // receives.
      return GetType().ToString();
    }
  }
}
