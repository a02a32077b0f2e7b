/*
 * Keeps one data comparison project: two database metadata catalogs (master and target), a data
 * catalog, options and two maps from object type to script file name, and moves them to and from
 * the project XML document held by the DiffProject base. The constructor builds defaults.
 * ReadProjectDocument either lets the base reader handle a document with a different root, or
 * parses connections, options, wizard, report and schema mapping sections. FillProjectDocument
 * writes the same sections back. RebuildCatalog reloads and fills the catalog, and Compare then
 * times the comparison. ComparisonDirection picks which catalog is source and which is
 * destination, and that choice drives the synchronization compatibility level and the script
 * folder actions built by BuildScriptFolderAction.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Xml;
using System.IO;
using System.Text;
using System.Linq;
using System.Security.Cryptography;
using SelsaRen.DataDiff.Engine;
using SelsaRen.DataDiff.Engine.Data;
using SelsaRen.DataDiff.Engine.Data.CatalogObjects;
using SelsaRen.DataDiff.Engine.Metadata;
using SelsaRen.Common.Db;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Common.Misc;
using SelsaRen.DataDiff.Engine.Model;
using SelsaRen.DataDiff.Engine.ScriptFolder;
using SelsaRen.DataDiff.Engine.SourceControls;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.Logging;

namespace SelsaRen.DataDiff.Common
{
    /// <summary>
    /// Represents project structure
    /// </summary>
    public class DataDiffProject : DiffProject, ICoreProject
    {
        #region Internals
        /// <summary>
        /// Written to Version by FillProjectDocument. On reading, a version above 1 selects 192-bit
        /// decryption of the logon sections, and a version below 1 sends the document through
        /// ReadFromOldProject first.
        /// </summary>
        public const string CurrentVersion = "2";
        /// <summary>
        /// Sentinel meaning "no comparison recorded"; while dateCompared equals it,
        /// FillProjectDocument removes the Compared attribute instead of writing it.
        /// </summary>
        private static readonly DateTime NotCompared = DateTime.MinValue;
        private readonly BackupHelper backupHelper;
        private readonly DatabaseMetadataCatalog database1;
        /// <summary>
        /// Shared by all instances; each new project takes the current value through the
        /// post-increment on the next line, so the first project gets id 0, the next 1, and so on.
        /// </summary>
        static private int _counter = 0;
        /// <summary>
        /// Used only by ToString to tell project instances and their sources apart.
        /// </summary>
        readonly int _instanceId = _counter++;
        #endregion

        #region Events
        /// <summary>
        /// Raised by WriteLine; when no handler is attached, console lines are dropped silently.
        /// </summary>
        public event DelegateOnConsoleWriteLine OnConsoleWriteLine;
        #endregion

        #region Fields
        /// <summary>
        /// Backing store for DataRowCount, which keeps it at zero or above.
        /// </summary>
        private int rowCount;
        /// <summary>
        /// Collects one line for each catalog whose stored password failed to decrypt in
        /// ParseDataSource; the lines are appended, never cleared here.
        /// </summary>
        private string warning;
        private DataCatalog data;
        /// <summary>
        /// Reset to NotCompared at the start of every ReadProjectDocument and restored from the
        /// Compared attribute when one is present and parses.
        /// </summary>
        private DateTime dateCompared = NotCompared;
        #endregion

        #region Properties

        /// <summary>
        /// The four version numbers default to Sql7 until a caller sets them or
        /// CopyDbAndServerVersions copies them from another project; the IsSql2005 family reads
        /// these numbers rather than the catalogs' own versions.
        /// </summary>
        public int Server1Version { get; set; } = (int)SelsaRen.DataDiff.Engine.Metadata.MetadataVersions.Sql7;
        public int Server2Version { get; set; } = (int)SelsaRen.DataDiff.Engine.Metadata.MetadataVersions.Sql7;
        public int DB1Version { get; set; } = (int)SelsaRen.DataDiff.Engine.Metadata.MetadataVersions.Sql7;
        public int DB2Version { get; set; } = (int)SelsaRen.DataDiff.Engine.Metadata.MetadataVersions.Sql7;

        /// <summary>
        /// Set only by Compare, as the wall-clock time Data.Compare took.
        /// </summary>
        internal TimeSpan ComparedTime { get; private set; } = TimeSpan.Zero;

        /// <summary>
        /// Options are created and set to defaults before LastSavedOptions takes its XML snapshot,
        /// so the snapshot holds the default options. Each catalog receives this project and its
        /// ConnectionIndex. Both file events forward to the static FileAction event.
        /// </summary>
        public DataDiffProject()
            : base(true)
        {

            // The IsGuiMode setter stores the inverse into IsConsoleMode, so this copies the
            // coordinator's mode into this project.
            IsGuiMode = ProjectCoordinator.IsGuiMode;
            Options = new Options();
            Options.SetDefaults();
            LastSavedOptions = Options.AsXmlString;
            database1 = new DatabaseMetadataCatalog(this, ConnectionIndex.Master);
            Database2 = new DatabaseMetadataCatalog(this, ConnectionIndex.Target);

            data = new DataCatalog(this);
            MapDbTypeToFileName1 = new DbTypeToFileNameMap();
            MapDbTypeToFileName2 = new DbTypeToFileNameMap();

            backupHelper = new BackupHelper(this);

            FileOpen += OnFileAction;
            FileSave += OnFileAction;
        }
        /// <summary>
        /// Runs the default constructor first, then overlays settings from the template. A template
        /// that is not a DataDiffProject becomes null in the cast, and Init then leaves every
        /// default in place.
        /// </summary>
        public DataDiffProject(ICoreProject template, bool clone)
            : this()
        {
            Init(template as DataDiffProject, clone);
        }
        public new string DefaultFileName
        {
            get { return base.DefaultFileName; }
        }
        /// <summary>
        /// With Options.IncludeError the statement separator is CRLF followed by the error handler
        /// block from SqlHelper; otherwise it is a bare CRLF.
        /// </summary>
        public string Delimiter
        {
            get
            {
                return Options.IncludeError ? "\r\n" +
                    SqlHelper.ErrorHandlerBlock(this) : "\r\n";
            }
        }
        public Options Options
        {
            get;
        }
        public string LastSavedOptions { get; }
        /// <summary>
        /// Negative values are stored as zero, so setting -5 leaves DataRowCount at 0.
        /// </summary>
        public int DataRowCount
        {
            get { return rowCount; }
            set { rowCount = (value < 0) ? 0 : value; }
        }
        public ComparisonDirection ComparisonDirection { get; set; }
        /// <summary>
        /// True maps to FromMasterToTarget and false to FromTargetToMaster; reading returns true
        /// only for FromMasterToTarget.
        /// </summary>
        public bool Master2Target
        {
            get { return ComparisonDirection == ComparisonDirection.FromMasterToTarget; }
            set
            {
                if (value)
                    ComparisonDirection = ComparisonDirection.FromMasterToTarget;
                else
                    ComparisonDirection = ComparisonDirection.FromTargetToMaster;
            }
        }
        /// <summary>
        /// With FromTargetToMaster, SourceDatabase is Database2 and DestinationDatabase is
        /// Database1; in the other direction they swap back.
        /// </summary>
        public DatabaseMetadataCatalog SourceDatabase
        {
            get { return Master2Target ? Database1 : Database2; }
        }
        public DatabaseMetadataCatalog DestinationDatabase
        {
            get { return Master2Target ? Database2 : Database1; }
        }
        /// <summary>
        /// Each side needs a connected catalog whose database name is non-empty and is not exactly
        /// "master" (case-sensitive compare), so a connection left on the master database counts as
        /// not logged in.
        /// </summary>
        public bool LoggedIntoDBs
        {
            get
            {
                var s1 = Database1.Connected &&
                    Database1.DatabaseInfo.DatabaseName != "master" &&
                    !String.IsNullOrEmpty(Database1.DatabaseInfo.DatabaseName);
                var s2 = Database2.Connected &&
                    Database2.DatabaseInfo.DatabaseName != "master" &&
                    !String.IsNullOrEmpty(Database2.DatabaseInfo.DatabaseName);
                return s1 && s2;
            }
        }
        public DatabaseMetadataCatalog Database1
        {
            get
            {
                return database1;
            }
        }
        public DatabaseMetadataCatalog Database2 { get; }
        public ICatalog Catalog
        {
            get { return data; }
        }
        public IDataCatalog Data
        {
            get { return data; }
        }

        /// <summary>
        /// Unlike IsTargetServer2005, this uses exact equality, so a master server version above
        /// Sql2005 gives false here.
        /// </summary>
        public bool IsMasterServer2005
        {
            get { return Server1Version == (int)MetadataVersions.Sql2005; }
        }
        public bool IsTargetServer2005
        {
            get { return Server2Version >= (int)MetadataVersions.Sql2005; }
        }

        /// <summary>
        /// Both servers must be at Sql2005 or later; IsSql2005OrGreater below evaluates the same
        /// condition.
        /// </summary>
        public bool IsSql2005
        {
            get
            {
                return
                  Server1Version >= (int)MetadataVersions.Sql2005 &&
                  Server2Version >= (int)MetadataVersions.Sql2005;
            }
        }
        public bool IsSql2005OrGreater
        {
            get
            {
                return (Server1Version >= (int)MetadataVersions.Sql2005 &&
                    Server2Version >= (int)MetadataVersions.Sql2005);
            }
        }

        /// <summary>
        ///   <para>Indicates if both databases are on Sql2005 servers</para>
        /// </summary>
        public bool IsSql2005Indirect
        {
            // Reads the server versions from the catalogs rather than the
            // Server1Version/Server2Version properties, and needs an exact match on both.
            get
            {
                return (Database1.ServerVersion == (int)MetadataVersions.Sql2005 &&
                    Database2.ServerVersion == (int)MetadataVersions.Sql2005);
            }
        }

        public bool IsMasterServer2005Compatible
        {
            get { return Server1Version >= (int)MetadataVersions.Sql2005; }
        }
        public bool IsTargetServer2005Compatible
        {
            get { return Server2Version >= (int)MetadataVersions.Sql2005; }
        }
        /// <summary>
        /// True when either DB1Version or DB2Version equals Sql2005 exactly; later versions do not
        /// count.
        /// </summary>
        public bool IsDB2005
        {
            get
            {
                return DB1Version == (int)MetadataVersions.Sql2005 || DB2Version == (int)MetadataVersions.Sql2005;
            }
        }
        ///<summary>
        ///   <para>Indicates if at least one databases is Sql2005</para>
        /// </summary>
        public bool IsDB2005Indirect
        {
            // Same test as IsDB2005, but on the versions the catalogs hold.
            get
            {
                return Database1.DBVersion == (int)MetadataVersions.Sql2005 || Database2.DBVersion == (int)MetadataVersions.Sql2005;
            }
        }
        /// <summary>
        /// Sql2005 when both servers are Sql2005 or later; otherwise the level of the lower of the
        /// two database versions.
        /// </summary>
        public ScriptCompatibilityLevel MatchingCompatibilityLevel
        {
            get
            {
                if (IsSql2005)
                    return ScriptCompatibilityLevel.Sql2005;
                return MinCompatibilityLevel;
            }
        }
        public ScriptCompatibilityLevel ComparisonCompatibilityLevel
        {
            get { return MinCompatibilityLevel; }
        }
        /// <summary>
        /// Only the destination side matters, and its server version outranks its database version:
        /// a Sql2005 destination server holding a Sql2000-level database yields Sql2005, while a
        /// Sql7 server with a Sql2000 database yields Sql2000.
        /// </summary>
        public ScriptCompatibilityLevel SynchronizeCompatibilityLevel
        {
            get
            {
                if (DestinationDatabase.ServerVersion >= (int)MetadataVersions.Sql2005)
                    return ScriptCompatibilityLevel.Sql2005;
                if (DestinationDatabase.DBVersion >= (int)MetadataVersions.Sql2000)
                    return ScriptCompatibilityLevel.Sql2000;
                return ScriptCompatibilityLevel.Sql70;
            }
        }
        /// <summary>
        /// Takes the lower of the two database versions, for example Sql7 and Sql2005 give Sql70;
        /// any value outside the three listed falls back to Sql2000.
        /// </summary>
        public ScriptCompatibilityLevel MinCompatibilityLevel
        {
            get
            {
                int v1 = Database1.DBVersion;
                int v2 = Database2.DBVersion;

                switch (v1 < v2 ? v1 : v2)
                {
                    case (int)MetadataVersions.Sql7:
                        return ScriptCompatibilityLevel.Sql70;
                    case (int)MetadataVersions.Sql2000:
                        return ScriptCompatibilityLevel.Sql2000;
                    case (int)MetadataVersions.Sql2005:
                        return ScriptCompatibilityLevel.Sql2005;
                    default:
                        return ScriptCompatibilityLevel.Sql2000;
                }
            }
        }
        /// <summary>
        /// Mirror of MinCompatibilityLevel using the higher version; a value matching none of the
        /// three cases also falls back to Sql2000.
        /// </summary>
        public ScriptCompatibilityLevel MaxCompatibilityLevel
        {
            get
            {
                int v1 = Database1.DBVersion;
                int v2 = Database2.DBVersion;

                switch (v1 > v2 ? v1 : v2)
                {
                    case (int)MetadataVersions.Sql7:
                        return ScriptCompatibilityLevel.Sql70;
                    case (int)MetadataVersions.Sql2000:
                        return ScriptCompatibilityLevel.Sql2000;
                    case (int)MetadataVersions.Sql2005:
                        return ScriptCompatibilityLevel.Sql2005;
                    default:
                        return ScriptCompatibilityLevel.Sql2000;
                }
            }
        }
        public bool IsConsoleMode
        {
            get;
            set;
        }
        /// <summary>
        /// Has no storage of its own; it is always the inverse of IsConsoleMode.
        /// </summary>
        public bool IsGuiMode
        {
            get { return !IsConsoleMode; }
            set { IsConsoleMode = !value; }
        }
        public string CurrentOwnerCaption
        {
            get { return Properties.CommonStrings.Schema; }
        }

        /// <summary>
        /// Assigns only when the value differs and raises nothing, so the guard has no visible
        /// effect beyond skipping an equal write.
        /// </summary>
        public DateTime DateCompared
        {
            get { return dateCompared; }
            set
            {
                if (dateCompared != value)
                {
                    dateCompared = value;
                }
            }
        }
        public SelsaRen.Common.UI.IProgressInfo TotalProgress { get; private set; }
        public bool IsRecomparing { get; set; }
        #endregion Properties

        #region DiffProjectBase overrides
        /// <summary>
        /// Hands the base class this project as its ICoreProject.
        /// </summary>
        protected override ICoreProject TP
        {
            get { return this; }
        }
        protected override string ProductName
        {
            get { return ProductInfo.Instance.ProductName; }
        }
        /// <summary>
        /// Falls back to "SelsaRenDataDiffProject" while the document has no root; once loaded, it
        /// returns the real root name, which ReadProjectDocument checks to choose its reading path.
        /// </summary>
        protected override string RootElementName
        {
            get
            {
                return m_doc.DocumentElement == null ? "SelsaRenDataDiffProject" : m_doc.DocumentElement.Name;
            }
        }

        /// <summary>
        /// True when either catalog's DatabaseInfo reports a SourceControl or ScriptFolder source;
        /// a catalog with null DatabaseInfo is skipped instead of failing.
        /// </summary>
        public bool IsAnySourceControlorScriptFolder
        {
            get
            {
                if (this.database1.DatabaseInfo != null)
                {
                    if (this.database1.DatabaseInfo.DataDiffSourceType == DataDiffSourceType.SourceControl
                        || this.database1.DatabaseInfo.DataDiffSourceType == DataDiffSourceType.ScriptFolder)
                        return true;
                }
                if (this.Database2.DatabaseInfo != null)
                {
                    if (this.Database2.DatabaseInfo.DataDiffSourceType == DataDiffSourceType.SourceControl
                        || this.Database2.DatabaseInfo.DataDiffSourceType == DataDiffSourceType.ScriptFolder)
                        return true;
                }
                return false;
            }
        }
        #endregion
        #region Methods
        /// <summary>
        /// Static, so one handler list serves every project; each instance's FileOpen and FileSave
        /// both route here through OnFileAction.
        /// </summary>
        internal static event Project.FileActionEvent FileAction;
        private static void OnFileAction(string fileName)
        {
            if (FileAction != null)
            {
                FileAction(fileName);
            }
        }
        /// <summary>
        /// Copies comparison settings, connections, versions, filters and fresh map copies from the
        /// template. The file identity (flags, file name, name, comments, compared date) is copied
        /// only when clone is true. A null template changes nothing.
        /// </summary>
        private void Init(DataDiffProject template, bool clone)
        {
            if (template != null)
            {
                ComparisonDirection = template.ComparisonDirection;
                ReportSettings.Clone(template.ReportSettings);
                // The whole options XML is copied first; the data loading objects and load
                // settings are then copied again from their own parts of the template's options.
                Options.AsXmlString = template.Options.AsXmlString;
                SynchronizationWizardOptions.Clone(template.SynchronizationWizardOptions);
                Options.DataLoadingObjects.AsXml = template.Options.DataLoadingObjects.AsXml;
                Options.Load.CopyFrom(template.Options.Load);
                database1.DatabaseInfo = template.Database1.DatabaseInfo;
                Database2.DatabaseInfo = template.Database2.DatabaseInfo;
                database1.DBVersion = template.Database1.DBVersion;
                Database2.DBVersion = template.Database2.DBVersion;
                CopyDbAndServerVersions(template);
                Data.Tables.CompareAll = template.Data.Tables.CompareAll;
                Data.Views.CompareAll = template.Data.Views.CompareAll;

                TablesFilterAsXml = template.TablesFilterAsXml;
                ViewsFilterAsXml = template.ViewsFilterAsXml;
                ProfileAsXml = template.ProfileAsXml;
                // The copy constructor gives this project map objects separate from the
                // template's.
                MapDbTypeToFileName1 = new DbTypeToFileNameMap(template.MapDbTypeToFileName1);
                MapDbTypeToFileName2 = new DbTypeToFileNameMap(template.MapDbTypeToFileName2);
                if (clone)
                {
                    IsNew = template.IsNew;
                    IsExists = template.IsExists;
                    FileName = template.FileName;
                    Name = template.Name;
                    Comments = template.Comments;
                    DateCompared = template.DateCompared;
                }
            }
        }
        public void ResetCancel()
        {
        }
        public void SetCancel()
        {
        }
        /// <summary>
        /// Marks the default database name as not yet set for a new project; ReadProjectDocument
        /// sets the same flag to true for a loaded one.
        /// </summary>
        public override void New()
        {
            base.New();
            Options.DefaultDatabaseNameInited = false;
        }
        /// <summary>
        /// Returns false when an old-format conversion fails or when a later read finds no existing
        /// file. On the native path any other exception is rethrown as ProjectException.
        /// </summary>
        public override bool ReadProjectDocument(bool firstTime)
        {
            Options.DefaultDatabaseNameInited = true;
            // A document without a usable Compared attribute therefore leaves the project marked
            // as not compared.
            dateCompared = NotCompared;
            // A root element other than "SelsaRenDataDiffProject" is handled by the base reader.
            // The filters and profile are copied out first because m_doc.RemoveAll() below clears
            // the document they are read from, and they are written back afterwards.
            if (RootElementName != "SelsaRenDataDiffProject")
            {
                bool result = base.ReadProjectDocument(firstTime);
                if (result)
                {
                    var tablesAsXml = TablesFilterAsXml;
                    var viewsAsXml = ViewsFilterAsXml;
                    var profileAsXml = Profile;
                    ApplyLoadingObjects(this);
                    // IgnoreOptions is captured before the options XML replaces the options and
                    // restored afterwards, so loading a project never changes that setting.
                    bool ignoreOptions = Options.CommonGeneral.IgnoreOptions;
                    Options.AsXmlString = OptionsXml;
                    Options.CommonGeneral.IgnoreOptions = ignoreOptions;
                    m_doc.RemoveAll();
                    TablesFilterAsXml = tablesAsXml;
                    ViewsFilterAsXml = viewsAsXml;
                    Profile = profileAsXml;
                }
                return result;
            }
            else
            {
                int ver;
                // A missing or non-numeric version counts as 0, which routes the document through
                // ReadFromOldProject.
                if (!Int32.TryParse(this.Version, out ver))
                    ver = 0;
                if (ver < 1)
                {
                    if (!ReadFromOldProject())
                        return false;
                }
                try
                {
                    // Only the first read, or a read of a project whose file exists, goes on to
                    // parse the sections.
                    if (!firstTime && !IsExists)
                        return false;
                    // Group ids are renamed before OptionsXml is applied, so options in older
                    // documents land in the groups the current option classes read.
                    UpdateOptionGroups();

                    // The flag is true only for versions above 1; CurrentVersion "2" uses 192-bit
                    // decryption and version "1" does not.
                    ParseDataSource(Database1, LogOnInfoXml, ((ver > 1)));
                    ParseDataSource(Database2, LogOnInfoXml2, ((ver > 1)));
                    // Same capture-and-restore of IgnoreOptions as in the foreign-root path.
                    bool ignoreOptions = Options.CommonGeneral.IgnoreOptions;
                    Options.AsXmlString = OptionsXml;
                    Options.CommonGeneral.IgnoreOptions = ignoreOptions;
                    SynchronizationWizardOptions.SetXml(SyncWizardSection);
                    ReportSettings.SetXml(ReportOptionsSection);
                    data.SchemaMapping.AsXml = SchemaMappingSection;
                    ApplyUseFilters();
                    ApplyLoadingObjects(this);

                    // The Compared attribute is parsed with the invariant culture, matching how
                    // FillProjectDocument writes it; any SystemException from parsing is ignored
                    // and the date stays NotCompared.
                    try
                    {
                        string s = xe.GetAttribute("Compared");
                        if (!string.IsNullOrEmpty(s))
                            dateCompared = DateTime.Parse(s, System.Globalization.CultureInfo.InvariantCulture);
                    }
                    catch (SystemException)
                    {
                    }

                    // The stored direction is an integer string; if it is missing or invalid,
                    // ComparisonDirection keeps its current value.
                    try
                    {
                        ComparisonDirection =
                            (ComparisonDirection)Convert.ToInt32(SyncDirection, System.Globalization.CultureInfo.InvariantCulture);
                    }
                    catch { }

                    return true;
                }
                catch (Exception)
                {
                    // Any failure while parsing sections becomes a ProjectException with the
                    // wrong-structure message.
                    throw new ProjectException(Properties.CommonStrings.WrongProjectStructure);
                }
            }
        }
        /// <summary>
        /// Major is unpadded, minor padded to two digits and build to four, so version 5.3.12
        /// becomes "5.03.0012".
        /// </summary>
        public static string FormatVersion
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                sb.Append(Commons.ProductVersion.Major);
                sb.Append(".");
                sb.Append(Commons.ProductVersion.Minor.ToString("00"));
                sb.Append(".");
                sb.Append(Commons.ProductVersion.Build.ToString("0000"));
                return sb.ToString();
            }
        }

        public DialogResult PromptSaveChanges()
        {
            return PromptSaveChanges(true);
        }

        /// <summary>
        /// Returns No without asking when nothing is dirty. The quoted file name is added only for
        /// a project that exists and is not new. With showCancel false, the question offers only
        /// Yes and No.
        /// </summary>
        public DialogResult PromptSaveChanges(bool showCancel)
        {
            DialogResult result = DialogResult.No;
            if (IsDirty)
            {
                string s = IsExists && !IsNew ? " \"" + FileNameOnly + "\"" : string.Empty;
                result =
                  MetroMessage.Question(null, String.Format("Save changes to {0}{1}?", FileTypeName.ToLower(), s),
                    showCancel ? MessageBoxButtons.YesNoCancel : MessageBoxButtons.YesNo);
            }
            return result;
        }
        /// <summary>
        /// Writes every section ReadProjectDocument reads on its native path. Version is set to
        /// CurrentVersion, so the next load takes the 192-bit decryption path.
        /// </summary>
        public override void FillProjectDocument()
        {
            Version = CurrentVersion;
            AppVersion = FormatVersion;
            AppName = "SelsaRen Data Diff";
            
            LogOnInfoXml = Database1.AsXml;
            LogOnInfoXml2 = Database2.AsXml;
            OptionsXml = Options.AsXmlString;

            // FillCheckedProfile records the checked objects into the profile before the remaining
            // sections are written.
            FillCheckedProfile(this);

            SyncWizardSection = SynchronizationWizardOptions.GetAsXml();
            ReportOptionsSection = ReportSettings.GetAsXml();
            SchemaMappingSection = data.SchemaMapping.AsXml;

            // Stored as the integer value with the invariant culture, which the Convert.ToInt32
            // call on reading expects.
            SyncDirection = ((int)ComparisonDirection).ToString(System.Globalization.CultureInfo.InvariantCulture);
            // The compared time is converted to UTC and written in the universal sortable "u"
            // format; when no comparison happened, any stale attribute is removed.
            if (dateCompared != NotCompared)
                xe.SetAttribute("Compared", dateCompared.ToUniversalTime().ToString("u", System.Globalization.CultureInfo.InvariantCulture));
            else
                xe.RemoveAttribute("Compared");
        }
        public void SaveSelfAs()
        {
            SaveAs(this);
        }
        public void SaveSelf()
        {
            Save(this);
        }
        /// <summary>
        /// Maps Master to Database1 and Target to Database2; any other index throws
        /// ArgumentException.
        /// </summary>
        public DatabaseMetadataCatalog Databases(ConnectionIndex srvtype)
        {
            switch (srvtype)
            {
                case ConnectionIndex.Master: return Database1;
                case ConnectionIndex.Target: return Database2;
                default: throw new ArgumentException
                     ("Incorrect index value '" + srvtype.ToString() + "' in Core.Databases");
            }
        }
        public void FreeCatalogData()
        {
            data.Clear();
        }

        /// <summary>
        /// After copying the base project content and connection info, the catalogs of both
        /// projects, including the source project, are freed and the data catalog cleared. Both
        /// projects must reload metadata before comparing again.
        /// </summary>
        public void CopyFromProject(DataDiffProject project)
        {
            if (project == null)
                throw new ArgumentNullException("project");

            LoadFromProject(project);

            database1.DatabaseInfo = project.database1.DatabaseInfo;
            Database2.DatabaseInfo = project.Database2.DatabaseInfo;

            database1.Free();
            Database2.Free();
            project.database1.Free();
            project.Database2.Free();

            data.Clear();

            CopyDbAndServerVersions(project);
        }
        #endregion

        #region ICoreProject Members

        /// <summary>
        /// Throws ECancelException only when IsProgressCanceled reports true; callers catch it and
        /// pass it to HandleCancel.
        /// </summary>
        public void CheckCancel()
        {
            if (IsProgressCanceled())
                throw new ECancelException();
        }

        /// <summary>
        /// The abort text reaches output only in console mode, through Message.
        /// </summary>
        public void HandleCancel(ECancelException exception)
        {
            Message("Aborted because CANCEL pressed");
        }

        /// <summary>
        /// In GUI mode the message is dropped; in console mode it goes to OnConsoleWriteLine
        /// handlers.
        /// </summary>
        public void Message(string msg)
        {
            if (IsConsoleMode)
                WriteLine(msg);
        }

        public string GetQualifiedName(string owner, string name)
        {
            return Commons.GetQualifiedName(owner, name);
        }

        /// <summary>
        /// Wraps the given total progress in an EngineProgress; InitTotalProgress and the
        /// UpdateTotalProgress methods check that TotalProgress is set before acting.
        /// </summary>
        public void SetProgressInfo(SelsaRen.Common.UI.IProgressInfo total, SelsaRen.Common.UI.IProgressInfo subprogress)
        {
            TotalProgress = new EngineProgress(total);
        }
        public void SetProgressInfo(SelsaRen.Common.UI.IProgressInfo total)
        {
            TotalProgress = new EngineProgress(total);
        }
        /// <summary>
        /// While a total progress is set, this pumps the Windows message queue twice so the UI
        /// keeps responding during long work; without one it does nothing.
        /// </summary>
        public void InitTotalProgress(string progressText, int min, int max)
        {
            if (TotalProgress != null)
            {
                Application.DoEvents();
                Application.DoEvents();
            }
        }

        public void UpdateTotalProgress(string progressText)
        {
            if (TotalProgress != null)
            {
                Application.DoEvents();
                Application.DoEvents();
            }
        }

        public void UpdateTotalProgressWithOutIncrement(string progressText)
        {
            if (TotalProgress != null)
            {
                Application.DoEvents();
                Application.DoEvents();
            }
        }

        /// <summary>
        /// Pumps the message queue once when a total progress is set.
        /// </summary>
        public void UpdateTotalProgress()
        {
            if (TotalProgress != null)
            {
                Application.DoEvents();
            }
        }

        public void BackupScript(out string scriptBackup, out string scriptRestore)
        {
            backupHelper.BackupScript(out scriptBackup, out scriptRestore);
        }

        #endregion ICoreProject Members

        #region internals

        /// <summary>
        /// Produces text such as "(Name) instance id:3 source id:1", with "null" in place of the
        /// source id when ProjectSource is unset.
        /// </summary>
        public override string ToString()
        {
            if (this.ProjectSource != null)
                return string.Format(System.Globalization.CultureInfo.CurrentCulture, "({2}) instance id:{0} source id:{1}", _instanceId, (this.ProjectSource as DataDiffProject)._instanceId, this.Name);
            else
                return string.Format(System.Globalization.CultureInfo.CurrentCulture, "({1}) instance id:{0} source id:null", _instanceId, this.Name);
        }
        /// <summary>
        /// Steps run in a fixed order: set progress, reload, apply mappings, fill, apply checks,
        /// test for new objects, then process them. Mappings are applied before filling and checks
        /// after it; the first failing step returns false and skips the rest.
        /// </summary>
        public bool RebuildCatalog()
        {
            Data.SetProgress(TotalProgress, null, 5);

            if (!Data.Reload()) return false;
            ApplyMappings(this);
            if (!Data.FillCatalog()) return false;
            ApplyChecks(this);

            if (CancelCompareDueToNewObjects())
                return false;

            ProcessNewObjects();

            return true;
        }
        internal void WriteLine(string line)
        {
            if (OnConsoleWriteLine != null)
                OnConsoleWriteLine(line);
        }
        /// <summary>
        /// ComparedTime is recorded whether the comparison succeeds or fails.
        /// </summary>
        public bool Compare()
        {
            DateTime dt = DateTime.Now;
            bool result = Data.Compare();
            ComparedTime = DateTime.Now.Subtract(dt);
            return result;
        }
        public bool Reload()
        {
            return Data.Reload();
        }

        internal bool IsProgressCanceled()
        {
            return false;
        }
        /// <summary>
        /// Only CryptographicException is handled: it appends a warning line naming the catalog's
        /// server and database, and the catalog keeps whatever state ParseDataSource left. Other
        /// exceptions propagate to the caller.
        /// </summary>
        protected void ParseDataSource(DatabaseMetadataCatalog db, string session, bool use192BitDecryption)
        {
            if (db == null)
                throw new ArgumentNullException("db");

            try
            {
                db.ParseDataSource(session, use192BitDecryption);
            }
            catch (CryptographicException)
            {
                warning +=
                    string.Format(System.Globalization.CultureInfo.CurrentCulture, Properties.CommonStrings.CantDecryptPasswordFor + Environment.NewLine,
                    db.DatabaseInfo.ServerName, db.DatabaseInfo.DatabaseName);
            }
        }

        /// <summary>
        /// Renames OptionGroup id attributes in older documents after an option the group contains;
        /// for example, a group holding option "IgnoreOptions" gets id "OptionsCommonGeneral". The
        /// break stops scanning a group once it is renamed. Any exception, such as a missing
        /// section, is swallowed and leaves the renames made so far.
        /// </summary>
        private void UpdateOptionGroups()
        {
            try
            {
                #region DataLoadingObjects
                foreach (XmlNode og in Profile["ObjectTypesToLoad"].ChildNodes)
                    if (String.Equals(og.Name, "OptionGroup", StringComparison.OrdinalIgnoreCase))
                        foreach (XmlNode odef in og.ChildNodes)
                            if (odef.Attributes["id"] != null && String.Equals(odef.Attributes["id"].Value, "LoadDataViews", StringComparison.OrdinalIgnoreCase))
                            {
                                XmlAttribute a = og.Attributes["id"];
                                if (a != null)
                                {
                                    a.Value = "OptionsDataLoadingObjects";
                                    break;
                                }
                            }
                #endregion

                #region Options
                // The options profile is a nested element with the same name as its parent.
                foreach (XmlNode og in xe[XS_OPTIONS_PROFILE][XS_OPTIONS_PROFILE].ChildNodes)
                    if (String.Equals(og.Name, "OptionGroup", StringComparison.OrdinalIgnoreCase))
                        foreach (XmlNode odef in og.ChildNodes)
                            if (odef.Attributes["id"] != null && String.Equals(odef.Attributes["id"].Value, "IgnoreOptions", StringComparison.OrdinalIgnoreCase))
                            {
                                XmlAttribute a = og.Attributes["id"];
                                if (a != null)
                                {
                                    a.Value = "OptionsCommonGeneral";
                                    break;
                                }
                            }
                            else if (odef.Attributes["id"] != null && String.Equals(odef.Attributes["id"].Value, "SuppressScriptHeader", StringComparison.OrdinalIgnoreCase))
                            {
                                XmlAttribute a = og.Attributes["id"];
                                if (a != null)
                                {
                                    a.Value = "OptionsCommonOutputScript";
                                    break;
                                }
                            }

                            else if (odef.Attributes["id"] != null && String.Equals(odef.Attributes["id"].Value, "Backup", StringComparison.OrdinalIgnoreCase))
                            {
                                XmlAttribute a = og.Attributes["id"];
                                if (a != null)
                                {
                                    a.Value = "OptionsStructureSynchronizationBackup";
                                    break;
                                }
                            }
                            else if (odef.Attributes["id"] != null && String.Equals(odef.Attributes["id"].Value, "OwnersIncludingType", StringComparison.OrdinalIgnoreCase))
                            {
                                XmlAttribute a = og.Attributes["id"];
                                if (a != null)
                                {
                                    a.Value = "OptionsStructureSynchronizationOwners";
                                    break;
                                }
                            }
                            else if (odef.Attributes["id"] != null && String.Equals(odef.Attributes["id"].Value, "IgnoreBLOB", StringComparison.OrdinalIgnoreCase))
                            {
                                XmlAttribute a = og.Attributes["id"];
                                if (a != null)
                                {
                                    a.Value = "OptionsDataComparison";
                                    break;
                                }
                            }
                            else if (odef.Attributes["id"] != null && String.Equals(odef.Attributes["id"].Value, "SynchronizeMasterOnlyRecords", StringComparison.OrdinalIgnoreCase))
                            {
                                XmlAttribute a = og.Attributes["id"];
                                if (a != null)
                                {
                                    a.Value = "OptionsDataSynchronization";
                                    break;
                                }
                            }
                #endregion
            }
            catch
            { }
        }
        /// <summary>
        /// Copies only the four version properties; the catalogs' own DBVersion values are set
        /// elsewhere.
        /// </summary>
        private void CopyDbAndServerVersions(ICoreProject templateProgect)
        {
            Server1Version = templateProgect.Server1Version;
            Server2Version = templateProgect.Server2Version;
            DB1Version = templateProgect.DB1Version;
            DB2Version = templateProgect.DB2Version;
        }

        /// <summary>
        /// Newly mapped objects are checked for comparison and get their columns and compatible
        /// keys filled. The checked table and view lists are then written into the profile for each
        /// object kind the loading options enable.
        /// </summary>
        private void ProcessNewObjects()
        {
            foreach (CatalogDataObject obj in data.NewMappedObjects)
            {
                obj.CheckedForComparison = true;
                obj.FillColumns();
                obj.FillCompatibleKeys();
            }

            if (Options.DataLoadingObjects.LoadDataTables)
            {
                IMatchedObjectsCollection tables = (IMatchedObjectsCollection)Data.CollectionsByObjectClass[SqlObjClass.Table];
                SetProfileAsXml(SqlObjClass.Table, tables.CheckedAsXml);
            }
            if (Options.DataLoadingObjects.LoadDataViews)
            {
                IMatchedObjectsCollection views = (IMatchedObjectsCollection)Data.CollectionsByObjectClass[SqlObjClass.View];
                SetProfileAsXml(SqlObjClass.View, views.CheckedAsXml);
            }
        }

        /// <summary>
        /// Returns false at once when IgnoreNewObjects is off. Otherwise it counts new objects per
        /// collection and writes a line such as "3 table(s) and 1 view(s) are detected..." through
        /// WriteLine. Every path returns false, so RebuildCatalog goes on to ProcessNewObjects.
        /// </summary>
        public bool CancelCompareDueToNewObjects()
        {
            if (!Options.DataComparison.IgnoreNewObjects)
                return false;

            bool newObjectsExist = false;
            string message = "";
            var values = Catalog.CollectionsByObjectClass.Values.OfType<MatchedObjectsCollection>();
            foreach (var data in values)
            {
                int numOfNewObjects = data.GetNumberOfNewObjects(this);
                if (numOfNewObjects > 0)
                {
                    newObjectsExist = true;
                    // The first count is added without a prefix and every later count with " and
                    // ".
                    string andString = String.IsNullOrWhiteSpace(message) ? "" : " and ";
                    message += $"{andString}{numOfNewObjects} {data.ObjectClass.ToString().ToLower()}(s)";
                }
            }

            if (!newObjectsExist)
                return false;

            if (this.IsGuiMode)
            {
                message += " are detected as new objects in data sources, but ignored for the comparison due to the Ignore new objects option.\r\n\r\n Do you want to proceed with comparison?";
            }

            WriteLine(" ");
            message += " are detected as new objects in data sources, but ignored for the comparison due to the Ignore new objects option.";
            WriteLine("\t" + message);
            return false;
        }
        #endregion
        #region ScriptFolder

        public DbTypeToFileNameMap MapDbTypeToFileName1 { get; set; }

        public DbTypeToFileNameMap MapDbTypeToFileName2 { get; set; }

        /// <summary>
        /// Skips objects excluded from the sync script. Data only in master gives Add, data only in
        /// target gives Delete, and any other case gives Update. Each action's path is placed under
        /// the destination's local script folder, and an action for the database settings file is
        /// appended when one is needed.
        /// </summary>
        public List<ScriptFolderAction> BuildScriptFolderAction(DataDiffDatabaseInfo connection, DbTypeToFileNameMap map)
        {
            List<ScriptFolderAction> actions = new List<ScriptFolderAction>();
            FileNameEncodingStyle enc = FileNameEncodingStyle.Default;

            ScriptFolderAction za;
            foreach (CatalogDataObject co in Catalog)
            {
                if (co.IncludeInSyncScript == false)
                    continue;

                ScriptFileSyncAction act;
                if (co.IsDataInMaster && !co.IsDataInTarget)
                {
                    act = ScriptFileSyncAction.Add;
                }
                else if (!co.IsDataInMaster && co.IsDataInTarget)
                {
                    act = ScriptFileSyncAction.Delete;
                }
                else
                {
                    act = ScriptFileSyncAction.Update;
                }

                ScriptFolderAction a = new ScriptFolderAction(DestinationDatabase.DatabaseInfo.LocalScriptPath, act, co);

                string p;
                // Up to 100 attempts, passing an empty suffix first and "_i" afterwards. The first
                // non-empty path not already used by an earlier action (compared
                // case-insensitively) is assigned. If every attempt is empty or taken, the object
                // gets no action.
                for (int i = 0; i < 100; i++)
                {
                    p = GetFilesPath(enc, a, map, (i == 0) ? "" : "_" + i.ToString(), connection.ProjectPath);
                    if (!string.IsNullOrEmpty(p))
                    {
                        bool found = false;
                        for (int j = 0; j < actions.Count; j++)
                        {
                            if (string.Compare(actions[j].FilePath, p, StringComparison.OrdinalIgnoreCase) == 0)
                            {
                                found = true;
                                break;
                            }
                        }
                        if (!found)
                        {
                            a.FilePath = p;
                            a.FileName = Path.GetFileName(p);
                            actions.Add(a);
                            break;
                        }
                    }
                }
            }
            //add the database settings file if it does not exist or has been changed
            za = UpdateDatabaseSettingsInfo();
            if (za != null)
            {
                za.FileName = Path.GetFileName(za.FilePath);
                actions.Add(za);
            }
            return actions;
        }

        /// <summary>
        /// Returns an empty string when there is no map, when an Add, Delete or Update object has
        /// an Unknown class, or when the map has no entry for its class. Exceptions while building
        /// the path are logged, and the result keeps whatever value was set before the failure.
        /// </summary>
        private string GetFilesPath(FileNameEncodingStyle encodingStyle, ScriptFolderAction item,
          DbTypeToFileNameMap map, string fileSuffix, string projectPath)
        {
            if (map == null)
            {
                return string.Empty;
            }

            if (projectPath == null)
                projectPath = string.Empty;

            string fileName = string.Empty;
            SqlObjClass type;
            DbTypeToFileNameMapItem cfg;
            switch (item.FileAction)
            {                
                case ScriptFileSyncAction.Add:
                case ScriptFileSyncAction.Delete:
                case ScriptFileSyncAction.Update:
                    type = item.SourceObject.ObjectClass;
                    if (type == SqlObjClass.Unknown)
                        break;

                    if (type == SqlObjClass.Function)
                        type = SqlObjClass.Function;
                    cfg = map[type];
                    if (cfg != null)
                    {
                        try
                        {
                            #region Build fileName
                            // The relative name is joined to the full destination script folder
                            // path, then PrefixReservedFileNames adjusts it.
                            fileName = BuildFileName(item, projectPath);
                            #endregion

                            DirectoryInfo di = new DirectoryInfo(DestinationDatabase.DatabaseInfo.LocalScriptPath);
                            fileName = ScriptFolderHelper.PrefixReservedFileNames(Path.Combine(di.FullName, fileName));
                        }
                        catch (Exception ex)
                        {
                            Logger.Exception(ex);
                        }
                    }
                    break;

                // Any other action uses the destination object's 1-based ScriptIndex into
                // FilesToParse; an index of 0 or past the end leaves the name empty.
                default:
                    if (DestinationDatabase.ScriptFolderInfo.FilesToParse != null)
                        if (item.DestinationObject.ScriptIndex > 0 && item.DestinationObject.ScriptIndex <= DestinationDatabase.ScriptFolderInfo.FilesToParse.Count)
                            fileName = DestinationDatabase.ScriptFolderInfo.FilesToParse[item.DestinationObject.ScriptIndex - 1];
                    break;
            }
            return fileName;
        }

        /// <summary>
        /// Method builds the name of the static data script file as Tables\StaticData\Schema.ObjectName [Data].sql
        /// </summary>
        /// <param name="sfa">ScriptFolderAction item</param>
        /// <param name="projectPath">Optional user-defined folder names</param>
        private string BuildFileName(ScriptFolderAction sfa, string projectPath)
        {
            string userDefinedFolder = GetProjectPath(projectPath);
            // Owner "dbo" and name "Country" give "Tables\StaticData\dbo.Country [Data].sql",
            // relative to the script folder.
            return
                $"Tables\\StaticData\\{sfa.SourceObject.Owner}.{sfa.SourceObject.Name} [Data].sql";
        }

        /// <summary>
        /// Normalizes a source control project path: " $/Repo/Db/ " is trimmed to "$/Repo/Db/",
        /// becomes "$\Repo\Db\" after the slash replacement, then "$\Repo\Db", "\Repo\Db" and
        /// finally "Repo\Db". Null or empty input gives an empty string.
        /// </summary>
        internal string GetProjectPath(string projectPath)
        {
            if (string.IsNullOrEmpty(projectPath))
                return string.Empty;
            string p = projectPath.Trim();
            p = p.Replace("/", "\\");
            p = p.TrimEnd(new char[] { '\\' });
            p = p.TrimStart(new char[] { '$' });
            p = p.TrimStart(new char[] { '\\' });
            return p;
        }

        /// <summary>
        /// Returns null when a settings file loads and its collation (case-insensitive) and server
        /// version match the source database. Add is used when no file loads; a mismatch gives
        /// Update.
        /// </summary>
        private ScriptFolderAction UpdateDatabaseSettingsInfo()
        {
            ScriptFileSyncAction a = ScriptFileSyncAction.Update;
            DatabaseSettingsInfo di = new DatabaseSettingsInfo();
            if (!di.Load(DestinationDatabase.DatabaseInfo.LocalScriptPath))
            {
                a = ScriptFileSyncAction.Add;
            }
            else if(
              string.Compare(di.Collation, SourceDatabase.DatabaseInfo.DefaultCollation, StringComparison.OrdinalIgnoreCase) == 0 &&
              di.ServerVersion == SourceDatabase.DatabaseInfo.CompatibilityLevel)
            {
                return null;
            }
            ScriptFolderAction ssa = ScriptFolderAction.CreateDbInfoAction(DestinationDatabase.DatabaseInfo.LocalScriptPath, a);

            // With no project path, the action reuses the path the settings loader reported;
            // otherwise it points to DatabaseSettings.xml under the script folder and the
            // normalized project path.
            string removeByProject = GetProjectPath(DestinationDatabase.DatabaseInfo.ProjectPath);

            if (string.IsNullOrEmpty(removeByProject))
            {
                ssa.FilePath = di.FilePath;
            }
            else
            {
                ssa.FilePath = Path.Combine(DestinationDatabase.DatabaseInfo.LocalScriptPath, removeByProject, "DatabaseSettings.xml");
            }
            
            return ssa;
        }

        /// <summary>
        /// Writes the destination's collation and compatibility level into the local script folder
        /// settings, together with the source server and database names.
        /// </summary>
        public void SaveDatabaseSettingsInfo()
        {
            DatabaseSettingsInfo.Save(
              DestinationDatabase.DatabaseInfo.LocalScriptPath,
              DestinationDatabase.DatabaseInfo.DefaultCollation,
              DestinationDatabase.DatabaseInfo.CompatibilityLevel,
              this.SourceDatabase.DatabaseInfo.ServerName,
              this.SourceDatabase.DatabaseInfo.DatabaseName);
        }

        #endregion
    }
}
