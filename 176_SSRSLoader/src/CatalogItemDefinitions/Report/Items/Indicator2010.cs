/*
 * Exposes an indicator report item through the 2010-format gauge panel model. It marks the item
 * with IIndicator and inherits every property and all parsing behaviour unchanged.
 */
using SSRSLoader.CatalogItemDefinitions.Report.Details.v2008;
using SSRSLoader.CatalogItemDefinitions.Report.Items.Base;
using SSRSLoader.Exceptions;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItemDefinitions.Report.Items.Base;
using SSRSLoader.Interfaces.CatalogItems.Base;
using System.Xml.Linq;

namespace SSRSLoader.CatalogItemDefinitions.Report.Items
{
    public class Indicator2010 : GaugePanel2010, SSRSLoader.Interfaces.CatalogItemDefinitions.Report.Items.IIndicator
    {
        /// <summary>
        /// Forwards its arguments to GaugePanel2010 without change.
        /// </summary>
        public Indicator2010(Context context, ICatalogItem host, XElement definition, IItem parent) : 
            base(context, host, definition, parent)
        {
        }
    }
}
