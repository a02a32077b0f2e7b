// Stand-in for SSMS's script factory: opening a new query window (blank or on a connection), and the active window's connection.
using Microsoft.SqlServer.Management.Smo.RegSvrEnum;

namespace Microsoft.SqlServer.Management.UI.VSIntegration.Editors
{
    public interface IScriptFactory
    {
        CurrentlyActiveWndConnectionInfo CurrentlyActiveWndConnectionInfo { get; }

        object CreateNewBlankScript(ScriptType scriptType);

        void CreateNewBlankScript(ScriptType scriptType, UIConnectionInfo connectionInfo, object connection);
    }
}
