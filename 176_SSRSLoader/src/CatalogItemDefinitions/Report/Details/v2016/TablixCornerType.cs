/*
 * Top of the corner chain: corner to corner rows, to corner row, to corner cell, to cell contents.
 * Each level is a lazily built wrapper that shares the same Context and Host.
 */
using System;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2016
{
    public class TablixCornerType : XmlDefinitionBase
    {
        #region Members

        private readonly Lazy<TablixCornerRowsType> m_tablixCornerRows;

        #endregion Members

        #region Constructor

        public TablixCornerType(Context context, ICatalogItem host, XElement definition)
            : base(context, host, definition)
        {
            m_tablixCornerRows = new Lazy<TablixCornerRowsType>(GetTablixCornerRows);
        }

        #endregion Constructor

        #region Properties

        public TablixCornerRowsType TablixCornerRows => m_tablixCornerRows.Value;

        #endregion Properties

        #region Get Methods

        private TablixCornerRowsType GetTablixCornerRows()
        {
            // Element finds the first TablixCornerRows child, or returns null when there is none.
            // Renaming the property would change the element name, because it comes from nameof.
            var xmlElement = Definition.Element(DefinitionNamespace + nameof(TablixCornerRows));
            return new TablixCornerRowsType(Context, Host, xmlElement);
        }

        #endregion Get Methods
    }
}
