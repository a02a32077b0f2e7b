using System;
using System.Collections.Generic;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2005
{
  
  /// <summary>
  /// Wraps one DataRow element; its cells are read only when DataCell is first asked for.
  /// </summary>
  public class DataRowType : XmlDefinitionBase
  {
    #region Fields

    private readonly Lazy<IEnumerable<DataCellType>> m_dataCell;

    #endregion
    #region Constructors

    public DataRowType(Context context, ICatalogItem host, XElement definition)
      : base(context, host, definition)
    {
      // Lazy defers the read so building a row costs nothing until its cells are needed; the
      // result is cached after the first access.
      m_dataCell = new Lazy<IEnumerable<DataCellType>>(GetDataCell);
    }

    #endregion
    #region Properties

    
    public IEnumerable<DataCellType> DataCell
    {
      get { return m_dataCell.Value; }
    }

    #endregion
    #region Methods

    private IEnumerable<DataCellType> GetDataCell()
    {
      // The container and item names are both DataCell here, unlike the Sorting/SortBy pairs
      // elsewhere; changing either name changes which elements are matched.
      return Definition.ElementModelsSafe(DefinitionNamespace + "DataCell",
        DefinitionNamespace + "DataCell",
        x => new DataCellType(Context, Host, x));
    }

    #endregion
  }
}
