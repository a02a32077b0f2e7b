using System;
using System.Collections.Generic;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2005
{
  
  /// <summary>
  /// Wraps a DynamicColumns or DynamicRows element; each nested part is built once on first access.
  /// </summary>
  public class DynamicColumnsRowsType : XmlDefinitionBase
  {
    #region Fields

    private readonly Lazy<GroupingType> m_grouping;
    private readonly Lazy<IEnumerable<SortByType>> m_sorting;
    private readonly Lazy<SubtotalType> m_subtotal;
    private readonly Lazy<VisibilityType> m_visibility;

    #endregion
    #region Constructors

    public DynamicColumnsRowsType(Context context, ICatalogItem host, XElement definition)
      : base(context, host, definition)
    {
      // Constructor order is free because each Lazy only runs on its first Value access.
      m_grouping = new Lazy<GroupingType>(GetGrouping);
      m_subtotal = new Lazy<SubtotalType>(GetSubtotal);
      m_visibility = new Lazy<VisibilityType>(GetVisibility);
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
    
    public SubtotalType Subtotal
    {
      get { return m_subtotal.Value; }
    }
    
    public VisibilityType Visibility
    {
      get { return m_visibility.Value; }
    }

    #endregion
    #region Methods

    /// <summary>
    /// Returns a GroupingType even when no Grouping child exists.
    /// </summary>
    private GroupingType GetGrouping()
    {
      XElement definition = Definition.ElementSafe(DefinitionNamespace + "Grouping");

      return new GroupingType(Context, Host, definition);
    }

    private IEnumerable<SortByType> GetSorting()
    {
      return Definition.ElementModelsSafe(DefinitionNamespace + "Sorting",
        DefinitionNamespace + "SortBy",
        x => new SortByType(Context, Host, x));
    }

    /// <summary>
    /// Returns a SubtotalType even when no Subtotal child exists; callers cannot tell absence from
    /// an empty element by null.
    /// </summary>
    private SubtotalType GetSubtotal()
    {
      XElement definition = Definition.ElementSafe(DefinitionNamespace + "Subtotal");

      return new SubtotalType(Context, Host, definition);
    }

    /// <summary>
    /// Returns a VisibilityType whatever ElementSafe finds.
    /// </summary>
    private VisibilityType GetVisibility()
    {
      XElement definition = Definition.ElementSafe(DefinitionNamespace + "Visibility");

      return new VisibilityType(Context, Host, definition);
    }

    #endregion
  }
}
