/*
 * Treats a 2008-schema sparkline exactly as a Chart2008, adding only the ISparkline interface and
 * forwarding the constructor arguments straight to the chart base.
 */
using SSRSLoader.Interfaces.CatalogItemDefinitions.Report.Items;
using SSRSLoader.Interfaces.CatalogItemDefinitions.Report.Items.Base;
using SSRSLoader.Interfaces.CatalogItems.Base;
using System.Xml.Linq;

namespace SSRSLoader.CatalogItemDefinitions.Report.Items
{
    public class Sparkline2008 : Chart2008, ISparkline
    {
        public Sparkline2008(Context context, ICatalogItem host, XElement definition, IItem parent) : base(context, host, definition, parent)
        {
        }
    }
}
