/*
 * Writes one CLR assembly's section into a document. After SetAssembly stores the assembly,
 * Generate writes these parts in order: a bookmarked title, a description, an optional properties
 * block, dependencies, extended properties, optional permissions and the SQL script. Each optional
 * part is gated by an option looked up under DictKey, which is built from the assembly and the
 * context. The properties block writes three tables: a one-row property table for the assembly,
 * then its files and its modules, each copied into a list first. One static permission table is
 * shared by all instances.
 */
using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Internal;
using SelsaRen.Common.Documenter.Internal.ColumnGenerators;
using SelsaRen.Common.Documenter.Internal.DataSources;
using SelsaRen.Common.Scripting;
using System.Collections.Generic;

namespace SelsaRen.Common.Documenter.Generators
{
    internal class AssemblyGenerator : ObjectGenerator
    {
        #region Constructor

        public AssemblyGenerator(IDatabaseContext<IDatabaseDatasource> context)
            : base(context)
        {
        }
        #endregion

        #region Properties

        /// <summary>
        /// Recomputed from the current assembly on every read, so it follows the last SetAssembly
        /// call. Generate and GenerateProperties use it to ask which option groups are checked for
        /// this object.
        /// </summary>
        internal string DictKey
        {
            get
            {
                return DictKeyProvider.GetObjectKey(ObjectType.Assembly, m_assembly, Context);
            }
        }
        #endregion
        /// <summary>
        /// The assembly being documented. DictKey and every Generate step read it, so SetAssembly
        /// must run before Generate. One instance can be reused by calling SetAssembly again
        /// between Generate calls.
        /// </summary>
        private Sql2005Assembly m_assembly;
        #region Public methods

        public void SetAssembly(Sql2005Assembly value)
        {
            m_assembly = value;
        }

        internal override void Generate(DocumentGenerator generator)
        {
            // The bookmark opens just before the title and closes right after it, so it wraps only
            // the title line.
            generator.StartBookmark(Context, m_assembly);
            GenerateTitle(generator, m_assembly, "Assembly", GeneralHelper.GetFullObjectName(Database, m_assembly, generator.Options));
            generator.EndBookmark();
            // The last argument tells GenerateDescription whether the ExtendedProperties option is
            // checked for this assembly.
            GenerateDescription(generator, m_assembly, generator.Options.DbOptions.DbObjectOptionCollection.IsChecked(DictKey, "ExtendedProperties"));

            GenerateProperties(generator);
            // Progress advances once per assembly, between the properties block and the
            // dependencies.
            generator.SetPartialProgressInc();
            GenerateDependencies(generator, m_assembly);

            // Unlike permissions, the extended properties call here has no option check around it.
            GenerateExtendedProperties(generator, m_assembly);

            // Permissions are listed only when the Permissions option is checked, and they use the
            // shared static table of permission names.
            if (generator.Options.DbOptions.DbObjectOptionCollection.IsChecked(DictKey, "Permissions"))
            {
                GenerateObjectPermissions(generator, m_assembly, s_permissionDescriptions);
            }

            GenerateSqlScript(generator, m_assembly);
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Writes nothing unless the Properties option is checked for this assembly. Otherwise it
        /// writes a secondary header, the assembly's property table, then the files table and the
        /// modules table.
        /// </summary>
        private void GenerateProperties(DocumentGenerator generator)
        {
            if (generator.Options.DbOptions.DbObjectOptionCollection.IsChecked(DictKey, "Properties"))
            {
                generator.SetStyle(StyleTypes.SecondaryHeader);
                generator.WriteLine("Assembly properties");
                // Columns are added in the order owner, creation date, CLR name, visibility,
                // permission set, ID. The visibility column alone gets an explicit width.
                var description = new TableDescription<IDatabaseContext<IDatabaseDatasource>, SqlObject>();
                description.Columns
                    .Add(new TableColumnLinkGenerator<SqlObject>(DelegateHelper.GetOwnerObject, Resources.COLUMN_OWNER));
                description.Columns
                    .Add(new TableColumnDataGenerator<SqlObject>(DelegateHelper.GetCreationDate, Resources.COLUMN_CREATION_DATE));
                description.Columns
                    .Add(new TableColumnDataGenerator<SqlObject>(DelegateHelper.GetAssemblyClrName, Resources.COLUMN_CLR_NAME));
                description.Columns
                    .Add(new TableColumnYesNoGenerator<SqlObject>(DelegateHelper.GetAssemblyIsVisible, Resources.COLUMN_IS_VISIBLE, new WidthDescription(100d)));
                description.Columns
                    .Add(new TableColumnDataGenerator<SqlObject>(DelegateHelper.GetAssemblyPermissionSet, Resources.COLUMN_PERMISSION_SET));
                description.Columns
                    .Add(new TableColumnDataGenerator<SqlObject>(DelegateHelper.GetId, Resources.COLUMN_ID));
                TableGenerator<IDatabaseContext<IDatabaseDatasource>, SqlObject>.GeneratePropertyTable(generator, Context, m_assembly, description);


                // The foreach casts each entry of Files to SqlSubObject, so an entry of another
                // type would throw InvalidCastException. The copied list is what GenerateTable
                // receives.
                var files = new List<SqlSubObject>();
                foreach(SqlSubObject o in m_assembly.Files)
                {
                    files.Add(o);
                }

                var filesDescription = new TableDescription<IDatabaseContext<IDatabaseDatasource>, SqlSubObject>();
                // The files table has no count line and an empty OnEmptyList text, whereas the
                // modules table below sets a "No modules defined" message for an empty list.
                filesDescription.ShowCount = false;
                filesDescription.OnEmptyList = string.Empty;
                filesDescription.ObjectNameForCounter = "column(s)";
                filesDescription.Header = "Files";
                filesDescription.TableWidth = new WidthDescription(95d, true);
                filesDescription.Columns
                    .Add(new TableColumnSubObjectNameGenerator<SqlSubObject>(Resources.FILE_COLUMN_CAPTION, false));

                TableGenerator<IDatabaseContext<IDatabaseDatasource>, SqlSubObject>.GenerateTable(generator, Context, files, filesDescription);

                // Modules are copied the same way, with each entry cast to SqlObject.
                var modules = new List<SqlObject>();
                foreach(SqlObject o in m_assembly.AssemblyModules)
                {
                    modules.Add(o);
                }

                var modulesDescription = new TableDescription<IDatabaseContext<IDatabaseDatasource>, SqlObject>();
                modulesDescription.ShowCount = false;
                modulesDescription.OnEmptyList = "No modules defined ";
                modulesDescription.Header = "Modules";
                modulesDescription.TableWidth = new WidthDescription(95d, true);
                modulesDescription.Columns
                    .Add(new TableColumnDataGenerator<SqlObject>(DelegateHelper.GetAssemblyClass, Resources.ASSEMBLY_CLASS_COLUMN_CAPTION));
                modulesDescription.Columns
                    .Add(new TableColumnDataGenerator<SqlObject>(DelegateHelper.GetAssemblyMethod, Resources.ASSEMBLY_METHOD_COLUMN_CAPTION));
                // The execute-as column uses the link column generator, as the owner column does,
                // rather than the data column generator used for class and method.
                modulesDescription.Columns
                    .Add(new TableColumnLinkGenerator<SqlObject>(DelegateHelper.GetAssemblyModulesExecuteAs, Resources.ASSEMBLY_EXECUTE_AS_COLUMN_CAPTION));

                TableGenerator<IDatabaseContext<IDatabaseDatasource>, SqlObject>.GenerateTable(generator, Context, modules, modulesDescription);
            }
        }
        #endregion

        /// <summary>
        /// Permission names paired with their resource captions. The array is static, so it is
        /// built once and shared by every AssemblyGenerator. It has six entries, including EXECUTE,
        /// which the asymmetric key table does not have.
        /// </summary>
        private readonly static PermissionDescription[] s_permissionDescriptions =
            {
                new PermissionDescription("ALTER", Resources.PERMISSION_ALTER),
                new PermissionDescription("CONTROL", Resources.PERMISSION_CONTROL),
                new PermissionDescription("EXECUTE", Resources.PERMISSION_EXECUTE),
                new PermissionDescription("REFERENCES", Resources.PERMISSION_REFERENCES),
                new PermissionDescription("TAKE OWNERSHIP", Resources.PERMISSION_TAKE_OWNERSHIP),
                new PermissionDescription("VIEW DEFINITION", Resources.PERMISSION_VIEW_DEFINITION)
            };
    }
}
