using System;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2005
{
  
  /// <summary>
  /// Wraps a chart PlotArea element that exposes only its Style.
  /// </summary>
  public class PlotAreaType : XmlDefinitionBase
  {
    #region Fields

    private readonly Lazy<StyleType> m_style;

    #endregion
    #region Constructors

    public PlotAreaType(Context context, ICatalogItem host, XElement definition)
      : base(context, host, definition)
    {
      m_style = new Lazy<StyleType>(GetStyle);
    }

    #endregion
    #region Properties

    
    public StyleType Style
    {
      get { return m_style.Value; }
    }

    #endregion
    #region Methods

    private StyleType GetStyle()
    {
      // A StyleType is always returned, even when the Style child is missing.
      XElement definition = Definition.ElementSafe(DefinitionNamespace + "Style");

      return new StyleType(Context, Host, definition);
    }

    #endregion
  }
}
