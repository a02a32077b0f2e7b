// Stand-in for SSMS's script factory: opens a blank query window and tells the active window's connection.
namespace Microsoft.SqlServer.Management.UI.VSIntegration.Editors
{
    public interface IScriptFactory
    {
        CurrentlyActiveWndConnectionInfo CurrentlyActiveWndConnectionInfo { get; }

        object CreateNewBlankScript(ScriptType scriptType);
    }
}
