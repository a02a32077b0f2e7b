/*
 * Writes a bookmarked summary table of database tables into the document and, when built from the
 * context alone, follows it with optional statistics and a full section for each table. The
 * constructor chosen fixes the object list, the bookmark suffix and whether per-table output is
 * written. Generate then builds the column layout, sorts the list by name and renders it through
 * TableGenerator.GenerateTable. When full output is on, it walks the returned collection with one
 * reused TableGenerator.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Internal;
using SelsaRen.Common.Documenter.Internal.ColumnGenerators;
using SelsaRen.Common.Documenter.Internal.DataSources;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Documenter.Generators
{
    internal class TablesGenerator : ObjectsGenerator
    {
        /// <summary>
        /// True only from the context-only constructor; it gates statistics, progress setup and the
        /// per-table sections that follow the summary.
        /// </summary>
        private readonly bool generateContents;
        /// <summary>
        /// Passed to StartBookmark together with the context to form the bookmark placed on the
        /// list header.
        /// </summary>
        private readonly string linkSuffix;
        /// <summary>
        /// Sorted in place by Generate, so the caller's list or the database's table collection is
        /// reordered as a side effect.
        /// </summary>
        private readonly List<SqlObject> objectList;

        /// <summary>
        /// Covers every table in the database, bookmarks the header with the suffix "Tables" and
        /// writes full per-table sections after the summary.
        /// </summary>
        public TablesGenerator(IDatabaseContext<IDatabaseDatasource> context) : base(context)
        {
            objectList = context.Database.Tables;
            linkSuffix = "Tables";
            generateContents = true;
        }

        /// <summary>
        /// Summary-only variant: the caller supplies the objects and the bookmark suffix, and no
        /// statistics or per-table sections are written.
        /// </summary>
        public TablesGenerator(IDatabaseContext<IDatabaseDatasource> context, List<SqlObject> objectList,
            string linkSuffix) : base(context)
        {
            this.objectList = objectList;
            this.linkSuffix = linkSuffix;
            generateContents = false;
        }

        internal override void Generate(DocumentGenerator generator)
        {
            // Console progress lines are written only in batch mode; the document output does not
            // depend on this check.
            if (ConsoleHelper.IsBatchMode)
                ConsoleHelper.WriteVerboseLn(string.Format(Resources.DocumentingTables, Database.Name));
            generator.SetStyle(StyleTypes.Header);
            generator.StartBookmark(Context, linkSuffix);
            generator.WriteLine("List of tables");
            generator.EndBookmark();

            TableDescription<IDatabaseContext<IDatabaseDatasource>, SqlObject> tableDescription =
                new TableDescription<IDatabaseContext<IDatabaseDatasource>, SqlObject>();
            tableDescription.Header = "Tables";
            tableDescription.TableWidth = new WidthDescription(95, true);
            tableDescription.ObjectNameForCounter = "table(s)";
            tableDescription.OnEmptyList = "No tables exist";

            tableDescription.Columns.Add(new TableColumnObjectNameGenerator("Name", new WidthDescription(200), false));
            tableDescription.Columns.Add(new TableColumnOwnerGenerator(Database, new WidthDescription(110)));
            tableDescription.Columns.Add(new TableColumnDescriptionGenerator("Description",
                new WidthDescription(250)));

            // Data size, index size and creation date columns are added only when the
            // performance-intensive extra attributes option is on. The Columns and Rows columns
            // below are added in every case.
            if (generator.Options.DbOptions.PerfomanceIntensive.ExtraAttributes)
            {
                tableDescription.Columns.Add(new TableColumnDataGenerator<SqlObject>(
                    new TableColumnDataGenerator<IDatabaseContext<IDatabaseDatasource>, SqlObject>
                        .GetStringData(DelegateHelper.GetTableDataSize), "Data size KB", new WidthDescription(75)));
                tableDescription.Columns.Add(new TableColumnDataGenerator<SqlObject>(
                    new TableColumnDataGenerator<IDatabaseContext<IDatabaseDatasource>, SqlObject>
                        .GetStringData(DelegateHelper.GetTableIndexSize), "Index size KB", new WidthDescription(75)));
                tableDescription.Columns.Add(new TableColumnCreationDateGenerator("Creation date",
                    new WidthDescription(65)));
            }

            tableDescription.Columns.Add(new TableColumnDataGenerator<SqlObject>(
                new TableColumnDataGenerator<IDatabaseContext<IDatabaseDatasource>, SqlObject>
                    .GetStringDataSimple(DelegateHelper.GetTableColumnsCount), "Columns", new WidthDescription(70)));

            tableDescription.Columns.Add(new TableColumnDataGenerator<SqlObject>(
                new TableColumnDataGenerator<IDatabaseContext<IDatabaseDatasource>, SqlObject>
                    .GetStringData(DelegateHelper.GetTableRowsCount), "Rows", new WidthDescription(50)));

            // string.CompareTo compares with the current culture, and every Name must be non-null
            // or the comparison throws.
            objectList.Sort(delegate(SqlObject a, SqlObject b) { return a.Name.CompareTo(b.Name); });
            var tables = TableGenerator<IDatabaseContext<IDatabaseDatasource>, SqlObject>.GenerateTable(generator,
                Context, objectList, tableDescription);
            if (generateContents)
            {
                if (generator.Options.DbOptions.TableOptions.StatisticalDataAnalysis)
                    new TableStatisticsGenerator(Context, tables).Generate(generator);
                // The progress maximum is sized from the count of returned tables before any
                // per-table section is written.
                generator.SetPartialProgressMax(GeneralHelper.GetCountProgressStepForCollection(generator.Options,
                    tables.Count, ObjectType.Table));
                // One generator is reused, and its Table is reassigned before each Generate call.
                TableGenerator tableGenerator = new TableGenerator(Context);
                // foreach casts each returned element to SqlTable, so any entry of another type
                // raises InvalidCastException.
                foreach (SqlTable table in tables)
                {
                    if (ConsoleHelper.IsBatchMode)
                        ConsoleHelper.WriteVerboseLn(string.Format(Resources.Documenting, table.Owner, table.Name));
                    tableGenerator.Table = table;
                    tableGenerator.Generate(generator);
                }
            }
        }
    }
}
