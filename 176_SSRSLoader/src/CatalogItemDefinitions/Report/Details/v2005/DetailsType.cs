using System;
using System.Collections.Generic;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2005
{
  
  /// <summary>
  /// Wraps a Details element; grouping, sorting, rows and visibility are each built once, on first
  /// access.
  /// </summary>
  public class DetailsType : XmlDefinitionBase
  {
    #region Fields

    private readonly Lazy<GroupingType> m_grouping;
    private readonly Lazy<IEnumerable<SortByType>> m_sorting;
    private readonly Lazy<IEnumerable<TableRowType>> m_tableRows;
    private readonly Lazy<VisibilityType> m_visibility;

    #endregion
    #region Constructors

    public DetailsType(Context context, ICatalogItem host, XElement definition)
      : base(context, host, definition)
    {
      // Order of these assignments does not matter because nothing is read until a property is
      // used.
      m_grouping = new Lazy<GroupingType>(GetGrouping);
      m_visibility = new Lazy<VisibilityType>(GetVisibility);
      m_tableRows = new Lazy<IEnumerable<TableRowType>>(GetTableRows);
      m_sorting = new Lazy<IEnumerable<SortByType>>(GetSorting);
    }

    #endregion
    #region Properties

    
    public GroupingType Grouping
    {
      get { return m_grouping.Value; }
    }
    
    public IEnumerable<SortByType> Sorting
    {
      get { return m_sorting.Value; }
    }
    
    public IEnumerable<TableRowType> TableRows
    {
      get { return m_tableRows.Value; }
    }
    
    public VisibilityType Visibility
    {
      get { return m_visibility.Value; }
    }

    #endregion
    #region Methods

    /// <summary>
    /// A GroupingType is always returned, even when ElementSafe finds no Grouping child, so callers
    /// get an object whose Definition may be empty.
    /// </summary>
    private GroupingType GetGrouping()
    {
      XElement definition = Definition.ElementSafe(DefinitionNamespace + "Grouping");

      return new GroupingType(Context, Host, definition);
    }

    /// <summary>
    /// Reads SortBy children nested under a Sorting container, not SortBy elements directly under
    /// Details.
    /// </summary>
    private IEnumerable<SortByType> GetSorting()
    {
      return Definition.ElementModelsSafe(DefinitionNamespace + "Sorting",
        DefinitionNamespace + "SortBy",
        x => new SortByType(Context, Host, x));
    }

    private IEnumerable<TableRowType> GetTableRows()
    {
      return Definition.ElementModelsSafe(DefinitionNamespace + "TableRows",
        DefinitionNamespace + "TableRow",
        x => new TableRowType(Context, Host, x));
    }

    /// <summary>
    /// Same as GetGrouping: a VisibilityType is built whatever ElementSafe returns.
    /// </summary>
    private VisibilityType GetVisibility()
    {
      XElement definition = Definition.ElementSafe(DefinitionNamespace + "Visibility");

      return new VisibilityType(Context, Host, definition);
    }

    #endregion
  }
}
