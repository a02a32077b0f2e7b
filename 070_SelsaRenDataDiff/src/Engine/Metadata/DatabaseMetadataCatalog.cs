using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.Xml;
using SelsaRen.Common.Scripting;
using SelsaRen.DataDiff.Engine.Data.CatalogObjects;
using SelsaRen.DataDiff.Engine.Db;
using SelsaRen.DataDiff.Engine.Model;
using SelsaRen.DataDiff.Engine.SourceControls;

namespace SelsaRen.DataDiff.Engine.Metadata
{
    /// <summary>
    /// One side of a data comparison: where its metadata and rows come from (a live database, a
    /// script folder or source control), the catalog of tables and views loaded from there, and
    /// the readers that hand over its rows in key order.
    /// </summary>
    public class DatabaseMetadataCatalog : IDisposable
    {
        private const string ArtificialGuid = "97062C6DC5054FACBAC14B52C4A48D46";
        private readonly ICoreProject project;
        private SqlConnection connection;

        public DatabaseMetadataCatalog(ICoreProject project, ConnectionIndex index)
        {
            this.project = project;
            Index = index;
            DatabaseInfo = new DataDiffSession();
            Scripter = new Scripting();
            ScriptFolderInfo = new ScriptFolderInfo { Project = project, Catalog = Scripter };
        }

        public ConnectionIndex Index { get; }

        public DataDiffSession DatabaseInfo { get; set; }

        /// <summary>
        /// The catalog of this side's objects.
        /// </summary>
        public IScripting Scripter { get; set; }

        public ScriptFolderInfo ScriptFolderInfo { get; }

        public int ServerVersion
        {
            get { return Scripter.Description.ServerVersion; }
            set { Scripter.Description.ServerVersion = value; }
        }

        public int DBVersion
        {
            get { return Scripter.Description.Version; }
            set { Scripter.Description.Version = value; }
        }

        public bool IsBackupDataSource => DatabaseInfo.DataDiffSourceType == DataDiffSourceType.Backup;

        public bool IsScriptFolder => DatabaseInfo.DataDiffSourceType == DataDiffSourceType.ScriptFolder;

        public bool IsSourceControl => DatabaseInfo.DataDiffSourceType == DataDiffSourceType.SourceControl;

        public bool IsOffline => IsBackupDataSource || IsScriptFolder || IsSourceControl;

        public bool Connected => IsOffline || (connection != null && connection.State == ConnectionState.Open);

        /// <summary>
        /// Whether the login owns the database; offline sources need no rights.
        /// </summary>
        public bool IsDbo
        {
            get
            {
                if (IsOffline)
                    return true;
                using (SqlCommand cmd = new SqlCommand("SELECT IS_MEMBER('db_owner')", connection))
                {
                    object result = cmd.ExecuteScalar();
                    return result is int && (int)result == 1;
                }
            }
        }

        public string DataSourceNameForScript
        {
            get
            {
                if (IsScriptFolder || IsSourceControl)
                    return DatabaseInfo.LocalScriptPath;
                return DatabaseInfo.ServerName + "." + DatabaseInfo.DatabaseName;
            }
        }

        /// <summary>
        /// The logon data of this side as the project file keeps it.
        /// </summary>
        public string AsXml
        {
            get
            {
                XmlDocument doc = new XmlDocument();
                XmlElement e = doc.CreateElement("LogOnInfo");
                e.SetAttribute("Index", ((int)Index).ToString(System.Globalization.CultureInfo.InvariantCulture));
                e.SetAttribute("SourceType", DatabaseInfo.DataDiffSourceType.ToString());
                e.SetAttribute("ServerName", DatabaseInfo.ServerName ?? string.Empty);
                e.SetAttribute("DatabaseName", DatabaseInfo.DatabaseName ?? string.Empty);
                e.SetAttribute("Trusted", DatabaseInfo.TrustedConnection ? "1" : "0");
                e.SetAttribute("Login", DatabaseInfo.Login ?? string.Empty);
                e.SetAttribute("LocalScriptPath", DatabaseInfo.LocalScriptPath ?? string.Empty);
                doc.AppendChild(e);
                return doc.OuterXml;
            }
            set { ParseDataSource(value, true); }
        }

        public void ParseDataSource(string session, bool use192BitDecryption)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml(session);
            XmlElement e = doc.DocumentElement;
            if (e.HasAttribute("SourceType"))
                DatabaseInfo.DataDiffSourceType = (DataDiffSourceType)Enum.Parse(typeof(DataDiffSourceType), e.GetAttribute("SourceType"));
            DatabaseInfo.ServerName = e.GetAttribute("ServerName");
            DatabaseInfo.DatabaseName = e.GetAttribute("DatabaseName");
            DatabaseInfo.TrustedConnection = e.GetAttribute("Trusted") != "0";
            DatabaseInfo.Login = e.GetAttribute("Login");
            if (e.HasAttribute("LocalScriptPath") && e.GetAttribute("LocalScriptPath").Length > 0)
                DatabaseInfo.LocalScriptPath = e.GetAttribute("LocalScriptPath");
        }

        /// <summary>
        /// Opens the connection of a live database; offline sources have none to open.
        /// </summary>
        public bool Connect()
        {
            if (IsOffline)
                return true;
            if (connection == null)
                connection = new SqlConnection(DatabaseInfo.BuildConnectionString());
            if (connection.State != ConnectionState.Open)
                connection.Open();
            return true;
        }

        /// <summary>
        /// Loads this side's tables and views: from the live database through its connection, or
        /// from the script folder's files.
        /// </summary>
        public bool Load(bool forceRefresh, StringBuilder errors)
        {
            if (IsBackupDataSource)
                throw new NotSupportedException("Backups are read by the native engine, which is not part of this build.");
            if (IsScriptFolder || IsSourceControl)
            {
                ScriptFolderInfo.Init(DatabaseInfo);
                ScriptFolderInfo.SetFolderPath(DatabaseInfo.LocalScriptPath, forceRefresh);
                ScriptFolderInfo.ReloadFolder(forceRefresh, Index == ConnectionIndex.Master ? project.MapDbTypeToFileName1 : project.MapDbTypeToFileName2, errors);
                return true;
            }
            Connect();
            return ((Scripting)Scripter).Init(connection);
        }

        /// <summary>
        /// Rows of the table in key order. Field 0 is a placeholder, then come the key columns and
        /// the data columns of this side, as CacheFileReader lays them out.
        /// </summary>
        public IDataReader GetDataReader(CatalogDataObject co, ITabledObject table, CatalogDataColumn[] keyColumns, CatalogDataColumn[] dataColumns)
        {
            bool isMaster = Index == ConnectionIndex.Master;
            if (IsBackupDataSource)
                throw new NotSupportedException("Backups are read by the native engine, which is not part of this build.");
            if (IsScriptFolder || IsSourceControl)
            {
                string directory = System.IO.Path.Combine(DatabaseInfo.LocalScriptPath, "Tables", "StaticData");
                StaticDataObject staticData = new StaticDataObject
                {
                    SourceControlDirectory = DatabaseInfo.LocalScriptPath,
                    SourceControlProject = DatabaseInfo.LocalScriptPath,
                    StaticDataSqlFile = System.IO.Path.Combine(directory, table.Owner + "." + table.Name + " [Data].sql")
                };
                return StaticDataUpdater.Instance.GetDataReader(staticData, co, Scripter, table, keyColumns, dataColumns);
            }

            StringBuilder select = new StringBuilder("SELECT CONVERT(nvarchar(4000), NULL) AS " + SqlHelper.SquareQuoted(ArtificialGuid));
            StringBuilder orderBy = new StringBuilder();
            foreach (CatalogDataColumn c in keyColumns)
            {
                select.Append(", ").Append(isMaster ? c.Helper.MasterColumnForSelectFormat : c.Helper.TargetColumnForSelectFormat);
                if (orderBy.Length > 0)
                    orderBy.Append(", ");
                orderBy.Append(isMaster ? c.Helper.MasterColumnForOrderByFormat : c.Helper.TargetColumnForOrderByFormat);
            }
            foreach (CatalogDataColumn c in dataColumns)
            {
                select.Append(", ").Append(isMaster ? c.Helper.MasterColumnForSelectFormat : c.Helper.TargetColumnForSelectFormat);
            }
            select.Append(" FROM ").Append(SqlHelper.BuildQualifiedName(table.Owner, table.Name));
            select.Append(" ORDER BY ").Append(orderBy);

            Connect();
            SqlCommand command = new SqlCommand(select.ToString(), connection);
            command.CommandTimeout = 0;
            return command.ExecuteReader();
        }

        /// <summary>
        /// Code page of a char/text column's collation on the live server.
        /// </summary>
        public int GetCodePage(ISqlTabledObjectColumn column)
        {
            if (string.IsNullOrEmpty(column.Collation))
                return -1;
            if (connection == null)
                return Collations.GetCodePage(column.Collation);
            using (SqlCommand cmd = new SqlCommand("SELECT COLLATIONPROPERTY(@collation, 'CodePage')", connection))
            {
                cmd.Parameters.AddWithValue("@collation", column.Collation);
                object result = cmd.ExecuteScalar();
                return result is int ? (int)result : Collations.GetCodePage(column.Collation);
            }
        }

        public int GetCodePageBackup(ISqlTabledObjectColumn column)
        {
            throw new NotSupportedException("Backups are read by the native engine, which is not part of this build.");
        }

        public void CloseConnection()
        {
            if (connection != null)
            {
                connection.Close();
                connection = null;
            }
        }

        public void Free()
        {
            CloseConnection();
            Scripter.Free();
            ScriptFolderInfo.Clear();
        }

        public void Dispose()
        {
            Free();
        }
    }
}
