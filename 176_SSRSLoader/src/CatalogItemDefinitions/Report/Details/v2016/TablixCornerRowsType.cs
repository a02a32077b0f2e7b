/*
 * Exposes one corner row wrapper, built lazily from the TablixCornerRow child and sharing this
 * object's Context and Host.
 */
using System;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2016
{
    public class TablixCornerRowsType : XmlDefinitionBase
    {
        #region Members

        private readonly Lazy<TablixCornerRowType> m_tablixCornerRow;

        #endregion Members

        #region Constructor

        public TablixCornerRowsType(Context context, ICatalogItem host, XElement definition)
            : base(context, host, definition)
        {
            m_tablixCornerRow = new Lazy<TablixCornerRowType>(GetTablixCornerRow);
        }

        #endregion Constructor

        #region Properties

        public TablixCornerRowType TablixCornerRow => m_tablixCornerRow.Value;

        #endregion Properties

        #region Get Methods

        private TablixCornerRowType GetTablixCornerRow()
        {
            // Element returns only the first TablixCornerRow child, so any later corner rows are
            // not reachable through this property. It returns null when there are none.
            var xmlElement = Definition.Element(DefinitionNamespace + nameof(TablixCornerRow));
            return new TablixCornerRowType(Context, Host, xmlElement);
        }

        #endregion Get Methods
    }
}
