/*
 * Models the body of a tablix as two sequences, its columns and its rows, each built from a
 * container element and its repeated child elements. Both sequences are produced on the first read
 * of TablixColumns or TablixRows, and the cached sequence object is returned afterwards.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2010
{
    public class TablixBodyType : XmlDefinitionBase
	{
		private readonly Lazy<IEnumerable<TablixColumnType>> m_tablixColumns;
		private readonly Lazy<IEnumerable<TablixRowType>> m_tablixRows;

		public TablixBodyType(Context context, ICatalogItem host, XElement definition)
			:base(context, host, definition)
		{
			m_tablixColumns = new Lazy<IEnumerable<TablixColumnType>>(GetTablixColumns);
			m_tablixRows = new Lazy<IEnumerable<TablixRowType>>(GetTablixRows);
		}

		public IEnumerable<TablixColumnType> TablixColumns => m_tablixColumns.Value;
		public IEnumerable<TablixRowType> TablixRows => m_tablixRows.Value;

		private IEnumerable<TablixColumnType> GetTablixColumns()
		{
			// Both the container name and the item name carry DefinitionNamespace. Each matched
			// item becomes a TablixColumnType that shares this object's Context and host.
			return Definition.ElementModelsSafe(DefinitionNamespace + "TablixColumns", DefinitionNamespace + "TablixColumn", x=> new TablixColumnType(Context, Host, x));
		}

		private IEnumerable<TablixRowType> GetTablixRows()
		{
			return Definition.ElementModelsSafe(DefinitionNamespace + "TablixRows", DefinitionNamespace + "TablixRow", x=> new TablixRowType(Context, Host, x));
		}
	}
}
