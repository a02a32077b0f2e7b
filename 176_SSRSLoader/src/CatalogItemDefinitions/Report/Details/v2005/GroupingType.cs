using System;
using System.Collections.Generic;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2005
{
  
  /// <summary>
  /// Wraps a Grouping element; custom properties, filters and group expressions are read once each,
  /// other values on every call.
  /// </summary>
  public class GroupingType : XmlDefinitionBase
  {
    #region Fields

    private readonly Lazy<IEnumerable<CustomPropertyType>> m_customProperties;
    private readonly Lazy<IEnumerable<FilterType>> m_filters;
    private readonly Lazy<IEnumerable<string>> m_groupExpressions;

    #endregion
    #region Constructors

    public GroupingType(Context context, ICatalogItem host, XElement definition)
      : base(context, host, definition)
    {
      // The three lists are independent, so these assignments can be reordered.
      m_customProperties = new Lazy<IEnumerable<CustomPropertyType>>(GetCustomProperties);
      m_filters = new Lazy<IEnumerable<FilterType>>(GetFilters);
      m_groupExpressions = new Lazy<IEnumerable<string>>(GetGroupExpressions);
    }

    #endregion
    #region Properties

    public IEnumerable<CustomPropertyType> CustomProperties
    {
      get { return m_customProperties.Value; }
    }

    public string DataCollectionName
    {
      get { return Definition.ElementValueRawSafe(DefinitionNamespace + "DataCollectionName"); }
    }

    public string DataElementName
    {
      get { return Definition.ElementValueRawSafe(DefinitionNamespace + "DataElementName"); }
    }

    public string DataElementOutput
    {
      get { return Definition.ElementValueRawSafe(DefinitionNamespace + "DataElementOutput"); }
    }

    
    public IEnumerable<FilterType> Filters
    {
      get { return m_filters.Value; }
    }
    
    public IEnumerable<string> GroupExpressions
    {
      get { return m_groupExpressions.Value; }
    }
    
    public string Label
    {
      get { return Definition.ElementValueRawSafe(DefinitionNamespace + "Label"); }
    }
    
    /// <summary>
    /// Name is required here: Attribute returns null when it is missing and reading Value then
    /// throws NullReferenceException. It is read without a namespace.
    /// </summary>
    public string Name
    {
      get { return Definition.Attribute("Name").Value; }
    }

    public bool PageBreakAtEnd
    {
      // Both page-break flags default to false when their elements are absent.
      get { return Definition.ElementValueSafe(DefinitionNamespace + "PageBreakAtEnd", bool.Parse, false); }
    }

    public bool PageBreakAtStart
    {
      get { return Definition.ElementValueSafe(DefinitionNamespace + "PageBreakAtStart", bool.Parse, false); }
    }

    public string Parent
    {
      get { return Definition.ElementValueRawSafe(DefinitionNamespace + "Parent"); }
    }

    #endregion
    #region Methods

    private IEnumerable<CustomPropertyType> GetCustomProperties()
    {
      return Definition.ElementModelsSafe(DefinitionNamespace + "CustomProperties",
        DefinitionNamespace + "CustomProperty",
        x => new CustomPropertyType(Context, Host, x));
    }

    private IEnumerable<FilterType> GetFilters()
    {
      return Definition.ElementModelsSafe(DefinitionNamespace + "Filters",
        DefinitionNamespace + "Filter",
        x => new FilterType(Context, Host, x));
    }

    private IEnumerable<string> GetGroupExpressions()
    {
      // One string per GroupExpression child of GroupExpressions, kept as raw expression text.
      return Definition.ElementValuesRawSafe(DefinitionNamespace + "GroupExpressions",
        DefinitionNamespace + "GroupExpression");
    }

    #endregion
  }
}
