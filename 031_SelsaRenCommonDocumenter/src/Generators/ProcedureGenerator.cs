/*
 * Writes the documentation section for one stored procedure into a DocumentGenerator. The
 * procedure must be assigned through the write-only Procedure property before Generate runs,
 * because every section reads m_procedure and DictKey is derived from it. Generate writes a
 * bookmarked title, then the description and the property, creation-option, parameter and
 * recordset tables, advances progress, and then writes dependencies, permissions, extended
 * properties and the SQL script. Most sections are switched on by per-object options looked up
 * under DictKey, while recordsets depend on the database-wide ResultSet flag. Which columns appear
 * depends on the procedure's concrete type and on the server version.
 */
using System.Collections.Generic;
using System.Windows.Forms;

using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Internal;
using SelsaRen.Common.Documenter.Internal.ColumnGenerators;
using SelsaRen.Common.Documenter.Internal.DataSources;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Documenter.Generators
{
    /// <summary>
    /// DBDoc generator method for procedure
    /// </summary>
    internal class ProcedureGenerator : ObjectGenerator
    {
        /// <summary>
        /// Holds the procedure being documented. It is null until the Procedure setter runs, and
        /// every Generate step dereferences it.
        /// </summary>
        private SqlProcedure m_procedure; //input parameter
        
        public ProcedureGenerator(IDatabaseContext<IDatabaseDatasource> context) : base(context) { }

        #region Properties

        /// <summary>
        /// Key under which this procedure's checked options are looked up in
        /// DbObjectOptionCollection. It is recomputed on each access from the current procedure and
        /// context, so it follows any later reassignment of Procedure.
        /// </summary>
        internal string DictKey
        {
            get { return DictKeyProvider.GetObjectKey(ObjectType.Procedure, m_procedure, Context); }
        }

        /// <summary>
        /// Chooses the permission columns by server version. For example, ServerVersion 90 yields
        /// ALTER, CONTROL, EXECUTE, TAKE OWNERSHIP and VIEW DEFINITION, while a value of 80 or
        /// below yields only EXECUTE.
        /// </summary>
        private PermissionDescription[] PermissionDescriptions
        {
            get
            {
                if (Context.Database.ServerVersion > 80)
                {
                    return s_permissionDescriptions;
                }
                else
                {
                    return s_permissionDescriptions2000;
                }
            }
        }

        /// <summary>
        /// Write-only input; the caller sets it before calling Generate.
        /// </summary>
        public SqlProcedure Procedure
        {
            set
            {
                m_procedure = value;
            }
        }

        #endregion
        
        #region Protected members

        /// <summary>
        /// The call order here fixes the order of sections in the written document, so reordering
        /// these calls reorders the output.
        /// </summary>
        internal override void Generate(DocumentGenerator generator)
        {
            // The bookmark encloses only the title, so links to this procedure point at its
            // heading.
            generator.StartBookmark(Context, m_procedure);

            GenerateTitle(generator, m_procedure, "Procedure", GeneralHelper.GetFullObjectName(Database, m_procedure, generator.Options));

            generator.EndBookmark();

            // The checked state of the ExtendedProperties option is passed to GenerateDescription
            // as its flag.
            GenerateDescription(generator, m_procedure, generator.Options.DbOptions.DbObjectOptionCollection.IsChecked(DictKey, "ExtendedProperties"));
            
            GenerateProperties(generator);
            GenerateOptionsSection(generator);
            GenerateParameters(generator);
            GenerateRecordSets(generator);

            // Progress is advanced once, after the locally built tables and before the sections
            // inherited from ObjectGenerator.
            generator.SetPartialProgressInc();

            GenerateDependencies(generator, m_procedure);

            // The permissions table is written only when its option is checked; its columns come
            // from PermissionDescriptions.
            if (generator.Options.DbOptions.DbObjectOptionCollection.IsChecked(DictKey, "Permissions"))
            {
                GenerateObjectPermissions(generator, m_procedure, PermissionDescriptions);
            }

            GenerateExtendedProperties(generator, m_procedure);

            GenerateSqlScript(generator, m_procedure);
        }

        #endregion

        #region Private members

        private void GenerateOptionsSection(DocumentGenerator generator)
        {
            // Creation options are skipped for procedures implementing ISql2005AssemblyModule,
            // even when the option is checked.
            if (generator.Options.DbOptions.DbObjectOptionCollection.IsChecked(DictKey, "OptionsSection") && !(m_procedure is ISql2005AssemblyModule))
            {
                generator.SetStyle(StyleTypes.SecondaryHeader);
                generator.WriteLine("Creation options");

                // This is a property table with two columns, QUOTED_IDENTIFIER and ANSI_NULLS,
                // each filled from a DelegateHelper getter applied to the procedure.
                TableDescription<IDatabaseContext<IDatabaseDatasource>, SqlObject> td =
                    new TableDescription<IDatabaseContext<IDatabaseDatasource>, SqlObject>();
                td.Columns.Add(new TableColumnDataGenerator<SqlObject>(
                    new TableColumnDataGenerator<IDatabaseContext<IDatabaseDatasource>, SqlObject>.
                        GetStringDataSimple(DelegateHelper.GetQuotedIdentifierOn), "QUOTED_IDENTIFIER"));
                td.Columns.Add(new TableColumnDataGenerator<SqlObject>(
                new TableColumnDataGenerator<IDatabaseContext<IDatabaseDatasource>, SqlObject>.
                    GetStringDataSimple(DelegateHelper.GetAnsiNullsOn), "ANSI_NULLS"));

                TableGenerator<IDatabaseContext<IDatabaseDatasource>, SqlObject>.GeneratePropertyTable(generator, Context, m_procedure, td);
            }
        }

        /// <summary>
        /// Builds one row per parameter with name, description, data type link, max length and
        /// parameter type, under the "Parameters" header.
        /// </summary>
        private void GenerateParameters(DocumentGenerator generator)
        {
            if (generator.Options.DbOptions.DbObjectOptionCollection.IsChecked(DictKey, "Parameters"))
            {
                TableDescription<IDatabaseContext<IDatabaseDatasource>, SqlParameter> td = new TableDescription<IDatabaseContext<IDatabaseDatasource>, SqlParameter>();
                td.Header = "Parameters";
                td.OnEmptyList = "No parameters exist";
                td.ShowCount = false;
                // These widths describe a table of 95 with a 25-wide name column and 10-wide data
                // columns, as given by WidthDescription.
                td.TableWidth = new WidthDescription(95, true);
                td.Columns.Add(new TableColumnSubObjectNameGenerator<SqlParameter>(Resources.NAME_COLUMN_CAPTION, new WidthDescription(25, true), false));
                td.Columns.Add(new TableColumnDescriptionGenerator());
                td.Columns.Add(new TableColumnLinkGenerator<SqlParameter>(DelegateHelper.GetDataTypeForSubObject, "Data type", new WidthDescription(10, true)));
                td.Columns.Add(new TableColumnDataGenerator<SqlParameter>(new TableColumnDataGenerator<IDatabaseContext<IDatabaseDatasource>, SqlParameter>.GetStringData(DelegateHelper.GetMaxLengthForSubObject), "Max length", new WidthDescription(10, true)));
                td.Columns.Add(new TableColumnDataGenerator<SqlParameter>(new TableColumnDataGenerator<IDatabaseContext<IDatabaseDatasource>, SqlParameter>.GetStringDataSimple(DelegateHelper.GetTypeParameter), "Type", new WidthDescription(10, true)));

                // The Readonly column is added only when the procedure is a Sql2008Procedure, so
                // other procedures get one column fewer.
                if (m_procedure is Sql2008Procedure)
                {
                    td.Columns.Add(new TableColumnYesNoGenerator<SqlParameter>(new TableColumnYesNoGenerator<IDatabaseContext<IDatabaseDatasource>, SqlParameter>.GetBooleanValue(DelegateHelper.GetReadOnlyForSubObject), "Readonly", new WidthDescription(10, true)));
                }

                // GenerateTable takes a List, so the Parameters collection is copied into one in
                // enumeration order.
                List<SqlParameter> parameters = new List<SqlParameter>();
                foreach (SqlParameter p in m_procedure.Parameters)
                {
                    parameters.Add(p);
                }

                // When the list is empty, the table description carries the "No parameters exist"
                // text for that case.
                TableGenerator<IDatabaseContext<IDatabaseDatasource>, SqlParameter>.GenerateTable(generator, Context, parameters, td);
            }
        }

        /// <summary>
        /// Writes a secondary header followed by a single-object property table whose columns
        /// depend on the database and on the procedure type.
        /// </summary>
        private void GenerateProperties(DocumentGenerator generator)
        {
            if (generator.Options.DbOptions.DbObjectOptionCollection.IsChecked(DictKey, "Properties"))
            {
                generator.SetStyle(StyleTypes.SecondaryHeader);
                generator.WriteLine("Procedure properties");

                TableDescription<IDatabaseContext<IDatabaseDatasource>, SqlObject> td =
                    new TableDescription<IDatabaseContext<IDatabaseDatasource>, SqlObject>();

                // The Schema column is added only when the database reports IsSql2005Compatible;
                // the Owner column follows in every case.
                if (Context.Database.IsSql2005Compatible)
                {
                    td.Columns.Add(new TableColumnLinkGenerator<SqlObject>(DelegateHelper.GetSchemaObject, "Schema"));
                }
                td.Columns.Add(new TableColumnLinkGenerator<SqlObject>(DelegateHelper.GetOwnerObject, Resources.COLUMN_OWNER));
                td.Columns.Add(new TableColumnDataGenerator<SqlObject>(new TableColumnDataGenerator<IDatabaseContext<IDatabaseDatasource>, SqlObject>.GetStringDataSimple(DelegateHelper.GetCreationDate), Resources.COLUMN_CREATION_DATE));
                td.Columns.Add(new TableColumnDataGenerator<SqlObject>(new TableColumnDataGenerator<IDatabaseContext<IDatabaseDatasource>, SqlObject>.GetStringDataSimple(DelegateHelper.GetProcedureType), "Type"));
                
                // Procedures implementing ISql2005AssemblyModule get assembly, class and method
                // columns; all other procedures get an Encrypted column instead.
                if (m_procedure is ISql2005AssemblyModule)
                {
                    td.Columns.Add(new TableColumnLinkGenerator<SqlObject>(DelegateHelper.GetClrAssembly, "Assembly"));
                    td.Columns.Add(new TableColumnDataGenerator<SqlObject>(new TableColumnDataGenerator<IDatabaseContext<IDatabaseDatasource>, SqlObject>.GetStringDataSimple(DelegateHelper.GetClrAssemblyClass), "Assembly class"));
                    td.Columns.Add(new TableColumnDataGenerator<SqlObject>(new TableColumnDataGenerator<IDatabaseContext<IDatabaseDatasource>, SqlObject>.GetStringDataSimple(DelegateHelper.GetClrAssemblyMethod), "Assembly method"));
                }
                else
                {
                    td.Columns.Add(new TableColumnYesNoGenerator<SqlObject>(new TableColumnYesNoGenerator<IDatabaseContext<IDatabaseDatasource>, SqlObject>.GetBooleanValue(DelegateHelper.GetEncrypted), "Encrypted"));
                }

                td.Columns.Add(new TableColumnDataGenerator<SqlObject>(new TableColumnDataGenerator<IDatabaseContext<IDatabaseDatasource>, SqlObject>.GetStringDataSimple(DelegateHelper.GetId), Resources.COLUMN_ID));

				td.Columns.Add(new TableColumnDataGenerator<SqlObject>(new TableColumnDataGenerator<IDatabaseContext<IDatabaseDatasource>, SqlObject>.GetStringDataSimple(DelegateHelper.GetImplementationType), "Implementation type"));
				
				// The native-compilation column appears only for Sql2014Procedure instances, after
				// the implementation type column.
				if (m_procedure is Sql2014Procedure)
                {
					td.Columns.Add(new TableColumnYesNoGenerator<IDatabaseContext<IDatabaseDatasource>, SqlObject>(new TableColumnYesNoGenerator<IDatabaseContext<IDatabaseDatasource>, SqlObject>.GetBooleanValueSimple(DelegateHelper.IsNativeCompiled), "Is native compiled"));
				}

				TableGenerator<IDatabaseContext<IDatabaseDatasource>, SqlObject>.
					GeneratePropertyTable(generator, Context, m_procedure, td);
            }
        }

        private void GenerateRecordSets(DocumentGenerator generator)
        {
            if (generator.Options.DbOptions.ResultSet)
            {
                #region Get create script

                string script;
                m_procedure.ScriptCreate(out script);

                #endregion

                // Each inner list is the column set of one recordset that the procedure returns.
                List<List<SqlColumn>> recordsets = Context.Database.GetProcedureRecordsets(m_procedure);

                // With no recordsets, the section is omitted unless ShowEmptySections is set. In
                // that case one empty recordset is added, so that exactly one table is written
                // with the "No recordsets returned" text.
                if (recordsets.Count == 0)
                {
                    if (!generator.Options.ShowEmptySections)
                    {
                        return;
                    }
                    recordsets.Add(new List<SqlColumn>());
                }

                // All recordsets share this description: a name column, a data type link and a max
                // length column.
                TableDescription<IDatabaseContext<IDatabaseDatasource>, SqlColumn> td = new TableDescription<IDatabaseContext<IDatabaseDatasource>, SqlColumn>();
                td.Header = "Recordsets returned";
                td.OnEmptyList = "No recordsets returned";
                td.ShowCount = false;
                td.TableWidth = new WidthDescription(95, true);
                td.Columns.Add(new TableColumnSubObjectNameGenerator<SqlColumn>(Resources.NAME_COLUMN_CAPTION, false));
                td.Columns.Add(new TableColumnLinkGenerator<SqlColumn>(DelegateHelper.GetDataTypeForSubObject, "Data type", new WidthDescription(10, true)));
                td.Columns.Add(new TableColumnDataGenerator<SqlColumn>(new TableColumnDataGenerator<IDatabaseContext<IDatabaseDatasource>, SqlColumn>.GetStringData(DelegateHelper.GetMaxLengthForSubObject), "Max length", new WidthDescription(10, true)));

                // The same description is reused, so each recordset becomes its own table with the
                // same header and columns. For example, two recordsets produce two consecutive
                // tables.
                foreach (List<SqlColumn> recordset in recordsets)
                {
                    TableGenerator<IDatabaseContext<IDatabaseDatasource>, SqlColumn>.GenerateTable(generator, Context, recordset, td);
                }
            }
        }

        #endregion

        #region Static fields

        /// <summary>
        /// Permission column list used when ServerVersion is above 80. The second argument of each
        /// entry is a display caption, and the embedded line break splits the longer captions over
        /// two lines.
        /// </summary>
        private static readonly PermissionDescription[] s_permissionDescriptions = new[]
        {
            new PermissionDescription("ALTER", "Alter"),
            new PermissionDescription("CONTROL", "Control"),
            new PermissionDescription("EXECUTE", "Execute"),
            new PermissionDescription("TAKE OWNERSHIP", "Take\r\nOwnership"),
            new PermissionDescription("VIEW DEFINITION", "View\r\nDefinition")
        };

        /// <summary>
        /// Permission column list used when ServerVersion is 80 or below; it has the single EXECUTE
        /// entry.
        /// </summary>
        private static readonly PermissionDescription[] s_permissionDescriptions2000 = new[]
        {
            new PermissionDescription("EXECUTE", "Execute")
        };

        #endregion
    }
}
