// Stand-in for the application frame of DotSpatial.Controls (DotSpatial 1.x) that the 005 form
// holds: the extension manager (the file formats are built into this stand-in, so there is nothing
// to load), the dock panels, the header control and the status strip.
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DotSpatial.Data;

namespace DotSpatial.Controls
{
    public enum ShowExtensionsDialogMode { Default, MenuItemOnly, None }

    public class AppManager : Component
    {
        public List<string> Directories { get; set; }
        public SpatialDockManager DockManager { get; set; }
        public SpatialHeaderControl HeaderControl { get; set; }
        public Legend Legend { get; set; }
        public Map Map { get; set; }
        public IProgressHandler ProgressHandler { get; set; }
        public ShowExtensionsDialogMode ShowExtensionsDialogMode { get; set; }

        public void LoadExtensions() { }
    }

    public class SpatialDockManager : SplitContainer
    {
        public TabControl TabControl1 { get; set; }
        public TabControl TabControl2 { get; set; }
    }

    public class SpatialHeaderControl : Component, ISupportInitialize
    {
        public AppManager ApplicationManager { get; set; }
        public MenuStrip MenuStrip { get; set; }
        public ToolStripContainer ToolbarsContainer { get; set; }
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class SpatialStatusStrip : StatusStrip, IProgressHandler
    {
        public ToolStripProgressBar ProgressBar { get; set; }
        public ToolStripStatusLabel ProgressLabel { get; set; }
    }
}
