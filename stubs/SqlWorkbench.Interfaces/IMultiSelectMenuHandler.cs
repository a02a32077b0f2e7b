// Stand-in for SSMS's Object Explorer menu handler over one or more selected nodes.
namespace Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer
{
    public interface IMultiSelectMenuHandler : IMenuHandler
    {
        bool InvokeOnMultipleObjects { get; }

        INodeInformation[] Parents { get; set; }
    }
}
