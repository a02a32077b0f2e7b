/*
 * Models a single tablix cell. Its data element name and output setting are raw text read on every
 * access, and its CellContents child is wrapped once, on first read, as a CellContentsType.
 */
using System;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2010
{
    public class TablixCellType : XmlDefinitionBase
	{
		private readonly Lazy<CellContentsType> m_cellContents;

		public TablixCellType(Context context, ICatalogItem host, XElement definition)
			:base(context, host, definition)
		{
			// Only the factory is stored here; the CellContents element is not looked up until the
			// CellContents property is first read.
			m_cellContents = new Lazy<CellContentsType>(GetCellContents);
		}

		public CellContentsType CellContents => m_cellContents.Value;
		public string DataElementName => Definition.ElementValueRawSafe(DefinitionNamespace + "DataElementName");
		public string DataElementOutput => Definition.ElementValueRawSafe(DefinitionNamespace + "DataElementOutput");

		private CellContentsType GetCellContents()
		{
			var definition = Definition.ElementSafe(DefinitionNamespace + "CellContents");
			return new CellContentsType(Context, Host, definition);
		}
	}
}
