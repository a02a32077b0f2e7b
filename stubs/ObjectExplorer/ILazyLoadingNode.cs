// Stand-in for SSMS's lazily filled Object Explorer node interface: whether its children are being filled.
namespace Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer
{
    public interface ILazyLoadingNode
    {
        bool Expanding { get; }
    }
}
