/*
 * Gives string access to the seven child values of a cap-image node, each looked up in the
 * definition namespace on every read.
 */
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2016
{
    public class CapImageType : XmlDefinitionBase
    {
        public CapImageType(Context context, ICatalogItem host, XElement definition)
            : base(context, host, definition)
        {
        }

        #region Definition node values

        /// <summary>
        /// HueColor, like TransparentColor, comes back in whatever color notation the XML holds.
        /// </summary>
        public string HueColor => Definition.ElementValueRawSafe(DefinitionNamespace + "HueColor");

        public string MIMEType => Definition.ElementValueRawSafe(DefinitionNamespace + "MIMEType");

        /// <summary>
        /// Offsets are returned as raw text rather than numbers, so any numeric conversion is left
        /// to the caller.
        /// </summary>
        public string OffsetX => Definition.ElementValueRawSafe(DefinitionNamespace + "OffsetX");

        public string OffsetY => Definition.ElementValueRawSafe(DefinitionNamespace + "OffsetY");

        public string Source => Definition.ElementValueRawSafe(DefinitionNamespace + "Source");

        public string TransparentColor => Definition.ElementValueRawSafe(DefinitionNamespace + "TransparentColor");

        public string Value => Definition.ElementValueRawSafe(DefinitionNamespace + "Value");

        #endregion
    }
}
