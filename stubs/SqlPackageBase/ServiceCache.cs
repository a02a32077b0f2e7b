// Stand-in for SSMS's service cache: the host's Object Explorer service and main window; outside SSMS the host sets them (none by default).
using System.Windows.Forms;
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;

namespace Microsoft.SqlServer.Management.UI.VSIntegration
{
    public static class ServiceCache
    {
        public static IObjectExplorerService ObjectExplorer { get; set; }

        public static IWin32Window MainShellWindow { get; set; }

        public static IObjectExplorerService GetObjectExplorer()
        {
            return ObjectExplorer;
        }
    }
}
