// Stand-in for SSMS's Object Explorer WinForms menu handler: the context menu items a node's handler shows.
using System.Windows.Forms;

namespace Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer
{
    public interface IWinformsMenuHandler
    {
        ToolStripItem[] GetMenuItems();
    }
}
