using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using SelsaRen.Common.Dependency;
using SelsaRen.Common.Scripting;
using SelsaRen.Diff.Engine.Datasources;
using SelsaRen.Diff.Engine.Db;

namespace SelsaRen.Diff.Engine
{
    /// <summary>
    /// One side of a comparison: where its metadata comes from (a live database or a snapshot)
    /// and the catalog of objects loaded from there.
    /// </summary>
    public class DatabaseMetadataCatalog : IDisposable
    {
        private readonly CoreProject m_project;
        private readonly ConnectionIndex m_index;
        private IDatasource m_datasource;

        public DatabaseMetadataCatalog(CoreProject project, ConnectionIndex index)
        {
            m_project = project;
            m_index = index;
            DatabaseInfo = new DiffSession();
            Catalog = new Scripting();
        }

        public DiffSession DatabaseInfo { get; set; }

        public Scripting Catalog { get; set; }

        public bool IsSource
        {
            get { return m_index == ConnectionIndex.Master; }
        }

        public int ServerVersion
        {
            get { return Catalog.Description.ServerVersion; }
            set { Catalog.Description.ServerVersion = value; }
        }

        public int DbVersion
        {
            get { return Catalog.Description.Version; }
            set { Catalog.Description.Version = value; }
        }

        public ScriptCompatibilityLevel ServerCompatibilityLevel
        {
            get { return m_project.GetCompatibilityLevel(ServerVersion); }
        }

        public ConnectionMode ConnectionMode
        {
            get
            {
                return DatabaseInfo.DiffSourceType == DiffDataSourceType.Snapshot || DatabaseInfo.DiffSourceType == DiffDataSourceType.Backup
                    ? ConnectionMode.Snapshot
                    : ConnectionMode.SQLConnection;
            }
        }

        public bool IsOffline
        {
            get { return ConnectionMode == ConnectionMode.Snapshot; }
        }

        public bool IsAmazonRds
        {
            get { return Catalog.Description.IsRDS; }
        }

        public string CurrentUser
        {
            get { return Catalog.FormatProvider.CurrentUser; }
        }

        public bool NeedReparsing { get; set; }

        /// <summary>
        /// The logon data of this side as the project file keeps it.
        /// </summary>
        public string AsXml
        {
            get { return DiffSession.GetXmlString(DatabaseInfo, (int)m_index, false, false); }
            set { ParseDatabaseInfoXml(value); }
        }

        public void ParseDatabaseInfoXml(string session)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml(session);
            DiffSession.ParseDatabaseInfoXml(DatabaseInfo, doc.DocumentElement, true, false);
        }

        /// <summary>
        /// Prepares the catalog to be loaded from the live database; a script-folder or
        /// source-control side is read from its files by ReloadAndParseScriptFolder instead.
        /// </summary>
        public void InitCatalog()
        {
            Catalog.FormatProvider.Options = m_project.Options;
            Catalog.FormatProvider.Summaries = m_project.Summaries;
            if (DatabaseInfo.DiffSourceType == DiffDataSourceType.ScriptFolder || DatabaseInfo.DiffSourceType == DiffDataSourceType.SourceControl)
                return;
            Catalog.Init(new SqlConnection(DatabaseInfo.ConnectionString));
        }

        /// <summary>
        /// Loads the catalog from this side's offline source (a snapshot file or a script folder).
        /// </summary>
        public void ReloadDatasource(bool forceRefresh)
        {
            Catalog.FormatProvider.Options = m_project.Options;
            Catalog.FormatProvider.Summaries = m_project.Summaries;
            if (m_datasource == null || forceRefresh)
            {
                if (m_datasource != null)
                    m_datasource.Free();
                m_datasource = DatasourceFactory.CreateDataSource(this);
            }
            m_datasource.Load(forceRefresh, Catalog);
        }

        public void CloseConnection()
        {
            if (m_datasource != null)
            {
                m_datasource.Free();
                m_datasource = null;
            }
        }

        public void Free()
        {
            CloseConnection();
            Catalog.Free();
        }

        public void Dispose()
        {
            Free();
        }

        /// <summary>
        /// The dependency parser of this side, once ParseAndOrderDatabase has run; null before.
        /// </summary>
        public ServerParser Parser { get; private set; }

        /// <summary>
        /// Parses the bodies of the loaded objects so that their dependencies can be looked up.
        /// </summary>
        public void ParseAndOrderDatabase()
        {
            ServerParser parser = new ServerParser();
            var databases = parser.ConnectToDatabases(new IScripting[] { Catalog });
            parser.ParseDatabase(databases[0].DatabaseName);
            Parser = parser;
        }

        /// <summary>
        /// Reloads this side from its source and parses it again.
        /// </summary>
        public void ReloadAndParseScriptFolder(bool refresh, bool doRetrievingFromSC, StringBuilder errors)
        {
            ReloadDatasource(refresh);
            if (Parser != null)
                ParseAndOrderDatabase();
        }

        /// <summary>
        /// The objects the object refers to, as the parser found them; null when it was not parsed.
        /// </summary>
        public DependencyArray GetObjectDependencies(SqlObject obj)
        {
            if (Parser == null || obj == null)
                return null;
            foreach (ParsedObject parsed in Parser.GetAllParsedObjects())
            {
                if (ReferenceEquals(parsed.ScripterSqlObject, obj))
                    return parsed.Dependencies;
            }
            return null;
        }

        /// <summary>
        /// Whether objects of the class belong to a schema (owner) on this side's server version.
        /// </summary>
        public bool IsSchemaScoped(SqlObjClass objClass)
        {
            switch (objClass)
            {
                case SqlObjClass.Table:
                case SqlObjClass.View:
                case SqlObjClass.Procedure:
                case SqlObjClass.Function:
                case SqlObjClass.Trigger:
                case SqlObjClass.Rule:
                case SqlObjClass.Default:
                case SqlObjClass.DataType:
                case SqlObjClass.Synonym:
                case SqlObjClass.XmlSchemaCollection:
                case SqlObjClass.Queue:
                case SqlObjClass.Sequence:
                case SqlObjClass.SecurityPolicy:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// The object class of the model that a parsed dependency's class stands for; Unknown when none does.
        /// </summary>
        public static SqlObjClass ItemClassToSqlObjClass(ItemClass itemClass)
        {
            switch (itemClass)
            {
                case ItemClass.Table: return SqlObjClass.Table;
                case ItemClass.View: return SqlObjClass.View;
                case ItemClass.StoredProc: return SqlObjClass.Procedure;
                case ItemClass.UserFunc:
                case ItemClass.Aggregate: return SqlObjClass.Function;
                case ItemClass.Trigger: return SqlObjClass.Trigger;
                case ItemClass.Rule: return SqlObjClass.Rule;
                case ItemClass.Default: return SqlObjClass.Default;
                case ItemClass.DDLTrigger: return SqlObjClass.DDLTrigger;
                case ItemClass.UserType: return SqlObjClass.DataType;
                case ItemClass.Queue: return SqlObjClass.Queue;
                case ItemClass.Assembly: return SqlObjClass.Assembly;
                case ItemClass.ApplicationRole: return SqlObjClass.AppRole;
                case ItemClass.Certificate: return SqlObjClass.Certificate;
                case ItemClass.Schema: return SqlObjClass.Schema;
                case ItemClass.Contract: return SqlObjClass.Contract;
                case ItemClass.MessageTypeObject: return SqlObjClass.MessageType;
                case ItemClass.XmlSchemaCollection: return SqlObjClass.XmlSchemaCollection;
                case ItemClass.RemServiceBinding: return SqlObjClass.RemoteServiceBinding;
                case ItemClass.Route: return SqlObjClass.Route;
                case ItemClass.Service: return SqlObjClass.Service;
                case ItemClass.Synonym: return SqlObjClass.Synonym;
                case ItemClass.PartitionFunction: return SqlObjClass.PartitionFunction;
                case ItemClass.PartitionScheme: return SqlObjClass.PartitionScheme;
                case ItemClass.EventNotification: return SqlObjClass.EventNotification;
                case ItemClass.FulltextCatalog: return SqlObjClass.FulltextCatalog;
                case ItemClass.Role: return SqlObjClass.Role;
                case ItemClass.User: return SqlObjClass.User;
                case ItemClass.AsymmetricKey: return SqlObjClass.AsymmetricKey;
                case ItemClass.Credential: return SqlObjClass.Credential;
                case ItemClass.SymmetricKey: return SqlObjClass.SymmetricKey;
                case ItemClass.FulltextStopList: return SqlObjClass.FulltextStopList;
                case ItemClass.SearchPropertyList: return SqlObjClass.SearchPropertyList;
                case ItemClass.Sequence: return SqlObjClass.Sequence;
                case ItemClass.ExternalDataSource: return SqlObjClass.ExternalDataSource;
                case ItemClass.ExternalFileFormat: return SqlObjClass.ExternalFileFormat;
                default: return SqlObjClass.Unknown;
            }
        }

        /// <summary>
        /// The names of the users of this side's loaded catalog.
        /// </summary>
        public string[] GetUsersList()
        {
            List<string> users = new List<string>();
            foreach (ISqlObject user in Catalog.Users)
                users.Add(user.Name);
            return users.ToArray();
        }

        /// <summary>
        /// Whether an expression calls the function, by its name alone or with its owner.
        /// </summary>
        public static bool ContainsFunctionCall(SqlObject function, string text)
        {
            if (function == null || string.IsNullOrEmpty(text))
                return false;

            string name = @"(\[" + Regex.Escape(function.Name) + @"\]|\b" + Regex.Escape(function.Name) + @"\b)";
            string owner = @"((\[" + Regex.Escape(function.Owner ?? string.Empty) + @"\]|\b" + Regex.Escape(function.Owner ?? string.Empty) + @"\b)\s*\.\s*)?";
            return Regex.IsMatch(text, owner + name + @"\s*\(", RegexOptions.IgnoreCase);
        }
    }
}
