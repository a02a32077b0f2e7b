using System;
using System.Collections.Generic;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2010
{
    /// <summary>
    /// Specifies the radial scale information for the gauge.
    /// </summary>
    public class RadialScaleType : XmlDefinitionBase
    {
        #region Constructors

        /// <summary>
        /// Twelve child parts are deferred, so listing the scales of a gauge touches none of their
        /// tick marks, pins, ranges, labels or pointers.
        /// </summary>
        public RadialScaleType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
        {
            m_style = new Lazy<StyleType>(GetStyle);
            m_actionInfo = new Lazy<ActionInfoType>(GetActionInfo);
            m_scaleLabels = new Lazy<ScaleLabelsType>(GetScaleLabels);
            // Major and minor tick marks share one wrapper type but are read from different
            // element names, so the two getters below must not be swapped.
            m_gaugeMajorTickMarks = new Lazy<GaugeTickMarksType>(GetGaugeMajorTickMarks);
            m_gaugeMinorTickMarks = new Lazy<GaugeTickMarksType>(GetGaugeMinorTickMarks);
            // Maximum and minimum values use the same wrapper type; only the element name chosen
            // in each getter tells them apart.
            m_maximumValue = new Lazy<GaugeInputValueType>(GetMaximumValue);
            m_minimumValue = new Lazy<GaugeInputValueType>(GetMinimumValue);
            // The two pins likewise differ only by element name in their getters.
            m_maximumPin = new Lazy<ScalePinType>(GetMaximumPin);
            m_minimumPin = new Lazy<ScalePinType>(GetMinimumPin);
            // The three collections are cached as returned by ElementModelsSafe, each read from
            // its own container and child element pair.
            m_scaleRanges = new Lazy<IEnumerable<ScaleRangeType>>(GetScaleRanges);
            m_customLabels = new Lazy<IEnumerable<CustomLabelType>>(GetCustomLabels);
            m_gaugePointers = new Lazy<IEnumerable<RadialPointerType>>(GetGaugePointers);
        }

        #endregion

        #region Private

        /// <summary>
        /// Assigned once in the constructor; each getter below runs at most once per scale
        /// instance.
        /// </summary>
        private readonly Lazy<StyleType> m_style;
        private readonly Lazy<ActionInfoType> m_actionInfo;
        private readonly Lazy<ScaleLabelsType> m_scaleLabels;
        private readonly Lazy<GaugeTickMarksType> m_gaugeMajorTickMarks;
        private readonly Lazy<GaugeTickMarksType> m_gaugeMinorTickMarks;
        private readonly Lazy<GaugeInputValueType> m_maximumValue;
        private readonly Lazy<GaugeInputValueType> m_minimumValue;
        private readonly Lazy<ScalePinType> m_maximumPin;
        private readonly Lazy<ScalePinType> m_minimumPin;
        private readonly Lazy<IEnumerable<ScaleRangeType>> m_scaleRanges;
        private readonly Lazy<IEnumerable<CustomLabelType>> m_customLabels;
        private readonly Lazy<IEnumerable<RadialPointerType>> m_gaugePointers;

        #endregion
        
        #region Properties

        /// <summary>
        /// Specifies the gauge actions that take place when the defined radial scale object is clicked.
        /// </summary>
        public ActionInfoType ActionInfo => m_actionInfo.Value;

        /// <summary>
        /// Specifies the custom labels for the radial gauge values on the scale.
        /// </summary>
        public IEnumerable<CustomLabelType> CustomLabels => m_customLabels.Value;

        /// <summary>
        /// Specifies the radial scale tick marks that indicate the numeric intervals on the scale.
        /// </summary>
        public GaugeTickMarksType GaugeMajorTickMarks => m_gaugeMajorTickMarks.Value;

        /// <summary>
        /// Specifies the radial scale tick marks that appear in between the interval marks.
        /// </summary>
        public GaugeTickMarksType GaugeMinorTickMarks => m_gaugeMinorTickMarks.Value;

        /// <summary>
        /// Specifies the pointers on the radial gauge scale.
        /// </summary>
        public IEnumerable<RadialPointerType> GaugePointers => m_gaugePointers.Value;

        /// <summary>
        /// Specifies whether the radial scale is initially displayed.
        /// </summary>
        public string Hidden => Definition.ElementValueRawSafe($"{DefinitionNamespace}Hidden");

        /// <summary>
        /// Specifies the major tick mark interval.
        /// </summary>
        public string Interval => Definition.ElementValueRawSafe($"{DefinitionNamespace}Interval");

        /// <summary>
        /// Specifies the interval offset for major tick marks.
        /// </summary>
        public string IntervalOffset => Definition.ElementValueRawSafe($"{DefinitionNamespace}IntervalOffset");

        /// <summary>
        /// Specifies whether the scale is logarithmic.
        /// </summary>
        public string Logarithmic => Definition.ElementValueRawSafe($"{DefinitionNamespace}Logarithmic");

        /// <summary>
        /// Specifies the logarithmic base if the Logarithmic element is set to True.
        /// </summary>
        public string LogarithmicBase => Definition.ElementValueRawSafe($"{DefinitionNamespace}LogarithmicBase");

        /// <summary>
        /// Specifies the maximum scale pin.
        /// </summary>
        public ScalePinType MaximumPin => m_maximumPin.Value;

        /// <summary>
        /// Specifies the value for the maximum point of the scale.
        /// </summary>
        public GaugeInputValueType MaximumValue => m_maximumValue.Value;

        /// <summary>
        /// Specifies the minimum scale pin.
        /// </summary>
        public ScalePinType MinimumPin => m_minimumPin.Value;

        /// <summary>
        /// Specifies the value for the minimum point of the scale.
        /// </summary>
        public GaugeInputValueType MinimumValue => m_minimumValue.Value;

        /// <summary>
        /// Specifies the multipliers that apply to values associated with this radial scale.
        /// </summary>
        public string Multiplier => Definition.ElementValueRawSafe($"{DefinitionNamespace}Multiplier");

        /// <summary>
        /// Specifies the name of this radial scale.
        /// </summary>
        public string Name => Definition.Attribute("Name").Value;

        /// <summary>
        /// Specifies the radius of the radial scale as a percentage of the width.
        /// </summary>
        public string Radius => Definition.ElementValueRawSafe($"{DefinitionNamespace}Radius");

        /// <summary>
        /// Specifies whether the scale is in the reverse direction.
        /// </summary>
        public string Reversed => Definition.ElementValueRawSafe($"{DefinitionNamespace}Reversed");

        /// <summary>
        /// Specifies the scale labels for the radial scale.
        /// </summary>
        public ScaleLabelsType ScaleLabels => m_scaleLabels.Value;

        /// <summary>
        /// Specifies the ranges on the radial gauge scale.
        /// </summary>
        public IEnumerable<ScaleRangeType> ScaleRanges => m_scaleRanges.Value;

        /// <summary>
        /// Specifies the start angle on radial gauge scale.
        /// </summary>
        public string StartAngle => Definition.ElementValueRawSafe($"{DefinitionNamespace}StartAngle");

        /// <summary>
        /// Specifies the text style of the gauge scale.
        /// </summary>
        public StyleType Style => m_style.Value;

        /// <summary>
        /// Specifies the sweep angle on radial scale.
        /// </summary>
        public string SweepAngle => Definition.ElementValueRawSafe($"{DefinitionNamespace}SweepAngle");

        /// <summary>
        /// Specifies whether tick marks on this radial scale are drawn on top of other radial scale items, such as gauge pointers or scale ranges.
        /// </summary>
        public string TickMarksOnTop => Definition.ElementValueRawSafe($"{DefinitionNamespace}TickMarksOnTop");

        /// <summary>
        /// Specifies the tool tip for this radial scale.
        /// </summary>
        public string ToolTip => Definition.ElementValueRawSafe($"{DefinitionNamespace}ToolTip");

        /// <summary>
        /// Specifies the width of the radial scale.
        /// </summary>
        public string Width => Definition.ElementValueRawSafe($"{DefinitionNamespace}Width");

        #endregion

        #region Methods

        /// <summary>
        /// Style may be absent; ElementSafe keeps the first read of Style from throwing.
        /// </summary>
        private StyleType GetStyle()
        {
            var element = Definition.ElementSafe($"{DefinitionNamespace}Style");

            return new StyleType(Context, Host, element);
        }

        /// <summary>
        /// A missing ActionInfo still produces a wrapper rather than null.
        /// </summary>
        private ActionInfoType GetActionInfo()
        {
            var element = Definition.ElementSafe($"{DefinitionNamespace}ActionInfo");

            return new ActionInfoType(Context, Host, element);
        }

        /// <summary>
        /// The labels wrapper is built on first read and then shared; its own Style is deferred
        /// again inside ScaleLabelsType.
        /// </summary>
        private ScaleLabelsType GetScaleLabels()
        {
            var element = Definition.ElementSafe($"{DefinitionNamespace}ScaleLabels");

            return new ScaleLabelsType(Context, Host, element);
        }

        /// <summary>
        /// Reads GaugeMajorTickMarks; changing this name would make GaugeMajorTickMarks silently
        /// return the minor marks or an empty wrapper.
        /// </summary>
        private GaugeTickMarksType GetGaugeMajorTickMarks()
        {
            var element = Definition.ElementSafe($"{DefinitionNamespace}GaugeMajorTickMarks");

            return new GaugeTickMarksType(Context, Host, element);
        }

        /// <summary>
        /// Reads GaugeMinorTickMarks, the counterpart of the getter above.
        /// </summary>
        private GaugeTickMarksType GetGaugeMinorTickMarks()
        {
            var element = Definition.ElementSafe($"{DefinitionNamespace}GaugeMinorTickMarks");

            return new GaugeTickMarksType(Context, Host, element);
        }

        /// <summary>
        /// Reads MaximumValue; the wrapper does not compare it with MinimumValue, so a maximum
        /// below the minimum passes through unchanged.
        /// </summary>
        private GaugeInputValueType GetMaximumValue()
        {
            var element = Definition.ElementSafe($"{DefinitionNamespace}MaximumValue");

            return new GaugeInputValueType(Context, Host, element);
        }

        /// <summary>
        /// Reads MinimumValue as given, with no check against the maximum.
        /// </summary>
        private GaugeInputValueType GetMinimumValue()
        {
            var element = Definition.ElementSafe($"{DefinitionNamespace}MinimumValue");

            return new GaugeInputValueType(Context, Host, element);
        }

        /// <summary>
        /// Reads MaximumPin; the pin wrapper is created even when the element is absent.
        /// </summary>
        private ScalePinType GetMaximumPin()
        {
            var element = Definition.ElementSafe($"{DefinitionNamespace}MaximumPin");

            return new ScalePinType(Context, Host, element);
        }

        /// <summary>
        /// Reads MinimumPin, the counterpart of the maximum pin.
        /// </summary>
        private ScalePinType GetMinimumPin()
        {
            var element = Definition.ElementSafe($"{DefinitionNamespace}MinimumPin");

            return new ScalePinType(Context, Host, element);
        }

        /// <summary>
        /// Reads ScaleRange children under ScaleRanges; each becomes one ScaleRangeType sharing
        /// this scale's Context and Host.
        /// </summary>
        private IEnumerable<ScaleRangeType> GetScaleRanges()
        {
            return Definition.ElementModelsSafe($"{DefinitionNamespace}ScaleRanges", $"{DefinitionNamespace}ScaleRange", x => new ScaleRangeType(Context, Host, x));
        }

        /// <summary>
        /// Reads CustomLabel children under CustomLabels, one CustomLabelType per element.
        /// </summary>
        private IEnumerable<CustomLabelType> GetCustomLabels()
        {
            return Definition.ElementModelsSafe($"{DefinitionNamespace}CustomLabels", $"{DefinitionNamespace}CustomLabel", x => new CustomLabelType(Context, Host, x));
        }

        private IEnumerable<RadialPointerType> GetGaugePointers()
        {
            // Reads RadialPointer children under GaugePointers, one RadialPointerType per element.
            return Definition.ElementModelsSafe($"{DefinitionNamespace}GaugePointers", $"{DefinitionNamespace}RadialPointer", x => new RadialPointerType(Context, Host, x));
        }

        #endregion
    }
}
