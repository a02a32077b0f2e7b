/*
 * Exposes an indicator report item as a 2008-format gauge panel, adding the IIndicator interface
 * but no members of its own.
 */
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Report.Items.Base;
using SSRSLoader.Interfaces.CatalogItemDefinitions.Report.Items.Base;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Items
{
    public class Indicator2008 : GaugePanel2008, SSRSLoader.Interfaces.CatalogItemDefinitions.Report.Items.IIndicator
    {
        /// <summary>
        /// Passes all arguments straight to GaugePanel2008.
        /// </summary>
        public Indicator2008(Context context, ICatalogItem host, XElement definition, IItem parent) : 
            base(context, host, definition, parent)
        {
        }
    }
}
