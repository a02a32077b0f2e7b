/*
 * Wraps one scale of a linear gauge, the level between LinearGaugeType and its LinearPointerType
 * items. Twelve parts are modeled as objects: nine single child wrappers and three lists (ranges,
 * custom labels and pointers). Each part is built on first read through its Get method and then
 * cached. Settings such as Interval, Logarithmic, the margins and Width stay raw strings that are
 * re-read from the XML. Every child shares this scale's Context and Host.
 */
using Interfaces = SSRSLoader.Interfaces.CatalogItems.Base;
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using SSRSLoader.Extensions;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2010
{
    public class LinearScaleType : CatalogItemDefinitions.Base.XmlDefinitionBase
    {
        private readonly Lazy<ActionInfoType> m_actionInfo;
        private readonly Lazy<IEnumerable<CustomLabelType>> m_customLabels;
        /// <summary>
        /// Major and minor tick marks share GaugeTickMarksType, and the two fields differ only in
        /// the element their factory reads. Swapping the element names in either Get method would
        /// silently swap the two sets.
        /// </summary>
        private readonly Lazy<GaugeTickMarksType> m_gaugeMajorTickMarks;
        private readonly Lazy<GaugeTickMarksType> m_gaugeMinorTickMarks;
        private readonly Lazy<IEnumerable<LinearPointerType>> m_gaugePointers;
        /// <summary>
        /// The pins and values pair up the same way. MaximumPin and MinimumPin use ScalePinType,
        /// MaximumValue and MinimumValue use GaugeInputValueType, and each pair's factories differ
        /// only by element name.
        /// </summary>
        private readonly Lazy<ScalePinType> m_maximumPin;
        private readonly Lazy<GaugeInputValueType> m_maximumValue;
        private readonly Lazy<ScalePinType> m_minimumPin;
        private readonly Lazy<GaugeInputValueType> m_minimumValue;
        private readonly Lazy<ScaleLabelsType> m_scaleLabels;
        private readonly Lazy<IEnumerable<ScaleRangeType>> m_scaleRanges;
        private readonly Lazy<StyleType> m_style;

        /// <summary>
        /// None of the twelve Lazy fields runs its factory until its property is read. A caller
        /// that reads only Interval therefore builds no child wrappers, and in the default Lazy
        /// mode each factory runs at most once across threads.
        /// </summary>
        public LinearScaleType(Context context, Interfaces.CatalogItems.Base.ICatalogItem host, XElement definition) : base(context, host, definition)
        {
            m_style = new Lazy<StyleType>(GetStyle);
            m_actionInfo = new Lazy<ActionInfoType>(GetActionInfo);
            m_scaleLabels = new Lazy<ScaleLabelsType>(GetScaleLabels);
            m_gaugeMajorTickMarks = new Lazy<GaugeTickMarksType>(GetGaugeMajorTickMarks);
            m_gaugeMinorTickMarks = new Lazy<GaugeTickMarksType>(GetGaugeMinorTickMarks);
            m_maximumValue = new Lazy<GaugeInputValueType>(GetMaximumValue);
            m_minimumValue = new Lazy<GaugeInputValueType>(GetMinimumValue);
            m_maximumPin = new Lazy<ScalePinType>(GetMaximumPin);
            m_minimumPin = new Lazy<ScalePinType>(GetMinimumPin);
            m_scaleRanges = new Lazy<IEnumerable<ScaleRangeType>>(GetScaleRanges);
            m_customLabels = new Lazy<IEnumerable<CustomLabelType>>(GetCustomLabels);
            m_gaugePointers = new Lazy<IEnumerable<LinearPointerType>>(GetGaugePointers);
        }

        public ActionInfoType ActionInfo => m_actionInfo.Value;

        public IEnumerable<CustomLabelType> CustomLabels => m_customLabels.Value;

        public String EndMargin => Definition.ElementValueRawSafe(DefinitionNamespace + "EndMargin");

        public GaugeTickMarksType GaugeMajorTickMarks => m_gaugeMajorTickMarks.Value;

        public GaugeTickMarksType GaugeMinorTickMarks => m_gaugeMinorTickMarks.Value;

        public IEnumerable<LinearPointerType> GaugePointers => m_gaugePointers.Value;

        public String Hidden => Definition.ElementValueRawSafe(DefinitionNamespace + "Hidden");

        public String Interval => Definition.ElementValueRawSafe(DefinitionNamespace + "Interval");

        public String IntervalOffset => Definition.ElementValueRawSafe(DefinitionNamespace + "IntervalOffset");

        /// <summary>
        /// Logarithmic and LogarithmicBase are separate raw strings, and nothing here relates them.
        /// A caller that needs a logarithmic scale reads and parses both.
        /// </summary>
        public String Logarithmic => Definition.ElementValueRawSafe(DefinitionNamespace + "Logarithmic");

        public String LogarithmicBase => Definition.ElementValueRawSafe(DefinitionNamespace + "LogarithmicBase");

        public ScalePinType MaximumPin => m_maximumPin.Value;

        public GaugeInputValueType MaximumValue => m_maximumValue.Value;

        public ScalePinType MinimumPin => m_minimumPin.Value;

        public GaugeInputValueType MinimumValue => m_minimumValue.Value;

        public String Multiplier => Definition.ElementValueRawSafe(DefinitionNamespace + "Multiplier");

        /// <summary>
        /// Name comes from an attribute without a namespace and must be present, because Attribute
        /// returns null when it is missing.
        /// </summary>
        public String Name => Definition.Attribute(nameof(Name)).Value;

        public String Position => Definition.ElementValueRawSafe(DefinitionNamespace + "Position");

        public String Reversed => Definition.ElementValueRawSafe(DefinitionNamespace + "Reversed");

        public ScaleLabelsType ScaleLabels => m_scaleLabels.Value;

        public IEnumerable<ScaleRangeType> ScaleRanges => m_scaleRanges.Value;

        public String StartMargin => Definition.ElementValueRawSafe(DefinitionNamespace + "StartMargin");

        public StyleType Style => m_style.Value;

        public String TickMarksOnTop => Definition.ElementValueRawSafe(DefinitionNamespace + "TickMarksOnTop");

        public String ToolTip => Definition.ElementValueRawSafe(DefinitionNamespace + "ToolTip");

        /// <summary>
        /// This is the scale's own Width element, separate from the gauge's Width and each
        /// pointer's Width.
        /// </summary>
        public String Width => Definition.ElementValueRawSafe(DefinitionNamespace + "Width");

        private ActionInfoType GetActionInfo()
        {
            var el = Definition.ElementSafe(DefinitionNamespace + "ActionInfo");
            return new ActionInfoType(Context, Host, el);
        }

        private IEnumerable<CustomLabelType> GetCustomLabels()
        {
            // The container is CustomLabels and the item is CustomLabel. Each item becomes a
            // CustomLabelType that shares this scale's Context and Host.
            return Definition.ElementModelsSafe(DefinitionNamespace + "CustomLabels", DefinitionNamespace + "CustomLabel", x => new CustomLabelType(Context, Host, x));
        }

        private GaugeTickMarksType GetGaugeMajorTickMarks()
        {
            var el = Definition.ElementSafe(DefinitionNamespace + "GaugeMajorTickMarks");
            return new GaugeTickMarksType(Context, Host, el);
        }

        private GaugeTickMarksType GetGaugeMinorTickMarks()
        {
            var el = Definition.ElementSafe(DefinitionNamespace + "GaugeMinorTickMarks");
            return new GaugeTickMarksType(Context, Host, el);
        }

        private IEnumerable<LinearPointerType> GetGaugePointers()
        {
            // GaugePointers holds LinearPointer items, each wrapped as a LinearPointerType. This
            // is the link from a scale down to its pointers, and the pointers receive this scale's
            // Context and Host rather than their own.
            return Definition.ElementModelsSafe(DefinitionNamespace + "GaugePointers", DefinitionNamespace + "LinearPointer", x => new LinearPointerType(Context, Host, x));
        }

        private ScalePinType GetMaximumPin()
        {
            var el = Definition.ElementSafe(DefinitionNamespace + "MaximumPin");
            return new ScalePinType(Context, Host, el);
        }

        private GaugeInputValueType GetMaximumValue()
        {
            var el = Definition.ElementSafe(DefinitionNamespace + "MaximumValue");
            return new GaugeInputValueType(Context, Host, el);
        }

        private ScalePinType GetMinimumPin()
        {
            var el = Definition.ElementSafe(DefinitionNamespace + "MinimumPin");
            return new ScalePinType(Context, Host, el);
        }

        private GaugeInputValueType GetMinimumValue()
        {
            var el = Definition.ElementSafe(DefinitionNamespace + "MinimumValue");
            return new GaugeInputValueType(Context, Host, el);
        }

        private ScaleLabelsType GetScaleLabels()
        {
            var el = Definition.ElementSafe(DefinitionNamespace + "ScaleLabels");
            return new ScaleLabelsType(Context, Host, el);
        }

        private IEnumerable<ScaleRangeType> GetScaleRanges()
        {
            // The container is ScaleRanges and the item is ScaleRange, wrapped as ScaleRangeType.
            return Definition.ElementModelsSafe(DefinitionNamespace + "ScaleRanges", DefinitionNamespace + "ScaleRange", x => new ScaleRangeType(Context, Host, x));
        }

        private StyleType GetStyle()
        {
            var el = Definition.ElementSafe(DefinitionNamespace + "Style");
            return new StyleType(Context, Host, el);
        }
    }
}
