/*
 * Wraps a row element. Height is re-read as a string on every get, and TablixCells is a wrapper
 * built once, on first access, with the shared Context and Host.
 */
using System;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2016
{
    public class TablixRowType : XmlDefinitionBase
    {
        #region Members

        private readonly Lazy<TablixCellsType> m_tablixCells;

        #endregion Members

        #region Constructor

        public TablixRowType(Context context, ICatalogItem host, XElement definition)
            : base(context, host, definition)
        {
            m_tablixCells = new Lazy<TablixCellsType>(GetTablixCells);
        }

        #endregion Constructor

        #region Properties

        public string Height => Definition.ElementValueRawSafe(DefinitionNamespace + nameof(Height));

        public TablixCellsType TablixCells => m_tablixCells.Value;
        #endregion Properties

        #region Get Methods

        private TablixCellsType GetTablixCells()
        {
            // Element returns the first TablixCells child, or null when the row has none. That
            // value is passed straight into the constructor.
            var xmlElement = Definition.Element(DefinitionNamespace + nameof(TablixCells));
            return new TablixCellsType(Context, Host, xmlElement);
        }
        #endregion Get Methods
    }
}
