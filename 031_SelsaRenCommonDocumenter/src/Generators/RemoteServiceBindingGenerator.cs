/*
 * Writes the documentation section for one remote service binding. Each part except the title,
 * description and dependencies is gated by per-object options looked up under DictKey. Generate
 * writes, in order, the bookmarked title, the description, the properties table, dependencies,
 * extended properties, the permissions table when checked, and the SQL script. The
 * RemoteServiceBinding property must be set before each call, and the progress counter is advanced
 * once per binding.
 */
using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Internal;
using SelsaRen.Common.Documenter.Internal.ColumnGenerators;
using SelsaRen.Common.Documenter.Internal.DataSources;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Documenter.Generators
{
    internal class RemoteServiceBindingGenerator : ObjectGenerator
    {
        /// <summary>
        /// Permissions listed for a binding; the first string names the permission and the second
        /// is its label, where "\r\n" splits the label over two lines.
        /// </summary>
        private static readonly PermissionDescription[] permissionDescriptions = new[] 
        {
            new PermissionDescription("ALTER", "Alter"),
            new PermissionDescription("CONTROL", "Control"),
            new PermissionDescription("TAKE OWNERSHIP", "Take\r\nOwnership"),
            new PermissionDescription("VIEW DEFINITION", "View\r\nDefinition")
        };

        /// <summary>
        /// Recomputed on every read from the current binding and context, so it follows
        /// RemoteServiceBinding when that is reassigned.
        /// </summary>
        internal string DictKey
        {
            get { return DictKeyProvider.GetObjectKey(ObjectType.RemoteServiceBinding, RemoteServiceBinding, Context); }
        }

        public Sql2005RemoteServiceBinding RemoteServiceBinding { get; set; }

        public RemoteServiceBindingGenerator(IDatabaseContext<IDatabaseDatasource> context)
            : base(context)
        { }

        internal override void Generate(DocumentGenerator generator)
        {
            generator.StartBookmark(Context, (SqlObject)RemoteServiceBinding);
            GenerateTitle(generator, RemoteServiceBinding, "Remote service binding", GeneralHelper.GetFullObjectName(Database, RemoteServiceBinding, generator.Options));
            generator.EndBookmark();

            // Passes whether the "ExtendedProperties" option is checked for this binding into the
            // description step.
            GenerateDescription(generator, (SqlObject)RemoteServiceBinding, generator.Options.DbOptions.DbObjectOptionCollection.IsChecked(DictKey, "ExtendedProperties"));
            GenerateProperties(generator);
            // Advances partial progress by one step per binding, after the properties and before
            // the remaining sections.
            generator.SetPartialProgressInc();

            GenerateDependencies(generator, RemoteServiceBinding);
            GenerateExtendedProperties(generator, (SqlObject)RemoteServiceBinding);
            // Permissions are written only when the "Permissions" option is checked under this
            // binding's key.
            if (generator.Options.DbOptions.DbObjectOptionCollection.IsChecked(DictKey, "Permissions"))
            {
                GenerateObjectPermissions(generator, RemoteServiceBinding, permissionDescriptions);
            }
            GenerateSqlScript(generator, (SqlObject)RemoteServiceBinding);
        }

        private void GenerateProperties(DocumentGenerator generator)
        {
            // The whole properties block, header included, is skipped unless the "Properties"
            // option is checked.
            if (generator.Options.DbOptions.DbObjectOptionCollection.IsChecked(DictKey, "Properties"))
            {
                generator.SetStyle(StyleTypes.SecondaryHeader);
                generator.WriteLine("Remote service binding properties");

                // Columns: name, owner link, remote service name, user link, an Anonymous yes/no
                // column 100 wide, and the object id.
                var propertiesDesc = new TableDescription<IDatabaseContext<IDatabaseDatasource>, SqlObject>();
                propertiesDesc.Columns.Add(new TableColumnObjectNameGenerator(false));
                propertiesDesc.Columns.Add(new TableColumnLinkGenerator<SqlObject>(
                    new TableColumnLinkGenerator<SqlObject>.GetLinkedObject(DelegateHelper.GetOwnerObject),
                    Resources.COLUMN_OWNER));
                propertiesDesc.Columns.Add(new TableColumnDataGenerator<SqlObject>(
                    new TableColumnDataGenerator<IDatabaseContext<IDatabaseDatasource>, SqlObject>.GetStringDataSimple(DelegateHelper.GetRemoteServiceName),
                    "Remote service"));
                propertiesDesc.Columns.Add(new TableColumnLinkGenerator<SqlObject>(
                    new TableColumnLinkGenerator<SqlObject>.GetLinkedObject(DelegateHelper.GetRemoteServiceUser),
                    "User", false));
                propertiesDesc.Columns.Add(new TableColumnYesNoGenerator<SqlObject>(
                    new TableColumnYesNoGenerator<IDatabaseContext<IDatabaseDatasource>, SqlObject>.GetBooleanValue(DelegateHelper.GetRemoteServiceIsAnonymous),
                    "Anonymous",
                    new WidthDescription(100)));
                propertiesDesc.Columns.Add(new TableColumnDataGenerator<SqlObject>(
                    new TableColumnDataGenerator<IDatabaseContext<IDatabaseDatasource>, SqlObject>.GetStringDataSimple(DelegateHelper.GetId),
                    Resources.COLUMN_ID));

                TableGenerator<IDatabaseContext<IDatabaseDatasource>, SqlObject>.GeneratePropertyTable(generator, Context, RemoteServiceBinding, propertiesDesc);
            }
        }
    }
}
