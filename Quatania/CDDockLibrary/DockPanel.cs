/*
 * Builds one TabControl for each docked and auto-hide state, each side area paired with a splitter
 * and hidden while it has no tabs. DockContent calls Place whenever a content is shown, hidden or
 * moved. Place first removes the content from every area and then adds it again as a tab page or
 * as a floating owned window. Every content ever placed stays in the list, hidden ones included,
 * so SaveAsXml writes them all. LoadFromXml sets each content's state before showing it.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;

namespace Quatania.CDDockLibrary
{
  /// <summary>
  /// Hosts DockContent forms: a tab area on each side (shown while it has contents, resized by a
  /// splitter; the auto-hide states have their own area, outermost on their side) round a
  /// document tab area, plus floating windows. The layout is saved and read
  /// back as XML, each content under its persist string.
  /// </summary>
  public class DockPanel : Panel
  {
    /// <summary>
    /// Holds one tab area per state, except Unknown, Float and Hidden.
    /// </summary>
    private readonly Dictionary<DockState, TabControl> _aree = new Dictionary<DockState, TabControl>();
    /// <summary>
    /// Holds a splitter for every area except Document, which always fills the remaining space.
    /// </summary>
    private readonly Dictionary<DockState, Splitter> _splitter = new Dictionary<DockState, Splitter>();
    private readonly List<DockContent> _contents = new List<DockContent>();

    public IDockContent ActiveAutoHideContent { get; set; }
    public DocumentStyle DocumentStyle { get; set; }
    public DockPanelSkin Skin { get; set; } = new DockPanelSkin();

    public Color DockBackColor
    {
      get { return BackColor; }
      set { BackColor = value; }
    }

    public DockPanel()
    {
      // WinForms docks the last added control first. Document is therefore added first so it fills
      // what is left, and the auto-hide areas are added last so they end up outermost.
      Area(DockState.Document, DockStyle.Fill, 0);
      Area(DockState.DockTop, DockStyle.Top, 150);
      Area(DockState.DockBottom, DockStyle.Bottom, 180);
      Area(DockState.DockRight, DockStyle.Right, 220);
      Area(DockState.DockLeft, DockStyle.Left, 220);
      Area(DockState.DockTopAutoHide, DockStyle.Top, 150);
      Area(DockState.DockBottomAutoHide, DockStyle.Bottom, 150);
      Area(DockState.DockRightAutoHide, DockStyle.Right, 200);
      Area(DockState.DockLeftAutoHide, DockStyle.Left, 200);
    }

    /// <summary>
    /// misura is the width of a left or right area and the height of a top or bottom one. Within
    /// each side, the splitter is added before its area, so it lies between that area and the
    /// document.
    /// </summary>
    private void Area(DockState stato, DockStyle dock, int misura)
    {
      TabControl tab = new TabControl { Dock = dock, Name = stato.ToString() };
      if (dock == DockStyle.Left || dock == DockStyle.Right)
        tab.Width = misura;
      else if (dock != DockStyle.Fill)
        tab.Height = misura;
      tab.MouseUp += tab_MouseUp;
      _aree[stato] = tab;
      if (dock != DockStyle.Fill)
      {
        Splitter sp = new Splitter { Dock = dock, Visible = false };
        _splitter[stato] = sp;
        Controls.Add(sp);
        tab.Visible = false;
      }
      Controls.Add(tab);
    }

    public IEnumerable<DockContent> Contents
    {
      get { return _contents; }
    }

    /// <summary>
    /// Each content is registered only once. Its old tab or window is always removed first, so a
    /// content is never shown in two places.
    /// </summary>
    internal void Place(DockContent content)
    {
      if (!_contents.Contains(content))
        _contents.Add(content);
      Remove(content);
      // A hidden content stays registered, so it is still saved, but it is not shown.
      if (content.IsHidden || content.DockState == DockState.Hidden)
        return;
      if (content.DockState == DockState.Float)
      {
        // A floating content becomes a tool window owned by the panel's form. Remove has already
        // updated which areas are visible.
        content.TopLevel = true;
        content.FormBorderStyle = FormBorderStyle.SizableToolWindow;
        content.Dock = DockStyle.None;
        content.Owner = FindForm();
        content.Visible = true;
        return;
      }
      // An Unknown state opens in the document area.
      TabControl tab = _aree[content.DockState == DockState.Unknown ? DockState.Document : content.DockState];
      TabPage page = new TabPage(content.TabText) { Tag = content };
      // A form must stop being top-level before it can be placed inside a tab page.
      content.TopLevel = false;
      content.FormBorderStyle = FormBorderStyle.None;
      content.Dock = DockStyle.Fill;
      page.Controls.Add(content);
      tab.TabPages.Add(page);
      tab.SelectedTab = page;
      content.Visible = true;
      // Shows the area that just received a page, together with its splitter.
      ShowAreas();
    }

    private void Remove(DockContent content)
    {
      foreach (TabControl tab in _aree.Values)
        foreach (TabPage page in tab.TabPages.Cast<TabPage>().Where(p => p.Tag == content).ToList())
        {
          page.Controls.Remove(content);
          tab.TabPages.Remove(page);
        }
      // Only a floating content needs hiding here, because a docked one leaves with its page.
      if (content.TopLevel)
        content.Visible = false;
      ShowAreas();
    }

    internal void Rename(DockContent content)
    {
      // Every page holding the content is renamed, in whichever area it is.
      foreach (TabControl tab in _aree.Values)
        foreach (TabPage page in tab.TabPages)
          if (page.Tag == content)
            page.Text = content.TabText;
    }

    private void ShowAreas()
    {
      foreach (KeyValuePair<DockState, Splitter> sp in _splitter)
      {
        // An area and its splitter are shown only while the area has at least one page.
        bool piena = _aree[sp.Key].TabPages.Count > 0;
        _aree[sp.Key].Visible = piena;
        sp.Value.Visible = piena;
      }
    }

    // il menu della scheda sotto il tasto destro
    private void tab_MouseUp(object sender, MouseEventArgs e)
    {
      TabControl tab = (TabControl)sender;
      if (e.Button != MouseButtons.Right)
        return;
      // The page under the click is found by its tab rectangle, and that page's content gives the
      // menu. If the content has no menu, nothing is shown.
      for (int i = 0; i < tab.TabCount; i++)
        if (tab.GetTabRect(i).Contains(e.Location))
          ((DockContent)tab.TabPages[i].Tag).TabPageContextMenuStrip?.Show(tab, e.Location);
    }

    public void SaveAsXml(string fileName)
    {
      // Only the four docked sizes are saved, so the auto-hide areas go back to their default
      // sizes.
      XElement radice = new XElement("DockPanel",
        new XAttribute("LeftWidth", _aree[DockState.DockLeft].Width), new XAttribute("RightWidth", _aree[DockState.DockRight].Width),
        new XAttribute("TopHeight", _aree[DockState.DockTop].Height), new XAttribute("BottomHeight", _aree[DockState.DockBottom].Height));
      // Contents are written in the order they were first placed.
      foreach (DockContent c in _contents)
        radice.Add(new XElement("Content", new XAttribute("PersistString", c.GetPersistString()),
          new XAttribute("DockState", c.DockState), new XAttribute("IsHidden", c.IsHidden)));
      radice.Save(fileName);
    }

    public void LoadFromXml(string fileName, DeserializeDockContent deserializeContent)
    {
      // If a size, state or flag attribute is missing or malformed, its cast or Parse throws and
      // loading stops.
      XElement radice = XElement.Load(fileName);
      _aree[DockState.DockLeft].Width = (int)radice.Attribute("LeftWidth");
      _aree[DockState.DockRight].Width = (int)radice.Attribute("RightWidth");
      _aree[DockState.DockTop].Height = (int)radice.Attribute("TopHeight");
      _aree[DockState.DockBottom].Height = (int)radice.Attribute("BottomHeight");
      foreach (XElement e in radice.Elements("Content"))
      {
        IDockContent content = deserializeContent((string)e.Attribute("PersistString"));
        // A persist string the callback does not recognise skips that content.
        if (content == null)
          continue;
        // The state is set before Show, and Show keeps any state other than Unknown or Hidden.
        content.DockState = (DockState)System.Enum.Parse(typeof(DockState), (string)e.Attribute("DockState"));
        content.Show(this);
        // The content is hidden after Show so that it is still registered, and saved again, while
        // not displayed.
        if ((bool)e.Attribute("IsHidden"))
          ((DockContent)content).Hide();
      }
    }
  }
}
