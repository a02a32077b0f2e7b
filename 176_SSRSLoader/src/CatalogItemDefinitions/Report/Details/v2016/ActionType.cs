/*
 * Models a single action node. Two string values are read straight from child elements on every
 * access, while the drillthrough child's model is built once by a Lazy on first use and then
 * cached.
 */
using System;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2016
{
    public class ActionType : XmlDefinitionBase
    {
        private readonly Lazy<DrillthroughType> m_drillthrough;

        public ActionType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
        {
            m_drillthrough = new Lazy<DrillthroughType>(GetDrillthrough);
        }

        #region Definition node values

        /// <summary>
        /// The XML is re-read on each call, so edits to the underlying element show up without
        /// rebuilding this object.
        /// </summary>
        public string BookmarkLink => Definition.ElementValueRawSafe(DefinitionNamespace + "BookmarkLink");

        public DrillthroughType Drillthrough => m_drillthrough.Value;

        public string Hyperlink => Definition.ElementValueRawSafe(DefinitionNamespace + "Hyperlink");

        #endregion

        private DrillthroughType GetDrillthrough()
        {
            var drillthroughNode = Definition.ElementSafe(DefinitionNamespace + "Drillthrough");
            return new DrillthroughType(Context, Host, drillthroughNode);
        }
    }
}
