using System.Collections;
using System.Collections.Generic;
using System.Linq;
using SSRSLoader.Interfaces;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader
{
    /// <summary>
    /// A fixed snapshot of catalog items, enumerable and indexed by position.
    /// </summary>
    public class CatalogItemSet : ICatalogItemSet
    {
        private readonly ICatalogItem[] m_items;

        public CatalogItemSet()
            : this(new ICatalogItem[0])
        {
        }

        public CatalogItemSet(IEnumerable<ICatalogItem> items)
        {
            m_items = items.ToArray();
        }

        public ICatalogItem this[int index] => m_items[index];

        public IEnumerator<ICatalogItem> GetEnumerator()
        {
            return ((IEnumerable<ICatalogItem>)m_items).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
