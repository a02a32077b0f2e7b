/*
 * Holds the add-in's settings in one process-wide object and stores them as an XML file. Instance
 * creates that object on first use and fills it through LoadLastOptions, which reads the options
 * file into a separate copy and swaps that copy in, or seeds five named environments when nothing
 * loads. Saving builds a new XmlDocument by reflecting over the public properties: scalar values
 * become Option elements with Id and Value attributes, and the four lists become their own
 * elements whose items hold Option children. Loading walks the same shape and applies each Id back
 * to a property of that name through SetPropertyValue. LoadFromComplete and SaveToComplete copy
 * settings, aliases and linked servers between this object and a running Autocomplete instance.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml;
using SelsaRen.Common.Formatting.Autocomplete.Types;
using SelsaRen.Complete.Helpers;
using SelsaRen.Common.Misc;
using SelsaRen.Common.Formatting.Autocomplete;
using LinkedServerObject = SelsaRen.Common.Formatting.Autocomplete.Types.LinkedServerObject;
using StringUtility = SelsaRen.Common.Formatting.Helpers.StringUtility;
using SelsaRen.Common.ReactiveTelemetry;

namespace SelsaRen.Complete.Types
{
    /// <summary>
    ///     Represents Complete options
    /// </summary>
    [Serializable]
    // ReSharper disable once InconsistentNaming
    public class CompleteOptions : AutocompleteOptions, SelsaRen.Common.ReactiveTelemetry.ITelemetryOptions
    {
        #region Constants

        /// <summary>
        /// Node name for general settings in the XML
        /// </summary>
        private const string BASE_OPTIONS = "CompleteOptions";
        internal const string DEFAULT_ALERTS_EXPORT_NAME = "Alerts.zip";
        internal const string DEFAULT_MY_DEFAULTS_NAME = "MyDefaults.xml";
        internal const string DEFAULT_OPTIONS_FILE_NAME = "SelsaRen Complete options.xml";
        internal const string DEFAULT_SNIPPETS_EXPORT_NAME = "Snippets.zip";
        /// <summary>
        /// Node name for alias in the XML
        /// </summary>
        private const string GLOBAL_ALIAS = "GlobalAlias";
        /// <summary>
        /// Node name for aliases list in the XML
        /// </summary>
        private const string GLOBAL_ALIASES = "GlobalAliases";
        /// <summary>
        /// Node name for environment in the XML
        /// </summary>
        private const string GLOBAL_ENVIRONMENT = "GlobalEnvironment";
        /// <summary>
        /// Node name for environments list in the XML
        /// </summary>
        private const string GLOBAL_ENVIRONMENTS = "GlobalEnvironments";
        /// <summary>
        /// Node name for a item from tab colorings list in the XML
        /// </summary>
        private const string GLOBAL_TABCOLORING = "GlobalTabColoring";
        /// <summary>
        /// Node name for a tab colorings list in the XML
        /// </summary>
        private const string GLOBAL_TABCOLORINGS = "GlobalTabColorings";
        /// <summary>
        /// XML attribute for identification 
        /// </summary>
        private const string IDENTIFICATION = "Id";
        /// <summary>
        /// Node name for linked server in the XML
        /// </summary>
        private const string LINKED_SERVER = "LinkedServer";
        /// <summary>
        /// Node name for linked servers list in the XML
        /// </summary>
        private const string LINKED_SERVERS = "LinkedServers";
        /// <summary>
        /// Node name for option in the XML
        /// </summary>
        private const string OPTION = "Option";
        /// <summary>
        /// XML attribute for value
        /// </summary>
        private const string VALUE = "Value";

        #endregion

        #region Static fields

        /// <summary>
        /// Shared by every instance. It encrypts the Password property of each linked server when
        /// the XML is written and decrypts it when the XML is read, so both directions go through
        /// this one helper.
        /// </summary>
        private static readonly EncryptionHelper s_encrypter = new EncryptionHelper();
        /// <summary>
        /// Guards the lazy creation of s_options inside Instance.
        /// </summary>
        private static object s_lockObj = new object();
        /// <summary>
        /// Process-wide options object returned by Instance. LoadLastOptions also assigns it: to
        /// the freshly loaded copy on success, or to a blank object after a CompleteException.
        /// </summary>
        private static CompleteOptions s_options;

        #endregion

        #region Instance fields

        /// <summary>
        /// Fields without initializers start as false or null. The initialized fields below hold
        /// the defaults for a new object, and so also for any setting that a loaded file leaves
        /// out, because every load starts from a new instance.
        /// </summary>
        private bool m_enableTabNavigation;
        /// <summary>
        /// Target of the parameterless Save. Only the write-only FilePath property sets it, and it
        /// stays null until then.
        /// </summary>
        private string m_filepath;
        private bool m_isEnableReplacement;
        private bool m_recoverPreviousSession;
        private bool m_restoreLastSession;
        private bool m_restoreWorkspaceOnStartup;
        private bool m_TabNavigationVisibleMSVS;
        private bool m_TabNavigationVisibleSSMS;
        private string m_toolbarPositionMsvs2010;
        private string m_toolbarPositionMsvs2012;
        private string m_toolbarPositionMsvs2013;
        private string m_toolbarPositionSsms2012;
        private string m_toolbarPositionSsms2014;
        private string m_toolbarPositionSsms2016;
        private string m_AzureInteractiveClientId = string.Empty;
        private string m_AzureInteractiveRedirectUrl = string.Empty;
        private bool m_createSnippetShortcut = true;
        /// <summary>
        /// Each shortcut has a flag and a key text as separate properties, so every pair is saved
        /// as two Option entries. A text is kept in the file even while its flag is false.
        /// </summary>
        private string m_createSnippetShortcutText = "Ctrl+Shift+Alt+S";
        private int m_defaultFilterByDays = 1;
        /// <summary>
        /// Working XML document. LoadSettingsFromFile replaces it with the parsed file.
        /// FillXmlDocument replaces it with an empty document before every save, so nothing from a
        /// loaded file carries into the saved output.
        /// </summary>
        private XmlDocument m_doc = new XmlDocument();
        private bool m_enableAutoCompleteShortcut = true;
        private string m_enableAutoCompleteShortcutText = "Ctrl+Shift+A";
        private bool m_enableAutoRepShortcut = true;
        private string m_enableAutoRepShortcutText = "Ctrl+Shift+Alt+J";
        private bool m_enableCodeStructureShortcut = true;
        private bool m_showErrorListShortcut;
        /// <summary>
        /// These texts are empty strings rather than null, so a save still writes them with an
        /// empty Value. Only properties whose value is null are left out of the file.
        /// </summary>
        private string m_showErrorListShortcutText = string.Empty;
        private bool m_enableSyntaxHighightingShortcut;
        private string m_enableSyntaxHighightingShortcutText = string.Empty;
        private string m_enableCodeStructureShortcutText = "Ctrl+Q, Ctrl+W";
        private string m_enableCodeStructureShortcutTextVS = "Alt+Z, Alt+W";
        private bool m_enableCodeStructureShortcutVS = true;
        private bool m_enableExecutedQueries = true;
        /// <summary>
        /// Plain string concatenation with no separator inserted, so the two FileHelper values must
        /// already form a valid path when they are joined.
        /// </summary>
        private string m_executedQueriesLogFolder = string.Concat(FileHelper.SettingsFolder, FileHelper.ExecutedQueriesFolderName);
        private bool m_executedQueriesShortcut = true;
        private string m_executedQueriesShortcutText = "Ctrl+Q, Ctrl+E";
        private string m_executedQueriesShortcutTextVS = "Alt+Z, Alt+E";
        private bool m_executedQueriesShortcutVS = true;
        /// <summary>
        /// The lists are created empty so that the XML loaders can Add to them at once on a new
        /// instance. Loading appends rather than replaces, so on a fresh object each list holds
        /// exactly the items the file contains.
        /// </summary>
        private List<AliasItem> m_globalAliases = new List<AliasItem>();
        private List<EnvironmentItem> m_globalEnvironments = new List<EnvironmentItem>();
        private List<TabColoringItem> m_globalTabColorings = new List<TabColoringItem>();
        private bool m_goToObjectShortcut = true;
        private string m_goToObjectShortcutText = "Ctrl+Alt+Y";
        private bool m_insertSnippetShortcut = true;
        private string m_insertSnippetShortcutText = "Ctrl+Shift+Alt+N";
        private bool m_isEnableComplete = true;
        private List<LinkedServerObject> m_linkedServers = new List<LinkedServerObject>();
        private bool m_manageAutoRepShortcut = true;
        private string m_manageAutoRepShortcutText = "Shift+Alt+R";
        private bool m_manageSnippetsShortcut = true;
        private string m_manageSnippetsShortcutText = "Ctrl+Shift+Alt+R";
        private int m_maxNumberOfLinesForLogging = 4000;
        /// <summary>
        /// Name of the XML root element that RootElement finds or creates. Saved files are wrapped
        /// in an element with this name.
        /// </summary>
        private string m_projectName = "SelsaRenComplete";
        private int m_recentlyClosedTabsPeriod = 3;
        private bool m_refreshCacheShortcut = true;
        private string m_refreshCacheShortcutText = "Ctrl+Shift+Alt+I";
        private bool m_restorePredefinedTabs = true;
        private bool m_saveBlankQueries = true;
        private bool m_searchResultsGridShortcut = true;
        private string m_searchResultsGridShortcutText = "Ctrl+Q, Ctrl+R";
        private string m_searchResultsGridShortcutTextVS = "Alt+Z, Alt+R";
        private bool m_searchResultsGridShortcutVS = true;
        private bool m_showUpdateOnStartup = true;
        /// <summary>
        /// Built the same way as m_executedQueriesLogFolder, by joining the two FileHelper values
        /// with no separator.
        /// </summary>
        private string m_tabNavigationLogFolder = string.Concat(FileHelper.SettingsFolder, FileHelper.TabNavigationFolderName);
        private bool m_tabNavigationShortcut = true;
        private string m_tabNavigationShortcutText = "Ctrl+Q, Ctrl+T";
        private string m_tabNavigationShortcutTextVS = "Alt+Z, Alt+T";
        private bool m_tabNavigationShortcutVS = true;
        private int m_tabsStoringTimeInterval = 2;
        private bool m_testModeShortcut = true;
        private string m_testModeShortcutText = "Ctrl+Alt+Q";
        private bool m_toolbarVisibleMSVS = true;
        private bool m_toolbarVisibleSSMS = true;
        #endregion

        /// <summary>
        /// Raised only by the parameterless Save, before the file is written. Handlers therefore
        /// see the values that are about to be saved, and they run even if the write then fails.
        /// </summary>
        public event Action TelemetryOptionsChanged;
        /// <summary>
        /// A public property like the others, so SaveOptionsToXml writes it as an Option and
        /// SetPropertyValue reads it back through the bool branch.
        /// </summary>
        public bool TelemetryOn { get; set; } = true;
        #region Default constructor

        /// <summary>
        ///     Initializes a new instance of the <see cref="CompleteOptions" /> class
        /// </summary>
        internal CompleteOptions()
        {
        }

        #endregion

        #region Properties

        /// <summary>
        ///     Gets or sets client identifier that allows a specific application to acquire tokens from Azure AD on behalf of an user
        /// </summary>
        public string AzureInteractiveClientId
        {
            get { return m_AzureInteractiveClientId; }
            set { m_AzureInteractiveClientId = value; }
        }

        /// <summary>
        ///     Gets or sets a redirect url to send the user to after Azure AD authenticates
        /// </summary>
        public string AzureInteractiveRedirectUrl
        {
            get { return m_AzureInteractiveRedirectUrl; }
            set { m_AzureInteractiveRedirectUrl = value; }
        }

        /// <summary>
        ///     Code structure window shortcut
        /// </summary>
        public bool CodeStructureShortcut
        {
            get { return m_enableCodeStructureShortcut; }
            set { m_enableCodeStructureShortcut = value; }
        }
        /// <summary>
        /// Gets or sets shortcut text for the code structure window
        /// </summary>
        public string CodeStructureShortcutText
        {
            get { return m_enableCodeStructureShortcutText; }
            set { m_enableCodeStructureShortcutText = value; }
        }
        public string CodeStructureShortcutTextVS
        {
            get { return m_enableCodeStructureShortcutTextVS; }
            set { m_enableCodeStructureShortcutTextVS = value; }
        }
        public bool CodeStructureShortcutVS
        {
            get { return m_enableCodeStructureShortcutVS; }
            set { m_enableCodeStructureShortcutVS = value; }
        }

        /// <summary>
        /// Gets or sets a value which indicates if shortcut for creating a snippet is enabled
        /// </summary>
        public bool CreateSnippetShortcut
        {
            get { return m_createSnippetShortcut; }
            set { m_createSnippetShortcut = value; }
        }

        /// <summary>
        /// Gets or sets shortcut text for creating a snippet
        /// </summary>
        public string CreateSnippetShortcutText
        {
            get { return m_createSnippetShortcutText; }
            set { m_createSnippetShortcutText = value; }
        }
        public bool EnableAutoCompleteShortcut
        {
            get { return m_enableAutoCompleteShortcut; }
            set { m_enableAutoCompleteShortcut = value; }
        }
        public string EnableAutoCompleteShortcutText
        {
            get { return m_enableAutoCompleteShortcutText; }
            set { m_enableAutoCompleteShortcutText = value; }
        }
        /// <summary>
        /// Gets or sets a value which indicates if shortcut for auto replacement is enabled
        /// </summary>
        public bool EnableAutoRepShortcut
        {
            get { return m_enableAutoRepShortcut; }
            set { m_enableAutoRepShortcut = value; }
        }
        public string EnableAutoRepShortcutText
        {
            get { return m_enableAutoRepShortcutText; }
            set { m_enableAutoRepShortcutText = value; }
        }
        /// <summary>
        /// Gets or sets value if SQL queries will be log at Executed queries log window
        /// </summary>
        public bool EnableExecutedQueries
        {
            get { return m_enableExecutedQueries; }
            set { m_enableExecutedQueries = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether tab navigation is enabled
        /// </summary>
        public bool EnableTabNavigation
        {
            get { return m_enableTabNavigation; }
            set { m_enableTabNavigation = value; }
        }
        /// <summary>
        /// Backed by m_defaultFilterByDays, which defaults to 1. The saved Id is this property
        /// name, not the field name.
        /// </summary>
        public int ExecutedQueriesDefaultFilterByDays
        {
            get { return m_defaultFilterByDays; }
            set { m_defaultFilterByDays = value; }
        }
        public string ExecutedQueriesLogFolder
        {
            get { return m_executedQueriesLogFolder; }
            set { m_executedQueriesLogFolder = value; }
        }
        public int ExecutedQueriesMaxLines
        {
            get { return m_maxNumberOfLinesForLogging; }
            set { m_maxNumberOfLinesForLogging = value; }
        }
        public bool ExecutedQueriesShortcut
        {
            get { return m_executedQueriesShortcut; }
            set { m_executedQueriesShortcut = value; }
        }
        public string ExecutedQueriesShortcutText
        {
            get { return m_executedQueriesShortcutText; }
            set { m_executedQueriesShortcutText = value; }
        }
        public string ExecutedQueriesShortcutTextVS
        {
            get { return m_executedQueriesShortcutTextVS; }
            set { m_executedQueriesShortcutTextVS = value; }
        }
        public bool ExecutedQueriesShortcutVS
        {
            get { return m_executedQueriesShortcutVS; }
            set { m_executedQueriesShortcutVS = value; }
        }
        /// <summary>
        /// Write-only, so reflection has no getter to call. SaveOptionsToXml skips it by name so
        /// that PropertyInfo.GetValue does not throw, and it never appears in a saved file.
        /// </summary>
        public string FilePath
        {
            set { m_filepath = value; }
        }
        /// <summary>
        /// Saved as an element named after this property, GlobalAliases, with one GlobalAlias child
        /// per item; LoadGlobalAliases searches for exactly that name. Renaming the property would
        /// stop saved aliases from loading, and assigning null makes the next save throw when the
        /// list is enumerated.
        /// </summary>
        public List<AliasItem>  GlobalAliases
        {
            get { return m_globalAliases; }
            set { m_globalAliases = value; }
        }
        /// <summary>
        /// Saved as a GlobalEnvironments element with one GlobalEnvironment child per item, which
        /// matches the names LoadGlobalEnvironments looks up.
        /// </summary>
        public List<EnvironmentItem> GlobalEnvironments
        {
            get { return m_globalEnvironments; }
            set { m_globalEnvironments = value; }
        }
        /// <summary>
        /// Saved as a GlobalTabColorings element with one GlobalTabColoring child per item, which
        /// matches the names LoadGlobalTabColorings looks up.
        /// </summary>
        public List<TabColoringItem> GlobalTabColorings
        {
            get { return m_globalTabColorings; }
            set { m_globalTabColorings = value; }
        }
        /// <summary>
        /// Go-to-object window shortcut
        /// </summary>
        public bool GoToObjectShortcut
        {
            get { return m_goToObjectShortcut; }
            set { m_goToObjectShortcut = value; }
        }
        public string GoToObjectShortcutText
        {
            get { return m_goToObjectShortcutText; }
            set { m_goToObjectShortcutText = value; }
        }
        /// <summary>
        /// Gets or sets a value which indicates if shortcut for inserting a snippet is enabled
        /// </summary>
        public bool InsertSnippetShortcut
        {
            get { return m_insertSnippetShortcut; }
            set { m_insertSnippetShortcut = value; }
        }
        /// <summary>
        /// Gets or sets shortcut text for inserting a snippet
        /// </summary>
        public string InsertSnippetShortcutText
        {
            get { return m_insertSnippetShortcutText; }
            set { m_insertSnippetShortcutText = value; }
        }
        /// <summary>
        /// Gets instance of Complete options
        /// </summary>
        public static CompleteOptions Instance
        {
            get
            {
                // Double-checked creation. The outer test skips the lock once the object exists.
                // The inner test, made under s_lockObj, stops a thread that was waiting on the
                // lock from creating a second object.
                if (s_options == null)
                {
                    lock (s_lockObj)
                    {
                        if (s_options == null)
                        {
                            // LoadLastOptions runs on the new object while the lock is held. On a
                            // successful load it overwrites s_options with a separate loaded
                            // instance, and the object created here is then dropped.
                            s_options = new CompleteOptions();
                            s_options.LoadLastOptions();
                        }
                    }
                }

                // This can be the loaded copy, the new object with the seeded environments, or a
                // blank object if loading raised a CompleteException.
                return s_options;
            }
        }
        public bool IsEnableComplete
        {
            get { return m_isEnableComplete; }
            set { m_isEnableComplete = value; }
        }
        public bool IsEnableReplacement
        {
            // ReSharper disable once CommentTypo
            /* This property indicates whether text replacement is enabled or not */
            get { return m_isEnableReplacement; }
            set { m_isEnableReplacement = value; }
        }
        /// <summary>
        /// Saved under a LinkedServers element with one LinkedServer child per item. Each item's
        /// Password is encrypted on save and decrypted on load.
        /// </summary>
        [CLSCompliant(false)]
        // ReSharper disable once InconsistentNaming
        public List<LinkedServerObject> LinkedServers
        {
            get { return m_linkedServers; }
            set { m_linkedServers = value; }
        }
        /// <summary>
        /// Gets or sets a value which indicates if shortcut for managing auto replace entries is enabled
        /// </summary>
        public bool ManageAutoRepShortcut
        {
            get { return m_manageAutoRepShortcut; }
            set { m_manageAutoRepShortcut = value; }
        }
        public string ManageAutoRepShortcutText
        {
            get { return m_manageAutoRepShortcutText; }
            set { m_manageAutoRepShortcutText = value; }
        }
        /// <summary>
        /// Gets or sets a value which indicates if shortcut for managing snippets is enabled
        /// </summary>
        public bool ManageSnippetsShortcut
        {
            get { return m_manageSnippetsShortcut; }
            set { m_manageSnippetsShortcut = value; }
        }
        /// <summary>
        /// Gets or sets shortcut text for managing snippets
        /// </summary>
        public string ManageSnippetsShortcutText
        {
            get { return m_manageSnippetsShortcutText; }
            set { m_manageSnippetsShortcutText = value; }
        }
        public int RecentlyClosedTabsPeriod
        {
            get { return m_recentlyClosedTabsPeriod; }
            set { m_recentlyClosedTabsPeriod = value; }
        }
        public bool RecoverPreviousSession
        {
            get { return m_recoverPreviousSession; }
            set { m_recoverPreviousSession = value; }
        }
        public bool ShowErrorListShortcut
        {
            get { return m_showErrorListShortcut; }
            set { m_showErrorListShortcut = value; }
        }
        public string ShowErrorListShortcutText
        {
            get { return m_showErrorListShortcutText; }
            set { m_showErrorListShortcutText = value; }
        }
        public bool EnableSyntaxHighightingShortcut
        {
            get { return m_enableSyntaxHighightingShortcut; }
            set { m_enableSyntaxHighightingShortcut = value; }
        }
        public string EnableSyntaxHighightingShortcutText
        {
            get { return m_enableSyntaxHighightingShortcutText; }
            set { m_enableSyntaxHighightingShortcutText = value; }
        }
        public bool RefreshCacheShortcut
        {
            get { return m_refreshCacheShortcut; }
            set { m_refreshCacheShortcut = value; }
        }
        public string RefreshCacheShortcutText
        {
            get { return m_refreshCacheShortcutText; }
            set { m_refreshCacheShortcutText = value; }
        }
        public bool RestoreLastSession
        {
            get { return m_restoreLastSession; }
            set { m_restoreLastSession = value; }
        }
        /// <summary>
        /// Gets or sets a value indicating whether predefined tabs are restored
        /// </summary>
        public bool RestorePredefinedTabs
        {
            get { return m_restorePredefinedTabs; }
            set { m_restorePredefinedTabs = value; }
        }
        /// <summary>
        /// Gets or sets if SelsaRen Complete should remember and restore all query files between SelsaRen Complete restarts
        /// </summary>
        public bool RestoreWorkspaceOnStartup
        {
            get { return m_restoreWorkspaceOnStartup; }
            set { m_restoreWorkspaceOnStartup = value; }
        }

        /// <summary>
        /// Gets root element for XML
        /// </summary>
        private XmlElement RootElement
        {
            get
            {
                // The document indexer looks only at direct children of the document, so this
                // matches only when the root element already has this name.
                XmlElement element = m_doc[RootElementName];

                if (element != null)
                    return element;

                // If the document already has a root element with a different name, a new element
                // with this name is nested under it and returned.
                if (m_doc.DocumentElement != null)
                {
                    m_doc.DocumentElement.AppendChild(m_doc.CreateElement(RootElementName));

                    if (m_doc.DocumentElement != null)
                        return m_doc.DocumentElement[RootElementName];
                }

                // An empty document gets this element as its root. In FillXmlDocument the first
                // access lands here, and later accesses find the element through the check above.
                m_doc.AppendChild(m_doc.CreateElement(RootElementName));
                return m_doc[RootElementName];
            }
        }

        /// <summary>
        /// Gets root element name for XML
        /// </summary>
        private string RootElementName
        {
            get
            {
                // XmlConvert.EncodeName escapes characters that are not allowed in XML names, such
                // as spaces, so the product name can be used as an element name.
                if (string.IsNullOrEmpty(m_projectName))
                    m_projectName = XmlConvert.EncodeName(ProductInfo.Instance.ProductName);

                return m_projectName;
            }
        }
        public bool SaveBlankQueries
        {
            get { return m_saveBlankQueries; }
            set { m_saveBlankQueries = value; }
        }
        /// <summary>
        /// SearchResults grid window shortcut
        /// </summary>
        public bool SearchResultsGridShortcut
        {
            get { return m_searchResultsGridShortcut; }
            set { m_searchResultsGridShortcut = value; }
        }
        public string SearchResultsGridShortcutText
        {
            get { return m_searchResultsGridShortcutText; }
            set { m_searchResultsGridShortcutText = value; }
        }
        public string SearchResultsGridShortcutTextVS
        {
            get { return m_searchResultsGridShortcutTextVS; }
            set { m_searchResultsGridShortcutTextVS = value; }
        }
        public bool SearchResultsGridShortcutVS
        {
            get { return m_searchResultsGridShortcutVS; }
            set { m_searchResultsGridShortcutVS = value; }
        }
        public bool ShowUpdateOnStartup
        {
            get { return m_showUpdateOnStartup; }
            set { m_showUpdateOnStartup = value; }
        }
        public string TabNavigationLogFolder
        {
            get { return m_tabNavigationLogFolder; }
            set { m_tabNavigationLogFolder = value; }
        }
        /// <summary>
        /// Tab navigation window shortcut
        /// </summary>
        public bool TabNavigationShortcut
        {
            get { return m_tabNavigationShortcut; }
            set { m_tabNavigationShortcut = value; }
        }
        /// <summary>
        /// Gets or sets shortcut text for the tab navigation window
        /// </summary>
        public string TabNavigationShortcutText
        {
            get { return m_tabNavigationShortcutText; }
            set { m_tabNavigationShortcutText = value; }
        }
        public string TabNavigationShortcutTextVS
        {
            get { return m_tabNavigationShortcutTextVS; }
            set { m_tabNavigationShortcutTextVS = value; }
        }
        public bool TabNavigationShortcutVS
        {
            get { return m_tabNavigationShortcutVS; }
            set { m_tabNavigationShortcutVS = value; }
        }
        public bool TabNavigationVisibleMSVS
        {
            get { return m_TabNavigationVisibleMSVS; }
            set { m_TabNavigationVisibleMSVS = value; }
        }
        public bool TabNavigationVisibleSSMS
        {
            get { return m_TabNavigationVisibleSSMS; }
            set { m_TabNavigationVisibleSSMS = value; }
        }
        public int TabsStoringTimeInterval
        {
            get { return m_tabsStoringTimeInterval; }
            set { m_tabsStoringTimeInterval = value; }
        }
        public bool TestModeShortcut
        {
            get { return m_testModeShortcut; }
            set { m_testModeShortcut = value; }
        }
        public string TestModeShortcutText
        {
            get { return m_testModeShortcutText; }
            set { m_testModeShortcutText = value; }
        }
        /// <summary>
        /// Gets or sets the position of the toolbar for Visual Studio 2010
        /// </summary>
        public string ToolbarPositionMsvs10
        {
            // The toolbar position fields start as null, and SaveOptionsToXml skips null values. A
            // position is therefore absent from the file until something sets it, and after a load
            // it stays null.
            get { return m_toolbarPositionMsvs2010; }
            set { m_toolbarPositionMsvs2010 = value; }
        }
        /// <summary>
        /// Gets or sets the position of the toolbar for Visual Studio 2012
        /// </summary>
        public string ToolbarPositionMsvs12
        {
            get { return m_toolbarPositionMsvs2012; }
            set { m_toolbarPositionMsvs2012 = value; }
        }
        /// <summary>
        /// Gets or sets the position of the toolbar for Visual Studio 2013
        /// </summary>
        public string ToolbarPositionMsvs13
        {
            get { return m_toolbarPositionMsvs2013; }
            set { m_toolbarPositionMsvs2013 = value; }
        }
        /// <summary>
        /// Gets or sets the position of the toolbar for SSMS 2012
        /// </summary>
        public string ToolbarPositionSsms2012
        {
            get { return m_toolbarPositionSsms2012; }
            set { m_toolbarPositionSsms2012 = value; }
        }
        /// <summary>
        /// Gets or sets the position of the toolbar for SSMS 2014
        /// </summary>
        public string ToolbarPositionSsms2014
        {
            get { return m_toolbarPositionSsms2014; }
            set { m_toolbarPositionSsms2014 = value; }
        }
        /// <summary>
        /// Gets or sets the position of the toolbar for SSMS 2016
        /// </summary>
        public string ToolbarPositionSsms2016
        {
            get { return m_toolbarPositionSsms2016; }
            set { m_toolbarPositionSsms2016 = value; }
        }

        public bool ToolbarVisibilityMSVS
        {
            get { return m_toolbarVisibleMSVS; }
            set { m_toolbarVisibleMSVS = value; }
        }
        public bool ToolbarVisibilitySSMS
        {
            get { return m_toolbarVisibleSSMS; }
            set { m_toolbarVisibleSSMS = value; }
        }
        #endregion

        #region Public methods

        /// <summary>
        /// Loads the settings from specified Complete instance
        /// </summary>
        /// <param name="complete">Autocomplete instance</param>
        [CLSCompliant(false)]
        public void LoadFromComplete(Autocomplete complete)
        {
            // Copies from complete.Options through the inherited CopySettings first. The aliases
            // and linked servers are taken over after that.
            CopySettings(complete.Options);

            // Cleared first, so the result mirrors the instance's aliases instead of adding to
            // whatever was loaded from the file.
            GlobalAliases.Clear();
            foreach (var item in complete.GlobalAliases.GetAliases()) {
                var key = item.Key;
                var alias = item.Value;
                // Each key's server, database, schema and name, plus the alias text, become one
                // flat AliasItem. SaveToComplete splits that same shape back into separate
                // arguments.
                GlobalAliases.Add(new AliasItem(key.Server, key.Database, key.Schema, key.Name, alias));
            }

            // Takes whatever list complete.LinkedServers returns. No copy is made on this side.
            LinkedServers = complete.LinkedServers;
        }

        /// <summary>
        /// Opens the last options
        /// </summary>
        public void LoadLastOptions()
        {
            try
            {
                // Loads into a separate object, so a failed or partial load leaves this object
                // untouched.
                var tmp = new CompleteOptions();
                var isLoaded = tmp.DoLoad(FileHelper.OptionsFilePath);

                if (isLoaded)
                {
                    // Replaces the singleton with the loaded copy. The object this method ran on
                    // keeps its old values, so code that holds a reference to it does not see the
                    // loaded settings.
                    s_options = tmp;
                }
                else
                {
                    // Reached when the file is missing or has no CompleteOptions node. Five named
                    // environments are added to this object instead, and their integer values are
                    // stored and later saved exactly as written here.
                    m_globalEnvironments.AddRange(new List<EnvironmentItem>()
                    {
                        new EnvironmentItem("Local", -6737050),
                        new EnvironmentItem("Staging", -10773547),
                        new EnvironmentItem("Development", -6571175),
                        new EnvironmentItem("Testing", -16384),
                        new EnvironmentItem("Production", -2477537)
                    });
                }
            }
            catch (CompleteException ex)
            {
                // Any reading or parsing failure arrives here already wrapped in CompleteException
                // by LoadSettingsFromFile. It is logged, and the singleton becomes a blank object
                // without the seeded environments.
                CompleteLogger.Instance.Exception(ex);
                s_options = new CompleteOptions();
            }
        }

        public virtual void OnShortcutsChanged()
        {
            // The property setters never call this, so a caller must raise it after changing
            // shortcut properties. The null-conditional call does nothing when no handler is
            // attached.
            ShortcutsChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Saves the last options
        /// </summary>
        public void SaveLastOptions()
        {
            // Writes the singleton from Instance, which need not be this object, to
            // FileHelper.OptionsFilePath. Reading Instance can itself trigger the first load.
            var path = FileHelper.OptionsFilePath;

            try
            {
                // DoSave logs a failed write and rethrows it as CompleteException. It is logged
                // again here and swallowed, so the method returns normally even after a failure.
                if (Instance != null)
                    Instance.DoSave(path);
            }
            catch (CompleteException ex)
            {
                CompleteLogger.Instance.Exception(ex);
            }
        }

        /// <summary>
        /// Saves my default options
        /// </summary>
        public void SaveMyOptions()
        {
            // Same as SaveLastOptions but targets FileHelper.MyOptionsFilePath. It again saves the
            // singleton rather than this instance.
            var path = FileHelper.MyOptionsFilePath;

            try
            {
                if (Instance != null)
                    Instance.DoSave(path);
            }
            catch (CompleteException ex)
            {
                CompleteLogger.Instance.Exception(ex);
            }
        }

        /// <summary>
        /// Saves the settings for Complete instance
        /// </summary>
        /// <param name="complete">Complete instance</param>
        /// <param name="provider">Syntax highlighter provider</param>
        [CLSCompliant(false)]
        public void SaveToComplete(Autocomplete complete, ISyntaxHighlighterProvider provider)
        {
            // Pushes this object's settings into complete.Options through the inherited
            // CopySettings, the reverse of LoadFromComplete.
            complete.Options.CopySettings(this);

            var globalAliases = complete.GlobalAliases;
            // The target alias collection is cleared and rebuilt, so an alias removed here also
            // disappears there.
            globalAliases.Clear();

            foreach (AliasItem alias in GlobalAliases)
            {
                // Aliases with an empty object name or empty alias text are dropped. Empty server,
                // database or schema parts are passed on unchanged.
                if (!string.IsNullOrEmpty(alias.ObjectName) && !string.IsNullOrEmpty(alias.Alias))
                    globalAliases.Add(alias.ServerName, alias.DatabaseName, alias.SchemaName, alias.ObjectName,
                        alias.Alias);
            }

            // Hands this object's list reference to the instance's LinkedServers property.
            complete.LinkedServers = LinkedServers;
        }

        #endregion

        public event EventHandler ShortcutsChanged;

        #region Internal methods

        /// <summary>
        /// Loads specified filename
        /// </summary>
        /// <param name="filePath">Filename</param>
        /// <returns>Complete Options</returns>
        internal static CompleteOptions Load(string filePath)
        {
            CompleteOptions options = new CompleteOptions();

            try
            {
                // Returns null in two cases: when the file is missing or has no CompleteOptions
                // node, and when reading fails, after logging the failure. Callers must check for
                // null.
                var isLoaded = options.DoLoad(filePath);

                if (!isLoaded)
                    return null;
            }
            catch (CompleteException ex)
            {
                CompleteLogger.Instance.Exception(ex);
                return null;
            }

            return options;
        }

        /// <summary>
        /// Saves current settings to the file
        /// </summary>
        internal void Save()
        {
            TelemetryOptionsChanged?.Invoke();   
            // m_filepath is whatever FilePath last set. If it was never set, File.WriteAllText
            // receives null, and DoSave rethrows as CompleteException, which this method does not
            // catch.
            Save(m_filepath);
        }

        /// <summary>
        /// Saves current settings to specified filename
        /// </summary>
        /// <param name="filePath">Filename</param>
        internal void Save(string filePath)
        {
            // Unlike the parameterless overload, this does not raise TelemetryOptionsChanged.
            DoSave(filePath);
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Import options from specified filename
        /// </summary>
        /// <param name="fileName">A filename</param>
        private bool DoLoad(string fileName)
        {
            // Returns false when the file is missing or lacks a CompleteOptions node. Parse and
            // import errors surface as CompleteException instead.
            return LoadSettingsFromFile(fileName);
        }

        /// <summary>
        /// Export options to specified filename
        /// </summary>
        /// <param name="fileName">A filename</param>
        private void DoSave(string fileName)
        {
            try
            {
                // Rebuilds m_doc from the current property values, then writes it as UTF-16 text
                // with a byte order mark, which File.ReadAllText detects when the file is read
                // back.
                FillXmlDocument();
                File.WriteAllText(fileName, StrUtils.GetFormattedXml(m_doc), System.Text.Encoding.Unicode);
            }
            catch (Exception ex)
            {
                // Every failure, including a null or invalid path, is logged here and leaves as
                // CompleteException.
                CompleteLogger.Instance.Exception(ex);
                throw new CompleteException(ex);
            }
        }

        /// <summary>
        /// Fills XML reader with current settings
        /// </summary>
        private void FillXmlDocument()
        {
            // Starts from an empty document each time, so the saved file holds only what the
            // current properties produce.
            m_doc = new XmlDocument();
            XmlNode oldOptions = m_doc.SelectSingleNode(StringUtility.Format(".//{0}", BASE_OPTIONS));

            if (oldOptions != null)
                RootElement.RemoveChild(oldOptions);

            // The first RootElement access creates the root element in the empty document. The
            // Application attribute stores the product name next to the settings.
            RootElement.SetAttribute("Application", ProductInfo.Instance.ProductName);
            // Option entries go under a CompleteOptions child of the root, while each list becomes
            // its own sibling element directly under the root.
            SaveOptionsToXml(m_doc, RootElement);
        }

        /// <summary>
        /// Imports settings from specified XML node
        /// </summary>
        /// <param name="xml">Xml node</param>
        private bool ImportOptionsFromXml(XmlDocument xml)
        {
            // Starts true, and only a missing CompleteOptions node turns it false. A null document
            // imports nothing and still reports true.
            var result = true;

            if (xml != null)
            {
                CompleteOptions options = this;

                try
                {
                    // The .// path finds the first CompleteOptions element at any depth, not only
                    // directly under the root.
                    XmlNode xmlKeywords = xml.SelectSingleNode(StringUtility.Format(".//{0}", BASE_OPTIONS));

                    if (xmlKeywords == null) result = false;
                    
                    else
                    {
                        // Only direct Option children are read. For example, an Option with Id
                        // ExecutedQueriesMaxLines and Value 500 sets that property to 500 through
                        // the int branch of SetPropertyValue.
                        XmlNodeList xmlOptions = xmlKeywords.SelectNodes(OPTION);

                        if (xmlOptions != null)
                        {
                            var options_enumerator = xmlOptions.GetEnumerator();

                            if (options_enumerator != null)
                                while (options_enumerator.MoveNext())
                                {
                                    XmlNode item = options_enumerator.Current as XmlNode;

                                    // An Option that lacks an Id or Value attribute leaves attrib
                                    // or valattrib null. Dereferencing it throws, which ends the
                                    // whole import as a CompleteException.
                                    if (item != null && item.Attributes != null)
                                    {
                                        XmlAttribute attrib = item.Attributes[IDENTIFICATION];
                                        XmlAttribute valattrib = item.Attributes[VALUE];

                                        SetPropertyValue(options, attrib.Value, valattrib.Value);
                                    }
                                }
                        }
                    }

                    // The lists are read even when the CompleteOptions node is missing. A file
                    // with only list elements still fills them, although the load is then reported
                    // as false.
                    LoadGlobalAliases(options, xml);

                    LoadLinkedServers(options, xml);

                    LoadGlobalTabColorings(options, xml);

                    LoadGlobalEnvironments(options, xml);
                }
                catch (Exception ex)
                {
                    // Any failure, including one from the reflection calls in SetPropertyValue, is
                    // wrapped here. LoadSettingsFromFile then wraps it once more.
                    throw new CompleteException(ex);
                }
            }

            return result;
        }

        /// <summary>
        /// Loads the global aliases
        /// </summary>
        private static bool LoadGlobalAliases(CompleteOptions options, XmlDocument xml)
        {
            var result = true;

            // Searched for anywhere in the document. When the element is absent, the list is left
            // as it was and false is returned.
            var xmlGlobalAliasesList = xml.SelectSingleNode(StringUtility.Format(".//{0}", GLOBAL_ALIASES));
            if (xmlGlobalAliasesList == null) result = false;
            else
            {
                // Each GlobalAlias element becomes one new AliasItem, created with its defaults
                // and then set one property at a time from its Option children.
                var xmlOptions = xmlGlobalAliasesList.SelectNodes(GLOBAL_ALIAS);
                if (xmlOptions != null)
                {
                    var xmlOptionsEnumerator = xmlOptions.GetEnumerator();

                    if (xmlOptionsEnumerator != null)
                        while (xmlOptionsEnumerator.MoveNext())
                        {
                            var alias = new AliasItem();
                            var item = xmlOptionsEnumerator.Current as XmlNode;

                            if (item != null)
                            {
                                // Every child node is tried, not only Option elements. Comments
                                // and text nodes have null Attributes and are skipped, while an
                                // element child of any name is read as an Id and Value pair.
                                for (var aliasChild = 0; aliasChild < item.ChildNodes.Count; aliasChild++)
                                {
                                    XmlNode aliasChildNode = item.ChildNodes[aliasChild];

                                    if (aliasChildNode != null && aliasChildNode.Attributes != null)
                                    {
                                        XmlAttribute attrib = aliasChildNode.Attributes[IDENTIFICATION];
                                        XmlAttribute valattrib = aliasChildNode.Attributes[VALUE];

                                        SetPropertyValue(alias, attrib.Value, valattrib.Value);
                                    }
                                }
                            }

                            // Added even when no child applied, so an empty GlobalAlias element
                            // still yields a default AliasItem.
                            options.GlobalAliases.Add(alias);
                        }
                }
            }

            return result;
        }

        /// <summary>
        /// Loads the global environments
        /// </summary>
        private static bool LoadGlobalEnvironments(CompleteOptions options, XmlDocument xml)
        {
            var result = true;

            // The same walk as LoadGlobalAliases, here for GlobalEnvironment elements under
            // GlobalEnvironments.
            var xmlGlobalEnvironmentsList = xml.SelectSingleNode(StringUtility.Format(".//{0}", GLOBAL_ENVIRONMENTS));
            if (xmlGlobalEnvironmentsList == null)
                result = false;
            else
            {
                var xmlOptions = xmlGlobalEnvironmentsList.SelectNodes(GLOBAL_ENVIRONMENT);
                if (xmlOptions != null)
                {
                    var xmlOptionsEnumerator = xmlOptions.GetEnumerator();

                    if (xmlOptionsEnumerator != null)
                        while (xmlOptionsEnumerator.MoveNext())
                        {
                            var environment = new EnvironmentItem();
                            var item = xmlOptionsEnumerator.Current as XmlNode;

                            if (item != null)
                            {
                                for (var aliasChild = 0; aliasChild < item.ChildNodes.Count; aliasChild++)
                                {
                                    XmlNode aliasChildNode = item.ChildNodes[aliasChild];

                                    if (aliasChildNode != null && aliasChildNode.Attributes != null)
                                    {
                                        XmlAttribute attrib = aliasChildNode.Attributes[IDENTIFICATION];
                                        XmlAttribute valattrib = aliasChildNode.Attributes[VALUE];

                                        SetPropertyValue(environment, attrib.Value, valattrib.Value);
                                    }
                                }
                            }

                            // Appends to the existing list. On the fresh object used for loading
                            // that list starts empty, so the result holds just the file's
                            // environments.
                            options.GlobalEnvironments.Add(environment);
                        }
                }
            }

            return result;
        }

        /// <summary>
        /// Loads the global tab colorings
        /// </summary>
        private static bool LoadGlobalTabColorings(CompleteOptions options, XmlDocument xml)
        {
            var result = true;

            // The same walk as LoadGlobalAliases, here for GlobalTabColoring elements under
            // GlobalTabColorings.
            var xmlGlobalTabcoloringsList = xml.SelectSingleNode(StringUtility.Format(".//{0}", GLOBAL_TABCOLORINGS));
            if (xmlGlobalTabcoloringsList == null)
                result = false;
            else
            {
                var xmlOptions = xmlGlobalTabcoloringsList.SelectNodes(GLOBAL_TABCOLORING);
                if (xmlOptions != null)
                {
                    var xmlOptionsEnumerator = xmlOptions.GetEnumerator();

                    if (xmlOptionsEnumerator != null)
                        while (xmlOptionsEnumerator.MoveNext())
                        {
                            var tabcoloring = new TabColoringItem();
                            var item = xmlOptionsEnumerator.Current as XmlNode;

                            if (item != null)
                            {
                                for (var aliasChild = 0; aliasChild < item.ChildNodes.Count; aliasChild++)
                                {
                                    XmlNode aliasChildNode = item.ChildNodes[aliasChild];

                                    if (aliasChildNode != null && aliasChildNode.Attributes != null)
                                    {
                                        XmlAttribute attrib = aliasChildNode.Attributes[IDENTIFICATION];
                                        XmlAttribute valattrib = aliasChildNode.Attributes[VALUE];

                                        SetPropertyValue(tabcoloring, attrib.Value, valattrib.Value);
                                    }
                                }
                            }

                            // Appended in document order, so the saved order of tab colorings is
                            // kept.
                            options.GlobalTabColorings.Add(tabcoloring);
                        }
                }
            }

            return result;
        }

        // ReSharper disable once InconsistentNaming
        private static bool LoadLinkedServers(CompleteOptions options, XmlDocument xml)
        {
            var result = true;

            // The same walk as the other list loaders, for LinkedServer elements, with one extra
            // step for the password.
            var xmlLinkedServersList = xml.SelectSingleNode(StringUtility.Format(".//{0}", LINKED_SERVERS));
            if (xmlLinkedServersList == null)
                result = false;
            else
            {
                var xmlOptions = xmlLinkedServersList.SelectNodes(LINKED_SERVER);
                if (xmlOptions != null)
                {
                    var xmlOptionsEnumerator = xmlOptions.GetEnumerator();

                    if (xmlOptionsEnumerator != null)
                        while (xmlOptionsEnumerator.MoveNext())
                        {
                            var linkedServer = new LinkedServerObject();
                            var item = xmlOptionsEnumerator.Current as XmlNode;

                            if (item != null)
                            {
                                for (var aliasChild = 0; aliasChild < item.ChildNodes.Count; aliasChild++)
                                {
                                    XmlNode aliasChildNode = item.ChildNodes[aliasChild];

                                    if (aliasChildNode != null && aliasChildNode.Attributes != null)
                                    {
                                        XmlAttribute attrib = aliasChildNode.Attributes[IDENTIFICATION];
                                        XmlAttribute valattrib = aliasChildNode.Attributes[VALUE];

                                        // Only a non-empty value with the exact, case-sensitive Id
                                        // Password is decrypted; an empty Value stays empty. The
                                        // decrypted text replaces the attribute value in m_doc,
                                        // but no save reuses that document, because
                                        // FillXmlDocument starts a new one.
                                        if (attrib.Value == "Password" && !string.IsNullOrEmpty(valattrib.Value))
                                            valattrib.Value = s_encrypter.DecryptString(valattrib.Value);

                                        SetPropertyValue(linkedServer, attrib.Value, valattrib.Value);
                                    }
                                }
                            }

                            // Appended even when it has no children, in which case it keeps the
                            // defaults of a new LinkedServerObject.
                            options.LinkedServers.Add(linkedServer);
                        }
                }
            }

            return result;
        }

        private bool LoadSettingsFromFile(string fileName)
        {
            // A missing file is logged as a warning and reported as false rather than thrown.
            if (!File.Exists(fileName))
            {
                CompleteLogger.Instance.Warning("File not found");
                return false;
            }

            try
            {
                // m_doc is replaced before parsing, so after a parse error it is left as an empty
                // document.
                m_doc = new XmlDocument();
                string xml = File.ReadAllText(fileName);
                // A malformed file makes LoadXml throw. The catch below wraps that exception,
                // together with any import failure, in CompleteException.
                m_doc.LoadXml(xml);
                return ImportOptionsFromXml(m_doc);
            }
            catch (Exception e)
            {
                throw new CompleteException(e);
            }
        }

      

        /// <summary>
        /// Saves the global aliases to the xml
        /// </summary>
        private static void SaveListOfGlobalAliasesToXml(CompleteOptions options, XmlDocument document,
            XmlElement xmlElement, string nodeName)
        {
            // Writes one element named nodeName per alias, with an Option child for every public
            // property of the item's runtime type. LoadGlobalAliases reads the same Id and Value
            // pairs back by property name.
            foreach (var globalAlias in options.GlobalAliases)
            {
                XmlElement optionItem = document.CreateElement(nodeName);
                xmlElement.AppendChild(optionItem);

                foreach (PropertyInfo subitem in globalAlias.GetType().GetProperties())
                {
                    object subitemValue = subitem.GetValue(globalAlias, null);

                    XmlElement xmlOption = document.CreateElement(OPTION);
                    xmlOption.SetAttribute(IDENTIFICATION, subitem.Name);
                    // A null property value is written as an empty string. For example, an alias
                    // whose Alias is c produces an Option with Id Alias and Value c.
                    xmlOption.SetAttribute(VALUE, subitemValue != null ? subitemValue.ToString() : string.Empty);

                    optionItem.AppendChild(xmlOption);
                }
            }
        }

        /// <summary>
        /// Saves the global environments to the xml
        /// </summary>
        private static void SaveListOfGlobalEnvironmentsToXml(CompleteOptions options, XmlDocument document,
           XmlElement xmlElement, string nodeName)
        {
            // The same layout as the alias writer, applied to each environment item.
            foreach (var globalAlias in options.GlobalEnvironments)
            {
                XmlElement optionItem = document.CreateElement(nodeName);
                xmlElement.AppendChild(optionItem);

                foreach (PropertyInfo subitem in globalAlias.GetType().GetProperties())
                {
                    object subitemValue = subitem.GetValue(globalAlias, null);

                    XmlElement xmlOption = document.CreateElement(OPTION);
                    xmlOption.SetAttribute(IDENTIFICATION, subitem.Name);
                    xmlOption.SetAttribute(VALUE, subitemValue != null ? subitemValue.ToString() : string.Empty);

                    optionItem.AppendChild(xmlOption);
                }
            }
        }

        /// <summary>
        /// Saves the global tab colorings to the xml
        /// </summary>
        private static void SaveListOfGlobalTabColoringToXml(CompleteOptions options, XmlDocument document,
            XmlElement xmlElement, string nodeName)
        {
            // The same layout as the alias writer, applied to each tab coloring item.
            foreach (var globalAlias in options.GlobalTabColorings)
            {
                XmlElement optionItem = document.CreateElement(nodeName);
                xmlElement.AppendChild(optionItem);

                foreach (PropertyInfo subitem in globalAlias.GetType().GetProperties())
                {
                    object subitemValue = subitem.GetValue(globalAlias, null);

                    XmlElement xmlOption = document.CreateElement(OPTION);
                    xmlOption.SetAttribute(IDENTIFICATION, subitem.Name);
                    xmlOption.SetAttribute(VALUE, subitemValue != null ? subitemValue.ToString() : string.Empty);

                    optionItem.AppendChild(xmlOption);
                }
            }
        }

        /// <summary>
        /// Saves the linked servers to the xml
        /// </summary>
        // ReSharper disable once InconsistentNaming
        private static void SaveListOfLinkedServersToXml(CompleteOptions options, XmlDocument document,
            XmlElement xmlElement, string nodeName)
        {
            // The same layout as the alias writer, except for the Password property below.
            foreach (var linkedServer in options.LinkedServers)
            {
                XmlElement optionItem = document.CreateElement(nodeName);
                xmlElement.AppendChild(optionItem);

                foreach (PropertyInfo subitem in linkedServer.GetType().GetProperties())
                {
                    object subitemValue = subitem.GetValue(linkedServer, null);

                    XmlElement xmlOption = document.CreateElement(OPTION);
                    xmlOption.SetAttribute(IDENTIFICATION, subitem.Name);

                    // Only the property named exactly Password is encrypted, matching the check in
                    // LoadLinkedServers. A null password is written as an empty Value, which the
                    // loader then leaves as it is.
                    if (subitem.Name == "Password")
                        xmlOption.SetAttribute(VALUE,
                            subitemValue != null ? s_encrypter.EncryptToString(subitemValue.ToString()) : string.Empty);
                    else
                        xmlOption.SetAttribute(VALUE, subitemValue != null ? subitemValue.ToString() : string.Empty);

                    optionItem.AppendChild(xmlOption);
                }
            }
        }

        /// <summary>
        /// Saves current settings to XML element
        /// </summary>
        /// <param name="document">Xml document</param>
        /// <param name="parent">Xml element</param>
        private void SaveOptionsToXml(XmlDocument document, XmlElement parent)
        {
            // Scalar settings collect under this CompleteOptions element. List elements are
            // appended to parent instead, so they end up as siblings of this element.
            XmlElement xmlNode = document.CreateElement(BASE_OPTIONS);
            parent.AppendChild(xmlNode);

            CompleteOptions options = this;

            // GetProperties without binding flags returns public instance and static properties,
            // including inherited ones, in no guaranteed order. The order of elements in the file
            // may therefore vary.
            foreach (PropertyInfo item in options.GetType().GetProperties())
            {
                // Skips the static Instance property, whose value is the singleton itself and is
                // not a setting.
                if (item.PropertyType == typeof(CompleteOptions))
                    continue;

                if (item.PropertyType == typeof(List<AliasItem>))
                {
                    // Save each alias
                    XmlElement alias = document.CreateElement(item.Name);
                    // The element takes the property's name, GlobalAliases, which is the name
                    // LoadGlobalAliases looks up.
                    parent.AppendChild(alias);
                    SaveListOfGlobalAliasesToXml(options, document, alias, GLOBAL_ALIAS);
                }
                else if (item.PropertyType == typeof(List<LinkedServerObject>))
                {
                    // Save each linked server
                    XmlElement linkedServer = document.CreateElement(item.Name);
                    // Named LinkedServers after the property, which matches the LINKED_SERVERS
                    // lookup in LoadLinkedServers.
                    parent.AppendChild(linkedServer);
                    SaveListOfLinkedServersToXml(options, document, linkedServer, LINKED_SERVER);
                }
                else if (item.PropertyType == typeof(List<TabColoringItem>))
                {
                    // Save each tab coloring
                    XmlElement tabColoring = document.CreateElement(item.Name);
                    // Named GlobalTabColorings after the property, which matches the lookup in
                    // LoadGlobalTabColorings.
                    parent.AppendChild(tabColoring);
                    SaveListOfGlobalTabColoringToXml(options, document, tabColoring, GLOBAL_TABCOLORING);
                }
                else if (item.PropertyType == typeof(List<EnvironmentItem>))
                {
                    // Save each environment
                    XmlElement tabColoring = document.CreateElement(item.Name);
                    // Named GlobalEnvironments after the property, which matches the lookup in
                    // LoadGlobalEnvironments.
                    parent.AppendChild(tabColoring);
                    SaveListOfGlobalEnvironmentsToXml(options, document, tabColoring, GLOBAL_ENVIRONMENT);
                }
                else
                {
                    // FilePath has no getter, so reading it through reflection would throw.
                    if (item.Name.Equals("FilePath"))
                        continue;

                    // Null-valued properties are left out, so after a load they keep the new
                    // object's defaults.
                    if (item.GetValue(options, null) == null)
                        continue;

                    XmlElement xmlOption = document.CreateElement(OPTION);

                    // The Id is the property name, so renaming a public property means a value
                    // already stored under the old name is no longer applied on load.
                    xmlOption.SetAttribute(IDENTIFICATION, item.Name);
                    // ToString produces the text that SetPropertyValue parses back: True or False
                    // for bools, digits for ints, and the member name for enums.
                    xmlOption.SetAttribute(VALUE, item.GetValue(options, null).ToString());

                    xmlNode.AppendChild(xmlOption);
                }
            }
        }
        #endregion

        #region Static methods
        /// <summary>
        /// Sets the property value
        /// </summary>
        /// <param name="obj">Instance</param>
        /// <param name="propertyName">Property name</param>
        /// <param name="newValue">New value</param>
        private static void SetPropertyValue(object obj, string propertyName, string newValue)
        {
            // An Id of KeywordCaseIndex, in any letter case, is applied to the KeywordCaseType
            // property instead.
            if (propertyName.Equals("KeywordCaseIndex", StringComparison.OrdinalIgnoreCase))
                propertyName = "KeywordCaseType";

            // The lookup uses the exact, case-sensitive name. An Id that matches no public
            // property is ignored without any message.
            PropertyInfo prop = obj.GetType().GetProperty(propertyName);
            if (prop != null)
            {
                // if the value can be applied directly
                if (prop.PropertyType == typeof(int))
                {
                    int value;

                    // A value that does not parse, such as abc for ExecutedQueriesMaxLines, falls
                    // through and leaves the property at its current value, which is 4000 by
                    // default.
                    if (int.TryParse(newValue, out value))
                    {
                        prop.SetValue(obj, value, null);
                        return;
                    }
                }
                else if (prop.PropertyType == typeof(bool))
                {
                    bool value;

                    // bool.TryParse ignores letter case and surrounding white space, so both True,
                    // as a save writes it, and true are accepted.
                    if (bool.TryParse(newValue, out value))
                    {
                        prop.SetValue(obj, value, null);
                        return;
                    }
                }
                else
                {
                    if (prop.PropertyType == typeof(string))
                    {
                        // Strings are applied as they are, including empty ones.
                        prop.SetValue(obj, newValue, null);
                        return;
                    }

                    // Maybe it is enumeration?
                    try
                    {
                        // Every other type is treated as an enum. Enum.Parse accepts a member name
                        // or a number string and matches names case-sensitively. A type that is
                        // not an enum, or a name the enum does not define, throws; the exception
                        // is only logged, and the property keeps its value.
                        object value = Enum.Parse(prop.PropertyType, newValue);
                        if (value != null)
                            prop.SetValue(obj, value, null);
                    }
                    catch (Exception ex)
                    {
                        CompleteLogger.Instance.Exception(ex);
                    }
                }
            }
        }
        #endregion
    }
}
