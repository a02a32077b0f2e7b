/*
 * Wraps one XML element and returns its Direction and Value children as raw strings, re-reading
 * the element on each property access with null as the fallback argument. Neither value is parsed
 * or checked here, so interpreting the direction text or the value text is left to callers.
 */
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.CatalogItems.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2008
{
    public class SortExpressionType : XmlDefinitionBase
    {
        public SortExpressionType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
        {
        }

        public string Direction
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "Direction", default(string));
            }
        }

        public string Value
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "Value", default(string));
            }
        }
    }
}
