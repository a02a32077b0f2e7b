/*
 * Wraps a style element from a report definition. Twenty-eight text settings are returned as raw
 * child-element text on every read. They cover colors, background gradient and hatch, font,
 * formatting, language and numerals, padding, shadow, text alignment and decoration, and writing
 * direction. The background image and the five border elements instead become wrapper objects
 * built once on first access. Each wrapper is created from the matching child element and shares
 * this style's Context and Host.
 */
using System;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2016
{
    public class StyleType : XmlDefinitionBase
    {
        private readonly Lazy<BackgroundImageType> m_backgroundImage;
        /// <summary>
        /// Border and the four side borders are separate fields over separate child elements;
        /// nothing here falls back from a side border to the general Border element.
        /// </summary>
        private readonly Lazy<BorderType> m_border;
        private readonly Lazy<BorderType> m_bottomBorder;
        private readonly Lazy<BorderType> m_leftBorder;
        private readonly Lazy<BorderType> m_rightBorder;
        private readonly Lazy<BorderType> m_topBorder;

        public StyleType(Context context, ICatalogItem host, XElement definition)
            : base(context, host, definition)
        {
            // These are six independent Lazy fields: reading one border builds only that
            // BorderType. Each factory runs at most once, and any exception it throws is cached
            // for later reads.
            m_border = new Lazy<BorderType>(GetBorder);
            m_topBorder = new Lazy<BorderType>(GetTopBorder);
            m_bottomBorder = new Lazy<BorderType>(GetBottomBorder);
            m_leftBorder = new Lazy<BorderType>(GetLeftBorder);
            m_rightBorder = new Lazy<BorderType>(GetRightBorder);
            m_backgroundImage = new Lazy<BackgroundImageType>(GetBackgroundImage);
        }

        public string BackgroundColor
        {
            // Like every string property here, this re-reads the definition on each access. nameof
            // supplies the element name, so a rename or case change alters which child is matched.
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + nameof(BackgroundColor)); }
        }

        public string BackgroundGradientEndColor
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + nameof(BackgroundGradientEndColor)); }
        }

        public string BackgroundGradientType
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + nameof(BackgroundGradientType)); }
        }

        public string BackgroundHatchType
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + nameof(BackgroundHatchType)); }
        }

        public BackgroundImageType BackgroundImage
        {
            get { return m_backgroundImage.Value; }
        }

        /// <summary>
        /// Border is the style-wide element, separate from the four side-specific properties below.
        /// </summary>
        public BorderType Border
        {
            get { return m_border.Value; }
        }

        public BorderType BottomBorder
        {
            get { return m_bottomBorder.Value; }
        }

        /// <summary>
        /// Calendar, Language, NumeralLanguage and NumeralVariant are passed through as text; no
        /// culture lookup is done here.
        /// </summary>
        public string Calendar
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + nameof(Calendar)); }
        }

        public string Color
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + nameof(Color)); }
        }

        public string Direction
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + nameof(Direction)); }
        }

        public string FontFamily
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + nameof(FontFamily)); }
        }

        /// <summary>
        /// FontSize and the padding values come back as unparsed strings, so callers parse them if
        /// they need numbers.
        /// </summary>
        public string FontSize
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + nameof(FontSize)); }
        }

        public string FontStyle
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + nameof(FontStyle)); }
        }

        public string FontWeight
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + nameof(FontWeight)); }
        }

        public string Format
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + nameof(Format)); }
        }

        public string Language
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + nameof(Language)); }
        }
        
        public BorderType LeftBorder
        {
            get { return m_leftBorder.Value; }
        }

        public string LineHeight
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + nameof(LineHeight)); }
        }

        public string NumeralLanguage
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + nameof(NumeralLanguage)); }
        }

        public string NumeralVariant
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + nameof(NumeralVariant)); }
        }

        /// <summary>
        /// The four padding values are independent lookups with no default applied here beyond
        /// whatever ElementValueRawSafe returns for a missing element.
        /// </summary>
        public string PaddingBottom
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + nameof(PaddingBottom)); }
        }

        public string PaddingLeft
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + nameof(PaddingLeft)); }
        }

        public string PaddingRight
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + nameof(PaddingRight)); }
        }

        public string PaddingTop
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + nameof(PaddingTop)); }
        }

        public BorderType RightBorder
        {
            get { return m_rightBorder.Value; }
        }

        public string ShadowColor
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + nameof(ShadowColor)); }
        }

        public string ShadowOffset
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + nameof(ShadowOffset)); }
        }

        /// <summary>
        /// TextAlign and VerticalAlign are unvalidated strings; any value present in the element is
        /// returned as is.
        /// </summary>
        public string TextAlign
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + nameof(TextAlign)); }
        }

        public string TextDecoration
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + nameof(TextDecoration)); }
        }

        public string TextEffect
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + nameof(TextEffect)); }
        }

        public BorderType TopBorder
        {
            get { return m_topBorder.Value; }
        }

        public string UnicodeBiDi
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + nameof(UnicodeBiDi)); }
        }

        public string VerticalAlign
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + nameof(VerticalAlign)); }
        }

        /// <summary>
        /// WritingMode, Direction and UnicodeBiDi are separate elements read independently; none is
        /// derived from another.
        /// </summary>
        public string WritingMode
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + nameof(WritingMode)); }
        }
        
        /// <summary>
        /// As with every Get method here, Element returns null when the named child is absent, and
        /// that null goes to the wrapper constructor; the Lazy then caches the wrapper built from
        /// it.
        /// </summary>
        private BackgroundImageType GetBackgroundImage()
        {
            var node = Definition.Element(DefinitionNamespace + nameof(BackgroundImage));
            return new BackgroundImageType(Context, Host, node);
        }

        /// <summary>
        /// The general Border comes from a Border child; the side methods below differ only in the
        /// element name, each taken from its property's nameof.
        /// </summary>
        private BorderType GetBorder()
        {
            var node = Definition.Element(DefinitionNamespace + nameof(Border));
            return new BorderType(Context, Host, node);
        }

        private BorderType GetBottomBorder()
        {
            var node = Definition.Element(DefinitionNamespace + nameof(BottomBorder));
            return new BorderType(Context, Host, node);
        }

        private BorderType GetLeftBorder()
        {
            var node = Definition.Element(DefinitionNamespace + nameof(LeftBorder));
            return new BorderType(Context, Host, node);
        }

        private BorderType GetRightBorder()
        {
            var node = Definition.Element(DefinitionNamespace + nameof(RightBorder));
            return new BorderType(Context, Host, node);
        }

        /// <summary>
        /// TopBorder is read from a TopBorder child, independent of Border; a style with only
        /// Border set yields a TopBorder wrapper built over null.
        /// </summary>
        private BorderType GetTopBorder()
        {
            var node = Definition.Element(DefinitionNamespace + nameof(TopBorder));
            return new BorderType(Context, Host, node);
        }
    }
}
