using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;
using Microsoft.Data.SqlClient;
using SelsaRen.Common.Dependency;
using SelsaRen.Common.DependencyExplorer.Integration;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.ServerScripting;

namespace SelsaRen.Common.Documenter.Internal.DataSources
{
    /// <summary>
    /// A live SQL Server documented as a whole: its databases, each read through its
    /// own Scripting model, and its server objects (logins, jobs, alerts...), read through a server-level model.
    /// The connection settings are read from the project like those of ServerLoaderDatasource.
    /// Dependencies are parsed per database (as OfflineDatabaseDataSource does for a snapshot); graphical dependencies
    /// are drawn by the dependency explorer's console through DependencyExplorerWrapper (181).
    /// </summary>
    internal class ServerDataSource : DataSource, IComparable<ServerDataSource>, IDisposable
    {
        private SqlConnection m_connection;

        internal override GetConnectionOptions GetConnectionOptionsEvent { get; set; }

        public string Server { get; set; }
        public string Login { get; set; }
        public string Password { get; set; }
        public bool TrustedConnection { get; set; }
        public string Key => Server;
        public string Version { get; private set; }
        public bool CaseSensitive { get; private set; }
        public bool IsSql2005Compatible { get; private set; }

        /// <summary>Selected database names; empty means every user database.</summary>
        public List<string> DatabaseNames { get; } = new List<string>();

        public Dictionary<string, Scripting.Scripting> Databases { get; } = new Dictionary<string, Scripting.Scripting>(StringComparer.OrdinalIgnoreCase);
        public Dictionary<string, Dictionary<string, SqlObject>> DatabasesUsers { get; } = new Dictionary<string, Dictionary<string, SqlObject>>(StringComparer.OrdinalIgnoreCase);
        public List<DbDescription> AllDatabases { get; } = new List<DbDescription>();

        public List<ServerObject> Alerts { get; } = new List<ServerObject>();
        public List<ServerObject> BackupDevices { get; } = new List<ServerObject>();
        public List<ServerObject> Credentials { get; } = new List<ServerObject>();
        public List<ServerObject> Jobs { get; } = new List<ServerObject>();
        public List<ServerObject> LinkedServers { get; } = new List<ServerObject>();
        public List<ServerObject> Logins { get; } = new List<ServerObject>();
        public List<ServerObject> Operators { get; } = new List<ServerObject>();
        public List<ServerObject> ServerRoles { get; } = new List<ServerObject>();

        public int CompareTo(ServerDataSource other)
        {
            return string.CompareOrdinal(Server, other.Server);
        }

        /// <summary>A file name in the given folder made from the key, with the characters a file name can't hold replaced.</summary>
        public static string GetTempFileName(string folder, string key)
        {
            string name = key ?? string.Empty;
            foreach (char c in Path.GetInvalidFileNameChars())
                name = name.Replace(c, '_');
            return Path.Combine(folder, name);
        }

        internal SqlDataReader ExecuteQuery(string query)
        {
            if (m_connection == null)
                m_connection = GeneralHelper.CreateSqlConnection(this, "master");
            using (SqlCommand command = new SqlCommand(query, m_connection))
            {
                return command.ExecuteReader();
            }
        }

        public List<string> GetLinkedServerNames()
        {
            return LinkedServers.Select(l => l.Name).ToList();
        }

        public string GetDbOwner(int databaseId)
        {
            DbDescription db = AllDatabases.FirstOrDefault(d => d.Id == databaseId);
            return db == null ? string.Empty : db.Owner;
        }

        public ServerObject GetLoginByName(string name)
        {
            return Logins.FirstOrDefault(l => string.Equals(l.Name, name, CaseSensitive ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase));
        }

        private readonly Dictionary<string, ServerParser> m_serverParsers = new Dictionary<string, ServerParser>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, SortedDictionary<string, ParsedObject>> m_parsedObjects = new Dictionary<string, SortedDictionary<string, ParsedObject>>(StringComparer.OrdinalIgnoreCase);

        /// <summary>Has the dependency explorer's console load the database, so that its objects' graphs can be drawn.</summary>
        public void InitializeGraphicalDependencies(string databaseName, Options.DocOptions options)
        {
            if (!options.DbOptions.PerfomanceIntensive.GraphicDependencies || !options.DbOptions.PerfomanceIntensive.ExplicitlyParse)
                return;
            DependencyExplorerWrapper.Initialize(Server, databaseName, GeneralHelper.GetConnectionString(this, databaseName),
                options.DbOptions.GraphicDependencyScale, options.DbOptions.MaxChildrenDepthLevel, options.DbOptions.GraphicDependencyLayout,
                options.DbOptions.GraphicDependencyType, options.DbOptions.DependencyUseShortName, null);
        }

        /// <summary>An object the parse did not reach has no graph to draw.</summary>
        internal bool SkipGraphicDependencies(Scripting.Scripting scripting, ISqlObject obj)
        {
            ParsedObject parsedObject;
            return GetDependency2Object(scripting, obj, out parsedObject) == null;
        }

        /// <summary>The image file of the object's dependency graph, drawn by the dependency explorer's console; null when none was drawn.</summary>
        internal string GetGraphicDependencies(Scripting.Scripting scripting, ISqlObject obj)
        {
            string file = GetTempFileName(DocumentGenerator.IntermediaryFolder,
                string.Format(CultureInfo.InvariantCulture, "{0}.{1}.{2}.jpeg", Server, scripting.Description.Name, obj.Key));
            if (File.Exists(file))
                File.Delete(file);
            if (!DependencyExplorerWrapper.CreateImage(Server, scripting.Description.Name, obj.Owner, obj.Name, file) || !File.Exists(file))
                return null;
            return file;
        }

        internal Dependency2 GetDependency2Object(Scripting.Scripting scripting, ISqlObject obj, out ParsedObject parsedObject)
        {
            parsedObject = null;
            SortedDictionary<string, ParsedObject> parsedObjects;
            if (scripting == null || obj == null || !m_parsedObjects.TryGetValue(scripting.Description.Name, out parsedObjects))
                return null;

            string key = string.Format(CultureInfo.InvariantCulture, "{0}.{1}.{2}",
                scripting.Description.ServerName, scripting.Description.Name, obj.Key);
            if (!parsedObjects.TryGetValue(key, out parsedObject))
                return null;
            return m_serverParsers[scripting.Description.Name].GetObjectDependencies2(parsedObject);
        }

        /// <summary>Parses the database's objects for their dependencies when the options ask for them.</summary>
        internal void InitializeScriptingAndDependenciesForDatabase(string databaseName, DocumentGenerator generator)
        {
            Scripting.Scripting scripting;
            if (!NeedLoadDependencies(generator.Options) || !Databases.TryGetValue(databaseName, out scripting))
                return;

            ServerParser parser = new ServerParser();
            parser.ConnectToDatabases(new IScripting[] { scripting });
            ServerParser.MaxDepLevel = generator.Options.DbOptions.MaxChildrenDepthLevel;
            if (generator.OnParseError != null)
                parser.OnParseError = generator.OnParseError;
            parser.ParseServer(true);

            SortedDictionary<string, ParsedObject> parsedObjects = new SortedDictionary<string, ParsedObject>();
            foreach (ParsedObject parsedObject in parser.GetAllParsedObjects())
            {
                if (parsedObject.ScripterSqlObject == null)
                    continue;
                parsedObjects[string.Format(CultureInfo.InvariantCulture, "{0}.{1}.{2}",
                    parsedObject.ServerName, parsedObject.DatabaseName, parsedObject.ScripterSqlObject.Key)] = parsedObject;
            }
            m_serverParsers[databaseName] = parser;
            m_parsedObjects[databaseName] = parsedObjects;
        }

        /// <summary>Frees the database's parse once its documentation is written.</summary>
        internal void FinalizeScriptingAndDependenciesForDatabase(string databaseName, Options.DocOptions options)
        {
            m_serverParsers.Remove(databaseName);
            m_parsedObjects.Remove(databaseName);
        }

        private static bool NeedLoadDependencies(Options.DocOptions options)
        {
            return options.DbOptions.PerfomanceIntensive.ExplicitlyParse || options.DbOptions.PerfomanceIntensive.Dependencies;
        }

        internal override void InitializeDatasource(DocumentGenerator generator)
        {
            Scripting.Scripting server = new Scripting.Scripting();
            (server.FormatProvider.Options as ScriptingOptions)?.LoadAllObjects(false, true);
            if (!server.Init(new SqlMetadataSource(GeneralHelper.GetConnectionString(this, "master"))))
                throw new Exceptions.ConnectionException(string.Format(CultureInfo.InvariantCulture, "Can't connect to server {0}.", Server));
            server.ReloadObjectsList();
            server.ReloadObjectsMetadata();
            server.LoadDatabasesDescription();

            if (server.Description != null)
            {
                Version = server.Description.ServerVersion.ToString(CultureInfo.InvariantCulture);
                CaseSensitive = !server.Description.IsCaseInsensitive;
                IsSql2005Compatible = server.Description.ServerVersion >= 9;
            }

            AllDatabases.Clear();
            if (server.Databases != null)
                AllDatabases.AddRange(server.Databases);

            Fill(Alerts, server.Alerts, o => new ServerObject((Alert)o));
            Fill(BackupDevices, server.BackupDevicies, o => new ServerObject((BackupDevice)o));
            Fill(Credentials, server.Credentials, o => new ServerObject((Sql2005Credential)o));
            Fill(Jobs, server.Jobs, o => new ServerObject((Job)o));
            Fill(LinkedServers, server.LinkedServers, o => new ServerObject((LinkedServer)o));
            Fill(Logins, server.ServerLogins, o => new ServerObject((global::SelsaRen.Common.ServerScripting.Login)o));
            Fill(Operators, server.Operators, o => new ServerObject((Operator)o));
            Fill(ServerRoles, server.ServerRoles, o => new ServerObject((ServerRole)o));

            foreach (DbDescription db in AllDatabases)
            {
                if (DatabaseNames.Count > 0 ? !DatabaseNames.Contains(db.Name, StringComparer.OrdinalIgnoreCase) : db.Id <= 4)
                    continue;
                Scripting.Scripting scripting = new Scripting.Scripting();
                (scripting.FormatProvider.Options as ScriptingOptions)?.LoadAllObjects(true, false);
                if (!scripting.Init(new SqlMetadataSource(GeneralHelper.GetConnectionString(this, db.Name))))
                    continue;
                scripting.ReloadObjectsList();
                scripting.ReloadObjectsMetadata();
                Databases[db.Name] = scripting;

                Dictionary<string, SqlObject> users = new Dictionary<string, SqlObject>(StringComparer.OrdinalIgnoreCase);
                foreach (SqlObject user in scripting.Users)
                    users[user.Name] = user;
                DatabasesUsers[db.Name] = users;
            }
        }

        private static void Fill(List<ServerObject> list, IObjectsCollection collection, Func<object, ServerObject> make)
        {
            list.Clear();
            if (collection == null)
                return;
            foreach (object o in collection)
                list.Add(make(o));
        }

        internal override void FinalizeDatasource()
        {
            Dispose();
            Databases.Clear();
            DatabasesUsers.Clear();
            Password = null;
        }

        //  <Server>
        //      <Properties Server="..." TrustedConnection="True" Login="..." Password="..." />
        //      <Database Name="..." />
        //  </Server>
        internal override void LoadFromXml(XmlNode node)
        {
            foreach (XmlNode child in node.ChildNodes)
            {
                XmlElement opt = child as XmlElement;
                if (opt == null)
                    continue;
                switch (opt.Name)
                {
                    case XmlTags.PROPERTIES:
                        TrustedConnection = bool.Parse(opt.Attributes[XmlTags.TRUSTEDCONNECTION].Value);
                        Server = opt.Attributes[SelsaRen.Common.Misc.XmlTags.SERVER].Value;
                        Login = opt.Attributes[SelsaRen.Common.Misc.XmlTags.LOGIN]?.Value ?? string.Empty;
                        Password = Crypto.Decrypt(opt.Attributes[SelsaRen.Common.Misc.XmlTags.PASSWORD]?.Value ?? string.Empty);
                        break;
                    case "Database":
                        DatabaseNames.Add(opt.GetAttribute("Name"));
                        break;
                }
            }
        }

        public void Dispose()
        {
            if (m_connection != null)
            {
                m_connection.Dispose();
                m_connection = null;
            }
        }
    }
}
