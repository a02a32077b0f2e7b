/*
 * Wraps one XML element and exposes a single TablixCornerCell child as a lazily built
 * TablixCornerCellType. The child shares Context and Host and is cached after the first read. It
 * is one link in the chain TablixCornerType → TablixCornerRowsType → TablixCornerRowType →
 * TablixCornerCellType.
 */
using System;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.CatalogItems.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2008
{
    public class TablixCornerRowType : XmlDefinitionBase
    {
        public TablixCornerRowType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
        {
            m_tablixCornerCell = new Lazy<TablixCornerCellType>(GetTablixCornerCell);
        }

        private readonly Lazy<TablixCornerCellType> m_tablixCornerCell;

        private TablixCornerCellType GetTablixCornerCell()
        {
            var x = Definition.ElementSafe(DefinitionNamespace + "TablixCornerCell");
            return new TablixCornerCellType(Context, Host, x);
        }

        public TablixCornerCellType TablixCornerCell {
            get { return m_tablixCornerCell.Value; }
        }
    }
}
