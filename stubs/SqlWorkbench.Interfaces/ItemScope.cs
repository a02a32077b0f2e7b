// Stand-in for SSMS's Object Explorer item scope: the item itself, its immediate children or all below.
namespace Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer
{
    public enum ItemScope
    {
        Immediate,
        All,
        Self
    }
}
