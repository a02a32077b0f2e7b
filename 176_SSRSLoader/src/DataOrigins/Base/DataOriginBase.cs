using System.Collections.Generic;
using System.Linq;

using SSRSLoader.CatalogItems.Base;
using SSRSLoader.Interfaces;
using SSRSLoader.Interfaces.CatalogItemDetails.Common;
using SSRSLoader.Interfaces.CatalogItemDetails.DataSource;
using SSRSLoader.Interfaces.CatalogItems;
using SSRSLoader.Interfaces.CatalogItems.Base;
using IDefinition = SSRSLoader.Interfaces.CatalogItemDetails.DataSource.IDefinition;

namespace SSRSLoader.DataOrigins.Base
{
    /// <summary>
    /// Base class for deriving data origins
    /// </summary>
    public abstract class DataOriginBase : IDataOrigin
    {
        #region Members

        /// <summary>
        /// All catalog items stored in cache
        /// </summary>
        private readonly List<ICatalogItem> m_catalogItemsCache = new List<ICatalogItem>();

        /// <summary>
        /// Indicates whether catalog items are read in cache
        /// </summary>
        private bool m_allCatalogItemsAreCached;

        /// <summary>
        /// Indicates whether root catalog items are read in cache
        /// </summary>
        private bool m_allRootCatalogItemsAreCached;

        #endregion

        #region Properties

        /// <inheritdoc />
        public abstract string PathSeparator { get; }

        /// <inheritdoc />
        public abstract string RootPath { get; }

        /// <summary>
        /// Context that calls this data origin
        /// </summary>
        protected Context Context { get; private set; }

        #endregion

        #region Methods

        /// <inheritdoc />
        public IEnumerable<ICatalogItem> GetAllCatalogItems()
        {
            // Once the full tree has been read, every call is answered from the cache with no
            // further service calls. The returned object is the cache list itself, so callers see
            // items added later.
            if (m_allCatalogItemsAreCached)
                return m_catalogItemsCache;

            // The Id filter runs lazily while AddRange enumerates. Items already cached by earlier
            // child, root or parent reads keep their existing instances and are not added twice.
            IEnumerable<CatalogItemBase> catalogItems =
                ReadAllCatalogItems()
                .Where(f => m_catalogItemsCache
                    .All(c => c.Id != f.Id));

            m_catalogItemsCache.AddRange(catalogItems);
            // A full read contains the root level too, so later root queries can also be served
            // from the cache.
            m_allRootCatalogItemsAreCached = true;
            m_allCatalogItemsAreCached = true;
            return m_catalogItemsCache;
        }

        /// <inheritdoc />
        public IEnumerable<ICatalogItem> GetChildren(ICatalogItem parent)
        {
            // Only folders can have children, so any other item gets an empty result without
            // calling the service.
            if (!(parent is IFolder))
                return new ICatalogItem[]{};

            // With the full tree cached, children are found by the relation check instead of
            // asking the service.
            if (m_allCatalogItemsAreCached)
                return m_catalogItemsCache
                    .Where(i => IsDirectChildOf(i, parent));

            // Without a full cache, the service is queried on every call, even for the same
            // parent. The Id filter stops repeated calls from adding duplicates.
            IEnumerable<CatalogItemBase> children =
                ReadChildren(parent)
                .Where(f => m_catalogItemsCache
                    .All(c => c.Id != f.Id));

            // The result is taken from the whole cache, so children cached by earlier reads are
            // included as well as the ones just fetched.
            m_catalogItemsCache.AddRange(children);
            return m_catalogItemsCache
                .Where(i => IsDirectChildOf(i, parent))
                .ToList();
        }

        /// <inheritdoc />
        public virtual byte[] GetDefinitionBytes(ICatalogItem catalogItem)
        {
            // Most data origins that support getting definition out from a same place where reports are retrieved, can read definition for each report in list of all reports
            // This method should be overridden from data origins that don't uniformly provide definition for each report type
            return new byte[]{};
        }

        /// <inheritdoc />
        public abstract IEnumerable<IDataSourceRef> GetDataSourceRefs(ICatalogItem catalogItem);

        /// <inheritdoc />
        public abstract IDefinition GetDefinition(IDataSource catalogItem);

        /// <inheritdoc />
        public abstract IEnumerable<IParameter> GetParameters(ICatalogItem catalogItem);

        /// <inheritdoc />
        public ICatalogItem GetParent(ICatalogItem child)
        {
            // Root items have no parent to return, so null comes back before the cache or the
            // service is touched.
            if (IsRootItem(child))
                return null;

            // Single throws if the cache holds no matching parent or more than one, so the
            // relation checks must find exactly one.
            if (m_allCatalogItemsAreCached)
                return m_catalogItemsCache
                    .Single(i => IsDirectParentOf(i, child));

            // If was provided only one child item, the cache wouldn't contain parent item and all items from data origin
            // If cache already contains parent, return it 
            ICatalogItem cachedItem = m_catalogItemsCache
                .SingleOrDefault(i => IsDirectParentOf(i, child));

            // A parent found here may have come from an earlier child, root or parent read.
            if (cachedItem != null)
                return cachedItem;

            // If cache doesn't contain parent, get it through data origin
            ICatalogItem readItem = ReadParent(child);
            // This is added without an Id check, because the lookup above found no cached item in
            // the parent relation.
            m_catalogItemsCache.Add(readItem);
            return readItem;
        }

        /// <inheritdoc />
        public abstract IEnumerable<IProperty> GetProperties(ICatalogItem catalogItem);

        /// <inheritdoc />
        public IEnumerable<ICatalogItem> GetRootCatalogItems()
        {
            // Either flag means every root item is already cached, so roots are picked out of the
            // cache without a service call.
            if (m_allCatalogItemsAreCached || m_allRootCatalogItemsAreCached)
                return m_catalogItemsCache.Where(IsRootItem).ToList();

            IEnumerable<CatalogItemBase> rootItems =
                ReadRootCatalogItems()
                .Where(f => m_catalogItemsCache
                    .All(c => c.Id != f.Id));

            m_catalogItemsCache.AddRange(rootItems);
            // Only the root flag is set here, because the deeper levels have not been read.
            m_allRootCatalogItemsAreCached = true;
            return m_catalogItemsCache.Where(IsRootItem).ToList();
        }

        /// <inheritdoc />
        public abstract bool IsDirectChildOf(ICatalogItem child, ICatalogItem possibleParent);

        /// <inheritdoc />
        public abstract bool IsDirectParentOf(ICatalogItem parent, ICatalogItem possibleChild);

        /// <inheritdoc />
        public abstract bool IsRootItem(ICatalogItem item);

        /// <inheritdoc />
        public void Init(Context context)
        {
            // The read methods pass Context into the item factory, so Init must run before any
            // catalog read.
            Context = context;
        }

        /// <summary>
        /// Read all catalog items provided from data origin
        /// </summary>
        /// <returns>List of catalog items</returns>
        protected abstract IEnumerable<CatalogItemBase> ReadAllCatalogItems();

        /// <summary>
        /// Read immediate children that belong to catalog item
        /// </summary>
        /// <param name="parent">Catalog item whose children are collected</param>
        /// <returns>List of immediate children</returns>
        protected abstract IEnumerable<CatalogItemBase> ReadChildren(ICatalogItem parent);

        /// <summary>
        /// Gets the parent item for a provided catalog item
        /// </summary>
        /// <param name="child">Catalog item whose parent should be read</param>
        /// <returns>Parent catalog item</returns>
        protected abstract CatalogItemBase ReadParent(ICatalogItem child);

        /// <summary>
        /// Read first-level catalog items provided from data origin
        /// </summary>
        /// <returns>List of catalog items</returns>
        protected abstract IEnumerable<CatalogItemBase> ReadRootCatalogItems();

        #endregion
    }
}
