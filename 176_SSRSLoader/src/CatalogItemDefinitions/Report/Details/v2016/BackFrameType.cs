/*
 * Models a back-frame node with four string settings and three nested nodes: frame background,
 * frame image and style. The string values are read from the XML on each access. Each nested model
 * is built on first access through its own Lazy field and cached for the object's lifetime. The
 * three Lazy fields are independent, so reading one never builds the others.
 */
using System;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2016
{
    public class BackFrameType : XmlDefinitionBase
    {
        private readonly Lazy<FrameBackgroundType> m_frameBackground;
        private readonly Lazy<FrameImageType> m_frameImage;
        private readonly Lazy<StyleType> m_style;

        public BackFrameType(Context context, ICatalogItem host, XElement definition)
            : base(context, host, definition)
        {
            m_style = new Lazy<StyleType>(GetStyle);
            m_frameBackground = new Lazy<FrameBackgroundType>(GetFrameBackground);
            m_frameImage = new Lazy<FrameImageType>(GetFrameImage);
        }

        #region Definition node values

        public FrameBackgroundType FrameBackground => m_frameBackground.Value;

        public FrameImageType FrameImage => m_frameImage.Value;

        public string FrameShape => Definition.ElementValueRawSafe(DefinitionNamespace + "FrameShape");

        public string FrameStyle => Definition.ElementValueRawSafe(DefinitionNamespace + "FrameStyle");

        public string FrameWidth => Definition.ElementValueRawSafe(DefinitionNamespace + "FrameWidth");

        public string GlassEffect => Definition.ElementValueRawSafe(DefinitionNamespace + "GlassEffect");

        public StyleType Style => m_style.Value;

        #endregion

        /// <summary>
        /// XContainer.Element returns null when no FrameBackground child exists, and that null is
        /// handed on as the child model's definition.
        /// </summary>
        private FrameBackgroundType GetFrameBackground()
        {
            var frameBackgroundNode = Definition.Element(DefinitionNamespace + "FrameBackground");
            return new FrameBackgroundType(Context, Host, frameBackgroundNode);
        }

        /// <summary>
        /// Uses the same lookup pattern as GetFrameBackground, applied to the FrameImage child.
        /// </summary>
        private FrameImageType GetFrameImage()
        {
            var backgroundImageNode = Definition.Element(DefinitionNamespace + "FrameImage");
            return new FrameImageType(Context, Host, backgroundImageNode);
        }

        private StyleType GetStyle()
        {
            var styleNode = Definition.Element(DefinitionNamespace + "Style");
            return new StyleType(Context, Host, styleNode);
        }
    }
}
