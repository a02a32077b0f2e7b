using System;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2005
{
  
  /// <summary>
  /// Wraps a MinorGridLines element with a lazily built Style.
  /// </summary>
  public class MinorGridLinesType : XmlDefinitionBase
  {
    #region Fields

    private readonly Lazy<StyleType> m_style;

    #endregion
    #region Constructors

    public MinorGridLinesType(Context context, ICatalogItem host, XElement definition)
      : base(context, host, definition)
    {
      m_style = new Lazy<StyleType>(GetStyle);
    }

    #endregion
    #region Properties

    
    public bool ShowGridLines
    {
      // ShowGridLines defaults to false when absent.
      get { return Definition.ElementValueSafe(DefinitionNamespace + "ShowGridLines", bool.Parse, false); }
    }
    
    public StyleType Style
    {
      get { return m_style.Value; }
    }

    #endregion
    #region Methods

    private StyleType GetStyle()
    {
      XElement definition = Definition.ElementSafe(DefinitionNamespace + "Style");

      return new StyleType(Context, Host, definition);
    }

    #endregion
  }
}
