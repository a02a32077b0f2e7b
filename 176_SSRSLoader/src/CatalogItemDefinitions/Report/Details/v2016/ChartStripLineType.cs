/*
 * Models a strip line from its XElement. Interval, offset, width, title and tooltip values are raw
 * strings read from namespaced children on each access. The Style and ActionInfo children are
 * wrapped in their own definition types, created lazily and kept for reuse. Each value/type pair,
 * such as Interval with IntervalType or StripWidth with StripWidthType, comes back as separate
 * strings, so combining a number with its unit is left to the caller.
 */
using System;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2016
  {
  public class ChartStripLineType : XmlDefinitionBase
    {
    public ChartStripLineType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
    {
        // The order of these assignments does not matter, because each Lazy only records its
        // factory.
        m_style = new Lazy<StyleType>(GetStyle);
        m_actionInfo = new Lazy<ActionInfoType>(GetActionInfo);
        }

    private ActionInfoType GetActionInfo()
      {
      // The ActionInfo wrapper is built even when the element has no ActionInfo child, using the
      // null that Element returns.
      var node = Definition.Element(DefinitionNamespace + "ActionInfo");
      return new ActionInfoType(Context, Host, node);
      }

    private StyleType GetStyle()
      {
      var node = Definition.Element(DefinitionNamespace + "Style");
      return new StyleType(Context, Host, node);
      }


    private readonly Lazy<ActionInfoType> m_actionInfo;
    private readonly Lazy<StyleType> m_style;
    public ActionInfoType ActionInfo => m_actionInfo.Value;
    public string Interval => Definition.ElementValueRawSafe(DefinitionNamespace + "Interval");
    public string IntervalOffset => Definition.ElementValueRawSafe(DefinitionNamespace + "IntervalOffset");
    public string IntervalOffsetType => Definition.ElementValueRawSafe(DefinitionNamespace + "IntervalOffsetType");
    public string IntervalType => Definition.ElementValueRawSafe(DefinitionNamespace + "IntervalType");
    public string StripWidth => Definition.ElementValueRawSafe(DefinitionNamespace + "StripWidth");
    public string StripWidthType => Definition.ElementValueRawSafe(DefinitionNamespace + "StripWidthType");
    public StyleType Style => m_style.Value;
    public string TextOrientation => Definition.ElementValueRawSafe(DefinitionNamespace + "TextOrientation");
    public string Title => Definition.ElementValueRawSafe(DefinitionNamespace + "Title");
    public string ToolTip => Definition.ElementValueRawSafe(DefinitionNamespace + "ToolTip");
    }
  }
