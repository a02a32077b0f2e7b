// Stand-in for the DevExpress XtraBars docking events (not served by NuGet): a dock panel tells when it is shown or hidden; docking by dragging does not happen here
using System;
using System.ComponentModel;

namespace DevExpress.XtraBars.Docking
{
    public partial class DockManager
    {
        public event DockPanelCancelEventHandler StartDocking;
        public event DockPanelCancelEventHandler ClosingPanel;
        public object MenuManager { get; set; }
    }

    public partial class DockPanel
    {
        public event VisibilityChangedEventHandler VisibilityChanged;
        public DockPanelOptions Options { get; } = new DockPanelOptions();
    }

    public class DockPanelOptions
    {
        public bool ShowCloseButton { get; set; } = true;
        public bool ShowAutoHideButton { get; set; } = true;
        public bool ShowMaximizeButton { get; set; } = true;
        public bool AllowFloating { get; set; } = true;
        public bool AllowDockFill { get; set; } = true;
        public bool FloatOnDblClick { get; set; } = true;
        public bool AllowDockAsTabbedDocument { get; set; } = true;
        public bool AllowDockLeft { get; set; } = true;
        public bool AllowDockRight { get; set; } = true;
        public bool AllowDockTop { get; set; } = true;
        public bool AllowDockBottom { get; set; } = true;
        public Helpers.ResizeDirection ResizeDirection { get; set; }
    }

    public class DockPanelCancelEventArgs : CancelEventArgs
    {
        public DockPanelCancelEventArgs(DockPanel panel) { Panel = panel; }
        public DockPanel Panel { get; }
    }
    public delegate void DockPanelCancelEventHandler(object sender, DockPanelCancelEventArgs e);

    public class VisibilityChangedEventArgs : EventArgs
    {
        public VisibilityChangedEventArgs(DockPanel panel, DockVisibility visibility) { Panel = panel; Visibility = visibility; }
        public DockPanel Panel { get; }
        public DockVisibility Visibility { get; }
    }
    public delegate void VisibilityChangedEventHandler(object sender, VisibilityChangedEventArgs e);
}
