/*
 * Reads a report server catalog through the 2006 SOAP client. Most public getters call a private
 * Read…Kernels method, which makes one client call keyed by the item's path; the getter then wraps
 * the returned proxy objects in the loader's own detail types. Catalog traversal (all items,
 * roots, children, parent) filters kernels with GetRequiredCatalogItemKernels and builds items
 * with CatalogItemFactory. Listing every item walks the folder tree recursively, issuing one
 * ListChildren call per folder. No trusted user header is ever sent.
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
using SSRSLoader.SoapSvc2006;
using CatalogItem = SSRSLoader.SoapSvc2006.CatalogItem;
using Property = SSRSLoader.SoapSvc2006.Property;
using IDefinition = SSRSLoader.Interfaces.CatalogItemDetails.DataSource.IDefinition;

namespace SSRSLoader.DataOrigins.Soap;

/// <summary>
///     Represents a SOAP 2006 data origin.
/// </summary>
internal class Soap2006DataOrigin : SoapDataOriginBase<ReportingService2006Soap, ReportingService2006SoapClient>
{
    /// <inheritdoc />
    public Soap2006DataOrigin(ReportingService2006SoapClient client) : base(client)
    {
    }

    /// <summary>
    /// Always null, so every client call in this class passes a null trusted user header.
    /// </summary>
    private TrustedUserHeader TrustedUserHeader => null;

    /// <inheritdoc />
    public override IEnumerable<IDataSourceRef> GetDataSourceRefs(ICatalogItem catalogItem)
    {
        // The SOAP call runs immediately, but each DataSourceRef is built only when the returned
        // sequence is enumerated.
        return ReadDataSourceRefKernels(catalogItem).Select(i => new DataSourceRef(i));
    }

    /// <inheritdoc />
    public override IDefinition GetDefinition(IDataSource catalogItem)
    {
        var kernel = ReadDefinitionKernel(catalogItem);
        // The raw DataSourceDefinition kernel is wrapped together with the context, the item and
        // the item's name.
        var result = new DefinitionSoap2006(Context, catalogItem, kernel, catalogItem.Name);

        return result;
    }

    /// <inheritdoc />
    public override byte[] GetDefinitionBytes(ICatalogItem catalogItem)
    {
        // Only reports are read here, via GetReportDefinition; every other item type falls through
        // to the base implementation.
        if (catalogItem is IReport)
        {
            Client.GetReportDefinition(TrustedUserHeader, catalogItem.Path, out var result);
            return result;
        }

        return base.GetDefinitionBytes(catalogItem);
    }

    /// <inheritdoc />
    public override IEnumerable<IParameter> GetParameters(ICatalogItem catalogItem)
    {
        // Non-report items get an empty array without any server call; reports get one
        // GetReportParameters call.
        return catalogItem is not IReport
            ? new IParameter[] { }
            : ReadParameterKernels(catalogItem as IReport).Select(i => new Parameter(i));
    }

    /// <inheritdoc />
    public override IEnumerable<IProperty> GetProperties(ICatalogItem catalogItem)
    {
        return ReadPropertyKernels(catalogItem).Select(i => new CatalogItemDetails.Common.Property(i));
    }

    /// <inheritdoc />
    protected override IEnumerable<CatalogItemBase> ReadAllCatalogItems()
    {
        // Items are built with no parent argument, unlike ReadChildren, which hands the known
        // parent to the factory.
        return ReadAllCatalogItemsKernels()
            .GetRequiredCatalogItemKernels()
            .Select(i => CatalogItemFactory.Construct(i, Context));
    }

    /// <inheritdoc />
    protected override IEnumerable<CatalogItemBase> ReadChildren(ICatalogItem parent)
    {
        return ReadChildrenKernels(parent).GetRequiredCatalogItemKernels().Select(i => CatalogItemFactory.Construct(i, Context, parent));
    }

    /// <inheritdoc />
    protected override CatalogItemBase ReadParent(ICatalogItem child)
    {
        // When the server lists no parents, ReadParentKernel returns null and that null goes
        // straight to the factory.
        return CatalogItemFactory.Construct(ReadParentKernel(child), Context);
    }

    /// <inheritdoc />
    protected override IEnumerable<CatalogItemBase> ReadRootCatalogItems()
    {
        // Root items are constructed with an explicit null parent.
        return ReadRootCatalogItemsKernels().GetRequiredCatalogItemKernels().Select(i => CatalogItemFactory.Construct(i, Context, null));
    }

    private IEnumerable<CatalogItem> ReadAllCatalogItemsKernels()
    {
        var result = new List<CatalogItem>();

        // One list is shared by the whole recursion. For example, with root children A (folder)
        // and B, and C inside A, the list ends up as A, B, C.
        ReadCatalogItemsKernelsRecurcively(CatalogItemSoapPathHelper.RootPath, result);

        return result;
    }

    private void ReadCatalogItemsKernelsRecurcively(string path, List<CatalogItem> result)
    {
        // Each call makes one server round trip, so the total number of calls equals the number of
        // folders visited plus one for the starting path.
        Client.ListChildren(TrustedUserHeader, path, out var children);
        result.AddRange(children);

        // Only items typed Folder are descended into; every other item is added but not listed
        // further.
        foreach (var subItem in children.Where(i => i.Type == ItemTypeEnum.Folder))
        {
            ReadCatalogItemsKernelsRecurcively(subItem.Path, result);
        }
    }

    private IEnumerable<CatalogItem> ReadChildrenKernels(ICatalogItem parent)
    {
        Client.ListChildren(TrustedUserHeader, parent.Path, out var result);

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

    private IEnumerable<ReportParameter> ReadParameterKernels(IReport catalogItem)
    {
        // Null is passed for the three arguments after the path.
        Client.GetReportParameters(TrustedUserHeader, catalogItem.Path, null, null, null, out var result);

        return result;
    }

    private CatalogItem ReadParentKernel(ICatalogItem child)
    {
        var kernels = ReadParentKernels(child);

        // With no parent kernels, the method returns null before reaching Single, which would
        // throw on an empty sequence.
        if (!kernels.AnySafe())
        {
            return null;
        }

        // Among the returned kernels, Single keeps the one that is the child's direct parent; it
        // throws if none or more than one matches.
        return kernels.Single(i => i.IsDirectParentOf(child));
    }

    private IEnumerable<CatalogItem> ReadParentKernels(ICatalogItem child)
    {
        // This client's ListParents returns its array directly instead of through an out
        // parameter.
        return Client.ListParents(TrustedUserHeader, child.Path);
    }

    private IEnumerable<Property> ReadPropertyKernels(ICatalogItem catalogItem)
    {
        Client.GetProperties(TrustedUserHeader, catalogItem.Path, null, out var result);

        return result;
    }

    private IEnumerable<CatalogItem> ReadRootCatalogItemsKernels()
    {
        // Lists only the direct children of the root; no recursion happens here.
        Client.ListChildren(TrustedUserHeader, CatalogItemSoapPathHelper.RootPath, out var result);

        return result;
    }
}
