/*
 * Models tick mark styling. Its scalar settings are returned as strings fetched on each read. Two
 * children are wrapped lazily: Style as a StyleType and TickMarkImage as a TopImageType. Each Lazy
 * field builds its wrapper once and returns it from then on.
 */
using System;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2010
{
    public class TickMarkStyleType : XmlDefinitionBase
    {
        private readonly Lazy<StyleType> m_style;
        private readonly Lazy<TopImageType> m_tickMarkImage;

        public TickMarkStyleType(Context context, ICatalogItem host, XElement definition) : base(context, host,
            definition)
        {
            m_style = new Lazy<StyleType>(GetStyle);
            // Both fields are set before any property can be read, so Style and TickMarkImage can
            // be accessed in any order.
            m_tickMarkImage = new Lazy<TopImageType>(GetTickMarkImage);
        }

        public string DistanceFromScale => Definition.ElementValueRawSafe(DefinitionNamespace + "DistanceFromScale");

        /// <summary>
        /// EnableGradient and Hidden stay strings rather than being parsed with bool.Parse as in
        /// TablixMemberType. No boolean parsing happens here, and callers receive the text.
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

        private StyleType GetStyle()
        {
            var element = Definition.ElementSafe(DefinitionNamespace + "Style");

            return new StyleType(Context, Host, element);
        }

        /// <summary>
        /// The image is read from the TickMarkImage child element and wrapped in TopImageType.
        /// </summary>
        private TopImageType GetTickMarkImage()
        {
            var element = Definition.ElementSafe(DefinitionNamespace + "TickMarkImage");

            return new TopImageType(Context, Host, element);
        }
    }
}
