/*
 * Writes the documentation section for one SQL Server instance: a database index table, then each
 * database's own section, then server-level objects and a properties overview. Generate drives the
 * whole flow, and the server data source must be set through the Server property first because
 * every step reads from it. GenerateServerOverview reads server-wide values into a
 * ServerProperties instance and the configuration list into ServerProperty items. It then renders
 * them through TableDescription column delegates that call the static getters of those nested
 * classes. Database queries run under the shared DbMutex lock, and the data source is initialized
 * at the start of Generate and finalized at its end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using SelsaRen.Common.Documenter.Internal;
using SelsaRen.Common.Documenter.Internal.ColumnGenerators;
using SelsaRen.Common.Documenter.Internal.DataSources;
using SelsaRen.Common.Documenter.Helpers;
using System.Data;
using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.ServerGenerators;
using SelsaRen.Common.Formatting;
using SelsaRen.Common.Scripting;
using Microsoft.Data.SqlClient;
using static SelsaRen.Common.Documenter.Classes.StatusReporting;

namespace SelsaRen.Common.Documenter.Generators
{
    /// <summary>
    /// Generator for a single server; it keeps one data source and creates nested generators for
    /// each database and for server objects, handing them contexts built from that same source.
    /// </summary>
    internal class ServerGenerator : Generator
    {
        #region Data Fields

        /// <summary>
        /// Set only through the Server property; Generate dereferences it on its first line, so it
        /// must be assigned before generation.
        /// </summary>
        private ServerDataSource server;

        #endregion

        #region Inner classes

        /// <summary>
        /// Holds the single row of server-wide values read in GenerateServerOverview. The instance,
        /// network and service names are not stored but derived from the raw server name each time
        /// they are read.
        /// </summary>
        private class ServerProperties
        {
            public string CodePage { get; set; } = string.Empty;
            public string Collation { get; set; } = string.Empty;
            /// <summary>
            /// Text after the first backslash of the server name, or empty for a name without one;
            /// for example "HOST\SQL2019" gives "SQL2019" and "HOST" gives an empty string.
            /// </summary>
            private string InstanceName
            {
                get
                {
                    int backSlash = serverName.IndexOf(@"\");
                    if(backSlash >= 0)
                    {
                        return serverName.Substring(backSlash + 1);
                    }
                    return string.Empty;
                }
            }

            public bool IsClustered { get; set; }
            public bool IsFullTextInstalled { get; set; }
            public string Language { get; set; } = string.Empty;
            /// <summary>
            /// Text before the first backslash, or the whole server name when there is none;
            /// "HOST\SQL2019" gives "HOST".
            /// </summary>
            private string NetworkName
            {
                get
                {
                    int backSlash = serverName.IndexOf(@"\");
                    if(backSlash >= 0)
                    {
                        return serverName.Substring(0, backSlash);
                    }
                    return serverName;
                }
            }
            public string ServerVersion { get; set; } = string.Empty;
            /// <summary>
            /// Write-only: the value is read back only through the derived name properties. If it
            /// is never set they work on the empty default, giving empty instance and network names
            /// and MSSQLSERVER as the service name.
            /// </summary>
            public string ServerName
            {
                set
                {
                    serverName = value;
                }
            }
            /// <summary>
            /// A name with an instance part maps to MSSQL$ followed by that part, so "HOST\SQL2019"
            /// gives "MSSQL$SQL2019"; a name with no backslash gives MSSQLSERVER.
            /// </summary>
            private string ServiceName
            {
                get
                {
                    if(!string.IsNullOrEmpty(InstanceName))
                    {
                        return string.Format(System.Globalization.CultureInfo.InvariantCulture, @"MSSQL${0}", InstanceName);
                    }
                    else
                    {
                        return @"MSSQLSERVER";
                    }
                }
            }
            
            #region Static members

            /// <summary>
            /// These static getters let both the public and the private derived properties be bound
            /// as column delegates in GenerateServerOverview.
            /// </summary>
            internal static string GetCodePage(ServerProperties serverProperties)
            {
                return serverProperties.CodePage;
            }

            internal static string GetCollation(ServerProperties serverProperties)
            {
                return serverProperties.Collation;
            }

            internal static string GetInstanceName(ServerProperties serverProperties)
            {
                return serverProperties.InstanceName;
            }

            /// <summary>
            /// Takes a context it does not use because the yes/no column delegate type it is bound
            /// to passes one.
            /// </summary>
            internal static bool GetIsClustered(ServerContext context, ServerProperties serverProperties)
            {
                return serverProperties.IsClustered;
            }

            internal static bool GetIsFullTextInstalled(ServerContext context, ServerProperties serverProperties)
            {
                return serverProperties.IsFullTextInstalled;
            }

            internal static string GetLanguage(ServerProperties serverProperties)
            {
                return serverProperties.Language;
            }

            internal static string GetNetworkName(ServerProperties serverProperties)
            {
                return serverProperties.NetworkName;
            }

            internal static string GetServiceName(ServerProperties serverProperties)
            {
                return serverProperties.ServiceName;
            }

            #endregion

            /// <summary>
            /// Raw name from SERVERPROPERTY('ServerName'), possibly in host\instance form; it
            /// starts empty so the derived getters have a value even when no row is read.
            /// </summary>
            string serverName = string.Empty;
        }

        /// <summary>
        /// One name/value row of the server configuration table; ordering is by name, so List.Sort
        /// in GetServerConfiguration arranges the rows alphabetically.
        /// </summary>
        private class ServerProperty : IComparable<ServerProperty>
        {
            internal ServerProperty(string inName, string inValue)
            {
                name = inName;
                value = inValue;
            }

            #region IComparable<ServerProperty> Members

            /// <summary>
            /// Compares names ordinally while ignoring case, so "Allow updates" and "allow updates"
            /// sort as equal; a null argument throws rather than being ordered first.
            /// </summary>
            public int CompareTo(ServerProperty other)
            {
                if(other == null)
                {
                    throw new ArgumentNullException("other");
                }
                return string.Compare(name, other.name, StringComparison.OrdinalIgnoreCase);
            }

            #endregion

            #region Public methods

            /// <summary>
            /// Static accessors matching the GetStringDataSimple delegate used by the configuration
            /// table columns.
            /// </summary>
            public static string GetName(ServerProperty prop)
            {
                return prop.name;
            }

            public static string GetValue(ServerProperty prop)
            {
                return prop.value;
            }

            #endregion

            #region Class data

            private readonly string name;
            private readonly string value;

            #endregion
        }

        #endregion

        /// <summary>
        /// Write-only entry point for the data source; it must be set before Generate is called.
        /// </summary>
        internal ServerDataSource Server
        {
            set
            {
                this.server = value;
            }
        }

        /// <summary>
        /// The order of steps matters. The data source is initialized before its database list is
        /// read, and graphical dependencies are prepared for all databases before any one is
        /// documented. FinalizeDatasource runs only after the server objects and the overview have
        /// been written.
        /// </summary>
        internal override void Generate(DocumentGenerator generator)
        {
            generator.SetFullProgressText(Resources.PROGRESS_RELOAD_SERVER_METADATA, new object[] { server.Server });
            // Must run before Databases and Version are read, because the next call sizes the
            // progress steps from them.
            server.InitializeDatasource(generator);
            generator.SetFullProgressStep(server.Databases.Count, server.Version);
            generator.SetFullProgressInc();

            // server index
            generator.SetStyle(StyleTypes.Header);
            generator.StartBookmark(server);
            generator.InsertHtml(@"<h1>Server: " + server.Server + @"</h1>");
            generator.EndBookmark();
            generator.SetStyle(StyleTypes.SecondaryHeader);
            generator.WriteLine(@"Database index");

            // write table caption
            generator.SetStyle(StyleTypes.TableCaption);
            WidthDescription[] headerWidths = { new WidthDescription(260), new WidthDescription(65, true), null };
            generator.StartTable(headerWidths, new WidthDescription(95, true));

            // The caption style is saved around InsertCell and restored before writing, so the
            // header text is written in that style.
            generator.SaveStyle();
            generator.InsertCell();
            generator.RestoreStyle();
            generator.Write(@"Database");
            generator.InsertCell();
            generator.Write(@"Description");
            
            generator.EndRow();

            // write table records
            generator.SetStyle(StyleTypes.Table);

            // One row per database, in the order of the Databases collection. The name links to
            // that database's section through a server context, and the second cell holds its
            // description.
            foreach(KeyValuePair<string, Scripting.Scripting> nameAndDatabaseScripting in server.Databases)
            {
                // Each row uses the same save and restore pattern: the table style is forced for
                // the cell, then the saved style is put back before the link is written.
                generator.SaveStyle();

                generator.SetStyle(StyleTypes.Table);
                generator.InsertCell();
                generator.RestoreStyle();
                generator.InsertHyperlink(nameAndDatabaseScripting.Value.Description.Name, new ServerContext(server), nameAndDatabaseScripting.Value);
                generator.InsertCell();

                if (generator.Options.DbOptions.ExtProperties)
                {
                    generator.InsertHtmlExtProp(GeneralHelper.GetDescription(nameAndDatabaseScripting.Value, generator.Options));
                }
                else
                {
                    generator.InsertHtmlExtProp(GeneralHelper.GetDescription(nameAndDatabaseScripting.Value, generator.Options));
                }
               
                generator.EndRow();
            }
            generator.EndTable();

            // Dependencies for every database are prepared in a separate pass, so they are all in
            // place before the first database section is generated in the next loop.
            foreach(KeyValuePair<string, Scripting.Scripting> nameAndDatabaseScripting in server.Databases)
            {
                server.InitializeGraphicalDependencies(nameAndDatabaseScripting.Key, generator.Options);
            }

            // Partial progress is sized from the number of databases before any database section
            // starts; the two NextPartial calls after the loop also advance it.
            Progress.Status.InitPartial(38 * server.Databases.Count + 2);
            foreach(KeyValuePair<string, Scripting.Scripting> nameAndDatabaseScripting in server.Databases)
            {
                // Each database gets its own online data source with a connection string built for
                // that database name; the using block disposes it as soon as its section is
                // written, before the next database is processed.
                using(OnlineDatabaseDataSource database = new OnlineDatabaseDataSource(this.server, nameAndDatabaseScripting.Value, generator.Filter, GeneralHelper.GetConnectionString(server, nameAndDatabaseScripting.Key)))
                {
                    DatabaseGenerator databaseGenerator = new DatabaseGenerator(new OnlineDatabaseContext(this.server, database));
                    databaseGenerator.Generate(generator);
                }
            }

            // Server objects are written after all database sections, and the overview after them.
            ServerObjectsGenerator serverObjectsGenerator = new ServerObjectsGenerator(new ServerContext(server));
            serverObjectsGenerator.Generate(generator);
            Progress.Status.NextPartial(true, "Documented server objects");

            // Server properties
            GenerateServerOverview(generator);
            Progress.Status.NextPartial(true, "Documented server overview");

            // Releases what InitializeDatasource set up; it comes last because the overview above
            // still queries the server.
            server.FinalizeDatasource();
            Progress.Status.NextOverall("Documented databases on server: " + server.Server);
        }

        #region Private methods

        /// <summary>
        /// Does nothing unless server properties are enabled in the options. The "Server info"
        /// heading is added here only when server objects are not being documented.
        /// </summary>
        private void GenerateServerOverview(DocumentGenerator generator)
        {
            if(generator.Options.ServerOptions.Properties == false)
            {
                return;
            }

            if(generator.Options.DocumentServerObjects == false)
            {
                generator.InsertHtml(@"<h2>Server info</h2>");
            }
            generator.InsertHtml(@"<h3>Server properties</h3>");
            generator.SetStyle(StyleTypes.Header);
            // Bookmarked as ServerOverview on the same data source, separate from the server
            // bookmark created in Generate.
            generator.StartBookmark(this.server, @"ServerOverview");
            generator.WriteLine(@"Server " + server.Server);
            generator.EndBookmark();
            generator.SetStyle(StyleTypes.SecondaryHeader);
            generator.WriteLine(@"Server properties");

            SqlDataReader reader;
            // Only the query execution is held under the shared DbMutex lock; the rows are read
            // after the lock is released.
            lock (DbMutex.Mutex)
            {
                // Returns one row of server-wide values, with the code page derived from the
                // server collation. The reads below rely on column positions 0 to 6, so reordering
                // the select list means changing those indexes too.
                reader = server.ExecuteQuery(@"select
COLLATIONPROPERTY(cast(SERVERPROPERTY('Collation') as nvarchar(100)), 'CodePage'),
SERVERPROPERTY('ServerName'),
@@LANGUAGE,
SERVERPROPERTY('Collation'),
SERVERPROPERTY('IsClustered'),
SERVERPROPERTY('IsFullTextInstalled'),
@@VERSION"
            );
            }

            // If the query returns no row, the properties keep their empty defaults and false
            // flags, and the tables are still written.
            ServerProperties serverProperties = new ServerProperties();
            if(reader.Read())
            {
                serverProperties.CodePage = BaseSqlServerDataSource.GetStringData(reader, 0);
                serverProperties.ServerName = BaseSqlServerDataSource.GetStringData(reader, 1);
                serverProperties.Language = BaseSqlServerDataSource.GetStringData(reader, 2);
                serverProperties.Collation = BaseSqlServerDataSource.GetStringData(reader, 3);
                serverProperties.IsClustered = BaseSqlServerDataSource.GetBoolData(reader, 4);
                serverProperties.IsFullTextInstalled = BaseSqlServerDataSource.GetBoolData(reader, 5);
                serverProperties.ServerVersion = BaseSqlServerDataSource.GetStringData(reader, 6);
            }
            reader.Close();

            // Columns are bound to the static getters of ServerProperties and rendered as a
            // property table for the single instance.
            TableDescription<ServerContext, ServerProperties> tableDescription = new TableDescription<ServerContext, ServerProperties>();
            tableDescription.Columns.Add(new TableColumnDataGenerator<ServerContext, ServerProperties>(new TableColumnDataGenerator<ServerContext, ServerProperties>.GetStringDataSimple(ServerProperties.GetCodePage), @"Code page"));
            tableDescription.Columns.Add(new TableColumnDataGenerator<ServerContext, ServerProperties>(new TableColumnDataGenerator<ServerContext, ServerProperties>.GetStringDataSimple(ServerProperties.GetNetworkName), @"Network name"));
            tableDescription.Columns.Add(new TableColumnDataGenerator<ServerContext, ServerProperties>(new TableColumnDataGenerator<ServerContext, ServerProperties>.GetStringDataSimple(ServerProperties.GetLanguage), @"Language"));
            tableDescription.Columns.Add(new TableColumnDataGenerator<ServerContext, ServerProperties>(new TableColumnDataGenerator<ServerContext, ServerProperties>.GetStringDataSimple(ServerProperties.GetServiceName), @"Service name"));
            tableDescription.Columns.Add(new TableColumnDataGenerator<ServerContext, ServerProperties>(new TableColumnDataGenerator<ServerContext, ServerProperties>.GetStringDataSimple(ServerProperties.GetInstanceName), @"Instance name"));
            tableDescription.Columns.Add(new TableColumnDataGenerator<ServerContext, ServerProperties>(new TableColumnDataGenerator<ServerContext, ServerProperties>.GetStringDataSimple(ServerProperties.GetCollation), @"Collation"));
            tableDescription.Columns.Add(new TableColumnYesNoGenerator<ServerContext, ServerProperties>(new TableColumnYesNoGenerator<ServerContext, ServerProperties>.GetBooleanValue(ServerProperties.GetIsClustered), @"Is clustered", new WidthDescription(100)));
            tableDescription.Columns.Add(new TableColumnYesNoGenerator<ServerContext, ServerProperties>(new TableColumnYesNoGenerator<ServerContext, ServerProperties>.GetBooleanValue(ServerProperties.GetIsFullTextInstalled), @"Is fulltext search installed", new WidthDescription(210)));
            TableGenerator<ServerContext, ServerProperties>.GeneratePropertyTable(generator, new ServerContext(this.server), serverProperties, tableDescription);

            // Version
            generator.SetStyle(StyleTypes.SecondaryHeader);
            generator.WriteLine(@"Version");
            generator.SetStyle(StyleTypes.Table);
            // The version text from @@VERSION goes alone in a one-cell table.
            WidthDescription[] firstColumnWidths = { new WidthDescription(95, true) };
            generator.StartTable(firstColumnWidths, new WidthDescription(95, true));
            generator.InsertCell();
            generator.Write(serverProperties.ServerVersion);
            generator.EndRow();
            generator.EndTable();

            // Lists server.AllDatabases rather than only the documented Databases, showing a link,
            // the owner and a system flag for each row.
            TableDescription<ServerContext, DbDescription> dbDescription = new TableDescription<ServerContext, DbDescription>();
            dbDescription.Header = @"Databases";
            dbDescription.OnEmptyList = @"No databases exits";
            dbDescription.ObjectNameForCounter = @"database(s)";
            dbDescription.TableWidth = new WidthDescription(95, true);
            dbDescription.Columns.Add(new TableColumnDatabaseLinkGenerator<DbDescription>(new TableColumnDatabaseLinkGenerator<DbDescription>.GetLinkedDatabase(GetDatabaseName), @"Database"));
            dbDescription.Columns.Add(new TableColumnDataGenerator<ServerContext, DbDescription>(new TableColumnDataGenerator<ServerContext, DbDescription>.GetStringDataSimple(GetDatabaseOwnerName), Resources.COLUMN_OWNER));
            dbDescription.Columns.Add(new TableColumnYesNoGenerator<ServerContext, DbDescription>(new TableColumnYesNoGenerator<ServerContext, DbDescription>.GetBooleanValue(GetIsSystemDatabase), @"System", StyleTypes.VerticalMiddle, new WidthDescription(85)));
            TableGenerator<ServerContext, DbDescription>.GenerateTable(generator, new ServerContext(this.server), server.AllDatabases, dbDescription);

            List<ServerProperty> properties = new List<ServerProperty>();
            // Configuration is not queried when the version text contains "Azure", a
            // case-sensitive match; the table below is then rendered from the empty list.
            if (!serverProperties.ServerVersion.Contains("Azure"))
            {
                properties = GetServerConfiguration();
            }

            TableDescription<ServerContext, ServerProperty> serverPropDescription = new TableDescription<ServerContext, ServerProperty>();
            serverPropDescription.Header = @"Server configuration";
            serverPropDescription.ShowCount = false;
            serverPropDescription.TableWidth = new WidthDescription(95, true);
            serverPropDescription.Columns.Add(new TableColumnDataGenerator<ServerContext, ServerProperty>(new TableColumnDataGenerator<ServerContext, ServerProperty>.GetStringDataSimple(ServerProperty.GetName), @"Parameter name"));
            serverPropDescription.Columns.Add(new TableColumnDataGenerator<ServerContext, ServerProperty>(new TableColumnDataGenerator<ServerContext, ServerProperty>.GetStringDataSimple(ServerProperty.GetValue), @"Value"));
            TableGenerator<ServerContext, ServerProperty>.GenerateTable(generator, new ServerContext(this.server), properties, serverPropDescription);

            // The see-also links come last, after the configuration table.
            GenerateServerOverviewSeeAlsoSection(generator);
        }

        /// <summary>
        /// Returns without output unless server properties and server objects are both documented
        /// and at least one server object type is selected. Otherwise it builds one entry for each
        /// server object kind, with its count, marked as a link when the filter analyzes that type.
        /// </summary>
        private void GenerateServerOverviewSeeAlsoSection(DocumentGenerator generator)
        {
            if(generator.Options.DocumentServerProperties == false || generator.Options.DocumentServerObjects == false
            || GeneralHelper.IsDocumentedTypes(generator, GeneralHelper.ServerObjectTypes) == false)
            {
                return;
            }
            List<SeeAlsoData> seeAlso = new List<SeeAlsoData>
            {
                new DataForInsertLinkOrNothingWithSuffix(
                    linkText: "Alerts",
                    isLink: generator.Filter.IsAnalyzedType(ObjectType.Alert),
                    suffix: "Alerts",
                    count: server.Alerts.Count
                ),
                new DataForInsertLinkOrNothingWithSuffix(
                    linkText: "Backup devices",
                    isLink: generator.Filter.IsAnalyzedType(ObjectType.BackupDevice),
                    suffix: "Backup Devices",
                    count: server.BackupDevices.Count
                ),
                new DataForInsertLinkOrNothingWithSuffix(
                    linkText: "Logins",
                    isLink: generator.Filter.IsAnalyzedType(ObjectType.Login),
                    suffix: "Logins",
                    count: server.Logins.Count
                ),
                new DataForInsertLinkOrNothingWithSuffix(
                    linkText: "Linked servers",
                    isLink: generator.Filter.IsAnalyzedType(ObjectType.LinkedServer),
                    suffix: "Linked Servers",
                    count: server.LinkedServers.Count
                ),
                new DataForInsertLinkOrNothingWithSuffix(
                    linkText: "Jobs",
                    isLink: generator.Filter.IsAnalyzedType(ObjectType.Job),
                    suffix: "Jobs",
                    count: server.Jobs.Count
                ),
                new DataForInsertLinkOrNothingWithSuffix(
                    linkText: "Operators",
                    isLink: generator.Filter.IsAnalyzedType(ObjectType.Operator),
                    suffix: "Operators",
                    count: server.Operators.Count
                ),
                new DataForInsertLinkOrNothingWithSuffix(linkText: "Server roles",
                    isLink: generator.Filter.IsAnalyzedType(ObjectType.ServerRole),
                    suffix: "Server Roles",
                    count: server.ServerRoles.Count
                )
            };
            // Credentials are listed only for servers reported as SQL Server 2005 compatible.
            if(this.server.IsSql2005Compatible)
            {
                seeAlso.Add(new DataForInsertLinkOrNothingWithSuffix(
                    linkText: "Credentials",
                    isLink: generator.Filter.IsAnalyzedType(ObjectType.Credential),
                    suffix: "Credentials",
                    count: server.Credentials.Count
                ));
            }

            // Entries are sorted using SeeAlsoData's own ordering, so the credentials entry added
            // last does not necessarily stay at the end.
            seeAlso.Sort();
            generator.SetStyle(StyleTypes.SecondaryHeader);
            generator.WriteLine(Resources.SEE_ALSO);
            generator.SetStyle(StyleTypes.Section);
            foreach(SeeAlsoData item in seeAlso)
            {
                InsertSeeAlsoItem(generator, item, server);
            }
        }
        /// <summary>
        /// Supplies the text for the database link column.
        /// </summary>
        private static string GetDatabaseName(DbDescription dbDescription)
        {
            return dbDescription.Name;
        }

        /// <summary>
        /// Looks up the owner on the data source by database id, which is why this is an instance
        /// method unlike its neighbours.
        /// </summary>
        private string GetDatabaseOwnerName(DbDescription dbDescription)
        {
            return server.GetDbOwner(dbDescription.Id);
        }

        /// <summary>
        /// Exact, case-sensitive match against the four system database names: "tempdb" counts as a
        /// system database, while "Master" or a user database called "master_copy" does not.
        /// </summary>
        private static bool GetIsSystemDatabase(ServerContext context, DbDescription dbDescription)
        {
            List<string> list = new List<string>() { @"master", @"msdb", @"model", @"tempdb" };
            return list.IndexOf(dbDescription.Name) >= 0;
        }

        /// <summary>
        /// Returns configuration rows sorted by name. SQL Server 2005-compatible servers are read
        /// from sys.sysconfigures and others from sysconfigures, and both queries select the same
        /// two columns.
        /// </summary>
        private List<ServerProperty> GetServerConfiguration()
        {
            List<ServerProperty> properties = new List<ServerProperty>();
            SqlDataReader reader;
            if(this.server.IsSql2005Compatible)
            {
                lock (DbMutex.Mutex)
                {
                    reader = server.ExecuteQuery(@"select comment, value from sys.sysconfigures order by comment");
                }
            }
            else
            {
                lock (DbMutex.Mutex)
                {
                    reader = server.ExecuteQuery(@"select comment, value from sysconfigures order by comment");
                }
            }
            while(reader.Read())
            {
                // Column 1 is read as a 32-bit integer and formatted with the invariant culture,
                // so a value such as 2147483647 is written without group separators.
                properties.Add(new ServerProperty(reader.GetString(0), reader.GetInt32(1).ToString(System.Globalization.CultureInfo.InvariantCulture)));
            }
            reader.Close();
            // Sorted again with the case-insensitive CompareTo, so the final order does not depend
            // on the collation the server used for ORDER BY.
            properties.Sort();
            return properties;
        }
        #endregion
    }
}
