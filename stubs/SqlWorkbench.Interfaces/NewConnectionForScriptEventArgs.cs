// Stand-in for SSMS's arguments of a query window's new connection: the connection the window now uses.
using System;
using Microsoft.SqlServer.Management.Smo.RegSvrEnum;

namespace Microsoft.SqlServer.Management.UI.VSIntegration.Editors
{
    public class NewConnectionForScriptEventArgs : EventArgs
    {
        public NewConnectionForScriptEventArgs(UIConnectionInfo connectionInfo)
        {
            ConnectionInfo = connectionInfo;
        }

        public UIConnectionInfo ConnectionInfo { get; private set; }
    }
}
