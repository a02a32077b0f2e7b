// Stand-in for SSMS's connection of the active query window.
using Microsoft.SqlServer.Management.Smo.RegSvrEnum;

namespace Microsoft.SqlServer.Management.UI.VSIntegration.Editors
{
    public class CurrentlyActiveWndConnectionInfo
    {
        public UIConnectionInfo UIConnectionInfo { get; set; }
    }
}
