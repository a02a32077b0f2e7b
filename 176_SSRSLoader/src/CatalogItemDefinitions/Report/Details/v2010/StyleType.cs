/*
 * Reads style settings from an XML element. Scalar settings such as colors, fonts, padding and
 * text layout come back as strings and are fetched afresh on every property read, so edits to the
 * element show up at once. The general border, the four side borders and the background image are
 * child elements with their own wrapper types. Each of these is built on first access through a
 * Lazy field, and the same instance is returned after that. Every wrapper receives this object's
 * Context and Host unchanged.
 */
using System;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2010
{
    public class StyleType : XmlDefinitionBase
    {
        /// <summary>
        /// Lazy keeps the first wrapper it builds, so replacing the BackgroundImage child
        /// afterwards does not produce a new wrapper.
        /// </summary>
        private readonly Lazy<BackgroundImageType> m_backgroundImage;
        /// <summary>
        /// Border holds the general border. The four side fields below hold side-specific ones,
        /// each read from its own element name and all of the same BorderType.
        /// </summary>
        private readonly Lazy<BorderType> m_border;
        private readonly Lazy<BorderType> m_bottomBorder;
        private readonly Lazy<BorderType> m_leftBorder;
        private readonly Lazy<BorderType> m_rightBorder;
        private readonly Lazy<BorderType> m_topBorder;

        public StyleType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
        {
            // The order of these assignments does not matter: each Lazy only stores its factory,
            // and no getter runs until its property is read.
            m_border = new Lazy<BorderType>(GetBorder);
            m_topBorder = new Lazy<BorderType>(GetTopBorder);
            m_bottomBorder = new Lazy<BorderType>(GetBottomBorder);
            m_leftBorder = new Lazy<BorderType>(GetLeftBorder);
            m_rightBorder = new Lazy<BorderType>(GetRightBorder);
            m_backgroundImage = new Lazy<BackgroundImageType>(GetBackgroundImage);
        }

        /// <summary>
        /// The value is returned as a string; nothing in this class converts it to a color or size.
        /// </summary>
        public string BackgroundColor => Definition.ElementValueRawSafe(DefinitionNamespace + "BackgroundColor");

        public string BackgroundGradientEndColor =>
            Definition.ElementValueRawSafe(DefinitionNamespace + "BackgroundGradientEndColor");

        /// <summary>
        /// This reads the BackgroundGradientType element, named the same as the property.
        /// </summary>
        public string BackgroundGradientType =>
            Definition.ElementValueRawSafe(DefinitionNamespace + "BackgroundGradientType");

        /// <summary>
        /// This reads the BackgroundHatchType element, which is named the same as the property.
        /// </summary>
        public string BackgroundHatchType => Definition.ElementValueRawSafe(DefinitionNamespace + "BackgroundHatchType");

        public BackgroundImageType BackgroundImage => m_backgroundImage.Value;

        public BorderType Border => m_border.Value;

        public BorderType BottomBorder => m_bottomBorder.Value;

        public string Calendar => Definition.ElementValueRawSafe(DefinitionNamespace + "Calendar");

        public string Color => Definition.ElementValueRawSafe(DefinitionNamespace + "Color");

        public string Direction => Definition.ElementValueRawSafe(DefinitionNamespace + "Direction");

        public string FontFamily => Definition.ElementValueRawSafe(DefinitionNamespace + "FontFamily");

        /// <summary>
        /// Like every scalar here, the string is looked up again on each read, so a caller reading
        /// it in a loop may want to keep it in a local.
        /// </summary>
        public string FontSize => Definition.ElementValueRawSafe(DefinitionNamespace + "FontSize");

        public string FontStyle => Definition.ElementValueRawSafe(DefinitionNamespace + "FontStyle");

        public string FontWeight => Definition.ElementValueRawSafe(DefinitionNamespace + "FontWeight");

        public string Format => Definition.ElementValueRawSafe(DefinitionNamespace + "Format");

        public string Language => Definition.ElementValueRawSafe(DefinitionNamespace + "Language");

        public BorderType LeftBorder => m_leftBorder.Value;

        public string LineHeight => Definition.ElementValueRawSafe(DefinitionNamespace + "LineHeight");

        public string NumeralLanguage => Definition.ElementValueRawSafe(DefinitionNamespace + "NumeralLanguage");

        public string NumeralVariant => Definition.ElementValueRawSafe(DefinitionNamespace + "NumeralVariant");

        public string PaddingBottom => Definition.ElementValueRawSafe(DefinitionNamespace + "PaddingBottom");

        public string PaddingLeft => Definition.ElementValueRawSafe(DefinitionNamespace + "PaddingLeft");

        public string PaddingRight => Definition.ElementValueRawSafe(DefinitionNamespace + "PaddingRight");

        public string PaddingTop => Definition.ElementValueRawSafe(DefinitionNamespace + "PaddingTop");

        public BorderType RightBorder => m_rightBorder.Value;

        public string ShadowColor => Definition.ElementValueRawSafe(DefinitionNamespace + "ShadowColor");

        public string ShadowOffset => Definition.ElementValueRawSafe(DefinitionNamespace + "ShadowOffset");

        public string TextAlign => Definition.ElementValueRawSafe(DefinitionNamespace + "TextAlign");

        public string TextDecoration => Definition.ElementValueRawSafe(DefinitionNamespace + "TextDecoration");

        public string TextEffect => Definition.ElementValueRawSafe(DefinitionNamespace + "TextEffect");

        public BorderType TopBorder => m_topBorder.Value;

        public string UnicodeBiDi => Definition.ElementValueRawSafe(DefinitionNamespace + "UnicodeBiDi");

        public string VerticalAlign => Definition.ElementValueRawSafe(DefinitionNamespace + "VerticalAlign");

        public string WritingMode => Definition.ElementValueRawSafe(DefinitionNamespace + "WritingMode");

        /// <summary>
        /// Each getter below follows one pattern: look up one child by its namespaced name and wrap
        /// whatever ElementSafe returns, passing Context and Host along. The wrapper is constructed
        /// whether or not the style has that child, and what its properties then yield depends on
        /// ElementSafe and the wrapper.
        /// </summary>
        private BackgroundImageType GetBackgroundImage()
        {
            var element = Definition.ElementSafe(DefinitionNamespace + "BackgroundImage");

            return new BackgroundImageType(Context, Host, element);
        }

        private BorderType GetBorder()
        {
            var element = Definition.ElementSafe(DefinitionNamespace + "Border");

            return new BorderType(Context, Host, element);
        }

        /// <summary>
        /// The side getters differ only in the element name they look up. That string must match
        /// the element name exactly, letter case included, because XName comparison is ordinal.
        /// </summary>
        private BorderType GetBottomBorder()
        {
            var element = Definition.ElementSafe(DefinitionNamespace + "BottomBorder");

            return new BorderType(Context, Host, element);
        }

        private BorderType GetLeftBorder()
        {
            var element = Definition.ElementSafe(DefinitionNamespace + "LeftBorder");

            return new BorderType(Context, Host, element);
        }

        private BorderType GetRightBorder()
        {
            var element = Definition.ElementSafe(DefinitionNamespace + "RightBorder");

            return new BorderType(Context, Host, element);
        }

        private BorderType GetTopBorder()
        {
            var element = Definition.ElementSafe(DefinitionNamespace + "TopBorder");

            return new BorderType(Context, Host, element);
        }
    }
}
