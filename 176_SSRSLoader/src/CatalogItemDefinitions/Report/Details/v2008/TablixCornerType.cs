/*
 * Wraps one XML element and exposes its TablixCornerRows child as a TablixCornerRowsType built on
 * first read and then cached. Because each level of the corner chain is lazy, reading a cell's
 * CellContents creates one object per level on the way down, and later reads reuse them.
 */
using System;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.CatalogItems.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2008
{
    public class TablixCornerType : XmlDefinitionBase
    {
        public TablixCornerType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
        {
            m_tablixCornerRows = new Lazy<TablixCornerRowsType>(GetTablixCornerRows);
        }

        private readonly Lazy<TablixCornerRowsType> m_tablixCornerRows;

        private TablixCornerRowsType GetTablixCornerRows()
        {
            var x = Definition.ElementSafe(DefinitionNamespace + "TablixCornerRows");
            return new TablixCornerRowsType(Context, Host, x);
        }

        public TablixCornerRowsType TablixCornerRows {
            get { return m_tablixCornerRows.Value; }
        }
    }
}
