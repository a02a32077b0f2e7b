using System.Web;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2005
{
  /// <summary>
  /// Wraps a MatrixCell element and adds no members of its own.
  /// </summary>
  public class MatrixCellType : XmlDefinitionBase
  {
    #region Constructors

    public MatrixCellType(Context context, ICatalogItem host, XElement definition)
      : base(context, host, definition)
    {
    }

    #endregion
  }
}
