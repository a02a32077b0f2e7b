/*
 * Exposes an image element's HueColor, MIMEType, Source, TransparentColor and Value children as
 * raw strings, each looked up on every read. TickMarkStyleType also uses this type for its
 * TickMarkImage child.
 */
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2016
{
    public class TopImageType : XmlDefinitionBase
    {

        public TopImageType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
        {
        }

        public string HueColor => Definition.ElementValueRawSafe(DefinitionNamespace + "HueColor");

        public string MIMEType => Definition.ElementValueRawSafe(DefinitionNamespace + "MIMEType");

        /// <summary>
        /// Source and Value are separate raw strings; nothing here combines or checks them.
        /// </summary>
        public string Source => Definition.ElementValueRawSafe(DefinitionNamespace + "Source");

        public string TransparentColor => Definition.ElementValueRawSafe(DefinitionNamespace + "TransparentColor");

        public string Value => Definition.ElementValueRawSafe(DefinitionNamespace + "Value");
    }
}
