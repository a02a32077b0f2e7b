/*
 * The source of catalog data behind an agent. AgentBase copies its full and root item lists into a
 * CatalogItemSet. It also gives the path separator and root path of its own path scheme, and
 * navigation between parents and children. Per item, it reads definitions, raw definition bytes,
 * parameters, properties and data source references.
 */
using SSRSLoader.Interfaces.CatalogItems;
using SSRSLoader.Interfaces.CatalogItems.Base;
using SSRSLoader.Interfaces.CatalogItemDetails.Common;
using System.Collections.Generic;

namespace SSRSLoader.Interfaces
{
    public interface IDataOrigin
    {
        string PathSeparator { get; }
        string RootPath { get; }

        IEnumerable<ICatalogItem> GetAllCatalogItems();
        IEnumerable<ICatalogItem> GetChildren(ICatalogItem parent);
        IEnumerable<IDataSourceRef> GetDataSourceRefs(ICatalogItem catalogItem);
        /// <summary>
        /// Takes a data source catalog item and returns its parsed definition, while
        /// GetDefinitionBytes returns raw bytes for any item.
        /// </summary>
        CatalogItemDetails.DataSource.IDefinition GetDefinition(IDataSource catalogItem);
        byte[] GetDefinitionBytes(ICatalogItem catalogItem);
        IEnumerable<IParameter> GetParameters(ICatalogItem catalogItem);
        ICatalogItem GetParent(ICatalogItem child);
        IEnumerable<IProperty> GetProperties(ICatalogItem catalogItem);
        IEnumerable<ICatalogItem> GetRootCatalogItems();
        bool IsDirectChildOf(ICatalogItem child, ICatalogItem possibleParent);
        bool IsDirectParentOf(ICatalogItem parent, ICatalogItem possibleChild);
        bool IsRootItem(ICatalogItem item);
    }
}
