/*
 * Writes the documentation section for one database role: a bookmarked title, its description, a
 * property table, the users and roles holding it, owner permissions and its SQL script. Generate
 * runs these steps in that fixed order. Most steps first ask the option collection, keyed by
 * DictKey, whether that part is checked. Role must be set before Generate is called. One instance
 * can document many roles in turn, because DictKey and the permission list are worked out again on
 * every read.
 */
using System.Collections.Generic;
using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Internal;
using SelsaRen.Common.Documenter.Internal.ColumnGenerators;
using SelsaRen.Common.Formatting;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Documenter.Generators
{
    internal class RoleGenerator : ObjectGenerator
    {
        /// <summary>
        /// Dictionary key of generator
        /// </summary>
        internal string DictKey
        {
            get
            {
                // The key is rebuilt from the current Role and Context on each read, so
                // reassigning Role between Generate calls moves every option lookup to the new
                // role's key.
                return DictKeyProvider.GetObjectKey(ObjectType.Role, Role, Context);
            }
        }

        /// <summary>
        /// Twelve permission columns, each pairing a permission name with a column caption; the
        /// captions containing \r\n put their heading on two lines.
        /// </summary>
        private static readonly PermissionDescription[] s_permissionDescriptions = new PermissionDescription[] 
        {
            new PermissionDescription("ALTER", "Alter"),
            new PermissionDescription("CONTROL", "Control"),
            new PermissionDescription("SELECT", "Select"),
            new PermissionDescription("INSERT", "Insert"),
            new PermissionDescription("UPDATE", "Update"),
            new PermissionDescription("DELETE", "Delete"),
            new PermissionDescription("EXECUTE", "Execute"),
            new PermissionDescription("REFERENCES", "DRI"),
            new PermissionDescription("TAKE OWNERSHIP", "Take\r\nOwnership"),
            new PermissionDescription("VIEW DEFINITION", "View\r\nDefinition"),
            new PermissionDescription("SEND", "Send"),
            new PermissionDescription("RECEIVE", "Receive")
        };

        /// <summary>
        /// Six-entry subset of the list above, chosen when ServerVersion is not above 80.
        /// </summary>
        private static readonly PermissionDescription[] s_permissionDescriptions2000 = new PermissionDescription[] 
        {
            new PermissionDescription("SELECT", "Select"),
            new PermissionDescription("INSERT", "Insert"),
            new PermissionDescription("UPDATE", "Update"),
            new PermissionDescription("DELETE", "Delete"),
            new PermissionDescription("EXECUTE", "Execute"),
            new PermissionDescription("REFERENCES", "DRI")
        };

        private PermissionDescription[] PermissionDescriptions
        {
            get
            {
                // For example, a ServerVersion of 90 selects the twelve-entry list, while 80 or
                // any lower value selects the six-entry list.
                if (Context.Database.ServerVersion>80)
                    return s_permissionDescriptions;

                return s_permissionDescriptions2000;
            }
        }

        /// <summary>
        /// Role we are documenting
        /// </summary>
        public SqlObject Role { get; set; }
        
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="context">Active context</param>
        public RoleGenerator(IDatabaseContext<SelsaRen.Common.Documenter.Internal.DataSources.IDatabaseDatasource> context)
            :base(context)
        {}

        /// <summary>
        /// Generate table description
        /// </summary>
        /// <param name="generator">Generator we are generating to</param>
        internal override void Generate(DocumentGenerator generator)
        {
            // Only the title sits inside the bookmark, so a link to this role points at its
            // heading.
            generator.StartBookmark( Context, Role );
            GenerateTitle(generator, Role, "Role", GeneralHelper.GetFullObjectName(Database, Role, generator.Options));
            generator.EndBookmark();

            // GenerateDescription is always called here; the ExtendedProperties option is passed
            // to it as a flag instead of skipping the call.
            GenerateDescription(generator, Role, generator.Options.DbOptions.DbObjectOptionCollection.IsChecked(DictKey, "ExtendedProperties"));
            GenerateProperties(generator);
            GenerateUsersAndRoles(generator);
            // Permissions are written through the owner-permission helper, using the column set
            // chosen by ServerVersion.
            if (generator.Options.DbOptions.DbObjectOptionCollection.IsChecked(DictKey, "Permissions"))
                GenerateOwnerPermissions(generator, Role, PermissionDescriptions);
            // No option check is made here before the SQL script is generated.
            GenerateSqlScript(generator, Role);
        }

        private void GenerateProperties(DocumentGenerator generator)
        {
            // When the Properties option is unchecked, nothing is written, not even the "Role
            // properties" header.
            if (!generator.Options.DbOptions.DbObjectOptionCollection.IsChecked(DictKey, "Properties"))
                return;

            generator.SetStyle(StyleTypes.SecondaryHeader);
            generator.WriteLine("Role properties");

            TableDescription<IDatabaseContext<SelsaRen.Common.Documenter.Internal.DataSources.IDatabaseDatasource>, SqlObject> tableDescr = new TableDescription<IDatabaseContext<SelsaRen.Common.Documenter.Internal.DataSources.IDatabaseDatasource>, SqlObject>();
            tableDescr.Columns.Add(new TableColumnObjectNameGenerator(Resources.NAME_COLUMN_CAPTION, false));
            // The owner column is added only when the database IsSql2005Compatible and the role is
            // not an application role, so an application role gets just the name and type columns.
            if (Context.Database.IsSql2005Compatible && Role.ObjectClass != SqlObjClass.AppRole)
                tableDescr.Columns.Add(new TableColumnLinkGenerator<SqlObject>(DelegateHelper.GetOwnerObject, Resources.COLUMN_OWNER));
            tableDescr.Columns.Add(new TableColumnDataGenerator<SqlObject>(DelegateHelper.GetRoleType, "Type"));

            TableGenerator<IDatabaseContext<SelsaRen.Common.Documenter.Internal.DataSources.IDatabaseDatasource>, SqlObject>.GeneratePropertyTable(generator, Context, Role, tableDescr);
        }

        /// <summary>
        /// Generate users and roles associated with this role
        /// </summary>
        /// <param name="generator">Generator we are generating to</param>
        private void GenerateUsersAndRoles(DocumentGenerator generator)
        {
            // Returns before anything is built when the Users option is unchecked, so neither the
            // header nor the empty-list text is written.
            if (!generator.Options.DbOptions.DbObjectOptionCollection.IsChecked(DictKey, "Users"))
                return;

            TableDescription<IDatabaseContext<SelsaRen.Common.Documenter.Internal.DataSources.IDatabaseDatasource>, SqlObject> tableDescr = new TableDescription<IDatabaseContext<SelsaRen.Common.Documenter.Internal.DataSources.IDatabaseDatasource>, SqlObject>();
            tableDescr.Header = "Users and roles with this role";
            tableDescr.ShowCount = false;
            tableDescr.OnEmptyList = "No users or roles with this role exist";

            // GetSelf makes each row link to the listed user or role itself.
            TableColumnLinkGenerator<SqlObject> columnGenerator = new TableColumnLinkGenerator<SqlObject>(DelegateHelper.GetSelf, "User");

            tableDescr.Columns.Add(columnGenerator);

            // Rows come from GetListRoleDependencies for this role, with the OnEmptyList text set
            // above for when that list is empty.
            TableGenerator<IDatabaseContext<SelsaRen.Common.Documenter.Internal.DataSources.IDatabaseDatasource>, SqlObject>.GenerateTable(generator, Context,
                DelegateHelper.GetListRoleDependencies(Database, Role), tableDescr);
        }
    }
}
