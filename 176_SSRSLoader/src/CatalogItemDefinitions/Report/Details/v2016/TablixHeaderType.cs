/*
 * Wraps a header element. CellContents is built once, on first access, from the CellContents
 * child, while Size is re-read as a string on every get.
 */
using System;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2016
{
    public class TablixHeaderType : XmlDefinitionBase
    {
        #region Members

        private readonly Lazy<CellContentsType> m_cellContents;

        #endregion Members

        #region Constructor

        public TablixHeaderType(Context context, ICatalogItem host, XElement definition)
            : base(context, host, definition)
        {
            m_cellContents = new Lazy<CellContentsType>(GetCellContents);
        }

        #endregion Constructor

        #region Properties

        public CellContentsType CellContents => m_cellContents.Value;

        /// <summary>
        /// Size is returned as raw text with no unit parsing or conversion.
        /// </summary>
        public string Size => Definition.ElementValueRawSafe(DefinitionNamespace + nameof(Size));
        #endregion Properties

        #region Get Methods

        private CellContentsType GetCellContents()
        {
            // A missing CellContents child makes Element return null, and that null goes straight
            // into the constructor.
            var xmlElement = Definition.Element(DefinitionNamespace + nameof(CellContents));
            return new CellContentsType(Context, Host, xmlElement);
        }

        #endregion Get Methods

    }
}
