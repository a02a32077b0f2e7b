/*
 * Wraps a value-axes element and exposes only its ChartAxis child, which becomes a ChartAxisType
 * on first access and is then reused.
 */
using System;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2016
  {
  public class ChartValueAxesType : XmlDefinitionBase
    {
    public ChartValueAxesType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
    {
        m_chartAxis = new Lazy<ChartAxisType>(GetChartAxis);
        }

    private ChartAxisType GetChartAxis()
      {
      // Element returns the first matching child, so only the first ChartAxis is exposed; any
      // further ChartAxis siblings are not reachable through this type.
      var node = Definition.Element(DefinitionNamespace + "ChartAxis");
      return new ChartAxisType(Context, Host, node);
      }


    private readonly Lazy<ChartAxisType> m_chartAxis;
    public ChartAxisType ChartAxis => m_chartAxis.Value;
    }
  }
