/*
 * A set of catalog items that can be both enumerated and read by integer index.
 */
using SSRSLoader.Interfaces.CatalogItems.Base;
using System.Collections;
using System.Collections.Generic;

namespace SSRSLoader.Interfaces
{
    public interface ICatalogItemSet : IEnumerable<ICatalogItem>
    {
        ICatalogItem this[int index] { get; }
    }
}
