/*
 * Wraps a back-frame element of a report definition. Four settings are returned as raw text,
 * looked up again on every read. Three nested parts (background, image and style) become wrapper
 * objects that are built the first time they are read and then reused. Each nested wrapper is
 * handed this object's Context and Host, so the whole tree shares one context and one catalog
 * item.
 */
using System;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2008
{
    public class BackFrameType : XmlDefinitionBase
    {
        /// <summary>
        /// Each Lazy delays both finding the child element and building its wrapper until the
        /// matching property is first read. After that the same instance is returned.
        /// </summary>
        private readonly Lazy<FrameBackgroundType> m_frameBackground;
        private readonly Lazy<FrameImageType> m_frameImage;
        private readonly Lazy<StyleType> m_style;

        public BackFrameType(Context context, ICatalogItem host, XElement definition)
            : base(context, host, definition)
        {
            // A Lazy<T> built from a factory alone runs that factory at most once, even under
            // concurrent reads. If the factory throws, the exception is cached and rethrown on
            // every later read.
            m_style = new Lazy<StyleType>(GetStyle);
            m_frameBackground = new Lazy<FrameBackgroundType>(GetFrameBackground);
            m_frameImage = new Lazy<FrameImageType>(GetFrameImage);
        }

        public FrameBackgroundType FrameBackground => m_frameBackground.Value;

        public FrameImageType FrameImage => m_frameImage.Value;

        /// <summary>
        /// DefinitionNamespace + "FrameShape" forms a namespace-qualified XName, so a FrameShape
        /// child in any other namespace will not match.
        /// </summary>
        public string FrameShape => Definition.ElementValueRawSafe(DefinitionNamespace + "FrameShape");

        public string FrameStyle => Definition.ElementValueRawSafe(DefinitionNamespace + "FrameStyle");

        public string FrameWidth => Definition.ElementValueRawSafe(DefinitionNamespace + "FrameWidth");

        public string GlassEffect => Definition.ElementValueRawSafe(DefinitionNamespace + "GlassEffect");

        public StyleType Style => m_style.Value;

        private FrameBackgroundType GetFrameBackground()
        {
            var element = Definition.ElementSafe(DefinitionNamespace + "FrameBackground");
            return new FrameBackgroundType(Context, Host, element);
        }

        private FrameImageType GetFrameImage()
        {
            var element = Definition.ElementSafe(DefinitionNamespace + "FrameImage");
            return new FrameImageType(Context, Host, element);
        }

        private StyleType GetStyle()
        {
            var element = Definition.ElementSafe(DefinitionNamespace + "Style");
            return new StyleType(Context, Host, element);
        }
    }
}
