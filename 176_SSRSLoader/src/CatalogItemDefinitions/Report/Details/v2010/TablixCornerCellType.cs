/*
 * Wraps a tablix corner cell whose only exposed content is the CellContents child. That child
 * becomes a CellContentsType the first time CellContents is read and is reused afterwards.
 */
using System;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2010
{
    public class TablixCornerCellType : XmlDefinitionBase
	{
		private readonly Lazy<CellContentsType> m_cellContents;

		public TablixCornerCellType(Context context, ICatalogItem host, XElement definition)
			:base(context, host, definition)
		{
			m_cellContents = new Lazy<CellContentsType>(GetCellContents);
		}

		public CellContentsType CellContents => m_cellContents.Value;
		private CellContentsType GetCellContents()
		{
			// Looks up CellContents in the definition namespace and hands this object's Context
			// and host to the new model.
			var definition = Definition.ElementSafe(DefinitionNamespace + "CellContents");
			return new CellContentsType(Context, Host, definition);
		}
	}
}
