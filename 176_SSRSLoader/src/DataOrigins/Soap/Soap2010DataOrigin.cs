/*
 * Reads a report server catalog through the 2010 SOAP client, turning each client call keyed by an
 * item's path into the loader's detail and catalog item types. ListChildren takes a recursive
 * flag: the full catalog comes from one call with true, while roots and children use false.
 * Traversal results are filtered with GetRequiredCatalogItemKernels and built by
 * CatalogItemFactory. Definition bytes come from GetItemDefinition for reports, shared data sets
 * and data sources. Parameters are requested for any item type.
 */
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
using SSRSLoader.SoapSvc2010;
using Property = SSRSLoader.SoapSvc2010.Property;
using IDefinition = SSRSLoader.Interfaces.CatalogItemDetails.DataSource.IDefinition;

namespace SSRSLoader.DataOrigins.Soap;

/// <summary>
///     Represents a SOAP 2010 data origin.
/// </summary>
internal class Soap2010DataOrigin : SoapDataOriginBase<ReportingService2010Soap, ReportingService2010SoapClient>
{
    /// <inheritdoc />
    public Soap2010DataOrigin(ReportingService2010SoapClient client) : base(client)
    {
    }

    /// <inheritdoc />
    public SoapSvc2010.TrustedUserHeader TrustedUserHeader => null;

    /// <inheritdoc />
    public override IEnumerable<IDataSourceRef> GetDataSourceRefs(ICatalogItem catalogItem)
    {
        // The data sources are fetched at once; the DataSourceRef wrappers are built lazily when
        // the sequence is enumerated.
        return ReadDataSourceRefKernels(catalogItem).Select(i => new DataSourceRef(i));
    }

    /// <inheritdoc />
    public override IDefinition GetDefinition(IDataSource catalogItem)
    {
        var kernel = ReadDefinitionKernel(catalogItem);
        // The DataSourceDefinition kernel is wrapped together with the context, the item and the
        // item's name.
        var result = new DefinitionSoap2010(Context, catalogItem, kernel, catalogItem.Name);

        return result;
    }

    /// <inheritdoc />
    public override byte[] GetDefinitionBytes(ICatalogItem catalogItem)
    {
        // Reports, shared data sets and data sources share one GetItemDefinition call; all other
        // types use the base implementation.
        if (catalogItem is IReport or ISharedDataSet or IDataSource)
        {
            // Null is passed literally as the header here, which matches the null that
            // TrustedUserHeader would return.
            Client.GetItemDefinition(null, catalogItem.Path, out var result);
            return result;
        }

        return base.GetDefinitionBytes(catalogItem);
    }

    /// <inheritdoc />
    public override IEnumerable<IParameter> GetParameters(ICatalogItem catalogItem)
    {
        // There is no item-type filter: every item, report or not, goes to GetItemParameters.
        return ReadParameterKernels(catalogItem).Select(i => new Parameter(i));
    }

    /// <inheritdoc />
    public override IEnumerable<IProperty> GetProperties(ICatalogItem catalogItem)
    {
        return ReadPropertyKernels(catalogItem).Select(i => new CatalogItemDetails.Common.Property(i));
    }

    /// <inheritdoc />
    public virtual IEnumerable<CatalogItem> ReadAllCatalogItemsKernels()
    {
        // With the recursive flag set to true, one server call returns the whole tree below the
        // root.
        Client.ListChildren(TrustedUserHeader, CatalogItemSoapPathHelper.RootPath, true, out var result);

        return result;
    }

    /// <inheritdoc />
    public virtual IEnumerable<CatalogItem> ReadRootCatalogItemsKernels()
    {
        // With the flag set to false, only the root's direct children are returned.
        Client.ListChildren(TrustedUserHeader, CatalogItemSoapPathHelper.RootPath, false, out var result);

        return result;
    }

    /// <inheritdoc />
    protected override IEnumerable<CatalogItemBase> ReadAllCatalogItems()
    {
        // Items are built with no parent argument, so any parent is left for the factory or for
        // later lookup.
        return ReadAllCatalogItemsKernels()
            .GetRequiredCatalogItemKernels()
            .Select(i => CatalogItemFactory.Construct(i, Context));
    }

    /// <inheritdoc />
    protected override IEnumerable<CatalogItemBase> ReadChildren(ICatalogItem parent)
    {
        // The known parent is handed to the factory for each child built.
        return ReadChildrenKernels(parent).GetRequiredCatalogItemKernels().Select(i => CatalogItemFactory.Construct(i, Context, parent));
    }

    /// <inheritdoc />
    protected override CatalogItemBase ReadParent(ICatalogItem child)
    {
        // When the server lists no parents, ReadParentKernel returns null and the factory receives
        // that null.
        return CatalogItemFactory.Construct(ReadParentKernel(child), Context);
    }

    /// <inheritdoc />
    protected override IEnumerable<CatalogItemBase> ReadRootCatalogItems()
    {
        // Root items are constructed with an explicit null parent.
        return ReadRootCatalogItemsKernels().GetRequiredCatalogItemKernels().Select(i => CatalogItemFactory.Construct(i, Context, null));
    }

    private IEnumerable<CatalogItem> ReadChildrenKernels(ICatalogItem parent)
    {
        // Non-recursive, so only the parent's immediate children come back.
        Client.ListChildren(TrustedUserHeader, parent.Path, false, out var result);

        return result;
    }

    private IEnumerable<DataSource> ReadDataSourceRefKernels(ICatalogItem catalogItem)
    {
        Client.GetItemDataSources(TrustedUserHeader, catalogItem.Path, out var result);

        return result;
    }

    private DataSourceDefinition ReadDefinitionKernel(IDataSource catalogItem)
    {
        Client.GetDataSourceContents(TrustedUserHeader, catalogItem.Path, out var result);

        return result;
    }

    private IEnumerable<ItemParameter> ReadParameterKernels(ICatalogItem catalogItem)
    {
        // Apart from the path and the false flag, the remaining arguments are passed as null.
        Client.GetItemParameters(TrustedUserHeader, catalogItem.Path, null, false, null, null, out var result);

        return result;
    }

    private CatalogItem ReadParentKernel(ICatalogItem child)
    {
        var kernels = ReadParentKernels(child);

        // An empty parent list yields null before Single is reached, because Single would throw on
        // no match.
        if (!kernels.AnySafe())
        {
            return null;
        }

        // Keeps the single kernel that is the child's direct parent; Single throws if zero or
        // several match.
        return kernels.Single(i => i.IsDirectParentOf(child));
    }

    private IEnumerable<CatalogItem> ReadParentKernels(ICatalogItem child)
    {
        Client.ListParents(TrustedUserHeader, child.Path, out var result);

        return result;
    }

    private IEnumerable<Property> ReadPropertyKernels(ICatalogItem catalogItem)
    {
        // This overload takes an extra leading argument, passed as null, ahead of the header and
        // path.
        Client.GetProperties(null, TrustedUserHeader, catalogItem.Path, null, out var result);

        return result;
    }
}
