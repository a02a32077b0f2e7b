using System;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2005
{
  
  /// <summary>
  /// Wraps a chart Marker element; Size and Type stay raw strings.
  /// </summary>
  public class MarkerType : XmlDefinitionBase
  {
    #region Fields

    private readonly Lazy<StyleType> m_style;

    #endregion
    #region Constructors

    public MarkerType(Context context, ICatalogItem host, XElement definition)
      : base(context, host, definition)
    {
      m_style = new Lazy<StyleType>(GetStyle);
    }

    #endregion
    #region Properties

    
    public string Size
    {
      get { return Definition.ElementValueRawSafe(DefinitionNamespace + "Size"); }
    }
    
    public StyleType Style
    {
      get { return m_style.Value; }
    }
    
    public string Type
    {
      get { return Definition.ElementValueRawSafe(DefinitionNamespace + "Type"); }
    }

    #endregion
    #region Methods

    private StyleType GetStyle()
    {
      // A StyleType is always built, with or without a Style child.
      XElement definition = Definition.ElementSafe(DefinitionNamespace + "Style");

      return new StyleType(Context, Host, definition);
    }

    #endregion
  }
}
