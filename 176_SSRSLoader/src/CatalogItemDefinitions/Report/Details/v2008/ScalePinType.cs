/*
 * Wraps one XML element and exposes its child elements as properties, with each child name formed
 * by prefixing DefinitionNamespace to the local name. Scalar children come back as raw, unparsed
 * strings that are read again on each access. The PinLabel, Style and TickMarkImage children are
 * wrapped in their own definition objects, built on first read through Lazy<T> and then cached.
 * Each of those child objects receives the same Context and Host that this instance was given, so
 * the whole tree shares them.
 */
using System;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.CatalogItems.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2008
{
    public class ScalePinType : XmlDefinitionBase
    {
        /// <summary>
        /// The constructor only wires up the three lazy factories. No child element is looked up
        /// until its property is first read, and a child that is never read is never wrapped.
        /// </summary>
        public ScalePinType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
        {
            m_style = new Lazy<StyleType>(GetStyle);
            m_tickMarkImage = new Lazy<TopImageType>(GetTickMarkImage);
            m_pinLabel = new Lazy<PinLabelType>(GetPinLabel);
        }

        /// <summary>
        /// Like the other string properties here, this one is not cached. It queries Definition on
        /// each call, passes null as the fallback argument and returns the text as is, so "12pt"
        /// stays the string "12pt".
        /// </summary>
        public string DistanceFromScale
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "DistanceFromScale", default(string));
            }
        }

        public string Enable
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "Enable", default(string));
            }
        }

        public string EnableGradient
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "EnableGradient", default(string));
            }
        }

        public string GradientDensity
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "GradientDensity", default(string));
            }
        }

        public string Hidden
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "Hidden", default(string));
            }
        }

        public string Length
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "Length", default(string));
            }
        }

        public string Location
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "Location", default(string));
            }
        }

        private readonly Lazy<PinLabelType> m_pinLabel;

        /// <summary>
        /// Runs at most once, on the first read of PinLabel. It wraps whatever ElementSafe returns,
        /// so the result depends on how ElementSafe handles a missing PinLabel element.
        /// </summary>
        private PinLabelType GetPinLabel()
        {
            var x = Definition.ElementSafe(DefinitionNamespace + "PinLabel");
            return new PinLabelType(Context, Host, x);
        }

        /// <summary>
        /// Reading PinLabel twice yields the same PinLabelType instance, because the Lazy&lt;T&gt;
        /// holds the object built on the first read. If the factory throws, Lazy&lt;T&gt; rethrows
        /// that same exception on later reads and does not retry.
        /// </summary>
        public PinLabelType PinLabel {
            get { return m_pinLabel.Value; }
        }

        public string Placement
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "Placement", default(string));
            }
        }

        public string Shape
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "Shape", default(string));
            }
        }

        private readonly Lazy<StyleType> m_style;

        /// <summary>
        /// Built the same way as PinLabel: Style is looked up once, on first access, and wrapped
        /// with the shared Context and Host.
        /// </summary>
        private StyleType GetStyle()
        {
            var x = Definition.ElementSafe(DefinitionNamespace + "Style");
            return new StyleType(Context, Host, x);
        }

        public StyleType Style {
            get { return m_style.Value; }
        }

        /// <summary>
        /// The property is named TickMarkImage, and its backing factory reads the TickMarkImage element.
        /// </summary>
        private readonly Lazy<TopImageType> m_tickMarkImage;

        private TopImageType GetTickMarkImage()
        {
            // The element name here is TickMarkImage, matching the property; its type is
            // TopImageType.
            var x = Definition.ElementSafe(DefinitionNamespace + "TickMarkImage");
            return new TopImageType(Context, Host, x);
        }

        public TopImageType TickMarkImage {
            get { return m_tickMarkImage.Value; }
        }

        public string Width
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "Width", default(string));
            }
        }
    }
}
