/*
 * Describes tick marks from an XElement. The enabled flag, interval settings, length and type are
 * returned as unparsed strings read from namespaced child elements each time. The Style child is
 * exposed through a wrapper built on first access and cached afterwards.
 */
using System;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2016
  {
  public class ChartTickMarksType : XmlDefinitionBase
    {
    public ChartTickMarksType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
    {
        // Style is the only nested child, so it is the only member deferred through Lazy.
        m_style = new Lazy<StyleType>(GetStyle);
        }

    public string Enabled => Definition.ElementValueRawSafe(DefinitionNamespace + "Enabled");
    public string Interval => Definition.ElementValueRawSafe(DefinitionNamespace + "Interval");
    public string IntervalOffset => Definition.ElementValueRawSafe(DefinitionNamespace + "IntervalOffset");
    public string IntervalOffsetType => Definition.ElementValueRawSafe(DefinitionNamespace + "IntervalOffsetType");
    public string IntervalType => Definition.ElementValueRawSafe(DefinitionNamespace + "IntervalType");
    public string Length => Definition.ElementValueRawSafe(DefinitionNamespace + "Length");
    private StyleType GetStyle()
      {
      // When there is no Style child, the wrapper is constructed over a null node instead of the
      // property returning null.
      var node = Definition.Element(DefinitionNamespace + "Style");
      return new StyleType(Context, Host, node);
      }


    private readonly Lazy<StyleType> m_style;
    public StyleType Style => m_style.Value;
    public string Type => Definition.ElementValueRawSafe(DefinitionNamespace + "Type");
    }
  }
