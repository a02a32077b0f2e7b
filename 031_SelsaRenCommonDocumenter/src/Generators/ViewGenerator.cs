/*
 * Writes the documentation section for a single database view. SetView supplies the view, then
 * Generate emits a bookmarked title followed by a fixed sequence of sections, most of them gated
 * by per-object options looked up through DictKey. Summary material comes first: description,
 * properties, creation options, result set, index and statistics lists, triggers, dependencies,
 * extended properties, table permissions and the SQL script. After that come the detail pages for
 * each index and statistic, and finally column permissions. Tables are rendered by TableGenerator
 * from TableDescription objects built here, while index lists, statistics and permission captions
 * come from the TableViewGenerator base.
 */
#region Using directives

using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Internal;
using SelsaRen.Common.Documenter.Internal.ColumnGenerators;
using SelsaRen.Common.Scripting;
using System;
using System.Collections.Generic;
using SelsaRen.Common.Documenter.Internal.DataSources;

#endregion

namespace SelsaRen.Common.Documenter.Generators
{
    internal class ViewGenerator : TableViewGenerator
    {
        /// <summary>
        /// The view being documented. It is set by SetView and read by every section method, so
        /// SetView has to run before Generate; otherwise DictKey and every section would work with
        /// a null view.
        /// </summary>
        SqlView view;

        public ViewGenerator(IDatabaseContext<IDatabaseDatasource> context)
            : base(context)
        { }

        /// <summary>
        /// Recomputed on every access from the object type, the current view and Context. It is the
        /// key under which each per-view option, such as Indexes or Permissions, is looked up.
        /// </summary>
        internal string DictKey
        {
            get { return DictKeyProvider.GetObjectKey(ObjectType.View, view, Context); }
        }

        public void SetView(SqlView value)
        {
            view = value;
        }

        internal override void Generate(DocumentGenerator generator)
        {
            // Only the title sits inside the bookmark; every later section is written after
            // EndBookmark.
            generator.StartBookmark(Context, view);
            GenerateTitle(generator, view, "View", GeneralHelper.GetFullObjectName(Database, view, generator.Options));
            generator.EndBookmark();

            GenerateDescription(generator, view, generator.Options.DbOptions.DbObjectOptionCollection.IsChecked(DictKey, "ExtendedProperties"));

            GenerateProperties(generator);
            GenerateCreationOptions(generator);
            GenerateResultSet(generator);

            // Fetched outside the Indexes check because the same list is reused later for the
            // per-index detail pages.
            List<SqlSubObject> indexes = DelegateHelper.GetSqlIndexes(view);
            if (generator.Options.DbOptions.DbObjectOptionCollection.IsChecked(DictKey, "Indexes"))
            {
                GenerateIndexList(generator, indexes);
            }

            if (generator.Options.DbOptions.DbObjectOptionCollection.IsChecked(DictKey, "Statistics"))
            {
                GenerateStatisticsList(generator, view.Statistics);
            }

            // Triggers follow the global table option rather than a per-view key, and the section
            // is skipped entirely when the view has none. By contrast, the index and statistics
            // lists are passed on even when they are empty.
            if (generator.Options.DbOptions.TableOptions.Triggers && view.Triggers.Count > 0)
            {
                GenerateTriggerList(generator, GeneralHelper.GetSqlObjects(view.Triggers), true);
            }

            // Advances progress once, between the list sections and the dependency, property,
            // permission and script sections.
            generator.SetPartialProgressInc();

            GenerateDependencies(generator, view);

            GenerateExtendedProperties(generator, view);

            if (generator.Options.DbOptions.DbObjectOptionCollection.IsChecked(DictKey, "Permissions"))
            {
                GenerateTablePermissions(generator, view, this.PermissionDescriptions);
            }

            GenerateSqlScript(generator, view);

            // Detail pages need both flags, so ExplicitIndexes alone produces nothing when Indexes
            // is off.
            if (generator.Options.DbOptions.DbObjectOptionCollection.IsChecked(DictKey, "Indexes") &&
                generator.Options.DbOptions.DbObjectOptionCollection.IsChecked(DictKey, "ExplicitIndexes"))
            {
                var indexGenerator = new IndexGenerator(Context);
                // One IndexGenerator is reused, with Index reassigned before each Generate call.
                // The foreach casts each SqlSubObject in the list to SqlIndex.
                foreach (SqlIndex index in indexes)
                {
                    indexGenerator.Index = index;
                    indexGenerator.Generate(generator);
                }
            }

            if (generator.Options.DbOptions.DbObjectOptionCollection.IsChecked(DictKey, "Statistics") &&
                generator.Options.DbOptions.DbObjectOptionCollection.IsChecked(DictKey, "ExplicitStatistics"))
            {
                GenerateStatisticPages(generator, view.Statistics);
            }

            // Column permissions come last, after every detail page. They use the same Permissions
            // flag as the table permissions written earlier.
            if (generator.Options.DbOptions.DbObjectOptionCollection.IsChecked(DictKey, "Permissions"))
            {
                GenerateColumnPermissions(generator, view);
            }
        }

        /// <summary>
        /// Writes a header and a property table with the view's QUOTED_IDENTIFIER and ANSI_NULLS
        /// settings when OptionsSection is checked. GeneratePropertyTable receives the single view
        /// rather than a list of rows.
        /// </summary>
        void GenerateCreationOptions(DocumentGenerator generator)
        {
            if (generator.Options.DbOptions.DbObjectOptionCollection.IsChecked(DictKey, "OptionsSection"))
            {
                generator.SetStyle(StyleTypes.SecondaryHeader);
                generator.WriteLine("Creation options");

                TableDescription<IDatabaseContext<IDatabaseDatasource>, SqlObject> tableDescription = 
                    new TableDescription<IDatabaseContext<IDatabaseDatasource>, SqlObject>();
                
                tableDescription.Columns.Add(new TableColumnDataGenerator<SqlObject>(
                    DelegateHelper.GetQuotedIdentifierOn, "QUOTED_IDENTIFIER"));
                tableDescription.Columns.Add(new TableColumnDataGenerator<SqlObject>(
                    DelegateHelper.GetAnsiNullsOn, "ANSI_NULLS"));

                TableGenerator<IDatabaseContext<IDatabaseDatasource>, SqlObject>.GeneratePropertyTable(generator, Context, view, tableDescription);
            }
        }

        void GenerateProperties(DocumentGenerator generator)
        {
            if (generator.Options.DbOptions.DbObjectOptionCollection.IsChecked(DictKey, "Properties"))
            {
                generator.SetStyle(StyleTypes.SecondaryHeader);
                generator.WriteLine("View Properties");

                var tableDescription = new TableDescription<IDatabaseContext<IDatabaseDatasource>, SqlObject>();
                tableDescription.ShowCount = false;
                tableDescription.OnEmptyList = string.Empty;
                tableDescription.ObjectNameForCounter = "column(s)";

                // The Schema column is added only on SQL 2005 compatible databases, so on other
                // databases Owner becomes the first column.
                if (Context.Database.IsSql2005Compatible)
                {
                    tableDescription.Columns.Add(new TableColumnLinkGenerator<SqlObject>(
                        DelegateHelper.GetSchemaObject, "Schema"));
                }

                tableDescription.Columns.Add(new TableColumnLinkGenerator<SqlObject>(
                        DelegateHelper.GetOwnerObject, Resources.COLUMN_OWNER));

                tableDescription.Columns.Add(new TableColumnDataGenerator<SqlObject>(
                    DelegateHelper.GetCreationDate, Resources.COLUMN_CREATION_DATE));
                tableDescription.Columns.Add(new TableColumnYesNoGenerator<SqlObject>(
                    DelegateHelper.GetSchemaBound, "Is schema bound"));
                tableDescription.Columns.Add(new TableColumnYesNoGenerator<SqlObject>(
                    DelegateHelper.GetEncrypted, "Encrypted"));
                tableDescription.Columns.Add(new TableColumnDataGenerator<SqlObject>(
                    DelegateHelper.GetId, Resources.COLUMN_ID));

                TableGenerator<IDatabaseContext<IDatabaseDatasource>, SqlObject>.GeneratePropertyTable(generator, Context, view, tableDescription);
            }
        }

        /// <summary>
        /// Lists the view's columns with name, description, a data type link and max length, but
        /// only when Columns is checked for this view.
        /// </summary>
        void GenerateResultSet(DocumentGenerator generator)
        {
            if (generator.Options.DbOptions.DbObjectOptionCollection.IsChecked(DictKey, "Columns"))
            {
                var tableDescription = new TableDescription<IDatabaseContext<IDatabaseDatasource>, SqlColumn>();
                tableDescription.Header = "Resultset";
                tableDescription.OnEmptyList = "No recordsets returned";
                tableDescription.ObjectNameForCounter = "column(s)";
                tableDescription.TableWidth = new WidthDescription(95, true);
                tableDescription.Columns.Add(new TableColumnSubObjectNameGenerator<SqlColumn>(Resources.NAME_COLUMN_CAPTION, false));
                tableDescription.Columns.Add(new TableColumnDescriptionGenerator());
                tableDescription.Columns.Add(new TableColumnLinkGenerator<SqlColumn>(
                    DelegateHelper.GetDataTypeForSubObject, "Data type", new WidthDescription(30, true)));
                tableDescription.Columns.Add(new TableColumnDataGenerator<SqlColumn>(
                    DelegateHelper.GetMaxLengthForSubObject, "Max length", new WidthDescription(20, true)));

                var sqlColumns = new List<SqlColumn>();
                // The as-cast drops any sub-object that is not a SqlColumn, and drops nulls as
                // well. The table can therefore show fewer rows than view.Columns holds, and an
                // empty result goes to GenerateTable with the "No recordsets returned" text.
                foreach (SqlSubObject subObject in view.Columns)
                {
                    SqlColumn sqlColumn = subObject as SqlColumn;
                    if (sqlColumn != null)
                    {
                        sqlColumns.Add(sqlColumn);
                    }
                }

                TableGenerator<IDatabaseContext<IDatabaseDatasource>, SqlColumn>.GenerateTable(generator, Context, sqlColumns, tableDescription);
            }
        }
    }
}
