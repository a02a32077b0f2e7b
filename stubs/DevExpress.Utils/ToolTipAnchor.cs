// Stand-in for the DevExpress tool tip anchor (Utils, not served by NuGet): where a tool tip is placed; the WinForms tool tip places it at the cursor
namespace DevExpress.Utils
{
    public enum ToolTipAnchor { Default, Cursor, Object, BottomCenter }
}
