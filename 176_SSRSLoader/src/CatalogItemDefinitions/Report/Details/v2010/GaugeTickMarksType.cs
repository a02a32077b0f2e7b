/*
 * Models the tick marks element of a gauge. It exposes spacing, offset, length, width, shape,
 * placement, gradient and visibility settings as raw strings, plus Style and TickMarkImage
 * children. The scalar getters read the XML again on every access. Style and TickMarkImage are
 * each built once, on first read, and cached, and both share this instance's Context and Host.
 */
using System;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2010
{
    public class GaugeTickMarksType : XmlDefinitionBase
    {
        private readonly Lazy<StyleType> m_style;
        /// <summary>
        /// The element is named TickMarkImage but the model class is TopImageType, so this property
        /// exposes exactly the members that TopImageType defines.
        /// </summary>
        private readonly Lazy<TopImageType> m_tickMarkImage;

        public GaugeTickMarksType(Context context, ICatalogItem host, XElement definition)
            : base(context, host, definition)
        {
            // The order of these two assignments does not matter, because neither factory runs
            // until its property is read.
            m_style = new Lazy<StyleType>(GetStyle);
            m_tickMarkImage = new Lazy<TopImageType>(GetTickMarkImage);
        }

        public string DistanceFromScale
        {
            get
            {
                return Definition.ElementValueRawSafe(
                    DefinitionNamespace + "DistanceFromScale");
            }
        }

        public string EnableGradient
        {
            get
            {
                // EnableGradient is kept as a string, unlike Subtotal in DataMemberType; for
                // example, "true" is not turned into a bool here.
                return Definition.ElementValueRawSafe(
                    DefinitionNamespace + "EnableGradient");
            }
        }

        public string GradientDensity
        {
            get
            {
                // GradientDensity passes through unparsed, so a non-numeric or out-of-range value
                // is not rejected here.
                return Definition.ElementValueRawSafe(
                    DefinitionNamespace + "GradientDensity");
            }
        }

        public string Hidden
        {
            get
            {
                return Definition.ElementValueRawSafe(
                    DefinitionNamespace + "Hidden");
            }
        }

        public string Interval
        {
            get
            {
                // Interval and IntervalOffset are separate raw strings, and no arithmetic in this
                // class combines them.
                return Definition.ElementValueRawSafe(
                    DefinitionNamespace + "Interval");
            }
        }

        public string IntervalOffset
        {
            get
            {
                return Definition.ElementValueRawSafe(
                    DefinitionNamespace + "IntervalOffset");
            }
        }

        public string Length
        {
            get
            {
                return Definition.ElementValueRawSafe(
                    DefinitionNamespace + "Length");
            }
        }

        public string Placement
        {
            get
            {
                return Definition.ElementValueRawSafe(
                    DefinitionNamespace + "Placement");
            }
        }

        public string Shape
        {
            get
            {
                return Definition.ElementValueRawSafe(
                    DefinitionNamespace + "Shape");
            }
        }

        public StyleType Style
        {
            get { return m_style.Value; }
        }

        /// <summary>
        /// Backed by the TickMarkImage child element.
        /// </summary>
        public TopImageType TickMarkImage
        {
            get { return m_tickMarkImage.Value; }
        }

        public string Width
        {
            get
            {
                return Definition.ElementValueRawSafe(
                    DefinitionNamespace + "Width");
            }
        }

        private StyleType GetStyle()
        {
            // ElementSafe's result becomes a StyleType with this instance's Context and Host, so
            // Style is never null.
            var styleXml = Definition.ElementSafe(DefinitionNamespace + "Style");
            return new StyleType(Context, Host, styleXml);
        }

        /// <summary>
        /// Always returns a TopImageType, built from whatever ElementSafe returns for TickMarkImage,
        /// present or not.
        /// </summary>
        private TopImageType GetTickMarkImage()
        {
            var tickMarkImageXml = Definition.ElementSafe(DefinitionNamespace + "TickMarkImage");
            return new TopImageType(Context, Host, tickMarkImageXml);
        }
    }
}
