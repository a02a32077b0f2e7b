/*
 * Declares one data bar type per report schema version. Each is a chart of the matching version
 * that also implements IDataBar. They add no members, so every property and parsing step comes
 * from the chart class they extend, and a data bar definition is read like a chart of the same
 * version.
 */
using System.Xml.Linq;
using SSRSLoader.Interfaces.CatalogItemDefinitions.Report.Items;
using SSRSLoader.Interfaces.CatalogItemDefinitions.Report.Items.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Items
{
    /// <summary>
    /// Adds only the IDataBar marker to the 2005 chart.
    /// </summary>
    public class DataBar2005 : Chart2005, IDataBar
    {
        public DataBar2005(Context context, Interfaces.CatalogItems.Base.ICatalogItem host, XElement definition, IItem parent)
            : base(context, host, definition, parent)
        { }
    }

    public class DataBar2008 : Chart2008, IDataBar
    {
        public DataBar2008(Context context, Interfaces.CatalogItems.Base.ICatalogItem host, XElement definition, IItem parent)
            : base(context, host, definition, parent)
        { }
    }

    public class DataBar2010 : Chart2010, IDataBar
    {
        public DataBar2010(Context context, Interfaces.CatalogItems.Base.ICatalogItem host, XElement definition, IItem parent)
            : base(context, host, definition, parent)
        { }
    }

    public class DataBar2016 : Chart2016, IDataBar
    {
        public DataBar2016(Context context, Interfaces.CatalogItems.Base.ICatalogItem host, XElement definition, IItem parent)
            : base(context, host, definition, parent)
        { }
    }
}
