/*
 * Writes the documentation section for one SQL function. It emits a bookmarked title and a
 * description, then up to four optional sections: properties, creation options, parameters and
 * returned recordset. Each optional section is switched on by checking an option name against
 * DictKey. The trailing sections are permissions, dependencies, extended properties and the SQL
 * script. The Function setter must be called before Generate, because both DictKey and every
 * section read the stored function. The recordset table takes its rows either from the function
 * object or from a Database lookup by id, depending on server compatibility.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Shared;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Internal;
using SelsaRen.Common.Documenter.Internal.ColumnGenerators;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.Documenter.Internal.DataSources;

namespace SelsaRen.Common.Documenter.Generators
{
    /// <summary>
    /// Represents the function documentation generator
    /// </summary>
    /// <seealso cref="SelsaRen.Common.Documenter.Generators.ObjectGenerator" />
    internal class FunctionGenerator : ObjectGenerator
    {
        /// <summary>
        /// Constant value for recordset section header
        /// </summary>
        private const string RECORDSET_HEADER = "Recordset returned";

        /// <summary>
        /// Constant value for the return parameter name
        /// </summary>
        private const string RETURN_PARAMETER_NAME = "@Return";

        /// <summary>
        /// Contains a function object
        /// </summary>
        private Common.Scripting.SqlFunction function = null;

        /// <summary>
        /// Gets the dictionary key for function object
        /// </summary>
        /// <value>
        /// The dictionary key.
        /// </value>
        internal string DictKey { get { return DictKeyProvider.GetObjectKey(ObjectType.Function, function, Context); } }

        /// <summary>
        /// Sets the function object
        /// </summary>
        /// <value>
        /// The function.
        /// </value>
        public SqlFunction Function { set { function = value; } }

        /// <summary>
        /// Initializes a new instance of the <see cref="FunctionGenerator" /> class.
        /// </summary>
        /// <param name="context">The context.</param>
        public FunctionGenerator(IDatabaseContext<IDatabaseDatasource> context) : base(context)
        { }

        /// <summary>
        /// Generates the object in the specified generator.
        /// </summary>
        /// <param name="generator">The generator.</param>
        internal override void Generate(DocumentGenerator generator)
        {
            // Only the title sits between StartBookmark and EndBookmark, so the bookmark marks the
            // heading and not the whole section; EndBookmark must run before any later output.
            generator.StartBookmark(Context, function);

            // The title is labelled "Function", and the displayed name is the full object name
            // built from the database, the function and the generator options.
            GenerateTitle(generator, function, "Function", GeneralHelper.GetFullObjectName(this.Database, function, generator.Options));

            generator.EndBookmark();

            // The description is always written; the flag passed in only reports whether the
            // "ExtendedProperties" option is checked for this function's key.
            GenerateDescription(generator, function, generator.Options.DbOptions.DbObjectOptionCollection.IsChecked(DictKey, "ExtendedProperties"));

            // The cast gives null for any function that is not a Sql2008Function; that null later
            // keeps the "Order columns" property and the "Readonly" parameter column out of the
            // output.
            Sql2008Function sql2008Function = function as Sql2008Function;

            // DictKey is recomputed from function and Context on every access, so each IsChecked
            // call here resolves the same key for the current function.
            if (generator.Options.DbOptions.DbObjectOptionCollection.IsChecked(DictKey, "Properties"))
            {
                generator.SetStyle(StyleTypes.SecondaryHeader);
                generator.WriteLine("Function properties");

                TableDescription<IDatabaseContext<IDatabaseDatasource>, SqlObject> propertyTableDescription = new TableDescription<IDatabaseContext<IDatabaseDatasource>, SqlObject>();

                // The Schema column is added only for 2005-compatible databases, and is placed
                // ahead of the owner column.
                if (Context.Database.IsSql2005Compatible)
                {
                    propertyTableDescription.Columns.Add(new TableColumnLinkGenerator<SqlObject>(DelegateHelper.GetSchemaObject, "Schema"));
                }

                propertyTableDescription.Columns.Add(new TableColumnLinkGenerator<SqlObject>(DelegateHelper.GetOwnerObject, Resources.COLUMN_OWNER));
                propertyTableDescription.Columns.Add(new TableColumnDataGenerator<SqlObject>(DelegateHelper.GetCreationDate, Resources.COLUMN_CREATION_DATE));
                propertyTableDescription.Columns.Add(new TableColumnDataGenerator<SqlObject>(DelegateHelper.GetFunctionType, "Type"));
                propertyTableDescription.Columns.Add(new TableColumnYesNoGenerator<SqlObject>(DelegateHelper.GetSchemaBound, "Is schema bound"));
                propertyTableDescription.Columns.Add(new TableColumnYesNoGenerator<SqlObject>(DelegateHelper.GetDeterministic, "Is deterministic"));

                // Functions implemented as assembly modules get the Assembly, "Assembly class" and
                // "Assembly method" columns instead of "Encrypted"; no function gets both sets.
                if (function is ISql2005AssemblyModule)
                {
                    propertyTableDescription.Columns.Add(new TableColumnLinkGenerator<SqlObject>(DelegateHelper.GetClrAssembly, "Assembly"));
                    propertyTableDescription.Columns.Add(new TableColumnDataGenerator<SqlObject>(DelegateHelper.GetClrAssemblyClass, "Assembly class"));
                    propertyTableDescription.Columns.Add(new TableColumnDataGenerator<SqlObject>(DelegateHelper.GetClrAssemblyMethod, "Assembly method"));
                }
                else
                {
                    propertyTableDescription.Columns.Add(new TableColumnYesNoGenerator<SqlObject>(DelegateHelper.GetEncrypted, "Encrypted"));
                }

                propertyTableDescription.Columns.Add(new TableColumnDataGenerator<SqlObject>(DelegateHelper.GetImplementationType, "Implementation type"));
                propertyTableDescription.Columns.Add(new TableColumnDataGenerator<SqlObject>(DelegateHelper.GetId, Resources.COLUMN_ID));

                // For example, a plain SqlFunction, or a Sql2008Function with zero order columns,
                // gets no "Order columns" entry. A Sql2008Function with at least one order column
                // does get it.
                if (sql2008Function != null && (sql2008Function.OrderColumns).Count > 0)
                {
                    propertyTableDescription.Columns.Add(
                        new TableColumnDataGenerator<SqlObject>(DelegateHelper.GetOrderColumns, "Order columns"));
                }

                // The property table is rendered for the single function object, using the columns
                // gathered above.
                TableGenerator<IDatabaseContext<IDatabaseDatasource>, SqlObject>.GeneratePropertyTable(generator, Context, function, propertyTableDescription);
            }
            // Creation options are skipped for assembly-module functions even when the option is
            // checked. Both this check and the property table test the same interface.
            if (generator.Options.DbOptions.DbObjectOptionCollection.IsChecked(DictKey, "OptionsSection") && !(function is ISql2005AssemblyModule))
            {
                generator.SetStyle(StyleTypes.SecondaryHeader);
                generator.WriteLine("Creation options");

                // Only two settings are listed, QUOTED_IDENTIFIER and ANSI_NULLS, each read from
                // the function through DelegateHelper.
                TableDescription<IDatabaseContext<IDatabaseDatasource>, SqlObject> setTableDescription = new TableDescription<IDatabaseContext<IDatabaseDatasource>, SqlObject>();
                setTableDescription.Columns.Add(new TableColumnDataGenerator<SqlObject>(DelegateHelper.GetQuotedIdentifierOn, "QUOTED_IDENTIFIER"));
                setTableDescription.Columns.Add(new TableColumnDataGenerator<SqlObject>(DelegateHelper.GetAnsiNullsOn, "ANSI_NULLS"));



                TableGenerator<IDatabaseContext<IDatabaseDatasource>, SqlObject>.GeneratePropertyTable(generator, Context, function, setTableDescription);
            }
            if (generator.Options.DbOptions.DbObjectOptionCollection.IsChecked(DictKey, "Parameters"))
            {
                // The parameter table sets a header, an empty-list message, no row count and a
                // total width of 95. Name, data type and max length get explicit widths of 25, 10
                // and 10; the description column is given none.
                TableDescription<IDatabaseContext<IDatabaseDatasource>, SqlParameter> paramTableDescription = new TableDescription<IDatabaseContext<IDatabaseDatasource>, SqlParameter>();
                paramTableDescription.Header = "Parameters";
                paramTableDescription.OnEmptyList = "No parameters exist";
                paramTableDescription.ShowCount = false;
                paramTableDescription.TableWidth = new WidthDescription(95, true);

                paramTableDescription.Columns.Add(new TableColumnSubObjectNameGenerator<SqlParameter>(Resources.NAME_COLUMN_CAPTION, new WidthDescription(25, true), false));
                paramTableDescription.Columns.Add(new TableColumnDescriptionGenerator());
                paramTableDescription.Columns.Add(new TableColumnLinkGenerator<SqlParameter>(DelegateHelper.GetDataTypeForSubObject, "Data type", new WidthDescription(10, true)));
                paramTableDescription.Columns.Add(new TableColumnDataGenerator<SqlParameter>(DelegateHelper.GetMaxLengthForSubObject, "Max length", new WidthDescription(10, true)));

                // The Readonly column is only available when the function is a Sql2008Function.
                if (sql2008Function != null)
                {
                    paramTableDescription.Columns.Add(new TableColumnYesNoGenerator<SqlParameter>(DelegateHelper.GetReadOnlyForSubObject, "Readonly", new WidthDescription(10, true)));
                }

                // GenerateTable takes a List, so function.Parameters is copied into one, in
                // enumeration order.
                List<SqlParameter> subObjects = new List<SqlParameter>();

                foreach (SqlParameter parameter in function.Parameters)
                {
                    subObjects.Add(parameter);
                }

                TableGenerator<IDatabaseContext<IDatabaseDatasource>, SqlParameter>.GenerateTable(generator, Context, subObjects, paramTableDescription);
            }
            // The recordset is written only when both the per-function "Recordset" option and the
            // global ResultSet option are set.
            if (generator.Options.DbOptions.DbObjectOptionCollection.IsChecked(DictKey, "Recordset") && generator.Options.DbOptions.ResultSet)
            {
                // The compatibility flag is read here from this.Database, while the property table
                // above reads Context.Database.
                if (this.Database.IsSql2005Compatible)
                {
                    this.Generate2005RecordSetTable(generator);
                }
                else
                {
                    this.Generate2000RecordSetTable(generator);
                }
            }

            // The progress step is counted once per function, after the optional sections and
            // whichever of them were enabled.
            generator.SetPartialProgressInc();

            // Permissions are described with the static permissionDescriptions table, which pairs
            // each permission name with its column caption.
            GenerateObjectPermissions(generator, function, permissionDescriptions);
            GenerateDependencies(generator, function);
            GenerateExtendedProperties(generator, function);
            GenerateSqlScript(generator, function);
        }

        /// <summary>
        /// Generates table that represents function recordset for the SQL Server 2000
        /// </summary>
        private void Generate2000RecordSetTable(DocumentGenerator generator)
        {
            // On the pre-2005 path the rows are ColumnedSubObject items fetched from the database,
            // not sub-objects held by the function.
            TableDescription<IDatabaseContext<IDatabaseDatasource>, Internal.ColumnedSubObject> recordsetTableDescription = new TableDescription<IDatabaseContext<IDatabaseDatasource>, Internal.ColumnedSubObject>();
            recordsetTableDescription.Header = RECORDSET_HEADER;

            recordsetTableDescription.Columns.Add(new TableColumnDataGenerator<Internal.ColumnedSubObject>(DelegateHelper.GetName, Resources.NAME_COLUMN_CAPTION));
            recordsetTableDescription.Columns.Add(new TableColumnLinkGenerator<Internal.ColumnedSubObject>(DelegateHelper.GetDataTypeForFunctionSubObject, "Data type", new WidthDescription(10, true)));
            recordsetTableDescription.Columns.Add(new TableColumnDataGenerator<Internal.ColumnedSubObject>(DelegateHelper.GetMaxLengthForFunctionSubObject, "Max length", new WidthDescription(10, true)));


            recordsetTableDescription.OnEmptyList = "No recordsets returned";
            recordsetTableDescription.ShowCount = false;
            recordsetTableDescription.TableWidth = new WidthDescription(95, true);

            // Result columns are looked up by the function's id.
            List<Internal.ColumnedSubObject> columnedSubObjects = this.Database.GetFunctionColumns(function.Id);

            // With no result columns, the single return parameter is shown instead. If there is no
            // return parameter either, the list stays empty, which is the case the OnEmptyList
            // text is set for.
            if (columnedSubObjects.Count <= 0)
            {
                Internal.ColumnedSubObject returnParam = this.Database.GetReturnParameter(function.Id);
                if (returnParam != null)
                {
                    // A return parameter with a null or empty name is renamed "@Return" on the
                    // fetched object itself before it is listed.
                    if (string.IsNullOrEmpty(returnParam.Name))
                    {
                        returnParam.Name = RETURN_PARAMETER_NAME;
                    }
                    columnedSubObjects.Add(returnParam);
                }
            }

            TableGenerator<IDatabaseContext<IDatabaseDatasource>, Internal.ColumnedSubObject>.GenerateTable(generator, Context, columnedSubObjects, recordsetTableDescription);
        }

        /// <summary>
        /// Generates table that represents function recordset for the SQL Server 2005 and later versions
        /// </summary>
        private void Generate2005RecordSetTable(DocumentGenerator generator)
        {
            // The table layout matches the pre-2005 table, but the rows are SqlSubObject items
            // taken directly from the function.
            TableDescription<IDatabaseContext<IDatabaseDatasource>, SqlSubObject> recordsetTableDescription = new TableDescription<IDatabaseContext<IDatabaseDatasource>, SqlSubObject>();
            recordsetTableDescription.Header = RECORDSET_HEADER;

            recordsetTableDescription.Columns.Add(new TableColumnDataGenerator<SqlSubObject>(DelegateHelper.GetName, Resources.NAME_COLUMN_CAPTION));
            recordsetTableDescription.Columns.Add(new TableColumnLinkGenerator<SqlSubObject>(DelegateHelper.GetDataTypeForSubObject, "Data type", new WidthDescription(10, true)));
            recordsetTableDescription.Columns.Add(new TableColumnDataGenerator<SqlSubObject>(DelegateHelper.GetMaxLengthForSubObject, "Max length", new WidthDescription(10, true)));
            recordsetTableDescription.OnEmptyList = "No recordsets returned";
            recordsetTableDescription.ShowCount = false;
            recordsetTableDescription.TableWidth = new WidthDescription(95, true);

            List<SqlSubObject> subObjects = new List<SqlSubObject>();

            // When the function has any columns, only those are listed and the return parameter is
            // ignored.
            if (this.function.Columns.Count > 0)
            {
                foreach (SqlSubObject subObject in this.function.Columns)
                {
                    subObjects.Add(subObject);
                }
            }
            else
            {
                if (this.function.ReturnParameter != null)
                {
                    // The rename is made on function.ReturnParameter itself, so later sections
                    // that read this same function object see the name "@Return".
                    if (string.IsNullOrEmpty(this.function.ReturnParameter.Name))
                    {
                        this.function.ReturnParameter.Name = RETURN_PARAMETER_NAME;
                    }
                    subObjects.Add(this.function.ReturnParameter);
                }
            }

            TableGenerator<IDatabaseContext<IDatabaseDatasource>, SqlSubObject>.GenerateTable(generator, Context, subObjects, recordsetTableDescription);
        }

        /// <summary>
        /// Constant permission description array.
        /// </summary>
        private static readonly PermissionDescription[] permissionDescriptions = new PermissionDescription[]
        {
            new PermissionDescription("ALTER", "Alter"),
            new PermissionDescription("CONTROL", "Control"),
            new PermissionDescription("SELECT", "Select"),
            new PermissionDescription("EXECUTE", "Execute"),
            new PermissionDescription("REFERENCES", "DRI"),
            new PermissionDescription("TAKE OWNERSHIP", "Take\r\nOwnership"),
            new PermissionDescription("VIEW DEFINITION", "View\r\nDefinition")
        };
    }
}
