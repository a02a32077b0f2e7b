/*
 * Gathers every option group used by the comparison engine into one object. Flat properties reach
 * a setting by name in whichever group holds it, and object-type load flags plus a few plain
 * settings are kept outside the groups. Named lookups scan m_allOptions in order and take the
 * first group that has the name, and SetDefaults covers all of those groups. Only
 * m_serializedOptions takes part in OptionsToXml and OptionsFromXml, so CoreState, the Load flags
 * and the auto-properties are never written to or read from the XML text. The group subclasses
 * below each create their options with defaults in their constructors.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Text;
using SelsaRen.Common.Scripting;
using SelsaRen.DataDiff.Common;
using SelsaRen.DataDiff.Engine.Model;
using SelsaRen.DataDiff.Engine.ScriptFolder;

namespace SelsaRen.DataDiff.Engine
{
    public sealed class Options
    {
        #region Constructors

        /// <summary>
        /// The property initializers for the group properties run before this body, so each group
        /// already exists when it is added to the lists.
        /// </summary>
        public Options()
        {
            // Basic
            m_allOptions.Add(CommonGeneral);
            m_allOptions.Add(CommonOutputScript);
            m_allOptions.Add(StructureSynchronizationBackup);
            m_allOptions.Add(DataComparison);
            m_allOptions.Add(DataSynchronization);
            m_allOptions.Add(PreProcessingScript);
            m_allOptions.Add(PostProcessingScript);
            m_allOptions.Add(DataLoadingObjects);
            m_allOptions.Add(CoreState);
            m_allOptions.Add(Package);

            // CoreState is left out of this list, so its option is never saved or loaded. The
            // order here also sets the order of group elements in OptionsToXml, with
            // DataLoadingObjects ahead of DataSynchronization.
            m_serializedOptions.Add(CommonGeneral);
            m_serializedOptions.Add(CommonOutputScript);
            m_serializedOptions.Add(StructureSynchronizationBackup);
            m_serializedOptions.Add(DataComparison);
            m_serializedOptions.Add(DataLoadingObjects);
            m_serializedOptions.Add(DataSynchronization);
            m_serializedOptions.Add(PreProcessingScript);
            m_serializedOptions.Add(PostProcessingScript);
            m_serializedOptions.Add(Package);

            // Load
            m_load = new DiffLoadOption();
                // These flags live in DiffLoadOption, not in an option group, so SetDefaults and
                // the XML methods leave them untouched. Entries given false pass an explicit
                // false; the others use the single-argument Add.
                Load.Add(SqlObjClass.Schema);
                Load.Add(SqlObjClass.Procedure);
                Load.Add(SqlObjClass.DataType);
                Load.Add(SqlObjClass.Function);
                Load.Add(SqlObjClass.DDLTrigger);
                Load.Add(SqlObjClass.Trigger);
                Load.Add(SqlObjClass.XmlSchemaCollection);
                Load.Add(SqlObjClass.View);
                Load.Add(SqlObjClass.Table);
                Load.Add(SqlObjClass.Synonym);

                Load.Add(SqlObjClass.Unknown, false);
                Load.Add(SqlObjClass.FulltextCatalog, false);
                Load.Add(SqlObjClass.FileGroup, false);
                Load.Add(SqlObjClass.Assembly);
                Load.Add(SqlObjClass.User, false);
                Load.Add(SqlObjClass.Login, false);
                Load.Add(SqlObjClass.Job, false);
                Load.Add(SqlObjClass.Role, false);
                Load.Add(SqlObjClass.Certificate, false);
                Load.Add(SqlObjClass.Queue, false);
                Load.Add(SqlObjClass.PartitionFunction, false);
                Load.Add(SqlObjClass.Sequence, false);

            // Options
                ScriptDatabaseSetStatements = true;
                // ScriptUse and ScriptDatabaseSetStatements are plain auto-properties, so the true
                // set here is their only starting value, and SetDefaults does not restore it.
                ScriptUse = true;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Reading serializes the groups in m_serializedOptions. Writing text that
        /// StrUtilsEx.HasLength rejects is ignored, and any other text is passed to OptionsFromXml.
        /// </summary>
        public string AsXmlString
        {
            get
            {
                return OptionsToXml();
            }
            set
            {
                if( !StrUtilsEx.HasLength( value ) ) return;
                OptionsFromXml( value );
                }
            }

        /// <summary>
        /// Static, so the value is shared by every Options instance; AuthorAsStatic reads and
        /// writes the same storage.
        /// </summary>
        public static string Author { get; set; }
        public static string AuthorAsStatic
        {
            get { return Author; }
            set { Author = value; }
        }

        /// <summary>
        /// Goes through the name search in GetOption, so it throws ApplicationException when no
        /// group in m_allOptions defines "Backup". The same holds for BackupPath and the other
        /// name-backed properties here.
        /// </summary>
        public bool Backup
        {
            get
            {
                return GetOptionAsBoolean("Backup");
            }
            set
            {
                GetOption("Backup").AsBoolean = value;
            }
        }

        public string BackupPath
        {
            get
            {
                return GetOptionAsString("BackupPath");
            }
            set
            {
                GetOption("BackupPath").AsString = value;
            }
        }

        /// <summary>
        /// Plain auto-properties like this one sit outside the option groups, so they are neither
        /// saved to XML nor reset by SetDefaults.
        /// </summary>
        public bool BackupScriptFolder { get; set; }
        public string BackupScriptFolderPath { get; set; }

        /// <summary>
        /// Stored as integer text and cast to the enum without a range check. Text that does not
        /// parse reads as 0, which becomes BatchingType value 0.
        /// </summary>
        public BatchingType Batching
        {
            get
            {
                return (BatchingType)GetOptionAsInteger("Batching");
            }
            set
            {
                GetOption("Batching").AsInteger = (int)value;
            }
        }

        public bool CreateRollbackScript { get; set; }

        // Core
        public bool DefaultDatabaseNameInited { get; set; }

        /// <summary>
        /// This is the same Option object as OptionsCommonGeneral.IncludeError, because
        /// CommonGeneral is the first group searched for "IncludeError". A change through one is
        /// seen through the other.
        /// </summary>
        public bool IncludeError
        {
            get
            {
                return GetOptionAsBoolean("IncludeError");
            }
            set
            {
                GetOption("IncludeError").AsBoolean = value;
            }
        }

        /// <summary>
        /// Static like Author: one value for the whole process, also reachable through
        /// LegalasStatic.
        /// </summary>
        public static string Legal {
            get;
            set;
        }
        public static string LegalasStatic 
        {
            get {return Legal;}
            set { Legal = value; }
        }

        /// <summary>
        /// Returns the DiffLoadOption built in the constructor. There is no setter, so callers
        /// change flags through its indexer.
        /// </summary>
        public LoadOption Load
        {
            get { return m_load; }
        }

        /// <summary>
        /// Reads the same flag as LoadObjects(SqlObjClass.Table); LoadViews does the same for
        /// SqlObjClass.View.
        /// </summary>
        public bool LoadTables
        {
            get
            {
                return Load[SqlObjClass.Table];
            }
            set
            {
                Load[SqlObjClass.Table] = value;
            }
        }

        public bool LoadViews
        {
            get
            {
                return Load[SqlObjClass.View];
            }
            set
            {
                Load[SqlObjClass.View] = value;
            }
        }

        /// <summary>
        /// Static and shared by all instances. Assigning never replaces the held map: null calls
        /// Reset on it, and any other map is passed to InitFrom on the held instance. References
        /// obtained earlier therefore remain the same object.
        /// </summary>
        public static DbTypeToFileNameMap MapDbTypeToFileName
        {
            get { return mapDbTypeToFileName; }
            set
            {
                if (value == null)
                {
                    mapDbTypeToFileName.Reset();
                    return;
                }
                mapDbTypeToFileName.InitFrom(value);
            }
        }

        public bool OpenScriptFolder { get; set; }

        public string RollbackScriptFileName { get; set; }

        public bool ScriptDatabaseSetStatements { get; set; }
            
        public bool ScriptUse { get; set; }

        /// <summary>
        /// Backed by the same "ScriptUseForDatabase" option as
        /// OptionsCommonGeneral.ScriptUseForDatabase, which is separate from the plain ScriptUse
        /// flag.
        /// </summary>
        public bool ScriptUseForDatabase
        {
            get
            {
                return GetOptionAsBoolean("ScriptUseForDatabase");
            }
            set
            {
                GetOption("ScriptUseForDatabase").AsBoolean = value;
            }
        }

        /// <summary>
        /// While ScriptType is Show, the getter reports true whatever is stored. The setter still
        /// stores the value, so it becomes visible again once ScriptType changes. The three
        /// Suppress properties below follow the same rule.
        /// </summary>
        public bool SuppressComments
        {
            get
            {
                return ScriptType == ObjectScriptType.Show
                    ? true
                    : GetOptionAsBoolean("SuppressComments");
            }
            set
            {
                GetOption("SuppressComments").AsBoolean = value;
            }
        }

        public bool SuppressMessagesForEqual
        {
            get
            {
                return ScriptType == ObjectScriptType.Show
                    ? true
                    : GetOptionAsBoolean("SuppressMessagesForEqual");
            }
            set
            {
              GetOption("SuppressMessagesForEqual").AsBoolean = value;
            }
        }

        public bool SuppressPrintStatements
        {
            get
            {
                return ScriptType == ObjectScriptType.Show
                    ? true
                    : GetOptionAsBoolean("SuppressPrintStatements");
            }
            set
            {
                GetOption("SuppressPrintStatements").AsBoolean = value;
            }
        }

        public bool SuppressScriptHeader
        {
            get
            {
                return ScriptType == ObjectScriptType.Show
                    ? true
                    : GetOptionAsBoolean("SuppressScriptHeader");
            }
            set
            {
                GetOption("SuppressScriptHeader").AsBoolean = value;
            }
        }

        public bool UseMultiLineTransactionStatement { get; set; }


        #endregion

        #region Public API

        /// <summary>
        /// Each serialized group is given the whole text and picks out its own element. A group
        /// with no matching element keeps its current values, as do options missing from the text,
        /// because nothing is reset before loading.
        /// </summary>
        public void OptionsFromXml(string xmlOptions)
            {
            // Deserialize data
            foreach( OptionGroup g in m_serializedOptions)
                g.AsXml = xmlOptions;
            }

        /// <summary>
        /// Produces an &lt;Options&gt; root around each group's fragment. Because the groups then
        /// sit below that root, reading the text back takes the subnode path in OptionGroup.AsXml.
        /// </summary>
        public string OptionsToXml()
            {
            // Serialize data
            StringBuilder sbRet = new StringBuilder();
            // The CRLF line ends, and the tabs written by OptionGroup, only format the text.
            // Loading with the default whitespace handling drops the whitespace between elements.
            sbRet.Append("<Options>\r\n");
            foreach (OptionGroup g in m_serializedOptions)
                sbRet.Append(g.AsXml);
            sbRet.Append("</Options>\r\n");
            return sbRet.ToString();
            }

        #endregion

        #region Internal API

            /// <summary>
            /// Group instances stay fixed for the lifetime of this object, and the constructor
            /// registers these same instances in both lists. Changes made through a property are
            /// therefore what serialization and lookups see.
            /// </summary>
            public OptionsCommonGeneral CommonGeneral { get; } = new OptionsCommonGeneral();
            public OptionsCommonOutputScript CommonOutputScript { get; } = new OptionsCommonOutputScript();
            public OptionsCoreState CoreState { get; } = new OptionsCoreState();
            public OptionsDataComparison DataComparison { get; } = new OptionsDataComparison();
            public OptionsDataLoadingObjects DataLoadingObjects { get; } = new OptionsDataLoadingObjects();
            public OptionsDataSynchronization DataSynchronization { get; } = new OptionsDataSynchronization();
            public PackageOptions Package { get; } = new PackageOptions();
            public ProcessingScript PostProcessingScript { get; } = new ProcessingScript("PostProcessingScript");
            public ProcessingScript PreProcessingScript { get; } = new ProcessingScript("PreProcessingScript");

        // Active sql server compatibility
        public ScriptCompatibilityLevel ScriptCompatibility { get; set; } = ScriptCompatibilityLevel.Sql2000;

        // Script type
        public ObjectScriptType ScriptType { get; set; } = ObjectScriptType.Sync;

        // Structure sync
        public OptionsStructureSynchronizationBackup StructureSynchronizationBackup { get; } = new OptionsStructureSynchronizationBackup();

        /// <summary>
        /// These typed getters share GetOption's search and its exception. AsBoolean is true only
        /// for a stored "1", and AsInteger falls back to 0 on text that does not parse.
        /// </summary>
        internal bool GetOptionAsBoolean(string optionName)
            {
            return GetOption(optionName).AsBoolean;
            }

        internal int GetOptionAsInteger(string optionName)
            {
            return GetOption(optionName).AsInteger;
            }

        internal string GetOptionAsString(string optionName)
            {
            return GetOption(optionName).AsString;
            }

        /// <summary>
        /// Returns the same Load flag as LoadObjects; both read the indexer with no other check.
        /// </summary>
        internal bool GetToolBarLoadValue(SqlObjClass objClass)
        {
            return Load[objClass];
        }

        internal bool LoadObjects(SqlObjClass objClass)
        {
            return Load[objClass];
        }

        /// <summary>
        /// Linear scan over every group, including CoreState, that stops at the first group holding
        /// the name.
        /// </summary>
        internal bool OptionExists(string optionName)
            {
            foreach (OptionGroup group in m_allOptions)
                if (group.OptionExists(optionName))
                    return true;
            return false;
            }

        /// <summary>
        /// Resets every option in every group to the default it was created with. Load flags,
        /// ScriptType, ScriptCompatibility and the auto-properties are left as they are.
        /// </summary>
        internal void SetDefaults()
            {
            foreach( OptionGroup g in m_allOptions )
                g.SetDefaults();
            }

        /// <summary>
        /// As with every setter here, the change lands in the first group in m_allOptions that
        /// defines the name, or ApplicationException is thrown.
        /// </summary>
        internal void SetOption(string optionName, string optval)
            {
            GetOption(optionName).AsString = optval;
            }

        internal void SetOption(string optionName, bool optval)
            {
            GetOption(optionName).AsBoolean = optval;
            }

        /// <summary>
        /// Stores the number as invariant-culture text, so 3 becomes "3" and the XML form holds
        /// plain digits.
        /// </summary>
        internal void SetOption(string optionName, int optval)
            {
            GetOption(optionName).AsInteger = optval;
            }

        #endregion

        #region Helpers
        /// <summary>
        /// Search order follows m_allOptions as filled in the constructor. If two groups defined
        /// the same name, the earlier one, such as CommonGeneral before CoreState, would be the one
        /// used.
        /// </summary>
        private Option GetOption(string optionName)
            {
            foreach (OptionGroup group in m_allOptions)
                if (group.OptionExists(optionName))
                    return group.GetOption(optionName);
            throw new System.ApplicationException("The option '" + optionName + "' does not exist");
            }
        #endregion

        #region Data Members

        static readonly DbTypeToFileNameMap mapDbTypeToFileName = new DbTypeToFileNameMap();

        private DiffLoadOption m_load;
        /// <summary>
        /// m_allOptions drives lookups and SetDefaults. m_serializedOptions, a subset without
        /// CoreState, drives XML reading and writing.
        /// </summary>
        private readonly ArrayList m_allOptions = new ArrayList();
        private readonly ArrayList m_serializedOptions = new ArrayList();
        #endregion
    }

    /// <summary>
    /// Group holding the general comparison switches. It is first in m_allOptions, so its names win
    /// any lookup made through Options.
    /// </summary>
    [Obfuscation(Exclude = true, ApplyToMembers = false)]
    public class OptionsCommonGeneral : OptionGroup
    {
        #region Constructors
        /// <summary>
        /// ScriptUseForDatabase, IncludeError and ShowSystemDatabase start true; all the other
        /// options here start false.
        /// </summary>
        public OptionsCommonGeneral()
            {
            // General compare options
            CreateBooleanOption("ScriptUseForDatabase", true);
            CreateBooleanOption("IncludeError", true);

            CreateBooleanOption("AutoCompare", false);

		    // Options
            CreateBooleanOption("IgnoreOptions", false);

            // List Option
            CreateBooleanOption("TreatListAsExclude", false);

            // Filter Options
            CreateBooleanOption("TreatFilterAsExclude", false);

            // Sync List Options
            CreateBooleanOption("TreatSyncListAsExclude", false);

            // System objects option
            CreateBooleanOption("CompareSystemObjects", false);

            // System databases
            CreateBooleanOption("ShowSystemDatabase", true);
            }

        #endregion

        #region Properties
        /// <summary>
        /// Each property here reads and writes the option of the same name in this group. GetOption
        /// throws ApplicationException if the name is not in the table.
        /// </summary>
        public bool AutoCompare
        {
            get { return GetOptionAsBoolean("AutoCompare"); }
            set { GetOption("AutoCompare").AsBoolean = value; }
        }

        public bool CompareSystemObjects
        {
            get { return GetOptionAsBoolean("CompareSystemObjects"); }
            set { GetOption("CompareSystemObjects").AsBoolean = value; }
        }

        public bool IgnoreOptions
        {
            get
            {
                return GetOptionAsBoolean("IgnoreOptions");
            }
            set
            {
                GetOption("IgnoreOptions").AsBoolean = value;
            }
        }

        /// <summary>
        /// This is the same stored option that Options.IncludeError uses, because that lookup
        /// reaches this group first.
        /// </summary>
        public bool IncludeError
        {
            get
            {
                return GetOptionAsBoolean("IncludeError");
            }
            set
            {
                GetOption("IncludeError").AsBoolean = value;
            }
        }

        public bool ScriptUseForDatabase
        {
            get
            {
                return GetOptionAsBoolean("ScriptUseForDatabase");
            }
            set
            {
                GetOption("ScriptUseForDatabase").AsBoolean = value;
            }
        }
        public bool TreatFilterAsExclude
        {
            get
            {
                return GetOptionAsBoolean("TreatFilterAsExclude");
            }
            set
            {
                GetOption("TreatFilterAsExclude").AsBoolean = value;
            }
        }
        public bool TreatListAsExclude
        {
            get
            {
                return GetOptionAsBoolean("TreatListAsExclude");
            }
            set
            {
                GetOption("TreatListAsExclude").AsBoolean = value;
            }
        }
        public bool TreatSyncListAsExclude
        {
            get
            {
                return GetOptionAsBoolean("TreatSyncListAsExclude");
            }
            set
            {
                GetOption("TreatSyncListAsExclude").AsBoolean = value;
            }
        }

        #endregion
    }

    /// <summary>
    /// Group for script-output switches. Its four Suppress flags are also exposed by Options, where
    /// the Show script type overrides them.
    /// </summary>
    [Obfuscation(Exclude = true, ApplyToMembers = false)]
    public class OptionsCommonOutputScript : OptionGroup
    {
        #region Constructors
        /// <summary>
        /// SuppressScriptHeader and SuppressMessagesForEqual start true; the rest start false.
        /// </summary>
        public OptionsCommonOutputScript()
            {
            // Output script options
            CreateBooleanOption("SuppressScriptHeader", true);
            CreateBooleanOption("SuppressMessagesForEqual", true);
            CreateBooleanOption("SuppressComments", false);
            CreateBooleanOption("SuppressPrintStatements", false);

            CreateBooleanOption("UseAuthorHeader", false);
            CreateBooleanOption("UseLegalHeader", false);
            CreateBooleanOption("HeaderDateTime", false);
            }
        #endregion

        #region Properties
        public bool HeaderDateTime
        {
            get
            {
                return GetOptionAsBoolean("HeaderDateTime");
            }
            set
            {
                GetOption("HeaderDateTime").AsBoolean = value;
            }
        }

        /// <summary>
        /// Reads the stored flag directly; the Show override applies only through the Options
        /// property of the same name.
        /// </summary>
        public bool SuppressComments
        {
            get
            {
                return GetOptionAsBoolean("SuppressComments");
            }
            set
            {
                GetOption("SuppressComments").AsBoolean = value;
            }
        }

        public bool SuppressMessagesForEqual
        {
            get
                {
                return GetOptionAsBoolean("SuppressMessagesForEqual");
                }
            set
                {
                GetOption("SuppressMessagesForEqual").AsBoolean = value;
                }
            }

        public bool SuppressPrintStatements
        {
            get
            {
                return GetOptionAsBoolean("SuppressPrintStatements");
            }
            set
            {
                GetOption("SuppressPrintStatements").AsBoolean = value;
            }
        }

        public bool SuppressScriptHeader
        {
            get
            {
                return GetOptionAsBoolean("SuppressScriptHeader");
            }
            set
            {
                GetOption("SuppressScriptHeader").AsBoolean = value;
            }
        }

        public bool UseAuthorHeader
        {
            get
            {
                return GetOptionAsBoolean("UseAuthorHeader");
            }
            set
            {
                GetOption("UseAuthorHeader").AsBoolean = value;
            }
        }

        public bool UseLegalHeader
        {
            get
            {
                return GetOptionAsBoolean("UseLegalHeader");
            }
            set
            {
                GetOption("UseLegalHeader").AsBoolean = value;
            }
        }

        #endregion
    }

    /// <summary>
    /// Belongs to m_allOptions only, so its single option is reset by SetDefaults and found by name
    /// lookups, but is never written to or read from XML.
    /// </summary>
    public class OptionsCoreState : OptionGroup
    {
        #region Constructors

        public OptionsCoreState()
            {
            // Load data
            CreateBooleanOption("MasterToTarget", true);
            }
        #endregion

        #region Properties
        /// <summary>
        /// Reads and writes the option named "MasterToTarget", the only option this group creates.
        /// </summary>
        public bool LoadDataTables
            {
            get
                {
                return GetOptionAsBoolean("MasterToTarget");
                }
            set
                {
                GetOption("MasterToTarget").AsBoolean = value;

                }
            }
        #endregion
        }

    /// <summary>
    /// Group for how data rows and columns are compared. Its constructor comes after the properties
    /// in the source but runs before any of them can be used.
    /// </summary>
    [Obfuscation(Exclude = true, ApplyToMembers = false)]
    public class OptionsDataComparison : OptionGroup
    {
        #region Properties

        public bool CompareDifferentRecords
        {
            get
                {
                return true;
            }
            set
                {
                GetOption("CompareDifferentRecords").AsBoolean = value;
                }
            }

        public bool CompareEqualRecords
            {
            get
                {
                return GetOptionAsBoolean("CompareEqualRecords");
                }
            set
                {
                GetOption("CompareEqualRecords").AsBoolean = value;
                }
            }

        public bool CompareFloatsWithMaxPrecision
        {
            get
                {
                return GetOptionAsBoolean("CompareFloatsWithMaxPrecision");
                }
            set
                {
                GetOption("CompareFloatsWithMaxPrecision").AsBoolean = value;
                }
            }

        public bool CompareMasterOnlyRecords
        {
            get
                {
                return true;
            }
            set
                {
                GetOption("CompareMasterOnlyRecords").AsBoolean = value;
                }
            }

        public bool CompareTargetOnlyRecords
            {
            get
                {
                return true;
                }
            set
                {
                GetOption("CompareTargetOnlyRecords").AsBoolean = value;
                }
            }

        public bool ForceIncludeNewTables
            {
            get
                {
                return GetOptionAsBoolean("ForceIncludeNewTables");
                }
            set
                {
                GetOption("ForceIncludeNewTables").AsBoolean = value;
                }
            }

        public bool ForceIncludeNewViews
            {
            get
                {
                return GetOptionAsBoolean("ForceIncludeNewViews");
                }
            set
                {
                GetOption("ForceIncludeNewViews").AsBoolean = value;
                }
            }

        /// <summary>
        /// The stored key is spelled "IgnoreBLOB". Hashtable lookups are case-sensitive, so the key
        /// must keep that exact casing, as must "IgnoreGUID" for IgnoreGuid.
        /// </summary>
        public bool IgnoreBlob
            {
            get
                {
                return GetOptionAsBoolean("IgnoreBLOB");
                }
            set
                {
                GetOption("IgnoreBLOB").AsBoolean = value;
                }
            }

        public bool IgnoreCaseInDataNames
            {
            get
                {
                    return GetOptionAsBoolean( "IgnoreCaseInDataNames" );
                }
            set
                {
                    GetOption( "IgnoreCaseInDataNames" ).AsBoolean = value;
                    }
            }

        public bool IgnoreCaseInText
            {
            get
                {
                    return GetOptionAsBoolean( "IgnoreCaseInText" );
                }
            set
                {
                    GetOption( "IgnoreCaseInText" ).AsBoolean = value;
                }
            }

        /// <summary>
        /// Each read refreshes IgnoreComputedColumnsCached from the stored option, and each write
        /// updates both.
        /// </summary>
        public bool IgnoreComputedColumns
            {
            get
                {
                IgnoreComputedColumnsCached = GetOptionAsBoolean("IgnoreComputedColumns");
                return IgnoreComputedColumnsCached;
                }
            set
                {
                GetOption("IgnoreComputedColumns").AsBoolean = value;
                IgnoreComputedColumnsCached = value;
                }
            }

        /// <summary>
        /// Holds the value last read or written through IgnoreComputedColumns, and starts false.
        /// Changes made by name through SetOption, XML loading or SetDefaults show up here only
        /// after that property is read again.
        /// </summary>
        public bool IgnoreComputedColumnsCached { get; private set; }

        public bool IgnoreGeneratedAlways
            {
            get
                {
                return GetOptionAsBoolean("IgnoreGeneratedAlways");
                }
            set
                {
                GetOption("IgnoreGeneratedAlways").AsBoolean = value;
                }
            }

        public bool IgnoreGuid
            {
            get
                {
                return GetOptionAsBoolean("IgnoreGUID");
                }
            set
                {
                GetOption("IgnoreGUID").AsBoolean = value;
                }
            }
            
        public bool IgnoreNewObjects
        {
            get
            {
                return GetOptionAsBoolean("IgnoreNewObjects");
            }
            set
            {
                GetOption("IgnoreNewObjects").AsBoolean = value;
            }
        }

        public bool IgnoreTimestamp
            {
            get
                {
                return GetOptionAsBoolean("IgnoreTimestamp");
                }
            set
                {
                GetOption("IgnoreTimestamp").AsBoolean = value;
                }
            }

        public bool IgnoreTrailingSpaces
        {
            get
                {
                return GetOptionAsBoolean("IgnoreTrailingSpaces");
                }
            set
                {
                GetOption("IgnoreTrailingSpaces").AsBoolean = value;
                }
            }

        public bool IgnoreUnderscoresInDataNames
            {
            get
                {
                    return GetOptionAsBoolean( "IgnoreUnderscoresInDataNames" );
                }
            set
                {
                    GetOption( "IgnoreUnderscoresInDataNames" ).AsBoolean = value;
                    }
            }

        /// <summary>
        /// Chooses the comparer from IgnoreCaseInDataNames on each read. When it is true, "Orders"
        /// and "ORDERS" compare equal under OrdinalIgnoreCase; when it is false, Ordinal treats
        /// them as different.
        /// </summary>
        internal StringComparer ObjectNameComparer
            {
            get
                {
                    return IgnoreCaseInDataNames ? StringComparer.OrdinalIgnoreCase : StringComparer.Ordinal;
                }
            }

        /// <summary>
        /// Same caching pattern as IgnoreComputedColumns: reads refresh
        /// TreatEmptyStringsAndNullsAsEqualCached, and writes update both.
        /// </summary>
        public bool TreatEmptyStringsAndNullsAsEqual
            {
            get
                {
                TreatEmptyStringsAndNullsAsEqualCached = GetOptionAsBoolean("TreatEmptyStringsAndNullsAsEqual");
                return TreatEmptyStringsAndNullsAsEqualCached;
                }
            set
                {
                GetOption("TreatEmptyStringsAndNullsAsEqual").AsBoolean = value;
                TreatEmptyStringsAndNullsAsEqualCached = value;
                }
            }

        /// <summary>
        /// Can lag behind the stored option in the same way as IgnoreComputedColumnsCached.
        /// </summary>
        public bool TreatEmptyStringsAndNullsAsEqualCached { get; private set; }

        public bool UseChecksum
            {
            get
                {
                return GetOptionAsBoolean("UseChecksum");
                }
            set
                {
                GetOption("UseChecksum").AsBoolean = value;
                }
            }
        #endregion

        #region Constructors

        /// <summary>
        /// IgnoreGUID, IgnoreBLOB, IgnoreTimestamp and IgnoreGeneratedAlways start true, as do
        /// CompareDifferentRecords, CompareMasterOnlyRecords and CompareTargetOnlyRecords; all the
        /// others start false.
        /// </summary>
        public OptionsDataComparison()
            {
            // Diff data options
            CreateBooleanOption("IgnoreTrailingSpaces", false);
            CreateBooleanOption("IgnoreComputedColumns", false);
            CreateBooleanOption("TreatEmptyStringsAndNullsAsEqual", false);
            CreateBooleanOption("IgnoreCaseInText", false);
            CreateBooleanOption("IgnoreCaseInDataNames", false);
            CreateBooleanOption("IgnoreUnderscoresInDataNames", false);
            CreateBooleanOption("IgnoreGUID", true);
            CreateBooleanOption("IgnoreBLOB", true);
            CreateBooleanOption("IgnoreTimestamp", true);
            CreateBooleanOption("IgnoreGeneratedAlways", true);

            CreateBooleanOption("CompareEqualRecords", false);
            CreateBooleanOption("UseChecksum", false);
            CreateBooleanOption("CompareDifferentRecords", true);
            CreateBooleanOption("CompareMasterOnlyRecords", true);
            CreateBooleanOption("CompareTargetOnlyRecords", true);
            CreateBooleanOption("CompareFloatsWithMaxPrecision", false);
            CreateBooleanOption("IgnoreNewObjects", false);
            CreateBooleanOption("ForceIncludeNewTables", false);
            CreateBooleanOption("ForceIncludeNewViews", false);

            }
        #endregion
    }

    /// <summary>
    /// Group of the two switches for loading table data and view data.
    /// </summary>
    [Obfuscation(Exclude = true, ApplyToMembers = false)]
    public class OptionsDataLoadingObjects : OptionGroup
    {
        #region Constructors
        /// <summary>
        /// Table data loading is on by default, and view data loading is off.
        /// </summary>
        public OptionsDataLoadingObjects()
            {
            // Loading data objects options
            CreateBooleanOption("LoadDataTables", true);
            CreateBooleanOption("LoadDataViews", false);
            }
        #endregion

        #region Properties
        /// <summary>
        /// Separate from Options.LoadTables, which reads the SqlObjClass.Table flag in Load rather
        /// than this option.
        /// </summary>
        public bool LoadDataTables
        {
            get
            {
                return GetOptionAsBoolean("LoadDataTables");
            }
            set
            {
                GetOption("LoadDataTables").AsBoolean = value;
            }
        }

        public bool LoadDataViews
        {
            get
            {
                return GetOptionAsBoolean("LoadDataViews");
            }
            set
            {
                GetOption("LoadDataViews").AsBoolean = value;
            }
        }
        #endregion
    }
}
