// Stand-in for the SQL Server Management Studio editor assembly, which only the running host provides: the script kind the add-in framework asks the host's script factory for.
namespace Microsoft.SqlServer.Management.UI.VSIntegration.Editors
{
    public enum ScriptType
    {
        Sql
    }
}
