/*
 * Models a back-frame element from a report definition. Five plain settings are read as raw
 * strings straight from child elements on each access. Three nested parts, FrameBackground,
 * FrameImage and Style, are each turned into their own wrapper the first time they are read. The
 * wrappers share this object's Context and Host, and the Lazy fields return the same instance on
 * later reads.
 */
using System;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2010
{
    public class BackFrameType : XmlDefinitionBase
    {
        /// <summary>
        /// Each Lazy is set up in the constructor but runs its Get method only on the first access
        /// to the matching property. Under the default Lazy mode, an exception thrown by that
        /// method is cached as well.
        /// </summary>
        private readonly Lazy<FrameBackgroundType> m_frameBackground;
        private readonly Lazy<FrameImageType> m_frameImage;
        private readonly Lazy<StyleType> m_style;
        public BackFrameType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
        {
            m_style = new Lazy<StyleType>(GetStyle);
            m_frameBackground = new Lazy<FrameBackgroundType>(GetFrameBackground);
            m_frameImage = new Lazy<FrameImageType>(GetFrameImage);
        }
        public FrameBackgroundType FrameBackground => m_frameBackground.Value;

        public FrameImageType FrameImage => m_frameImage.Value;

        public string FrameShape => Definition.ElementValueRawSafe(DefinitionNamespace + "FrameShape");

        public string FrameStyle => Definition.ElementValueRawSafe(DefinitionNamespace + "FrameStyle");

        /// <summary>
        /// Kept as a raw string; no unit or number parsing happens here.
        /// </summary>
        public string FrameWidth => Definition.ElementValueRawSafe(DefinitionNamespace + "FrameWidth");

        public string GlassEffect => Definition.ElementValueRawSafe(DefinitionNamespace + "GlassEffect");

        public StyleType Style => m_style.Value;

        #region Lazy Reference Retrieval Methods
        private FrameBackgroundType GetFrameBackground()
        {
            XElement def = Definition.ElementSafe(DefinitionNamespace + "FrameBackground");
            return new FrameBackgroundType(Context, Host, def);
        }

        private FrameImageType GetFrameImage()
        {
            XElement def = Definition.ElementSafe(DefinitionNamespace + "FrameImage");
            return new FrameImageType(Context, Host, def);
        }

        /// <summary>
        /// Follows the same pattern as the other two getters: look up one child in
        /// DefinitionNamespace and wrap it with the shared Context and Host.
        /// </summary>
        private StyleType GetStyle()
        {
            XElement def = Definition.ElementSafe(DefinitionNamespace + "Style");
            return new StyleType(Context, Host, def);

        }
        #endregion Lazy Reference Retrieval Methods
    }
}
