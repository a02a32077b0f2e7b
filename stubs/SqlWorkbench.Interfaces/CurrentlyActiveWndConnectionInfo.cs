// Stand-in for SSMS's connection of the active query window.
using Microsoft.SqlServer.Management.Smo.RegSvrEnum;

namespace Microsoft.SqlServer.Management.UI.VSIntegration.Editors
{
    public class CurrentlyActiveWndConnectionInfo
    {
        public CurrentlyActiveWndConnectionInfo(UIConnectionInfo connectionInfo)
        {
            UIConnectionInfo = connectionInfo;
        }

        public UIConnectionInfo UIConnectionInfo { get; private set; }
    }
}
