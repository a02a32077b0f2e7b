/*
 * Writes the document section for one server login, taking the login from the inherited
 * serverObject and lookup data from context, so serverObject must be set before Generate runs.
 * Generate emits a bookmarked title, then a property table for the login and a table of database
 * users mapped to it. It follows with a table of roles that hold the login and, if DDL output is
 * enabled, the login's CREATE script. GetUserMappings supplies the user table and keeps only the
 * mappings whose database and user both exist in context.Server.DatabasesUsers. The partial
 * progress counter advances once, after all output for the login is written.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Common.Documenter.Generators;
using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Internal;
using SelsaRen.Common.Documenter.Internal.ColumnGenerators;
using static SelsaRen.Common.ServerScripting.Login;
using SelsaRen.Common.Logging;
namespace SelsaRen.Common.Documenter.ServerGenerators
{
    /// <summary>
    /// Class for generating server login server object
    /// </summary>
    internal class ServerLoginGenerator : BaseServerObjectGenerator
    {
        /// <summary>
        /// Initializes a new instance of the <see>ServerLoginGenerator</see> class.
        /// </summary>
        public ServerLoginGenerator(ServerContext context) : base(context)
        {
        }

        /// <summary>
        /// Generates server login section
        /// </summary>
        internal override void Generate(DocumentGenerator generator)
        {
            generator.SetStyle(StyleTypes.Header);
            // The title text is written between StartBookmark and EndBookmark, so the bookmark
            // covers the "Login: " prefix plus the qualified name and nothing after it.
            generator.StartBookmark(context, serverObject);
            generator.Write("Login: ");
            // The qualified name is built with generator.Options, so the same login can print
            // differently under different document options.
            generator.WriteLine(serverObject.GetQualifiedName(generator.Options));
            generator.EndBookmark();

            // Progress text gives the object kind "login", the login's own name and the value of
            // context.Server.Server.
            generator.SetPartialProgressText(Resources.PROGRESS_DOCUMENTING_SERVER_OBJECT, "login", serverObject.Login.Name, context.Server.Server);

            generator.SetStyle(StyleTypes.SecondaryHeader);
            generator.WriteLine("Login Properties ");

            // This table describes the single serverObject rather than a list, so the row counter
            // is switched off.
            TableDescription<ServerContext, ServerObject> loginProperties = new TableDescription<ServerContext, ServerObject>();
            loginProperties.ShowCount = false;

            // Each remaining column pairs a DelegateHelper accessor with a caption. Only the
            // "System" and "Enabled" yes/no columns get an explicit WidthDescription of 100.0.
            loginProperties.Columns.Add(new TableColumnServerObjectNameGenerator(false));
            loginProperties.Columns.Add(new TableColumnDataGenerator<ServerContext, ServerObject>(new TableColumnDataGenerator<ServerContext, ServerObject>.GetStringDataSimple(DelegateHelper.GetLoginFriendlyName), "Friendly Name"));
            loginProperties.Columns.Add(new TableColumnDataGenerator<ServerContext, ServerObject>(new TableColumnDataGenerator<ServerContext, ServerObject>.GetStringDataSimple(DelegateHelper.GetLoginLanguage), "Language"));
            loginProperties.Columns.Add(new TableColumnYesNoGenerator<ServerContext, ServerObject>(new TableColumnYesNoGenerator<ServerContext, ServerObject>.GetBooleanValue(DelegateHelper.GetIsSystemServerLogin), "System", new WidthDescription(100.0)));
            // Default Database uses a database-link column rather than plain text, with the
            // database chosen by DelegateHelper.GetLoginDefaultDatabase.
            loginProperties.Columns.Add(new TableColumnDatabaseLinkGenerator<ServerObject>(new TableColumnDatabaseLinkGenerator<ServerObject>.GetLinkedDatabase(DelegateHelper.GetLoginDefaultDatabase), "Default Database"));
            loginProperties.Columns.Add(new TableColumnYesNoGenerator<ServerContext, ServerObject>(new TableColumnYesNoGenerator<ServerContext, ServerObject>.GetBooleanValue(DelegateHelper.GetLoginIsDenyWindowsAuthentication), "Deny Windows Security Authenticated Connections"));
            loginProperties.Columns.Add(new TableColumnDataGenerator<ServerContext, ServerObject>(new TableColumnDataGenerator<ServerContext, ServerObject>.GetStringDataSimple(DelegateHelper.GetLoginType), "Type"));
            loginProperties.Columns.Add(new TableColumnDataGenerator<ServerContext, ServerObject>(new TableColumnDataGenerator<ServerContext, ServerObject>.GetStringDataSimple(DelegateHelper.GetLoginPermission), "Permissions to Access the Server"));
            loginProperties.Columns.Add(new TableColumnYesNoGenerator<ServerContext, ServerObject>(new TableColumnYesNoGenerator<ServerContext, ServerObject>.GetBooleanValue(DelegateHelper.IsLoginEnabled), "Enabled", new WidthDescription(100.0)));

            // GeneratePropertyTable receives the one serverObject, whereas the two tables below go
            // through GenerateTable with a collection.
            TableGenerator<ServerContext, ServerObject>.GeneratePropertyTable(generator, context, serverObject, loginProperties);

            // The list behind this table can be empty, for example when the login has no Users or
            // all its mappings point at unknown databases, and OnEmptyList gives the text for that
            // case.
            TableDescription<ServerContext, UserMapping> userMapping = new TableDescription<ServerContext, UserMapping>();
            userMapping.Header = "Users with this login";
            userMapping.ShowCount = false;
            userMapping.OnEmptyList = "No users with this login exist";
            userMapping.Columns.Add(new TableColumnDatabaseLinkGenerator<UserMapping>(new TableColumnDatabaseLinkGenerator<UserMapping>.GetLinkedDatabase(DelegateHelper.GetUserMappingDatabase), "Database"));
            userMapping.Columns.Add(new TableColumnDatabaseUserGenerator<UserMapping>(new TableColumnDatabaseUserGenerator<UserMapping>.GetData(DelegateHelper.GetMappingUserData), "User"));

            // GetUserMappings filters first, so only mappings that resolve in
            // context.Server.DatabasesUsers reach the user column generator.
            TableGenerator<ServerContext, UserMapping>.GenerateTable(generator, context, GetUserMappings(), userMapping);

            TableDescription<ServerContext, ServerObject> roles = new TableDescription<ServerContext, ServerObject>();
            roles.Header = "Roles with this login";
            roles.ShowCount = false;
            roles.OnEmptyList = "No roles with this login exist";

            roles.Columns.Add(new TableColumnLinkServerGenerator<ServerObject>(new TableColumnLinkServerGenerator<ServerObject>.GetLinkedObject(DelegateHelper.GetSelf), "Role"));

            // Roles are looked up through the context by the login's name, not read from the login
            // object itself.
            List<ServerObject> rolesData = context.GetRolesByLoginName(serverObject.Login.Name);

            TableGenerator<ServerContext, ServerObject>.GenerateTable(generator, context, rolesData, roles);

            // The script is produced only when DbOptions.PerfomanceIntensive.Ddl is set.
            // ScriptCreate fills the local through its out parameter before
            // Generator.GenerateSqlScript writes it.
            if (generator.Options.DbOptions.PerfomanceIntensive.Ddl)
            {
                string script;
                serverObject.Login.ScriptCreate(out script);
                Generator.GenerateSqlScript(generator, script);
            }

            // Exactly one progress step is taken per login, after every table and the optional
            // script.
            generator.SetPartialProgressInc();
        }

        /// <summary>
        /// Gets valid mappings
        /// </summary>
        private IEnumerable<UserMapping> GetUserMappings()
        {
            // A fresh list is always returned, so a login whose Users is null yields an empty
            // sequence instead of null.
            List<UserMapping> userMappings = new List<UserMapping>();
            if (serverObject.Login.Users == null)
            {
                return userMappings;
            }
            foreach (UserMapping userMapping in serverObject.Login.Users)
            {
                // Both names must be non-empty, the database key must exist, and then the user key
                // inside that database's entry must exist. && short-circuits, so the indexer runs
                // only after ContainsKey succeeds. Example: Database "db1", User "u1" is kept only
                // if DatabasesUsers has "db1" and that entry has "u1". If "db1" is absent, the
                // mapping is dropped without indexing.
                if (!string.IsNullOrEmpty(userMapping.Database) && !string.IsNullOrEmpty(userMapping.User) &&
                    context.Server.DatabasesUsers.ContainsKey(userMapping.Database) && context.Server.DatabasesUsers[userMapping.Database].ContainsKey(userMapping.User))
                {
                    userMappings.Add(userMapping);
                }
            }

            return userMappings;
        }

    }
}
