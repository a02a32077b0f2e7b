/*
 * Wraps one XML element and exposes one TablixCornerRow child, looked up with ElementSafe rather
 * than as a sequence, as a lazily built TablixCornerRowType. The row object is created on first
 * read, cached, and given this instance's Context and Host, and it in turn defers building its own
 * corner cell.
 */
using System;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.CatalogItems.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2008
{
    public class TablixCornerRowsType : XmlDefinitionBase
    {
        public TablixCornerRowsType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
        {
            m_tablixCornerRow = new Lazy<TablixCornerRowType>(GetTablixCornerRow);
        }

        private readonly Lazy<TablixCornerRowType> m_tablixCornerRow;

        private TablixCornerRowType GetTablixCornerRow()
        {
            var x = Definition.ElementSafe(DefinitionNamespace + "TablixCornerRow");
            return new TablixCornerRowType(Context, Host, x);
        }

        public TablixCornerRowType TablixCornerRow {
            get { return m_tablixCornerRow.Value; }
        }
    }
}
