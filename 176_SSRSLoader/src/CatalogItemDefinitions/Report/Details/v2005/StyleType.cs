/*
 * Exposes the style settings of a 2005 report element. Most properties are plain strings read
 * straight from same-named child elements on each access, with no unit or enum parsing, so values
 * come back exactly as written. The background image and the three border settings are nested
 * elements, wrapped in their own objects that are built lazily and cached after the first read.
 */
using System;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2005
{
    public class StyleType : XmlDefinitionBase
    {
        /// <summary>
        /// Each Lazy field holds one nested wrapper; in its default mode Lazy&lt;T&gt; runs the
        /// factory once, even under concurrent access, and returns the same instance afterwards.
        /// </summary>
        private readonly Lazy<BackgroundImageType> m_backgroundImage;
        private readonly Lazy<BorderColorStyleWidthType> m_borderColor;
        private readonly Lazy<BorderColorStyleWidthType> m_borderStyle;
        private readonly Lazy<BorderColorStyleWidthType> m_borderWidth;

        /// <summary>
        /// Only the factories are registered here, so no child element is looked up until the
        /// matching property is first read.
        /// </summary>
        public StyleType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
        {
            m_borderColor = new Lazy<BorderColorStyleWidthType>(GetBorderColor);
            m_borderStyle = new Lazy<BorderColorStyleWidthType>(GetBorderStyle);
            m_borderWidth = new Lazy<BorderColorStyleWidthType>(GetBorderWidth);
            m_backgroundImage = new Lazy<BackgroundImageType>(GetBackgroundImage);
        }

        /// <summary>
        /// Each string property builds its element name from nameof, so renaming a property
        /// silently changes which child element it reads.
        /// </summary>
        public string BackgroundColor => 
            Definition.ElementValueRawSafe($"{DefinitionNamespace}{nameof(BackgroundColor)}");

        public string BackgroundGradientEndColor => 
            Definition.ElementValueRawSafe($"{DefinitionNamespace}{nameof(BackgroundGradientEndColor)}");

        /// <summary>
        /// Unlike its neighbours this name is a literal string, so renaming the property leaves the
        /// lookup unchanged.
        /// </summary>
        public string BackgroundGradientType => 
            Definition.ElementValueRawSafe(DefinitionNamespace + "BackgroundGradientType");

        public BackgroundImageType BackgroundImage => m_backgroundImage.Value;

        /// <summary>
        /// BorderColor, BorderStyle and BorderWidth share one wrapper type; only the child element
        /// name passed in differs.
        /// </summary>
        public BorderColorStyleWidthType BorderColor => m_borderColor.Value;

        public BorderColorStyleWidthType BorderStyle => m_borderStyle.Value;

        public BorderColorStyleWidthType BorderWidth => m_borderWidth.Value;

        public string Calendar => 
            Definition.ElementValueRawSafe($"{DefinitionNamespace}{nameof(Calendar)}");

        public string Color => 
            Definition.ElementValueRawSafe($"{DefinitionNamespace}{nameof(Color)}");

        public string Direction => 
            Definition.ElementValueRawSafe($"{DefinitionNamespace}{nameof(Direction)}");

        public string FontFamily => 
            Definition.ElementValueRawSafe($"{DefinitionNamespace}{nameof(FontFamily)}");

        /// <summary>
        /// FontSize, LineHeight and the padding properties return the text unchanged; any
        /// conversion to numbers is left to the caller.
        /// </summary>
        public string FontSize => 
            Definition.ElementValueRawSafe($"{DefinitionNamespace}{nameof(FontSize)}");

        public string FontStyle => 
            Definition.ElementValueRawSafe($"{DefinitionNamespace}{nameof(FontStyle)}");

        public string FontWeight => 
            Definition.ElementValueRawSafe($"{DefinitionNamespace}{nameof(FontWeight)}");

        public string Format => 
            Definition.ElementValueRawSafe($"{DefinitionNamespace}{nameof(Format)}");

        public string Language => 
            Definition.ElementValueRawSafe($"{DefinitionNamespace}{nameof(Language)}");

        public string LineHeight => 
            Definition.ElementValueRawSafe($"{DefinitionNamespace}{nameof(LineHeight)}");

        public string UnicodeBiDi => 
            Definition.ElementValueRawSafe($"{DefinitionNamespace}{nameof(UnicodeBiDi)}");

        public string NumeralLanguage => 
            Definition.ElementValueRawSafe($"{DefinitionNamespace}{nameof(NumeralLanguage)}");

        public string NumeralVariant => 
            Definition.ElementValueRawSafe($"{DefinitionNamespace}{nameof(NumeralVariant)}");

        public string PaddingBottom => 
            Definition.ElementValueRawSafe($"{DefinitionNamespace}{nameof(PaddingBottom)}");

        public string PaddingLeft => 
            Definition.ElementValueRawSafe($"{DefinitionNamespace}{nameof(PaddingLeft)}");

        public string PaddingRight => 
            Definition.ElementValueRawSafe($"{DefinitionNamespace}{nameof(PaddingRight)}");

        public string PaddingTop => 
            Definition.ElementValueRawSafe($"{DefinitionNamespace}{nameof(PaddingTop)}");

        public string TextAlign => 
            Definition.ElementValueRawSafe($"{DefinitionNamespace}{nameof(TextAlign)}");

        public string TextDecoration => 
            Definition.ElementValueRawSafe($"{DefinitionNamespace}{nameof(TextDecoration)}");

        public string VerticalAlign => 
            Definition.ElementValueRawSafe($"{DefinitionNamespace}{nameof(VerticalAlign)}");

        public string WritingMode => 
            Definition.ElementValueRawSafe($"{DefinitionNamespace}{nameof(WritingMode)}");

        /// <summary>
        /// Wraps the BackgroundImage child; the wrapper is built from whatever ElementSafe returns,
        /// and m_backgroundImage caches the result.
        /// </summary>
        private BackgroundImageType GetBackgroundImage()
        {
            var backgroundImage = Definition.ElementSafe($"{DefinitionNamespace}{nameof(BackgroundImage)}");
            return new BackgroundImageType(Context, Host, backgroundImage);
        }
        /// <summary>
        /// The three border lookups use literal names, and the local variable is called borderStyle
        /// in all three, though each reads its own element.
        /// </summary>
        private BorderColorStyleWidthType GetBorderColor()
        {
            var borderStyle = Definition.ElementSafe(DefinitionNamespace + "BorderColor");
            return new BorderColorStyleWidthType(Context, Host, borderStyle);
        }
        private BorderColorStyleWidthType GetBorderStyle()
        {
            var borderStyle = Definition.ElementSafe(DefinitionNamespace + "BorderStyle");
            return new BorderColorStyleWidthType(Context, Host, borderStyle);
        }
        private BorderColorStyleWidthType GetBorderWidth()
        {
            var borderStyle = Definition.ElementSafe(DefinitionNamespace + "BorderWidth");
            return new BorderColorStyleWidthType(Context, Host, borderStyle);
        }
    }
}
