/*
 * Turns a body element into two sequences: column wrappers built from the TablixColumn children
 * under TablixColumns, and row wrappers built from the TablixRow children under TablixRows. Both
 * sequences are produced lazily on first read and then cached. Each item receives this object's
 * Context and Host.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2016
{
    public class TablixBodyType : XmlDefinitionBase
    {
        #region Members

        /// <summary>
        /// The column and row sequences are independent, so reading one never triggers the lookup
        /// for the other.
        /// </summary>
        private readonly Lazy<IEnumerable<TablixColumnType>> m_tablixColumns;
        private readonly Lazy<IEnumerable<TablixRowType>> m_tablixRows;

        #endregion Members

        #region Constructor

        public TablixBodyType(Context context, ICatalogItem host, XElement definition)
            : base(context, host, definition)
        {
            m_tablixColumns = new Lazy<IEnumerable<TablixColumnType>>(GetTablixColumns);
            m_tablixRows = new Lazy<IEnumerable<TablixRowType>>(GetTablixRows);
        }


        #endregion Constructor

        #region Properties

        public IEnumerable<TablixColumnType> TablixColumns => m_tablixColumns.Value;
        public IEnumerable<TablixRowType> TablixRows => m_tablixRows.Value;

        #endregion Properties

        #region Get Methods

        private IEnumerable<TablixColumnType> GetTablixColumns()
        {
            // The first argument names the wrapper element and the second names the repeated
            // child. The factory turns each element it is given into a TablixColumnType.
            return Definition.ElementModelsSafe(DefinitionNamespace + "TablixColumns", DefinitionNamespace + "TablixColumn", x =>
            new TablixColumnType(Context, Host, x));
        }

        private IEnumerable<TablixRowType> GetTablixRows()
        {
            // Mirrors GetTablixColumns, with TablixRows as the wrapper and TablixRow as the item.
            return Definition.ElementModelsSafe(DefinitionNamespace + "TablixRows", DefinitionNamespace + "TablixRow", x =>
            new TablixRowType(Context, Host, x));
        }
        #endregion Get Methods
    }
}
