/*
 * Represents a sparkline in a 2005-schema report as a chart: it inherits all reading logic from
 * Chart2005 unchanged and only adds the ISparkline interface.
 */
using SSRSLoader.Interfaces.CatalogItemDefinitions.Report.Items;
using SSRSLoader.Interfaces.CatalogItemDefinitions.Report.Items.Base;
using SSRSLoader.Interfaces.CatalogItems.Base;
using System.Xml.Linq;

namespace SSRSLoader.CatalogItemDefinitions.Report.Items
{
    public class Sparkline2005 : Chart2005, ISparkline
    {
        public Sparkline2005(Context context, ICatalogItem host, XElement definition, IItem parent) : base(context, host, definition, parent)
        {
        }
    }
}
