using System;
using System.Globalization;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Threading;
using System.Xml;
using System.Linq;

using SelsaRen.Common.Documenter.Controls.Classes;
using SelsaRen.Common.Documenter.Forms;
using SelsaRen.Common.UI;
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.Documenter.Classes.Objects;
using SelsaRen.Common.Documenter.Classes.Shared;
using SelsaRen.Common.Documenter.Classes.Objects.Ssas;
using SelsaRen.Common.Documenter.Classes.Objects.Ssrs;
using SelsaRen.Common.Documenter.Classes.Objects.SqlServer;
using SelsaRen.Common.Documenter.Classes.Objects.TableauServer;
using SelsaRen.Common.Documenter.Classes.Objects.SharePoint;
using SelsaRen.Common.Documenter.Classes.DbSnapshots;
using SelsaRen.Common.Documenter.Properties;

using Microsoft.SqlServer.Management.Smo;

using SelsaRen.Common.Db;
using SelsaRen.Common.Misc;
using SelsaRen.Common.SharePointLoader.Data;
using SelsaRen.Common.SharePointLoader.Data.Metadata;
using SelsaRen.Common.SharePointLoader.Data.Structures;

using SelsaRen.Common.Dependency.Classes;
using SharePointInstance = SelsaRen.Common.Documenter.Classes.Objects.SharePoint.SharePointInstance;

namespace SelsaRen.Common.Documenter.Classes
{
	/// <summary>
	/// Project class
	/// </summary>
	/// <remarks>Default objects can be replaced with {protected loaded Project class property}.Id == -1</remarks>
    public partial class DocProject : Project, IProjectFactory2
    {
        #region Constants
        /// <summary>
        /// The default project name
        /// </summary>
        private const string DEFAULT_PROJECT_NAME = "New Project";

        /// <summary>
        /// The SelsaRen Doc project file extension
        /// </summary>
        private const string PROJECT_FILE_EXTENSION = "axdp";


        /// <summary>
        /// Filter for save third party project
        /// </summary>
        private const string SAVE_AS_FILTER = "SelsaRen Doc project (*.axdp)|*.axdp";

        /// <summary>
        /// Title for save third party project
        /// </summary>
        private const string SAVE_AS_TITLE = "Save project as";

        /// <summary>
        /// Current project folder
        /// </summary>
        private new static string s_projectFolder = null;
        #endregion Constants

        #region XML constants
        /// <summary>
        /// Xml database name node
        /// </summary>
        private const string XML_DATABASE_NAME = "DatabaseName";

        /// <summary>
        /// Xml login node
        /// </summary>
        private const string XML_LOGIN_NODE = "Logon";

        /// <summary>
        /// Xml login node
        /// </summary>
        private const string XML_LOGIN2_NODE = "Logon2";

        /// <summary>
        /// Xml server name node
        /// </summary>
        private const string XML_SERVER_NAME = "ServerName";

        /// <summary>
        /// Attribute connected
        /// </summary>
        private const string XS_CONNECTED = "Connected";

        /// <summary>
        /// Attribute database
        /// </summary>
        private const string XS_DATABASE = "Database";

        /// <summary>
        /// Attribute doc options profile
        /// </summary>
        private const string XS_DOC_OPTIONS_PROFILE = "OptionsProfile";

        /// <summary>
        /// Attribute login
        /// </summary>
        private const string XS_LOGIN = "Login";

        /// <summary>
        /// Attribute package path
        /// </summary>
        private const string XS_PACKAGE_PATH = "PackagePath";

        /// <summary>
        /// Attribute password
        /// </summary>
        private const string XS_PASSWORD = "Password";

        /// <summary>
        /// Attribute server
        /// </summary>
        private const string XS_SERVER = "Server";

        /// <summary>
        /// Attribute store password
        /// </summary>
        private const string XS_STORE_PASSWORD = "StoreEncryptedPassword";

        /// <summary>
        /// Attribute trusted connection
        /// </summary>
        private const string XS_TRUSTED_CONNECTION = "TrustedConnection";

        /// <summary>
        /// Attribute type
        /// </summary>
        private const string XS_TYPE = "Type";
        #endregion XML constants

        #region Members
        /// <summary>
        /// Disposed flag
        /// </summary>
        private bool m_disposed = false;

        /// <summary>
        /// Represents old output format flag
        /// </summary>
        private bool m_oldOutputFormat = false;

        /// <summary>
        /// Represents old project format flag
        /// </summary>
        private bool m_oldProjectFormat = false;

        /// <summary>
        /// Represents a previously loaded XML document
        /// </summary>
        private XmlDocument m_xmlPrevLoaded;

        /// <summary>
        /// Represents a project validity flag
        /// </summary>
        private readonly bool m_notUsedByProjectDefault = true;

        /// <summary>
        /// Represents a dictionary of object selections prior to the template
        /// </summary>
        private Dictionary<string, Dictionary<string, ObjectSelection>> m_dbSelectedTemplateColl =
          new Dictionary<string, Dictionary<string, ObjectSelection>>();

        /// <summary>
        /// Represents a export filters flag
        /// </summary>
        private bool m_exportFiltersFlag = true;

        /// <summary>
        /// Represents a recent doc project files list
        /// </summary>
        private RecentFileList m_recentList = new RecentFileList();

		/// <summary>
		/// Represents a WIA instance data
		/// </summary>
		private List<Instance> m_servers = new List<Instance>();

        /// <summary>
        /// Represents a sharepoint instance data
        /// </summary>
        private List<SharePointInstance> m_SharePointServers = new List<SharePointInstance>();

        /// <summary>
        /// Represents a data source infos
        /// </summary>
        private List<DocConnectionInfo> m_sources = new List<DocConnectionInfo>();

        /// <summary>
        /// Represents a SqlServer instance data
        /// </summary>
        private List<SqlServerInstance> m_sqlServers = new List<SqlServerInstance>();

        /// <summary>
        /// Represents a SQL server package container data
        /// </summary>
        /// <remarks>Added for compatibility reasons</remarks>
        private List<PackageContainer> m_sqlServersForPackages = new List<PackageContainer>();

        /// <summary>
        /// Represents a dictionary of selected object types prior to the server template
        /// </summary>
        private Dictionary<string, ObjectSelection> m_srvSelectedTemplateColl =
          new Dictionary<string, ObjectSelection>();

        /// <summary>
        /// Represents a Ssas instance data
        /// </summary>
        private List<SsasInstance> m_ssasServers = new List<SsasInstance>();

        /// <summary>
        /// Represents a SSIS DB catalog package container
        /// </summary>
        /// <remarks>Used only in 2012 and above</remarks>
        private List<PackageContainer> m_ssisDbCatalogPackages = new List<PackageContainer>();

        /// <summary>
        /// Represents a SSIS projects package container range data
        /// </summary>
        private List<PackageContainer> m_ssisProjects = new List<PackageContainer>();

        /// <summary>
        /// Represents a SSIS instance data
        /// </summary>
        /// <remarks>Previously called SSIS Servers and kept for backward compatibilites</remarks>
        private List<PackageContainer> m_ssisservices = new List<PackageContainer>();

        /// <summary>
        /// Represents a Tableau instance data
        /// </summary>
        private List<TableauInstance> m_tableauServers = new List<TableauInstance>();

        /// <summary>
        /// Represents a Temp dictionary of checked databases with existing header passwords
        /// </summary>
        private Dictionary<string /*server name*/, DatabaseSelection<string>> /*database name*/ m_tempServersDatabaseSelection =
              new Dictionary<string, DatabaseSelection<string>>(StringComparer.OrdinalIgnoreCase);
        #endregion Members

        #region Properties
        /// <summary>
        /// Gets or sets a Package container
        /// </summary>
        public DatabaseSelection<Package> Packages { get; set; } =
                              new DatabaseSelection<Package>(false);

        /// <summary>
        /// Gets or sets Show evaluation for project changes
        /// </summary>
        /// <remarks>Skips the alert form</remarks>
        [System.Xml.Serialization.XmlIgnore]
        public bool ShowEvaluation { get; set; } = true;

        /// <summary>
        /// Gets a Temp package container
        /// </summary>
        public DatabaseSelection<ShortPackageInfo> TempPackages { get; private set; } =
                              new DatabaseSelection<ShortPackageInfo>(false);

        /// <summary>
        /// Gets a Temp SQL Server package container
        /// </summary>
        public Dictionary<string /*server*/, DatabaseSelection<ShortPackageInfo>> /*container*/TempSqlServerPackages { get; private set; } =
                              new Dictionary<string, DatabaseSelection<ShortPackageInfo>>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Gets a Temp SSIS Server package container
        /// </summary>
        public Dictionary<string /*server*/, DatabaseSelection<ShortPackageInfo>> /*container*/TempSsisPackages { get; private set; } =
                              new Dictionary<string, DatabaseSelection<ShortPackageInfo>>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Gets file names for T-SQL sources generation
        /// </summary>
        public Dictionary<string, Dictionary<string, StringCollection>> TsqlSourceFileNames { get; private set; } =
                new Dictionary<string, Dictionary<string, StringCollection>>();

		/// <summary>
		/// Gets or sets ProjectAccessorFactory
		/// </summary>
		public SelsaRen.Common.Documenter.Classes.Shared.AxProjectActions.IProjectAccessorFactory ProjectAccessorFactory
        {
			// Defaults to a DefaultProjectAccessorFactory, so the property is non-null unless a
			// caller assigns null.
			get;
			set;
		} =  new DefaultProjectAccessorFactory();

		#endregion Properties

		#region Constructors
		/// <summary>
		/// Initializes a new instance of the <see cref="DocProject"/> class
		/// </summary>
		public DocProject(bool notUsedByProjectDefault)
        {
            // This constructor skips InitializeRecentList, so RecentProjects keeps the empty list
            // from the field initializer.
            m_notUsedByProjectDefault = notUsedByProjectDefault;

            // The option collection is initialized before the options, properties and defaults
            // that follow. Both constructors keep this same order.
            DbObjectOptionCollection.Initialize();
            InitOptions();
            InitProperties();
            SetDefaults();
            SetCopyrightsInfo();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DocProject"/> class
        /// </summary>
        public DocProject()
        {
            DbObjectOptionCollection.Initialize();
            InitializeRecentList();
            InitOptions();
            InitProperties();
            SetDefaults();
            SetCopyrightsInfo();
        }
        #endregion Constructors

        #region Destructor
        #endregion Destructor

        #region Overridden properties
        /// <summary>
        /// The extension for files of this project type
        /// </summary>
        public override string CurrentExt
        {
            get { return PROJECT_FILE_EXTENSION; }
        }

        /// <summary>
        /// Gets the collation info of all instances
        /// </summary>
        public string CollationInfo
        {
            get
            {
                string s = string.Empty;
                // Each instance's collation text is appended with no separator, and no instances
                // gives an empty string.
                foreach (Instance inst in m_servers) s += inst.CollationInfo;
                return s;
            }
        }

        /// <summary>
        /// Indicates whether the project contains at least one saved or unsaved data source 
        /// </summary>
        /// <remarks>Calls the base's class Count - actually instance's SelectedDatacollection indirectly,
        /// that returns only checked objects</remarks>
        public bool DataSourcesExist
        {
            get
            {
                // A server counts as a source only if at least one of its databases is checked. A
                // server with nothing checked does not count.
                bool bServerExists = Servers.Count > 0 &&
                                     Servers.Any(x => x.DbSelection.CheckedDatabases.Count > 0);

                bool bSqlServerExists = SqlServerForPackages.Count > 0 ||
                                        SsisServices.Count > 0 ||
                                        Packages.CheckedDatabases.Count > 0 ||
                                        SsisDbCatalogPackages.Count > 0;

                // Any temp selection counts as a source as soon as it holds an entry, whether or
                // not anything in it is checked.
                bool bTempDbExists =
                                        m_tempServersDatabaseSelection.Count > 0 ||
                                        TempSqlServerPackages.Count > 0 ||
                                        TempSsisPackages.Count > 0 ||
                                        TempPackages.CheckedDatabases.Count > 0;
       
                bool bSourcesExist = Sources.Count > 0;

                bool bTableauServersExist = TableauServers.Count > 0;

                bool bSsrsInstancesExist = SsrsInstances.Count > 0;

                bool bSsasServersExist = SsasServers.Count > 0;

                bool bSsisProjExist = SsisProjects.Count > 0;

                // Snapshots and SSRS instances come from shared singletons, so this result can
                // change without any change to this project.
                bool bSnapshotExists = Snapshots.Count > 0;

                // SharePoint is null-checked here. The other collections are backed by field
                // initializers and are not.
                bool bShrPntSrvExists = (SharePoint != null && SharePoint.Count > 0);

				bool bSqlServersExist = SqlServers.Count > 0;

					return bServerExists ||
                       bSqlServerExists ||
                       bTempDbExists ||
                       bSourcesExist ||
                       bTableauServersExist ||
                       bSsrsInstancesExist ||
                       bSsasServersExist ||
                       bSsisProjExist ||
                       bSnapshotExists ||
                       bShrPntSrvExists ||
					   bSqlServersExist;
            }
        }

        /// <summary>
        /// Represents a export filters flag
        /// </summary>
        public bool ExportFiltersFlag
        {
            get { return m_exportFiltersFlag; }
            set { m_exportFiltersFlag = value; }
        }

        /// <summary>
        /// Gets filter for SaveFileDialog
        /// </summary>
        public override string Filter
        {
            get
            {
                // This gives the same text as SAVE_AS_FILTER, because CurrentExt returns
                // PROJECT_FILE_EXTENSION.
                return "SelsaRen Doc project (*." + CurrentExt + ")|*." + CurrentExt;
            }
        }

        /// <summary>
        /// Gets first/last database file names
        /// </summary>
        public string FirstLastDbNames
        {
            get
            {
                string strDBNames = string.Empty;
                StringCollection dbNames = new StringCollection();

                int iDBs = 0;
                foreach (Instance server in Servers)
                {
                    foreach (string strDB in server.Databases.Keys)
                    {
                        dbNames.Add(strDB);
                    }
                }
                // SQL Server instances add their server name, not a database name.
                foreach (SqlServerInstance server in SqlServers)
                {
                    dbNames.Add(server.ServerInfo.ServerName);
                }
                foreach (PackageContainer container in SsisServices)
                {
                    foreach (string dbName in container.Packages.Databases.Keys)
                    {
                        dbNames.Add(SqlObjectUtil.ExtractFileNameWithoutExt(dbName));
                    }
                }
                foreach (PackageContainer container in SqlServerForPackages)
                {
                    foreach (string dbName in container.Packages.Databases.Keys)
                    {
                        dbNames.Add(SqlObjectUtil.ExtractFileNameWithoutExt(dbName));
                    }
                }

                // Only checked packages are listed here. The SSIS and package-container entries
                // above include every package key.
                foreach (Package package in Packages.CheckedDatabases.Values)
                {
                    dbNames.Add(SqlObjectUtil.ExtractFileNameWithoutExt(package.ServerInfo.PackagePath));
                }
                foreach (SharePointInstance shrInstance in SharePoint)
                {
                    foreach (KeyValuePair<string, FarmMetadata> farm in shrInstance.FarmSelection.CheckedDatabases)
                    {
                        dbNames.Add(farm.Key);
                    }
                }

                // Empty input gives an empty string. One name gives "A", two give "A, B", and
                // three or more give "first - last", e.g. "A - C" for A, B, C. Duplicates are not
                // removed.
                iDBs = dbNames.Count;
                if (iDBs > 0)
                {
                    if (iDBs == 1) { strDBNames = dbNames[0]; }
                    if (iDBs > 2) { strDBNames = string.Format(CultureInfo.CurrentCulture, "{0} - {1}", dbNames[0], dbNames[dbNames.Count - 1]); }
                    if (iDBs == 2) { strDBNames = string.Format(CultureInfo.CurrentCulture, "{0}, {1}", dbNames[0], dbNames[1]); }
                }

                return strDBNames;
            }
        }

        /// <summary>
        /// Gets first/last server address names
        /// </summary>
        public string FirstLastServerNames
        {
            get
            {
                string strServerNames = String.Empty;
                StringCollection serverNames = new StringCollection();

                int iServers = 0;
                foreach (Instance server in Servers)
                {
                    serverNames.Add(server.ServerInfo.ServerName);
                }
                foreach (SqlServerInstance server in SqlServers)
                {
                    serverNames.Add(server.ServerInfo.ServerName);
                }
                foreach (PackageContainer container in SsisServices)
                {
                    serverNames.Add(container.ServerInfo.ServerName);
                }
                foreach (PackageContainer container in SqlServerForPackages)
                {
                    serverNames.Add(container.ServerInfo.ServerName);
                }
                // "Package Files" is added only once, however many package files exist. The loop
                // breaks after the first key.
                foreach (string dbName in this.Packages.Databases.Keys)
                {
                    serverNames.Add("Package Files");
                    break;
                }
                foreach (SsrsInstance rsServer in SsrsInstances)
                {
                    // Every SSRS item adds its own entry, so one report server can contribute many
                    // names and shift which names come first and last.
                    foreach (Objects.Ssrs.SsrsItems.Base.SsrsItem item in rsServer.SsrsItems)
                    {
                        serverNames.Add(Path.GetFileNameWithoutExtension(item.Name));
                    }
                }
                foreach (SharePointInstance shrInstance in this.SharePoint)
                {
                    serverNames.Add(shrInstance.ServerName);
                }
                // All snapshots together add one entry.
                if (this.Snapshots.Count > 0)
                {
                    serverNames.Add("Database snapshots");
                }

                // The same rules apply as for FirstLastDbNames: "A", "A, B", or "first - last" for
                // three or more, and an empty string when there is none.
                iServers = serverNames.Count;
                if (iServers > 0)
                {
                    if (iServers == 1) { strServerNames = serverNames[0]; }
                    if (iServers > 2) { strServerNames = string.Format(CultureInfo.CurrentCulture, "{0} - {1}", serverNames[0], serverNames[serverNames.Count - 1]); }
                    if (iServers == 2) { strServerNames = string.Format(CultureInfo.CurrentCulture, "{0}, {1}", serverNames[0], serverNames[1]); }
                }
                return strServerNames;
            }
        }

        /// <summary>
        /// Gets a value that indicates whether this is temp project
        /// </summary>
        public bool IsTempProject
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a flag that represents a valid project from command line
        /// </summary>
        public bool IsValidProject
        {
            get;
            set;
        }
        /// <summary>
        /// Gets the major part of the project version
        /// </summary>
        public int MajorVersion
        {
            get
            {
                // Version must not be null, because the split runs outside the try. A missing or
                // non-numeric part gives 0. For example, "3.2.15" gives major 3, minor 2 and micro
                // 15, and "3.2" gives micro 0.
                string[] s = this.Version.Split(new char[] { '.' });
                try
                {
                    return Convert.ToInt32(s[0], CultureInfo.InvariantCulture);
                }
                catch
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// Gets maximum compatibility level for all servers and databases in project
        /// </summary>
        public SqlVersion MaxCompatibilityLevel
        {
            get
            {
                //Default value
                if (!m_notUsedByProjectDefault)
                {
                    return SqlVersion.Sql2011;
                }

                // The search starts from SqlAzure, so with no servers or snapshots the result is
                // SqlAzure. The comparisons depend on the declaration order of the SqlVersion
                // values.
                SqlVersion sqlVersion = SqlVersion.SqlAzure;
                foreach (Instance srv in m_servers)
                {
                    if (srv.CompatibilityLevel > sqlVersion)
                    {
                        sqlVersion = srv.CompatibilityLevel;
                    }
                }
                // Snapshots come from the shared snapshot container, not from this project's own
                // lists.
                foreach (DbSnapshot snap in Snapshots)
                {
                    if (snap.ServerCompatibilityLevel > sqlVersion)
                    {
                        sqlVersion = snap.ServerCompatibilityLevel;
                    }
                }

                return sqlVersion;
            }
        }

        /// <summary>
        /// Gets the micro part of the project version
        /// </summary>
        public int MicroVersion
        {
            get
            {
                string[] s = this.Version.Split(new char[] { '.' });
                try
                {
                    return Convert.ToInt32(s[2], CultureInfo.InvariantCulture);
                }
                catch
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// Gets the minor part of the project version
        /// </summary>
        public int MinorVersion
        {
            get
            {
                string[] s = this.Version.Split(new char[] { '.' });
                try
                {
                    return Convert.ToInt32(s[1], CultureInfo.InvariantCulture);
                }
                catch
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// Gets or sets a DocOptions instance
        /// </summary>
        public DocOptions Options { get; set; }

        /// <summary>
        /// Gets the product name
        /// </summary>
        protected override string ProductName
        {
            get
            {
                return ProductInfo.Instance?.ProductName;
            }
        }

        /// <summary>
        /// Gets or sets a current project folder
        /// </summary>
        /// <remarks>Default project folder on new SelsaRen Doc instance load!</remarks>
        public override string ProjectFolder
        {
            get
            {
                // The folder is a static field, shared by every DocProject in the process. Setting
                // it to null or empty makes the next read fall back to the documents folder.
                if (string.IsNullOrEmpty(s_projectFolder))
                {
                    s_projectFolder = DocFileSystem.DocMyDocumentsFolder;
                }
                return s_projectFolder;
            }
            set
            {
                s_projectFolder = value;
            }
        }

        /// <summary>
        /// Gets root element name
        /// </summary>
        protected override string RootElementName
        {
            get
            {
                string rootElementName = base.RootElementName;

                try
                {
                    // Files whose document has a "Project" element use that as their root. Any
                    // exception, including a null document, falls back to the base root name.
                    if (m_doc["Project"] != null)
                    {
                        rootElementName = "Project";
                    }
                }
                catch { }

                return rootElementName;
            }
        }

        /// <summary>
        /// Gets or sets run now mode
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public bool RunNowMode { get; set; }

        /// <summary>
        /// Gets saved doc project version
        /// </summary>
        public int SavedVersionMajor
        {
            get
            {
                try
                {
                    // Here the split is inside the try, so a null, missing or non-numeric
                    // SavedVersionString gives -1. That keeps "unknown" apart from a real 0.
                    return Convert.ToInt32(this.SavedVersionString.Split(new char[] { '.' })[0], CultureInfo.InvariantCulture);
                }
                catch
                {
                    return -1;
                }
            }
        }

        /// <summary>
        /// Gets saved doc project version
        /// </summary>
        public int SavedVersionMinor
        {
            get
            {
                try
                {
                    // For example, "4.1" gives 1, while "4" or null gives -1.
                    return Convert.ToInt32(this.SavedVersionString.Split(new char[] { '.' })[1], CultureInfo.InvariantCulture);
                }
                catch
                {
                    return -1;
                }
            }

        }

        /// <summary>
        /// Represents a saved doc project version string
        /// </summary>
        public string SavedVersionString
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a flag which determines if raw passwords should be stored
        /// </summary>
        public bool SaveRawPasswords { get; set; }

        /// <summary>
        /// Represents a collection of instances
        /// </summary>
        public ICollection<Instance> Servers
        {
            get { return m_servers; }
        }

        /// <summary>
        /// Represents a collection of SharePoint instances
        /// </summary>
        public ICollection<SharePointInstance> SharePoint
        {
            get { return m_SharePointServers; }
        }

        /// <summary>
        /// Represents a collection of snapshots
        /// </summary>
        public ICollection<DbSnapshot> Snapshots
        {
            // This is a live view of the checked snapshots in the process-wide container, not a
            // copy. Changes there show up here at once.
            get { return DbSnapshotContainer.Instance.SnapshotsSelection.CheckedDatabases.Values; }
        }

        /// <summary>
        /// Represents a collection of sources
        /// </summary>
        /// <remarks>This property serves exclusively for file source data export</remarks>
        public ICollection<DocConnectionInfo> Sources
        {
            get { return m_sources; }
        }

        /// <summary>
        /// Represents a collection of SQL Server package container (2008/+2012)
        /// </summary>
        public ICollection<PackageContainer> SqlServerForPackages
        {
            get { return m_sqlServersForPackages; }
        }
        /// <summary>
        /// Represents a collection of SQL Servers
        /// </summary>
        public ICollection<SqlServerInstance> SqlServers
        {
            get { return m_sqlServers; }
        }
        /// <summary>
        /// Represents a collection of SSAS instances
        /// </summary>
        public ICollection<SsasInstance> SsasServers
        {
            get { return m_ssasServers; }
        }
        /// <summary>
        /// Represents a collection of SSIS DB catalog package container (1012/+2012)
        /// </summary>
        /// <remarks>Used only in 2012 and above, default collection</remarks>
        public ICollection<PackageContainer> SsisDbCatalogPackages
        {
            get { return m_ssisDbCatalogPackages; }
        }

        /// <summary>
        /// Represents a collection of SSIS projects
        /// </summary>
        public ICollection<PackageContainer> SsisProjects
        {
            get { return m_ssisProjects; }
        }

        /// <summary>
        /// Represents a collection of SSIS instances
        /// </summary>
        /// <remarks>Default!</remarks>
        public ICollection<PackageContainer> SsisServices
        {
            get { return m_ssisservices; }
        }

        /// <summary>
        /// Represents a collection of SSRS servers
        /// </summary>
        public ICollection<SsrsInstance> SsrsInstances
        {
            // SSRS instances also come from a process-wide container, so every DocProject sees the
            // same list.
            get { return SsrsInstanceContainer.Instance.SsrsInstances; }
        }

        /// <summary>
        /// Gets a value that indicates whether tableau data sources exist, HTML output is being documented and exported to the .chm file
        /// </summary>
        public bool TableauDataSourceExistInChm
        {
            get 
            {
                // Options is read only when Tableau servers exist, so it must be set by then.
                if (TableauServers.Count > 0 &&
                    Options.OutputOptions.Options == OutputFormatEnum.Chm)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Represents a collection of Tableau servers
        /// </summary>
        public ICollection<TableauInstance> TableauServers
        {
            get { return m_tableauServers; }
        }
        #endregion Properties

		#region Implemented interface properties
		/// <summary>
		/// Implements IProjectFactory properties
		/// </summary>
		#region IProjectFactory propertues
		/// <summary>
		/// Indicates whether project can be created from recent files list or last saved project
		/// </summary>
		public bool CanCreateProjectFromLastSaved 
        {
			// Always false, so callers never offer to build a project from the last saved one.
			get { return false; }
		}

		
		#endregion IProjectFactory propertues
		#endregion Implemented interface properties

		#region Overridden methods
		#region Implemented interface methods
		#region IDisposable
		/// <summary>
		/// Disposes this object
		/// </summary>
		public void Dispose()
        {
            // Finalization is suppressed after the explicit dispose, so cleanup does not run
            // twice.
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion IDisposable

        /// <summary>
        /// Occurs when a property value changes
        /// </summary>
        /// <remarks>NB: Replaced by own implementation - must not keep multiple implementations</remarks>
        public new event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
		#endregion Implemented interface methods

		#region From IProjectFactory
		/// <summary>
		/// Creates a new project
		/// </summary>
		public new Project CreateNewProject()
        {
            New();
            // FileName is set after New() and the defaults. IsDirty is set to true so the unsaved
            // new project is treated as changed.
            SetMyDefaultsAll();

            FileName = DEFAULT_PROJECT_NAME;
            IsDirty = true;

            return this;
        }

        /// <summary>
        /// Creates a new project based on existing XML file as template. File remains open 
        /// </summary>
        public new Project CreateNewProject(string existingFile)
        {
            New();

            // The template file's settings and selections are loaded into the fresh project, and
            // it is marked dirty so it must be saved under a name.
            LoadProjectAsTemplate(existingFile);

            IsDirty = true;
            return this;
        }

        /// <summary>
        /// Creates a new project that contains settings and selections from a last saved project 
        /// </summary>
        public new Project CreateNewProjectFromLastSaved()
        {
            New();
            // Unlike the other factory methods, this one leaves FileName and IsDirty as New() set
            // them.
            DocAppOptions.Load();

            return this;
        }
        /// <summary>
        /// Represents a suggested project name
        /// </summary>
        public string DefaultProjectName
        {
            get { return GuiStrings.DefaultProjectName; }
        }
        /// <summary>
        /// Gets the project file extension
        /// </summary>
        public string FileExtension
        {
            get { return PROJECT_FILE_EXTENSION; }
        }

        /// <summary>
        /// Loads a project from XML file
        /// </summary>
        public new Project OpenProjectFromFile(string fileName)
        {
            try
            {
                // A false result or any exception gives null. IsDirty is cleared only after a
                // successful load.
                if (LoadFromFile(fileName))
                {
                    IsDirty = false;
                    return this;
                }
            }
            catch { }
            return null;
        }

        /// <summary>
        /// Gets or sets a Recent files list
        /// </summary>
        public ArrayList RecentFiles
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the first data source name
        /// </summary>
        public string DatasourceName1
        {
            // This reuses the "Database" attribute name as the display name of the first source.
            get { return XS_DATABASE; }
        }

        /// <summary>
        /// Gets the second data source name
        /// </summary>
        public string DatasourceName2
        {
            get { return "Integration services"; }
        }

        /// <summary>
        /// Indicates whether the project has two data sources
        /// </summary>
        public bool HasTwoDataSources
        {
            // Always true. The two sources are the names given by DatasourceName1 and
            // DatasourceName2.
            get { return true; }
        }

		#endregion From IProjectFactory

		#region From Project
		#endregion From Project
		#endregion Overridden methods

		#region IProjectFactory2 Members

		/// <summary>
		/// Returns the list filled by InitializeRecentList. It is left empty when the
		/// notUsedByProjectDefault constructor is used.
		/// </summary>
		public RecentFileList RecentProjects
        {
            get
            {
                return m_recentList;
            }
        }


		#endregion
		#region Methods
		/// <summary>
		/// Applies a database selection template
		/// </summary>
		/// <remarks>Modified over backed up collection BUT only for server template application</remarks>
		public void ApplyDatabaseSelectionTemplate(Instance server)
        {
            //Check if template not disabled
            if (!(m_tempServersDatabaseSelection.ContainsKey(server.ServerInfo.ServerName)))
            {
                // Servers with no template entry keep their current database checks untouched.
                return;
            }

            // The lookup is case-insensitive, because m_tempServersDatabaseSelection uses
            // OrdinalIgnoreCase.
            DatabaseSelection<string> dbs = m_tempServersDatabaseSelection[server.ServerInfo.ServerName];

            //Remove collection
            server.DbSelection.CheckedDatabases.Clear();

            //Check those in new collection which was previously checked in the template and 
            //out template previously existing ones as not checked
            foreach (string key in server.DbSelection.AllDatabases.Keys.Where(key => dbs.CheckedDatabases.Contains(key) &&
                                                                                !server.DbSelection.CheckedDatabases.ContainsKey(key)))
            {
                server.DbSelection.CheckedDatabases.Add(key, server.DbSelection.AllDatabases[key]);
            }

            // The display and password-storage flags are always taken from the template, even when
            // no database matched.
            server.DbSelection.UseChecked = dbs.UseChecked;
            server.DbSelection.ShowSystemDatabases = dbs.ShowSystemDatabases;
            server.DbSelection.StoreEncryptedPassword = dbs.StoreEncryptedPassword;
        }

        /// <summary>
        /// Applies a package selection template
        /// </summary>
        public void ApplyPackagesSelectionTemplate()
        {
            ApplyPackagesSelectionTemplate(Packages);
        }

        /// <summary>
        /// Applies a package selection template to the given packages
        /// </summary>
        public void ApplyPackagesSelectionTemplate(DatabaseSelection<Package> packages)
        {
            // Unlike the database template, nothing is unchecked here. Packages already checked
            // stay checked, and matching template packages are added.
            foreach (string key in packages.AllDatabases.Keys.Where(key => TempPackages.CheckedDatabases.Contains(key)))
            {
                if (!packages.CheckedDatabases.Contains(key))
                {
                    packages.CheckedDatabases.Add(key, packages.AllDatabases[key]);
                }

                //The password is always transferred if checked in temp dbs
                if (TempPackages.CheckedDatabases.Contains(key))
                {
                    // The password is taken from the temp entry and overwrites the one on the
                    // loaded package's server info.
                    packages.AllDatabases[key].ServerInfo.Password = TempPackages.CheckedDatabases[key].Password;
                }
            }
            // These flags always come from TempPackages, even when no package key matched.
            packages.UseChecked = TempPackages.UseChecked;
            packages.ShowSystemDatabases = TempPackages.ShowSystemDatabases;
            packages.StoreEncryptedPassword = TempPackages.StoreEncryptedPassword;
        }

        /// <summary>
        /// Applies a project selection template
        /// </summary>
        public void ApplySelectionTemplate()
        {
            // Reapplies the per-database and per-server object checks captured before a reload
            // onto the freshly loaded instances. Servers with no template entry keep their loaded
            // selection.
            foreach (Instance instance in m_servers)
            {
                //Database objects

                if (m_dbSelectedTemplateColl.ContainsKey(instance.ServerInfo.ServerName.ToLower(Thread.CurrentThread.CurrentCulture)))
                {
                    foreach (LiveDatabase db in instance.Databases.Values)
                    {
                        // Database names are matched exactly as stored, but the server key is the
                        // server name lowercased with the current culture. The template
                        // dictionaries must be filled with keys lowercased the same way, or
                        // nothing matches.
                        if (m_dbSelectedTemplateColl[instance.ServerInfo.ServerName.ToLower(Thread.CurrentThread.CurrentCulture)].ContainsKey(db.DatabaseInfo.DatabaseName))
                        {
                            ObjectSelection objSel = db.Objects;
                            ObjectSelection objSelTemp = m_dbSelectedTemplateColl[instance.ServerInfo.ServerName.ToLower(Thread.CurrentThread.CurrentCulture)][db.DatabaseInfo.DatabaseName];

                            foreach (ObjectType type in SqlObjectUtil.AllObjectTypes)
                            {
                                for (int i = 0; i < objSel.ObjectsByType[type].Objects.Count; i++)
                                {
                                    // A type's stored template is honoured unless it is both
                                    // select-all and analyzable. Only in that case are all objects
                                    // of the type forced to checked, even when the template never
                                    // listed them.
                                    if (!Options.DbObjectTypeSelection.IsSelectAllType[type] ||
                                        !Options.DbObjectTypeSelection.IsAnalyzableType[type])
                                    {
                                        //example: temp select all dot types then load regular project with some dot type unchecked
                                        //temp collection won't have dot types though those should be all make checked

                                        //Input are all object selections
                                        if (objSelTemp.ObjectsByType[type] != null)
                                        {
                                            ObjectIdent ui = objSel.ObjectsByType[type].Objects.Keys[i];
                                            if (objSelTemp.ObjectsByType[type].Objects.ContainsKey(ui))
                                            {
                                                objSel.ObjectsByType[type][objSel.ObjectsByType[type].Objects.Keys[i]]
                                                    = objSelTemp.ObjectsByType[type].Objects[ui];
                                            }
                                            else
                                            {
                                                // Objects that are new since the template was taken
                                                // are unchecked here, not left at their loaded
                                                // state.
                                                objSel.ObjectsByType[type][objSel.ObjectsByType[type].Objects.Keys[i]] = false;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        objSel.ObjectsByType[type][objSel.ObjectsByType[type].Objects.Keys[i]]
                                            = Options.DbObjectTypeSelection.IsAnalyzableType[type];
                                    }
                                }
                            }
                        }
                    }
                }

                //Server objects

                if (m_srvSelectedTemplateColl.ContainsKey(instance.ServerInfo.ServerName.ToLower(CultureInfo.CurrentCulture)))
                {
                    ObjectSelection objSel = instance.Objects;
                    ObjectSelection objSelTemp = m_srvSelectedTemplateColl[instance.ServerInfo.ServerName.ToLower(CultureInfo.CurrentCulture)];

                    // Only server object types valid for this instance's compatibility level are
                    // visited. Template entries for other types are ignored.
                    foreach (ObjectType type in SqlObjectUtil.GetServerObjectTypes(instance.CompatibilityLevel).ToArray())
                    {
                        for (int i = 0; i < objSel.ObjectsByType[type].Objects.Count; i++)
                        {
                            if (!Options.SrvObjectTypeSelection.IsSelectAllType[type] ||
                                !Options.SrvObjectTypeSelection.IsAnalyzableType[type])
                            {
                                //example: temp select all dot types then load regular project with some dot type unchecked
                                //temp collection won't have dot types though those should be all make checked
                                if (objSelTemp.ObjectsByType[type] != null)
                                {
                                    //Normal carry on template
                                    ObjectIdent ui = objSel.ObjectsByType[type].Objects.Keys[i];
                                    if (objSelTemp.ObjectsByType[type].Objects.ContainsKey(ui))
                                    {
                                        objSel.ObjectsByType[type][objSel.ObjectsByType[type].Objects.Keys[i]] =
                                            objSelTemp.ObjectsByType[type].Objects[ui];
                                    }
                                    else
                                    {
                                        objSel.ObjectsByType[type][objSel.ObjectsByType[type].Objects.Keys[i]] = false;
                                    }
                                }
                            }
                            else
                            {
                                objSel.ObjectsByType[type][objSel.ObjectsByType[type].Objects.Keys[i]] =
                                    Options.SrvObjectTypeSelection.IsAnalyzableType[type];
                            }
                        }
                    }
                }
            }

            // Both templates are dropped after one pass, so calling this again without reloading
            // them changes nothing.
            m_srvSelectedTemplateColl.Clear();
            m_dbSelectedTemplateColl.Clear();
        }
        #endregion Methods
    }
}
