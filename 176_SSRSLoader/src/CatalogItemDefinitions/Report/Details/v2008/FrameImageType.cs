/*
 * Exposes a frame image definition as seven raw strings, each the text of a like-named child
 * element. Each is re-read on every access, with no parsing or caching.
 */
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2008
{
    public class FrameImageType : XmlDefinitionBase
    {
        #region Constructors

        public FrameImageType(Context context, ICatalogItem host, System.Xml.Linq.XElement definition) : base(context, host, definition)
        { }

        #endregion

        #region Properties

        public string ClipImage => Definition.ElementValueRawSafe(DefinitionNamespace + "ClipImage");

        public string HueColor => Definition.ElementValueRawSafe(DefinitionNamespace + "HueColor");

        public string MIMEType => Definition.ElementValueRawSafe(DefinitionNamespace + "MIMEType");

        public string Source => Definition.ElementValueRawSafe(DefinitionNamespace + "Source");

        /// <summary>
        /// Transparency stays text, so checking a numeric range or converting the value is left to
        /// the caller; the same holds for the colour values.
        /// </summary>
        public string Transparency => Definition.ElementValueRawSafe(DefinitionNamespace + "Transparency");

        public string TransparentColor => Definition.ElementValueRawSafe(DefinitionNamespace + "TransparentColor");

        public string Value => Definition.ElementValueRawSafe(DefinitionNamespace + "Value");

        #endregion
    }
}
