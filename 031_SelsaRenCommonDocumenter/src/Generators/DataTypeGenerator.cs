/*
 * Writes the documentation section for one SQL datatype into a DocumentGenerator. It emits a
 * bookmarked title and a description, then an optional property table and an optional table of the
 * columns and parameters that use the type, and finally dependencies, extended properties and the
 * SQL script. SetDataType must be called before Generate, because DictKey and every step of
 * Generate read the stored datatype, so the option checks apply to whichever type was set last.
 * The property table's columns depend on the database's compatibility flags and on whether the
 * type is a table type or an assembly type. The usage table is built by scanning the tables,
 * views, procedures and functions of the scripting model, then ordered by the nested comparer.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Internal.DataSources;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Internal;
using ColumnGenerators = SelsaRen.Common.Documenter.Internal.ColumnGenerators;

namespace SelsaRen.Common.Documenter.Generators
{
    /// <summary>
    /// Datatype generator class.
    /// </summary>
    class DataTypeGenerator : ObjectGenerator
    {
        /// <summary>
        /// Relative SQL datatype.
        /// </summary>
        private SqlDataType dataType;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="context"></param>
        public DataTypeGenerator(IDatabaseContext<IDatabaseDatasource> context) : base(context)
        {
        }

        /// <summary>
        /// Datatype dictkey.
        /// </summary>
        internal string DictKey
            =>
                DictKeyProvider.GetObjectKey(ObjectType.Datatype, dataType, Context);

        /// <summary>
        /// Set datatype.
        /// </summary>
        /// <param name="value">Value is set</param>
        public void SetDataType(SqlDataType value) => dataType = value;

        /// <summary>
        /// Generate docu for datatype.
        /// </summary>
        /// <param name="generator">Current instance of DOC generator in use</param>
        internal override void Generate(DocumentGenerator generator)
        {
            // The full name built here is used only as the title text.
            string objectName = GeneralHelper.GetFullObjectName(Database, dataType, generator.Options);

            // The bookmark wraps only the title, so a link to this datatype lands on its heading
            // rather than on its tables.
            generator.StartBookmark(Context, dataType);
            GenerateTitle(generator, dataType, @"Datatype", objectName);
            generator.EndBookmark();

            // Extended properties are included in the description only when that option is checked
            // under this datatype's DictKey.
            GenerateDescription(generator, dataType,
                generator.Options.DbOptions.DbObjectOptionCollection.IsChecked(DictKey, @"ExtendedProperties"));

            // The same caption is reused for the name column of both the property table and the
            // usage table.
            string nameColumn = Resources.NAME_COLUMN_CAPTION;

            //write the property table
            if (generator.Options.DbOptions.DbObjectOptionCollection.IsChecked(DictKey, @"Properties"))
            {
                generator.SetStyle(StyleTypes.SecondaryHeader);
                generator.WriteLine(@"Properties");

                TableDescription<IDatabaseContext<IDatabaseDatasource>, SqlObject> desc =
                    new TableDescription<IDatabaseContext<IDatabaseDatasource>, SqlObject>();
                desc.Columns.Add(new ColumnGenerators.TableColumnObjectNameGenerator(nameColumn, true));

                // Schema and owner link columns are added only for SQL 2005 compatible databases.
                if (Context.Database.IsSql2005Compatible)
                {
                    desc.Columns.Add(new ColumnGenerators.TableColumnLinkGenerator<SqlObject>(DelegateHelper.GetSchemaObject,
                        @"Schema"));
                    desc.Columns.Add(new ColumnGenerators.TableColumnLinkGenerator<SqlObject>(
                        DelegateHelper.GetOwnerObject,
                        Resources.COLUMN_OWNER));
                }

                // Both conditions must hold: on a database that is not 2008 compatible this is
                // false even for a Sql2008Type whose IsTableType is true, so the full scalar
                // column set below is used.
                bool isTableType = Context.Database.IsSql2008Compatible && dataType is Sql2008Type type && type.IsTableType;
                // Length, precision, scale and nullability only describe scalar types, so a table
                // type gets just the storage type column.
                if (!isTableType)
                {
                    desc.Columns.Add(new ColumnGenerators.TableColumnDataGenerator<SqlObject>(
                        DelegateHelper.GetStorageType,
                        @"Storage type"));
                    desc.Columns.Add(new ColumnGenerators.TableColumnDataGenerator<SqlObject>(
                        DelegateHelper.GetMaxLength,
                        @"Maximum length (chars or Bytes)"));
                    desc.Columns.Add(new ColumnGenerators.TableColumnDataGenerator<SqlObject>(
                        DelegateHelper.GetPrecision,
                        @"Precision"));
                    desc.Columns.Add(new ColumnGenerators.TableColumnDataGenerator<SqlObject>(
                        DelegateHelper.GetScale,
                        @"Scale"));
                    desc.Columns.Add(new ColumnGenerators.TableColumnYesNoGenerator<SqlObject>(DelegateHelper.GetAllowNulls,
                        @"Allow NULLs",
                        new WidthDescription(100)));
                }
                else
                {
                    desc.Columns.Add(new ColumnGenerators.TableColumnDataGenerator<SqlObject>(
                        DelegateHelper.GetStorageType,
                        @"Storage type"));
                }

                // Rule, default and ID columns are added for every datatype, whatever the database
                // version.
                desc.Columns.Add(new ColumnGenerators.TableColumnLinkGenerator<SqlObject>(DelegateHelper.GetRuleObject, @"Rule"));
                desc.Columns.Add(new ColumnGenerators.TableColumnLinkGenerator<SqlObject>(DelegateHelper.GetDefaultObject, @"Default"));
                desc.Columns.Add(new ColumnGenerators.TableColumnDataGenerator<SqlObject>(DelegateHelper.GetId, Resources.COLUMN_ID2));

                // The assembly-type and table-type flag columns are added only when the database
                // is 2005 compatible.
                if (Context.Database.IsSql2005Compatible)
                {
                    desc.Columns.Add(new ColumnGenerators.TableColumnYesNoGenerator<SqlObject>(DelegateHelper.GetIsAssemblyType,
                        @"Is assembly type",
                        new WidthDescription(110)));
                    desc.Columns.Add(new ColumnGenerators.TableColumnYesNoGenerator<SqlObject>(DelegateHelper.GetIsTabledType,
                        @"Is table type",
                        new WidthDescription(100)));
                }
            
                // The assembly link is added only when the type itself is an assembly type, not
                // merely because the database supports them.
                if (Context.Database.IsSql2005Compatible && dataType is Sql2005Type sql2005Type && sql2005Type.IsAssemblyType)
                {
                    desc.Columns.Add(new ColumnGenerators.TableColumnLinkGenerator<SqlObject>(DelegateHelper.GetDatatypeAssembly,
                        @"Assembly"));
                }
            
                // Uses the flag computed above, so the object ID column appears only under the
                // same 2008 and table-type conditions.
                if (isTableType)
                {
                    desc.Columns.Add(new ColumnGenerators.TableColumnDataGenerator<SqlObject>(
                        DelegateHelper.GetTypeTableObjectId,
                        @"Table type object ID"));
                }

                // Renders the single datatype against the column set assembled above.
                TableGenerator<IDatabaseContext<IDatabaseDatasource>, SqlObject>.GeneratePropertyTable(generator, Context,
                    dataType, desc);
            }

            if (generator.Options.DbOptions.DbObjectOptionCollection.IsChecked(DictKey, @"Columns"))
            {
                //get columns which use this datatype in the definition
                List<SqlSubObject> columnList = new List<SqlSubObject>();
                // A column counts as a use of this type when its UserTypeId equals the datatype's
                // Id.
                foreach (SqlTable table in Database.InternalScripting.Tables)
                {
                    foreach (SqlColumn column in table.Columns)
                    {
                        if (column.UserTypeId != dataType.Id)
                        {
                            continue;
                        }

                        columnList.Add(column);
                    }
                }

                foreach (SqlView item in Database.InternalScripting.Views)
                {
                    foreach (SqlColumn column in item.Columns)
                    {
                        if (column.UserTypeId != dataType.Id)
                        {
                            continue;
                        }

                        columnList.Add(column);
                    }
                }

                // Procedures contribute only their parameters.
                foreach (SqlProcedure item in Database.InternalScripting.Procedures)
                {
                    foreach (SqlParameter parameter in item.Parameters)
                    {
                        if (parameter.UserTypeId != dataType.Id)
                        {
                            continue;
                        }

                        columnList.Add(parameter);
                    }
                }

                // Functions contribute both parameters and result columns, so a function can add
                // rows from both loops.
                foreach (SqlFunction item in Database.InternalScripting.Functions)
                {
                    foreach (SqlParameter parameter in item.Parameters)
                    {
                        if (parameter.UserTypeId != dataType.Id)
                        {
                            continue;
                        }

                        columnList.Add(parameter);
                    }

                    foreach (SqlColumn column in item.Columns)
                    {
                        if (column.UserTypeId != dataType.Id)
                        {
                            continue;
                        }

                        columnList.Add(column);
                    }
                }

                // When no uses were found, the table shows the OnEmptyList text instead of rows.
                TableDescription<IDatabaseContext<IDatabaseDatasource>, SqlSubObject> desc =
                    new TableDescription<IDatabaseContext<IDatabaseDatasource>, SqlSubObject>();
                desc.Header = @"Columns defined on";
                desc.ObjectNameForCounter = @"column(s)";
                desc.OnEmptyList = @"No columns exist";
                desc.TableWidth = new WidthDescription(95, true);
                desc.Columns.Add(new ColumnGenerators.TableColumnSubObjectNameGenerator<SqlSubObject>(nameColumn));
                desc.Columns.Add(new ColumnGenerators.TableColumnLinkGenerator<SqlSubObject>(DelegateHelper.GetParentObject,
                    @"Parent"));
                desc.Columns.Add(new ColumnGenerators.TableColumnDescriptionGenerator());

                // Sorting groups the rows by parent owner, then parent name, then the column or
                // parameter's own name.
                columnList.Sort(new SubObjectComparer());
                TableGenerator<IDatabaseContext<IDatabaseDatasource>, SqlSubObject>.GenerateTable(generator, Context,
                    columnList, desc);
            }

            // Advances the partial progress by one step for this datatype; DataTypesGenerator sets
            // the maximum before its loop.
            generator.SetPartialProgressInc();

            // Dependencies, extended properties and the script are written after the tables, in
            // this order.
            GenerateDependencies(generator, dataType);

            GenerateExtendedProperties(generator, dataType);
            GenerateSqlScript(generator, dataType);
        }

        /// <summary>
        /// Comparer for sorting sub-objects.
        /// </summary>
        private class SubObjectComparer : IComparer<SqlSubObject>
        {
            /// <summary>
            /// Compares two SqlSubObjects.
            /// </summary>
            /// <param name="x">first SqlSubObject</param>
            /// <param name="y">second SqlSubObject</param>
            /// <returns>0 if they are same or other value indicates an ascending or descending sort order</returns>
            public int Compare(SqlSubObject x, SqlSubObject y)
            {
                // A null argument throws instead of being ordered, so any null in the list makes
                // the Sort call fail.
                if (x is null)
                {
                    throw new ArgumentNullException(nameof(x));
                }

                if (y is null)
                {
                    throw new ArgumentNullException(nameof(y));
                }

                int cmp;

                // Owner is compared first; for example, columns in dbo.A and dbo.B tie on owner,
                // and A sorts before B on the parent name compared next.
                cmp = x.ParentOwnerName.CompareTo(y.ParentOwnerName);
                if (cmp != 0)
                {
                    return cmp;
                }

                cmp = x.ParentName.CompareTo(y.ParentName);
                if (cmp != 0)
                {
                    return cmp;
                }

                // The element's own name decides only between elements of the same owner and
                // parent.
                return x.Name.CompareTo(y.Name);
            }
        }
    }
}
