/*
 * Reads border style for the default and for each side from a report style in one of four schema
 * generations. For 2005 it reads the BorderStyle element's members. For later generations it reads
 * Style from Border and from the four side border elements. Unlike colour and width, no value gets
 * a fallback.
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
    public class BorderStyle : DetailBase, IBorderStyle
    {
        protected BorderStyle(Context context, ICatalogItem host) : base(context, host)
        {
        }

        public BorderStyle(Context context, ICatalogItem host, v2005.StyleType data): this(context, host)
        {
            // Default is copied as read and may be null, unlike BorderColor and BorderWidth, which
            // substitute a value.
            Default = data.BorderStyle.Default;
            Left = data.BorderStyle.Left;
            Right = data.BorderStyle.Right;
            Top = data.BorderStyle.Top;
            Bottom = data.BorderStyle.Bottom;
        }

        public BorderStyle(Context context, ICatalogItem host, v2008.StyleType data) : this(context, host)
        {
            // For 2008 onward the style comes from Border and the four side elements, all of which
            // must be non-null.
            Default = data.Border.Style;
            Left = data.LeftBorder.Style;
            Right = data.RightBorder.Style;
            Top = data.TopBorder.Style;
            Bottom = data.BottomBorder.Style;
        }

        public BorderStyle(Context context, ICatalogItem host, v2010.StyleType data) : this(context, host)
        {
            // Identical to the 2008 mapping for the 2010 layout.
            Default = data.Border.Style;
            Left = data.LeftBorder.Style;
            Right = data.RightBorder.Style;
            Top = data.TopBorder.Style;
            Bottom = data.BottomBorder.Style;
        }

        public BorderStyle(Context context, ICatalogItem host, v2016.StyleType data) : this(context, host)
        {
            // Identical to the 2008 mapping for the 2016 layout.
            Default = data.Border.Style;
            Left = data.LeftBorder.Style;
            Right = data.RightBorder.Style;
            Top = data.TopBorder.Style;
            Bottom = data.BottomBorder.Style;
        }

        /// <summary>
        /// All five values are set only in the constructors and are null wherever the source had
        /// none.
        /// </summary>
        public string Bottom { get; }
        public string Default { get; }
        public string Left { get; }
        public string Right { get; }
        public string Top { get; }
    }
}
