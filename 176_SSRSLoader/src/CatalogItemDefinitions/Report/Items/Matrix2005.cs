/*
 * Exposes one matrix report item as typed, read-only properties over its XML element, using the
 * v2005 detail types. Scalar settings such as DataSetName, KeepTogether or GroupsBeforeRowHeaders
 * are read from Definition through the SSRSLoader extension helpers on every property access. The
 * five child collections (filters, column and row groupings, matrix rows and columns) are each
 * built once, on first access, through a Lazy field and then cached. Each collection builder walks
 * a container element and its repeated entries and wraps every entry in a v2005 detail type that
 * shares this item's Context and Host.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Report.Details.v2005;
using SSRSLoader.CatalogItemDefinitions.Report.Items.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItemDefinitions.Report.Items;
using SSRSLoader.Interfaces.CatalogItemDefinitions.Report.Items.Base;
using SSRSLoader.Interfaces.CatalogItems.Base;
using ColumnGroupingType = SSRSLoader.CatalogItemDefinitions.Report.Details.v2005.ColumnGroupingType;
using MatrixColumnType = SSRSLoader.CatalogItemDefinitions.Report.Details.v2005.MatrixColumnType;
using MatrixRowType = SSRSLoader.CatalogItemDefinitions.Report.Details.v2005.MatrixRowType;
using RowGroupingType = SSRSLoader.CatalogItemDefinitions.Report.Details.v2005.RowGroupingType;

namespace SSRSLoader.CatalogItemDefinitions.Report.Items
{
    public class Matrix2005 : Item2005Base, IMatrix
    {
        private readonly Lazy<IEnumerable<ColumnGroupingType>> m_columnGroupings;
        private readonly Lazy<IEnumerable<FilterType>> m_filters;
        private readonly Lazy<IEnumerable<MatrixColumnType>> m_matrixColumns;
        private readonly Lazy<IEnumerable<MatrixRowType>> m_matrixRows;
        private readonly Lazy<IEnumerable<RowGroupingType>> m_rowGroupings;

        public Matrix2005(Context context, ICatalogItem host, XElement definition, IItem parent)
            : base(context, host, definition, parent)
        {
            // The Lazy wrappers only store the builder methods here, so no child elements are read
            // until a collection property is first used. With the default Lazy mode, concurrent
            // first reads still run each builder once.
            m_filters = new Lazy<IEnumerable<FilterType>>(GetFilters);
            m_columnGroupings = new Lazy<IEnumerable<ColumnGroupingType>>(GetColumnGroupings);
            m_rowGroupings = new Lazy<IEnumerable<RowGroupingType>>(GetRowGroupings);
            m_matrixRows = new Lazy<IEnumerable<MatrixRowType>>(GetMatrixRows);
            m_matrixColumns = new Lazy<IEnumerable<MatrixColumnType>>(GetMatrixColumns);
        }

        /// <summary>
        /// Unlike the collections, string and flag properties are not cached: each read looks the
        /// element up again, so later changes to the Definition tree show through here.
        /// </summary>
        public string CellDataElementName => Definition
            .ElementValueRawSafe(DefinitionNamespace + "CellDataElementName");

        public string CellDataElementOutput => Definition
            .ElementValueRawSafe(DefinitionNamespace + "CellDataElementOutput");

        public IEnumerable<ColumnGroupingType> ColumnGroupings => m_columnGroupings.Value;

        public string DataSetName => Definition
            .ElementValueRawSafe(DefinitionNamespace + "DataSetName");

        public IEnumerable<FilterType> Filters => m_filters.Value;

        /// <summary>
        /// This is the only reader here given an explicit third argument, 0. The parser is
        /// int.Parse, so element text "2" yields 2.
        /// </summary>
        public int GroupsBeforeRowHeaders => Definition
            .ElementValueSafe(DefinitionNamespace + "GroupsBeforeRowHeaders", int.Parse, 0);

        /// <summary>
        /// bool.Parse accepts "true" or "false" in any letter case, with surrounding whitespace,
        /// and throws FormatException for other text such as "1".
        /// </summary>
        public bool KeepTogether => Definition
            .ElementValueSafe(DefinitionNamespace + "KeepTogether", bool.Parse);

        public string LayoutDirection => Definition
            .ElementValueRawSafe(DefinitionNamespace + "LayoutDirection");

        public string LinkToChild => Definition
            .ElementValueRawSafe(DefinitionNamespace + "LinkToChild");

        public IEnumerable<MatrixColumnType> MatrixColumns => m_matrixColumns.Value;

        public IEnumerable<MatrixRowType> MatrixRows => m_matrixRows.Value;

        public string NoRows => Definition
            .ElementValueRawSafe(DefinitionNamespace + "NoRows");

        public bool PageBreakAtEnd => Definition
            .ElementValueSafe(DefinitionNamespace + "PageBreakAtEnd", bool.Parse);

        public bool PageBreakAtStart => Definition
            .ElementValueSafe(DefinitionNamespace + "PageBreakAtStart", bool.Parse);

        public IEnumerable<RowGroupingType> RowGroupings => m_rowGroupings.Value;

        /// <summary>
        /// ElementModelsSafe receives the container name, the name of each repeated entry, and a
        /// factory. Here the factory turns every entry into a ColumnGroupingType bound to this
        /// item's Context and Host.
        /// </summary>
        private IEnumerable<ColumnGroupingType> GetColumnGroupings()
            => Definition
                .ElementModelsSafe(
                    DefinitionNamespace + "ColumnGroupings",
                    DefinitionNamespace + "ColumnGrouping",
                    x => new ColumnGroupingType(Context, Host, x));

        private IEnumerable<FilterType> GetFilters()
            => Definition
                .ElementModelsSafe(
                    DefinitionNamespace + "Filters",
                    DefinitionNamespace + "Filter",
                    x => new FilterType(Context, Host, x));

        private IEnumerable<MatrixColumnType> GetMatrixColumns()
            => Definition
                .ElementModelsSafe(
                    DefinitionNamespace + "MatrixColumns",
                    DefinitionNamespace + "MatrixColumn",
                    x => new MatrixColumnType(Context, Host, x));

        private IEnumerable<MatrixRowType> GetMatrixRows()
            => Definition
                .ElementModelsSafe(
                    DefinitionNamespace + "MatrixRows",
                    DefinitionNamespace + "MatrixRow",
                    x => new MatrixRowType(Context, Host, x));

        /// <summary>
        /// Follows the same pattern as the other builders. The result is stored by m_rowGroupings,
        /// so RowGroupings returns that same stored object on every call.
        /// </summary>
        private IEnumerable<RowGroupingType> GetRowGroupings()
            => Definition
                .ElementModelsSafe(
                    DefinitionNamespace + "RowGroupings",
                    DefinitionNamespace + "RowGrouping",
                    x => new RowGroupingType(Context, Host, x));
    }
}
