using System;
using System.Collections.Generic;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2005
{
  /// <summary>
  /// Wraps a Header element; rows are read once, flags on every call.
  /// </summary>
  public class HeaderType : XmlDefinitionBase
  {
    #region Fields

    private readonly Lazy<IEnumerable<TableRowType>> m_tableRows;

    #endregion
    #region Constructors

    public HeaderType(Context context, ICatalogItem host, XElement definition)
      : base(context, host, definition)
    {
      m_tableRows = new Lazy<IEnumerable<TableRowType>>(GetTableRows);
    }

    #endregion
    #region Properties

    
    public bool FixedHeader
    {
      // Missing FixedHeader or RepeatOnNewPage reads as false.
      get { return Definition.ElementValueSafe(DefinitionNamespace + "FixedHeader", bool.Parse, false); }
    }
    
    public bool RepeatOnNewPage
    {
      get { return Definition.ElementValueSafe(DefinitionNamespace + "RepeatOnNewPage", bool.Parse, false); }
    }
    
    public IEnumerable<TableRowType> TableRows
    {
      get { return m_tableRows.Value; }
    }

    #endregion
    #region Methods

    private IEnumerable<TableRowType> GetTableRows()
    {
      return Definition.ElementModelsSafe(DefinitionNamespace + "TableRows",
        DefinitionNamespace + "TableRow",
        x => new TableRowType(Context, Host, x));
    }

    #endregion
  }
}
