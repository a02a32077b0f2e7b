/*
 * Presents one action element. BookmarkLink and Hyperlink text is read from the XML each time the
 * property is read. The Drillthrough child is wrapped once, on first use, and that wrapper is
 * returned afterwards.
 */
using System;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2008
{
    public class ActionType : XmlDefinitionBase
    {
        private readonly Lazy<DrillthroughType> m_drillthrough;

        public ActionType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
        {
            // The DrillthroughType is not built until Drillthrough is first read. With this
            // constructor, Lazy runs the factory at most once, even across threads.
            m_drillthrough = new Lazy<DrillthroughType>(GetDrillthrough);
        }

        public string BookmarkLink => Definition.ElementValueRawSafe(DefinitionNamespace + "BookmarkLink");

        public DrillthroughType Drillthrough => m_drillthrough.Value;

        public string Hyperlink => Definition.ElementValueRawSafe(DefinitionNamespace + "Hyperlink");

        private DrillthroughType GetDrillthrough()
        {
            var element = Definition.ElementSafe(DefinitionNamespace + "Drillthrough");

            return new DrillthroughType(Context, Host, element);
        }
    }
}
