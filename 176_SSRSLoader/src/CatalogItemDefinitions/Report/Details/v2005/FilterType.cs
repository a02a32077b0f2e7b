using System;
using System.Collections.Generic;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2005
{
  
  /// <summary>
  /// Wraps one Filter element; its values list is read once and cached.
  /// </summary>
  public class FilterType : XmlDefinitionBase
  {
    #region Fields

    private readonly Lazy<IEnumerable<string>> m_filterValues;

    #endregion
    #region Constructors

    public FilterType(Context context, ICatalogItem host, XElement definition)
      : base(context, host, definition)
    {
      m_filterValues = new Lazy<IEnumerable<string>>(GetFilterValues);
    }

    #endregion
    #region Properties

    public string FilterExpression
    {
      // Expression text is kept raw and not evaluated here.
      get { return Definition.ElementValueRawSafe(DefinitionNamespace + "FilterExpression"); }
    }

    
    public IEnumerable<string> FilterValues
    {
      get { return m_filterValues.Value; }
    }
    
    public string Operator
    {
      get { return Definition.ElementValueRawSafe(DefinitionNamespace + "Operator"); }
    }

    #endregion
    #region Methods

    private IEnumerable<string> GetFilterValues()
    {
      // Each FilterValue under FilterValues becomes one string, in document order.
      return Definition.ElementValuesRawSafe(DefinitionNamespace + "FilterValues",
        DefinitionNamespace + "FilterValue");
    }

    #endregion
  }
}
