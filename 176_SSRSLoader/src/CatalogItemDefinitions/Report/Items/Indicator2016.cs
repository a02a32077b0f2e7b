/*
 * Makes the abstract 2016 gauge panel usable for indicator items, adding the IIndicator interface
 * and no members.
 */
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Report.Items.Base;
using SSRSLoader.Interfaces.CatalogItemDefinitions.Report.Items.Base;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Items
{
    public class Indicator2016 : GaugePanel2016, SSRSLoader.Interfaces.CatalogItemDefinitions.Report.Items.IIndicator
    {
        /// <summary>
        /// Arguments go unchanged to GaugePanel2016, which reads no XML until its properties are
        /// read.
        /// </summary>
        public Indicator2016(Context context, ICatalogItem host, XElement definition, IItem parent) : 
            base(context, host, definition, parent)
        {
        }
    }
}
