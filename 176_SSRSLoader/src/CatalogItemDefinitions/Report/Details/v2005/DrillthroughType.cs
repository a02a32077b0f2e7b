using System;
using System.Collections.Generic;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2005
{
  
  /// <summary>
  /// Wraps a Drillthrough element; parameters are read lazily, the two string properties on every
  /// call.
  /// </summary>
  public class DrillthroughType : XmlDefinitionBase
  {
    #region Fields

    private readonly Lazy<IEnumerable<ParameterType>> m_parameters;

    #endregion
    #region Constructors

    public DrillthroughType(Context context, ICatalogItem host, XElement definition)
      : base(context, host, definition)
    {
      m_parameters = new Lazy<IEnumerable<ParameterType>>(GetParameters);
    }

    #endregion
    #region Properties

    

    /// <summary>
    /// Text of the BookmarkLink child, passed through as written without parsing.
    /// </summary>
    public string BookmarkLink
    {
      get { return Definition.ElementValueRawSafe(DefinitionNamespace + "BookmarkLink"); }
    }

    
    public IEnumerable<ParameterType> Parameters
    {
      get { return m_parameters.Value; }
    }
    
    public string ReportName
    {
      get { return Definition.ElementValueRawSafe(DefinitionNamespace + "ReportName"); }
    }

    #endregion
    #region Methods

    private IEnumerable<ParameterType> GetParameters()
    {
      // Parameters are taken from Parameter children of a Parameters container.
      return Definition.ElementModelsSafe(DefinitionNamespace + "Parameters",
        DefinitionNamespace + "Parameter",
        x => new ParameterType(Context, Host, x));
    }

    #endregion
  }
}
