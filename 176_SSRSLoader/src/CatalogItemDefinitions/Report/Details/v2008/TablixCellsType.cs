/*
 * Wraps one XML element and exposes a single TablixCell child through ElementSafe, not a sequence.
 * It is built lazily on first read, cached, and handed this instance's Context and Host. With
 * several TablixCell children, which one is used depends on ElementSafe.
 */
using System;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.CatalogItems.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2008
{
    public class TablixCellsType : XmlDefinitionBase
    {
        public TablixCellsType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
        {
            m_tablixCell = new Lazy<TablixCellType>(GetTablixCell);
        }

        private readonly Lazy<TablixCellType> m_tablixCell;

        private TablixCellType GetTablixCell()
        {
            var x = Definition.ElementSafe(DefinitionNamespace + "TablixCell");
            return new TablixCellType(Context, Host, x);
        }

        public TablixCellType TablixCell {
            get { return m_tablixCell.Value; }
        }
    }
}
