/*
 * Declares gauge types for the 2008, 2010 and 2016 report schemas. Each is a gauge panel of the
 * same version that also implements IGauge. They add no members, so the gauge panel base classes
 * do all reading of the gauge definition.
 */
using System.Xml.Linq;
using SSRSLoader.Interfaces.CatalogItemDefinitions.Report.Items;
using SSRSLoader.Interfaces.CatalogItemDefinitions.Report.Items.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Items
{
    public class Gauge2008 : GaugePanel2008, IGauge
    {
        public Gauge2008(Context context, Interfaces.CatalogItems.Base.ICatalogItem host, XElement definition, IItem parent)
            : base(context, host, definition, parent)
        { }
    }

    public class Gauge2010 : GaugePanel2010, IGauge
    {
        public Gauge2010(Context context, Interfaces.CatalogItems.Base.ICatalogItem host, XElement definition, IItem parent)
            : base(context, host, definition, parent)
        { }
    }

    public class Gauge2016 : GaugePanel2016, IGauge
    {
        public Gauge2016(Context context, Interfaces.CatalogItems.Base.ICatalogItem host, XElement definition, IItem parent)
            : base(context, host, definition, parent)
        { }
    }
}
