/*
 * Wraps one XML element and exposes its CellContents child as a CellContentsType. The child is
 * built on first access through Lazy<T>, then cached, and it carries this instance's Context and
 * Host. This is the lowest level of the corner chain that starts at TablixCornerType.
 */
using System;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.CatalogItems.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2008
{
    public class TablixCornerCellType : XmlDefinitionBase
    {
        public TablixCornerCellType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
        {
            m_cellContents = new Lazy<CellContentsType>(GetCellContents);
        }

        private readonly Lazy<CellContentsType> m_cellContents;

        private CellContentsType GetCellContents()
        {
            var x = Definition.ElementSafe(DefinitionNamespace + "CellContents");
            return new CellContentsType(Context, Host, x);
        }

        public CellContentsType CellContents {
            get { return m_cellContents.Value; }
        }
    }
}
