/*
 * Represents one row of a 2005 table: Height is read raw each time, while the cell list and
 * Visibility are wrapped lazily and cached on first use.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2005
{
    public class TableRowType : XmlDefinitionBase
    {
        private readonly Lazy<IEnumerable<TableCellType>> m_tableCells;
        private readonly Lazy<VisibilityType> m_visibility;

        public TableRowType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
        {
            m_visibility = new Lazy<VisibilityType>(GetVisibility);
            m_tableCells = new Lazy<IEnumerable<TableCellType>>(GetTableCells);
        }
        
        public string Height => 
            Definition.ElementValueRawSafe($"{DefinitionNamespace}{nameof(Height)}");

        public IEnumerable<TableCellType> TableCells => m_tableCells.Value;

        public VisibilityType Visibility => m_visibility.Value;

        /// <summary>
        /// Cells come from the TableCell children of the TableCells container, one TableCellType
        /// each, in the order ElementModelsSafe yields them, and all share this row's Context and
        /// Host.
        /// </summary>
        private IEnumerable<TableCellType> GetTableCells()
        {
            return Definition.ElementModelsSafe($"{DefinitionNamespace}TableCells", $"{DefinitionNamespace}TableCell", 
                x => new TableCellType(Context, Host, x));
        }
        /// <summary>
        /// Follows the same pattern as the cell list and is built once by m_visibility.
        /// </summary>
        private VisibilityType GetVisibility()
        {
            var visibility = Definition.ElementSafe($"{DefinitionNamespace}{nameof(Visibility)}");
            return new VisibilityType(Context, Host, visibility);
        }
    }
}
