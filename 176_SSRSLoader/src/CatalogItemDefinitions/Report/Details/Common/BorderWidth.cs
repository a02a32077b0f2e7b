/*
 * Reads border width for the default and for each side from a report style in one of four schema
 * generations. For 2005 it reads the BorderWidth element's members. For 2008, 2010 and 2016 it
 * reads Width from Border and from the four side border elements. Only Default gets a fallback
 * value.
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
    public class BorderWidth : DetailBase, IBorderWidth
    {
        protected BorderWidth(Context context, ICatalogItem host) : base(context, host)
        {
        }

        public BorderWidth(Context context, ICatalogItem host, v2005.StyleType data): this(context, host)
        {
            // A missing Default becomes "1pt". Side widths stay null when absent and are not
            // filled from Default.
            Default = data.BorderWidth.Default ?? "1pt";
            Left = data.BorderWidth.Left;
            Right = data.BorderWidth.Right;
            Top = data.BorderWidth.Top;
            Bottom = data.BorderWidth.Bottom;
        }

        public BorderWidth(Context context, ICatalogItem host, v2008.StyleType data) : this(context, host)
        {
            // The same "1pt" fallback. Border and the four side elements must all be present.
            Default = data.Border.Width ?? "1pt";
            Left = data.LeftBorder.Width;
            Right = data.RightBorder.Width;
            Top = data.TopBorder.Width;
            Bottom = data.BottomBorder.Width;
        }

        public BorderWidth(Context context, ICatalogItem host, v2010.StyleType data) : this(context, host)
        {
            // Identical to the 2008 mapping for the 2010 layout.
            Default = data.Border.Width ?? "1pt";
            Left = data.LeftBorder.Width;
            Right = data.RightBorder.Width;
            Top = data.TopBorder.Width;
            Bottom = data.BottomBorder.Width;
        }

        public BorderWidth(Context context, ICatalogItem host, v2016.StyleType data) : this(context, host)
        {
            // Identical to the 2008 mapping for the 2016 layout.
            Default = data.Border.Width ?? "1pt";
            Left = data.LeftBorder.Width;
            Right = data.RightBorder.Width;
            Top = data.TopBorder.Width;
            Bottom = data.BottomBorder.Width;
        }

        /// <summary>
        /// Widths are kept as text, so units such as "pt" are not parsed here.
        /// </summary>
        public string Bottom { get; }
        public string Default { get; }
        public string Left { get; }
        public string Right { get; }
        public string Top { get; }
    }
}
