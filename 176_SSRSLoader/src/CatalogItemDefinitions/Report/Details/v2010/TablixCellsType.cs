/*
 * Wraps the TablixCell child of this element as a TablixCellType, created on the first read of
 * TablixCell and then cached, with the same Context and host passed down.
 */
using System;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2010
{
    public class TablixCellsType : XmlDefinitionBase
	{
		private readonly Lazy<TablixCellType> m_tablixCell;

		public TablixCellsType(Context context, ICatalogItem host, XElement definition)
			:base(context, host, definition)
		{
			m_tablixCell = new Lazy<TablixCellType>(GetTablixCell);
		}

		public TablixCellType TablixCell => m_tablixCell.Value;

		private TablixCellType GetTablixCell()
		{
			// ElementSafe returns one element, which becomes the one TablixCellType this object
			// exposes.
			var definition = Definition.ElementSafe(DefinitionNamespace + "TablixCell");
			return new TablixCellType(Context, Host, definition);
		}
	}
}
