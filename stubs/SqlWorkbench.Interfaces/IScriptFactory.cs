// Stand-in for SSMS's script factory: opening a new query window on a connection, and the active window's connection.
using Microsoft.SqlServer.Management.Smo.RegSvrEnum;

namespace Microsoft.SqlServer.Management.UI.VSIntegration.Editors
{
    public interface IScriptFactory
    {
        CurrentlyActiveWndConnectionInfo CurrentlyActiveWndConnectionInfo { get; }

        void CreateNewBlankScript(ScriptType scriptType, UIConnectionInfo connectionInfo, object connection);
    }
}
