/*
 * Keeps the application's settings as one shared object that is read from and written to an XML
 * file in the current settings folder, and handles import and export of its public part. Instance
 * creates the object under a lock on first use and then calls Load. Load either migrates files
 * from older settings folders, writes fresh defaults, or reads, upgrades and deserializes the
 * existing file, then merges languages and saves. Save serializes the shared instance held in
 * s_options, not the object it is called on, and raises TelemetryOptionsChanged first.
 * PublicOptions groups the user-visible settings. Import chooses how to read a file by the name of
 * its root element, so it accepts full options files, public-option files, single shortcut sets
 * and single formatting profiles.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using SelsaRen.Common.Formatting.ClientCode;
using SelsaRen.Common.Formatting.Formatting;
using SelsaRen.Common.Formatting.Formatting.Obfuscation;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.ReactiveTelemetry;

namespace SelsaRen.Refactor.Options
{
    /// <summary>
    /// The root element name "SelsaRenRefactor" is the one Import checks to recognise a full
    /// options file.
    /// </summary>
    [XmlRoot(ElementName = "SelsaRenRefactor", IsNullable = false)]
    public class ApplicationOptions : FormattingOptions, ITelemetryOptions
    {
        /// <summary>
        /// Raised at the start of every Save call, before serializing, so subscribers are notified
        /// even when writing the file then fails.
        /// </summary>
        public event Action TelemetryOptionsChanged;  

        /// <summary>
        /// Guards the first creation of the shared instance in Instance; it is static, so every
        /// thread locks the same object.
        /// </summary>
        private static object s_lockObj = new object();

        private const string OPTIONS_FILE_NAME = "Options.xml";
        /// <summary>
        /// Empty means the default name is used; OptionsFileName falls back to OPTIONS_FILE_NAME
        /// while this stays empty.
        /// </summary>
        private static string s_fileName = string.Empty;
        /// <summary>
        /// The single shared instance. Load's reading branch replaces it with the deserialized
        /// object, so a reference taken before that point can end up pointing to an object that is
        /// no longer shared.
        /// </summary>
        private static ApplicationOptions s_options;

        public bool TelemetryOn { get; set; } = true;

        private string m_AzureInteractiveClientId = string.Empty;
        public string AzureInteractiveClientId
        {
            get => m_AzureInteractiveClientId;
            set => m_AzureInteractiveClientId = value;
        }

        private string m_AzureInteractiveRedirectUrl = string.Empty;
        public string AzureInteractiveRedirectUrl
        {
            get => m_AzureInteractiveRedirectUrl;
            set => m_AzureInteractiveRedirectUrl = value;
        }

        private PublicOptions m_public;
        private BackgroundWorker m_backgroundWorker = new BackgroundWorker();

        private ApplicationOptions() : base()
        {
            m_public = new PublicOptions();
        }

        /// <summary>
        /// Double-checked creation: the unlocked test skips the lock once the instance exists, and
        /// the test inside the lock stops two threads that both saw null from building two objects.
        /// s_options is assigned before Load runs, so the Instance calls inside Load return this
        /// same object instead of starting another creation.
        /// </summary>
        public static ApplicationOptions Instance
        {
            get
            {
                if (s_options == null)
                {
                    lock (s_lockObj)
                    {
                        if (s_options == null)
                        {
                            s_options = new ApplicationOptions();
                            s_options.Load();
                        }
                    }
                }

                return s_options;
            }
        }

        /// <summary>
        /// Static and private, so only this class sets it, and it holds for the whole process; Load
        /// raises it the first time reading the options file throws.
        /// </summary>
        private static bool IsOptionsCorruptedMsgShown { get; set; }

        [XmlIgnore]
        public static string OptionsFileName
        {
            get
            {
                // Example: with s_fileName empty the name is Options.xml; after OptionsFileName is
                // set to Custom.xml it is Custom.xml until set back to empty.
                if (s_fileName.Length == 0)
                    return OPTIONS_FILE_NAME;

                return s_fileName;
            }
            set
            {
                s_fileName = value;
            }
        }

        [XmlIgnore]
        public static string OptionsFilePath
        {
            get
            {
                // Joins with a backslash, so a settings folder S gives S\Options.xml by default; a
                // name containing folders is appended as given.
                return StringUtility.Format("{0}\\{1}",
                    Helper.SettingsFolderCurrent, OptionsFileName);
            }
        }

        

        #region NESTED PROPERTIES 

        /// <summary>
        /// Under XML serialization the nested settings are written as one PublicOptions element;
        /// Import reads this child back out of a full options file.
        /// </summary>
        [XmlElement(ElementName = "PublicOptions", IsNullable = false)]
        public PublicOptions Public
        {
            get { return m_public; }
            set { m_public = value; }
        }

        #endregion NESTED PROPERTIES

        #region METHODS

        /// <summary>
        /// Errors are logged and swallowed, so callers get no signal that the file was not written.
        /// </summary>
        public void Save()
        {
            try
            {
                TelemetryOptionsChanged?.Invoke();
                // Serializes s_options rather than this; the text is then loaded into an
                // XmlDocument, whose Save writes the file.
                string xml = SelsaRen.Common.Formatting.Helpers.ProfileHelper.Serialize<ApplicationOptions>(s_options);

                XmlDocument xd = new XmlDocument();
                xd.LoadXml(xml);


                // Creates the settings folder on demand because XmlDocument.Save does not create
                // missing directories.
                if (!Directory.Exists(Helper.SettingsFolderCurrent))
                    Directory.CreateDirectory(Helper.SettingsFolderCurrent);

                xd.Save(OptionsFilePath);
            }
            catch (Exception ex)
            {
                RefactorLogger.Instance.Error("Error saving options file");
                RefactorLogger.Instance.Exception(ex);            
            }
        }

        /// <summary>
        /// With no options file, this migrates from an older settings folder or writes defaults;
        /// otherwise it reads the file. Every path ends by adding missing formatting profiles. It
        /// reads and writes through Instance, so s_options must already point at the object being
        /// loaded.
        /// </summary>
        public void Load()
        {
            #region MIGRATE FROM OLD VERSION

            if (!File.Exists(OptionsFilePath))
            {
                if (!Directory.Exists(Helper.SettingsFolderCurrent))
                    Directory.CreateDirectory(Helper.SettingsFolderCurrent);

                // The version-suffixed folder is the current settings path with the suffix
                // appended directly, not a subfolder. It is checked before the older settings
                // folder, and only one source is copied.
                if (File.Exists(Helper.SettingsFolderCurrent + "2014" + @"\Layouts.xml"))
                {
                    RefactorLogger.Instance.Info("Migrating layouts from version 2014");

                    File.Copy(Helper.SettingsFolderCurrent + "2014" + @"\Layouts.xml",
                        Helper.SettingsFolderCurrent + @"\Layouts.xml");
                }
                else if (File.Exists(Helper.SettingsFolderOld + @"\Layouts.xml"))
                {
                    RefactorLogger.Instance.Info("Migrating layouts from older version");

                    File.Copy(Helper.SettingsFolderOld + @"\Layouts.xml",
                        Helper.SettingsFolderCurrent + @"\Layouts.xml");
                }

                // Options are migrated separately from layouts, so layouts and options can come
                // from different sources.
                if (File.Exists(Helper.SettingsFolderCurrent + "2014" + @"\Options.xml"))
                {
                    RefactorLogger.Instance.Info("Migrating settings from version 2014");

                    File.Copy(Helper.SettingsFolderCurrent + "2014" + @"\Options.xml",
                        Helper.SettingsFolderCurrent + @"\Options.xml");

                    // The file now exists, so this recursive call takes the reading branch; the
                    // formatting-profile step then runs both inside it and again when this outer
                    // call returns.
                    Load();
                }
                else if (File.Exists(Helper.SettingsFolderOld + @"\Options.xml"))
                {
                    RefactorLogger.Instance.Info("Migrating settings from old version");

                    File.Copy(Helper.SettingsFolderOld + @"\Options.xml",
                        Helper.SettingsFolderCurrent + @"\Options.xml");

                    Load();
                }
                else
                {
                    Instance.Public.ObfuscationOptions = new ObfuscationOptions();
                    Instance.Public.LanguageColl.SetDefaultLanguagesIfEmpty();

                    Instance.Save();
                }
            }

            #endregion MIGRATE FROM OLD VERSION

            else
            {
                try
                {
                    // Keeps the current instance's language collection, which holds the defaults,
                    // before s_options is replaced below; the languages read from the file are
                    // merged into it.
                    LanguageSettingsCollection languageOptions = Instance.Public.LanguageColl;
                    // The stored text is upgraded to the current format before deserializing;
                    // after the next line, Instance returns the newly read object.
                    string xml = UpgradeProfileHelper.Upgrade(File.ReadAllText(OptionsFilePath));
                    s_options = ProfileHelper.Deserialize<ApplicationOptions>(xml);

                    // Each language read from the file is passed to AddOrUpdateLanguage on the
                    // kept collection, so the result starts from the defaults and takes in what
                    // the file holds.
                    foreach (var item in Instance.Public.LanguageColl)
                    {
                        languageOptions.AddOrUpdateLanguage(item.Name, item.Prefix, item.Suffix,
                            item.LineSeparator, item.EscapeCharsForQuotes, item.LengthLimit, item.IsEnable);
                    }

                    // The merged collection replaces the one read from the file.
                    Instance.Public.LanguageColl = languageOptions;

                    // Writes the upgraded and merged settings back, so the file on disk is in the
                    // current format after a successful load.
                    Instance.Save();
                }
                catch (Exception ex)
                {
                    RefactorLogger.Instance.Exception(ex);
                    // The failure is logged, and if it happened before deserialization finished,
                    // the defaults already in memory stay in use; the flag is raised only the
                    // first time.
                    if (!IsOptionsCorruptedMsgShown)
                    {
                        IsOptionsCorruptedMsgShown = true;
                    }
                }
            }

            // Runs after every branch, including a failed read, so the formatting collection gets
            // its built-in profiles even then; the PublicOptions constructor leaves that
            // collection empty.
            Instance.Public.FormatColl.AddDefaultProfileIfNotExcists();
            Instance.Public.FormatColl.AddAdditionalProfilesIfNotExcists();
        }

        #endregion METHODS
    }

    public class PublicOptions
    {
        #region LANGUAGE

        private LanguageSettingsCollection m_languages;
        [XmlElement(ElementName = "LanguagesOptionsPublic", IsNullable = false)]
        public LanguageSettingsCollection LanguageColl
        {
            get { return m_languages; }
            set { m_languages = value; }
        }

        private string m_defaultLanguage;
        [XmlElement(ElementName = "DefaultLanguageOptionsPublic", IsNullable = false)]
        public string DefaultLanguage
        {
            get { return m_defaultLanguage; }
            set { m_defaultLanguage = value; }
        }

        #endregion LANGUAGE

        #region FORMATTING 

        private FormattingOptionsCollection m_formatting;

        [XmlElement(ElementName = "FormattingOptionsPublic", IsNullable = false)]
        public FormattingOptionsCollection FormatColl
        {
            get { return m_formatting; }
            set { m_formatting = value; }
        }

        #endregion FORMATTING

        #region OBFUSCATION

        private ObfuscationOptions m_obfuscation;

        [XmlElement(ElementName = "ObfuscationOptionsPublic", IsNullable = false)]
        public ObfuscationOptions ObfuscationOptions
        {
            get { return m_obfuscation; }
            set { m_obfuscation = value; }
        }

        #endregion OBFUSCATION

        #region TOOLBAR

        private ToolbarOptions m_toolbarOptions;

        [XmlElement(ElementName = "ToolbarOptions", IsNullable = false)]
        public ToolbarOptions ToolbarOpt
        {
            get { return m_toolbarOptions; }
            set { m_toolbarOptions = value; }
        }

        #endregion TOOLBAR

        #region AzureInteractive

        private string m_AzureInteractiveClientId = string.Empty;
        [XmlElement(ElementName = "AzureInteractiveClientId", IsNullable = false)]
        public string AzureInteractiveClientId
        {
            get => m_AzureInteractiveClientId;
            set => m_AzureInteractiveClientId = value;
        }

        private string m_AzureInteractiveRedirectUrl = string.Empty;
        [XmlElement(ElementName = "AzureInteractiveRedirectUrl", IsNullable = false)]
        public string AzureInteractiveRedirectUrl
        {
            get => m_AzureInteractiveRedirectUrl;
            set => m_AzureInteractiveRedirectUrl = value;
        }

        #endregion AzureInteractive

        public PublicOptions()
        {
            m_shortcutOptions = new ShortcutOptionsPublic();

            m_languages = new LanguageSettingsCollection();
            m_languages.SetDefaultLanguages();
            // Takes the first default language as the default choice, which needs
            // SetDefaultLanguages to leave at least one entry.
            m_defaultLanguage = m_languages[0].Name;

            m_formatting = new FormattingOptionsCollection();

            m_toolbarOptions = new ToolbarOptions();

            m_obfuscation = new ObfuscationOptions();
            
            // The active profile is named here before any profile exists; GetActiveProfile returns
            // null until a profile of that name is in FormatColl.
            ActiveProfile = "SelsaRen";
        }

        [XmlElement(ElementName = "ActiveProfile")]
        public string ActiveProfile { get; set; }

        /// <summary>
        /// Scans FormatColl in order with an exact, case-sensitive name match; the first match wins
        /// if names repeat.
        /// </summary>
        public FormattingOptions GetActiveProfile()
        {
            foreach (var profile in FormatColl)
            {
                if (String.Equals(profile.Name, ActiveProfile))
                    return profile;
            }

            return null;
        }

        /// <summary>
        /// Uses the same match as GetActiveProfile but returns the position, or -1 when no profile
        /// has the active name; callers must check for -1 before indexing.
        /// </summary>
        public int GetActiveProfileIndex()
        {
            for (var i = 0; i < FormatColl.Count; i++)
            {
                if (String.Equals(FormatColl[i].Name, ActiveProfile))
                    return i;
            }

            return -1;
        }

        #region NESTED 

        private ShortcutOptionsPublic m_shortcutOptions;
        

        [XmlElement(ElementName = "ShortcutOptionsPublic", IsNullable = false)]
        public ShortcutOptionsPublic ShortcutOptionsPublic
        {
            get { return m_shortcutOptions; }
            set { m_shortcutOptions = value; }
        }
        #endregion NESTED

        /// <summary>
        /// Receives XML text, not a file path, and returns the root element's name, for example
        /// PublicOptions for an exported public options file; malformed text makes LoadXml throw.
        /// </summary>
        private static string GetRoot(string inputFile)
        {
            XmlDocument xd = new XmlDocument();
            xd.LoadXml(inputFile);

            return xd.DocumentElement.Name;
        }

        /// <summary>
        /// Writing is left to ProfileHelper; Import reads such a file back through its
        /// PublicOptions case.
        /// </summary>
        public static void Export(PublicOptions publicOptions, string outputFile)
        {
            ProfileHelper.ExportProfile(publicOptions, typeof(PublicOptions), outputFile);
        }

        /// <summary>
        /// Returns null when the root name matches no case, when a full options file has no
        /// PublicOptions child, or when the shortcut or profile case deserializes to null. Partial
        /// files are wrapped in a fresh PublicOptions, so every other setting in the result is a
        /// default, not the caller's current value.
        /// </summary>
        public static PublicOptions Import(string inputFile)
        {
            string xml = UpgradeProfileHelper.Upgrade(File.ReadAllText(inputFile));

            string profileType = GetRoot(xml);
            PublicOptions profilePublic = null;

            switch (profileType)
            {
                case "PublicOptions":
                    profilePublic = ProfileHelper.Deserialize<PublicOptions>(xml);
                    break;

                // This is a full options file, so only its PublicOptions child element is
                // deserialized as PublicOptions.
                case "SelsaRenRefactor":
                    XmlDocument xd = new XmlDocument();
                    xd.LoadXml(xml);
                    XmlElement xRootPublic = xd.DocumentElement["PublicOptions"];

                    if (xRootPublic == null)
                        break;

                    // The child element's XML goes into a memory stream. Flush pushes the writer's
                    // buffer into the stream, and resetting Position to 0 lets the deserializer
                    // read from the start instead of the end.
                    var streamPublic = new MemoryStream();
                    var writerPublic = new StreamWriter(streamPublic);
                    writerPublic.Write(xRootPublic.OuterXml);
                    writerPublic.Flush();
                    streamPublic.Position = 0;

                    profilePublic = ProfileHelper.Deserialize<PublicOptions>(streamPublic);
                    break;

                // A file holding only shortcuts becomes a new PublicOptions whose other settings
                // are defaults.
                case "ShortcutOptionsPublic":
                    var shortcutOptions = ProfileHelper.Deserialize<ShortcutOptionsPublic>(xml);
                    if (shortcutOptions == null)
                        break;

                    profilePublic = new PublicOptions();
                    profilePublic.ShortcutOptionsPublic = shortcutOptions;

                    break;

                // A single formatting profile is wrapped in a new collection holding just that
                // profile, replacing the empty one from the constructor.
                case "FormatOptionsProfile2":
                    FormattingOptions formatOptions = ProfileHelper.Deserialize<FormattingOptions>(xml);
                    if (formatOptions == null)
                        break;

                    profilePublic = new PublicOptions();
                    profilePublic.FormatColl = new FormattingOptionsCollection();
                    profilePublic.FormatColl.Add(formatOptions);

                    break;
                    
            }
            return profilePublic;
        }
    }
    /// <summary>
    /// Holds the keyboard shortcut text and an enabled flag for each refactoring command. Shortcut
    /// defaults are read from the string resources when an object is built, and every flag starts
    /// true.
    /// </summary>
    [Serializable]
    [XmlRoot(ElementName = "ShortcutOptionsPublic", IsNullable = false)]
    public class ShortcutOptionsPublic
    {
        /// <summary>
        /// Resource lookups use Resources.Culture, or the thread's UI culture when that is null, so
        /// the default shortcut text is fixed at construction.
        /// </summary>
        private string m_splitTable = SelsaRen.Refactor.Properties.Resources.SPLIT_TABLE_DEFAULT_SHORTCUT;
        /// <summary>
        /// Under XML serialization each element is named after the public property, not the field,
        /// so renaming a property here changes which stored value it reads.
        /// </summary>
        public string SplitTable
        {
            get { return m_splitTable; }
            set { m_splitTable = value; }
        }

        private string m_smartRename = SelsaRen.Refactor.Properties.Resources.SMART_RENAME_DEFAULT_SHORTCUT;
        public string SmartRename
        {
            get { return m_smartRename; }
            set { m_smartRename = value; }
        }

        private string m_addKey = SelsaRen.Refactor.Properties.Resources.ADD_KEY_DEFAULT_SHORTCUT;
        public string AddKey
        {
            get { return m_addKey; }
            set { m_addKey = value; }
        }

        private string m_changeParam = SelsaRen.Refactor.Properties.Resources.CHANGE_PARAMETERS_DEFAULT_SHORTCUT;
        public string ChangeParameters
        {
            get { return m_changeParam; }
            set { m_changeParam = value; }
        }

        private string m_replaceRelationship = SelsaRen.Refactor.Properties.Resources.REPLACE_RELATIONSHIP_DEFAULT_SHORTCUT;
        public string ReplaceRelationship
        {
            get { return m_replaceRelationship; }
            set { m_replaceRelationship = value; }
        }

        private string m_formatSql = SelsaRen.Refactor.Properties.Resources.FORMAT_SQL_DEFAULT_SHORTCUT;
        public string FormatSql
        {
            get { return m_formatSql; }
            set { m_formatSql = value; }
        }

        private string m_findUnused = SelsaRen.Refactor.Properties.Resources.FIND_UNUSED_DEFAULT_SHORTCUT;
        public string FindUnused
        {
            get { return m_findUnused; }
            set { m_findUnused = value; }
        }

        private string m_expandWildcards = SelsaRen.Refactor.Properties.Resources.EXPAND_WILDCARDS_DEFAULT_SHORTCUT;
        public string ExpandWildcards
        {
            get { return m_expandWildcards; }
            set { m_expandWildcards = value; }
        }

        private string m_qualifyName = SelsaRen.Refactor.Properties.Resources.QUALIFY_NAME_DEFAULT_SHORTCUT;
        public string QualifyName
        {
            get { return m_qualifyName; }
            set { m_qualifyName = value; }
        }

        private string m_storedProc = SelsaRen.Refactor.Properties.Resources.STORED_PROCEDURE_DEFAULT_SHORTCUT;
        public string StoredProcedure
        {
            get { return m_storedProc; }
            set { m_storedProc = value; }
        }

        private string m_scalarInline = SelsaRen.Refactor.Properties.Resources.SCALAR_INLINE_DEFAULT_SHORTCUT;
        public string ScalarInline
        {
            get { return m_scalarInline; }
            set { m_scalarInline = value; }
        }

        private string m_tableInline = SelsaRen.Refactor.Properties.Resources.TABLE_INLINE_DEFAULT_SHORTCUT;
        public string TableInline
        {
            get { return m_tableInline; }
            set { m_tableInline = value; }
        }

        private string m_view = SelsaRen.Refactor.Properties.Resources.VIEW_DEFAULT_SHORTCUT;
        public string EncapsulateView
        {
            get { return m_view; }
            set { m_view = value; }
        }

        private string m_formatFiles = SelsaRen.Refactor.Properties.Resources.FORMAT_FILES_DEFAULT_SHORTCUT;
        public string FormatFiles
        {
            get { return m_formatFiles; }
            set { m_formatFiles = value; }
        }

        private string m_formatObjects = SelsaRen.Refactor.Properties.Resources.FORMAT_OBJECTS_DEFAULT_SHORTCUT;
        public string FormatObjects
        {
            get { return m_formatObjects; }
            set { m_formatObjects = value; }
        }

        private string m_obfuscate = SelsaRen.Refactor.Properties.Resources.OBUSCATE_DEFAULT_SHORTCUT;
        public string Obfuscate
        {
            get { return m_obfuscate; }
            set { m_obfuscate = value; }
        }

        private string m_copyCodeAsDefault = SelsaRen.Refactor.Properties.Resources.COPY_CODE_AS_DEFAULT_SHORTCUT;
        public string CopyCodeAsDefault
        {
            get { return m_copyCodeAsDefault; }
            set { m_copyCodeAsDefault = value; }
        }

        /// <summary>
        /// Each Check flag pairs with the shortcut of the same feature above; all start true, so a
        /// new object has every command enabled.
        /// </summary>
        private bool m_chkSplit = true;
        public bool CheckSplitTable
        {
            get { return m_chkSplit; }
            set { m_chkSplit = value; }
        }

        private bool m_chkRename = true;
        public bool CheckSmartRename
        {
            get { return m_chkRename; }
            set { m_chkRename = value; }
        }

        private bool m_chkSurogate = true;
        public bool CheckAddKey
        {
            get { return m_chkSurogate; }
            set { m_chkSurogate = value; }
        }

        private bool m_chkParameters = true;
        public bool CheckChangeParameters
        {
            get { return m_chkParameters; }
            set { m_chkParameters = value; }
        }

        private bool m_chkOneMany = true;
        public bool CheckReplaceRelationship
        {
            get { return m_chkOneMany; }
            set { m_chkOneMany = value; }
        }

        private bool m_chkFormatSql = true;
        public bool CheckFormatSql
        {
            get { return m_chkFormatSql; }
            set { m_chkFormatSql = value; }
        }

        private bool m_chkUnusedVar = true;
        public bool CheckFindUnused
        {
            get { return m_chkUnusedVar; }
            set { m_chkUnusedVar = value; }
        }

        private bool m_chkWildCards = true;
        public bool CheckExpandWildcards
        {
            get { return m_chkWildCards; }
            set { m_chkWildCards = value; }
        }

        private bool m_chkObjNames = true;
        public bool CheckQualifyName
        {
            get { return m_chkObjNames; }
            set { m_chkObjNames = value; }
        }

        private bool m_chkEncapsulateProc = true;
        public bool CheckStoredProcedure
        {
            get { return m_chkEncapsulateProc; }
            set { m_chkEncapsulateProc = value; }
        }

        private bool m_chkEncapsulateScalarFunc = true;
        public bool CheckScalarInline
        {
            get { return m_chkEncapsulateScalarFunc; }
            set { m_chkEncapsulateScalarFunc = value; }
        }

        private bool m_chkEncapsulateTableFunc = true;
        public bool CheckTableInline
        {
            get { return m_chkEncapsulateTableFunc; }
            set { m_chkEncapsulateTableFunc = value; }
        }

        private bool m_chkEncapsulateView = true;
        public bool CheckEncapsulateView
        {
            get { return m_chkEncapsulateView; }
            set { m_chkEncapsulateView = value; }
        }

        private bool m_chkFormatFiles = true;
        public bool CheckFormatFiles
        {
            get { return m_chkFormatFiles; }
            set { m_chkFormatFiles = value; }
        }

        private bool m_chkFormatObjects = true;
        public bool CheckFormatObjects
        {
            get { return m_chkFormatObjects; }
            set { m_chkFormatObjects = value; }
        }

        private bool m_chkObfuscate = true;
        public bool CheckObfuscation
        {
            get { return m_chkObfuscate; }
            set { m_chkObfuscate = value; }
        }

        private bool m_chkCopyCodeAsDefault = true;
        public bool CheckCopyCodeAsDefault
        {
            get { return m_chkCopyCodeAsDefault; }
            set { m_chkCopyCodeAsDefault = value; }
        }
    }

    /// <summary>
    /// Remembers the options window size and the toolbar position and visibility for the two hosts
    /// named in its properties.
    /// </summary>
    [Serializable]
    [XmlRoot(ElementName = "ToolbarOptions", IsNullable = false)]
    public class ToolbarOptions
    {
        /// <summary>
        /// The window size is kept as text, 650 high by 1200 wide by default, so readers must parse
        /// it as a number.
        /// </summary>
        private string m_OptionsFormHeight = "650";
        public string OptionsFormHeight
        {
            get { return m_OptionsFormHeight; }
            set { m_OptionsFormHeight = value; }
        }

        private string m_OptionsFormWidth = "1200";
        public string OptionsFormWidth
        {
            get { return m_OptionsFormWidth; }
            set { m_OptionsFormWidth = value; }
        }

        /// <summary>
        /// Positions start null, meaning no saved position, while visibility defaults to shown.
        /// </summary>
        private string m_toolbarPositionSsms;
        public string ToolbarPositionSSMS
        {
            get { return m_toolbarPositionSsms; }
            set { m_toolbarPositionSsms = value; }
        }

        private bool m_toolbarVisibilitySsms = true;
        public bool ToolbarVisibilitySSMS
        {
            get { return m_toolbarVisibilitySsms; }
            set { m_toolbarVisibilitySsms = value; }
        }

        private string m_toolbarPositionMsvs;

        public string ToolbarPositionMSVS
        {
            get { return m_toolbarPositionMsvs; }
            set { m_toolbarPositionMsvs = value; }
        }

        private bool m_toolbarVisibilityMsvs = true;

        public bool ToolbarVisibilityMSVS
        {
            get { return m_toolbarVisibilityMsvs; }
            set { m_toolbarVisibilityMsvs = value; }
        }
    }
}
