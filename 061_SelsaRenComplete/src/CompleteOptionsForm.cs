/*
 * Implements an options dialog whose tabs are switched by metro buttons, with helpers for the
 * alias grid and for SQL multipart names. ShowOptions stores the autocomplete, provider and
 * syntax-highlighter objects, hooks the form into the autocomplete module, loads the options and
 * shows the dialog modally. Only an OK result leads to SaveOptions, followed by the SetShortcuts
 * callback when shortcutsChanged is set. The alias properties share EditMode and FieldsChanged
 * state, and any setter that changes a value raises FieldsChanged. The static helpers split a
 * dotted name while keeping bracket- or double-quote-quoted parts whole, and wrap a name in
 * brackets when needed.
 */
#region Includes
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using System.Xml.Linq;
using SelsaRen.Common.Formatting.Alerts;
using SelsaRen.Complete;
using SelsaRen.Complete.Helpers.NonCallbackMethods;
using SelsaRen.Complete.Helpers.StringHelper;
using SelsaRen.Common.Formatting.Autocomplete;
using SelsaRen.Utils;
using SelsaRen.Common.Formatting.UI.Controls;
using SelsaRen.Common.Formatting.UI.Properties;
using Array = System.Array;
using SelsaRen.Complete.Helpers;
using SelsaRen.Complete.Properties;
using SelsaRen.Common.Scripting.Documentor;
using SelsaRen.Complete.Helpers.XmlCodingStandardAnalysis;
using SelsaRen.Complete.Serialization.DataSetDeserialization;
using SelsaRen.Complete.Serialization.EnvironmentColoringSerialization;
using SelsaRen.Complete.Serialization.DataTableDeserialization;
using SelsaRen.Complete.Types.EnvironmentColoring;
using SelsaRen.Complete.Types.RegisteredSnippet;
using SelsaRen.Complete.Types.SnippetHelperEngine;
using SelsaRen.Complete.Types.SqlServerObjectExtensions;
using Janus.Windows.GridEX;
using Janus.Windows.GridEX.EditControls;
using Janus.Windows.EditControls;
using SelsaRen.Utils.StringUtils;
using SelsaRen.Common.Metro;
using SelsaRen.Common.Formatting;
using SelsaRen.Common.Formatting.SyntaxHighlighting;
using SelsaRen.Complete.Types;
using Action = System.Action;
using Environment = SelsaRen.Complete.Types.EnvironmentColoring.Environment;
#endregion

namespace SelsaRen.Complete
{
    /// <summary>
    /// Form where all options are set by user.
    /// </summary>
    [CLSCompliant(false)]
    public partial class CompleteOptionsForm : MetroForm
    {
        #region Fields
        private const string ANY_SERVER = "<Server>";
        private const string ANY_DATABASE = "<Database>";
        private const string VS2010 = "VS10";
        private const string VS2012 = "VS11";
        private const string VS2013 = "VS12";
        private const string VS2015 = "VS14";

        /// <summary>
        /// Autocomplete module for the current ShowOptions or AddSnippet call, replaced on each
        /// call.
        /// </summary>
        private Autocomplete m_autocomplete;
        private IAutocompleteProvider m_autocompleteProvider;
        /// <summary>
        /// Server and database list kept for the form's lifetime; AddDatabases and ClearServers
        /// forward to it.
        /// </summary>
        private readonly ServerCollector m_servers = new ServerCollector();
        private SyntaxHighlighterTabs m_syntaxHighlighterTabs;
        /// <summary>
        /// Checked by ShowOptions after an OK result; when true the SetShortcuts callback is
        /// invoked.
        /// </summary>
        private bool shortcutsChanged;
        Dictionary<string, string> m_allShortcuts = new Dictionary<string, string>();
        private GridEXRow m_currentAliasRow;
        private string m_oldValue = String.Empty;
        /// <summary>
        /// Returned by GetFullHelpUrl, so help resolves to an empty string until it is assigned.
        /// </summary>
        private string m_help = String.Empty;
        private string m_serverAlias;
        private string m_dbAlias;
        private string m_objectAlias;
        private string m_nameAlias;
        /// <summary>
        /// Backing fields of EditMode and FieldsChanged; the alias setters set m_fieldsChanged to
        /// true.
        /// </summary>
        private bool m_editMode;
        private bool m_fieldsChanged;

        /// <summary>
        /// Both lists start with zero capacity and grow on first add; readonly fixes the list
        /// instance, not its contents.
        /// </summary>
        private readonly List<string> m_listOfSnippets = new List<string>(0);
        private readonly List<string> m_listOfAlerts = new List<string>(0);

        private List<Rule> m_rules = new List<Rule>();

        //coloring
        private string m_serverColoring;
        /// <summary>
        /// Coloring-tab state that mirrors the alias fields above: selected server, database and
        /// environment, edit and change flags, and the grid row being edited.
        /// </summary>
        private string m_databaseColoring;
        private string m_environmentColoring;
        private bool m_editModeColoring;
        private bool m_fieldsChangedColoring;
        private GridEXRow m_currentColoringRow;

        // Designer controls
        private IContainer components;
        private TablessControl tabsFormattingOptions;
        private TabPage tabGeneral;
        private TabPage tabInserts;
        private TabPage tabHints;
        private Panel panelComments;
        private TabPage tabAliases;
        private TabPage tabSchemaCache;
        private ToolTip tooltipFormattingOptions;
        private GridEX dataGridAliases;
        private DataSet dataSet1;
        private DataTable globalAliases;
        private DataColumn dataColumnServerAliases;
        private DataColumn dataColumndbAliases;
        private DataColumn dataColumnObjectAliases;
        private DataColumn dataColumnAliasAliases;
        private BindingSource bindingSourceAliases;
        private Label labelDbAliases;
        private Label labelServerAliases;
        private ContextMenuStrip contextMenuAliases;
        private ToolStripMenuItem contextMenuAliasesRemove;
        private ContextMenuStrip contextMenuTabColoring;
        private ContextMenuStrip contextMenuAlerts;
        private ToolStripMenuItem contextMenuTabColoringRemove;
        private ToolStripMenuItem contextMenuAlertsRemove;
        private ToolStripMenuItem contextMenuAlertsEdit;
        private ToolStripMenuItem contextMenuAlertsAdd;
        private DataTable cache;
        private DataColumn server;
        private DataColumn database;
        private GridEX dataGridCache;
        private BindingSource bindingSourceCache;
        private Label lblSrvSchemaCache;
        private UIComboBox cbServerCache;
        private ContextMenuStrip contextMenuCache;
        private ToolStripMenuItem contextCacheRefresh;
        private ToolStripMenuItem contextCacheUnload;
        private Button btnDefaults;
        private Button btnCancel;
        private Button btnImport;
        private Button btnExport;
        private Button btnOK;
        private DataColumn dataColumn1;
        private DataGridViewTextBoxColumn serverDataGridViewTextBoxColumn1;
        private DataGridViewTextBoxColumn databaseDataGridViewTextBoxColumn1;
        private DataGridViewTextBoxColumn objectCountDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn serverDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn dataBaseDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn objectDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn aliasDataGridViewTextBoxColumn;
        private TabPage tabSnippets;
        private GridEX dataGridSnippets;
        private DataTable snippet;
        private DataColumn dataColumnNameSnippet;
        private DataColumn dataColumnDescriptionSnippet;
        private BindingSource bindingSourceSnippets;
        private ActiproSoftware.SyntaxEditor.SyntaxEditor textBoxSnippetText;
        private DataColumn dataColumnTextSnippet;
        private DataGridViewTextBoxColumn snippetDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn descriptionDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn textDataGridViewTextBoxColumn;
        private TabPage tabShortcuts;
        private EditBox txtManageAutoRep;
        private UICheckBox chkManageAutoRep;
        private EditBox txtCodeStructure;
        private UICheckBox chkCodeStructure;
        private EditBox txtRefreshCache;
        private UICheckBox chkRefreshCache;
        private EditBox txtEnableAutoRep;
        private UICheckBox chkEnableAutoRep;
        private EditBox txtEnableAutoComplete;
        private UICheckBox chkEnableAutoComplete;
        private EditBox txtInsertSnippet;
        private UICheckBox chkInsertSnippet;
        private EditBox txtCreateSnippet;
        private UICheckBox chkCreateSnippet;
        private EditBox txtExecutedQueries;
        private UICheckBox chkExecutedQueries;
        private TabPage tabExecutedQueries;
        private TabPage tabTabNavigation;
        private Label lblAliasName;
        private Label lblObjectNameAlias;
        private ErrorProvider errorProviderEmptyFields;
        private TableLayoutPanel tblLayPnlButtons;
        private EditBox txtTabNavigation;
        private UICheckBox chkTabNavigation;
        private Panel pnlShortcuts;
        private Panel pnlExecQueries;
        private Panel pnlTabNav;
        private TableLayoutPanel tblLayPnlCommandBar;
        private AxMetroButton mbtGeneral;
        private AxMetroButton btnInserts;
        private AxMetroButton mbtHints;
        private AxMetroButton mbtAliases;
        private AxMetroButton mbtSchemaCache;
        private AxMetroButton mbtSnippets;
        private AxMetroButton mbtShortcuts;
        private AxMetroButton mbtExecutedQueries;
        private AxMetroButton mbtTabNavigation;
        private EditBox txtManageSnippets;
        private UICheckBox chkManageSnippets;
        private UICheckBox uiCheckBox1;
        private PictureBox pictureBox1;
        private Button btnResetSsmsToDefaultShortcuts;
        private EditBox txtGoToObject;
        private UICheckBox chkGoToObject;
        private EditBox txtTestMode;
        private UICheckBox chkTestMode;
        private TableLayoutPanel tlpAlias;
        private AxMetroButton btnAdd;
        private AxMetroButton btnRemove;
        private TableLayoutPanel tlpSchema;
        private AxMetroButton btnUnload;
        private AxMetroButton btnRefresh;
        private SplitContainer splSnippets;
        private TableLayoutPanel tlpSnippetsUp;
        private AxMetroButton axMetroButton5;
        private AxMetroButton axMetroButton4;
        private AxMetroButton axMetroButton3;
        private AxMetroButton axMetroButton2;
        private AxMetroButton axMetroButton1;
        private AxMetroButton btnSave;
        private AxCheckBox checkLogExecQueries;
        private AxOpenBox txtExecutedQueriesLogFolder;
        private AxLabelIntUpDown numericMaxNumOfLines;
        private AxLabelComboBox cbDefaultPeriod;
        private TableLayoutPanel tlpShortcuts;
        private AxOpenBox txtTabNavigationLogFolder;
        private AxLabelIntUpDown numericTabStoringTimeInterval;
        private AxLabelIntUpDown numericRecentTabsPeriod;
        private AxCheckBox chkRestoreWorkspaceOnStartup;
        private AxCheckBox chkRecoverSessionAfterCrash;
        private AxCheckBox chkSaveBlankQueries;
        private AxCheckBox checkEnableTabNavigation;
        private Tabs.General pgGeneral;
        private Tabs.Inserts pgInserts;
        private Tabs.Hints pgHints;
        private UIComboBox cbServerAliases;
        private UIComboBox cbDbAliases;
        private EditBox txtBoxObjectName;
        private EditBox txtBoxAliasName;
        private ContextMenuStrip contextMenuSnippets;
        private ToolStripMenuItem contextSnippetsSelectAll;
        private ToolStripMenuItem contextSnippetsCopy;
        private RadioButton axRdBtnRestoreLastSession;
        private RadioButton axRdBtnRestorePredefinedTabs;
        private TabPage tabTabColoring;
        private AxMetroButton mbtTabColoring;
        private TableLayoutPanel tlpColoringSets;
        private AxMetroButton btnSaveColoring;
        private Label labelServersColoring;
        private Label labelDatabasesColoring;
        private Label labelEnvironmentColoring;
        private GridEX dataGridColoring;
        private AxMetroButton btnAddColoring;
        private AxMetroButton btnDeleteColoring;
        private UIComboBox cbServersColoring;
        private UIComboBox cbDatabasesColoring;
        private UIComboBox cbEnvironmentColoring;
        private DataTable globalColoring;
        private DataColumn dataColumnServerColoring;
        private DataColumn dataColumnDatabaseColoring;
        private DataColumn dataColumnEnvironmentColoring;
        private DataColumn dataColumnColorColoring;
        private DataTable globalEnvironments;
        private DataColumn dataColumnEnvironmentName;
        private DataColumn dataColumnColor;
        private BindingSource bindingSourceColoring;
        private UICheckBox chkSearchResultsGrid;
        private EditBox txtSearchResultsGrid;
        private AxMetroButton btnEditEnvironmentColoring;
        private TabPage tabAlert;
        private TableLayoutPanel tlpAlertsUp;
        private AxMetroButton btnAlertsDelete;
        private AxMetroButton btnAlertsEdit;
        private GridEX dataGridAlerts;
        private AxMetroButton btnAlertsNew;
        private AxMetroButton btnAlertsExport;
        private AxMetroButton btnAlertsImport;
        private DataTable alert;
        private DataColumn dataColumnNameAlert;
        private DataColumn dataColumnDescriptionAlert;
        private BindingSource bindingSourceAlerts;
        private DataColumn dataColumn2;
        private AxMetroButton mbtCrud;
        private TabPage tabSelect;
        private Tabs.Crud pgSelect;
        private Tabs.Crud pgInsert;
        private Tabs.Crud pgUpdate;
        private Tabs.Crud pgDelete;
        private TabPage tabInsert;
        private TabPage tabUpdate;
        private TabPage tabDelete;
        private TableLayoutPanel tlpCrud;
        private AxMetroButton mbtSelect;
        private AxMetroButton mbtInsert;
        private AxMetroButton mbtUpdate;
        private AxMetroButton mbtDelete;
        private AxMetroButton mbtAlerts;
        private Label lblLineCount;
        private Label lblLine;
        private Label lblLinesCount;
        private Label lblLines;
        private TableLayoutPanel tableLayoutPanel1;
        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        public CompleteOptionsForm()
        {
            // Must run first, because it creates dataGridAlerts; the alerts sort setting that
            // follows picks the column by index 2, so reordering that grid's columns changes which
            // column loses sorting.
            InitializeComponent();

            //Column of the alerts grid shouldn't be sortable
            dataGridAlerts.RootTable.Columns[2].AllowSort = false;

        }

        /// <summary>
        /// Walks every value of the GridEXBuiltInText enum and strips periods from the grid's text
        /// for it. A null grid is ignored, and any exception is logged rather than rethrown, so a
        /// failure partway leaves the earlier texts already changed.
        /// </summary>
        private void RemoveDotFromJanusGridBuiltInText(GridEX grid)
        {
            try
            {
                if (grid != null)
                {
                    foreach (GridEXBuiltInText text in Enum.GetValues(typeof(GridEXBuiltInText)))
                    {
                        // Replace removes every period, not only a trailing one; for example, a
                        // text such as "No items. Try again." becomes "No items Try again".
                        grid.BuiltInTexts[text] = grid.BuiltInTexts[text].Replace(".", "");
                    }
                }
            }
            catch (Exception ex)
            {
                AddinLogger.Instance.Exception(ex);
            }
        }

        /// <summary>
        /// Hides the images on the tab-switching metro buttons, groups the dependent settings under
        /// the tab-navigation and query-logging checkboxes, and wires the folder-picker buttons.
        /// Each call subscribes the Click handlers again, so calling it twice would run each
        /// handler twice per click.
        /// </summary>
        private void SetupGui()
        {
            //Remove metro button image
            mbtAliases.ShowImage = false;
            mbtExecutedQueries.ShowImage = false;
            mbtGeneral.ShowImage = false;
            mbtHints.ShowImage = false;
            mbtCrud.ShowImage = false;
            mbtSchemaCache.ShowImage = false;
            mbtShortcuts.ShowImage = false;
            mbtSnippets.ShowImage = false;
            mbtTabNavigation.ShowImage = false;
            mbtTabColoring.ShowImage = false;
            btnInserts.ShowImage = false;
            mbtAlerts.ShowImage = false;

            //add child controls for axControls that are parent in tree with child controls
            checkEnableTabNavigation.AddChildren(new List<AxControl>()
                                                   {
                                                       txtTabNavigationLogFolder, 
                                                       numericTabStoringTimeInterval, 
                                                       numericRecentTabsPeriod, 
                                                       chkSaveBlankQueries, 
                                                       chkRecoverSessionAfterCrash, 
                                                       chkRestoreWorkspaceOnStartup
                                                   });
            checkLogExecQueries.AddChildren(new List<AxControl>()
                                                   {
                                                       txtExecutedQueriesLogFolder, 
                                                       numericMaxNumOfLines, 
                                                       cbDefaultPeriod
                                                   });
            txtTabNavigationLogFolder.OpenButton.Click += ChooseTabNavigationLogFolder;
            txtExecutedQueriesLogFolder.OpenButton.Click += ChooseExecutedQueriesLogFolder;
        }

        /// <summary>
        /// Supplies the help address to the MetroForm base class; it is whatever m_help holds at
        /// the time, empty by default.
        /// </summary>
        protected override String GetFullHelpUrl()
        {
            return m_help;
        }

        /// <summary>
        /// Sets choosen shortcuts
        /// </summary>
        public Action SetShortcuts { get; set; }

        /// <summary>
        /// Check if a shourtcut is availible or not
        /// </summary>
        public Func<string, bool> IsShortcutAvilable { get; set; }

        /// <summary>
        /// Gets and sets last used file name when importing options
        /// </summary>
        private static string LastUsedFileName
        {
            // Computed lazily: while the stored name is null or empty, the getter builds a default
            // under the documents folder. Assigning null or an empty string makes the next read
            // rebuild that default.
            get
            {
                if (string.IsNullOrEmpty(s_lastUsedFileName))
                {
                    // Creates the documents folder if it is absent, so the default path points to
                    // a folder that exists.
                    if (!Directory.Exists(FileHelper.DocumentsFolder))
                    {
                        Directory.CreateDirectory(FileHelper.DocumentsFolder);
                    }

                    // If the folder still does not exist after the create attempt, the bare file
                    // name is used, which resolves against the process's current directory.
                    s_lastUsedFileName = Directory.Exists(FileHelper.DocumentsFolder)
                                     ? Path.Combine(FileHelper.DocumentsFolder, @"SelsaRen Complete options.xml")
                                     : @"SelsaRen Complete options.xml";
                }

                return s_lastUsedFileName;
            }

            set
            {
                s_lastUsedFileName = value;
            }
        }

        #region Alias properties
        /// <summary>
        /// Reads never return null. The setter compares with the raw field, so assigning "" while
        /// the field is null still counts as a change and sets FieldsChanged, even though the
        /// getter returned "" before and after; assigning the same string again does not.
        /// </summary>
        private string ServerAlias
        {
            get { return m_serverAlias ?? ""; }
            set
            {
                if (m_serverAlias != value)
                {
                    m_serverAlias = value; FieldsChanged = true;
                }
            }
        }
        /// <summary>
        /// Same pattern as ServerAlias: null reads as "", and only a differing assignment sets
        /// FieldsChanged.
        /// </summary>
        private string DbAlias
        {
            get { return m_dbAlias ?? ""; }
            set
            {
                if (m_dbAlias != value)
                {
                    m_dbAlias = value; FieldsChanged = true;
                }
            }
        }
        /// <summary>
        /// Same pattern as ServerAlias, for the object name entered in the alias editor.
        /// </summary>
        private string ObjectAlias
        {
            get { return m_objectAlias ?? ""; }
            set
            {
                if (m_objectAlias != value)
                {
                    m_objectAlias = value; FieldsChanged = true;
                }
            }
        }
        /// <summary>
        /// Same pattern as ServerAlias, for the alias text itself.
        /// </summary>
        private string NameAlias
        {
            get { return m_nameAlias ?? ""; }
            set
            {
                if (m_nameAlias != value)
                {
                    m_nameAlias = value; FieldsChanged = true;
                }
            }
        }
        /// <summary>
        /// Plain wrapper over m_editMode with no side effects.
        /// </summary>
        private bool EditMode
        {
            get
            {
                return m_editMode;
            }
            set
            {
                m_editMode = value;
            }
        }
        /// <summary>
        /// Alias setters only ever set this to true; clearing it is left to the code that consumes
        /// the change.
        /// </summary>
        private bool FieldsChanged
        {
            get
            {
                return m_fieldsChanged;
            }
            set
            {
                m_fieldsChanged = value;
            }
        }
        #endregion


        #region Public interface
        /// <summary>
        /// Adds a list of databases under given server.
        /// </summary>
        /// <param name="serverName">Server under which databases share their name.</param>
        /// <param name="databases">List of databases.</param>
        /// <param name="refresh"></param>
        public void AddDatabases(string serverName, IEnumerable<string> databases, bool refresh)
        {
            // Forwards to the shared ServerCollector; the refresh flag is passed through
            // unchanged.
            m_servers.AddDatabases(serverName, databases, refresh);
        }

        public void ClearServers()
        {
            // Empties the shared server collection that AddDatabases fills.
            m_servers.Clear();
        }

        /// <summary>
        /// Show this options dialog.
        /// </summary>
        /// <param name="autoComplete">Autocomplete modul.</param>
        /// <param name="autocompleteProvider">Switching autocomplete modul.</param>
        /// <param name="syntaxHighlighterTabs">SyntaxHighlighterTabs object</param>
        [CLSCompliant(false)]
        public void ShowOptions(Autocomplete autoComplete, IAutocompleteProvider autocompleteProvider, SyntaxHighlighterTabs syntaxHighlighterTabs, bool showManageSnippetsTab = false)
        {
            // All three references are stored before the null check, so a null autoComplete still
            // replaces the provider and highlighter fields, and the method then returns without
            // showing anything.
            m_autocomplete = autoComplete;
            m_syntaxHighlighterTabs = syntaxHighlighterTabs;
            m_autocompleteProvider = autocompleteProvider;
            if (m_autocomplete == null)
                return;
            // The form's ProcessLoadedDatabase is attached to the autocomplete module before the
            // options are loaded and the dialog is shown.
            m_autocomplete.ProcessLoadedDatabase = ProcessLoadedDatabase;
            LoadOptions();

            // The snippet tab is selected before ShowDialog, because ShowDialog blocks until the
            // dialog closes.
            if (showManageSnippetsTab)
            {
                ShowManageSnippetsTab();
            }

            // Any result other than OK discards the edits: neither SaveOptions nor the shortcut
            // callback runs.
            if (ShowDialog() != DialogResult.OK)
                return;

            SaveOptions();

            // SetShortcuts must be assigned by the caller before this point, since it is invoked
            // without a null check whenever shortcuts changed.
            if (shortcutsChanged)
            {
                SetShortcuts();
            }
        }

        /// <summary>
        /// Opens the snippet editor pre-filled with the query text, using
        /// ExistsSnippetFromSelection as its existence check, and adds the snippet only on OK.
        /// SaveSnippets runs whatever the dialog result is. The passed module also becomes the
        /// form's current m_autocomplete.
        /// </summary>
        public void AddSnippet(Autocomplete autoComplete, string textFromQuery)
        {
            m_autocomplete = autoComplete;
            EditSnippetForm editSnippetForm = new EditSnippetForm(ExistsSnippetFromSelection);
            editSnippetForm.SetEditorSnippetsText(textFromQuery);
            if (editSnippetForm.ShowDialog(this) == DialogResult.OK)
            {
                AddSnippet(editSnippetForm.SnippetName, editSnippetForm.SnippetDescription, editSnippetForm.SnippetText);
            }
            SaveSnippets(true, null);
        }
        #endregion

        /// <summary>
        /// Selects the page by position, so the snippets page must stay at index 5 in
        /// tabsFormattingOptions; the matching metro button is highlighted and focus goes to the
        /// snippet grid.
        /// </summary>
        public void ShowManageSnippetsTab()
        {
            tabsFormattingOptions.SelectTab(5);
            mbtSnippets.IsSelected = true;
            dataGridSnippets.Focus();
        }

        /// <summary>
        /// Gives the snippet toolbar buttons axMetroButton1 to axMetroButton5 the add, edit,
        /// delete, export and import icons in that order, and gives the alert and coloring toolbars
        /// their matching icons.
        /// </summary>
        public void setIcons()
        {
            axMetroButton1.TitleImage = CommonIcons.Add_16;
            axMetroButton2.TitleImage = CommonIcons.Edit_16;
            axMetroButton3.TitleImage = CommonIcons.Delete_16;
            axMetroButton4.TitleImage = CommonIcons.Export_16;
            axMetroButton5.TitleImage = CommonIcons.Import_16;

            btnAlertsNew.TitleImage = CommonIcons.Add_16;
            btnAlertsEdit.TitleImage = CommonIcons.Edit_16;
            btnAlertsDelete.TitleImage = CommonIcons.Delete_16;
            btnAlertsExport.TitleImage = CommonIcons.Export_16;
            btnAlertsImport.TitleImage = CommonIcons.Import_16;

            btnAddColoring.TitleImage = CommonIcons.Add_16;
            btnSaveColoring.TitleImage = CommonIcons.Save_16;
            btnDeleteColoring.TitleImage = CommonIcons.Delete_16;
            btnEditEnvironmentColoring.TitleImage = CommonIcons.Edit_16;
        }

        /// <summary>
        /// Returns the topic of the first visible page in this fixed order. The shortcuts and
        /// tab-coloring pages map to the general topic. A page missing from the chain, or no
        /// visible page, yields an empty string unless a listed page is also visible.
        /// </summary>
        private string GetHelpTopicName()
        {
            if (tabGeneral != null && tabGeneral.Visible)
                return HelpUrls.TOPIC_GENERAL;
            if (tabInserts != null && tabInserts.Visible)
                return HelpUrls.TOPIC_INSERTS;
            if (tabHints != null && tabHints.Visible)
                return HelpUrls.TOPIC_HINTS;
            if (tabAliases != null && tabAliases.Visible)
                return HelpUrls.TOPIC_ALIASES;
            if (tabSchemaCache != null && tabSchemaCache.Visible)
                return HelpUrls.TOPIC_SCHEMA_CACHE;
            if (tabSnippets != null && tabSnippets.Visible)
                return HelpUrls.TOPIC_SNIPPETS;
            if (tabShortcuts != null && tabShortcuts.Visible)
                return HelpUrls.TOPIC_GENERAL;
            if (tabExecutedQueries != null && tabExecutedQueries.Visible)
                return HelpUrls.TOPIC_EXEC_QUERIES;
            if (tabTabNavigation != null && tabTabNavigation.Visible)
                return HelpUrls.TOPIC_TAB_NAVIGATION;
            if (this.tabTabColoring != null && tabTabColoring.Visible)
                return HelpUrls.TOPIC_GENERAL;

            return string.Empty;
        }

        /// <summary>
        /// Requires a current row and a grid bound through a BindingSource whose DataMember names a
        /// table in dataSet1; otherwise it returns without doing anything.
        /// </summary>
        private void RemoveRowInTable(GridEX grid)
        {
       
            if (grid.CurrentRow == null) return;
            DataRowView view = grid.CurrentRow.DataRow as DataRowView;
            BindingSource source = grid.DataSource as BindingSource;
            if (source == null) return;

            if (view != null)
            {
                // Rows.Remove takes the row out of the table entirely rather than marking it
                // deleted, so the table keeps no record of its removal.
                dataSet1.Tables[source.DataMember].Rows.Remove(view.Row);           
            }
        }

        /// <summary>
        /// Splits on every dot, then rejoins pieces that belong to one quoted part; quotes are
        /// kept, not removed. Example: "[dbo].[my.table]" splits into "[dbo]", "[my", "table]".
        /// "[dbo]" opens and closes with brackets and is added whole. "[my" opens without closing,
        /// so collection starts, and "table]" closes it, giving "[dbo]" and "[my.table]". A null
        /// input throws at Split.
        /// </summary>
        private static List<string> SplitNameString(string nameString)
        {
            var result = new List<string>(5);
            var nameParts = nameString.Split('.');

            var currentQuotedName = string.Empty;
            var currentQuoteType = QuoteType.None;
            foreach (var strOrig in nameParts)
            {
                // While collecting, each following piece is appended with its dot restored until
                // one ends with the closing quote of the same kind. If the input ends first, as in
                // "a.[b", the collected text is never added and the result is just "a".
                if (currentQuoteType != QuoteType.None)
                {
                    currentQuotedName += "." + strOrig;
                    if (currentQuoteType == GetEndingQuoteType(strOrig, QuoteType.None))
                    {
                        result.Add(currentQuotedName);
                        currentQuotedName = string.Empty;
                        currentQuoteType = QuoteType.None;
                    }
                }
                else
                { 
                    var beginnigQuoteType = GetBeginningQuoteType(strOrig);
                    var endingQuoteType = GetEndingQuoteType(strOrig, beginnigQuoteType);
                    // A piece that opens a quote and also closes it with the same kind, or that
                    // does not open one at all, is a complete part on its own.
                    if (beginnigQuoteType != QuoteType.None && beginnigQuoteType != endingQuoteType)
                    {
                        currentQuotedName = strOrig;
                        currentQuoteType = beginnigQuoteType;
                    }
                    else
                    {
                        result.Add(strOrig);
                    }
                }
            }                       
            return result;
        }

        /// <summary>
        /// Looks only at the first character: '[' or '"' opens a quoted part, anything else or an
        /// empty string gives None.
        /// </summary>
        private static QuoteType GetBeginningQuoteType(string str)
        {
            if (str.Length > 0)
            {
                var firstChar = str[0];
                if (firstChar == '[')
                {
                    return QuoteType.SquareBracket;
                }
                if (firstChar == '"')
                {
                    return QuoteType.DoubleQuote;
                }
            }
            return QuoteType.None;
        }

        /// <summary>
        /// For each closing character, counts the run of it at the end of the string. Doubled
        /// closers are escapes, so only an odd count means the part really ends in a closing quote.
        /// Example: "[a]]" ends in two ']' and gives None, so "[a]].b]" splits into "[a]]" and
        /// "b]", which SplitNameString rejoins as one part.
        /// </summary>
        private static QuoteType GetEndingQuoteType(string str, QuoteType beginningQuoteType)
        {
            var chars = new Dictionary<QuoteType, char>(2) { { QuoteType.SquareBracket, ']' }, { QuoteType.DoubleQuote, '"' } };

            var strLength = str.Length;
            foreach (var kvp in chars)
            {
                var count = 0;
                var j = strLength - 1;
                for (; j >= 0 && str[j] == kvp.Value; j--)
                {
                    count++;
                }
                // When the whole string is made of the closing character and it opened with the
                // same quote, the first character is the opener, not a closer, so it is not
                // counted. For example, a lone '"' opening a double-quoted part counts 1-1=0 and
                // gives None, so collection starts instead of the part closing on itself.
                if (strLength > 0 && j < 0 && beginningQuoteType == kvp.Key)
                {
                    count--;
                }
                if (count%2 == 1)
                {
                    return kvp.Key;
                }
            }
            return QuoteType.None;
        }

        /// <summary>
        /// Leaves the text unchanged when IsIdentifier accepts it; otherwise it wraps the text in
        /// square brackets with ']' escaped.
        /// </summary>
        private static string EscapeStringIfNeed(string s)
        {
            if (IsIdentifier(s))
            {
                return s;
            }
            return QuoteString(s, QuoteType.SquareBracket);
        }

        /// <summary>
        /// Null or empty input is returned as given. SquareBracket doubles each ']' inside, so
        /// "a]b" becomes "[a]]b]". DoubleQuote doubles each '"'. Any other quote type leaves the
        /// text unchanged. InvariantCulture keeps the formatting independent of the user's locale.
        /// </summary>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        private static string QuoteString(string s, QuoteType quoteType)
        {
            if (!string.IsNullOrEmpty(s))
            {
                switch (quoteType)
                {
                    case QuoteType.SquareBracket:
                        s = string.Format(CultureInfo.InvariantCulture, "[{0}]", s.Replace("]", "]]"));
                        break;
                    case QuoteType.DoubleQuote:
                        s = string.Format(CultureInfo.InvariantCulture, "\"{0}\"", s.Replace("\"", "\"\""));
                        break;
                }
            }
            return s;
        }

    }
}
