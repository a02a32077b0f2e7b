/*
 * Represents a chart title read from its XElement. Caption, docking, position, visibility, text
 * orientation and tooltip are raw strings looked up in namespaced child elements on each access,
 * and Name comes from an attribute. The Style, ChartElementPosition and ActionInfo children are
 * each wrapped in their own definition type. Each wrapper is created once when first read, then
 * cached, and receives this title's context and host.
 */
using System;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2016
  {
  public class ChartTitleType : XmlDefinitionBase
    {
    public ChartTitleType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
    {
        // Factories are only registered here, so a title whose nested children are never read
        // never builds their wrappers.
        m_style = new Lazy<StyleType>(GetStyle);
        m_chartElementPosition = new Lazy<ChartElementPositionType>(GetChartElementPosition);
        m_actionInfo = new Lazy<ActionInfoType>(GetActionInfo);
        }

    private ActionInfoType GetActionInfo()
      {
      var node = Definition.Element(DefinitionNamespace + "ActionInfo");
      return new ActionInfoType(Context, Host, node);
      }

    private ChartElementPositionType GetChartElementPosition()
      {
      // An absent ChartElementPosition child still yields a wrapper, built around the null that
      // Element returns.
      var node = Definition.Element(DefinitionNamespace + "ChartElementPosition");
      return new ChartElementPositionType(Context, Host, node);
      }

    private StyleType GetStyle()
      {
      var node = Definition.Element(DefinitionNamespace + "Style");
      return new StyleType(Context, Host, node);
      }


    private readonly Lazy<ActionInfoType> m_actionInfo;
    public ActionInfoType ActionInfo => m_actionInfo.Value;
    public string Caption => Definition.ElementValueRawSafe(DefinitionNamespace + "Caption");
    public ChartElementPositionType ChartElementPosition => m_chartElementPosition.Value;
    public string DockOffset => Definition.ElementValueRawSafe(DefinitionNamespace + "DockOffset");
    public string DockOutsideChartArea => Definition.ElementValueRawSafe(DefinitionNamespace + "DockOutsideChartArea");
    public string DockToChartArea => Definition.ElementValueRawSafe(DefinitionNamespace + "DockToChartArea");
    public string Hidden => Definition.ElementValueRawSafe(DefinitionNamespace + "Hidden");
    /// <summary>
    /// Unlike the other strings, Name is the unqualified Name attribute on the title element
    /// itself.
    /// </summary>
    public string Name => Definition.Attribute("Name").Value;
    public string Position => Definition.ElementValueRawSafe(DefinitionNamespace + "Position");
    /// <summary>
    /// These fields are declared after some properties that use them. That is harmless, because all
    /// of them are assigned in the constructor before any property can run.
    /// </summary>
    private readonly Lazy<ChartElementPositionType> m_chartElementPosition;
    private readonly Lazy<StyleType> m_style;
    public StyleType Style => m_style.Value;
    public string TextOrientation => Definition.ElementValueRawSafe(DefinitionNamespace + "TextOrientation");
    public string ToolTip => Definition.ElementValueRawSafe(DefinitionNamespace + "ToolTip");
    }
  }
