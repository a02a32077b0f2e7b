/*
 * Wraps a corner cell element and exposes the CellContents child as a wrapper. The wrapper is
 * built once, on first access, with the shared Context and Host.
 */
using System;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2016
{
    public class TablixCornerCellType : XmlDefinitionBase
    {
        #region Members

        private readonly Lazy<CellContentsType> m_cellContents;

        #endregion Members

        #region Constructor

        public TablixCornerCellType(Context context, ICatalogItem host, XElement definition)
            : base(context, host, definition)
        {
            m_cellContents = new Lazy<CellContentsType>(GetCellContents);
        }

        #endregion Constructor

        #region Properties

        public CellContentsType CellContents => m_cellContents.Value;

        #endregion Properties

        #region Get Methods

        private CellContentsType GetCellContents()
        {
            // Element returns the first CellContents child, or null when there is none. The result
            // is passed into the constructor unchanged.
            var xmlElement = Definition.Element(DefinitionNamespace + nameof(CellContents));
            return new CellContentsType(Context, Host, xmlElement);
        }

        #endregion Get Methods
    }
}
