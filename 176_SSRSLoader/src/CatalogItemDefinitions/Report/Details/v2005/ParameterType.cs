using System;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2005
{
  
  /// <summary>
  /// Wraps one drill-through Parameter element.
  /// </summary>
  public class ParameterType : XmlDefinitionBase
  {
    #region Constructors

    public ParameterType(Context context, ICatalogItem host, XElement definition)
      : base(context, host, definition)
    {
    }

    #endregion
    #region Properties

    
    public string Name
    {
      // Name must be present: a missing attribute makes this throw NullReferenceException.
      get { return Definition.Attribute("Name").Value; }
    }
    
    public string Omit
    {
      // Omit is returned as raw text rather than parsed to bool, so it may hold an expression.
      get { return Definition.ElementValueRawSafe(DefinitionNamespace + "Omit"); }
    }

    
    public string Value
    {
      get { return Definition.ElementValueRawSafe(DefinitionNamespace + "Value"); }
    }

    #endregion
  }
}
