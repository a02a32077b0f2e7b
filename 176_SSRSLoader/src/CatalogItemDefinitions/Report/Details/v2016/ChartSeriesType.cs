/*
 * Exposes one chart series element of a report definition as a read-only object model over the
 * XElement it is given. Scalar settings such as axis and chart area names, type, subtype and
 * visibility come back as raw strings read from namespaced child elements on every access, with no
 * parsing or validation. Nested parts such as style, marker, labels, empty-point settings and the
 * data point and custom property lists are wrapped in further definition types. Each of these is
 * created once on first access through a Lazy field and then cached, and every child wrapper
 * receives the same context and host as this series.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2016
  {
  public class ChartSeriesType : XmlDefinitionBase
    {
    public ChartSeriesType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
    {
        // The constructor only registers factories; no child element is looked up here, so nothing
        // is searched or wrapped until the matching property is first read.
        m_style = new Lazy<StyleType>(GetStyle);
        m_chartEmptyPoints = new Lazy<ChartEmptyPointsType>(GetChartEmptyPoints);
        m_chartItemInLegend = new Lazy<ChartItemInLegendType>(GetChartItemInLegend);
        m_chartSmartLabel = new Lazy<ChartSmartLabelType>(GetChartSmartLabel);
        m_chartDataLabel = new Lazy<ChartDataLabelType>(GetChartDataLabel);
        m_chartMarker = new Lazy<ChartMarkerType>(GetChartMarker);
        // The two list-valued children are deferred in the same way. The cached value is whatever
        // sequence ElementModelsSafe returns, so whether repeated enumeration reuses the same item
        // wrappers depends on that helper.
        m_chartDataPoints = new Lazy<IEnumerable<ChartDataPointType>>(GetChartDataPoints);
        m_customProperties = new Lazy<IEnumerable<CustomPropertyType>>(GetCustomProperties);
        }

    /// <summary>
    /// String properties are not cached: each read queries the XElement again, so later changes to
    /// the underlying element are seen.
    /// </summary>
    public string CategoryAxisName => Definition.ElementValueRawSafe(DefinitionNamespace + "CategoryAxisName");
    public string ChartAreaName => Definition.ElementValueRawSafe(DefinitionNamespace + "ChartAreaName");
    private ChartDataLabelType GetChartDataLabel()
      {
      // Element yields null when there is no ChartDataLabel child, and that null is passed into
      // the wrapper, so ChartDataLabel itself never returns null. The same pattern holds for every
      // single-child getter in this class.
      var node = Definition.Element(DefinitionNamespace + "ChartDataLabel");
      return new ChartDataLabelType(Context, Host, node);
      }

    private IEnumerable<ChartDataPointType> GetChartDataPoints()
      {
      // Passes the container element name and the per-item element name to ElementModelsSafe,
      // together with a factory that wraps each item in a ChartDataPointType sharing this series'
      // context and host.
      return Definition.ElementModelsSafe(DefinitionNamespace + "ChartDataPoints", DefinitionNamespace + "ChartDataPoint", (x) => new ChartDataPointType(Context, Host, x));
      }

    private ChartEmptyPointsType GetChartEmptyPoints()
      {
      var node = Definition.Element(DefinitionNamespace + "ChartEmptyPoints");
      return new ChartEmptyPointsType(Context, Host, node);
      }

    private ChartItemInLegendType GetChartItemInLegend()
      {
      var node = Definition.Element(DefinitionNamespace + "ChartItemInLegend");
      return new ChartItemInLegendType(Context, Host, node);
      }

    private ChartMarkerType GetChartMarker()
      {
      var node = Definition.Element(DefinitionNamespace + "ChartMarker");
      return new ChartMarkerType(Context, Host, node);
      }

    private ChartSmartLabelType GetChartSmartLabel()
      {
      var node = Definition.Element(DefinitionNamespace + "ChartSmartLabel");
      return new ChartSmartLabelType(Context, Host, node);
      }

    private IEnumerable<CustomPropertyType> GetCustomProperties()
      {
      return Definition.ElementModelsSafe(DefinitionNamespace + "CustomProperties", DefinitionNamespace + "CustomProperty", (x) => new CustomPropertyType(Context, Host, x));
      }

    private StyleType GetStyle()
      {
      var node = Definition.Element(DefinitionNamespace + "Style");
      return new StyleType(Context, Host, node);
      }


    private readonly Lazy<ChartDataLabelType> m_chartDataLabel;
    private readonly Lazy<IEnumerable<ChartDataPointType>> m_chartDataPoints;
    private readonly Lazy<ChartEmptyPointsType> m_chartEmptyPoints;
    private readonly Lazy<ChartItemInLegendType> m_chartItemInLegend;
    private readonly Lazy<ChartMarkerType> m_chartMarker;
    private readonly Lazy<ChartSmartLabelType> m_chartSmartLabel;
    private readonly Lazy<IEnumerable<CustomPropertyType>> m_customProperties;
    private readonly Lazy<StyleType> m_style;
    /// <summary>
    /// Each of these properties runs its getter at most once. Lazy is in its default thread-safe
    /// mode, so concurrent first reads still build a single instance, and if the getter throws, the
    /// exception is cached and rethrown on later reads.
    /// </summary>
    public ChartDataLabelType ChartDataLabel => m_chartDataLabel.Value;
    public IEnumerable<ChartDataPointType> ChartDataPoints => m_chartDataPoints.Value;
    public ChartEmptyPointsType ChartEmptyPoints => m_chartEmptyPoints.Value;
    public ChartItemInLegendType ChartItemInLegend => m_chartItemInLegend.Value;
    public ChartMarkerType ChartMarker => m_chartMarker.Value;
    public ChartSmartLabelType ChartSmartLabel => m_chartSmartLabel.Value;
    public IEnumerable<CustomPropertyType> CustomProperties => m_customProperties.Value;
    public string Hidden => Definition.ElementValueRawSafe(DefinitionNamespace + "Hidden");
    public string LegendName => Definition.ElementValueRawSafe(DefinitionNamespace + "LegendName");
    /// <summary>
    /// Name comes from an unqualified Name attribute on the series element itself, not from a
    /// namespaced child element like the other strings.
    /// </summary>
    public string Name => Definition.Attribute("Name").Value;
    public StyleType Style => m_style.Value;
    public string Subtype => Definition.ElementValueRawSafe(DefinitionNamespace + "Subtype");
    public string Type => Definition.ElementValueRawSafe(DefinitionNamespace + "Type");
    public string ValueAxisName => Definition.ElementValueRawSafe(DefinitionNamespace + "ValueAxisName");
    }
  }
