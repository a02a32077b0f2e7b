/*
 * Top of the tablix corner chain. Reading TablixCornerRows builds a TablixCornerRowsType from that
 * child, and each lower step is built in turn only when its own property is read.
 */
using System;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2010
{
    public class TablixCornerType : XmlDefinitionBase
	{
		private readonly Lazy<TablixCornerRowsType> m_tablixCornerRows;

		public TablixCornerType(Context context, ICatalogItem host, XElement definition)
			:base(context, host, definition)
		{
			m_tablixCornerRows = new Lazy<TablixCornerRowsType>(GetTablixCornerRows);
		}

		public TablixCornerRowsType TablixCornerRows => m_tablixCornerRows.Value;
		private TablixCornerRowsType GetTablixCornerRows()
		{
			// The factory runs once per TablixCornerType, and later reads get the cached instance.
			var definition = Definition.ElementSafe(DefinitionNamespace + "TablixCornerRows");
			return new TablixCornerRowsType(Context, Host, definition);
		}
	}
}
