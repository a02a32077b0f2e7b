using SSRSLoader.DataOrigins.Base;
using SSRSLoader.Helpers;
using SSRSLoader.Interfaces.CatalogItems.Base;
using System.ServiceModel;

namespace SSRSLoader.DataOrigins.Soap.Base;

/// <summary>
///     Represents a SOAP data origin.
/// </summary>
/// <typeparam name="TChanell">TChanell</typeparam>
/// <typeparam name="TClient">TClient</typeparam>
public abstract class SoapDataOriginBase<TChanell, TClient> : DataOriginBase
    where TChanell : class
    where TClient : ClientBase<TChanell>
{
    /// <summary>
    ///     Initializes a new instance of the <see cref="SoapDataOriginBase{TChanell, TClient}" /> class.
    /// </summary>
    /// <param name="client">Client</param>
    protected SoapDataOriginBase(TClient client)
    {
        // The client is kept for the object's whole life and is never closed or disposed here.
        Client = client;
    }

    /// <summary>
    ///     Gets the client.
    /// </summary>
    protected TClient Client { get; }

    /// <inheritdoc />
    public override string PathSeparator => @"/";

    /// <inheritdoc />
    public override string RootPath => CatalogItemSoapPathHelper.RootPath;

    /// <inheritdoc />
    public override bool IsDirectChildOf(ICatalogItem child, ICatalogItem possibleParent)
    {
        // The helper takes the parent path first, so the arguments are swapped relative to this
        // method's parameter order.
        return CatalogItemSoapPathHelper.AreDirectParentAndChild(possibleParent.Path, child.Path);
    }

    /// <inheritdoc />
    public override bool IsDirectParentOf(ICatalogItem parent, ICatalogItem possibleChild)
    {
        // Same path test as IsDirectChildOf, with the roles given in parent then child order.
        return CatalogItemSoapPathHelper.AreDirectParentAndChild(parent.Path, possibleChild.Path);
    }

    /// <inheritdoc />
    public override bool IsRootItem(ICatalogItem item)
    {
        // Root status is decided only from the path string, with no service call.
        return CatalogItemSoapPathHelper.IsRootItemPath(item.Path);
    }
}
