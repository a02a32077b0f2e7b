/*
 * Models one tablix row. Height is read as a raw string on every access, and the TablixCells child
 * is wrapped in a TablixCellsType once, on first access, and then reused.
 */
using System;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2010
{
    public class TablixRowType : XmlDefinitionBase
    {
        private readonly Lazy<TablixCellsType> m_tablixCells;

        public TablixRowType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
        {
            m_tablixCells = new Lazy<TablixCellsType>(GetTablixCells);
        }

        public string Height => Definition.ElementValueRawSafe(DefinitionNamespace + "Height");

        public TablixCellsType TablixCells => m_tablixCells.Value;

        private TablixCellsType GetTablixCells()
        {
            // TablixCells is treated as a single container element; handling of the individual
            // cells is left to TablixCellsType.
            var element = Definition.ElementSafe(DefinitionNamespace + "TablixCells");

            return new TablixCellsType(Context, Host, element);
        }
    }
}
