/*
 * Writes the documentation section for one full-text index into a DocumentGenerator: a bookmarked
 * header naming the index and its parent, its description, a property table, a column table,
 * extended properties and its SQL script. The index has to be assigned through the write-only
 * Index property before Generate runs, because every step reads that field. Both tables are
 * declared as TableDescription column lists whose cells come from DelegateHelper callbacks and are
 * then rendered by TableGenerator. The columns for statistical semantics and search property lists
 * are added only when the database reports SQL 2012 compatibility.
 */
using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Internal;
using SelsaRen.Common.Documenter.Internal.ColumnGenerators;
using SelsaRen.Common.Documenter.Internal.DataSources;
using SelsaRen.Common.Scripting;
using System.Collections.Generic;
using System.Globalization;

namespace SelsaRen.Common.Documenter.Generators
{
    class FullTextIndexGenerator : ObjectGenerator
    {
        private const int DEFAULT_COLUMN_WIDTH = 30;
        private const int ICON_COLUMN_WIDTH = 18;
        /// <summary>
        /// A double with no second WidthDescription argument, unlike the int widths passed with
        /// true elsewhere in this class.
        /// </summary>
        private const double STATISTICAL_SEMANTICS_COLUMN_WIDTH = 175;
        /// <summary>
        /// Overall width for the index column table, passed with the same true flag as the name
        /// column's width.
        /// </summary>
        private const int TABLE_WIDTH = 95;

        /// <summary>
        /// Stays null until the Index setter runs. Generate dereferences index.Parent directly, so
        /// the setter must be called first.
        /// </summary>
        private SqlFulltextIndex index;

        public FullTextIndexGenerator(IDatabaseContext<IDatabaseDatasource> context)
            : base(context)
        { }

        public SqlFulltextIndex Index
        {
            set { index = value; }
        }

        internal override void Generate(DocumentGenerator generator)
        {
            generator.SetStyle(StyleTypes.Header);
            // The bookmark covers only the header text, so StartBookmark and EndBookmark must stay
            // paired around the Write and WriteLine calls.
            generator.StartBookmark(Context, index);
            generator.Write("Index: ");
            // For example, a sub-object name ft_idx on a parent named Docs gives the header
            // "Index: ft_idx on Docs". The first part depends on generator.Options through
            // GetSubObjectName.
            generator.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0} on {1}", GeneralHelper.GetSubObjectName(index, generator.Options), index.Parent.Name));
            generator.EndBookmark();
            ObjectGenerator.GenerateDescription(generator, index);

            // These calls run in sequence, so their order here is the order of the sections in the
            // output.
            GenerateIndexProperties(generator);
            GenerateIndexColumns(generator);
            GenerateExtendedProperties(generator, index);
            GenerateSqlScript(generator, index);

            _ = index.Parent;
        }

        private void GenerateIndexColumns(DocumentGenerator generator)
        {
            TableDescription<IDatabaseContext<IDatabaseDatasource>, SqlFulltextIndexColumn> tableDesc = new TableDescription<IDatabaseContext<IDatabaseDatasource>, SqlFulltextIndexColumn>();
            tableDesc.Header = Resources.INDEX_COLUMNS_TITLE;
            tableDesc.OnEmptyList = Resources.EMPTY_RESULTSET;
            tableDesc.ShowCount = false;
            tableDesc.TableWidth = new WidthDescription(TABLE_WIDTH, true);
            tableDesc.Columns.Add(new TableColumnDataGenerator<SqlFulltextIndexColumn>(new TableColumnDataGenerator<IDatabaseContext<IDatabaseDatasource>, SqlFulltextIndexColumn>.GetStringDataSimple(DelegateHelper.GetSortNameIndexColumn),
                 Resources.NAME_COLUMN_CAPTION, new WidthDescription(DEFAULT_COLUMN_WIDTH, true)));

            // On databases that are not SQL 2012 compatible, the table keeps only the name column.
            if (this.Context.Database.IsSql2012Compatible)
            {
                tableDesc.Columns.Add(new TableColumnYesNoGenerator<SqlFulltextIndexColumn>(new TableColumnYesNoGenerator<IDatabaseContext<IDatabaseDatasource>, SqlFulltextIndexColumn>.GetBooleanValue(DelegateHelper.GetIsStatisticalSemantics),
                 Resources.STATISTICAL_SEMANTICS_CAPTION, StyleTypes.VerticalMiddle, new WidthDescription(STATISTICAL_SEMANTICS_COLUMN_WIDTH)));
            }

            // Null entries in index.Columns are dropped here so the row delegates never receive
            // null. If none remain, an empty list is passed on, and TableGenerator gets the
            // OnEmptyList setting along with it.
            List<SqlFulltextIndexColumn> list = new List<SqlFulltextIndexColumn>();
            foreach (SqlFulltextIndexColumn item in this.index.Columns)
            {
                if (item != null)
                {
                    list.Add(item);
                }
            }

            TableGenerator<IDatabaseContext<IDatabaseDatasource>, SqlFulltextIndexColumn>.GenerateTable(generator, Context, list, tableDesc);
        }

        /// <summary>
        /// Builds a property table for the index itself. Each column added below becomes one
        /// property, shown in the order it is added, and each value is read from the index by its
        /// DelegateHelper callback.
        /// </summary>
        private void GenerateIndexProperties(DocumentGenerator generator)
        {
            generator.SetStyle(StyleTypes.SecondaryHeader);
            generator.WriteLine("Index properties");

            TableDescription<IDatabaseContext<IDatabaseDatasource>, SqlSubObject> tableDesc =
                new TableDescription<IDatabaseContext<IDatabaseDatasource>, SqlSubObject>
                {
                    ShowCount = false
                };

            // Columns given no WidthDescription, such as this one, are left to TableGenerator to
            // size.
            tableDesc.Columns.Add(new TableColumnDataGenerator<SqlSubObject>(
                new TableColumnDataGenerator<IDatabaseContext<IDatabaseDatasource>, SqlSubObject>.GetStringDataSimple(DelegateHelper.GetIndexId),
                Resources.COLUMN_ID));
            tableDesc.Columns.Add(new TableColumnYesNoGenerator<SqlSubObject>(
                new TableColumnYesNoGenerator<IDatabaseContext<IDatabaseDatasource>, SqlSubObject>.GetBooleanValue(DelegateHelper.GetIsFullTextIndex),
                "Fulltext index"));
            tableDesc.Columns.Add(new TableColumnDataGenerator<SqlSubObject>(
                new TableColumnDataGenerator<IDatabaseContext<IDatabaseDatasource>, SqlSubObject>.GetStringDataSimple(DelegateHelper.GetFullTextIndexChangeTracking),
                "Change tracking", new WidthDescription(130)));
            tableDesc.Columns.Add(new TableColumnLinkGenerator<SqlSubObject>(
                new TableColumnLinkGenerator<SqlSubObject>.GetLinkedObject(DelegateHelper.GetFulltextCatalogByIndex),
                "Fulltext catalog", new WidthDescription(130)));
            tableDesc.Columns.Add(new TableColumnYesNoGenerator<SqlSubObject>(
                new TableColumnYesNoGenerator<IDatabaseContext<IDatabaseDatasource>, SqlSubObject>.GetBooleanValue(DelegateHelper.GetFulltextIndexActive),
                "Active fulltext index", new WidthDescription(160)));
            tableDesc.Columns.Add(new TableColumnYesNoGenerator<SqlSubObject>(
                new TableColumnYesNoGenerator<IDatabaseContext<IDatabaseDatasource>, SqlSubObject>.GetBooleanValue(DelegateHelper.GetFulltextIndexEnabled),
                "Fulltext index enabled", new WidthDescription(170)));
            tableDesc.Columns.Add(new TableColumnLinkSubObjGenerator<SqlSubObject>(
                new TableColumnLinkSubObjGenerator<SqlSubObject>.GetLinkedSubObject(DelegateHelper.GetFulltextIndexKey),
                "Fulltext index key", new WidthDescription(35, true)));
            tableDesc.Columns.Add(new TableColumnDataGenerator<SqlSubObject>(
                new TableColumnDataGenerator<IDatabaseContext<IDatabaseDatasource>, SqlSubObject>.GetStringData(DelegateHelper.GetIndexSize),
                "Size, KB"));
            tableDesc.Columns.Add(new TableColumnDataGenerator<SqlSubObject>(
                new TableColumnDataGenerator<IDatabaseContext<IDatabaseDatasource>, SqlSubObject>.GetStringDataSimple(DelegateHelper.GetStopListName),
                "Stoplist name"));
            tableDesc.Columns.Add(new TableColumnDataGenerator<SqlSubObject>(
                new TableColumnDataGenerator<IDatabaseContext<IDatabaseDatasource>, SqlSubObject>.GetStringDataSimple(DelegateHelper.GetStopListOption),
                "Stoplist option"));

            if (this.Context.Database.IsSql2012Compatible)
            {
                Sql2012FulltextIndex sql2012index = this.index as Sql2012FulltextIndex;
                // The cast fails for indexes that are not Sql2012FulltextIndex instances, and
                // those get no search property list column. An id of -1 also hides the column,
                // while an id of 0 shows it.
                if (sql2012index != null && sql2012index.SearchPropertyListId >= 0)
                {
                    tableDesc.Columns.Add(new TableColumnLinkGenerator<SqlSubObject>(
                        new TableColumnLinkGenerator<SqlSubObject>.GetLinkedObject(DelegateHelper.GetFulltextIndexSearchPropertyList),
                        "Search property list"));
                }
            }

            // The index itself is passed as the single SqlSubObject whose properties fill the
            // table.
            TableGenerator<IDatabaseContext<IDatabaseDatasource>, SqlSubObject>.GeneratePropertyTable(generator, Context, index, tableDesc);
        }
    }
}
