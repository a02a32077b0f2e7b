/*
 * Reads an action element. BookmarkLink and Hyperlink are pulled as raw text from their child
 * elements on every access. Drillthrough is wrapped in a DrillthroughType once, on first use, and
 * the Lazy field then keeps that instance.
 */
using System;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2010
{
    public class ActionType : XmlDefinitionBase
    {
        private readonly Lazy<DrillthroughType> m_drillthrough;
        public ActionType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
        {
            m_drillthrough = new Lazy<DrillthroughType>(GetDrillthrough);
        }

        /// <summary>
        /// Not cached: each read runs the child lookup again instead of storing the result.
        /// </summary>
        public string BookmarkLink => Definition.ElementValueRawSafe(DefinitionNamespace + "BookmarkLink");

        public DrillthroughType Drillthrough => m_drillthrough.Value;

        public string Hyperlink => Definition.ElementValueRawSafe(DefinitionNamespace + "Hyperlink");

        #region Lazy Reference Retrieval Methods
        private DrillthroughType GetDrillthrough()
        {
            XElement def = Definition.ElementSafe(DefinitionNamespace + "Drillthrough");
            return new DrillthroughType(Context, Host, def);
        }
        #endregion Lazy Reference Retrieval Methods
    }
}
