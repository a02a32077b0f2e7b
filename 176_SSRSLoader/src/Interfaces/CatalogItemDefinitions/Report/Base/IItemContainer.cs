/*
 * Anything that holds report items. IItem extends it, so items can nest into a tree.
 */
using SSRSLoader.Interfaces.CatalogItemDefinitions.Report.Items.Base;
using System.Collections.Generic;

namespace SSRSLoader.Interfaces.CatalogItemDefinitions.Report.Base
{
    public interface IItemContainer
    {
        IEnumerable<IItem> Items { get; }
    }
}
