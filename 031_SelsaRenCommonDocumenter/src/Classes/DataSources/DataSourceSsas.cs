using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;

using SelsaRen.Common.MsSQL.Db;
using SelsaRen.Common.MsSQL.Worker;
using SelsaRen.Common.Documenter.Classes;
using SelsaRen.Common.Documenter.Classes.Objects;
using SelsaRen.Common.Documenter.Classes.Objects.Ssas;
using SelsaRen.Common.Documenter.Controls.Classes;
using SSASLoader.Worker;
using SelsaRen.Common.SsisLoader;
using SelsaRen.Common.SsisLoader.Worker;
using SelsaRen.Common.Misc;

namespace SelsaRen.Common.Documenter.Classes.DataSources
{
    /// <summary>
    /// Contains logic for working with analysis services data sources
    /// </summary>
    public class DataSourceSsas : DataSource
    {
        #region Fields (Private Const)
        private const string XML_DATABASE = "Database";
        private const string XML_DATABASE_NAME = "DatabaseName";
        private const string XML_PROPERTIES = "Properties";
        private const string XML_SERVER = "Server";
        private const string XML_SERVER_MODE = "ServerMode";
        private const string XML_USE_CHECKED = "UseChecked";
        #endregion

        #region Fields (Private)
        private readonly List<string> m_checkedDatabasesOnLoad = new List<string>();
        #endregion

        #region Properties (Public, Overridden, Override)

        /// <summary>
        /// Gets current version of this data source
        /// </summary>
        public override int Version
        {
            get { return 1; }
        }

        #endregion

        #region Constructors (Public)

        /// <summary>
        /// Creates new instance of DataSourceSsas, adds it to specified project
        /// </summary>
        /// <param name="project"> Project to add to </param>
        public DataSourceSsas(DocProject project)
        {
            this.Project = project;
        }
        
        /// <summary>
        /// Creates new instance of DataSourceSsas from specified DocConnectionInfo
        /// </summary>
        /// <param name="dbInfo"> Connection information </param>
        public DataSourceSsas(DocConnectionInfo dbInfo) : base(dbInfo)
        {
            DbInfo.Type = SourceType.Ssas;
        }

        /// <summary>
        /// Creates new instance of DataSourceSsas
        /// </summary>
        public DataSourceSsas()
        {
        }

        #endregion

        #region Properties (Public)

        /// <summary>
        /// Gets collection of checked databases when project was loaded
        /// </summary>
        public ICollection<string> CheckedDatabasesOnLoad
        {
            get { return this.m_checkedDatabasesOnLoad; }
        }

        /// <summary>
        /// Gets or sets reference to SSAS instance data
        /// </summary>
        public SsasInstance Server { get; set; }

        /// <summary>
        /// Gets SSAS type of server
        /// </summary>
        public SsasServerMode ServerMode
        {
            get { return this.Server.ServerMode; }
        }

        #endregion

        #region Methods (Public, Overriden, Override)

        /// <summary>
        /// Checks connection to SQL Server using current connection setting
        /// </summary>
        /// <returns>Returns connection status</returns>
        public override ConnectionResult CheckConnection()
        {
            using (var loader = new SSASMetadataLoader(this.DbInfo.ServerName))
            {
                return loader.CheckConnection() == SSASLoader.Common.ConnectionStatus.Success
                           ? ConnectionResult.Ok
                           : ConnectionResult.Failed;
            }
        }

        /// <summary>
        /// Checks the correctness of this data source
        /// </summary>
        /// <returns> True if data source is correct, false otherwise.</returns>
        public override DataSourceErrorReport CheckCorrectness()
        {
            List<DataSourceCorrectnessReport> errReports = new List<DataSourceCorrectnessReport>();

            return new DataSourceErrorReport(true, errReports.AsReadOnly());
        }

        /// <summary>
        /// Copies all selected databases
        /// </summary>
        /// <returns> True if copying was successfull, false otherwise </returns>
        public override bool CopyToProject()
        {
            // The checked list is rebuilt from the selection, so unchecking in the dialog removes
            // a database.
            this.Server.DbSelection.CheckedDatabases.Clear();

            foreach (DatabaseEntity item in this.Selection.Items)
            {
                // Only databases still known to the server can be checked. Duplicate keys in the
                // selection are added once.
                if (this.Server.DbSelection.AllDatabases.Contains(item.Key) && item.Checked &&
                    !this.Server.DbSelection.CheckedDatabases.Contains(item.Key))
                {
                    this.Server.DbSelection.CheckedDatabases.Add(
                        item.Key,
                        this.Server.DbSelection.AllDatabases[item.Key]);

                    //SSAS currently do not have authentication user
                    //and password properties and so they are not being
                    //transfered from dialog to Selection
                }
            }

            this.Server.DbSelection.UseChecked = this.Selection.UseChecked;

            return true;
        }

        /// <summary>
        /// Loads current data source from the given XML node
        /// </summary>
        /// <param name="project"> Reference to DocProject instance </param>
        /// <param name="element">XML node containing entire object</param>
        /// <param name="version">data source version</param>
        public override void Load(DocProject project, XmlNode element, int version)
        {
            this.Project = project;

            XmlNode properties = element.SelectSingleNode(XML_PROPERTIES);
            bool useChecked = Convert.ToBoolean(properties.Attributes[XML_USE_CHECKED].Value, CultureInfo.InvariantCulture);
            string serverName = properties.Attributes[XML_SERVER].Value;
            // Any server mode text other than Multidimensional, case-insensitive, loads as
            // Tabular.
            SourceType serverType = String.Equals(properties.Attributes[XML_SERVER_MODE].Value, SsasServerMode.Multidimensional.ToString(), StringComparison.InvariantCultureIgnoreCase)
                                        ? SourceType.SsasMultidimensional
                                        : SourceType.SsasTabular;

            // The instance is created without project options.
            this.Server = new SsasInstance(serverName, null);

            DocConnectionInfo connection = new DocConnectionInfo
                                           {
                                               ServerName = serverName
                                           };

            this.Server.DbSelection.UseChecked = useChecked;
            this.Server.ServerInfo.CopyFrom(connection);

            foreach (object node in element.SelectNodes(XML_DATABASE))
            {
                string database = ((XmlNode)node).Attributes[XML_DATABASE_NAME].Value;

                // Save writes only checked databases, so every database read back is added to both
                // the full and the checked list.
                this.Server.DbSelection.AllDatabases.Add(database, new ShortDatabaseInfo(database, serverName, false, 0, false));

                this.Server.DbSelection.CheckedDatabases.Add(database, new ShortDatabaseInfo(database, serverName, false, 0, false));
                
                // Kept so callers can see which databases were checked when the project was
                // loaded, after a reload has rebuilt the lists.
                this.m_checkedDatabasesOnLoad.Add(database);
            }

            // Load registers the server with the project itself and does not go through
            // InitializeDataSource.
            project.SsasServers.Add(this.Server);

            DbInfo = connection;
            DbInfo.Type = serverType;

            // RefreshSelection reloads database names from the server. On failure it only marks
            // the source as disconnected, and the databases read from the file still appear.
            RefreshSelection();
        }

        /// <summary>
        /// Refreshes this data source
        /// </summary>
        /// <returns> True if data source is correct, false otherwise. </returns>
        public override bool RefreshSelection()
        {
            bool success = true;

            if (this.Server != null)
            {
                try
                {
                    // The flag is set before the reload and cleared again if the reload throws, so
                    // it reflects the outcome of this call.
                    DbInfo.Connected = true;
                    this.Server.ReloadDatabaseNamesList();
                }
                catch
                {
                    DbInfo.Connected = false;
                    success = false;
                }
            }

            Selection.Items.Clear();

            foreach (ShortDatabaseInfo item in this.Server.DbSelection.AllDatabases.Values)
            {
                DatabaseEntity entity = new DatabaseEntity();
                entity.SourceType = this.ServerMode == SsasServerMode.Multidimensional
                                        ? SourceType.SsasMultidimensional
                                        : SourceType.SsasTabular;
                entity.Name = item.Name;
                // An entry stays checked only while its name is in CheckedDatabases. A name that
                // is in the checked list but no longer among all databases gets no entry here.
                entity.Checked = this.Server.DbSelection.CheckedDatabases.Contains(item.Name);
                entity.System = item.IsSystem;
                entity.Key = item.Name;
                entity.DatabaseType = false;
                entity.ServerMode = this.ServerMode.ToString();

                Selection.Items.Add(entity);
            }

            Selection.UseChecked = this.Server.DbSelection.UseChecked;

            return success;
        }

        /// <summary>
        /// Writes current data source to the specified element
        /// </summary>
        /// <param name="document"> Reference to XmlDocument instance </param>
        /// <param name="parent"> Element where to write </param>
        public override void Save(XmlDocument document, XmlElement parent)
        {
            // The selection is copied into the server data first, so the file holds what is
            // currently on screen.
            CopyToProject();

            XmlElement properties = document.CreateElement(XML_PROPERTIES);

            properties.SetAttribute(XML_USE_CHECKED, this.Server.DbSelection.UseChecked.ToString());
            properties.SetAttribute(XML_SERVER, this.Server.ServerInfo.ServerName);
            properties.SetAttribute(XML_SERVER_MODE, this.Server.ServerModeString);

            parent.AppendChild(properties);

            // Only checked databases are written, and Load treats each one as checked.
            foreach (ShortDatabaseInfo database in this.Server.DbSelection.CheckedDatabases.Values)
            {
                XmlElement element = document.CreateElement(XML_DATABASE);

                element.SetAttribute(XML_DATABASE_NAME, database.Name);

                parent.AppendChild(element);
            }
        }

        /// <summary>
        /// Shutdown this datasource.
        /// </summary>
        public override void Shutdown()
        {
            // Both lists are emptied before the server leaves the project, so nothing holding the
            // instance sees stale databases.
            this.Server.DbSelection.AllDatabases.Clear();
            this.Server.DbSelection.CheckedDatabases.Clear();

            this.Project.SsasServers.Remove(Server);
        }

        /// <summary>
        /// Updates data source with specified connection filters
        /// </summary>
        /// <param name="dbInfo"> Connection information </param>
        public override void Update(DocConnectionInfo dbInfo)
        {
            // If the project reports no change, the connection and the loaded server data are kept
            // as they are.
            if (!this.Project.UpdateDataSourceChanges(DbInfo, dbInfo))
            {
                return;
            }

            DbInfo.CopyFrom(dbInfo);

            Initialized = false;
            // The server is cleared so that InitializeDataSource creates a new instance for the
            // new connection settings.
            this.Project.SsasServers.Remove(this.Server);
            this.Server = null;

            InitializeDataSource(this.Project);
        }

        #endregion

        #region Methods (Protected, Override)

        /// <summary>
        /// Lazyly initializes this data source
        /// </summary>
        protected override void InitializeDataSource(DocProject project)
        {
            this.Project = project;

            if (this.Server == null)
            {
                this.Server = new SsasInstance(DbInfo.ServerName, project.Options);
            }

            // The project must list this server exactly once. A new instance is added, and one
            // already present is left alone.
            if (!project.SsasServers.Contains(this.Server))
            {
                project.SsasServers.Add(this.Server);
            }

            this.Server.ServerInfo.CopyFrom(DbInfo);
            RefreshSelection();

            Initialized = true;
        }

        #endregion
    }
}
