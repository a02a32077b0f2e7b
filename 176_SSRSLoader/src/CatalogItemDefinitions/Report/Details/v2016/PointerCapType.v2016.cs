/*
 * Wraps a pointer cap element, returning its cap style, visibility, layering, reflection and width
 * as raw strings. Its CapImage and Style children are built lazily. Each child is wrapped with
 * this object's Context and Host the first time its property is read and reused afterwards.
 */
using System;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2016
{
    public class PointerCapType : XmlDefinitionBase
    {
        private readonly Lazy<CapImageType> m_capImage;
        private readonly Lazy<StyleType> m_style;

        public PointerCapType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
        {
            m_style = new Lazy<StyleType>(GetStyle);
            m_capImage = new Lazy<CapImageType>(GetCapImage);
        }

        public CapImageType CapImage => m_capImage.Value;

        public string CapStyle => Definition.ElementValueRawSafe(DefinitionNamespace + "CapStyle");

        public string Hidden => Definition.ElementValueRawSafe(DefinitionNamespace + "Hidden");

        public string OnTop => Definition.ElementValueRawSafe(DefinitionNamespace + "OnTop");

        public string Reflection => Definition.ElementValueRawSafe(DefinitionNamespace + "Reflection");

        public StyleType Style => m_style.Value;

        public string Width => Definition.ElementValueRawSafe(DefinitionNamespace + "Width");

        /// <summary>
        /// Looks up the CapImage child by namespaced name; when it is absent, the CapImageType
        /// constructor receives the null returned by XElement.Element.
        /// </summary>
        private CapImageType GetCapImage()
        {
            var definition = Definition.Element(DefinitionNamespace + "CapImage");

            return new CapImageType(Context, Host, definition);
        }

        private StyleType GetStyle()
        {
            var definition = Definition.Element(DefinitionNamespace + "Style");

            return new StyleType(Context, Host, definition);
        }
    }
}
