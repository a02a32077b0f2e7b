using System;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2010
{
    /// <summary>
    /// Specifies the cap for a radial gauge pointer
    /// </summary>
    public class PointerCapType : XmlDefinitionBase
    {
        #region Constructors

        /// <summary>
        /// Builds nothing from the XML here; each child wrapper is read only on first access of its
        /// property, so a cap that is never inspected costs no element lookups.
        /// </summary>
        public PointerCapType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
        {
            // Lazy<T> with the default mode is thread-safe, so concurrent first reads of Style
            // still build one StyleType and share it afterwards.
            m_style = new Lazy<StyleType>(GetStyle);
            // The cap image is cached the same way; later reads of CapImage return the same
            // instance, not a fresh wrapper.
            m_capImage = new Lazy<CapImageType>(GetCapImage);
        }

        #endregion

        #region Private

        private readonly Lazy<StyleType> m_style;
        private readonly Lazy<CapImageType> m_capImage;

        #endregion

        #region Properties

        /// <summary>
        /// Specifies the image for a radial gauge pointer cap.
        /// </summary>
        public CapImageType CapImage => m_capImage.Value;

        /// <summary>
        /// Specifies the style for a radial gauge pointer cap.
        /// </summary>
        public string CapStyle => Definition.ElementValueRawSafe($"{DefinitionNamespace}CapStyle");

        /// <summary>
        /// Specifies visibility of the radial gauge pointer cap.
        /// </summary>
        public string Hidden => Definition.ElementValueRawSafe($"{DefinitionNamespace}Hidden");

        /// <summary>
        /// Specifies whether the radial gauge pointer cap is on top of other items on the scale.
        /// </summary>
        public string OnTop => Definition.ElementValueRawSafe($"{DefinitionNamespace}OnTop");

        /// <summary>
        /// Specifies whether the radial gauge pointer cap has a reflection.
        /// </summary>
        public string Reflection => Definition.ElementValueRawSafe($"{DefinitionNamespace}Reflection");

        /// <summary>
        /// Specifies the style for the radial gauge pointer cap.
        /// </summary>
        public StyleType Style => m_style.Value;

        /// <summary>
        /// Specifies the width of the cap.
        /// </summary>
        public string Width => Definition.ElementValueRawSafe($"{DefinitionNamespace}Width");

        #endregion

        #region Methods

        private CapImageType GetCapImage()
        {
            // ElementSafe is used so a missing CapImage element does not throw here; the wrapper
            // is still created, with whatever element that call yields.
            var element = Definition.ElementSafe($"{DefinitionNamespace}CapImage");

            return new CapImageType(Context, Host, element);
        }

        private StyleType GetStyle()
        {
            // Style is optional in the definition, so a lookup that cannot fail keeps this getter
            // from throwing when the element is absent.
            var element = Definition.ElementSafe($"{DefinitionNamespace}Style");

            return new StyleType(Context, Host, element);
        }

        #endregion
    }
}
