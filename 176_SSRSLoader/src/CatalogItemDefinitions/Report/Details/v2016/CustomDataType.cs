/*
 * Models a custom data element from its XElement. The column and row hierarchies are wrapped as
 * single child definitions, while data rows and filters are read as lists through
 * ElementModelsSafe. All four are created only when their property is first read and are then
 * kept. DataSetName is the one scalar and is read as raw text from its namespaced child on every
 * access.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2016
  {
  public class CustomDataType : XmlDefinitionBase
    {
    public CustomDataType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
    {
        // Each deferred member is independent, so reading DataRows does not force the hierarchies
        // or the filters to be built.
        m_dataColumnHierarchy = new Lazy<DataColumnHierarchyType>(GetDataColumnHierarchy);
        m_dataRowHierarchy = new Lazy<DataRowHierarchyType>(GetDataRowHierarchy);
        m_filters = new Lazy<IEnumerable<FilterType>>(GetFilters);
        m_dataRows = new Lazy<IEnumerable<DataRowType>>(GetDataRows);
        }

    private DataColumnHierarchyType GetDataColumnHierarchy()
      {
      var node = Definition.Element(DefinitionNamespace + "DataColumnHierarchy");
      return new DataColumnHierarchyType(Context, Host, node);
      }

    private DataRowHierarchyType GetDataRowHierarchy()
      {
      var node = Definition.Element(DefinitionNamespace + "DataRowHierarchy");
      return new DataRowHierarchyType(Context, Host, node);
      }

    private IEnumerable<DataRowType> GetDataRows()
      {
      // Rows are looked up by the DataRows container name and the DataRow item name. Each item is
      // wrapped in a DataRowType that shares this object's context and host.
      return Definition.ElementModelsSafe(DefinitionNamespace + "DataRows", DefinitionNamespace + "DataRow", (x) => new DataRowType(Context, Host, x));
      }

    private IEnumerable<FilterType> GetFilters()
      {
      // Filters follow the same container/item pattern, using Filters and Filter.
      return Definition.ElementModelsSafe(DefinitionNamespace + "Filters", DefinitionNamespace + "Filter", (x) => new FilterType(Context, Host, x));
      }


    private readonly Lazy<DataColumnHierarchyType> m_dataColumnHierarchy;
    private readonly Lazy<DataRowHierarchyType> m_dataRowHierarchy;
    private readonly Lazy<IEnumerable<DataRowType>> m_dataRows;
    private readonly Lazy<IEnumerable<FilterType>> m_filters;
    public DataColumnHierarchyType DataColumnHierarchy => m_dataColumnHierarchy.Value;
    public DataRowHierarchyType DataRowHierarchy => m_dataRowHierarchy.Value;
    public IEnumerable<DataRowType> DataRows => m_dataRows.Value;
    public string DataSetName => Definition.ElementValueRawSafe(DefinitionNamespace + "DataSetName");
    public IEnumerable<FilterType> Filters => m_filters.Value;
    }
  }
