// Stand-in for SSMS's Object Explorer item scope: which items a tree query covers.
namespace Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer
{
    public enum ItemScope
    {
        Self
    }
}
