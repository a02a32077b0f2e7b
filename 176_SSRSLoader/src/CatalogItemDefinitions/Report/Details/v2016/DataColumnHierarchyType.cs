/*
 * Wraps a column hierarchy element and exposes its data members as DataMemberType wrappers,
 * created through a Lazy field on first read and reused afterwards.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2016
  {
  public class DataColumnHierarchyType : XmlDefinitionBase
    {
    public DataColumnHierarchyType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
    {
        m_dataMembers = new Lazy<IEnumerable<DataMemberType>>(GetDataMembers);
        }

    private IEnumerable<DataMemberType> GetDataMembers()
      {
      // Items are found through the DataMembers container name and the DataMember item name, and
      // each wrapper shares this hierarchy's context and host.
      return Definition.ElementModelsSafe(DefinitionNamespace + "DataMembers", DefinitionNamespace + "DataMember", (x) => new DataMemberType(Context, Host, x));
      }


    private readonly Lazy<IEnumerable<DataMemberType>> m_dataMembers;
    public IEnumerable<DataMemberType> DataMembers => m_dataMembers.Value;
    }
  }
