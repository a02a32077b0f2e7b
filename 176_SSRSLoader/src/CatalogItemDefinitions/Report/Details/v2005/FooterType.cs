using System;
using System.Collections.Generic;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2005
{
  
  /// <summary>
  /// Wraps a Footer element with its rows read lazily.
  /// </summary>
  public class FooterType : XmlDefinitionBase
  {
    #region Fields

    private readonly Lazy<IEnumerable<TableRowType>> m_tableRows;

    #endregion
    #region Constructors

    public FooterType(Context context, ICatalogItem host, XElement definition)
      : base(context, host, definition)
    {
      m_tableRows = new Lazy<IEnumerable<TableRowType>>(GetTableRows);
    }

    #endregion
    #region Properties

    
    public bool RepeatOnNewPage
    {
      // Defaults to false when the element is missing; bool.Parse accepts only "true" or "false"
      // in any case, with surrounding spaces allowed.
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
