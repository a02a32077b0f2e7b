/*
 * Exposes a numeric indicator element of a report definition as read-only properties. Most
 * settings, from digit counts and colors to position and size, are read as raw child element text
 * each time they are requested. Nested blocks (ActionInfo, Style, the input value and the minimum
 * and maximum values) and the list of ranges become definition objects through Lazy fields whose
 * private Get methods run once on first read. Ranges are built as NumericIndicatorRangeType
 * objects from NumericIndicatorRange items, and every child receives this indicator's Context and
 * Host.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2008
{
    public class NumericIndicatorType : XmlDefinitionBase
    {
        #region Constructors

        /// <summary>
        /// Six factories are registered and nothing is resolved yet, so an indicator whose nested
        /// blocks are never read never touches those child elements.
        /// </summary>
        public NumericIndicatorType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
        {
            m_actionInfo = new System.Lazy<ActionInfoType>(GetActionInfo);
            m_style = new System.Lazy<StyleType>(GetStyle);
            // The displayed value and the two bounds all use GaugeInputValueType, the same wrapper
            // the linear gauge types use. Each is cached separately because it comes from its own
            // child element.
            m_gaugeInputValue = new System.Lazy<GaugeInputValueType>(GetGaugeInputValue);
            m_maximumValue = new System.Lazy<GaugeInputValueType>(GetMaximumValue);
            m_minimumValue = new System.Lazy<GaugeInputValueType>(GetMinimumValue);
            m_numericIndicatorRanges = new System.Lazy<IEnumerable<NumericIndicatorRangeType>>(GetNumericIndicatorRanges);
        }

        #endregion

        #region Properties

        public ActionInfoType ActionInfo
        {
            get
            {
                return m_actionInfo.Value;
            }
        }

        public string DecimalDigitColor
        {
            get
            {
                return
                    Definition.ElementValueRawSafe(DefinitionNamespace + "DecimalDigitColor");
            }
        }

        public string DecimalDigits
        {
            get
            {
                // DecimalDigits and Digits are kept as text; for example, "2" comes back as the
                // string "2", and a caller that needs a count must parse it.
                return
                    Definition.ElementValueRawSafe(DefinitionNamespace + "DecimalDigits");
            }
        }

        public string DigitColor
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "DigitColor");
            }
        }

        public string Digits
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "Digits");
            }
        }

        public GaugeInputValueType GaugeInputValue
        {
            get
            {
                return m_gaugeInputValue.Value;
            }
        }

        public string Height
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "Height");
            }
        }

        public string Hidden
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "Hidden");
            }
        }

        public string IndicatorStyle
        {
            get
            {
                return
                    Definition.ElementValueRawSafe(DefinitionNamespace + "IndicatorStyle");
            }
        }

        public string LedDimColor
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "LedDimColor");
            }
        }

        public string Left
        {
            get
            {
                // Left, Top, Width and Height are separate raw strings. This class does no unit
                // handling or arithmetic on them, so any unit written in the text is left for the
                // caller to interpret.
                return Definition.ElementValueRawSafe(DefinitionNamespace + "Left");
            }
        }

        public GaugeInputValueType MaximumValue
        {
            get
            {
                return m_maximumValue.Value;
            }
        }

        public GaugeInputValueType MinimumValue
        {
            get
            {
                return m_minimumValue.Value;
            }
        }

        public string Multiplier
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "Multiplier");
            }
        }

        public string Name
        {
            get
            {
                // Requires an unqualified Name attribute. Without it, Attribute returns null and
                // reading Value throws NullReferenceException.
                return Definition.Attribute("Name").Value;
            }
        }

        public IEnumerable<NumericIndicatorRangeType> NumericIndicatorRanges
        {
            get
            {
                // The first read runs GetNumericIndicatorRanges, and later reads get the same
                // cached sequence object.
                return m_numericIndicatorRanges.Value;
            }
        }

        public string OffString
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "OffString");
            }
        }

        public string OutOfRangeString
        {
            get
            {
                return
                    Definition.ElementValueRawSafe(DefinitionNamespace + "OutOfRangeString");
            }
        }

        public string ParentItem
        {
            get
            {
                // ParentItem is only the raw text of that element. This class does not resolve it
                // to another definition object.
                return Definition.ElementValueRawSafe(DefinitionNamespace + "ParentItem");
            }
        }

        public string ResizeMode
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "ResizeMode");
            }
        }

        public string SeparatorColor
        {
            get
            {
                return
                    Definition.ElementValueRawSafe(DefinitionNamespace + "SeparatorColor");
            }
        }

        public string SeparatorWidth
        {
            get
            {
                return
                    Definition.ElementValueRawSafe(DefinitionNamespace + "SeparatorWidth");
            }
        }

        public string ShowDecimalPoint
        {
            get
            {
                // ShowDecimalPoint, ShowLeadingZeros and ShowSign stay as strings, for example
                // "true", so callers compare or parse them instead of getting a bool.
                return
                    Definition.ElementValueRawSafe(DefinitionNamespace + "ShowDecimalPoint");
            }
        }

        public string ShowLeadingZeros
        {
            get
            {
                return
                    Definition.ElementValueRawSafe(DefinitionNamespace + "ShowLeadingZeros");
            }
        }

        public string ShowSign
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "ShowSign");
            }
        }

        public string SnappingEnabled
        {
            get
            {
                return
                    Definition.ElementValueRawSafe(DefinitionNamespace + "SnappingEnabled");
            }
        }

        public string SnappingInterval
        {
            get
            {
                return
                    Definition.ElementValueRawSafe(DefinitionNamespace + "SnappingInterval");
            }
        }

        public StyleType Style
        {
            get
            {
                return m_style.Value;
            }
        }

        public string ToolTip
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "ToolTip");
            }
        }

        public string Top
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "Top");
            }
        }

        public string UseFontPercent
        {
            get
            {
                return
                    Definition.ElementValueRawSafe(DefinitionNamespace + "UseFontPercent");
            }
        }

        public string Width
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "Width");
            }
        }

        public string ZIndex
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "ZIndex");
            }
        }

        #endregion
        #region Methods

        private ActionInfoType GetActionInfo()
        {
            var element = Definition.ElementSafe(DefinitionNamespace + "ActionInfo");
            return new ActionInfoType(Context, Host, element);
        }

        private GaugeInputValueType GetGaugeInputValue()
        {
            var element = Definition.ElementSafe(DefinitionNamespace + "GaugeInputValue");
            // Like every single-block factory here, this passes whatever ElementSafe returns for
            // the GaugeInputValue child straight to the wrapper constructor, together with Context
            // and Host.
            return new GaugeInputValueType(Context, Host, element);
        }

        private GaugeInputValueType GetMaximumValue()
        {
            var element = Definition.ElementSafe(DefinitionNamespace + "MaximumValue");
            return new GaugeInputValueType(Context, Host, element);
        }

        private GaugeInputValueType GetMinimumValue()
        {
            var element = Definition.ElementSafe(DefinitionNamespace + "MinimumValue");
            return new GaugeInputValueType(Context, Host, element);
        }

        private IEnumerable<NumericIndicatorRangeType> GetNumericIndicatorRanges()
        {
            // The container is NumericIndicatorRanges and each item is NumericIndicatorRange. The
            // lambda builds one NumericIndicatorRangeType per matched item, each sharing this
            // indicator's Context and Host.
            return Definition.ElementModelsSafe(DefinitionNamespace + "NumericIndicatorRanges", DefinitionNamespace + "NumericIndicatorRange", x => new NumericIndicatorRangeType(Context, Host, x));
        }

        private StyleType GetStyle()
        {
            var element = Definition.ElementSafe(DefinitionNamespace + "Style");
            return new StyleType(Context, Host, element);
        }

        #endregion
        #region Variables

        private readonly System.Lazy<ActionInfoType> m_actionInfo;
        private readonly System.Lazy<GaugeInputValueType> m_gaugeInputValue;
        private readonly System.Lazy<GaugeInputValueType> m_maximumValue;
        private readonly System.Lazy<GaugeInputValueType> m_minimumValue;
        /// <summary>
        /// This is the only list-valued field. Its Lazy caches the whole sequence from a single
        /// ElementModelsSafe call.
        /// </summary>
        private readonly System.Lazy<IEnumerable<NumericIndicatorRangeType>> m_numericIndicatorRanges;
        private readonly System.Lazy<StyleType> m_style;

        #endregion
    }
}
