using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2005
{
  
  /// <summary>
  /// Wraps one DataValue element with plain Name and Value text read on every access.
  /// </summary>
  public class DataValueType : XmlDefinitionBase
  {
    #region Constructors

    public DataValueType(Context context, ICatalogItem host, XElement definition)
      : base(context, host, definition)
    {
    }

    #endregion
    #region Properties


    public string Name
    {
      // Read each time the property is called, not cached, so it reflects the current state of
      // Definition.
      get { return Definition.ElementValueRawSafe(DefinitionNamespace + "Name"); }
    }
    
    public string Value
    {
      get { return Definition.ElementValueRawSafe(DefinitionNamespace + "Value"); }
    }

    #endregion
  }
}
