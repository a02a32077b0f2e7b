/*
 * Exposes a linear gauge scale element of a report definition as read-only properties. Scalar
 * settings are pulled from child element text on each read and returned as raw strings. Nested
 * blocks and repeated items become definition objects through Lazy fields, each of which runs a
 * private Get method once and keeps its result. Single blocks go through ElementSafe and a
 * constructor. The three lists (ScaleRanges, CustomLabels and GaugePointers) go through
 * ElementModelsSafe, which is given a container element name, an item element name and a factory.
 * Pointers come back as LinearPointerType objects, so walking from a scale to its pointers and
 * their nested blocks builds only the objects actually read, all sharing this scale's Context and
 * Host.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2008
{
    public class LinearScaleType : XmlDefinitionBase
    {
        #region Constructors

        /// <summary>
        /// Twelve factories are registered here and none of them runs yet. Each nested block or
        /// list is resolved separately the first time its property is read.
        /// </summary>
        public LinearScaleType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
        {
            m_style = new System.Lazy<StyleType>(GetStyle);
            m_actionInfo = new System.Lazy<ActionInfoType>(GetActionInfo);
            m_scaleLabels = new System.Lazy<ScaleLabelsType>(GetScaleLabels);
            // Major and minor tick marks share the GaugeTickMarksType wrapper but come from
            // different child elements, so they are two separately cached objects.
            m_gaugeMajorTickMarks = new System.Lazy<GaugeTickMarksType>(GetGaugeMajorTickMarks);
            m_gaugeMinorTickMarks = new System.Lazy<GaugeTickMarksType>(GetGaugeMinorTickMarks);
            // The scale's bounds reuse GaugeInputValueType, the same wrapper a pointer uses for
            // the value it shows, so minimum, maximum and pointer values are all read through one
            // model.
            m_maximumValue = new System.Lazy<GaugeInputValueType>(GetMaximumValue);
            m_minimumValue = new System.Lazy<GaugeInputValueType>(GetMinimumValue);
            m_maximumPin = new System.Lazy<ScalePinType>(GetMaximumPin);
            m_minimumPin = new System.Lazy<ScalePinType>(GetMinimumPin);
            // The three list fields cache a whole sequence rather than a single object. The Lazy
            // ensures that the ElementModelsSafe call for each list runs once per scale.
            m_scaleRanges = new System.Lazy<IEnumerable<ScaleRangeType>>(GetScaleRanges);
            m_customLabels = new System.Lazy<IEnumerable<CustomLabelType>>(GetCustomLabels);
            m_gaugePointers = new System.Lazy<IEnumerable<LinearPointerType>>(GetGaugePointers);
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

        public IEnumerable<CustomLabelType> CustomLabels
        {
            get
            {
                // Returns the cached sequence of CustomLabelType objects, built from the
                // CustomLabel items inside the CustomLabels container.
                return m_customLabels.Value;
            }
        }

        public string EndMargin
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "EndMargin");
            }
        }

        public GaugeTickMarksType GaugeMajorTickMarks
        {
            get
            {
                return m_gaugeMajorTickMarks.Value;
            }
        }

        public GaugeTickMarksType GaugeMinorTickMarks
        {
            get
            {
                return m_gaugeMinorTickMarks.Value;
            }
        }

        public IEnumerable<LinearPointerType> GaugePointers
        {
            get
            {
                // These are the scale's own LinearPointer children. Each one wraps its own element
                // and builds its nested blocks independently of the scale.
                return m_gaugePointers.Value;
            }
        }

        public string Hidden
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "Hidden");
            }
        }

        public string Interval
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "Interval");
            }
        }

        public string IntervalOffset
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "IntervalOffset");
            }
        }

        public string Logarithmic
        {
            get
            {
                // Logarithmic and LogarithmicBase are separate raw strings. Nothing in this class
                // ties them together or checks that the base is numeric; for example, a base of
                // "10" comes back as the text "10".
                return Definition.ElementValueRawSafe(DefinitionNamespace + "Logarithmic");
            }
        }

        public string LogarithmicBase
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "LogarithmicBase");
            }
        }

        public ScalePinType MaximumPin
        {
            get
            {
                return m_maximumPin.Value;
            }
        }

        public GaugeInputValueType MaximumValue
        {
            get
            {
                return m_maximumValue.Value;
            }
        }

        public ScalePinType MinimumPin
        {
            get
            {
                return m_minimumPin.Value;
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
                // The same rule as the other wrappers applies: the unqualified Name attribute must
                // be present, or reading Value throws NullReferenceException.
                return Definition.Attribute("Name").Value;
            }
        }

        public string Position
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "Position");
            }
        }

        public string Reversed
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "Reversed");
            }
        }

        public ScaleLabelsType ScaleLabels
        {
            get
            {
                return m_scaleLabels.Value;
            }
        }

        public IEnumerable<ScaleRangeType> ScaleRanges
        {
            get
            {
                return m_scaleRanges.Value;
            }
        }

        public string StartMargin
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "StartMargin");
            }
        }

        public StyleType Style
        {
            get
            {
                return m_style.Value;
            }
        }

        public string TickMarksOnTop
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "TickMarksOnTop");
            }
        }

        public string ToolTip
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "ToolTip");
            }
        }

        public string Width
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "Width");
            }
        }

        #endregion
        #region Methods

        private ActionInfoType GetActionInfo()
        {
            var element = Definition.ElementSafe(DefinitionNamespace + "ActionInfo");
            return new ActionInfoType(Context, Host, element);
        }

        private IEnumerable<CustomLabelType> GetCustomLabels()
        {
            // ElementModelsSafe is given the container name first and the item name second, here
            // CustomLabels and then CustomLabel. The lambda turns each matched element into a
            // CustomLabelType that shares this scale's Context and Host.
            return Definition.ElementModelsSafe(DefinitionNamespace + "CustomLabels", DefinitionNamespace + "CustomLabel", x => new CustomLabelType(Context, Host, x));
        }

        private GaugeTickMarksType GetGaugeMajorTickMarks()
        {
            var element = Definition.ElementSafe(DefinitionNamespace + "GaugeMajorTickMarks");
            return new GaugeTickMarksType(Context, Host, element);
        }

        private GaugeTickMarksType GetGaugeMinorTickMarks()
        {
            var element = Definition.ElementSafe(DefinitionNamespace + "GaugeMinorTickMarks");
            return new GaugeTickMarksType(Context, Host, element);
        }

        private IEnumerable<LinearPointerType> GetGaugePointers()
        {
            // The container is GaugePointers but the item name passed is LinearPointer. Changing
            // either string changes which elements get wrapped as LinearPointerType.
            return Definition.ElementModelsSafe(DefinitionNamespace + "GaugePointers", DefinitionNamespace + "LinearPointer", x => new LinearPointerType(Context, Host, x));
        }

        private ScalePinType GetMaximumPin()
        {
            // Maximum and minimum pins share ScalePinType. The two are told apart only by the
            // child element name passed to ElementSafe.
            var element = Definition.ElementSafe(DefinitionNamespace + "MaximumPin");
            return new ScalePinType(Context, Host, element);
        }

        private GaugeInputValueType GetMaximumValue()
        {
            var element = Definition.ElementSafe(DefinitionNamespace + "MaximumValue");
            return new GaugeInputValueType(Context, Host, element);
        }

        private ScalePinType GetMinimumPin()
        {
            var element = Definition.ElementSafe(DefinitionNamespace + "MinimumPin");
            return new ScalePinType(Context, Host, element);
        }

        private GaugeInputValueType GetMinimumValue()
        {
            var element = Definition.ElementSafe(DefinitionNamespace + "MinimumValue");
            return new GaugeInputValueType(Context, Host, element);
        }

        private ScaleLabelsType GetScaleLabels()
        {
            var element = Definition.ElementSafe(DefinitionNamespace + "ScaleLabels");
            return new ScaleLabelsType(Context, Host, element);
        }

        private IEnumerable<ScaleRangeType> GetScaleRanges()
        {
            // Each ScaleRange item becomes a ScaleRangeType. The scale itself does not compare
            // these ranges with MinimumValue or MaximumValue.
            return Definition.ElementModelsSafe(DefinitionNamespace + "ScaleRanges", DefinitionNamespace + "ScaleRange", x => new ScaleRangeType(Context, Host, x));
        }

        private StyleType GetStyle()
        {
            var element = Definition.ElementSafe(DefinitionNamespace + "Style");
            return new StyleType(Context, Host, element);
        }

        #endregion
        #region Variables

        private readonly System.Lazy<ActionInfoType> m_actionInfo;
        private readonly System.Lazy<IEnumerable<CustomLabelType>> m_customLabels;
        private readonly System.Lazy<GaugeTickMarksType> m_gaugeMajorTickMarks;
        private readonly System.Lazy<GaugeTickMarksType> m_gaugeMinorTickMarks;
        /// <summary>
        /// This field stores the pointers as an IEnumerable of LinearPointerType, which is the link
        /// from a scale definition to the pointer definitions it holds.
        /// </summary>
        private readonly System.Lazy<IEnumerable<LinearPointerType>> m_gaugePointers;
        private readonly System.Lazy<ScalePinType> m_maximumPin;
        private readonly System.Lazy<GaugeInputValueType> m_maximumValue;
        private readonly System.Lazy<ScalePinType> m_minimumPin;
        private readonly System.Lazy<GaugeInputValueType> m_minimumValue;
        private readonly System.Lazy<ScaleLabelsType> m_scaleLabels;
        private readonly System.Lazy<IEnumerable<ScaleRangeType>> m_scaleRanges;
        private readonly System.Lazy<StyleType> m_style;

        #endregion
    }
}
