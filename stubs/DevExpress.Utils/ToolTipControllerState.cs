// Stand-in for the DevExpress tooltip controller (DevExpress.Utils, not served by NuGet): whether its hint window shows.
namespace DevExpress.Utils
{
    public enum ToolTipControllerState
    {
        Inactive,
        Waiting,
        TipVisible
    }

    public partial class ToolTipController
    {
        public ToolTipControllerState ActiveTipState =>
            toolWindow != null && !toolWindow.IsDisposed && toolWindow.Visible ? ToolTipControllerState.TipVisible : ToolTipControllerState.Inactive;
    }
}
