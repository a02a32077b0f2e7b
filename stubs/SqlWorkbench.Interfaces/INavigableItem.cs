// Stand-in for SSMS's Object Explorer tree item: its children, whether it is a leaf, and the tag the host keeps on it.
using System;
using System.Collections.Generic;

namespace Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer
{
    public interface INavigableItem : IServiceProvider
    {
        object Tag { get; }

        IEnumerable<INavigableItem> GetChildren(ItemScope scope);

        bool IsLeaf(ItemScope scope);
    }
}
