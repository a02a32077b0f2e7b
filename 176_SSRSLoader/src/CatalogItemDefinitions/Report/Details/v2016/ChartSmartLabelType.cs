/*
 * Gives read-only access to a smart-label element. Callout, moving-distance and overlap settings
 * are returned as raw strings fetched from namespaced children on each read. The nested
 * ChartNoMoveDirections element is wrapped once, on first use, through a Lazy field. No value is
 * converted, so callers must parse numbers and flags such as MaxMovingDistance or Disabled
 * themselves.
 */
using System;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2016
  {
  public class ChartSmartLabelType : XmlDefinitionBase
    {
    public ChartSmartLabelType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
    {
        // Only the single nested child needs a factory; everything else is read straight from the
        // element.
        m_chartNoMoveDirections = new Lazy<ChartNoMoveDirectionsType>(GetChartNoMoveDirections);
        }

    public string AllowOutSidePlotArea => Definition.ElementValueRawSafe(DefinitionNamespace + "AllowOutSidePlotArea");
    public string CalloutBackColor => Definition.ElementValueRawSafe(DefinitionNamespace + "CalloutBackColor");
    public string CalloutLineAnchor => Definition.ElementValueRawSafe(DefinitionNamespace + "CalloutLineAnchor");
    public string CalloutLineColor => Definition.ElementValueRawSafe(DefinitionNamespace + "CalloutLineColor");
    public string CalloutLineStyle => Definition.ElementValueRawSafe(DefinitionNamespace + "CalloutLineStyle");
    public string CalloutLineWidth => Definition.ElementValueRawSafe(DefinitionNamespace + "CalloutLineWidth");
    public string CalloutStyle => Definition.ElementValueRawSafe(DefinitionNamespace + "CalloutStyle");
    private ChartNoMoveDirectionsType GetChartNoMoveDirections()
      {
      // A missing ChartNoMoveDirections child gives a null node here, but that node is still
      // wrapped, so the property returns a wrapper rather than null.
      var node = Definition.Element(DefinitionNamespace + "ChartNoMoveDirections");
      return new ChartNoMoveDirectionsType(Context, Host, node);
      }


    private readonly Lazy<ChartNoMoveDirectionsType> m_chartNoMoveDirections;
    public ChartNoMoveDirectionsType ChartNoMoveDirections => m_chartNoMoveDirections.Value;
    public string Disabled => Definition.ElementValueRawSafe(DefinitionNamespace + "Disabled");
    public string MarkerOverlapping => Definition.ElementValueRawSafe(DefinitionNamespace + "MarkerOverlapping");
    /// <summary>
    /// MaxMovingDistance and MinMovingDistance are returned independently as text, and nothing here
    /// compares the two.
    /// </summary>
    public string MaxMovingDistance => Definition.ElementValueRawSafe(DefinitionNamespace + "MaxMovingDistance");
    public string MinMovingDistance => Definition.ElementValueRawSafe(DefinitionNamespace + "MinMovingDistance");
    public string ShowOverlapped => Definition.ElementValueRawSafe(DefinitionNamespace + "ShowOverlapped");
    }
  }
