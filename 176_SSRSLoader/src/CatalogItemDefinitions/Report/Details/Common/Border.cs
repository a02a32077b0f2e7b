/*
 * Groups a report item's border colour, style and width into one object. Each public constructor
 * takes the StyleType of one schema generation (2005, 2008, 2010 or 2016). It passes that same
 * data to the matching BorderColor, BorderStyle and BorderWidth constructors, so all three parts
 * come from one style. Every public constructor first chains to the protected one, which hands the
 * context and host to DetailBase.
 */
using SSRSLoader.CatalogItemDetails.Base;
using SSRSLoader.Interfaces.CatalogItems.Base;
using SSRSLoader.Interfaces.CatalogItemDefinitions.Report.Details.Common;
using v2005 = SSRSLoader.CatalogItemDefinitions.Report.Details.v2005;
using v2008 = SSRSLoader.CatalogItemDefinitions.Report.Details.v2008;
using v2010 = SSRSLoader.CatalogItemDefinitions.Report.Details.v2010;
using v2016 = SSRSLoader.CatalogItemDefinitions.Report.Details.v2016;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.Common

{
    public class Border: DetailBase, IBorder
    {
        /// <summary>
        /// On its own this sets no parts: Color, Style and Width stay null unless a public
        /// constructor follows.
        /// </summary>
        protected Border(Context context, ICatalogItem host) : base(context, host)
        {
        }

        /// <summary>
        /// 2005 style data holds per-side values inside separate colour, style and width elements.
        /// The later generations keep them under Border and the four side borders. The part classes
        /// deal with that difference.
        /// </summary>
        public Border(Context context, ICatalogItem host, v2005.StyleType data): this(context, host)
        {
            Color = new BorderColor(context, host, data);
            Style = new BorderStyle(context, host, data);
            Width = new BorderWidth(context, host, data);
        }

        public Border(Context context, ICatalogItem host, v2008.StyleType data) : this(context, host)
        {
            Color = new BorderColor(context, host, data);
            Style = new BorderStyle(context, host, data);
            Width = new BorderWidth(context, host, data);
        }

        public Border(Context context, ICatalogItem host, v2010.StyleType data) : this(context, host)
        {
            Color = new BorderColor(context, host, data);
            Style = new BorderStyle(context, host, data);
            Width = new BorderWidth(context, host, data);
        }

        public Border(Context context, ICatalogItem host, v2016.StyleType data) : this(context, host)
        {
            Color = new BorderColor(context, host, data);
            Style = new BorderStyle(context, host, data);
            Width = new BorderWidth(context, host, data);
        }

        public IBorderColor Color { get; }
        public IBorderStyle Style { get; }
        public IBorderWidth Width { get; }
    }
}
