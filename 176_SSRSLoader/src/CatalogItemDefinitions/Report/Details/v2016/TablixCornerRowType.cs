/*
 * Exposes a single corner cell wrapper, built lazily from the TablixCornerCell child with this
 * object's Context and Host.
 */
using System;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2016
{
    public class TablixCornerRowType : XmlDefinitionBase
    {
        #region Members

        private readonly Lazy<TablixCornerCellType> m_tablixCornerCell;

        #endregion Members

        #region Constructor


        public TablixCornerRowType(Context context, ICatalogItem host, XElement definition)
            : base(context, host, definition)
        {
            m_tablixCornerCell = new Lazy<TablixCornerCellType>(GetTablixCornerCell);
        }

        #endregion Constructor
        #region Properties

        public TablixCornerCellType TablixCornerCell => m_tablixCornerCell.Value;

        #endregion Properties

        #region Get Methods

        private TablixCornerCellType GetTablixCornerCell()
        {
            // Element picks only the first TablixCornerCell child, so a row holding several corner
            // cells yields just the first one here. It yields null when there is none.
            var xmlElement = Definition.Element(DefinitionNamespace + nameof(TablixCornerCell));
            return new TablixCornerCellType(Context, Host, xmlElement);
        }

        #endregion  Get Methods
    }
}
