/*
 * Reads a tick mark style element. Eight settings are raw strings looked up on every access, while
 * Style and TickMarkImage are wrapped in their own types once, when first read, and then reused.
 * Both child lookups call XElement.Element directly.
 */
using System;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2016
{
    public class TickMarkStyleType : XmlDefinitionBase
    {
        private readonly Lazy<StyleType> m_style;
        /// <summary>
        /// TickMarkImage is held as a TopImageType, so the image uses that type's HueColor,
        /// MIMEType, Source, TransparentColor and Value properties.
        /// </summary>
        private readonly Lazy<TopImageType> m_tickMarkImage;

        public TickMarkStyleType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
        {
            m_style = new Lazy<StyleType>(GetStyle);
            m_tickMarkImage = new Lazy<TopImageType>(GetTickMarkImage);
        }

        public string DistanceFromScale => Definition.ElementValueRawSafe(DefinitionNamespace+ "DistanceFromScale");

        /// <summary>
        /// EnableGradient and Hidden stay strings rather than bools, and GradientDensity, Length
        /// and Width are not parsed into numbers.
        /// </summary>
        public string EnableGradient => Definition.ElementValueRawSafe(DefinitionNamespace + "EnableGradient");

        public string GradientDensity => Definition.ElementValueRawSafe(DefinitionNamespace + "GradientDensity");

        public string Hidden => Definition.ElementValueRawSafe(DefinitionNamespace + "Hidden");

        public string Length => Definition.ElementValueRawSafe(DefinitionNamespace + "Length");

        public string Placement => Definition.ElementValueRawSafe(DefinitionNamespace + "Placement");

        public string Shape => Definition.ElementValueRawSafe(DefinitionNamespace + "Shape");

        public StyleType Style => m_style.Value;

        public TopImageType TickMarkImage => m_tickMarkImage.Value;

        public string Width => Definition.ElementValueRawSafe(DefinitionNamespace + "Width");

        #region Lazy Reference Retrieval Methods
        private StyleType GetStyle()
        {
            XElement def = Definition.Element(DefinitionNamespace + "Style");
            return new StyleType(Context, Host, def);
        }
        private TopImageType GetTickMarkImage()
        {
            // Element returns null when TickMarkImage is absent, and that null goes to
            // TopImageType unchanged.
            XElement def = Definition.Element(DefinitionNamespace + "TickMarkImage");
            return new TopImageType(Context, Host, def);
        }
        #endregion Lazy Reference Retrieval Methods
    }
}
