/*
 * Models a scale pin element; RadialScaleType builds two instances, one from MaximumPin and one
 * from MinimumPin. Shape, size, placement and gradient settings are raw strings read on demand,
 * while style, tick-mark image and pin label are nested models created on first access and shared
 * afterwards.
 */
using System;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2016
{
    public class ScalePinType : XmlDefinitionBase
    {
        private readonly Lazy<PinLabelType> m_pinLabel;
        private readonly Lazy<StyleType> m_style;
        /// <summary>
        /// The tick-mark image reuses TopImageType, the same wrapper RadialGaugeType uses for its
        /// top image, but is built from the TickMarkImage element.
        /// </summary>
        private readonly Lazy<TopImageType> m_tickMarkImage;

        public ScalePinType(Context context, ICatalogItem host, XElement definition)
            : base(context, host, definition)
        {
            // No factory runs here; each child model is built only when its property is first
            // read, and the same instance is returned on later reads.
            m_style = new Lazy<StyleType>(GetStyle);
            m_tickMarkImage = new Lazy<TopImageType>(GetTickMarkImage);
            m_pinLabel = new Lazy<PinLabelType>(GetPinLabel);
        }

        public string DistanceFromScale => Definition.ElementValueRawSafe(DefinitionNamespace + "DistanceFromScale");

        public string Enable => Definition.ElementValueRawSafe(DefinitionNamespace + "Enable");

        public string EnableGradient => Definition.ElementValueRawSafe(DefinitionNamespace + "EnableGradient");

        public string GradientDensity => Definition.ElementValueRawSafe(DefinitionNamespace + "GradientDensity");

        public string Hidden => Definition.ElementValueRawSafe(DefinitionNamespace + "Hidden");

        public string Length => Definition.ElementValueRawSafe(DefinitionNamespace + "Length");

        public string Location => Definition.ElementValueRawSafe(DefinitionNamespace + "Location");

        public PinLabelType PinLabel => m_pinLabel.Value;

        public string Placement => Definition.ElementValueRawSafe(DefinitionNamespace + "Placement");

        public string Shape => Definition.ElementValueRawSafe(DefinitionNamespace + "Shape");

        public StyleType Style => m_style.Value;

        public TopImageType TickMarkImage => m_tickMarkImage.Value;

        public string Width => Definition.ElementValueRawSafe(DefinitionNamespace + "Width");

        private PinLabelType GetPinLabel()
        {
            // A missing PinLabel element gives null from Element, and that null is what
            // PinLabelType receives.
            var definition = Definition.Element(DefinitionNamespace + "PinLabel");

            return new PinLabelType(Context, Host, definition);
        }

        private StyleType GetStyle()
        {
            var definition = Definition.Element(DefinitionNamespace + "Style");

            return new StyleType(Context, Host, definition);
        }

        private TopImageType GetTickMarkImage()
        {
            var definition = Definition.Element(DefinitionNamespace + "TickMarkImage");

            return new TopImageType(Context, Host, definition);
        }
    }
}
