using System;
using System.Collections.Generic;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2005
{
  
  /// <summary>
  /// Wraps a DynamicCategories element with lazily read grouping and sorting.
  /// </summary>
  public class DynamicCategoriesType : XmlDefinitionBase
  {
    #region Fields

    private readonly Lazy<GroupingType> m_grouping;
    private readonly Lazy<IEnumerable<SortByType>> m_sorting;

    #endregion
    #region Constructors

    public DynamicCategoriesType(Context context, ICatalogItem host, XElement definition)
      : base(context, host, definition)
    {
      m_grouping = new Lazy<GroupingType>(GetGrouping);
      m_sorting = new Lazy<IEnumerable<SortByType>>(GetSorting);
    }

    #endregion
    #region Properties

    
    public GroupingType Grouping
    {
      get { return m_grouping.Value; }
    }
    
    public string Label
    {
      get { return Definition.ElementValueRawSafe(DefinitionNamespace + "Label"); }
    }
    
    public IEnumerable<SortByType> Sorting
    {
      get { return m_sorting.Value; }
    }

    #endregion
    #region Methods

    private GroupingType GetGrouping()
    {
      // A GroupingType is always created, even when the Grouping child is absent.
      XElement definition = Definition.ElementSafe(DefinitionNamespace + "Grouping");

      return new GroupingType(Context, Host, definition);
    }

    /// <summary>
    /// SortBy items are read from under the Sorting container only.
    /// </summary>
    private IEnumerable<SortByType> GetSorting()
    {
      return Definition.ElementModelsSafe(DefinitionNamespace + "Sorting",
        DefinitionNamespace + "SortBy",
        x => new SortByType(Context, Host, x));
    }

    #endregion
  }
}
