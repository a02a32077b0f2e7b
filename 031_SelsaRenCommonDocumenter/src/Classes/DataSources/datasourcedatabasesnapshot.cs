namespace SelsaRen.Common.Documenter.Classes.DataSources
{
    #region Namespaces.

    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Xml;
    using Controls.Classes;
    using DbSnapshots;
    using Objects.Ssrs;
    using Options;
    using SelsaRen.Common.Db;
    using SelsaRen.Common.Documenter;
    using SelsaRen.Common.Documenter.Classes.Objects.Ssrs.Enums;

    #endregion //Namespaces.

    /// <summary>
    /// Data source interaction for db snapshots
    /// </summary>
    public class DataSourceDatabaseSnapshot : DataSource
    {
        #region Fields.

        /// <summary>
        /// Database name
        /// </summary>
        private const string DATABASE_NAME = "DatabaseName";

        /// <summary>
        /// Database version
        /// </summary>
        private const string DATABASE_VERSION = "DatabaseVersion";

        /// <summary>
        /// Datasource name
        /// </summary>
        private const string DATASOURCE_NAME = "Database snapshots";

        /// <summary>
        /// Server name
        /// </summary>
        private const string SERVER_NAME = "ServerName";

        /// <summary>
        /// Server version
        /// </summary>
        private const string SERVER_VERSION = "ServerVersion";

        /// <summary>
        /// Snapshot checked
        /// </summary>
        private const string SNAPSHOT_CHECKED = "Checked";

        /// <summary>
        /// Snapshot file path
        /// </summary>
        private const string SNAPSHOT_FILEPATH = "FilePath";

        /// <summary>
        /// Snapshot name
        /// </summary>
        private const string SNAPSHOT_NAME = "SnapshotName";

        /// <summary>
        /// Document xml element DataSource section
        /// </summary>
        private const string XML_DATABASE = "Database";

        /// <summary>
        /// Document xml attribute IsSystem
        /// </summary>
        private const string XML_DATABASE_IS_SYSTEM = "IsSystem";
                
        /// <summary>
        /// Document xml element DataSource section
        /// </summary>
        private const string XML_PROPERTIES = "Properties";

        /// <summary>
        /// Document XML attribute UseChecked
        /// </summary>
        private const string XML_USE_CHECKED = "UseChecked";

        #endregion //Fields.

        #region Constructors.
        /// <summary>
        /// Creates new datasource instance
        /// </summary>
        public DataSourceDatabaseSnapshot(List<DbSnapshot> snapshots, DocConnectionInfo dbInfo) : base(dbInfo)
        {
            // The base constructor receives dbInfo, so DbInfo is the caller's object and these two
            // writes change it for the caller too.
            DbInfo.Type = SourceType.DbSnapshot;
            ((BaseConnectionInfo)DbInfo).ServerName = DATASOURCE_NAME;

            // The snapshot list lives in a shared singleton, so a new data source starts by
            // dropping whatever an earlier instance left there.
            DbSnapshotContainer.Instance.Snapshots.Clear();
            DbSnapshotContainer.Instance.Snapshots.AddRange(snapshots);
        }

        /// <summary>
        /// Creates new datasource instance
        /// </summary>
        public DataSourceDatabaseSnapshot()
        {
            // Only Snapshots is emptied here; AllDatabases and CheckedDatabases keep their
            // contents until Shutdown clears them.
            DbSnapshotContainer.Instance.Snapshots.Clear();
        }

        #endregion // Constructors.

        #region Properties.

        /// <summary>
        /// Gets Data Source current version
        /// </summary>
        public override int Version => 0;

        #endregion //Properties.

        #region DataSource Members

        /// <summary>
        /// Adds snapshot from file
        /// </summary>
        /// <param name="fileName">File path</param>
        /// <param name="commonOptions">Common options</param>
        /// <returns></returns>
        public bool AddSnapshotFromFile(string fileName, DocOptions commonOptions, bool addToChecked = false)
        {
            // The snapshot is added to Snapshots only; it reaches AllDatabases, and so the
            // selection list, only if something else puts it there.
            DbSnapshot snapshot = new DbSnapshot(fileName, commonOptions);
            DbSnapshotContainer.Instance.Snapshots.Add(snapshot);

            if (addToChecked)
            {
                // Dictionary-style Add, keyed by the snapshot path, so checking the same file
                // twice can throw on the duplicate key.
                DbSnapshotContainer.Instance.SnapshotsSelection.CheckedDatabases.Add(snapshot.SnapshotPath, snapshot);
            }

            // The return value of RefreshSelection is ignored, so this method reports true even if
            // reloading names failed.
            RefreshSelection();

            return true;
        }

        /// <summary>
        /// DatasourceDatabase does not interact with the actual database, so always connect.
        /// </summary>
        public override ConnectionResult CheckConnection()
        {
            // No server is involved, so the source is always reported as reachable.
            return ConnectionResult.Ok;
        }

        /// <summary>
        /// Database snapshots use a local copy of the database, so it doesn't need to check if anything was deleted
        /// </summary>
        /// <returns></returns>
        public override DataSourceErrorReport CheckCorrectness()
        {
            // The report list stays empty and the check always passes; callers get an empty
            // read-only collection, never null.
            List<DataSourceCorrectnessReport> reports = new List<DataSourceCorrectnessReport>();

            return new DataSourceErrorReport(true, reports.AsReadOnly());
        }

        /// <summary>
        /// Copies from UI selection to database container
        /// </summary>
        /// <returns></returns>
        public override bool CopyToProject()
        {
            // The checked set is rebuilt from scratch, so anything unchecked in the UI drops out.
            DbSnapshotContainer.Instance.SnapshotsSelection.CheckedDatabases.Clear();

            foreach (DatabaseEntity ssrsObject in Selection.Items) 
            {
                // Items whose path is no longer in AllDatabases are skipped even if checked.
                if (DbSnapshotContainer.Instance.SnapshotsSelection.AllDatabases.Contains(ssrsObject.Path) && ssrsObject.Checked)
                {
                    var key = ssrsObject.Path;

                    // Guards the Add below against two UI items sharing one path.
                    if (!DbSnapshotContainer.Instance.SnapshotsSelection.CheckedDatabases.Contains(key))
                    {
                         DbSnapshotContainer.Instance.SnapshotsSelection.CheckedDatabases.Add(key, DbSnapshotContainer.Instance.SnapshotsSelection.AllDatabases[key]);
                    }
                }
            }

             // UseChecked is copied even when no item is checked.
             DbSnapshotContainer.Instance.SnapshotsSelection.UseChecked = Selection.UseChecked;

            return true;
        }

        /// <summary>
        /// Loads datasource from document
        /// </summary>
        public override void Load(DocProject project, XmlNode element, int version)
        {
            Project = project;
            XmlNode properties = element.SelectSingleNode(XML_PROPERTIES);
             
             // Properties and its UseChecked attribute are required; a missing one makes this line
             // throw rather than default.
             DbSnapshotContainer.Instance.SnapshotsSelection.UseChecked = Convert.ToBoolean(properties.Attributes[XML_USE_CHECKED].Value, CultureInfo.InvariantCulture);

            foreach (XmlNode node in element.SelectNodes(XML_DATABASE))
            {
                // Path is the key for AllDatabases and CheckedDatabases, so a project listing the
                // same file twice fails on the second Add.
                string path = node.Attributes[SNAPSHOT_FILEPATH].Value;
                DbSnapshot snapshot = new DbSnapshot(path, project.Options);
                 
                DbSnapshotContainer.Instance.Snapshots.Add(snapshot);

                 DbSnapshotContainer.Instance.SnapshotsSelection.AllDatabases.Add(path, snapshot);

                // bool.Parse accepts "True"/"False" in any case, matching what Save writes with
                // bool.ToString.
                if (bool.Parse(node.Attributes[SNAPSHOT_CHECKED].Value))
                {
                     DbSnapshotContainer.Instance.SnapshotsSelection.CheckedDatabases.Add(path, snapshot);
                }
            }

            // InitializeDataSource already calls RefreshSelection, so the selection is rebuilt
            // twice during a load.
            InitializeDataSource(project);
            // Set only after initialization, so a throw above leaves the source uninitialized.
            Initialized = true;

            RefreshSelection();
        }

        /// <summary>
        /// Reloads the snapshot names and rebuilds the selection list
        /// </summary>
        /// <returns></returns>
        public override bool RefreshSelection()
        {
            // A failed name reload still rebuilds the list below from whatever AllDatabases holds;
            // only the return value and Connected report the failure.
            bool refreshed = true;
            try
            {
                // Connected is set before the reload so it reads true unless the reload throws.
                DbInfo.Connected = true;
                DbSnapshotContainer.Instance.ReloadItemsNamesList();
        }
            catch
            {
                DbInfo.Connected = false;
                refreshed = false;
            }

            // Refresh objects selection
            Selection.Items.Clear();

             // Built from AllDatabases, not Snapshots, so snapshots added only to Snapshots do not
             // appear.
             foreach (DbSnapshot snapshot in DbSnapshotContainer.Instance.SnapshotsSelection.AllDatabases.Values)
            {
                DatabaseEntity entity = new DatabaseEntity();
                entity.SourceType = SourceType.DbSnapshot;
                entity.Name = snapshot.SnapshotName;
                entity.Checked =  DbSnapshotContainer.Instance.SnapshotsSelection.CheckedDatabases.Contains(snapshot.SnapshotPath);
                
                entity.System = false;
                // Key and Path are both the file path, which CopyToProject uses to match items
                // back to AllDatabases.
                entity.Key = snapshot.SnapshotPath;
                entity.DatabaseType = false;
                entity.ServerMode = string.Empty;
                entity.ItemType = SsrsItemType.Dataset;
                entity.ItemTypeString = "asdf";
                entity.Path = snapshot.SnapshotPath;


                Selection.Items.Add(entity);
            }

            // Restores the container's flag onto the UI selection so the two stay in step after a
            // rebuild.
            Selection.UseChecked =  DbSnapshotContainer.Instance.SnapshotsSelection.UseChecked;

            return refreshed;
        }

        /// <summary>
        /// Saves datasource in document
        /// </summary>
        /// <param name="document">Document</param>
        /// <param name="parent">Parent</param>
        public override void Save(XmlDocument document, XmlElement parent)
        {
            // Pulls the current UI choices into the container first, so what is saved matches the
            // screen.
            CopyToProject();

            DbSnapshotContainer container = DbSnapshotContainer.Instance;
            XmlElement properties = document.CreateElement(XML_PROPERTIES);

            // bool.ToString writes "True"/"False", which Load reads back with Convert.ToBoolean.
            properties.SetAttribute(XML_USE_CHECKED, container.SnapshotsSelection.UseChecked.ToString());

            parent.AppendChild(properties);

            // Only checked snapshots are written, so unchecked ones are not in the saved project
            // and are not restored by Load.
            foreach (DbSnapshot snapshot in container.SnapshotsSelection.CheckedDatabases.Values)
            {
                // Save datasource
                XmlElement dataSource = document.CreateElement(XML_DATABASE);
                dataSource.SetAttribute(SNAPSHOT_NAME, snapshot.SnapshotName);
                dataSource.SetAttribute(SNAPSHOT_FILEPATH, snapshot.SnapshotPath);
                dataSource.SetAttribute(DATABASE_NAME, ((BaseConnectionInfo)snapshot.DatabaseInfo).DatabaseName);
                dataSource.SetAttribute(DATABASE_VERSION, snapshot.Info.DatabaseVersion.ToString());
                dataSource.SetAttribute(XML_DATABASE_IS_SYSTEM, false.ToString());
                dataSource.SetAttribute(SERVER_NAME, snapshot.Info.ServerName);
                dataSource.SetAttribute(SERVER_VERSION, snapshot.Info.ServerVersion.ToString());
                // Every written element comes from CheckedDatabases, so this attribute is always
                // "True".
                dataSource.SetAttribute(SNAPSHOT_CHECKED, container.SnapshotsSelection.CheckedDatabases.ContainsKey(snapshot.SnapshotPath).ToString());

                parent.AppendChild(dataSource);
            }
        }

        /// <summary>
        /// Disconnects from data source
        /// </summary>
        public override void Shutdown()
        {
             // Snapshots is left as is; the next constructor clears it.
             DbSnapshotContainer.Instance.SnapshotsSelection.AllDatabases.Clear();
             DbSnapshotContainer.Instance.SnapshotsSelection.CheckedDatabases.Clear();
        }

        /// <summary>
        /// Update data source without project reloading
        /// dbInfo is unused here - for compatibility with all other data sources
        /// </summary>
        public override void Update(DocConnectionInfo dbInfo)
        {
        }

        #endregion

        #region Functions

        /// <summary>
        /// Initializes datasource connection
        /// </summary>
        /// <param name="project"></param>
        protected override void InitializeDataSource(DocProject project)
        {
            // Also called from Load after Project is set there, so the assignment repeats with the
            // same value.
            Project = project;

            // Initialize data source
            if (DbInfo == null)
            {
                // Covers the parameterless constructor path, where the base class may leave DbInfo
                // unset.
                DbInfo = new DocConnectionInfo();
            }
            DbInfo.Type = SourceType.DbSnapshot;
            ((BaseConnectionInfo)DbInfo).ServerName = DATASOURCE_NAME;

            // Refresh objects selection
            RefreshSelection();
        }
        #endregion
    }

    /// <summary>
    /// Stores the correctness check results
    /// </summary>
    public class DataSourceErrorReport
    {
        /// <summary>
        /// Creates new instance
        /// </summary>
        /// <param name="checkPassed">Is the check successfull</param>
        /// <param name="reports">List of reports</param>
        public DataSourceErrorReport(bool checkPassed, System.Collections.ObjectModel.ReadOnlyCollection<DataSourceCorrectnessReport> reports)
        {
            // Reports is stored as given; a null passed in stays null.
            CheckPassed = checkPassed;
            Reports = reports;
        }

        /// <summary>
        /// Gets the status of correctness check
        /// </summary>
        public bool CheckPassed { get; }

        /// <summary>
        /// Gets the list of correctness report messages
        /// </summary>
        public System.Collections.ObjectModel.ReadOnlyCollection<DataSourceCorrectnessReport> Reports { get; }
    }
}
