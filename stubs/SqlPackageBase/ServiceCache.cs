// Stand-in for SSMS's service cache: the host's Object Explorer service, main window, service provider, DTE and script factory; outside SSMS the host sets them (none by default).
using System;
using System.Windows.Forms;
using EnvDTE;
using Microsoft.SqlServer.Management.UI.VSIntegration.Editors;
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;

namespace Microsoft.SqlServer.Management.UI.VSIntegration
{
    public static class ServiceCache
    {
        public static IObjectExplorerService ObjectExplorer { get; set; }

        public static IWin32Window MainShellWindow { get; set; }

        public static IServiceProvider ServiceProvider { get; set; }

        public static DTE ExtensibilityModel { get; set; }

        public static IScriptFactory ScriptFactory { get; set; }

        public static IObjectExplorerService GetObjectExplorer()
        {
            return ObjectExplorer;
        }
    }
}
