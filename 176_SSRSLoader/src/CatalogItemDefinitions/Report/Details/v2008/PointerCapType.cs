using System;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2008
{
    /// <summary>
    /// Wraps a pointer cap element. Two nested objects, CapImage and Style, are created lazily and
    /// cached; the remaining settings are raw strings read on each access.
    /// </summary>
    public class PointerCapType : XmlDefinitionBase
    {
        /// <summary>
        /// The cap image
        /// </summary>
        private readonly Lazy<CapImageType> m_capImage;

        /// <summary>
        /// The style
        /// </summary>
        private readonly Lazy<StyleType> m_style;

        /// <summary>
        /// Initializes a new instance of the <see cref="PointerCapType"/> class.
        /// </summary>
        /// <param name="context">The <see cref="SSRSLoader.Context"/> object.</param>
        /// <param name="host">The host.</param>
        /// <param name="definition">Definition content.</param>
        [SuppressMessage("ReSharper", "PossibleUnintendedReferenceComparison")]
        public PointerCapType(Context context, ICatalogItem host, XElement definition)
            : base(context, host, definition)
        {
            // Both wrappers are only declared here, so their order does not matter. Each factory
            // runs at most once, on first access to CapImage or Style.
            m_style = new Lazy<StyleType>(GetStyle);
            m_capImage = new Lazy<CapImageType>(GetCapImage);
        }

        /// <summary>
        /// Gets the cap image.
        /// </summary>
        /// <returns>
        /// The cap image.
        /// </returns>
        public CapImageType CapImage
        {
            get
            {
                // Repeated reads return the same cached CapImageType. It is built from the XML as
                // it was on first access, so later edits to the underlying element's CapImage
                // child are not picked up.
                return m_capImage.Value;
            }
        }

        /// <summary>
        /// Gets the cap style.
        /// </summary>
        /// <returns>
        /// The cap style.
        /// </returns>
        public string CapStyle
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "CapStyle");
            }
        }

        /// <summary>
        /// Gets the hidden setting if set.
        /// </summary>
        /// <returns>
        /// The hidden setting.
        /// </returns>
        public string Hidden
        {
            get
            {
                // Hidden is returned exactly as written in the XML. It may be a literal or an
                // expression string, so it is not converted to a bool here.
                return Definition.ElementValueRawSafe(DefinitionNamespace + "Hidden");
            }
        }

        /// <summary>
        /// Gets the on top.
        /// </summary>
        /// <returns>
        /// The on top.
        /// </returns>
        public string OnTop
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "OnTop");
            }
        }

        /// <summary>
        /// Gets the reflection.
        /// </summary>
        /// <returns>
        /// The reflection.
        /// </returns>
        public string Reflection
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "Reflection");
            }
        }

        /// <summary>
        /// Gets the <see cref="StyleType"/> style.
        /// </summary>
        /// <returns>
        /// The <see cref="StyleType"/> style.
        /// </returns>
        public StyleType Style
        {
            get
            {
                return m_style.Value;
            }
        }

        /// <summary>
        /// Gets the width.
        /// </summary>
        /// <returns>
        /// The width.
        /// </returns>
        public string Width
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "Width");
            }
        }

        /// <summary>
        /// Gets the cap image.
        /// </summary>
        /// <returns>
        /// The cap image.
        /// </returns>
        private CapImageType GetCapImage()
        {
            // Only a direct child named CapImage in the definition namespace is used. The wrapper
            // is always constructed, whatever ElementSafe yields when that child is absent.
            var capImage = Definition.ElementSafe(DefinitionNamespace + "CapImage");
            return new CapImageType(Context, Host, capImage);
        }

        /// <summary>
        /// Gets the style.
        /// </summary>
        /// <returns>
        /// The style.
        /// </returns>
        private StyleType GetStyle()
        {
            // This is the same Style lookup as in the other wrappers; the result is cached by
            // m_style.
            var style = Definition.ElementSafe(DefinitionNamespace + "Style");
            return new StyleType(Context, Host, style);
        }
    }
}
