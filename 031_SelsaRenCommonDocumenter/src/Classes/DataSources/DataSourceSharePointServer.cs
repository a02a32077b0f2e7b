/*
 * Presents the local SharePoint farm as a single documentable item. `CheckConnection` probes
 * `SPFarm.Local`. One `SharePointInstance` is kept in `Server` and registered in
 * `project.SharePoint`. `Load` (from project XML) and `InitializeDataSource` (from `DbInfo`) both
 * build that instance, register it and call `RefreshSelection`. `RefreshSelection` rebuilds
 * `Selection` as exactly one entity keyed "SharePoint farm". `Save` runs `CopyToProject` first, so
 * the farm key is in both selection collections before only the server name is written.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Microsoft.SharePoint.Administration;
using SelsaRen.Common.Db;
using SelsaRen.Common.Documenter.Classes.Objects;
using SelsaRen.Common.Documenter.Classes.Objects.SharePoint;
using SelsaRen.Common.Logging;
using SelsaRen.Common.Misc;
using SelsaRen.Common.SharePointLoader.Data.Metadata;

namespace SelsaRen.Common.Documenter.Classes.DataSources
{
    /// <summary>
    /// SharePoint source class
    /// </summary>
    internal class DataSourceSharePointServer : DataSource
    {
        /// <summary>
        /// Binds only the project; `Server` and `DbInfo` are filled later by `Load` or
        /// `InitializeDataSource`.
        /// </summary>
        public DataSourceSharePointServer(DocProject project)
        {
            Project = project;
        }

        public DataSourceSharePointServer(DocConnectionInfo dbInfo) : base(dbInfo)
        {
            // `ServerName` gets a fixed label and `Connected` is set without contacting the farm;
            // the real probe is `CheckConnection`.
            DbInfo.Type = dbInfo.Type;
            DbInfo.ServerName = "SharePoint server";
            DbInfo.Connected = true;
        }

        public DataSourceSharePointServer()
        {
        }

        /// <summary>
        /// Get/Set SharePoint Server value
        /// </summary>
        public SharePointInstance Server { get; set; }

        private const string XML_PROPERTIES = "Properties";
        private const string XML_USE_CHECKED = "UseChecked";

        /// <summary>
        /// Format number of the saved data; this `Load` ignores its `version` argument.
        /// </summary>
        public override int Version { get; } = 1;

        private const string XML_SERVER = "Server";

        /// <summary>
        /// Check server connection if selected SharePoint server when instance are creating
        /// </summary>
        /// <returns></returns>
        public override ConnectionResult CheckConnection()
        {
            bool connectionResult = false;
            try
            {
                // Try to get SharePoint Farm server
                var farm = SPFarm.Local;
                // A null farm and an exception thrown while reading `SPFarm.Local` both end in
                // `ConnectionResult.Failed`; only a non-null farm gives `Ok`.
                if (farm != null)
                {
                    Logger.Info("SharePoint Farm was successfully detected!");
                    connectionResult = true;
                }
                else
                {
                    Logger.Error("SharePoint not installed on this machine.");
                }
            }
            // If SharePoint is not installed or visible
            catch (Exception e)
            {
                Logger.Error("SharePoint not installed on this machine.");
                Logger.Exception(e);
            }

            if (connectionResult)
            {
                return ConnectionResult.Ok;
            }

            return ConnectionResult.Failed;
        }
        
        /// <summary>
        /// Check correctness for Sharepoint; always reports success
        /// </summary>
        /// <returns></returns>
        public override DataSourceErrorReport CheckCorrectness()
        {
            // The report list stays empty and the success flag is hard-coded true, so this step
            // never blocks the user.
            var report = new List<DataSourceCorrectnessReport>();
            return new DataSourceErrorReport(true, report.AsReadOnly());
        }
        
        /// <summary>
        /// Set current server information to a project
        /// </summary>
        /// <returns></returns>
        public override bool CopyToProject()
        {
            // Both collections are reset and get the single "SharePoint farm" key with a null
            // value, so afterwards the farm is always both listed and checked.
            Server.FarmSelection.CheckedDatabases.Clear();
            Server.FarmSelection.AllDatabases.Clear();

            Server.FarmSelection.CheckedDatabases.Add("SharePoint farm", null);
            Server.FarmSelection.AllDatabases.Add("SharePoint farm", null);
            
            return true;
        }

        /// <summary>
        /// Load Sharepoint Server properties from project
        /// </summary>
        /// <param name="project"></param>
        /// <param name="element"></param>
        /// <param name="version"></param>
        public override void Load(DocProject project, XmlNode element, int version)
        {
            Project = project;
            // Throws `NullReferenceException` if the `Properties` element or its `Server`
            // attribute is absent, since neither lookup is null-checked.
            string serverName = element.SelectSingleNode(XML_PROPERTIES).Attributes[XML_SERVER].Value;
            Server = new SharePointInstance(serverName, null);

            DocConnectionInfo info = new DocConnectionInfo
            {
                Type = SourceType.SharePointFarm,
                Connected = true,
                ServerName = serverName
            };

            // `ServerInfo` takes a copy of `info`, while `DbInfo` below is set to the same `info`
            // object.
            Server.ServerInfo.CopyFrom(info);

            // Only `AllDatabases` gets the key here; `CheckedDatabases` is not touched, and
            // `RefreshSelection` derives the entity's Checked flag from it.
            Server.FarmSelection.AllDatabases.Add("SharePoint farm", null);

            project.SharePoint.Add(Server);

            DbInfo = info;

            RefreshSelection();
        }

        /// <summary>
        /// Refresh Sharepoint Server properties 
        /// </summary>
        public override bool RefreshSelection()
        {
            var result = true;
            // A reload failure is swallowed: `Connected` becomes false and the method returns
            // false, but the selection below is still rebuilt.
            if (Server != null)
            {
                try
                {
                    DbInfo.Connected = true;
                    Server.ReloadDatabaseNamesList();
                }
                catch
                {
                    DbInfo.Connected = false;
                    result = false;
                }
            }

            // Both lists are cleared and then receive the same single entity object, so `Items`
            // and `ItemsForAnalyze` always hold exactly one farm entry.
            Selection.ItemsForAnalyze.Clear();
            Selection.Items.Clear();
            
            var database = new Controls.Classes.DatabaseEntity
            {
                Name = "SharePoint farm",
                Checked = Server.FarmSelection.CheckedDatabases.Contains("SharePoint farm"),
                Key = "SharePoint farm",
                SourceType = SourceType.SharePointFarm,
                ValidationPassed = true
            };
            
            Selection.Items.Add(database);
            Selection.ItemsForAnalyze.Add(database);

            return result;
        }

        /// <summary>
        /// Set Sharepoint Server property
        /// </summary>
        /// <param name="document"></param>
        /// <param name="parent"></param>
        public override void Save(XmlDocument document, XmlElement parent)
        {
            // Marks the farm as checked before writing, so the saved state always reflects a
            // selected farm.
            CopyToProject();

            XmlElement serverElement = document.CreateElement(XML_PROPERTIES);
            // Only the server name is persisted; `Load` reconstructs type, `Connected` and the
            // farm key from it.
            serverElement.SetAttribute(XML_SERVER, Server.ServerName);

            parent.AppendChild(serverElement);
        }

        /// <summary>
        /// Shutdown Sharepoint Server selection
        /// </summary>
        public override void Shutdown()
        {
            // Empties farm and database selections and unregisters the instance; the `Server`
            // reference itself is kept.
            Server.FarmSelection.AllDatabases.Clear();
            Server.FarmSelection.CheckedDatabases.Clear();
            Server.DbSelection.AllDatabases.Clear();
            Server.DbSelection.CheckedDatabases.Clear();
            Selection.ItemsForAnalyze.Clear();
            Selection.Items.Clear();
            Project.SharePoint.Remove(Server);
        }
        
        /// <summary>
        /// Update server information with user information
        /// </summary>
        /// <param name="dbInfo"></param>
        public override void Update(DocConnectionInfo dbInfo)
        {
            // When `Project.UpdateDataSourceChanges` returns false, neither `DbInfo` nor the
            // instance is changed.
            if (!Project.UpdateDataSourceChanges(DbInfo, dbInfo))
            {
                return;
            }

            DbInfo.CopyFrom(dbInfo);

            // `InitializeDataSource` sets this back to true once the rebuilt instance is
            // registered and refreshed.
            Initialized = false;
            // Clearing Server forces InitializeDataSource to build a new instance from the updated
            // DbInfo; the old instance is removed from project.SharePoint first.
            Project.SharePoint.Remove(Server);
            Server = null;
            InitializeDataSource(Project);
        }

        /// <summary>
        /// Initialize Sharepoint Server on connection open if project was loaded
        /// </summary>
        /// <param name="project"></param>
        protected override void InitializeDataSource(DocProject project)
        {
            Project = project;

            if (Server == null)
            {
                // The constructor receives `DbInfo.ServerName`, but the initializer then replaces
                // `ServerName` with a fixed label. `ServerInfo` refers to the `DbInfo` object
                // itself rather than to a copy.
                Server = new SharePointInstance(DbInfo.ServerName, project.Options)
                {
                    ServerName = "SharePoint server",
                    ServerInfo = DbInfo,
                    FarmSelection = new DatabaseSelection<FarmMetadata>(Connected)
                };
            }

            // A `Server` kept from `Load` is already registered, so this check prevents a second
            // registration.
            if (!project.SharePoint.Contains(Server))
            {
                project.SharePoint.Add(Server);
            }

            // For a freshly created `Server`, `ServerInfo` is `DbInfo` itself. For an instance
            // kept from `Load`, this aligns its `ServerInfo` with the current `DbInfo`.
            Server.ServerInfo.CopyFrom(DbInfo);

            RefreshSelection();

            // Set even when `RefreshSelection` returned false.
            Initialized = true;
        }
    }
}
