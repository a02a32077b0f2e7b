using System;
using System.Collections.Generic;
using System.Linq;

using SSRSLoader.CatalogItemDetails.Common;
using SSRSLoader.CatalogItemDetails.DataSource;
using SSRSLoader.CatalogItems.Base;
using SSRSLoader.DataOrigins.Soap.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Factories;
using SSRSLoader.Helpers;
using SSRSLoader.Interfaces.CatalogItemDetails.Common;
using SSRSLoader.Interfaces.CatalogItemDetails.DataSource;
using SSRSLoader.Interfaces.CatalogItems;
using SSRSLoader.Interfaces.CatalogItems.Base;
using IDefinition = SSRSLoader.Interfaces.CatalogItemDetails.DataSource.IDefinition;
using SSRSLoader.SoapSvc2005;
using Property = SSRSLoader.SoapSvc2005.Property;

namespace SSRSLoader.DataOrigins.Soap
{
    /// <summary>
    /// Specific SSRS 2005 SOAP API data origin 
    /// </summary>
    public class Soap2005DataOrigin : SoapDataOriginBase<ReportingService2005Soap, ReportingService2005SoapClient>
    {
        #region Constructors

        /// <summary>
        /// Initialize object data
        /// </summary>
        /// <param name="client">SOAP client</param>
        public Soap2005DataOrigin(ReportingService2005SoapClient client) : base(client)
        {
        }

        #endregion

        #region Methods

        /// <inheritdoc />
        public override IEnumerable<IDataSourceRef> GetDataSourceRefs(ICatalogItem catalogItem)
        {
            // The reference list is requested for any item type, not only for reports.
            IEnumerable<DataSource> dataSourceRefs = ReadDataSourceRefKernels(catalogItem);
            // Select is lazy, so a new wrapper is built each time the result is enumerated.
            return dataSourceRefs.Select(i => new DataSourceRef(i));
        }

        /// <inheritdoc />
        public override IDefinition GetDefinition(IDataSource catalogItem)
        {
            // This reads the contents of a shared data source item, found by its path.
            DataSourceDefinition definition = ReadDefinitionKernel(catalogItem);
            // The item's name is passed together with the raw definition so the wrapper can label
            // it.
            return new DefinitionSoap2005(Context, catalogItem, definition, catalogItem.Name);
        }

        /// <inheritdoc />
        public override byte[] GetDefinitionBytes(ICatalogItem catalogItem)
        {
            // While technically definition can be returned from all report types,
            // API is unable to get definition from all report types, so it is filtered here
            if (catalogItem is IReport)
            {
                // Only reports go to the service, because the API cannot return a definition for
                // every item type. All other items fall through to the base class, which returns
                // an empty array.
                byte[] definitionBytes;
                Client.GetReportDefinition(catalogItem.Path, out definitionBytes);
                return definitionBytes;
            }

            return base.GetDefinitionBytes(catalogItem);
        }

        /// <inheritdoc />
        public override IEnumerable<IParameter> GetParameters(ICatalogItem catalogItem)
        {
            // Parameters exist only for reports, so any other item gets an empty list with no
            // service call.
            if (catalogItem is IReport)
            {
                IEnumerable<ReportParameter> parameters = ReadParameterKernels((IReport)catalogItem);
                return parameters.Select(i => new Parameter(i));
            }

            return new IParameter[]{};
        }

        /// <inheritdoc />
        public override IEnumerable<IProperty> GetProperties(ICatalogItem catalogItem)
        {
            // Properties are requested for every item type.
            IEnumerable<Property> properties = ReadPropertyKernels(catalogItem);
            return properties.Select(i => new CatalogItemDetails.Common.Property(i));
        }

        /// <inheritdoc />
        protected override IEnumerable<CatalogItemBase> ReadAllCatalogItems()
        {
            IEnumerable<CatalogItem> catalogItems = ReadAllCatalogItemsKernels();
            // Only the kernels returned by GetRequiredCatalogItemKernels are turned into catalog
            // items.
            return catalogItems
                .GetRequiredCatalogItemKernels()
                .Select(i => CatalogItemFactory.Construct(i, Context));
        }

        /// <inheritdoc />
        protected override IEnumerable<CatalogItemBase> ReadChildren(ICatalogItem parent)
        {
            // The known parent is handed to the factory, so children are created already linked to
            // it.
            IEnumerable<CatalogItem> catalogItems = ReadChildrenKernels(parent);
            return catalogItems
                .GetRequiredCatalogItemKernels()
                .Select(i => CatalogItemFactory.Construct(i, Context, parent));
        }

        /// <inheritdoc />
        protected override CatalogItemBase ReadParent(ICatalogItem child)
        {
            // No parent object is passed to the factory for the item read here.
            CatalogItem parent = ReadParentKernel(child);
            return CatalogItemFactory.Construct(parent, Context);
        }

        /// <inheritdoc />
        protected override IEnumerable<CatalogItemBase> ReadRootCatalogItems()
        {
            IEnumerable<CatalogItem> catalogItems = ReadRootCatalogItemsKernels();
            return catalogItems
                .GetRequiredCatalogItemKernels()
                .Select(i => CatalogItemFactory.Construct(i, Context, null));
        }

        /// <summary>
        /// Read all catalog items by invoking API call
        /// </summary>
        /// <returns>All catalog items</returns>
        private IEnumerable<CatalogItem> ReadAllCatalogItemsKernels()
        {
            // The recursive flag set to true returns the whole tree below the root in one call.
            Client.ListChildren(CatalogItemSoapPathHelper.RootPath, true, out CatalogItem[] catalogItems);
            return catalogItems;
        }

        /// <summary>
        /// Read all catalog item children by invoking API call
        /// </summary>
        /// <param name="parent">Parent catalog item</param>
        /// <returns>All catalog item children</returns>
        private IEnumerable<CatalogItem> ReadChildrenKernels(ICatalogItem parent)
        {
            // The recursive flag set to false returns only the direct children of the given path.
            Client.ListChildren(parent.Path, false, out CatalogItem[] catalogItems);
            return catalogItems;
        }

        /// <summary>
        /// Read data source references kernel by invoking API call
        /// </summary>
        /// <param name="catalogItem">Catalog item for that we are reading data source</param>
        /// <returns>Data source references</returns>
        private IEnumerable<DataSource> ReadDataSourceRefKernels(ICatalogItem catalogItem)
        {
            Client.GetItemDataSources(catalogItem.Path, out DataSource[] dataSources);
            return dataSources;
        }

        /// <summary>
        /// Read data source definition kernel by invoking API call
        /// </summary>
        /// <param name="catalogItem">Catalog item for that we are reading data source</param>
        /// <returns>Data source definition</returns>
        private DataSourceDefinition ReadDefinitionKernel(IDataSource catalogItem)
        {
            Client.GetDataSourceContents(catalogItem.Path, out DataSourceDefinition definition);
            return definition;
        }

        /// <summary>
        /// Read report parameter kernels by invoking API call
        /// </summary>
        /// <param name="catalogItem">Catalog item that we want parameters from</param>
        /// <returns>Report parameters</returns>
        private IEnumerable<ReportParameter> ReadParameterKernels(IReport catalogItem)
        {
            // The report's current definition is used with no history snapshot, no rendering mode,
            // and no supplied values or credentials.
            Client.GetReportParameters(catalogItem.Path, null, false, null, null, out ReportParameter[] parameters);
            return parameters;
        }

        /// <summary>
        /// Read direct child parent catalog item for provided catalog item
        /// </summary>
        /// <param name="child">Catalog item whose parent is read</param>
        /// <returns>Catalog item parent</returns>
        private CatalogItem ReadParentKernel(ICatalogItem child)
        {
            // For example, a child at /A/B/C has the parent path /A/B, and the parent's parent
            // path is /A.
            string parentPath = CatalogItemSoapPathHelper.GetParentPath(child.Path);
            // At root level, null is returned instead of an item.
            if (CatalogItemSoapPathHelper.IsRootItemPath(parentPath))
                return null; // on root level it just means that provided item was at root level

            string parentsParentPath = CatalogItemSoapPathHelper.GetParentPath(parentPath);

            // Read catalog items for parent's parent path, and get item that was asked to be read as output result
            Client.ListChildren(parentsParentPath, false, out CatalogItem[] result);
            // Single throws if the service returns no item with that path, or more than one.
            return result.Single(i => i.Path == parentPath);
        }

        /// <summary>
        /// Read property kernel values
        /// </summary>
        /// <param name="catalogItem">Catalog item that we want properties from</param>
        /// <returns>Properties</returns>
        private IEnumerable<Property> ReadPropertyKernels(ICatalogItem catalogItem)
        {
            // A null property list asks the service for the item's properties without naming any.
            Client.GetProperties(null, catalogItem.Path, null, out Property[] properties);
            return properties;
        }

        /// <summary>
        /// Read first-level catalog items provided from data origin
        /// </summary>
        /// <returns>List of catalog items</returns>
        private IEnumerable<CatalogItem> ReadRootCatalogItemsKernels()
        {
            // The recursive flag set to false limits the result to first-level items under the
            // root path.
            Client.ListChildren(CatalogItemSoapPathHelper.RootPath, false, out CatalogItem[] catalogItems);
            return catalogItems;
        }

        #endregion
    }
}
