using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2005
{
  
  /// <summary>
  /// Wraps a MatrixColumn element exposing its Width.
  /// </summary>
  public class MatrixColumnType : XmlDefinitionBase
  {
    #region Constructors

    public MatrixColumnType(Context context, ICatalogItem host, XElement definition)
      : base(context, host, definition)
    {
    }

    #endregion
    #region Properties

    
    public string Width
    {
      // Width is kept as the raw size string, unit included, not converted to a number.
      get { return Definition.ElementValueRawSafe(DefinitionNamespace + "Width"); }
    }

    #endregion
  }
}
