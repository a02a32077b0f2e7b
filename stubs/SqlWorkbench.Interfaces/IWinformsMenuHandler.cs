// Stand-in for SSMS's Object Explorer menu handler that gives its context-menu entries as WinForms items.
using System.Windows.Forms;

namespace Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer
{
    public interface IWinformsMenuHandler
    {
        ToolStripItem[] GetMenuItems();
    }
}
