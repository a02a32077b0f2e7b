/*
 * Wraps one cell element. CellContents is built once, on first access, from the CellContents
 * child. The two DataElement properties are read as strings on every get.
 */
using System;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2016
{
    public class TablixCellType : XmlDefinitionBase
    {
        #region Members

        private readonly Lazy<CellContentsType> m_cellContents;

        #endregion Members

        #region Constructor

        public TablixCellType(Context context, ICatalogItem host, XElement definition)
            : base(context, host, definition)
        {
            m_cellContents = new Lazy<CellContentsType>(GetCellContents);
        }

        #endregion Constructor

        #region Properties

        public CellContentsType CellContents => m_cellContents.Value;

        /// <summary>
        /// nameof ties the element name to the property name, so renaming DataElementName would
        /// change which element is read.
        /// </summary>
        public string DataElementName => Definition.ElementValueRawSafe(DefinitionNamespace + nameof(DataElementName));

        public string DataElementOutput => Definition.ElementValueRawSafe(DefinitionNamespace + nameof(DataElementOutput));

        #endregion Properties

        #region Get Methods

        private CellContentsType GetCellContents()
        {
            // Element returns null when the cell has no CellContents child, and that null is
            // handed on to the constructor.
            var xmlElement = Definition.Element(DefinitionNamespace + nameof(CellContents));
            return new CellContentsType(Context, Host, xmlElement);
        }

        #endregion Get Methods
    }
}
