/*
 * Wraps one XML element and exposes two sequences: TablixColumns and TablixRows. Each is built
 * lazily from a wrapper element and its item elements, producing one typed model per item, and the
 * sequence object is cached after the first read. All created items share this instance's Context
 * and Host.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.CatalogItems.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2008
{
    public class TablixBodyType : XmlDefinitionBase
    {
        public TablixBodyType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
        {
            m_tablixColumns = new Lazy<IEnumerable<TablixColumnType>>(GetTablixColumns);
            m_tablixRows = new Lazy<IEnumerable<TablixRowType>>(GetTablixRows);
        }

        private readonly Lazy<IEnumerable<TablixColumnType>> m_tablixColumns;

        /// <summary>
        /// Hands ElementModelsSafe the wrapper name, the item name and a factory lambda. Each
        /// matched item becomes a TablixColumnType carrying the shared Context and Host.
        /// </summary>
        private IEnumerable<TablixColumnType> GetTablixColumns()
        {
            return Definition.ElementModelsSafe(DefinitionNamespace + "TablixColumns", DefinitionNamespace + "TablixColumn", x => new TablixColumnType(Context, Host, x));
        }

        public IEnumerable<TablixColumnType> TablixColumns {
            get { return m_tablixColumns.Value; }
        }

        private readonly Lazy<IEnumerable<TablixRowType>> m_tablixRows;

        /// <summary>
        /// Same pattern as GetTablixColumns, but for TablixRows and TablixRow elements. The two
        /// sequences are independent, and reading one does not build the other.
        /// </summary>
        private IEnumerable<TablixRowType> GetTablixRows()
        {
            return Definition.ElementModelsSafe(DefinitionNamespace + "TablixRows", DefinitionNamespace + "TablixRow", x => new TablixRowType(Context, Host, x));
        }

        public IEnumerable<TablixRowType> TablixRows {
            get { return m_tablixRows.Value; }
        }
    }
}
