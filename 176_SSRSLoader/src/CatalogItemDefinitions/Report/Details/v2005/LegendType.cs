using System;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2005
{
  
  /// <summary>
  /// Wraps a chart Legend element; the Style is built once, other values on every call.
  /// </summary>
  public class LegendType : XmlDefinitionBase
  {
    #region Fields

    private readonly Lazy<StyleType> m_style;

    #endregion
    #region Constructors

    public LegendType(Context context, ICatalogItem host, XElement definition)
      : base(context, host, definition)
    {
      m_style = new Lazy<StyleType>(GetStyle);
    }

    #endregion
    #region Properties

    
    public bool InsidePlotArea
    {
      // InsidePlotArea and Visible default to false when absent, so a legend without Visible
      // reports itself hidden.
      get { return Definition.ElementValueSafe(DefinitionNamespace + "InsidePlotArea", bool.Parse, false); }
    }
    
    public string Layout
    {
      get { return Definition.ElementValueRawSafe(DefinitionNamespace + "Layout"); }
    }
    
    public string Position
    {
      get { return Definition.ElementValueRawSafe(DefinitionNamespace + "Position"); }
    }
    
    public StyleType Style
    {
      get { return m_style.Value; }
    }
    
    public bool Visible
    {
      get { return Definition.ElementValueSafe(DefinitionNamespace + "Visible", bool.Parse, false); }
    }

    #endregion
    #region Methods

    private StyleType GetStyle()
    {
      // A StyleType is returned even when no Style child exists.
      XElement definition = Definition.ElementSafe(DefinitionNamespace + "Style");

      return new StyleType(Context, Host, definition);
    }

    #endregion
  }
}
