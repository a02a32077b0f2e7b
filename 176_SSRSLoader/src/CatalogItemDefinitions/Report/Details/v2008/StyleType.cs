/*
 * Exposes the style block of a 2008 report element. Scalar settings such as colours, fonts,
 * padding and text layout are returned as raw element text, looked up again on every read, so
 * nothing is parsed or validated here. Callers get the strings exactly as written. The six nested
 * structures, one background image and five borders, are each built by a private factory through a
 * Lazy field set up in the constructor. Each child wrapper is therefore created at most once, on
 * first access, and carries this instance's Context and Host.
 */
#region Using Directives

using System;
using System.Xml.Linq;

using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

#endregion

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2008
{
    public class StyleType : XmlDefinitionBase
    {
        #region Read-Only Fields

        /// <summary>
        /// Each Lazy field pairs with one Get method below, and its public property returns the
        /// field's Value. Repeated reads therefore hand back the same child object.
        /// </summary>
        private readonly Lazy<BackgroundImageType> m_backgroundImage;

        /// <summary>
        /// Border and the four per-side borders wrap distinct child elements. Reading one side
        /// never consults Border, so no value is inherited between them in this class.
        /// </summary>
        private readonly Lazy<BorderType> m_border;

        private readonly Lazy<BorderType> m_bottomBorder;

        private readonly Lazy<BorderType> m_leftBorder;

        private readonly Lazy<BorderType> m_rightBorder;

        private readonly Lazy<BorderType> m_topBorder;

        #endregion



        #region Public Properties

        /// <summary>
        /// String properties cache nothing. Each read does a fresh lookup of the
        /// namespace-qualified element name, which is built with the XNamespace plus string
        /// operator.
        /// </summary>
        public string BackgroundColor
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + "BackgroundColor"); }
        }

        public string BackgroundGradientEndColor
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + "BackgroundGradientEndColor"); }
        }

        /// <summary>
        /// The property name matches the element it reads: BackgroundGradientType, with the
        /// Type suffix.
        /// </summary>
        public string BackgroundGradientType
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + "BackgroundGradientType"); }
        }

        /// <summary>
        /// The property name matches the element it reads: BackgroundHatchType, with the
        /// Type suffix.
        /// </summary>
        public string BackgroundHatchType
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + "BackgroundHatchType"); }
        }

        public BackgroundImageType BackgroundImage
        {
            get { return m_backgroundImage.Value; }
        }

        public BorderType Border
        {
            get { return m_border.Value; }
        }

        public BorderType BottomBorder
        {
            get { return m_bottomBorder.Value; }
        }

        public string Calendar
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + "Calendar"); }
        }

        public string Color
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + "Color"); }
        }

        public string Direction
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + "Direction"); }
        }

        public string FontFamily
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + "FontFamily"); }
        }

        /// <summary>
        /// FontSize, like the padding and line-height values, is returned unparsed, so any unit
        /// text in the element stays in the string.
        /// </summary>
        public string FontSize
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + "FontSize"); }
        }

        public string FontStyle
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + "FontStyle"); }
        }

        public string FontWeight
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + "FontWeight"); }
        }

        public string Format
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + "Format"); }
        }

        public string Language
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + "Language"); }
        }

        public BorderType LeftBorder
        {
            get { return m_leftBorder.Value; }
        }

        public string LineHeight
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + "LineHeight"); }
        }

        public string NumeralLanguage
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + "NumeralLanguage"); }
        }

        public string NumeralVariant
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + "NumeralVariant"); }
        }

        public string PaddingBottom
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + "PaddingBottom"); }
        }

        public string PaddingLeft
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + "PaddingLeft"); }
        }

        public string PaddingRight
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + "PaddingRight"); }
        }

        public string PaddingTop
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + "PaddingTop"); }
        }

        public BorderType RightBorder
        {
            get { return m_rightBorder.Value; }
        }

        public string ShadowColor
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + "ShadowColor"); }
        }

        public string ShadowOffset
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + "ShadowOffset"); }
        }

        public string TextAlign
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + "TextAlign"); }
        }

        public string TextDecoration
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + "TextDecoration"); }
        }

        public string TextEffect
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + "TextEffect"); }
        }

        public BorderType TopBorder
        {
            get { return m_topBorder.Value; }
        }

        public string UnicodeBiDi
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + "UnicodeBiDi"); }
        }

        public string VerticalAlign
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + "VerticalAlign"); }
        }

        public string WritingMode
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + "WritingMode"); }
        }

        #endregion



        #region Construction

        /// <summary>
        /// Field initializers cannot reference instance methods, so the Lazy wrappers are created
        /// here after the base constructor has received the context, host and definition. The
        /// factories run only later, when a property is first read.
        /// </summary>
        public StyleType(Context context, ICatalogItem host, XElement definition)
            : base(context, host, definition)
        {
            m_border = new Lazy<BorderType>(GetBorder);
            m_topBorder = new Lazy<BorderType>(GetTopBorder);
            m_bottomBorder = new Lazy<BorderType>(GetBottomBorder);
            m_leftBorder = new Lazy<BorderType>(GetLeftBorder);
            m_rightBorder = new Lazy<BorderType>(GetRightBorder);
            m_backgroundImage = new Lazy<BackgroundImageType>(GetBackgroundImage);
        }

        #endregion



        #region Private Methods

        /// <summary>
        /// Builds the background image wrapper over the BackgroundImage child, passing this style's
        /// Context and Host so the child carries the same ones.
        /// </summary>
        private BackgroundImageType GetBackgroundImage()
        {
            var element = Definition.ElementSafe(DefinitionNamespace + "BackgroundImage");
            return new BackgroundImageType(Context, Host, element);
        }

        /// <summary>
        /// Wraps the Border child in a BorderType. The four side factories below follow the same
        /// pattern and differ only in the element name they look up. Adding another border
        /// therefore needs a field, a property, a factory and a constructor line.
        /// </summary>
        private BorderType GetBorder()
        {
            var element = Definition.ElementSafe(DefinitionNamespace + "Border");
            return new BorderType(Context, Host, element);
        }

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

        #endregion
    }
}
