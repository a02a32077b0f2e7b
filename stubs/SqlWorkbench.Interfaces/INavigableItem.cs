// Stand-in for SSMS's navigable Object Explorer item: its node, its children and its refresh.
using System.Collections.Generic;

namespace Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer
{
    public interface INavigableItem
    {
        INodeInformation Context { get; }

        IEnumerable<INavigableItem> GetChildren(ItemScope scope);

        void Refresh(NavigableItemRefreshFlags flags);
    }
}
