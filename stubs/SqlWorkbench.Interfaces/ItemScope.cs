// Stand-in for SSMS's Object Explorer child scope: the immediate children or all below.
namespace Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer
{
    public enum ItemScope
    {
        Immediate,
        All
    }
}
