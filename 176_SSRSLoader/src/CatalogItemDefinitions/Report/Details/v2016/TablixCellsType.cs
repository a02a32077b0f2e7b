/*
 * Gives access to a cell wrapper built lazily from a TablixCell child of the element, sharing this
 * object's Context and Host.
 */
using System;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2016
{
    public class TablixCellsType : XmlDefinitionBase
    {
        #region Members

        private readonly Lazy<TablixCellType> m_tablixCell;

        #endregion Members

        #region Constructor

        public TablixCellsType(Context context, ICatalogItem host, XElement definition)
            : base(context, host, definition)
        {
            m_tablixCell = new Lazy<TablixCellType>(GetTablixCell);
        }

        #endregion Constructor

        #region Properties

        public TablixCellType TablixCell => m_tablixCell.Value;

        #endregion Properties

        #region Get Methods

        private TablixCellType GetTablixCell()
        {
            // Element returns only the first TablixCell child, so any further TablixCell siblings
            // cannot be reached through this property. It returns null when there is no such
            // child.
            var xmlElement = Definition.Element(DefinitionNamespace + nameof(TablixCell));
            return new TablixCellType(Context, Host, xmlElement);
        }

        #endregion Get Methods
    }
}
