// Stand-in for SSMS's navigable Object Explorer item: its node, its children, whether it is a leaf, the tag the host keeps on it, its refresh and its services.
using System;
using System.Collections.Generic;

namespace Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer
{
    public interface INavigableItem : IServiceProvider
    {
        INodeInformation Context { get; }

        object Tag { get; }

        IEnumerable<INavigableItem> GetChildren(ItemScope scope);

        bool IsLeaf(ItemScope scope);

        void Refresh(NavigableItemRefreshFlags flags);
    }
}
