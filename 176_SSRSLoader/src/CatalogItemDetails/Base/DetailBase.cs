/*
 * Holds the Context and host catalog item that every detail wrapper shares. Its DataOrigin is read
 * from Context on each access.
 */
using SSRSLoader.CatalogItems.Base;
using SSRSLoader.Interfaces;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDetails.Base
{
    public abstract class DetailBase
    {
        protected DetailBase(Context context, ICatalogItem host)
        {
            Context = context;
            Host = host;
        }

        protected Context Context { get; }

        protected IDataOrigin DataOrigin => Context.DataOrigin;

        protected ICatalogItem Host { get; }
    }
}
