using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2008
{
     /// <summary>
     /// Wraps a radial scale. It owns twelve lazily built members: single wrappers for style,
     /// action, labels, tick marks, minimum and maximum values and pins, plus lists of ranges,
     /// custom labels and pointers. Numeric settings such as angles, interval and radius stay raw
     /// strings.
     /// </summary>
     public class RadialScaleType : XmlDefinitionBase
    {
        /// <summary>
        /// The actionInfo
        /// </summary>
        private readonly Lazy<ActionInfoType> m_actionInfo;

        /// <summary>
        /// The custom labels
        /// </summary>
        private readonly Lazy<IEnumerable<CustomLabelType>> m_customLabels;

        /// <summary>
        /// The major tick marks
        /// </summary>
        private readonly Lazy<GaugeTickMarksType> m_gaugeMajorTickMarks;

        /// <summary>
        /// The minor tick marks
        /// </summary>
        private readonly Lazy<GaugeTickMarksType> m_gaugeMinorTickMarks;

        /// <summary>
        /// The gauge pointers
        /// </summary>
        private readonly Lazy<IEnumerable<RadialPointerType>> m_gaugePointers;

        /// <summary>
        /// The maximum pin
        /// </summary>
        private readonly Lazy<ScalePinType> m_maximumPin;

        /// <summary>
        /// The maximum value
        /// </summary>
        private readonly Lazy<GaugeInputValueType> m_maximumValue;

        /// <summary>
        /// The minimum pin
        /// </summary>
        private readonly Lazy<ScalePinType> m_minimumPin;

        /// <summary>
        /// The minimum value
        /// </summary>
        private readonly Lazy<GaugeInputValueType> m_minimumValue;

        /// <summary>
        /// The scale labels
        /// </summary>
        private readonly Lazy<ScaleLabelsType> m_scaleLabels;

        /// <summary>
        /// The scale ranges
        /// </summary>
        private readonly Lazy<IEnumerable<ScaleRangeType>> m_scaleRanges;

        /// <summary>
        /// The style
        /// </summary>
        private readonly Lazy<StyleType> m_style;

        /// <summary>
        /// Initializes a new instance of the <see cref="RadialScaleType"/> class.
        /// </summary>
        /// <param name="context">The <see cref="SSRSLoader.Context"/> object.</param>
        /// <param name="host">The host.</param>
        /// <param name="definition">Definition content.</param>
        [SuppressMessage("ReSharper", "PossibleUnintendedReferenceComparison")]
        public RadialScaleType(Context context, ICatalogItem host, XElement definition)
            : base(context, host, definition)
        {
            // Every member is deferred, so building a scale touches no child XML. A caller that
            // reads only StartAngle never constructs the pointer subtree.
            m_style = new Lazy<StyleType>(GetStyle);
            m_actionInfo = new Lazy<ActionInfoType>(GetActionInfo);
            m_scaleLabels = new Lazy<ScaleLabelsType>(GetScaleLabels);
            // Major and minor tick marks share the GaugeTickMarksType wrapper and differ only in
            // the element name passed in their factories. Swapping those names would silently swap
            // the two properties.
            m_gaugeMajorTickMarks = new Lazy<GaugeTickMarksType>(GetGaugeMajorTickMarks);
            m_gaugeMinorTickMarks = new Lazy<GaugeTickMarksType>(GetGaugeMinorTickMarks);
            // Maximum and minimum values share one type in the same way, as do the two pins. The
            // element name used in each Get method is the only thing that keeps them apart.
            m_maximumValue = new Lazy<GaugeInputValueType>(GetMaximumValue);
            m_minimumValue = new Lazy<GaugeInputValueType>(GetMinimumValue);
            m_maximumPin = new Lazy<ScalePinType>(GetMaximumPin);
            m_minimumPin = new Lazy<ScalePinType>(GetMinimumPin);
            m_scaleRanges = new Lazy<IEnumerable<ScaleRangeType>>(GetScaleRanges);
            m_customLabels = new Lazy<IEnumerable<CustomLabelType>>(GetCustomLabels);
            // The pointer list is cached as a single enumerable. Each RadialPointerType in it
            // carries its own lazy members.
            m_gaugePointers = new Lazy<IEnumerable<RadialPointerType>>(GetGaugePointers);
        }

        /// <summary>
        /// Gets the <see cref="ActionInfoType"/> action info.
        /// </summary>
        /// <returns>
        /// The <see cref="ActionInfoType"/> action info.
        /// </returns>
        public ActionInfoType ActionInfo
        {
            get
            {
                return m_actionInfo.Value;
            }
        }

        /// <summary>
        /// Gets the <see cref="CustomLabelType"/> named <see cref="T:IEnumerable"/> custom labels.
        /// </summary>
        /// <returns>
        /// The <see cref="CustomLabelType"/>  <see cref="T:IEnumerable"/> custom labels.
        /// </returns>
        public IEnumerable<CustomLabelType> CustomLabels
        {
            get
            {
                return m_customLabels.Value;
            }
        }

        /// <summary>
        /// Gets the <see cref="GaugeTickMarksType"/> gauge major tick marks.
        /// </summary>
        /// <returns>
        /// The <see cref="GaugeTickMarksType"/> gauge major tick marks.
        /// </returns>
        public GaugeTickMarksType GaugeMajorTickMarks
        {
            get
            {
                return m_gaugeMajorTickMarks.Value;
            }
        }

        /// <summary>
        /// Gets the <see cref="GaugeTickMarksType"/> gauge minor tick marks.
        /// </summary>
        /// <returns>
        /// The <see cref="GaugeTickMarksType"/> gauge minor tick marks.
        /// </returns>
        public GaugeTickMarksType GaugeMinorTickMarks
        {
            get
            {
                return m_gaugeMinorTickMarks.Value;
            }
        }

        /// <summary>
        /// Gets the <see cref="RadialPointerType"/> named <see cref="T:IEnumerable"/> gauge pointers.
        /// </summary>
        /// <returns>
        /// The <see cref="RadialPointerType"/> gauge pointers.
        /// </returns>
        public IEnumerable<RadialPointerType> GaugePointers
        {
            get
            {
                // Returns the same cached sequence object on every call. Whether enumerating it
                // again yields the same RadialPointerType instances depends on ElementModelsSafe.
                return m_gaugePointers.Value;
            }
        }

        /// <summary>
        /// Gets the hidden.
        /// </summary>
        /// <returns>
        /// The hidden.
        /// </returns>
        public string Hidden
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "Hidden");
            }
        }

        /// <summary>
        /// Gets the interval.
        /// </summary>
        /// <returns>
        /// The interval.
        /// </returns>
        public string Interval
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "Interval");
            }
        }

        /// <summary>
        /// Gets the interval offset.
        /// </summary>
        /// <returns>
        /// The interval offset.
        /// </returns>
        public string IntervalOffset
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "IntervalOffset");
            }
        }

        /// <summary>
        /// Gets the logarithmic.
        /// </summary>
        /// <returns>
        /// The logarithmic.
        /// </returns>
        public string Logarithmic
        {
            get
            {
                // Logarithmic and LogarithmicBase are separate raw strings. No base is applied or
                // checked here when the scale is not logarithmic.
                return Definition.ElementValueRawSafe(DefinitionNamespace + "Logarithmic");
            }
        }

        /// <summary>
        /// Gets the logarithmic base.
        /// </summary>
        /// <returns>
        /// The logarithmic base.
        /// </returns>
        public string LogarithmicBase
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "LogarithmicBase");
            }
        }

        /// <summary>
        /// Gets the <see cref="ScalePinType"/> maximum pin.
        /// </summary>
        /// <returns>
        /// The <see cref="ScalePinType"/> maximum pin.
        /// </returns>
        public ScalePinType MaximumPin
        {
            get
            {
                return m_maximumPin.Value;
            }
        }

        /// <summary>
        /// Gets the <see cref="GaugeInputValueType"/> maximum value.
        /// </summary>
        /// <returns>
        /// The <see cref="GaugeInputValueType"/> maximum value.
        /// </returns>
        public GaugeInputValueType MaximumValue
        {
            get
            {
                return m_maximumValue.Value;
            }
        }

        /// <summary>
        /// Gets the <see cref="ScalePinType"/> minimum pin.
        /// </summary>
        /// <returns>
        /// The <see cref="ScalePinType"/> minimum pin.
        /// </returns>
        public ScalePinType MinimumPin
        {
            get
            {
                return m_minimumPin.Value;
            }
        }

        /// <summary>
        /// Gets the <see cref="GaugeInputValueType"/> minimum value.
        /// </summary>
        /// <returns>
        /// The <see cref="GaugeInputValueType"/> minimum value.
        /// </returns>
        public GaugeInputValueType MinimumValue
        {
            get
            {
                return m_minimumValue.Value;
            }
        }

        /// <summary>
        /// Gets the multiplier.
        /// </summary>
        /// <returns>
        /// The multiplier.
        /// </returns>
        public string Multiplier
        {
            get
            {
                // Multiplier is returned unparsed. Scaling displayed values by it is up to the
                // caller.
                return Definition.ElementValueRawSafe(DefinitionNamespace + "Multiplier");
            }
        }

        /// <summary>
        /// Gets the element name.
        /// </summary>
        /// <returns>
        /// Name of the element.
        /// </returns>
        public string Name
        {
            get
            {
                // Throws NullReferenceException when the RadialScale element has no Name
                // attribute. Enumerating GaugeScales does not read Name, so the failure appears
                // only when Name is accessed.
                var attribute = Definition.Attribute("Name");
                return attribute.Value;
            }
        }

        /// <summary>
        /// Gets the radius.
        /// </summary>
        /// <returns>
        /// The radius.
        /// </returns>
        public string Radius
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "Radius");
            }
        }

        /// <summary>
        /// Gets the reversed.
        /// </summary>
        /// <returns>
        /// The reversed.
        /// </returns>
        public string Reversed
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "Reversed");
            }
        }

        /// <summary>
        /// Gets the <see cref="ScaleLabelsType"/> scale labels.
        /// </summary>
        /// <returns>
        /// The <see cref="ScaleLabelsType"/> scale labels.
        /// </returns>
        public ScaleLabelsType ScaleLabels
        {
            get
            {
                return m_scaleLabels.Value;
            }
        }

        /// <summary>
        /// Gets the <see cref="ScaleRangeType"/> named <see cref="T:IEnumerable"/> scale ranges.
        /// </summary>
        /// <returns>
        /// The <see cref="ScaleRangeType"/> <see cref="T:IEnumerable"/> scale ranges.
        /// </returns>
        public IEnumerable<ScaleRangeType> ScaleRanges
        {
            get
            {
                return m_scaleRanges.Value;
            }
        }

        /// <summary>
        /// Gets the start angle.
        /// </summary>
        /// <returns>
        /// The start angle.
        /// </returns>
        public string StartAngle
        {
            get
            {
                // StartAngle and SweepAngle are raw strings. Any degree range or wrap-around rule
                // is left to the consumer.
                return Definition.ElementValueRawSafe(DefinitionNamespace + "StartAngle");
            }
        }

        /// <summary>
        /// Gets the <see cref="StyleType"/> style.
        /// </summary>
        /// <returns>
        /// The <see cref="StyleType"/> style.
        /// </returns>
        public StyleType Style
        {
            get
            {
                return m_style.Value;
            }
        }

        /// <summary>
        /// Gets the sweep angle.
        /// </summary>
        /// <returns>
        /// The sweep angle.
        /// </returns>
        public string SweepAngle
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "SweepAngle");
            }
        }

        /// <summary>
        /// Gets the tick marks on top.
        /// </summary>
        /// <returns>
        /// The tick marks on top.
        /// </returns>
        public string TickMarksOnTop
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "TickMarksOnTop");
            }
        }

        /// <summary>
        /// Gets the tool tip.
        /// </summary>
        /// <returns>
        /// The tool tip.
        /// </returns>
        public string ToolTip
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "ToolTip");
            }
        }

        /// <summary>
        /// Gets the width.
        /// </summary>
        /// <returns>
        /// The width.
        /// </returns>
        public string Width
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "Width");
            }
        }

        /// <summary>
        /// Gets the <see cref="ActionInfoType"/> action info.
        /// </summary>
        /// <returns>
        /// The <see cref="ActionInfoType"/> action info.
        /// </returns>
        private ActionInfoType GetActionInfo()
        {
            // The local is named scaleLabels, but it holds the ActionInfo child element; the
            // ActionInfoType is built from that element.
            var scaleLabels = Definition.ElementSafe(DefinitionNamespace + "ActionInfo");
            return new ActionInfoType(Context, Host, scaleLabels);
        }

        /// <summary>
        /// Gets the custom labels.
        /// </summary>
        /// <returns>
        /// The <see cref="CustomLabelType"/> <see cref="T:IEnumerable"/> custom labels.
        /// </returns>
        private IEnumerable<CustomLabelType> GetCustomLabels()
        {
            // Custom labels come only from CustomLabel children of the CustomLabels container,
            // both in the definition namespace.
            var customLabels = Definition.ElementModelsSafe(DefinitionNamespace + "CustomLabels", DefinitionNamespace + "CustomLabel",
                    x => new CustomLabelType(Context, Host, x));
            return customLabels;
        }

        /// <summary>
        /// Gets the gauge major tick marks.
        /// </summary>
        /// <returns>
        /// The <see cref="GaugeTickMarksType"/> gauge major tick marks.
        /// </returns>
        private GaugeTickMarksType GetGaugeMajorTickMarks()
        {
            var majorTickMarks = Definition.ElementSafe(DefinitionNamespace + "GaugeMajorTickMarks");
            return new GaugeTickMarksType(Context, Host, majorTickMarks);
        }

        /// <summary>
        /// Gets the gauge minor tick marks.
        /// </summary>
        /// <returns>
        /// The <see cref="GaugeTickMarksType"/> gauge minor tick marks.
        /// </returns>
        private GaugeTickMarksType GetGaugeMinorTickMarks()
        {
            var minorTickMarks = Definition.ElementSafe(DefinitionNamespace + "GaugeMinorTickMarks");
            return new GaugeTickMarksType(Context, Host, minorTickMarks);
        }

        /// <summary>
        /// Gets the gauge pointers.
        /// </summary>
        /// <returns>
        /// The <see cref="RadialPointerType"/> <see cref="T:IEnumerable"/> gauge pointers.
        /// </returns>
        private IEnumerable<RadialPointerType> GetGaugePointers()
        {
            // Pointers are read only as RadialPointer elements under GaugePointers. Other pointer
            // element names in that container produce no entries.
            var gaugePointers = Definition.ElementModelsSafe(DefinitionNamespace + "GaugePointers", DefinitionNamespace + "RadialPointer",
                    x => new RadialPointerType(Context, Host, x));
            return gaugePointers;
        }

        /// <summary>
        /// Gets the maximum pin.
        /// </summary>
        /// <returns>
        /// The <see cref="ScalePinType"/> maximum pin.
        /// </returns>
        private ScalePinType GetMaximumPin()
        {
            // The MaximumPin element feeds a ScalePinType. GetMinimumPin mirrors this with the
            // MinimumPin element name.
            var scalePin = Definition.ElementSafe(DefinitionNamespace + "MaximumPin");
            return new ScalePinType(Context, Host, scalePin);
        }

        /// <summary>
        /// Gets the maximum value.
        /// </summary>
        /// <returns>
        /// The <see cref="GaugeInputValueType"/> maximum value.
        /// </returns>
        private GaugeInputValueType GetMaximumValue()
        {
            // MaximumValue is a nested element that GaugeInputValueType wraps, not a plain number,
            // so the limit may be an expression or carry formula settings.
            var inputValue = Definition.ElementSafe(DefinitionNamespace + "MaximumValue");
            return new GaugeInputValueType(Context, Host, inputValue);
        }

        /// <summary>
        /// Gets the minimum pin.
        /// </summary>
        /// <returns>
        /// The <see cref="ScalePinType"/> minimum pin.
        /// </returns>
        private ScalePinType GetMinimumPin()
        {
            var scalePin = Definition.ElementSafe(DefinitionNamespace + "MinimumPin");
            return new ScalePinType(Context, Host, scalePin);
        }

        /// <summary>
        /// Gets the minimum value.
        /// </summary>
        /// <returns>
        /// The <see cref="GaugeInputValueType"/> minimum value.
        /// </returns>
        private GaugeInputValueType GetMinimumValue()
        {
            var inputValue = Definition.ElementSafe(DefinitionNamespace + "MinimumValue");
            return new GaugeInputValueType(Context, Host, inputValue);
        }

        /// <summary>
        /// Gets the scale labels.
        /// </summary>
        /// <returns>
        /// The <see cref="ScaleLabelsType"/> scale labels.
        /// </returns>
        private ScaleLabelsType GetScaleLabels()
        {
            var scaleLabels = Definition.ElementSafe(DefinitionNamespace + "ScaleLabels");
            return new ScaleLabelsType(Context, Host, scaleLabels);
        }

        /// <summary>
        /// Gets the scale ranges.
        /// </summary>
        /// <returns>
        /// The scale ranges.
        /// </returns>
        private IEnumerable<ScaleRangeType> GetScaleRanges()
        {
            // The local is named scaleLabels, but it collects ScaleRange elements under
            // ScaleRanges. It has no connection to the ScaleLabels property.
            var scaleLabels = Definition.ElementModelsSafe(DefinitionNamespace + "ScaleRanges", DefinitionNamespace + "ScaleRange",
                x => new ScaleRangeType(Context, Host, x));
            return scaleLabels;
        }

        /// <summary>
        /// Gets the style.
        /// </summary>
        /// <returns>
        /// The style.
        /// </returns>
        private StyleType GetStyle()
        {
            var style = Definition.ElementSafe(DefinitionNamespace + "Style");
            return new StyleType(Context, Host, style);
        }
    }
}
