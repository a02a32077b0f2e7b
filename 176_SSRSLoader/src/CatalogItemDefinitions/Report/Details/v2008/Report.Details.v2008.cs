/*
 * Wraps chart-related parts of a report definition as read-only objects over an XElement, so
 * callers move through the chart XML as a tree of typed properties instead of querying elements
 * themselves. Each class passes its Context, host catalog item and element to XmlDefinitionBase,
 * then exposes child elements in one of three ways: scalar children as strings read on each
 * access, single nested children as wrapper objects, and repeated children as sequences of
 * wrappers. Nested wrappers are built lazily through System.Lazy factories and cached. Context and
 * Host are passed unchanged to each child, so every node of one chart tree shares them.
 */
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;
using System.Collections.Generic;
using System.Xml.Linq;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2008
{
    /// <summary>
    /// Wraps a border-skin element: one scalar child and a nested Style, the smallest form of the
    /// lazy-child pattern used throughout this file.
    /// </summary>
    public class ChartBorderSkinType : XmlDefinitionBase
    {
        /// <summary>
        /// Holds the Style wrapper once built; System.Lazy runs GetStyle on the first read of Style
        /// and returns the same instance afterwards.
        /// </summary>
        private readonly System.Lazy<StyleType> m_style;

        public ChartBorderSkinType(Context context, SSRSLoader.Interfaces.CatalogItems.Base.ICatalogItem host, XElement definition)
            : base(context, host, definition)
        {
            // Only the factory delegate is stored here, so building this object does no XML
            // lookups; the cost of the Style child is paid only if Style is read.
            m_style = new System.Lazy<StyleType>(GetStyle);
        }

        public string ChartBorderSkin
        {
            // Not cached: each read asks the element again, so a change to the underlying XElement
            // shows up on the next read, unlike the cached Style wrapper.
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + "ChartBorderSkin"); }
        }

        public StyleType Style
        {
            // With the default System.Lazy mode, concurrent first reads run GetStyle once, and if
            // it throws, that same exception is rethrown on later reads instead of retrying.
            get { return m_style.Value; }
        }

        private StyleType GetStyle()
        {
            // The child name is qualified with DefinitionNamespace, because an unprefixed name
            // would not match elements in the report's default namespace; what a missing Style
            // element yields is left to ElementSafe and the StyleType constructor.
            var def = Definition.ElementSafe(DefinitionNamespace+"Style");
            return new StyleType(Context, Host, def);
        }
    }

    /// <summary>
    /// Wraps a category-axes element that holds a single ChartAxis child, exposed as a lazily built
    /// ChartAxisType.
    /// </summary>
    public class ChartCategoryAxesType : XmlDefinitionBase
    {
        private readonly System.Lazy<ChartAxisType> m_chartAxis;

        public ChartCategoryAxesType(Context context, ICatalogItem host, XElement definition)
            : base(context, host, definition)
        {
            m_chartAxis = new System.Lazy<ChartAxisType>(GetChartAxis);
        }

        public ChartAxisType ChartAxis
        {
            get { return m_chartAxis.Value; }
        }

        private ChartAxisType GetChartAxis()
        {
            // Reads only one ChartAxis child through ElementSafe; if the XML holds more than one,
            // this property exposes a single axis, as chosen by ElementSafe.
            var def = Definition.ElementSafe(DefinitionNamespace + "ChartAxis");
            return new ChartAxisType(Context, Host, def);
        }
    }

    /// <summary>
    /// Wraps a named code parameter: Name comes from an attribute, Value from a child element.
    /// </summary>
    public class ChartCodeParameterType : XmlDefinitionBase
    {
        public ChartCodeParameterType(Context context, SSRSLoader.Interfaces.CatalogItems.Base.ICatalogItem host, XElement definition)
            : base(context, host, definition)
        {
        }

        public string Name
        {
            // The attribute name is not prefixed with DefinitionNamespace, because unprefixed XML
            // attributes sit in no namespace even when the element has a default one. The
            // attribute must be present: XElement.Attribute returns null for a missing one, and
            // reading Value then throws NullReferenceException.
            get { return Definition.Attribute("Name").Value; }
        }

        public string Value
        {
            // Returned as stored text; any expression or type in it is not interpreted here.
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + "Value"); }
        }
    }

    /// <summary>
    /// Wraps a data-label element: several scalar settings plus lazily built ActionInfo and Style
    /// wrappers.
    /// </summary>
    public class ChartDataLabelType : XmlDefinitionBase
    {
        private readonly System.Lazy<ActionInfoType> m_actionInfo;
        private readonly System.Lazy<StyleType> m_style;

        public ChartDataLabelType(Context context, SSRSLoader.Interfaces.CatalogItems.Base.ICatalogItem host, XElement definition)
            : base(context, host, definition)
        {
            // The two Lazy fields are independent, so the order they are assigned in makes no
            // difference; neither factory runs until its property is read.
            m_style = new System.Lazy<StyleType>(GetStyle);
            m_actionInfo = new System.Lazy<ActionInfoType>(GetActionInfo);
        }

        public ActionInfoType ActionInfo
        {
            get { return m_actionInfo.Value; }
        }

        public string Label
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + "Label"); }
        }

        public string Position
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + "Position"); }
        }

        public string Rotation
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + "Rotation"); }
        }

        public StyleType Style
        {
            get { return m_style.Value; }
        }

        public string ToolTip
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + "ToolTip"); }
        }

        /// <summary>
        /// Kept as a string, so callers must parse it themselves before treating it as a boolean.
        /// </summary>
        public string UseValueAsLabel
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + "UseValueAsLabel"); }
        }

        public string Visible
        {
            // Also a string rather than a bool; a value such as an expression passes through
            // unchanged.
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + "Visible"); }
        }

        private ActionInfoType GetActionInfo()
        {
            var def = Definition.ElementSafe(DefinitionNamespace + "ActionInfo");
            return new ActionInfoType(Context, Host, def);
        }

        private StyleType GetStyle()
        {
            var def = Definition.ElementSafe(DefinitionNamespace + "Style");
            return new StyleType(Context, Host, def);
        }
    }

    /// <summary>
    /// Wraps a single data point, the widest node here: seven lazily built children, including a
    /// sequence of custom properties, beside plain string settings.
    /// </summary>
    public class ChartDataPointType : XmlDefinitionBase
    {
        private readonly System.Lazy<ActionInfoType> m_actionInfo;
        private readonly System.Lazy<ChartDataLabelType> m_chartDataLabel;
        private readonly System.Lazy<ChartDataPointValuesType> m_chartDataPointValues;
        private readonly System.Lazy<ChartItemInLegendType> m_chartItemInLegend;
        private readonly System.Lazy<ChartMarkerType> m_chartMarker;
        /// <summary>
        /// Caches the sequence object returned by ElementModelsSafe; whether enumerating it again
        /// repeats the XML walk depends on what that helper returns.
        /// </summary>
        private readonly System.Lazy<IEnumerable<CustomPropertyType>> m_customProperties;
        private readonly System.Lazy<StyleType> m_style;


        public ChartDataPointType(Context context, SSRSLoader.Interfaces.CatalogItems.Base.ICatalogItem host, XElement definition)
            : base(context, host, definition)
        {
            // These assignments need not follow the field order, because nothing is evaluated in
            // the constructor; a new lazy child only needs its field, an assignment here and a
            // factory method.
            m_chartDataPointValues = new System.Lazy<ChartDataPointValuesType>(GetChartDataPointValues);
            m_chartDataLabel = new System.Lazy<ChartDataLabelType>(GetChartDataLabel);
            m_actionInfo = new System.Lazy<ActionInfoType>(GetActionInfo);
            m_style = new System.Lazy<StyleType>(GetStyle);
            m_chartMarker = new System.Lazy<ChartMarkerType>(GetChartMarker);
            m_chartItemInLegend = new System.Lazy<ChartItemInLegendType>(GetChartItemInLegend);
            m_customProperties = new System.Lazy<IEnumerable<CustomPropertyType>>(GetCustomProperties);
        }

        public ActionInfoType ActionInfo
        {
            get { return m_actionInfo.Value; }
        }

        public string AxisLabel
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + "AxisLabel"); }
        }

        public ChartDataLabelType ChartDataLabel
        {
            get { return m_chartDataLabel.Value; }
        }

        public ChartDataPointValuesType ChartDataPointValues
        {
            get { return m_chartDataPointValues.Value; }
        }

        public ChartItemInLegendType ChartItemInLegend
        {
            get { return m_chartItemInLegend.Value; }
        }

        public ChartMarkerType ChartMarker
        {
            get { return m_chartMarker.Value; }
        }

        public IEnumerable<CustomPropertyType> CustomProperties
        {
            // Read once per instance: the first access fixes the sequence for the lifetime of this
            // object.
            get { return m_customProperties.Value; }
        }

        public string DataElementName
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + "DataElementName"); }
        }

        public string DataElementOutput
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + "DataElementOutput"); }
        }

        public StyleType Style
        {
            get { return m_style.Value; }
        }

        public string ToolTip
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + "ToolTip"); }
        }

        private ActionInfoType GetActionInfo()
        {
            var def = Definition.ElementSafe(DefinitionNamespace + "ActionInfo");
            return new ActionInfoType(Context, Host, def);
        }

        private ChartDataLabelType GetChartDataLabel()
        {
            var def = Definition.ElementSafe(DefinitionNamespace + "ChartDataLabel");
            return new ChartDataLabelType(Context, Host, def);
        }

        private ChartDataPointValuesType GetChartDataPointValues()
        {
            var def = Definition.ElementSafe(DefinitionNamespace + "ChartDataPointValues");
            return new ChartDataPointValuesType(Context, Host, def);
        }

        private ChartItemInLegendType GetChartItemInLegend()
        {
            var def = Definition.ElementSafe(DefinitionNamespace + "ChartItemInLegend");
            return new ChartItemInLegendType(Context, Host, def);
        }

        private ChartMarkerType GetChartMarker()
        {
            var def = Definition.ElementSafe(DefinitionNamespace + "ChartMarker");
            return new ChartMarkerType(Context, Host, def);
        }

        private IEnumerable<CustomPropertyType> GetCustomProperties()
        {
            // Takes the wrapper name and the item name separately, so the items are found under
            // the CustomProperties container and not directly under the data point; each item is
            // wrapped with this node's Context and Host.
            return Definition.ElementModelsSafe(DefinitionNamespace + "CustomProperties",
              DefinitionNamespace + "CustomProperty",
              x => new CustomPropertyType(Context, Host, x));
        }

        private StyleType GetStyle()
        {
            var def = Definition.ElementSafe(DefinitionNamespace + "Style");
            return new StyleType(Context, Host, def);
        }
    }

    /// <summary>
    /// Wraps the values of a data point; each property maps to a child with the same local name and
    /// is read fresh on each access.
    /// </summary>
    public class ChartDataPointValuesType : XmlDefinitionBase
    {
        public ChartDataPointValuesType(Context context, SSRSLoader.Interfaces.CatalogItems.Base.ICatalogItem host, XElement definition)
            : base(context, host, definition)
        {
        }

        /// <summary>
        /// Start, End, High, Low, Mean, Median and Size sit beside X and Y as separate children;
        /// this class does not check which ones a given chart type fills in.
        /// </summary>
        public string End
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + "End"); }
        }

        public string High
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + "High"); }
        }

        public string Low
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + "Low"); }
        }

        public string Mean
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + "Mean"); }
        }

        public string Median
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + "Median"); }
        }

        public string Size
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + "Size"); }
        }

        public string Start
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + "Start"); }
        }

        /// <summary>
        /// X and Y come back as strings, so numeric or expression handling is left to the caller.
        /// </summary>
        public string X
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + "X"); }
        }

        public string Y
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + "Y"); }
        }
    }

    /// <summary>
    /// Wraps a chart's data section: two independent collections, plain series and derived series,
    /// each read from its own container element.
    /// </summary>
    public class ChartDataType : XmlDefinitionBase
    {
        private readonly System.Lazy<IEnumerable<ChartDerivedSeriesType>> m_chartDerivedSeriesCollection;
        private readonly System.Lazy<IEnumerable<ChartSeriesType>> m_chartSeriesCollection;

        public ChartDataType(Context context, SSRSLoader.Interfaces.CatalogItems.Base.ICatalogItem host, XElement definition)
            : base(context, host, definition)
        {
            m_chartSeriesCollection = new System.Lazy<IEnumerable<ChartSeriesType>>(GetChartSeriesCollection);
            m_chartDerivedSeriesCollection = new System.Lazy<IEnumerable<ChartDerivedSeriesType>>(GetChartDerivedSeriesCollection);
        }

        public IEnumerable<ChartDerivedSeriesType> ChartDerivedSeriesCollection
        {
            get { return m_chartDerivedSeriesCollection.Value; }
        }

        public IEnumerable<ChartSeriesType> ChartSeriesCollection
        {
            get { return m_chartSeriesCollection.Value; }
        }

        private IEnumerable<ChartDerivedSeriesType> GetChartDerivedSeriesCollection()
        {
            // The container name and the item name are both passed, so derived series are looked
            // for only inside ChartDerivedSeriesCollection.
            return Definition.ElementModelsSafe(DefinitionNamespace + "ChartDerivedSeriesCollection",
                DefinitionNamespace + "ChartDerivedSeries",
                x => new ChartDerivedSeriesType(Context, Host, x));
        }

        private IEnumerable<ChartSeriesType> GetChartSeriesCollection()
        {
            // Built the same way as the derived list but cached in its own Lazy, so reading one
            // collection does not build the other.
            return Definition.ElementModelsSafe(DefinitionNamespace + "ChartSeriesCollection",
                DefinitionNamespace + "ChartSeries",
                x => new ChartSeriesType(Context, Host, x));
        }
    }

    /// <summary>
    /// Wraps a derived series: its own ChartSeries, the formula, the name of the series it is taken
    /// from, and a list of formula parameters.
    /// </summary>
    public class ChartDerivedSeriesType : XmlDefinitionBase
    {
        private readonly System.Lazy<IEnumerable<ChartFormulaParameterType>> m_chartFormulaParameters;
        private readonly System.Lazy<ChartSeriesType> m_chartSeries;

        public ChartDerivedSeriesType(Context context, SSRSLoader.Interfaces.CatalogItems.Base.ICatalogItem host, XElement definition)
            : base(context, host, definition)
        {
            m_chartSeries = new System.Lazy<ChartSeriesType>(GetChartSeries);
            m_chartFormulaParameters = new System.Lazy<IEnumerable<ChartFormulaParameterType>>(GetChartFormulaParameters);
        }

        public IEnumerable<ChartFormulaParameterType> ChartFormulaParameters
        {
            get { return m_chartFormulaParameters.Value; }
        }

        public ChartSeriesType ChartSeries
        {
            get { return m_chartSeries.Value; }
        }

        public string DerivedSeriesFormula
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + "DerivedSeriesFormula"); }
        }

        /// <summary>
        /// Returned as a name only; this class does not resolve it to the matching ChartSeriesType
        /// in ChartDataType.
        /// </summary>
        public string SourceChartSeriesName
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + "SourceChartSeriesName"); }
        }

        private IEnumerable<ChartFormulaParameterType> GetChartFormulaParameters()
        {
            return Definition.ElementModelsSafe(DefinitionNamespace + "ChartFormulaParameters",
                DefinitionNamespace + "ChartFormulaParameter",
                x => new ChartFormulaParameterType(Context, Host, x));
        }

        private ChartSeriesType GetChartSeries()
        {
            // The nested series is a separate ChartSeriesType built from this element's own
            // ChartSeries child, not a reference to the source series.
            var def = Definition.ElementSafe(DefinitionNamespace + "ChartSeries");
            return new ChartSeriesType(Context, Host, def);
        }
    }

    /// <summary>
    /// Wraps a position block of four size and offset values, each read as an unconverted string.
    /// </summary>
    public class ChartElementPositionType : XmlDefinitionBase
    {
        public ChartElementPositionType(Context context, SSRSLoader.Interfaces.CatalogItems.Base.ICatalogItem host, XElement definition)
            : base(context, host, definition)
        {
        }

        /// <summary>
        /// Any units in the text remain in the returned string; no measurement parsing is done
        /// here.
        /// </summary>
        public string Height
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + "Height"); }
        }

        public string Left
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + "Left"); }
        }

        public string Top
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + "Top"); }
        }

        public string Width
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + "Width"); }
        }
    }

    /// <summary>
    /// Wraps the settings for empty points; its children match those of ChartDataPointType except
    /// for the value, legend and data-element members.
    /// </summary>
    public class ChartEmptyPointsType : XmlDefinitionBase
    {
        private readonly System.Lazy<ActionInfoType> m_actionInfo;
        private readonly System.Lazy<ChartDataLabelType> m_chartDataLabel;
        private readonly System.Lazy<ChartMarkerType> m_chartMarker;
        private readonly System.Lazy<IEnumerable<CustomPropertyType>> m_customProperties;
        private readonly System.Lazy<StyleType> m_style;

        public ChartEmptyPointsType(Context context, SSRSLoader.Interfaces.CatalogItems.Base.ICatalogItem host, XElement definition)
            : base(context, host, definition)
        {
            // Same lazy construction as for a data point, so a maintainer adding a child to one of
            // the two classes has to add it to the other separately if both should expose it.
            m_style = new System.Lazy<StyleType>(GetStyle);
            m_chartMarker = new System.Lazy<ChartMarkerType>(GetChartMarker);
            m_chartDataLabel = new System.Lazy<ChartDataLabelType>(GetChartDataLabel);
            m_actionInfo = new System.Lazy<ActionInfoType>(GetActionInfo);
            m_customProperties = new System.Lazy<IEnumerable<CustomPropertyType>>(GetCustomProperties);
        }

        public ActionInfoType ActionInfo
        {
            get { return m_actionInfo.Value; }
        }

        public string AxisLabel
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + "AxisLabel"); }
        }

        public ChartDataLabelType ChartDataLabel
        {
            get { return m_chartDataLabel.Value; }
        }

        public ChartMarkerType ChartMarker
        {
            get { return m_chartMarker.Value; }
        }

        public IEnumerable<CustomPropertyType> CustomProperties
        {
            get { return m_customProperties.Value; }
        }

        public StyleType Style
        {
            get { return m_style.Value; }
        }

        public string ToolTip
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + "ToolTip"); }
        }

        private ActionInfoType GetActionInfo()
        {
            var def = Definition.ElementSafe(DefinitionNamespace + "ActionInfo");
            return new ActionInfoType(Context, Host, def);
        }

        private ChartDataLabelType GetChartDataLabel()
        {
            var def = Definition.ElementSafe(DefinitionNamespace + "ChartDataLabel");
            return new ChartDataLabelType(Context, Host, def);
        }

        private ChartMarkerType GetChartMarker()
        {
            var def = Definition.ElementSafe(DefinitionNamespace + "ChartMarker");
            return new ChartMarkerType(Context, Host, def);
        }

        private IEnumerable<CustomPropertyType> GetCustomProperties()
        {
            return Definition.ElementModelsSafe(DefinitionNamespace + "CustomProperties",
              DefinitionNamespace + "CustomProperty",
              x => new CustomPropertyType(Context, Host, x));
        }

        private StyleType GetStyle()
        {
            var def = Definition.ElementSafe(DefinitionNamespace + "Style");
            return new StyleType(Context, Host, def);
        }
    }

    /// <summary>
    /// Wraps one formula parameter of a derived series: Name from an attribute, Source and Value
    /// from child elements.
    /// </summary>
    public class ChartFormulaParameterType : XmlDefinitionBase
    {
        public ChartFormulaParameterType(Context context, SSRSLoader.Interfaces.CatalogItems.Base.ICatalogItem host, XElement definition)
            : base(context, host, definition)
        {
        }

        public string Name
        {
            // As with other Name properties here, the attribute is read without a namespace and
            // must exist, or reading Value throws NullReferenceException.
            get { return Definition.Attribute("Name").Value; }
        }

        public string Source
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + "Source"); }
        }

        public string Value
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + "Value"); }
        }
    }

    /// <summary>
    /// Wraps a grid-lines element: enable flag, interval settings and a lazily built Style.
    /// </summary>
    public class ChartGridLinesType : XmlDefinitionBase
    {
        private readonly System.Lazy<StyleType> m_style;

        public ChartGridLinesType(Context context, SSRSLoader.Interfaces.CatalogItems.Base.ICatalogItem host, XElement definition)
            : base(context, host, definition)
        {
            m_style = new System.Lazy<StyleType>(GetStyle);
        }

        /// <summary>
        /// Enabled and each interval value are strings, so a value such as an expression is passed
        /// through untouched.
        /// </summary>
        public string Enabled
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + "Enabled"); }
        }

        public string Interval
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + "Interval"); }
        }

        public string IntervalOffset
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + "IntervalOffset"); }
        }

        public string IntervalOffsetType
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + "IntervalOffsetType"); }
        }

        public string IntervalType
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + "IntervalType"); }
        }

        public StyleType Style
        {
            get { return m_style.Value; }
        }

        private StyleType GetStyle()
        {
            var def = Definition.ElementSafe(DefinitionNamespace + "Style");
            return new StyleType(Context, Host, def);
        }
    }

    /// <summary>
    /// Wraps a hierarchy element whose only content exposed here is the list of members under its
    /// ChartMembers container.
    /// </summary>
    public class ChartHierarchyType : XmlDefinitionBase
    {
        private readonly System.Lazy<IEnumerable<ChartMemberType>> m_chartMembers;

        public ChartHierarchyType(Context context, SSRSLoader.Interfaces.CatalogItems.Base.ICatalogItem host, XElement definition)
            : base(context, host, definition)
        {
            m_chartMembers = new System.Lazy<IEnumerable<ChartMemberType>>(GetChartMembers);
        }

        public IEnumerable<ChartMemberType> ChartMembers
        {
            get { return m_chartMembers.Value; }
        }

        private IEnumerable<ChartMemberType> GetChartMembers()
        {
            // Each ChartMember item becomes a ChartMemberType sharing this node's Context and
            // Host; anything nested below a member is handled by that type.
            return Definition.ElementModelsSafe(DefinitionNamespace + "ChartMembers",
                DefinitionNamespace + "ChartMember",
                x => new ChartMemberType(Context, Host, x));
        }
    }

    /// <summary>
    /// Wraps the legend-entry settings of a data point: visibility, text, tooltip and a lazily
    /// built ActionInfo.
    /// </summary>
    public class ChartItemInLegendType : XmlDefinitionBase
    {
        private readonly System.Lazy<ActionInfoType> m_actionInfo;

        public ChartItemInLegendType(Context context, SSRSLoader.Interfaces.CatalogItems.Base.ICatalogItem host, XElement definition)
            : base(context, host, definition)
        {
            m_actionInfo = new System.Lazy<ActionInfoType>(GetActionInfo);
        }

        public ActionInfoType ActionInfo
        {
            get { return m_actionInfo.Value; }
        }

        /// <summary>
        /// Hidden is a string, so callers parse it before using it as a flag.
        /// </summary>
        public string Hidden
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + "Hidden"); }
        }

        public string LegendText
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + "LegendText"); }
        }

        public string ToolTip
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + "ToolTip"); }
        }

        private ActionInfoType GetActionInfo()
        {
            var def = Definition.ElementSafe(DefinitionNamespace + "ActionInfo");
            return new ActionInfoType(Context, Host, def);
        }
    }

    /// <summary>
    /// Wraps one legend column: Name from an attribute, size and content settings from child
    /// elements, plus lazily built Style and ActionInfo.
    /// </summary>
    public class ChartLegendColumnType : XmlDefinitionBase
    {
        private readonly System.Lazy<ActionInfoType> m_actionInfo;
        private readonly System.Lazy<StyleType> m_style;

        public ChartLegendColumnType(Context context, SSRSLoader.Interfaces.CatalogItems.Base.ICatalogItem host, XElement definition)
            : base(context, host, definition)
        {
            m_style = new System.Lazy<StyleType>(GetStyle);
            m_actionInfo = new System.Lazy<ActionInfoType>(GetActionInfo);
        }

        public ActionInfoType ActionInfo
        {
            get { return m_actionInfo.Value; }
        }

        public string ColumnType
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + "ColumnType"); }
        }

        public string MaximumWidth
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + "MaximumWidth"); }
        }

        public string MinimumWidth
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + "MinimumWidth"); }
        }

        /// <summary>
        /// The Name attribute must be present; when it is missing, Attribute returns null and
        /// reading Value throws NullReferenceException.
        /// </summary>
        public string Name
        {
            get { return Definition.Attribute("Name").Value; }
        }

        public string SeriesSymbolHeight
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + "SeriesSymbolHeight"); }
        }

        public string SeriesSymbolWidth
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + "SeriesSymbolWidth"); }
        }

        public StyleType Style
        {
            get { return m_style.Value; }
        }

        public string ToolTip
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + "ToolTip"); }
        }

        public string Value
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + "Value"); }
        }

        private ActionInfoType GetActionInfo()
        {
            var def = Definition.ElementSafe(DefinitionNamespace + "ActionInfo");
            return new ActionInfoType(Context, Host, def);
        }

        private StyleType GetStyle()
        {
            var def = Definition.ElementSafe(DefinitionNamespace + "Style");
            return new StyleType(Context, Host, def);
        }
    }

    /// <summary>
    /// Wraps a legend title: caption text, separator setting and a lazily built Style.
    /// </summary>
    public class ChartLegendTitleType : XmlDefinitionBase
    {
        private readonly System.Lazy<StyleType> m_style;

        public ChartLegendTitleType(Context context, SSRSLoader.Interfaces.CatalogItems.Base.ICatalogItem host, XElement definition)
            : base(context, host, definition)
        {
            m_style = new System.Lazy<StyleType>(GetStyle);
        }

        public string Caption
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + "Caption"); }
        }

        public StyleType Style
        {
            get { return m_style.Value; }
        }

        public string TitleSeparator
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + "TitleSeparator"); }
        }

        private StyleType GetStyle()
        {
            // Like each Style getter in this file, it builds a fresh StyleType over the child
            // element on first read, and the Lazy field keeps that instance from then on.
            var def = Definition.ElementSafe(DefinitionNamespace + "Style");
            return new StyleType(Context, Host, def);
        }
    }
}
