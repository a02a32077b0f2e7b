/*
 * Read-only view over a background-image node. Each of the six properties fetches the text of the
 * same-named child element in the definition namespace through ElementValueRawSafe, again on every
 * access, with no caching or parsing. Callers get raw strings and must interpret values such as
 * the position or repeat mode themselves.
 */
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2016
{
    public class BackgroundImageType : XmlDefinitionBase
    {
        public BackgroundImageType(Context context, ICatalogItem host, XElement definition)
            : base(context, host, definition)
        {
        }

        #region Definition node values

        public string BackgroundRepeat => Definition.ElementValueRawSafe(DefinitionNamespace + "BackgroundRepeat");

        public string MIMEType => Definition.ElementValueRawSafe(DefinitionNamespace + "MIMEType");

        public string Position => Definition.ElementValueRawSafe(DefinitionNamespace + "Position");

        public string Source => Definition.ElementValueRawSafe(DefinitionNamespace + "Source");

        public string TransparentColor => Definition.ElementValueRawSafe(DefinitionNamespace + "TransparentColor");

        public string Value => Definition.ElementValueRawSafe(DefinitionNamespace + "Value");

        #endregion
    }
}
