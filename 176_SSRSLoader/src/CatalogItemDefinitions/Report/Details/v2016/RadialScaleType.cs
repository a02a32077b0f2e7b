/*
 * Models one radial scale of a gauge, the middle level between RadialGaugeType and
 * RadialPointerType. Settings such as angles, interval, radius and logarithmic options are
 * returned as unparsed strings re-read from the XML on every access. Twelve nested parts are
 * created lazily: single children (style, action info, labels, tick marks, limit values, pins)
 * each wrap one child element, while custom labels, ranges and pointers are collections built from
 * container elements. Several wrapper classes serve more than one role, so the element name in
 * each Get method is what tells, for example, major tick marks from minor ones.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2016
{
    public class RadialScaleType : XmlDefinitionBase
    {
        /// <summary>
        /// Each Lazy field caches one child model after its first read; nothing here is parsed when
        /// the scale itself is constructed.
        /// </summary>
        private readonly Lazy<ActionInfoType> m_actionInfo;
        private readonly Lazy<IEnumerable<CustomLabelType>> m_customLabels;
        /// <summary>
        /// Major and minor tick marks share GaugeTickMarksType and differ only in the element they
        /// are built from.
        /// </summary>
        private readonly Lazy<GaugeTickMarksType> m_gaugeMajorTickMarks;
        private readonly Lazy<GaugeTickMarksType> m_gaugeMinorTickMarks;
        private readonly Lazy<IEnumerable<RadialPointerType>> m_gaugePointers;
        /// <summary>
        /// Pins and limit values come in pairs using one type per pair; swapping the element names
        /// in GetMaximumPin/GetMinimumPin or GetMaximumValue/GetMinimumValue would silently swap
        /// the two models.
        /// </summary>
        private readonly Lazy<ScalePinType> m_maximumPin;
        private readonly Lazy<GaugeInputValueType> m_maximumValue;
        private readonly Lazy<ScalePinType> m_minimumPin;
        private readonly Lazy<GaugeInputValueType> m_minimumValue;
        private readonly Lazy<ScaleLabelsType> m_scaleLabels;
        private readonly Lazy<IEnumerable<ScaleRangeType>> m_scaleRanges;
        private readonly Lazy<StyleType> m_style;

        public RadialScaleType(Context context, ICatalogItem host, XElement definition)
            : base(context, host, definition)
        {
            // Assignment order here is irrelevant because the factories only run when the matching
            // property is first read.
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
            m_gaugePointers = new Lazy<IEnumerable<RadialPointerType>>(GetGaugePointers);
        }

        public ActionInfoType ActionInfo => m_actionInfo.Value;

        public IEnumerable<CustomLabelType> CustomLabels => m_customLabels.Value;

        public GaugeTickMarksType GaugeMajorTickMarks => m_gaugeMajorTickMarks.Value;

        public GaugeTickMarksType GaugeMinorTickMarks => m_gaugeMinorTickMarks.Value;

        public IEnumerable<RadialPointerType> GaugePointers => m_gaugePointers.Value;

        public string Hidden => Definition.ElementValueRawSafe(DefinitionNamespace + "Hidden");

        public string Interval => Definition.ElementValueRawSafe(DefinitionNamespace + "Interval");

        public string IntervalOffset => Definition.ElementValueRawSafe(DefinitionNamespace + "IntervalOffset");

        /// <summary>
        /// Logarithmic and LogarithmicBase are returned as the raw text of their elements; no
        /// parsing or cross-check between them happens here.
        /// </summary>
        public string Logarithmic => Definition.ElementValueRawSafe(DefinitionNamespace + "Logarithmic");

        public string LogarithmicBase => Definition.ElementValueRawSafe(DefinitionNamespace + "LogarithmicBase");

        public ScalePinType MaximumPin => m_maximumPin.Value;

        public GaugeInputValueType MaximumValue => m_maximumValue.Value;

        public ScalePinType MinimumPin => m_minimumPin.Value;

        public GaugeInputValueType MinimumValue => m_minimumValue.Value;

        public string Multiplier => Definition.ElementValueRawSafe(DefinitionNamespace + "Multiplier");

        /// <summary>
        /// Name is taken from the Name attribute, which must be present: a missing attribute makes
        /// Attribute return null and the Value read throw.
        /// </summary>
        public string Name => Definition.Attribute("Name").Value;

        public string Radius => Definition.ElementValueRawSafe(DefinitionNamespace + "Radius");

        public string Reversed => Definition.ElementValueRawSafe(DefinitionNamespace + "Reversed");

        public ScaleLabelsType ScaleLabels => m_scaleLabels.Value;

        public IEnumerable<ScaleRangeType> ScaleRanges => m_scaleRanges.Value;

        public string StartAngle => Definition.ElementValueRawSafe(DefinitionNamespace + "StartAngle");

        public StyleType Style => m_style.Value;

        public string SweepAngle => Definition.ElementValueRawSafe(DefinitionNamespace + "SweepAngle");

        public string TickMarksOnTop => Definition.ElementValueRawSafe(DefinitionNamespace + "TickMarksOnTop");

        public string ToolTip => Definition.ElementValueRawSafe(DefinitionNamespace + "ToolTip");

        public string Width => Definition.ElementValueRawSafe(DefinitionNamespace + "Width");

        private ActionInfoType GetActionInfo()
        {
            var definition = Definition.Element(DefinitionNamespace + "ActionInfo");

            return new ActionInfoType(Context, Host, definition);
        }

        private IEnumerable<CustomLabelType> GetCustomLabels()
        {
            // Custom labels are CustomLabel elements found under the CustomLabels container and
            // wrapped with this scale's Context and Host.
            return Definition.ElementModelsSafe(DefinitionNamespace + "CustomLabels", DefinitionNamespace + "CustomLabel", x => new CustomLabelType(Context, Host, x));
        }

        private GaugeTickMarksType GetGaugeMajorTickMarks()
        {
            // If GaugeMajorTickMarks is absent, Element yields null and GaugeTickMarksType
            // receives that null.
            var definition = Definition.Element(DefinitionNamespace + "GaugeMajorTickMarks");

            return new GaugeTickMarksType(Context, Host, definition);
        }

        private GaugeTickMarksType GetGaugeMinorTickMarks()
        {
            var definition = Definition.Element(DefinitionNamespace + "GaugeMinorTickMarks");

            return new GaugeTickMarksType(Context, Host, definition);
        }

        private IEnumerable<RadialPointerType> GetGaugePointers()
        {
            // Pointers live under GaugePointers as RadialPointer elements; each becomes a
            // RadialPointerType, which completes the gauge, scale and pointer nesting.
            return Definition.ElementModelsSafe(DefinitionNamespace + "GaugePointers", DefinitionNamespace + "RadialPointer", x => new RadialPointerType(Context, Host, x));
        }

        private ScalePinType GetMaximumPin()
        {
            var definition = Definition.Element(DefinitionNamespace + "MaximumPin");

            return new ScalePinType(Context, Host, definition);
        }

        private GaugeInputValueType GetMaximumValue()
        {
            var definition = Definition.Element(DefinitionNamespace + "MaximumValue");

            return new GaugeInputValueType(Context, Host, definition);
        }

        private ScalePinType GetMinimumPin()
        {
            var definition = Definition.Element(DefinitionNamespace + "MinimumPin");

            return new ScalePinType(Context, Host, definition);
        }

        private GaugeInputValueType GetMinimumValue()
        {
            var definition = Definition.Element(DefinitionNamespace + "MinimumValue");

            return new GaugeInputValueType(Context, Host, definition);
        }

        private ScaleLabelsType GetScaleLabels()
        {
            var definition = Definition.Element(DefinitionNamespace + "ScaleLabels");

            return new ScaleLabelsType(Context, Host, definition);
        }

        private IEnumerable<ScaleRangeType> GetScaleRanges()
        {
            // Ranges are ScaleRange elements under the ScaleRanges container, each wrapped as a
            // ScaleRangeType.
            return Definition.ElementModelsSafe(DefinitionNamespace + "ScaleRanges", DefinitionNamespace + "ScaleRange", x => new ScaleRangeType(Context, Host, x));
        }

        private StyleType GetStyle()
        {
            // The scale's Style child is matched in the definition namespace only; a Style element
            // in another namespace is not found.
            var definition = Definition.Element(DefinitionNamespace + "Style");

            return new StyleType(Context, Host, definition);
        }
    }
}
