/*
 * Middle step of the tablix corner chain. It exposes the TablixCornerRow child as a
 * TablixCornerRowType, created on first read and cached, with Context and host passed through
 * unchanged.
 */
using System;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2010
{
    public class TablixCornerRowsType : XmlDefinitionBase
	{
		private readonly Lazy<TablixCornerRowType> m_tablixCornerRow;

		public TablixCornerRowsType(Context context, ICatalogItem host, XElement definition)
			:base(context, host, definition)
		{
			m_tablixCornerRow = new Lazy<TablixCornerRowType>(GetTablixCornerRow);
		}

		public TablixCornerRowType TablixCornerRow => m_tablixCornerRow.Value;
		private TablixCornerRowType GetTablixCornerRow()
		{
			// Each step repeats the same lookup-then-wrap pattern with the next element name.
			var definition = Definition.ElementSafe(DefinitionNamespace + "TablixCornerRow");
			return new TablixCornerRowType(Context, Host, definition);
		}
	}
}
