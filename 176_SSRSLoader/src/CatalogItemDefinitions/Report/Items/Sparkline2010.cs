/*
 * Models a 2010-schema sparkline as a Chart2010 with no extra members, so every property comes
 * from the chart base; only ISparkline is added.
 */
using SSRSLoader.Interfaces.CatalogItemDefinitions.Report.Items;
using SSRSLoader.Interfaces.CatalogItemDefinitions.Report.Items.Base;
using SSRSLoader.Interfaces.CatalogItems.Base;
using System.Xml.Linq;

namespace SSRSLoader.CatalogItemDefinitions.Report.Items
{
    public class Sparkline2010 : Chart2010, ISparkline
    {
        public Sparkline2010(Context context, ICatalogItem host, XElement definition, IItem parent) : base(context, host, definition, parent)
        {
        }
    }
}
