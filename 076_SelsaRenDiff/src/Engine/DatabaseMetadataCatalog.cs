using System;
using System.Data.SqlClient;
using System.Text.RegularExpressions;
using System.Xml;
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

        public DiffSession DatabaseInfo { get; private set; }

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
        /// Prepares the catalog to be loaded from the live database.
        /// </summary>
        public void InitCatalog()
        {
            Catalog.Init(new SqlConnection(DatabaseInfo.ConnectionString));
        }

        /// <summary>
        /// Loads the catalog from this side's offline source (a snapshot file).
        /// </summary>
        public void ReloadDatasource(bool forceRefresh)
        {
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
