/*
 * Reads border colour for the default and for each of the four sides from a report style in one of
 * four schema generations. For 2005 it reads Default, Left, Right, Top and Bottom of the
 * BorderColor element. For 2008, 2010 and 2016 it reads Color from Border and from LeftBorder,
 * RightBorder, TopBorder and BottomBorder. The values are set once in the constructor and then
 * only read.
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
    public class BorderColor: DetailBase, IBorderColor
    {
        protected BorderColor(Context context, ICatalogItem host) : base(context, host)
        {
        }

        public BorderColor(Context context, ICatalogItem host, v2005.StyleType data) : this(context, host)
        {
            // If Default is missing it becomes "Black". The side values are copied as they are and
            // may be null; nothing here fills them from Default. The BorderColor element itself
            // must be present for these reads.
            Default = data.BorderColor.Default ?? "Black";
            Left = data.BorderColor.Left;
            Right = data.BorderColor.Right;
            Top = data.BorderColor.Top;
            Bottom = data.BorderColor.Bottom;
        }

        public BorderColor(Context context, ICatalogItem host, v2008.StyleType data) : this(context, host)
        {
            // The same "Black" fallback as for 2005. Border and all four side elements must be
            // non-null here.
            Default = data.Border.Color ?? "Black";
            Left = data.LeftBorder.Color;
            Right = data.RightBorder.Color;
            Top = data.TopBorder.Color;
            Bottom = data.BottomBorder.Color;
        }

        public BorderColor(Context context, ICatalogItem host, v2010.StyleType data) : this(context, host)
        {
            // Identical to the 2008 mapping; the 2010 style layout is read the same way.
            Default = data.Border.Color ?? "Black";
            Left = data.LeftBorder.Color;
            Right = data.RightBorder.Color;
            Top = data.TopBorder.Color;
            Bottom = data.BottomBorder.Color;
        }

        public BorderColor(Context context, ICatalogItem host, v2016.StyleType data) : this(context, host)
        {
            // Identical to the 2008 mapping for the 2016 layout.
            Default = data.Border.Color ?? "Black";
            Left = data.LeftBorder.Color;
            Right = data.RightBorder.Color;
            Top = data.TopBorder.Color;
            Bottom = data.BottomBorder.Color;
        }

        public string Bottom { get; }
        public string Default { get; }
        public string Left { get; }
        public string Right { get; }
        public string Top { get; }
    }
}
