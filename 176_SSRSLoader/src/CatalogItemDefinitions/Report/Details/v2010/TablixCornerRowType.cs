/*
 * Links a corner row to its TablixCornerCell child, the lowest step of the chain TablixCornerType,
 * TablixCornerRowsType, TablixCornerRowType, TablixCornerCellType. The cell model is created on
 * first access and then cached.
 */
using System;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2010
{
    public class TablixCornerRowType : XmlDefinitionBase
	{
		private readonly Lazy<TablixCornerCellType> m_tablixCornerCell;

		public TablixCornerRowType(Context context, ICatalogItem host, XElement definition)
			:base(context, host, definition)
		{
			m_tablixCornerCell = new Lazy<TablixCornerCellType>(GetTablixCornerCell);
		}

		public TablixCornerCellType TablixCornerCell => m_tablixCornerCell.Value;
		private TablixCornerCellType GetTablixCornerCell()
		{
			var definition = Definition.ElementSafe(DefinitionNamespace + "TablixCornerCell");
			return new TablixCornerCellType(Context, Host, definition);
		}
	}
}
