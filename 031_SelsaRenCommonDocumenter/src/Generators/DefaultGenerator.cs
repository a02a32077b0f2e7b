/*
 * Writes one default object's section, starting with a bookmarked title and its description.
 * Option checks keyed on DictKey decide whether a properties table and a table of table columns
 * bound to this default follow. The dependencies, extended properties and SQL script come last.
 * SetDefaultObject must be called before Generate, since DictKey and every step read the stored
 * default. Bound columns are found by scanning every column of every table in the database and
 * matching its DefaultId to the default's Id.
 */
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Internal;
using SelsaRen.Common.Documenter.Internal.DataSources;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Documenter.Generators
{
    /// <summary>
    /// Generates documentation for database default objects
    /// </summary>
    class DefaultGenerator : ObjectGenerator
    {
        /// <summary>
        /// Assigned only through SetDefaultObject; one instance can document many defaults in turn.
        /// </summary>
        private SqlDefault m_defaultObject;

        public DefaultGenerator(Contexts.IDatabaseContext<Internal.DataSources.IDatabaseDatasource> context) : base(context)
        {
        }

        #region Properties

        internal string DictKey
        {
            // Recomputed on each read, so it always reflects the default most recently set.
            get { return DictKeyProvider.GetObjectKey(ObjectType.Default, m_defaultObject, this.Context); }
        }

        #endregion

        public void SetDefaultObject(SqlDefault value)
        {
            m_defaultObject = value;
        }

        internal override void Generate(DocumentGenerator generator)
        {
            //Generate the default name, docmarks, links.
            generator.StartBookmark(Context, m_defaultObject);
            // The bookmark wraps the title so it spans the heading for this default.
            GenerateTitle(generator, m_defaultObject, "Default", GeneralHelper.GetFullObjectName(Database, m_defaultObject, generator.Options));
            generator.EndBookmark();

            //generate the description
            GenerateDescription(generator, m_defaultObject, generator.Options.DbOptions.DbObjectOptionCollection.IsChecked(DictKey, "ExtendedProperties"));

            //caption of the name column
            string name = Resources.NAME_COLUMN_CAPTION;

            //Generate the properties
            if (generator.Options.DbOptions.DbObjectOptionCollection.IsChecked(DictKey, "Properties"))
            {
                generator.SetStyle(StyleTypes.SecondaryHeader);
                generator.WriteLine("Default properties");

                TableDescription<Contexts.IDatabaseContext<IDatabaseDatasource>, SqlObject> description = new
                    TableDescription<Contexts.IDatabaseContext<IDatabaseDatasource>, SqlObject>();

                // The same name caption is reused later for the bound columns table, keeping both
                // headings alike.
                description.Columns.Add(new Internal.ColumnGenerators.TableColumnObjectNameGenerator(name, false));

                // The Schema link column is added only for SQL 2005 compatible databases, while
                // the Owner column is always present.
                if (Context.Database.IsSql2005Compatible)
                {
                    description.Columns.Add(new Internal.ColumnGenerators.TableColumnLinkGenerator<SqlObject>(DelegateHelper.GetSchemaObject, "Schema"));
                }

                description.Columns.Add(new Internal.ColumnGenerators.TableColumnLinkGenerator<SqlObject>(DelegateHelper.GetOwnerObject, Resources.COLUMN_OWNER));
                description.Columns.Add(new Internal.ColumnGenerators.TableColumnDataGenerator<SqlObject>(DelegateHelper.GetCreationDate, Resources.COLUMN_CREATION_DATE));
                // Value is rendered by a SQL script column generator from the default's
                // expression, not as plain data.
                description.Columns.Add(new Internal.ColumnGenerators.TableColumnSqlScriptGenerator<SqlObject>(DelegateHelper.GetExpression, "Value"));
                description.Columns.Add(new Internal.ColumnGenerators.TableColumnDataGenerator<SqlObject>(DelegateHelper.GetId, Resources.COLUMN_ID));

                //Generate the properties table
                TableGenerator<Contexts.IDatabaseContext<IDatabaseDatasource>, SqlObject>.GeneratePropertyTable(generator, Context, m_defaultObject, description);
            }

            //generate the columns bound to this default
            if (generator.Options.DbOptions.DbObjectOptionCollection.IsChecked(DictKey, "Columns"))
            {
                // The cost grows with the total column count: 40 tables of 10 columns mean 400
                // comparisons for every default documented.
                System.Collections.Generic.List<SqlSubObject> columns = new System.Collections.Generic.List<SqlSubObject>();
                foreach (SqlTable table in Database.Tables)
                {
                    foreach (SqlColumn column in table.Columns)
                    {
                        // Matching is by numeric Id only; a column bound to this default is added
                        // once, in table then column order.
                        if (column.DefaultId == m_defaultObject.Id)
                            columns.Add(column);
                    }
                }

                TableDescription<Contexts.IDatabaseContext<IDatabaseDatasource>, SqlSubObject> description = new
                    TableDescription<Contexts.IDatabaseContext<IDatabaseDatasource>, SqlSubObject>();

                // When no column matches, the empty list still goes to GenerateTable, and
                // OnEmptyList supplies the text for that case.
                description.Header = "Bound columns";
                description.ObjectNameForCounter = "column(s)";
                description.OnEmptyList = "No columns exist";
                description.TableWidth = new WidthDescription(95, true);

                description.Columns.Add(new Internal.ColumnGenerators.TableColumnSubObjectNameGenerator<SqlSubObject>(name, false));
                // Each column links to its parent object through GetParentObject, which ties the
                // row back to the table that owns the column.
                description.Columns.Add(new Internal.ColumnGenerators.TableColumnLinkGenerator<SqlSubObject>(DelegateHelper.GetParentObject, "Parent"));
                description.Columns.Add(new Internal.ColumnGenerators.TableColumnDescriptionGenerator());
                description.Columns.Add(new Internal.ColumnGenerators.TableColumnLinkGenerator<SqlSubObject>(DelegateHelper.GetDataTypeForSubObject, "Data type", new WidthDescription(30.0f, true)));
                description.Columns.Add(new Internal.ColumnGenerators.TableColumnDataGenerator<SqlSubObject>(DelegateHelper.GetMaxLengthForSubObject, "Max length", new WidthDescription(20.0f, true)));

                TableGenerator<Contexts.IDatabaseContext<IDatabaseDatasource>, SqlSubObject>.GenerateTable(generator, Context, columns, description);
            }

            // One progress increment per default, taken after the tables and before dependencies
            // and script.
            generator.SetPartialProgressInc();

            //generate the dependencies section
            GenerateDependencies(generator, m_defaultObject);

            //generate the extended properties
            GenerateExtendedProperties(generator, m_defaultObject);

            //generate the SQL script
            GenerateSqlScript(generator, m_defaultObject);
        }
    }
}
