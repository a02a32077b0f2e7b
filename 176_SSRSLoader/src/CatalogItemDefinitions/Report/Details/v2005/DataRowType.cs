using System;
using System.Collections.Generic;
using System.Linq;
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
      // The cells are the DataCell elements placed directly in the row, with no container
      // element, unlike the Sorting/SortBy pairs elsewhere.
      return Definition.ElementsSafe(DefinitionNamespace + "DataCell")
        .Select(x => new DataCellType(Context, Host, x)).ToList();
    }

    #endregion
  }
}
