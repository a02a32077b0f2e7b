/*
 * Models a tablix header. Size comes back as raw element text read on each access, and
 * CellContents is wrapped as a CellContentsType once, on first read, then cached.
 */
using System;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2010
{
    public class TablixHeaderType : XmlDefinitionBase
	{
		private readonly Lazy<CellContentsType> m_cellContents;

		public TablixHeaderType(Context context, ICatalogItem host, XElement definition)
			:base(context, host, definition)
		{
			m_cellContents = new Lazy<CellContentsType>(GetCellContents);
		}

		public CellContentsType CellContents => m_cellContents.Value;
		public string Size => Definition.ElementValueRawSafe(DefinitionNamespace + "Size");

		private CellContentsType GetCellContents()
		{
			// Uses the same CellContents lookup as TablixCellType and TablixCornerCellType, so all
			// three share one content model type.
			var definition = Definition.ElementSafe(DefinitionNamespace + "CellContents");
			return new CellContentsType(Context, Host, definition);
		}
	}
}
