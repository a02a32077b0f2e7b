/*
 * Wraps a data cell and exposes its DataValue children as a list of DataValueType objects, built
 * on first access and cached.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2016
  {
  public class DataCellType : XmlDefinitionBase
    {
    public DataCellType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
    {
        m_dataValue = new Lazy<IEnumerable<DataValueType>>(GetDataValue);
        }

    /// <summary>
    /// ToList runs the Select once inside the Lazy, so every enumeration of DataValue returns the
    /// same DataValueType instances instead of building new ones each time.
    /// </summary>
    private IEnumerable<DataValueType> GetDataValue()
      {
      // Items are the DataValue elements placed directly in the cell.
      return Definition.ElementsSafe(DefinitionNamespace + "DataValue").Select((x) => new DataValueType(Context, Host, x)).ToList();
      }


    private readonly Lazy<IEnumerable<DataValueType>> m_dataValue;
    public IEnumerable<DataValueType> DataValue => m_dataValue.Value;
    }
  }
