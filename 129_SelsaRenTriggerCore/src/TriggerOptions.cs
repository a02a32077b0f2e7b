using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using SelsaRen.Common.Db;
using SelsaRen.Common.Editor;
using SelsaRen.Common.Logging;
using SelsaRen.Common.Misc;
using SelsaRen.Common.UI;
using SelsaRen.Diff.Common;
using SelsaRen.Common.UI.Controls;
using SelsaRen.Common.UI.Forms;

namespace SelsaRen.Trigger.Core
{
    /// <summary>
    ///     Options
    /// </summary>
    [Serializable]
    public class TriggerOptions :IEditorOptions, IThemeOptions, IUpdaterOptions
    {
        /// <summary>
        ///     Current version
        /// </summary>
        const int CURRENT_VERSION = 1;

        /// <summary>
        ///     Default connection timeout
        /// </summary>
        const int DEFAULT_CONNECTION_TIMEOUT = 600;

        /// <summary>
        ///     Default excluded types
        /// </summary>
        const int DEFAULT_EXCLUDED_TYPES = 32;

        /// <summary>
        ///     Default state for showing highlighting
        /// </summary>
        const bool DEFAULT_SHOW_HIGHLIGHT = true;

        /// <summary>
        ///     Default first character in table/view names for exclusion
        /// </summary>
        const string DEFAULT_TABLE_EXCLUDE = "AUDIT";

        /// <summary>
        ///     Default output
        /// </summary>
        const string OUTPUT_DEFAULT = "Apex";

        /// <summary>
        /// Instance of Trigger options used across the product
        /// </summary>
        static TriggerOptions s_rootOptions;

        bool ascDesc = true;
        bool m_autoCheckAllNewFields;
        bool m_autoCheckAllNewTables;
        /// <summary>
        /// Field initializers and SetDefaults both set these values; change a default in both
        /// places to keep them consistent.
        /// </summary>
        string m_architecture = FileSystem.Instance.DefaultArhitectureFileName;
        bool m_autoReportSchemaChangesOnProjectOpen = true;
        int m_connectionTimeout = DEFAULT_CONNECTION_TIMEOUT;
        int columnIndex = -1;
        string m_defaultOutputDir = FileSystem.Instance.AppMyDocuments;
        EditorType m_editorType;
        int m_fieldsExcluded = DEFAULT_EXCLUDED_TYPES;
        string m_fullArhitectureName;
        CurrentSession m_lastUsedSession = new CurrentSession();
        string m_lastProject;
        string m_lastReportLocation;
        int m_maximumRecentFiles = 7;
        string m_otherEditorArguments;
        string m_otherEditorString;
        System.Collections.Generic.List<string> m_pinnedProjects = new List<string>();
        List<string> m_recentFiles= new List<string>();
        List<string> m_recentFolders = new List<string>();
        List<string> m_recentTemplateFiles = new List<string>();
        RefPointType m_RefPoint;
        int m_reportMultiplier = 1;
        bool m_reportSchemaChangesForNonAuditTables;
        List<RepositoryInfo> m_RepositoryList = new List<RepositoryInfo>();
        bool m_schemaQualification;
        bool m_showAutomaticallyReportSchemaChanges;
        bool m_showDefaultOwner;
        bool m_showHighlight = DEFAULT_SHOW_HIGHLIGHT;
        StartupActionType m_startupAction = StartupActionType.ShowProjectManagementDialog;
        string m_tableExclude = DEFAULT_TABLE_EXCLUDE;
        bool m_useBlankCell;
        int m_versionFormat = CURRENT_VERSION;
        string OutputFileDefault = "Triggers";
        string OutputFolderDefault = FileSystem.Instance.AppMyDocuments;

        /// <summary>
        /// TriggerOptions constructor
        /// </summary>
        /// <param name="fileName">File name</param>
        public TriggerOptions(string fileName) : this()
        {
            // The deserialized instance is copied into this one, so after SetDefaults the file's
            // values overwrite the defaults.
            CreateFromFile(fileName).CopyTo(this);
        }

        /// <summary>
        ///     TriggerOptions copy constructor
        /// </summary>
        /// <param name="options">Comparison options</param>
        public TriggerOptions(TriggerOptions options)
        {
            if (options == null)
            {
                throw new ArgumentNullException("options");
            }

            options.CopyTo(this);
        }

        /// <summary>
        ///     TriggerOptions constructor
        /// </summary>
        public TriggerOptions()
        {
            //No settings file. Set up some default values
            SetDefaults();
        }

        /// <summary>
        /// Automatically check for updates
        /// </summary>
        public bool CheckForUpdatesAtStartup
        {
            get;
            set;
        }

        /// <summary>
        /// Show patches
        /// </summary>
        public bool ShowPatches
        {
            get;
            set;
        }

        /// <summary>
        /// Dont show renewal banner
        /// </summary>
        public bool DontShowRenewal
        {
            get;
            set;
        }

        /// <summary>
        ///     Gets root Trigger options
        /// </summary>
        public static TriggerOptions RootOptions
        {
            get
            {
                // Lazy load on first access; the check is not locked, so two threads arriving
                // together may each load the file.
                if (s_rootOptions == null)
                {
                    LoadOptions();
                }

                return s_rootOptions;
            }
        }

        public bool AllFields
        {
            get
            {
                // DEFAULT_EXCLUDED_TYPES is 32, so AllFields tests bit 32, outside the bits 1, 2,
                // 4 and 8 used by the Exclude properties; with the default value it is true.
                return (FieldsExcluded & DEFAULT_EXCLUDED_TYPES) != 0;
            }
        }

        /// <summary>
        ///     Gets or sets architecture
        /// </summary>
        public string Architecture
        {
            get
            {
                return m_architecture;
            }

            set
            {
                m_architecture = value;
            }
        }

        /// <summary>
        /// On compare all new fields will be auto-checked
        /// </summary>
        public bool AutoCheckAllNewFields
        {
            get
            {
                return m_autoCheckAllNewFields;
            }
            set
            {
                m_autoCheckAllNewFields = value;
            }
        }

        /// <summary>
        /// On compare all new tables will be auto-checked
        /// </summary>
        public bool AutoCheckAllNewTables
        {
            get
            {
                return m_autoCheckAllNewTables;
            }
            set
            {
                m_autoCheckAllNewTables = value;
            }
        }

        /// <summary>
        ///     Gets or sets whether to automatically report scheme changes for project opened with old repository
        /// </summary>
        public bool AutoReportSchemaChangesOnProjectOpen
        {
            get
            {
                return m_autoReportSchemaChangesOnProjectOpen;
            }

            set
            {
                m_autoReportSchemaChangesOnProjectOpen = value;
            }
        }

        /// <summary>
        ///     Gets or sets connection timeout
        /// </summary>
        public int ConnectionTimeout
        {
            get
            {
                return m_connectionTimeout;
            }

            set
            {
                m_connectionTimeout = value;
            }
        }

        /// <summary>
        /// Gets or sets the current type of sql editor being used
        /// </summary>
        public EditorType CurrentEditorType
        {
            get
            {
                return m_editorType;
            }

            set
            {
                m_editorType = value;
            }
        }

        /// <summary>
        /// Gets the default filename for a given project
        /// </summary>
        public string DefaultFilename
        {
            get
            {
                return "Output";
            }
        }

        /// <summary>
        ///     Gets or sets the default output directory
        /// </summary>
        public string DefaultOutputDir
        {
            get
            {
                // When the folder cannot be created, the logged error is swallowed and the current
                // working directory is returned instead; the stored value itself stays unchanged.
                string outputDir = m_defaultOutputDir;

                if (!string.IsNullOrEmpty(outputDir))
                {
                    try
                    {
                        if (!Directory.Exists(m_defaultOutputDir))
                        {
                            Directory.CreateDirectory(m_defaultOutputDir);
                        }
                    }
                    catch(Exception ex)
                    {
                        Logger.Exception(ex);

                        outputDir = Environment.CurrentDirectory;
                    }
                }
                else
                {
                    outputDir = m_defaultOutputDir;
                }

                return outputDir;
            }

            set
            {
                m_defaultOutputDir = value;
            }
        }

        /// <summary>
        ///     Gets whether to exclude DesignatedKey fields
        /// </summary>
        public bool ExcludeFieldDesignatedKey
        {
            get
            {
                return (FieldsExcluded & 2) != 0;
            }
        }

        /// <summary>
        ///     Gets whether to exclude Image fields
        /// </summary>
        public bool ExcludeFieldImage
        {
            get
            {
                return (FieldsExcluded & 4) != 0;
            }
        }

        /// <summary>
        ///     Gets whether to exclude PrimaryKey fields
        /// </summary>
        public bool ExcludeFieldPrimaryKey
        {
            get
            {
                return (FieldsExcluded & 1) != 0;
            }
        }

        /// <summary>
        ///     Gets whether to exclude Text fields
        /// </summary>
        public bool ExcludeFieldText
        {
            get
            {
                return (FieldsExcluded & 8) != 0;
            }
        }

        /// <summary>
        ///     Gets or sets fields to exclude from compare and synchronize operations
        /// </summary>
        public int FieldsExcluded
        {
            get
            {
                return m_fieldsExcluded;
            }

            set
            {
                m_fieldsExcluded = value;
            }
        }

        /// <summary>
        ///     Gets or sets full architecture name
        /// </summary>
        public string FullArhitectureName
        {
            get
            {
                return m_fullArhitectureName;
            }

            set
            {
                m_fullArhitectureName = value;
            }
        }

        /// <summary>
        /// Gets or sets group by folder option
        /// </summary>
        public bool GroupByFolderOption
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets group by type ribbon button state
        /// </summary>
        public bool GroupByTypeRibbonButtonState
        {
            get;
            set;
        }

        /// <summary>
        /// Gets last opened project folder
        /// </summary>
        public string LastOpenedProjectFolder
        {
            get;
            set;
        }

        /// <summary>
        ///     Gets or sets recently opened progject
        /// </summary>
        public string LastProject
        {
            get
            {
                return m_lastProject;
            }

            set
            {
                m_lastProject = value;
            }
        }

        /// <summary>
        ///     Gets or sets recently opened report
        /// </summary>
        public string LastReportLocation
        {
            get
            {
                return m_lastReportLocation;
            }

            set
            {
                m_lastReportLocation = value;
            }
        }

        /// <summary>
        ///     Gets or sets last used session
        /// </summary>
        public CurrentSession LastUsedSession
        {
            get
            {
                return m_lastUsedSession;
            }

            set
            {
                m_lastUsedSession = value;
            }
        }

        /// <summary>
        ///     Gets or sets MaximumRecentFiles
        /// </summary>
        public int MaximumRecentFiles
        {
            get
            {
                return m_maximumRecentFiles;
            }

            set
            {
                m_maximumRecentFiles = value;

                // Lowering the limit trims the oldest entries from the end at once; the newest
                // entries stay at the front.
                while (m_recentFiles.Count > m_maximumRecentFiles)
                {
                    m_recentFiles.RemoveAt(m_recentFiles.Count-1);
                }
            }
        }

        /// <summary>
        ///     Gets or sets other editor arguments.
        ///     The parameter is used when the "Other Editor" option is select in options dialog
        /// </summary>
        public string OtherEditorArguments
        {
            get
            {
                return m_otherEditorArguments;
            }

            set
            {
                m_otherEditorArguments = value;
            }
        }

        /// <summary>
        ///     Gets or sets other editor command.
        ///     The parameter is used when the "Other Editor" option is select in options dialog
        /// </summary>
        public string OtherEditorString
        {
            get
            {
                return m_otherEditorString;
            }

            set
            {
                m_otherEditorString = value;
            }
        }

        /// <summary>
        ///     Gets or sets output file name
        /// </summary>
        public string OutputFileName
        {
            get
            {
                return OutputFileDefault;
            }

            set
            {
                OutputFileDefault = value;
            }
        }

        /// <summary>
        ///     Gets or sets output folder
        /// </summary>
        public string OutputFolder
        {
            get
            {
                return OutputFolderDefault;
            }

            set
            {
                OutputFolderDefault = value;
            }
        }

        /// <summary>
        /// Gets list of pinned projects
        /// </summary>
        public List<string> PinnedProjects
        {
            get
            {
                return m_pinnedProjects;
            }
        }

        /// <summary>
        /// Gets list of the recently used files
        /// </summary>
        public List<string> RecentFiles
        {
            get
            {
                return m_recentFiles;
            }
        }

        /// <summary>
        /// Gets list of the recently used folders
        /// </summary>
        public List<string> RecentFolders
        {
            
            get
            {
                return m_recentFolders;
            }
        }

        /// <summary>
        ///     Gets recent template files list
        /// </summary>
        public List<string> RecentTemplateFiles
        {
            get
            {
                return m_recentTemplateFiles;
            }
        }

        /// <summary>
        /// Gets the selected report type
        /// </summary>
        public RefPointType RefPoint
        {
            get
            {
                return m_RefPoint;
            }
            set
            {
                m_RefPoint = value;
            }
        }

        /// <summary>
        /// Gets or sets report multiplier
        /// </summary>
        public int ReportMultiplier
        {
            get
            {
                return m_reportMultiplier;
            }

            set
            {
                m_reportMultiplier = value;
            }
        }

        /// <summary>
        ///     Gets or sets whether to report scheme changes for non-Trigger tables too
        /// </summary>
        public bool ReportSchemaChangesForNonAuditTables
        {
            get
            {
                return m_reportSchemaChangesForNonAuditTables;
            }

            set
            {
                m_reportSchemaChangesForNonAuditTables = value;
            }
        }

        /// <summary>
        ///     Gets or sets the repository lists with their extra values
        /// </summary>
        public List<RepositoryInfo> RepositoryList
        {
            get
            {
                return m_RepositoryList;
            }
            set
            {
                m_RepositoryList = value;
            }

        }
        /// <summary>
        ///     Gets or sets whether to use schema qualification
        /// </summary>
        public bool SchemaQualification
        {
            get
            {
                return m_schemaQualification;
            }

            set
            {
                m_schemaQualification = value;
            }
        }

        /// <summary>
        ///     Gets or sets whether to show ASC and DESC order for trigger
        /// </summary>
        public bool ShowAscDescOrder
        {
            get
            {
                return ascDesc;
            }

            set
            {
                ascDesc = value;
            }
        }

        /// <summary>
        ///     Gets or sets whether to show automatically report scheme changes for non-Trigger tables too
        /// </summary>
        public bool ShowAutomaticallyReportSchemaChanges
        {
            get
            {
                return m_showAutomaticallyReportSchemaChanges;
            }

            set
            {
                m_showAutomaticallyReportSchemaChanges = value;
            }
        }

        /// <summary>
        ///     Gets or sets column index to sort by
        /// </summary>
        public int ShowColumnIndex
        {
            get
            {
                return columnIndex;
            }

            set
            {
                columnIndex = value;
            }
        }

        /// <summary>
        ///     Gets or sets whether to exclude default dbo in generated scripts
        /// </summary>
        public bool ShowDefaultOwner
        {
            get
            {
                return m_showDefaultOwner;
            }

            set
            {
                m_showDefaultOwner = value;
            }
        }

        /// <summary>
        /// Gets or sets show dependencies ribbon button state
        /// </summary>
        public bool ShowDependenciesRibbonButtonState
        {
            get;
            set;
        }

        /// <summary>
        ///     Gets or sets whether to highlight modified fields and tables
        /// </summary>
        public bool ShowHighlight
        {
            get
            {
                return m_showHighlight;
            }

            set
            {
                m_showHighlight = value;
            }
        }

        /// <summary>
        /// Gets or sets show object filer ribbon button state
        /// </summary>
        public bool ShowObjectFilerRibbonButtonState
        {
            get;
            set;
        }

        /// <summary>
        ///     Gets or sets startup action
        /// </summary>
        public StartupActionType StartupAction
        {
            get
            {
                return m_startupAction;
            }

            set
            {
                m_startupAction = value;
            }
        }

        /// <summary>
        ///     Gets or sets first characters in table/view names for exclusion
        /// </summary>
        public string TableExclude
        {
            get
            {
                return m_tableExclude;
            }

            set
            {
                m_tableExclude = value;
            }
        }

        /// <summary>
        ///     Gets or sets theme name
        /// </summary>
        public string Theme
        {
            get;
            set;
        }

        /// <summary>
        ///     Gets or sets whether to use blank cells for SQL string optimization
        /// </summary>
        public bool UseBlankCell
        {
            get
            {
                return m_useBlankCell;
            }

            set
            {
                m_useBlankCell = value;
            }
        }

        /// <summary>
        ///     Gets or sets version format.
        ///     This parameter is used to detect when there is a conversion from the old version of settings file
        ///     to the current format (all new files will have the current versionFormat)
        /// </summary>
        [DefaultValue(CURRENT_VERSION)]
        public int VersionFormat
        {
            get
            {
                return m_versionFormat;
            }

            set
            {
                m_versionFormat = value;
            }
        }

        /// <summary>
        ///     Gets XML data
        /// </summary>
        public string XmlData
        {
            get
            {
                return GetXmlData(false);
            }
        }

        /// <summary>
        ///     Gets XML data
        /// </summary>
        public string XmlDataWithoutPasswords
        {
            get
            {
                return GetXmlData(true);
            }
        }

        /// <summary>
        ///     Loads my defaults
        /// </summary>
        public static void LoadMyDefaults()
        {
            //Loads the default options file if it exists
            if (File.Exists(FileSystem.Instance.OptionsMyDefaults))
            {
                // The output folder read from the file is pushed into FileSystem so later path
                // lookups use it.
                s_rootOptions = new TriggerOptions(FileSystem.Instance.OptionsMyDefaults);
                FileSystem.Instance.AppMyDocuments = s_rootOptions.OutputFolder;
            }
            else if (File.Exists(FileSystem.Instance.OptionsFileName))
            {
                //in case my defaults has not been set, try the options file
                s_rootOptions = new TriggerOptions(FileSystem.Instance.OptionsFileName);
                FileSystem.Instance.AppMyDocuments = s_rootOptions.OutputFolder;
            }
            else
            {
                s_rootOptions = new TriggerOptions();
            }
        }

        /// <summary>
        ///     Loads options
        /// </summary>
        public static void LoadOptions()
        {
            if (File.Exists(FileSystem.Instance.OptionsFileName))
            {
                s_rootOptions = new TriggerOptions(FileSystem.Instance.OptionsFileName);
                FileSystem.Instance.AppMyDocuments = s_rootOptions.OutputFolder;
            }
            else
            {
                s_rootOptions = new TriggerOptions();
            }
        }

        /// <summary>
        ///     Saves defaults
        /// </summary>
        public static void SaveMyDefaults(TriggerOptions myDefaults)
        {
            // The plain password is kept so it can be restored in finally; the shared session
            // holds the encrypted form only while it is being written.
            string password = RootOptions.LastUsedSession.Password;

            FileSystem.Instance.AppMyDocuments = RootOptions.OutputFolder;

            if (RootOptions.LastUsedSession.StoreEncryptedPassword)
            {
                RootOptions.LastUsedSession.Password = Crypto.Encrypt(RootOptions.LastUsedSession.Password);
            }

            // myDefaults takes the same session object, not a copy, so it shares the later
            // password restore.
            myDefaults.LastUsedSession = RootOptions.LastUsedSession;

            string directoryName = Path.GetDirectoryName(FileSystem.Instance.OptionsMyDefaults);

            if (!Directory.Exists(directoryName))
            {
                Directory.CreateDirectory(directoryName);
            }

            // Opening the writer truncates the existing file before serialization runs, so a
            // failed serialize can leave it empty or partial.
            StreamWriter sw = new StreamWriter(FileSystem.Instance.OptionsMyDefaults);

            try
            {
                XmlSerializer x = new XmlSerializer(typeof(TriggerOptions));
                x.Serialize(sw, myDefaults);
            }
            catch (IOException)
            {
            }
            finally
            {
                sw.Close();

                RootOptions.LastUsedSession.Password = password;
            }
        }

        /// <summary>
        ///     Saves separate options file.
        /// </summary>
        public static void SaveOptions()
        {
            // The plain password is restored in finally, so the in-memory session only briefly
            // holds the encrypted value.
            string password = RootOptions.LastUsedSession.Password;

            FileSystem.Instance.AppMyDocuments = RootOptions.OutputFolder;

            if (RootOptions.LastUsedSession.StoreEncryptedPassword)
            {
                RootOptions.LastUsedSession.Password = Crypto.Encrypt(RootOptions.LastUsedSession.Password);
            }

            string directoryName = Path.GetDirectoryName(FileSystem.Instance.OptionsFileName);

            if (!Directory.Exists(directoryName))
            {
                Directory.CreateDirectory(directoryName);
            }

            StreamWriter sw = new StreamWriter(FileSystem.Instance.OptionsFileName);

            try
            {
                XmlSerializer x = new XmlSerializer(typeof(TriggerOptions));
                x.Serialize(sw, RootOptions);
            }
            catch (IOException)
            {
            }
            finally
            {
                sw.Close();

                RootOptions.LastUsedSession.Password = password;
            }
        }

        /// <summary>
        ///     Updates project file
        /// </summary>
        /// <param name="filePath">File path</param>
        public static void UpdateProjectFile(string filePath)
        {
            XmlDocument xmlDocument = new XmlDocument();

            xmlDocument.Load(filePath);

            // Every session password in the project is replaced with its own value encrypted.
            foreach (XmlNode node in xmlDocument.SelectNodes("/TriggerProject/Session/Password"))
            {
                string encryptedPassword = string.Empty;

                //We encrypt the password by default
                encryptedPassword = Crypto.Encrypt(node.InnerText);

                //We store the encrypted password
                node.InnerText = encryptedPassword;
            }

            xmlDocument.Save(filePath);
        }

        /// <summary>
        ///     Adds the files to recent list
        /// </summary>
        /// <param name="fileName">File name</param>
        /// <returns></returns>
        public bool AddRecentFiles(string fileName)
        {
            // Comparison ignores case; on a match the entry moves to the front and false means
            // nothing new was added.
            foreach (var fileN in m_recentFiles)
            {
                if (String.Compare(fileN, fileName, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    // Returning right after Remove keeps the foreach from continuing over a
                    // changed list, which would throw.
                    m_recentFiles.Remove(fileN);
                    m_recentFiles.Insert(0,fileName);
                    return false;
                    
                }
            }
            // Only here does the list grow; no trimming to MaximumRecentFiles happens here.
            m_recentFiles.Insert(0,fileName);
            return true;
        }

        /// <summary>
        ///     Add the repository with their parameters
        /// </summary>
        /// <param name="repository">Repository</param>
        /// <param name="server">Server</param>
        /// <param name="database">Database</param>
        public void AddRepository(string server, string database, string repository)
        {
            foreach (var repo in m_RepositoryList)
            {
                // Server names match with ordinal, case-sensitive equality; a known server keeps
                // its first repository name and only gains the database.
                if (repo.Server == server)
                {
                    if(!repo.Databases.Contains(database))
                        repo.Databases.Add(database);

                    return;
                }
            }

            RepositoryInfo t = new RepositoryInfo();
                        
            t.Server = server;
            t.Repository = repository;
            t.Databases.Add(database);

            m_RepositoryList.Add(t);
        }

        /// <summary>
        ///     Copies this instance's settings to the specified options object.
        /// </summary>
        /// <param name="options">Comparison options</param>
        public void CopyTo(TriggerOptions options)
        {
            if (options == null)
            {
                throw new ArgumentNullException("options");
            }

            options.Theme = Theme;
            options.CurrentEditorType = CurrentEditorType;
            options.LastProject = LastProject;
            // Setting MaximumRecentFiles trims the target list before that list is replaced below,
            // so the copied list can end up longer than the limit.
            options.MaximumRecentFiles = MaximumRecentFiles;
            options.OtherEditorArguments = OtherEditorArguments;
            options.OtherEditorString = OtherEditorString;
            options.StartupAction = StartupAction;
            options.VersionFormat = VersionFormat;
            // The session is cloned into the target's own session object, so the two option sets
            // do not share it.
            options.LastUsedSession.Clone(LastUsedSession);
            options.ShowHighlight = ShowHighlight;
            options.UseBlankCell = UseBlankCell;
            options.ShowDefaultOwner = ShowDefaultOwner;
            options.GroupByTypeRibbonButtonState = GroupByTypeRibbonButtonState;
            options.ShowObjectFilerRibbonButtonState = ShowObjectFilerRibbonButtonState;
            options.ShowDependenciesRibbonButtonState = ShowDependenciesRibbonButtonState;
            options.Architecture  = Architecture;
            options.TableExclude = TableExclude;
            options.SchemaQualification = SchemaQualification;
            options.ConnectionTimeout = ConnectionTimeout;
            options.FieldsExcluded = FieldsExcluded;
            options.AutoReportSchemaChangesOnProjectOpen = AutoReportSchemaChangesOnProjectOpen;
            options.ReportMultiplier = ReportMultiplier;
            options.RefPoint = RefPoint;
            options.ReportSchemaChangesForNonAuditTables = ReportSchemaChangesForNonAuditTables;
            options.AutoCheckAllNewTables = AutoCheckAllNewTables;
            options.AutoCheckAllNewFields = AutoCheckAllNewFields;
            options.LastOpenedProjectFolder = LastOpenedProjectFolder;
            options.FullArhitectureName= FullArhitectureName;
            options.ShowAscDescOrder = ShowAscDescOrder;
            options.ShowColumnIndex = ShowColumnIndex;
            options.OutputFolder = OutputFolder;
            options.OutputFileName = OutputFileName;
            options.CheckForUpdatesAtStartup = CheckForUpdatesAtStartup;
            options.ShowPatches = ShowPatches;
            options.DontShowRenewal = DontShowRenewal;

            // Lists are copied element by element; RepositoryInfo entries are references, so both
            // option sets share the same entries.
            if (RepositoryList != null)
            {
                options.m_RepositoryList.Clear();
                options.m_RepositoryList.AddRange(RepositoryList);
            }

            if (RecentFiles != null)
            {
                options.m_recentFiles.Clear();
                options.m_recentFiles.AddRange(RecentFiles);
            }

            if (PinnedProjects != null)
            {
                options.m_pinnedProjects.Clear();
                options.m_pinnedProjects.AddRange(PinnedProjects);
            }

            if (RecentFolders != null)
            {
                options.m_recentFolders.Clear();
                options.m_recentFolders.AddRange(RecentFolders);
            }

            if (RecentTemplateFiles != null)
            {
                options.RecentTemplateFiles.Clear();
                options.RecentTemplateFiles.AddRange(RecentTemplateFiles);
            }
        }

        /// <summary>
        ///     Check for repository on that database
        /// </summary>
        /// <param name="server">Server</param>
        /// <param name="database">Database</param>
        public bool DoesDatabaseHasRepo(string server, string database)
        {
            foreach (var rep in m_RepositoryList)
            {
                if (rep.Server == server)
                {
                    foreach (string db in rep.Databases)
                    {
                        if (db == database)
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        ///     Gets XML data
        /// </summary>
        /// <param name="clearPassword">Clear password</param>
        public string GetXmlData(bool clearPassword)
        {
            try
            {
                // Login and password are blanked on a copy in every case, so clearPassword has no
                // effect on the output.
                TriggerOptions currentOptions = new TriggerOptions(this);

                currentOptions.LastUsedSession.Password = string.Empty;
                currentOptions.LastUsedSession.Login = string.Empty;

                using (MemoryStream ms = new MemoryStream())
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(TriggerOptions));

                    serializer.Serialize(ms, currentOptions);

                    XmlDocument xml = new XmlDocument();

                    ms.Position = 0;

                    xml.Load(ms);

                    return xml.OuterXml;
                }
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        /// <summary>
        ///     Gives the repo for the server
        /// </summary>
        /// <param name="server">Server</param>
        public string GiveServerRepo(string server)
        {
            foreach (var serv in m_RepositoryList)
            {
                if (serv.Server == server)
                {
                    return serv.Repository;
                }
            }
            return string.Empty;
        }

        /// <summary>
        ///     Removes the repository and its values from the list
        /// </summary>
        /// <param name="server">Server</param>
        public void RemoveRepository(string server)
        {
            foreach (var serv in m_RepositoryList)
            {
                // Only the first matching server is removed; returning right after Remove keeps
                // the foreach from running over a changed list.
                if (serv.Server == server)
                {
                    m_RepositoryList.Remove(serv);
                    return;
                }
            }
        }

        /// <summary>
        ///     Sets default values
        /// </summary>
        public void SetDefaults()
        {
            Theme = Theming.GetDefaultTheme();
            CurrentEditorType = EditorType.Ssms2008;
            OtherEditorString = AxEditors.DefaultOtherEditorString;
            OtherEditorArguments = AxEditors.DefaultOtherEditorArgsString;
            m_maximumRecentFiles = 7;
            m_recentFolders = new List<string>();
            StartupAction = StartupActionType.ShowProjectManagementDialog;
            ShowHighlight = DEFAULT_SHOW_HIGHLIGHT;
            UseBlankCell = true;
            ShowDefaultOwner = false;
            GroupByTypeRibbonButtonState = true;
            ShowObjectFilerRibbonButtonState = true;
            ShowDependenciesRibbonButtonState = true;
            Architecture = FileSystem.Instance.DefaultArhitectureFileName;
            TableExclude = DEFAULT_TABLE_EXCLUDE;
            SchemaQualification = false;
            ConnectionTimeout = DEFAULT_CONNECTION_TIMEOUT;
            FieldsExcluded = DEFAULT_EXCLUDED_TYPES;
            AutoReportSchemaChangesOnProjectOpen = true;
            ReportMultiplier = 1;
            RefPoint = RefPointType.Start;
            ReportSchemaChangesForNonAuditTables = false;
            AutoCheckAllNewFields = false;
            AutoCheckAllNewTables = false;
            FullArhitectureName = FileSystem.Instance.DefaultArhitectureFullPath;
            ShowAscDescOrder = false;
            ShowColumnIndex = -1;
            CheckForUpdatesAtStartup = true;
            DontShowRenewal = false;
            ShowPatches = false;
            // The folder is created right away, so constructing defaults touches the file system
            // and can throw if creation fails.
            OutputFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), @"SelsaRen\SelsaRen Trigger");

            if (!Directory.Exists(OutputFolder))
            {
                Directory.CreateDirectory(OutputFolder);
            }

            OutputFileName = "Triggers";
        }

        /// <summary>
        ///     Sets recent folders
        /// </summary>
        /// <param name="folderList">List of folders</param>
        public void SetRecentFolders(IEnumerable<string> folderList)
        {
            m_recentFolders.Clear();
            m_recentFolders.AddRange(folderList);
        }

        /// <summary>
        ///     Sets startup action depending on provided flag
        /// </summary>
        /// <param name="showProjectManagmentAtStartup"></param>
        public void SetStartupAction(bool showProjectManagmentAtStartup)
        {
            if (showProjectManagmentAtStartup)
            {
                StartupAction = StartupActionType.ShowProjectManagementDialog;
            }
            else
            {
                // Turning the dialog off keeps ShowLastOpened; any other action becomes None.
                if (StartupAction != StartupActionType.ShowLastOpened)
                {
                    StartupAction = StartupActionType.None;
                }
            }
        }

        /// <summary>
        ///     Synchronize the opt file list with the actual file list in the application.
        /// </summary>
        /// <param name="recentList">List in the application</param>
        public void SynchronizeRecentList(RecentFileList recentList)
        {
            if (recentList == null)
            {
                throw new ArgumentNullException("recentList");
            }

            //Note each item in opt file list, whether it should exist in the actual file list in the app
            //This is useful to see which are deleted from the actual list, and remove them from the opt file list.
            var optFileCountMap = new Dictionary<string, bool>();
            foreach (var filePath in RecentFiles)
            {
                if (!string.IsNullOrEmpty(filePath))
                    optFileCountMap[filePath] = false; //item has not been matched assume false.
            }

            //Clear pinned projects, and update them from actual file list.
            PinnedProjects.Clear();
            foreach (var recentFile in recentList)
            {
                // Files in the application list are marked as kept, even ones that are not in
                // RecentFiles; those are not added to it.
                optFileCountMap[recentFile.FilePath] = true; //item has been found, so it is true.
                if (recentFile.Pinned == true)
                    PinnedProjects.Add(recentFile.FilePath);
            }

            //Delete items that are not in the list.
            foreach (var keyValuePair in optFileCountMap)
            {
                // Removal happens after the map is fully built, so RecentFiles is never changed
                // while being enumerated.
                if (keyValuePair.Value == false)
                {
                    m_recentFiles.Remove(keyValuePair.Key);
                }
            }
        }

        /// <summary>
        /// Converts editor settings from the old format to the current format
        /// </summary>
        /// <param name="go">Options</param>
        private static void ConvertEditorSettings(TriggerOptions go)
        {
            try
            {
                string name;
                string arguments;
                // old version format, convert it now
                if (go.VersionFormat < 1 && StrUtils.SplitCmdLine(go.OtherEditorString, out name, out arguments))
                {
                    go.OtherEditorString = name;
                    go.OtherEditorArguments = arguments.Trim();
                }

                // The version is stamped as current even when no split happened, so conversion
                // never repeats.
                go.VersionFormat = CURRENT_VERSION;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Creates trigger options instance from XML formatted file
        /// </summary>
        /// <param name="fileName">XML formatted file name</param>
        /// <returns></returns>
        private static TriggerOptions CreateFromFile(string fileName)
        {
            StreamReader sr = new StreamReader(fileName);
            TriggerOptions t = null;
            try
            {
                XmlSerializer x = new XmlSerializer(typeof(TriggerOptions));
                t = (TriggerOptions)x.Deserialize(sr);
            }
            catch (Exception)
            {
                // An unreadable or malformed file falls back to defaults silently; no
                // BadFileFormatException is raised here.
                t = new TriggerOptions();
            }
            finally
            {
                sr.Close();
            }

            // The two listed architecture file names are mapped to the current default name.
            if (t.Architecture == "SelsaRen2049.audx" || t.Architecture == "SelsaRen2051.audx")
            {
                t.Architecture = "SelsaRen Trigger architecture.audx";
            }

            ConvertEditorSettings(t);

            if (t.LastUsedSession.StoreEncryptedPassword)
            {
                try
                {
                    // A failed decrypt is logged and the stored value is kept as the password.
                    t.LastUsedSession.Password = Crypto.Decrypt(t.LastUsedSession.Password);
                }
                catch (Exception exc)
                {
                    Logger.Exception(exc);
                }
            }

            return t;

        }

        public void SaveUpdaterOptions()
        {
            // Saves the root options, not this instance.
            SaveOptions();
        }
    }
}
