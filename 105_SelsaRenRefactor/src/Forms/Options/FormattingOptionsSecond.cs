#region

using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Janus.Windows.EditControls;
using Janus.Windows.UI;
using Janus.Windows.UI.CommandBars;
using SelsaRen.Common.Formatting.Formatting;
using SelsaRen.Common.Formatting.Formatting.Obfuscation;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.UI.Properties;
using SelsaRen.Common.MergeDiff.Helpers;
using SelsaRen.Common.Metro;
using SelsaRen.Common.UI;
using SelsaRen.Refactor.Classes.LogManager;
using SelsaRen.Refactor.Forms.AddinMessages;
using SelsaRen.Refactor.Options;
using SelsaRen.Refactor.Properties;
#endregion

namespace SelsaRen.Refactor.Forms.Options
{
    /// <summary>
    /// Second formatting options form which uses new metro UI
    /// </summary>
    public class FormattingOptionsSecond : MetroForm
    {
        #region Fields

        /// <summary>
        /// Used when no export or import file has been chosen yet. LastUsedFileName joins it to the
        /// documents folder, and the Save dialog proposes it as the default file name.
        /// </summary>
        public const string default_options_file_name = "FormattingSettings.xml";        
        private static FormattingOptionsSecond s_optionsForm;
        private static object s_lockObj = new object();
        /// <summary>
        /// Static, so the chosen file stays in memory for as long as the process runs, across
        /// openings of the dialog. Empty means LastUsedFileName still has to build its default.
        /// </summary>
        private static string s_lastUsedFileName = string.Empty;
        /// <summary>
        /// Set by SetResetProfile on the first settings change after a profile is selected. Cleared
        /// on selection, on a successful Reset and on closing. While it is set, OnSettingsChanged
        /// does not take a new snapshot, and BtnDefaultsClick is allowed to restore one.
        /// </summary>
        private bool m_isProfileChanged;        
        /// <summary>
        /// Holds the settings behind the last preview, so RefreshPreviewPanel can skip the
        /// formatting when nothing has changed.
        /// </summary>
        private FormattingOptions m_lastUsedFopForRefresh;

        #endregion

        #region Properties

        /// <summary>
        /// Gets a singleton instance to this form.
        /// </summary>
        public static FormattingOptionsSecond Instance
        {
            get
            {
                // Double-checked locking: the outer test avoids taking the lock once the form
                // exists, and the inner test stops a second form being built if two callers get
                // past the outer test together.
                if (s_optionsForm == null)
                {
                    lock (s_lockObj)
                    {
                        if (s_optionsForm == null)
                        {
                            s_optionsForm = new FormattingOptionsSecond();
                        }
                    }
                }

                return s_optionsForm;
            }
        }

        /// <summary>
        /// Set only by Init. FormattingOptionsSecondShown polls this flag and does not return until
        /// it is true.
        /// </summary>
        public bool Initialized { get; set; }

        #endregion

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        public void Init()
        {
            Initialized = true;
        }

        /// <summary>
        ///  All the profiles that the user has.
        /// </summary>
        public FormattingOptionsCollection Collection = new FormattingOptionsCollection();        

        #region Private members

        public enum EditMode
        {
            New,
            Copy,
            Edit
        }

        private enum QueryType
        {
            Embedded,
            UserDefined
        };

        /// <summary>
        /// Filled in the Load handler with the entries of Collection and emptied on closing.
        /// SetResetProfile searches it by profile name to find the settings to restore.
        /// </summary>
        private FormattingOptionsCollection m_resetCollection = new FormattingOptionsCollection();
        /// <summary>
        /// Receives the snapshot taken by SetResetProfile. BtnDefaultsClick copies it back into the
        /// current profile.
        /// </summary>
        private FormattingOptions m_resetFormattingOptions = new FormattingOptions();
        private FormattingOptions m_formattingOptions = new FormattingOptions();
        private ObfuscationOptions m_obfuscationOptions = new ObfuscationOptions();
        /// <summary>
        /// True until the first Load. While it is true, the initial page settings have not been put
        /// in the history, and EdtExampleTextChanged ignores every text change.
        /// </summary>
        private bool m_firstLoad = true;
        /// <summary>
        /// BtnOkClick sets this to false when profile names clash. The closing handler then cancels
        /// exactly one close and sets it back to true.
        /// </summary>
        private bool m_closeFlag = true;
        /// <summary>
        /// Text from SetUserExampleSource. A null value means there is no query text, so
        /// PreviewUserCode and SourceTypeChanged refuse to switch the preview to it. The initial
        /// empty string counts as available text.
        /// </summary>
        private string m_customPreviewCode = string.Empty;
        private string m_help = string.Empty;
        private readonly Color m_highlightningColor = Color.FromArgb(230, 176, 165);
        /// <summary>
        /// One entry per preview refresh that actually formats. ShowDifferences compares the
        /// preview against the entry before the newest one.
        /// </summary>
        private readonly List<FormattingOptions> m_formatOptionsProfile2History = new List<FormattingOptions>();
        /// <summary>
        /// Cleared just before code writes to the preview, so EdtExampleTextChanged can tell its
        /// own updates from typing by the user.
        /// </summary>
        private bool m_isManualChange = true;
        /// <summary>
        /// True while the preview shows the user's SQL (m_customPreviewCode) instead of the example
        /// for the current tab.
        /// </summary>
        private bool m_isCustomCodeSelected;
        private bool m_isObfuscationTabVisible;
        private bool m_firstTabChangeSignal;

        #endregion

        #region Constructor

        public FormattingOptionsSecond()
        {
            // Shows the wait cursor while the many designer controls are built.
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;

            InitializeComponent();

            Icon = Properties.Resources.Icon;

            // The shortcut page's load handler is called directly here, with null sender and
            // arguments, so its data is ready before the form loads.
            pgShortcutOptions.OnLoad(null, null);

            // The icon is shown only when CallerId is RefactorCallerId.UI.
            ShowIcon = Helper.CallerId == RefactorCallerId.UI;

            m_help = Properties.HelpLinks.HELP_FORMATTING2_GENERAL;

            // The dialog edits the profile collection held by ApplicationOptions. BtnOkClick later
            // writes Collection back to the same property.
            Collection = ApplicationOptions.Instance.Public.FormatColl;           
        }

        #endregion

        /// <summary>
        /// Returns m_help. That starts as the formatting help value from the constructor and is
        /// replaced by the help-request and tab-change handlers.
        /// </summary>
        protected override string GetFullHelpUrl()
        {
            return m_help;
        }
        
        #region Properties

        /// <summary>
        /// Gets the shortcut options.
        /// </summary>
        /// <value>
        /// The shortcut options.
        /// </value>
        public Controls.Options.ShortcutOptionsControl ShortcutOptions
        {
            get { return pgShortcutOptions; }
        }

        /// <summary>
        /// Get the formatting options.
        /// </summary>
        /// <value>
        /// The formatting options.
        /// </value>
        public FormattingOptions FormattingOptions
        {
            get { return m_formattingOptions; }
            set { m_formattingOptions = value; }
        }


        public static string LastUsedFileName
        {
            get
            {
                if (!string.IsNullOrEmpty(s_lastUsedFileName))
                {
                    return s_lastUsedFileName;
                }

                // Creates the documents folder if it is missing, so the default path points to a
                // folder that exists.
                if (!Directory.Exists(Helper.DocumentsFolder))
                {
                    Directory.CreateDirectory(Helper.DocumentsFolder);
                }

                // If the folder still does not exist, the bare file name is used, which resolves
                // against the current working directory.
                if (Directory.Exists(Helper.DocumentsFolder))
                {
                    s_lastUsedFileName = Path.Combine(Helper.DocumentsFolder, default_options_file_name);
                }
                else
                {
                    s_lastUsedFileName = default_options_file_name;
                }

                return s_lastUsedFileName;
            }
            set
            {
                s_lastUsedFileName = value;
            }
        }

        #endregion

        #region Public methods
        
        /// <summary>
        /// Stores the SQL that the preview uses when the user switches to their own code. Passing
        /// null disables that switch.
        /// </summary>
        public void SetUserExampleSource(string sqlSource)
        {
            m_customPreviewCode = sqlSource;
        }
        
        /// <summary>
        /// Copies the profile names into an array and reports whether any name occurs more than
        /// once. The test is exact and case-sensitive, so "Team" and "team" do not count as
        /// duplicates.
        /// </summary>
        public bool ContainsDuplicates()
        {
            var list = new string[Collection.Count];
            for (int i = 0; i < Collection.Count; i++)
            {
                list[i] = Collection[i].Name;
            }

            // GroupBy collects equal names, for example ["A","B","A"] gives groups A(2) and B(1);
            // one group larger than one is enough to return true.
            return list.GroupBy(s => s).Where(g => g.Count() > 1).Select(g => g.Key).Count() > 0;
        }
        #endregion

        protected override void OnClosed(System.EventArgs e)
        {
            base.OnClosed(e);
        }

        /// <summary>
        /// Returns a link to the help page link.
        /// </summary>
        /// <returns></returns>
        private string InvokeHelp()
        {
            return @"https://docs.example/category/sql-formatting/";
        }

        #region Toolbar methods

        /// <summary>
        /// Loads the options to the fromatting options form...
        /// These will be displayed to the user when he open the options window.
        /// </summary>
        /// <param name="fo">the options to be loaded</param>
        private void LoadFormattingOptions(FormattingOptions fo)
        {
            RefactorLogger.Instance.Info("Options: Loading General.");
            pgGeneral.FetchProfile(fo);

            RefactorLogger.Instance.Info("Options: Loading Capitalization.");
            pgCapitalization.FetchProfile(fo);

            RefactorLogger.Instance.Info("Options: Loading Comments.");
            pgComments.FetchProfile(fo);

            RefactorLogger.Instance.Info("Options: Loading Statements.");
            pgStatements.FetchProfile(fo);

            RefactorLogger.Instance.Info("Options: Loading ListTables.");
            pgTables.FetchProfile(fo);

            RefactorLogger.Instance.Info("Options: Loading ListColumns.");
            pgColumns.FetchProfile(fo);

            RefactorLogger.Instance.Info("Options: Loading ListValues.");
            pgValues.FetchProfile(fo);

            RefactorLogger.Instance.Info("Options: Loading ListWHEREINvalues.");
            pgWhereInValues.FetchProfile(fo);

            RefactorLogger.Instance.Info("Options: Loading ListAssignments.");
            pgAssignments.FetchProfile(fo);

            RefactorLogger.Instance.Info("Options: Loading ListVariables.");
            pgVariables.FetchProfile(fo);

            RefactorLogger.Instance.Info("Options: Loading ListParameters.");
            pgParameters.FetchProfile(fo);

            RefactorLogger.Instance.Info("Options: Loading ExpressionsArithmetic.");
            pgArithmetic.FetchProfile(fo);

            RefactorLogger.Instance.Info("Options: Loading ExpressionsComparison.");
            pgComparison.FetchProfile(fo);

            RefactorLogger.Instance.Info("Options: Loading ExpressionsLogical.");
            pgLogical.FetchProfile(fo);

            RefactorLogger.Instance.Info("Options: Loading Joins.");
            pgJoins.FetchProfile(fo);

            RefactorLogger.Instance.Info("Options: Loading FlowControl.");
            pgFlowControls.FetchProfile(fo);            
        }

        /// <summary>
        /// Gets all the settings from this form to a formatting option.
        /// </summary>
        /// <param name="formatOptions">The format options.</param>
        private void GetAllSettings(FormattingOptions formatOptions)
        {
            // Clears the target before the pages write to it, so no value from its earlier state
            // can remain.
            formatOptions.Clear();
            
            SaveFormattingOptions(formatOptions);
        }

        /// <summary>
        /// Stores the settings chosen on this form into the given formatting options.
        /// </summary>
        /// <param name="fo">The FO to be filled.</param>
        private void SaveFormattingOptions(FormattingOptions fo)
        {
            // Each page gets the local variable by ref. If fo is null, no page is asked to store
            // anything.
            FormattingOptions forms = fo;
            if (forms != null)
            {
                pgGeneral.StoreProfile(ref forms);
                pgCapitalization.StoreProfile(ref forms);
                pgComments.StoreProfile(ref forms);
                pgStatements.StoreProfile(ref forms);
                pgTables.StoreProfile(ref forms);
                pgColumns.StoreProfile(ref forms);
                pgValues.StoreProfile(ref forms);
                pgWhereInValues.StoreProfile(ref forms);
                pgAssignments.StoreProfile(ref forms);
                pgVariables.StoreProfile(ref forms);
                pgParameters.StoreProfile(ref forms);
                pgArithmetic.StoreProfile(ref forms);
                pgComparison.StoreProfile(ref forms);
                pgLogical.StoreProfile(ref forms);
                pgJoins.StoreProfile(ref forms);
                pgFlowControls.StoreProfile(ref forms);
            }
        }
        
        /// <summary>
        /// Loads the defaults.
        /// </summary>
        private void LoadDefaults()
        {
            // Replaces Collection with a new collection holding one profile with default values,
            // and makes that profile the current one.
            Collection = new FormattingOptionsCollection();
            FormattingOptions = new FormattingOptions();
            Collection.Add(FormattingOptions);
        }

        /// <summary>
        /// Refreshes the profiles.
        /// </summary>
        private void RefreshProfiles()
        {
            // Rebuilds the combo box from Collection in the order of the collection. DisplayMember
            // makes each entry show its profile's Name.
            cmbTemplates.Items.Clear();

            foreach (FormattingOptions fop in Collection)
            {
                cmbTemplates.Items.Add(fop);
                cmbTemplates.DisplayMember = "Name";
            }

            // Selects the active profile, or the first entry if no name matches. Selecting an
            // entry is how a profile's settings reach the pages, through
            // cmbTemplatesSelectedIndexChanged, when the control raises SelectedIndexChanged.
            cmbTemplates.SelectedIndex = GetActiveProfileIndex();
        }

        /// <summary>
        /// Formats the SQL with current behaviour settings.
        /// </summary>
        /// <param name="sql">The SQL.</param>
        /// <param name="options">The options.</param>
        /// <returns></returns>
        private static string FormatSql(string sql, FormattingOptions options)
        {
            // Formats with the given options and restores the normal cursor in every case. If the
            // formatter throws, the exception is logged and the SQL comes back unchanged.
            try
            {
                System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
                return FormattingRules.FormatSql(sql, options);
            }
            catch (System.Exception e)
            {
                RefactorLogger.Instance.Exception(e);
            }
            finally
            {
                System.Windows.Forms.Cursor.Current = Cursors.Default;
            }

            return sql;
        }

        /// <summary>
        /// Gets the SQL depending on the current selected tab.
        /// </summary>
        /// <returns></returns>
        private string GetFormattingExampleQuery()
        {
            // The user's own SQL takes priority over the examples for each tab. Otherwise the
            // first visible tab, in the order below, decides which example text is used.
            if (m_isCustomCodeSelected)
            {
                return m_customPreviewCode;
            }

            if (tabGeneral.Visible)
            {
                return FormattingTooltips.EXAMPLES_GENERAL;
            }

            if (tabCapitalization.Visible)
            {
                return FormattingTooltips.EXAMPLES_CAPITALIZATION;
            }

            if (tabComments.Visible)
            {
                return FormattingTooltips.EXAMPLES_COMMENTS;
            }

            if (tabStatements.Visible)
            {
                return FormattingTooltips.EXAMPLES_STATEMENTS;
            }

            if (tabTables.Visible)
            {
                return FormattingTooltips.EXAMPLES_LISTS_TABLES;
            }

            if (tabColumns.Visible)
            {
                return FormattingTooltips.EXAMPLES_LISTS_COLUMNS;
            }

            if (tabValues.Visible)
            {
                return FormattingTooltips.EXAMPLES_LISTS_VALUES;
            }

            if (tabWhereInValues.Visible)
            {
                return FormattingTooltips.EXAMPLES_LISTS_WHERE_IN_VALUES;
            }

            if (tabAssignments.Visible)
            {
                return FormattingTooltips.EXAMPLES_LISTS_ASSIGNMENTS;
            }

            if (tabVariables.Visible)
            {
                return FormattingTooltips.EXAMPLES_LISTS_VARIABLES;
            }

            if (tabParameters.Visible)
            {
                return FormattingTooltips.EXAMPLES_LISTS_PARAMETERS;
            }

            if (tabExpressions.Visible)
            {
                return FormattingTooltips.EXAMPLES_EXPRESSIONS;
            }

            if (tabJoins.Visible)
            {
                return FormattingTooltips.EXAMPLES_JOINS;
            }

            if (tabFlowControl.Visible)
            {
                return FormattingTooltips.EXAMPLES_FLOW_CONTROL;
            }

            if (tabObfuscation.Visible)
            {
                return FormattingTooltips.EXAMPLES_GENERAL;
            }

            // Reached when no tab in the list is visible, for example on the Shortcuts tab, so the
            // preview gets empty text.
            return string.Empty;
        }

        /// <summary>
        /// Check whether current formatting profile is builtIn or user defined profile
        /// </summary>
        /// <returns></returns>
        private bool IsBuiltInProfile()
        {
            // Compares the selected profile's name, with case, against the four built-in names.
            // BtnStripDeleteClick uses the same list to refuse deletion.
            if (((FormattingOptions)cmbTemplates.SelectedItem.DataRow).Name == "SelsaRen" ||
                ((FormattingOptions)cmbTemplates.SelectedItem.DataRow).Name == "Compact" ||
                ((FormattingOptions)cmbTemplates.SelectedItem.DataRow).Name == "Extended" ||
                ((FormattingOptions)cmbTemplates.SelectedItem.DataRow).Name == "MSDN SQL BOL")
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Called when settings changed and then refresh the example preview panel.
        /// </summary>
        private void OnSettingsChanged(object sender, System.EventArgs e)
        {
            //if builtInTemplate is loaded, and the user if trying to change the settings without
            //choosing the userDefinedMode or duplicating ProfileUser, show the message warning the user
            if (IsBuiltInProfile() && 
                (tabsFormattingOptions.SelectedTab != tabsFormattingOptions.TabPages["tabObfuscation"]) &&
                (tabsFormattingOptions.SelectedTab != tabsFormattingOptions.TabPages["tabShortcuts"]))
            {
                //show the warning and reset the default options
                AddinMessage.Instance.Info(StringUtility.Format(GuiStrings.guiFormattingBuiltInProfileEditInfo, cmbTemplates.Text));
                ResetDefaults();
            }
            else
            {
                //this is a fix to change the profile settings to ** changes ** in case that you change the settings
                //of the built-in-profile and then go back with the profile selection back to selected profile
                //in that case the reset NEEDS to be reseted
                if (m_isProfileChanged == false)
                {
                    // Only the first change after a profile is selected takes the reset snapshot,
                    // so later changes cannot overwrite the state to return to.
                    SetResetProfile();
                }
                
                RefreshPreviewPanel();
            }
        }

        private void SetResetProfile()
        {
            // Matches the selected entry's text against the reset list, ignoring case. If several
            // profiles match, the last one is kept; if none matches, the earlier snapshot stays in
            // place.
            foreach (FormattingOptions formattingOptions in m_resetCollection)
            {
                if (string.Equals(cmbTemplates.SelectedItem.Text, formattingOptions.Name, System.StringComparison.OrdinalIgnoreCase))
                {
                    m_resetFormattingOptions.CopySettings(formattingOptions);
                }
            }

            m_isProfileChanged = true;
        }

        /// <summary>
        /// Refreshes the panel, displaying the formatted SQL code
        /// </summary>
        /// <param name="forceRefresh">if set to <c>true</c> [force refresh].</param>
        private void RefreshPreviewPanel(bool forceRefresh = false, bool isTypeChange = false)
        {
            //if the obfuscation options is selected use the obfuscation options attrs to obfuscate and no the formatter
            if (pgObfuscation.Visible || m_isObfuscationTabVisible)
            {
                RefreshObfuscationPreview();
                return;
            }

            // Builds a fresh options object from the pages. If it equals the last one shown and no
            // refresh is forced, the method returns without formatting.
            var tmp = new FormattingOptions();
            GetAllSettings(tmp);

            //check the old and the new options
            if (m_lastUsedFopForRefresh != null && m_lastUsedFopForRefresh.Equals(tmp) && forceRefresh == false)
            {
                return;
            }

            // Makes EdtExampleTextChanged treat the ShowText call below as the program's own
            // change.
            m_isManualChange = false;

            // Uses the profile's spaces-per-tab value for both indent and tab width, so the
            // preview indents the way the formatter would.
            edtExample.IndentWidth = tmp.GeneralSpaceCountInTab;
            edtExample.TabSize = tmp.GeneralSpaceCountInTab;
            
            edtExample.ShowText(FormatSql(GetFormattingExampleQuery(), tmp));                       

            // When only the preview source has changed (a tab switch or built-in versus own SQL),
            // the settings are not added to the history and not stored as last used, so the
            // change-highlighting baseline stays the same.
            if (isTypeChange)
            {
                ShowDifferences();
                return;
            }

            // The entry is added before ShowDifferences, so the method compares against the entry
            // before this one.
            m_formatOptionsProfile2History.Add(tmp);

            ShowDifferences();

            m_lastUsedFopForRefresh = tmp;
        }

        /// <summary>
        /// Refresh preview panel according to current settings
        /// </summary>
        private void RefreshObfuscationPreview()
        {
            var tmp = new ObfuscationOptions();
            pgObfuscation.StoreProfile(ref tmp);

            m_isManualChange = false;

            edtExample.ShowText(Obfuscator.Obfuscate(GetFormattingExampleQuery(), tmp));
        }

        /// <summary>
        /// Sets the buttons icons.
        /// </summary>
        private void SetIcons()
        {
            btnNew.TitleImage = CommonIcons.Add_16;
            btnDelete.TitleImage = CommonIcons.Delete_16;
            btnCopy.TitleImage = CommonIcons.Copy_16;
            btnEdit.TitleImage = CommonIcons.Edit_16;
            btnSetAsActive.TitleImage = CommonIcons.Check_16;
            btnPreviewUserCode.TitleImage = CommonIcons.Namespace_16;
        }
        #endregion

        /// <summary>
        /// Updates the profile.
        /// </summary>
        private void UpdateProfile()
        {
            // Looks for the entry that is the same object as m_formattingOptions (reference
            // equality) and stores it back at that position.
            for (int i = 0; i < Collection.Count; i++)
            {
                if (Collection[i] == m_formattingOptions)
                {
                    Collection[i] = m_formattingOptions;
                    return;
                }
            }
        }

        /// <summary>
        /// Deletes the profile.
        /// </summary>
        /// <param name="profile">The profile.</param>
        private void DeleteProfile(FormattingOptions profile)
        {
            // Compares by reference. Returning right after Remove means the loop never goes on
            // over the changed collection.
            foreach (FormattingOptions formattingOptions in Collection)
            {
                if (formattingOptions == profile)
                {
                    Collection.Remove(profile);
                    return;
                }
            }
        }

        /// <summary>
        /// Invokes when "Copy" button is clicked.
        /// Copies sql formatting options from current profile to new profile
        /// with name <paramref name="newProfileName"/>.
        /// </summary>
        /// <param name="newProfileName">Name of a new profile.</param>
        /// <param name="newProfileDescription">A new profile description</param>
        /// <param name="newProfileAuthor">A new profile author</param>
        private void Copy(string newProfileName, string newProfileDescription, string newProfileAuthor)
        {
            try
            {
                // The copy takes the settings of the profile selected in the combo box, not the
                // unsaved state of the pages, and gets the name, description and author from the
                // dialog.
                FormattingOptions tmp = new FormattingOptions();
                bool isAdded = false;

                FormattingOptions currProfile = (FormattingOptions)cmbTemplates.SelectedItem.DataRow;

                if (currProfile != null)
                {
                    //Copy settings
                    tmp.CopySettings(currProfile);
                    tmp.Name = newProfileName;
                    tmp.Description = newProfileDescription;
                    tmp.Author = newProfileAuthor;

                    //we add new profile
                    Collection.Add(tmp);
                    isAdded = true;
                }

                //if profile was added, we refresh list and display new profile to use
                if (isAdded)
                {
                    // Rebuilds the combo box and then tries to select the new copy.
                    RefreshProfiles();
                    //go to added one.
                    if (tmp != null)
                    {
                        cmbTemplates.SelectedValue = tmp;
                        cmbTemplates.Select();
                    }
                }
            }
            catch
            {
                //do nothing...
            }
        }

        /// <summary>
        /// Deassigns all common events.
        /// Deassigns a SettingsChanged event handler for each setting object.
        /// </summary>
        private void DeAssignCommonEvents()
        {
            try
            {
                pgGeneral.SettingsChanged -= OnSettingsChanged;
                pgCapitalization.SettingsChanged -= OnSettingsChanged;
                pgComments.SettingsChanged -= OnSettingsChanged;
                pgStatements.SettingsChanged -= OnSettingsChanged;
                pgTables.SettingsChanged -= OnSettingsChanged;
                pgColumns.SettingsChanged -= OnSettingsChanged;
                pgValues.SettingsChanged -= OnSettingsChanged;
                pgWhereInValues.SettingsChanged -= OnSettingsChanged;
                pgAssignments.SettingsChanged -= OnSettingsChanged;
                pgVariables.SettingsChanged -= OnSettingsChanged;
                pgParameters.SettingsChanged -= OnSettingsChanged;
                pgArithmetic.SettingsChanged -= OnSettingsChanged;
                pgComparison.SettingsChanged -= OnSettingsChanged;
                pgLogical.SettingsChanged -= OnSettingsChanged;
                pgJoins.SettingsChanged -= OnSettingsChanged;
                pgFlowControls.SettingsChanged -= OnSettingsChanged;

                pgObfuscation.SettingsChanged -= OnSettingsChanged;
            }
            catch (System.Exception ex)
            {
                RefactorLogger.Instance.Exception(ex);
                throw;
            }
        }

        /// <summary>
        /// Assigns all common events.
        /// Assigns a SettingsChanged event handler for each setting object.
        /// </summary>
        private void AssignCommonEvents()
        {
            try
            {
                // Detaching first means that calling AssignCommonEvents repeatedly still leaves
                // one handler per page and never a double one.
                DeAssignCommonEvents();

                pgGeneral.SettingsChanged += OnSettingsChanged;
                pgCapitalization.SettingsChanged += OnSettingsChanged;
                pgComments.SettingsChanged += OnSettingsChanged;
                pgStatements.SettingsChanged += OnSettingsChanged;
                pgTables.SettingsChanged += OnSettingsChanged;
                pgColumns.SettingsChanged += OnSettingsChanged;
                pgValues.SettingsChanged += OnSettingsChanged;
                pgWhereInValues.SettingsChanged += OnSettingsChanged;
                pgAssignments.SettingsChanged += OnSettingsChanged;
                pgVariables.SettingsChanged += OnSettingsChanged;
                pgParameters.SettingsChanged += OnSettingsChanged;
                pgArithmetic.SettingsChanged += OnSettingsChanged;
                pgComparison.SettingsChanged += OnSettingsChanged;
                pgLogical.SettingsChanged += OnSettingsChanged;
                pgJoins.SettingsChanged += OnSettingsChanged;
                pgFlowControls.SettingsChanged += OnSettingsChanged;

                pgObfuscation.SettingsChanged += OnSettingsChanged;
            }
            catch (System.Exception ex)
            {
                RefactorLogger.Instance.Exception(ex);
                throw;
            }
        }

        /// <summary>
        /// Gets same lines from last two example equery code and colors all lines in current code which doesnt exists i previous example query code.
        /// </summary>
        private void ShowDifferences()
        {
            // When m_firstTabChangeSignal is set, no lines are highlighted.
            if (m_firstTabChangeSignal)
            {
                return;
            }

            string currCode = edtExample.CurrentText;
            // Formats the same example query with the second-to-last settings in the history, so
            // the two texts differ only by their settings.
            string lastCode = GetHighlightningFormHistory(GetFormattingExampleQuery());

            // An empty result (history shorter than two) means there is nothing to compare
            // against, and the preview is left without highlighting.
            if (string.IsNullOrEmpty(lastCode))
            {
                return;
            }

            edtExample.ShowDifferences(lastCode, currCode);
        }

        /// <summary>
        /// Returns the last sql code example from the object history.
        /// </summary>
        private string GetHighlightningFormHistory(string example)
        {
            // Takes the entry before the newest one. With 3 entries the index is 1; with 1 entry
            // it is -1 and the method returns an empty string.
            var index = m_formatOptionsProfile2History.Count - 2;

            if (index < 0)
            {
                return "";
            }

            var prevOptions = m_formatOptionsProfile2History[index];

            if (prevOptions != null)
            {
                return FormatSql(example, prevOptions);
            }

            return "";
        }

        private void SourceTypeChanged()
        {
            // Built-in examples are read-only in the preview. The user's own SQL can be edited,
            // and EdtExampleTextChanged keeps those edits.
            if (!m_isCustomCodeSelected)
            {
                edtExample.IsReadOnly = true;
                RefreshPreviewPanel(true, true);
            }
            else if (m_customPreviewCode == null)
            {
                // Own SQL was selected but there is none, so the flag is turned back and the
                // button text reset. The recursive call then takes the built-in branch above and
                // returns after one level.
                m_isCustomCodeSelected = !m_isCustomCodeSelected;
                btnPreviewUserCode.Text = "Use current SQL";
                SourceTypeChanged();
            }
            else
            {
                edtExample.IsReadOnly = false;
                m_isManualChange = false;
                RefreshPreviewPanel(true, true);
            }

            if (pgObfuscation.Visible)
            {
                RefreshObfuscationPreview();
            }
        }

        #region Events

        /// <summary>
        /// When this form loads.
        /// </summary>
        private void FormattingOptionsSecondLoad(object sender, System.EventArgs e)
        {
            RefactorLogger.Instance.Info("FormattingNew_Load begin");

            try
            {
                System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;

                pgObfuscation.FetchProfile(m_obfuscationOptions);

               
                //refresh the example panel.
                if (m_firstLoad)
                {
                    // On the first load only, the pages' initial state is put in the history as
                    // the baseline for highlighting. m_firstLoad stays false afterwards, so later
                    // loads do not add it again.
                    FormattingOptions fo = new FormattingOptions();
                    GetAllSettings(fo);
                    m_formatOptionsProfile2History.Add(fo);
                    m_firstLoad = false;
                }

                Command0.Text = GuiStrings.GUI_FO_PREVIEW_ON_PANEL;

                // Runs the preview in its current source mode. This goes through the type-change
                // path, which does not add to the history.
                SourceTypeChanged();
                SetIcons();

                // Walks tlpTabBar and its nested panels and turns off every button image in the
                // left-hand bar.
                HideButtonImages(tlpTabBar);

                edtExample.CustomLanguageFontName = "Courier New";
                edtExample.CustomLanguageFontSize = 8;
                edtExample.Language = "mssql";
                
                // Restores the window size saved by BtnOkClick. A stored value that is not a
                // number makes int.Parse throw; the catch below logs the exception and rethrows
                // it.
                Height = int.Parse(ApplicationOptions.Instance.Public.ToolbarOpt.OptionsFormHeight);
                Width = int.Parse(ApplicationOptions.Instance.Public.ToolbarOpt.OptionsFormWidth);

                // Keeps the profiles as they were when the form opened, so SetResetProfile can
                // find a profile by name. The list is cleared again when the form closes.
                foreach (FormattingOptions fops in Collection)
                {
                    m_resetCollection.Add(fops);
                }
            }
            catch (System.Exception ex)
            {
                RefactorLogger.Instance.Exception(ex);
                throw;
            }
            finally
            {
                RefactorLogger.Instance.Info("FormattingNew_Load end");
                System.Windows.Forms.Cursor.Current = Cursors.Default;
            }
        }

        private void FormattingOptionsSecondVisibleChanged(object sender, System.EventArgs e)
        {
            // Each time the form becomes visible, the toolbar buttons are set to normal spacing
            // again.
            if (Visible)
            {
                btnPreviewUserCode.ReducedSpacing = false;
                btnNew.ReducedSpacing = false;
                btnEdit.ReducedSpacing = false;
                btnCopy.ReducedSpacing = false;
                btnDelete.ReducedSpacing = false;
                btnSetAsActive.ReducedSpacing = false;
            }
        }

        /// <summary>
        /// Hides all images for AxMetroButtons in the rootTlp
        /// </summary>
        /// <param name="rootTlp">Tlp containing the buttons</param>
        private void HideButtonImages(TableLayoutPanel rootTlp)
        {
            // Recursive walk: buttons are changed, nested TableLayoutPanels are searched, and
            // every other control is skipped.
            foreach (System.Windows.Forms.Control control in rootTlp.Controls)
            {
                var btn = control as AxMetroButton;
                if (btn != null)
                {
                    btn.ShowImage = false;
                }

                var tlp = control as TableLayoutPanel;
                if (tlp != null)
                {
                    HideButtonImages(tlp);
                }
            }
        }

        /// <summary>
        /// Dedselects all AxMetro buttons in rootTlp
        /// </summary>
        /// <param name="rootTlp">Tlp containing the buttons</param>
        private void DeselectBarButtons(TableLayoutPanel rootTlp)
        {
            // Same walk as HideButtonImages but clears IsSelected, so that after a click only one
            // bar button is shown as selected.
            foreach (System.Windows.Forms.Control control in rootTlp.Controls)
            {
                var btn = control as AxMetroButton;
                if (btn != null)
                {
                    btn.IsSelected = false;
                }

                var tlp = control as TableLayoutPanel;
                if (tlp != null)
                {
                    DeselectBarButtons(tlp);
                }
            }
        }

        /// <summary>
        /// Called when the cancel button is clicked.
        /// </summary>
        private void BtnCancelClick(object sender, System.EventArgs e)
        {
            // Undoes shortcut edits only. The profile collection and the preview state are not
            // rolled back here.
            ShortcutOptions.RollbackShortcuts();

            m_closeFlag = true;
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Called when the OK button is clicked.
        /// </summary>
        private void BtnOkClick(object sender, System.EventArgs e)
        {
            if (pgObfuscation.Visible)
            {
                m_isObfuscationTabVisible = true;
            }
            else
            {
                m_isObfuscationTabVisible = false;
            }

            m_closeFlag = true;

            // Writes the pages into the current profile first, so the duplicate-name check and the
            // saved collection both see the latest edits.
            GetAllSettings(m_formattingOptions);

            // btnOK has DialogResult.OK, which would close the dialog. Setting m_closeFlag to
            // false makes the closing handler cancel that close once, so the user can rename the
            // profiles.
            if (ContainsDuplicates())
            {
                AddinMessage.Instance.Warning(GuiStrings.guiFormattingProfileDuplicateName);
                m_closeFlag = false;
            }
            else
            {
                UpdateProfile();

                ApplicationOptions.Instance.Public.FormatColl = Collection;

                pgObfuscation.StoreProfile(ref m_obfuscationOptions);
                ApplicationOptions.Instance.Public.ObfuscationOptions = m_obfuscationOptions;

                ShortcutOptions.SaveShortcuts();

                //save formatting options
                ApplicationOptions.Instance.Public.ToolbarOpt.OptionsFormHeight = Height.ToString();
                ApplicationOptions.Instance.Public.ToolbarOpt.OptionsFormWidth = Width.ToString();

                ApplicationOptions.Instance.Save();

                Close();
            }
        }

        private void FormattingOptionsSecondShown(object sender, System.EventArgs e)
        {
            // Blocks the UI thread, polling every 100 ms, until Init sets Initialized. If Init is
            // never called, this loop does not end.
            while (!Initialized)
            {
                Thread.Sleep(100);
            }

            // The tab area is made visible only after initialization, and the profile list is
            // filled afterwards.
            tabsFormattingOptions.Visible = true;

            RefreshProfiles();
        }

        private void FormattingOptionsSecondFormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            // Cancels only the close attempt that followed the failed duplicate check, then lets
            // the next one through.
            if (!m_closeFlag)
            {
                e.Cancel = true;
                m_closeFlag = true;
            }
            else
            {
                // Clears the per-session state so the same instance starts from scratch when shown
                // again: events detached, history and reset list emptied, snapshot flag cleared.
                DeAssignCommonEvents();
                m_formatOptionsProfile2History.Clear();
                m_resetCollection.Clear();
                m_isProfileChanged = false;
            }
        }

        private void BtnExportClick(object sender, System.EventArgs e)
        {
            using (WaitingOperation waitingDialog = new WaitingOperation(this))
            {
                try
                {
                    // Captures unsaved page edits into the current profile before the collection
                    // goes to the export form.
                    GetAllSettings(m_formattingOptions);
                    UpdateProfile();
                    pgObfuscation.StoreProfile(ref m_obfuscationOptions);

                    // The trailing true selects export mode. ExportSelectedProfiles asks what to
                    // export, and only a confirmed choice leads to the Save dialog.
                    ImportExportForm form = new ImportExportForm(m_obfuscationOptions, ShortcutOptions.Shortcuts, Collection, true);

                    if (form.ExportSelectedProfiles(null) == DialogResult.OK)
                    {
                        using (var sfd = new SaveFileDialog())
                        {
                            sfd.ShowHelp = false;
                            sfd.Filter = "XML files|*.xml";
                            sfd.Title = @"Save as";
                            // Proposes the last file name when that file still exists. Otherwise
                            // it starts in the documents folder with the default name.
                            if (File.Exists(LastUsedFileName))
                            {
                                sfd.FileName = Path.GetFileName(LastUsedFileName);
                            }
                            else
                            {
                                sfd.InitialDirectory = Helper.DocumentsFolder;
                                sfd.FileName = default_options_file_name;
                            }

                            // Settings file location should be remembered
                            if (sfd.ShowDialog() == DialogResult.OK)
                            {
                                // Stores the chosen path in LastUsedFileName first, so the export
                                // and later dialogs use the same file.
                                LastUsedFileName = sfd.FileName;
                                form.Export(LastUsedFileName);
                            }
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    // Any failure during export is logged and reported with a general warning. The
                    // form stays open.
                    AddinMessage.Instance.Warning(GuiStrings.formattingExportGeneralErrorMessage);
                    RefactorLogger.Instance.Exception(ex);
                }
            }
        }

        private void BtnImportClick(object sender, System.EventArgs e)
        {
            using (WaitingOperation waitingDialog = new WaitingOperation(this))
            {
                using (var ofd = new OpenFileDialog())
                {
                    ofd.HelpRequest += DlgLoadSettingsHelpRequest;
                    ofd.ShowHelp = false;
                    ofd.Filter = "XML files|*.xml";
                    // Starts from the last used file if it exists, otherwise from the documents
                    // folder.
                    if (File.Exists(LastUsedFileName))
                    {
                        ofd.FileName = Path.GetFileName(LastUsedFileName);
                    }
                    else
                    {
                        ofd.InitialDirectory = Helper.DocumentsFolder;
                    }

                    if (ofd.ShowDialog(this) != DialogResult.OK)
                    {
                        return;
                    }

                    try
                    {
                        if (File.Exists(ofd.FileName))
                        {
                            // The setter stores ofd.FileName in s_lastUsedFileName, so the import
                            // call below reads the file just chosen.
                            LastUsedFileName = ofd.FileName;
                            ImportExportForm form = new ImportExportForm(false);

                            //Deserialize the XML here..
                            if (form.ImportSelectedProfiles(s_lastUsedFileName) == DialogResult.OK)
                            {
                                // Each part of the file is applied only if the file contains it. A
                                // part that is null leaves the current value in place.
                                if (form.ShortcutOptions != null)
                                {
                                    ShortcutOptions.Shortcuts = form.ShortcutOptions;
                                }

                                if (form.ObfuscationOptions != null)
                                {
                                    m_obfuscationOptions = form.ObfuscationOptions;
                                    pgObfuscation.FetchProfile(m_obfuscationOptions);
                                    RefreshObfuscationPreview();
                                }

                                if (form.Collection != null)
                                {
                                    // Saves the pages into the current profile before the imported
                                    // profiles are added, so edits not yet saved are not lost when
                                    // the selection moves.
                                    GetAllSettings(m_formattingOptions);
                                    DeAssignCommonEvents();

                                    // Skips null entries and adds the rest through AddProfile,
                                    // which renames any profile whose name clashes, ignoring case.
                                    foreach (FormattingOptions t in from FormattingOptions t in form.Collection
                                                                    where t != null
                                                                    select t)
                                    {
                                        AddProfile(t); //import this profile                                
                                    }

                                    // Events are attached again only after the pages show the last
                                    // imported profile, so filling them did not trigger
                                    // OnSettingsChanged.
                                    RefreshPreviewPanel();
                                    AssignCommonEvents();
                                }
                            }
                        }
                        else
                        {
                            RefactorLogger.Instance.Warning(GuiStrings.formattingImportFileDoesnotExist);
                            AddinMessage.Instance.Warning(GuiStrings.formattingImportFileDoesnotExist);
                        }
                    }
                    catch (System.Exception errr)
                    {
                        RefactorLogger.Instance.Exception(errr);

                        AddinMessage.Instance.Warning(GuiStrings.formattingImportInvalidSettingsFile);
                    }
                }
            }
        }

        /// <summary>
        /// Resets the defaults.
        /// </summary>
        private void ResetDefaults()
        {
            try
            {
                using (WaitingOperation waitingDialog = new WaitingOperation(this))
                {
                    // Detaches the page handlers so that loading the built-in values does not run
                    // OnSettingsChanged again, which would call ResetDefaults once more.
                    DeAssignCommonEvents();
                    // Name, author and description are saved because CopySettings or
                    // LoadDefaultSettings may overwrite them; they are restored below.
                    string profileName = m_formattingOptions.Name;
                    string profileAuthor = m_formattingOptions.Author;
                    string profileDescription = m_formattingOptions.Description;

                    // Picks the built-in settings by exact, case-sensitive name. For any other
                    // name the settings are kept and the pages are not reloaded.
                    if (string.Equals(profileName, "Extended"))
                    {
                        m_formattingOptions.CopySettings(FormattingProfiles.Extended);
                        LoadFormattingOptions(m_formattingOptions);
                    }
                    else if (string.Equals(profileName, "Compact"))
                    {
                        m_formattingOptions.CopySettings(FormattingProfiles.Compact);
                        LoadFormattingOptions(m_formattingOptions);
                    }
                    else if (string.Equals(profileName, "MSDN SQL BOL"))
                    {
                        m_formattingOptions.CopySettings(FormattingProfiles.MsdnSqlBol);
                        LoadFormattingOptions(m_formattingOptions);
                    }
                    else if (string.Equals(profileName, "SelsaRen"))
                    {
                        m_formattingOptions.LoadDefaultSettings();
                        LoadFormattingOptions(m_formattingOptions);
                    }

                    // Puts the saved metadata back, so only the formatting values are reset.
                    m_formattingOptions.Name = profileName;
                    m_formattingOptions.Author = profileAuthor;
                    m_formattingOptions.Description = profileDescription;

                    RefreshPreviewPanel();
                    AssignCommonEvents();
                }
            }
            catch (System.Exception exc)
            {
                RefactorLogger.Instance.Exception(exc);
            }
        }

        /// <summary>
        /// Adds the profile.
        /// </summary>
        /// <param name="newProfile">The new profile.</param>
        private void AddProfile(FormattingOptions newProfile)
        {
            if (newProfile != null)
            {
                try
                {
                    // Adds " (Copy)" until no profile has the name, ignoring case. For example,
                    // "X" with "X" and "X (Copy)" present becomes "X (Copy) (Copy)".
                    string newName = newProfile.Name;
                    bool successAdded;

                    // The do-while repeats a whole pass after any rename, because a name made in
                    // one pass may clash with a profile checked earlier in that pass.
                    do
                    {
                        successAdded = true;

                        //if profile with the same name exists an unique name must be provided!
                        foreach (FormattingOptions fop in Collection)
                        {
                            if (StringUtility.Compare(fop.Name, newName, true) == 0)
                            {
                                newName = StringUtility.Format("{0} (Copy)", newName);
                                successAdded = false;
                            }
                        }
                    }
                    while (!successAdded);

                    newProfile.Name = newName;

                    Collection.Add(newProfile);

                    RefreshProfiles();


                    //go to added one.
                    if (newProfile != null)
                    {
                        // Selects the imported profile in the combo box. Any exception while
                        // adding is caught, and nothing further happens.
                        cmbTemplates.SelectedValue = newProfile;
                        cmbTemplates.Select();
                    }
                }
                catch
                {
                }
            }
        }

        private void BtnDefaultsClick(object sender, System.EventArgs e)
        {
            // Reset only works on a non-built-in profile that changed since it was selected.
            // Built-in profiles are already reset by OnSettingsChanged on every edit.
            if (m_isProfileChanged && !IsBuiltInProfile())
            {
                // From reset variable to current
                m_formattingOptions.CopySettings(m_resetFormattingOptions);

                // Shortcuts go back to their defaults here as well, not just the profile's
                // settings.
                ShortcutOptions.LoadDefaults();
                //reload profile's and setting's data


                DeAssignCommonEvents();

                pgObfuscation.FetchProfile(new ObfuscationOptions());

                // The pages are reloaded while the events are detached, so the reload does not run
                // OnSettingsChanged and take a new snapshot.
                LoadFormattingOptions(m_formattingOptions);
                RefreshPreviewPanel();
                AssignCommonEvents();

                // Clears the flag, so the next change after the reset takes a new snapshot.
                m_isProfileChanged = false;
            }
            else
            {
                AddinMessage.Instance.Info("No changes were made on this profile");
            }
        }

        private void EdtExampleTextChanged(object sender, System.EventArgs e)
        {
            // Text changes before the first load, and while built-in examples are shown, are not
            // kept.
            if (m_firstLoad || !m_isCustomCodeSelected)
            {
                return;
            }

            // The first change after the program writes to the preview is skipped, because
            // m_isManualChange was cleared. Setting it back to true below means the following
            // changes, typed by the user, are stored as m_customPreviewCode.
            if (m_isManualChange)
            {
                m_customPreviewCode = edtExample.CurrentText;
            }
            m_isManualChange = true;
        }
        
        private void DlgLoadSettingsHelpRequest(object sender, System.EventArgs e)
        {
            // Replaces m_help with InvokeHelp's value, so later GetFullHelpUrl calls return that
            // instead of the value set in the constructor.
            m_help = InvokeHelp();
        }
        
        private void DlgSaveSettingsHelpRequest(object sender, System.EventArgs e)
        {
            m_help = InvokeHelp();
        }
        
        /// <summary>
        /// Gets the index of the active profile.
        /// </summary>
        /// <returns></returns>
        private int GetActiveProfileIndex()
        {
            // Compares each entry's text with ActiveProfile, with case, and falls back to index 0
            // when nothing matches or the list is empty.
            for (int i = 0; i < cmbTemplates.Items.Count; i++)
            {
                if (string.Equals(cmbTemplates.Items[i].Text, ApplicationOptions.Instance.Public.ActiveProfile))
                {
                    return i;
                }
            }

            return 0;
        }

        /// <summary>
        /// Called when profile "New" command is invoked.
        /// Creates a new formatting options profile and loads
        /// default SQL options in UI.
        /// </summary>
        /// <param name="newProfileName">Name of a new profile.</param>
        /// <param name="newProfileDescription">New profile description</param>
        /// <param name="newProfileAuthor">New profile author</param>
        private void CreateNewProfile(string newProfileName, string newProfileDescription, string newProfileAuthor)
        {
            // Events are detached for the whole switch, so loading default values into the pages
            // does not trigger OnSettingsChanged.
            DeAssignCommonEvents();

            //firstly get all settings and update profile in collection
            GetAllSettings(m_formattingOptions);
            // The profile being left is saved from the pages before m_formattingOptions is pointed
            // at the new profile; in the other order, those edits would go to the new one.
            UpdateProfile();

            //create new formatting options instance
            m_formattingOptions = new FormattingOptions();
            // A new profile starts from the default settings, whichever profile was selected.
            m_formattingOptions.LoadDefaultSettings();
            m_formattingOptions.Name = newProfileName;
            m_formattingOptions.Description = newProfileDescription;
            m_formattingOptions.Author = newProfileAuthor;

            Collection.Add(m_formattingOptions);

            //we load new formatting option
            LoadFormattingOptions(m_formattingOptions);

            //Update profile list..
            RefreshProfiles();

            //and the preview panel...
            RefreshPreviewPanel();

            // Selects the last combo entry, where the new profile is expected to appear, since
            // RefreshProfiles lists Collection in its order.
            AssignCommonEvents();

            cmbTemplates.SelectedIndex = cmbTemplates.Items.Count - 1;

        }

        /// <summary>
        /// Handles the SelectedIndexChanged event of the cmbTemplates control.
        /// Updates settings for selected formatting profile. </summary>

        private void cmbTemplatesSelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Events are detached while the pages are loaded, and layout is suspended so the many
            // page updates are drawn once.
            DeAssignCommonEvents();
            SuspendLayout();

            // Writes the pages into the profile that is being left, before m_formattingOptions is
            // switched, and stores it back in Collection.
            RefactorLogger.Instance.Info("Options: Getting all profile settings.");
            //Save changes if any..
            GetAllSettings(m_formattingOptions);

            RefactorLogger.Instance.Info("Options: Updating profile.");
            //firstly update current profile
            UpdateProfile();

            m_formattingOptions = new FormattingOptions();
            // The new profile is the selected entry's DataRow object itself, so later edits change
            // that entry in Collection directly.
            object selectedItem = cmbTemplates.SelectedItem.DataRow;

            m_formattingOptions = (FormattingOptions)selectedItem;
            // A new selection starts without a reset snapshot, so its first change takes one.
            m_isProfileChanged = false;

            // The Set-as-active button is shown as selected only when this profile's name equals
            // ActiveProfile exactly.
            btnSetAsActive.IsSelected =
                string.Equals(ApplicationOptions.Instance.Public.ActiveProfile, m_formattingOptions.Name)
                    ? true
                    : false;
            RefactorLogger.Instance.Info("Options: Loading formatting options.");
            // The pages are loaded and then the preview is refreshed, so the preview shows the
            // profile just selected.
            LoadFormattingOptions(m_formattingOptions);

            RefactorLogger.Instance.Info("Options: Refreshing preview panel.");
            RefreshPreviewPanel();

            AssignCommonEvents();

            ResumeLayout(true);
            RefactorLogger.Instance.Info("Options: Selecting profile finished.");
        }

        /// <summary>
        /// Deletes a selected profile.
        /// </summary>
        private void BtnStripDeleteClick(object sender, System.EventArgs e)
        {
            //we cannot delete default internal profiles, just the user defined
            if (((FormattingOptions)cmbTemplates.SelectedItem.DataRow).Name == "SelsaRen" ||
                ((FormattingOptions)cmbTemplates.SelectedItem.DataRow).Name == "Compact" ||
                ((FormattingOptions)cmbTemplates.SelectedItem.DataRow).Name == "Extended" ||
                ((FormattingOptions)cmbTemplates.SelectedItem.DataRow).Name == "MSDN SQL BOL")
            {
                // Built-in profiles cannot be deleted; the user only sees a message.
                AddinMessage.Instance.Info(StringUtility.Format(GuiStrings.guiFormattingBuiltInProfileDeleteInfo, cmbTemplates.Text));
                return;
            }

            // Deletion happens only after the user answers Yes.
            if (AddinMessage.Instance.Question(StringUtility.Format(GuiStrings.guiFormattingProfileDeleteQuestion, cmbTemplates.Text), MessageBoxButtons.YesNo)
               != DialogResult.Yes)
            {
                return;
            }

            // Removes the profile from both Collection and the combo box, then selects the first
            // entry and refreshes the preview.
            DeleteProfile((FormattingOptions)cmbTemplates.SelectedItem.DataRow);
            cmbTemplates.Items.Remove(cmbTemplates.SelectedItem);
            cmbTemplates.SelectedIndex = 0;
            RefreshPreviewPanel();
        }

        private void TabBarClick(object sender, System.EventArgs e)
        {
            m_isObfuscationTabVisible = false;
            
            if (tabsFormattingOptions == null)
            {
                return;
            }

            AxMetroButton btn = sender as AxMetroButton;
            if (btn == null)
            {
                return;
            }
            // Clicking a button that is already selected does nothing, except for Lists and
            // Expressions, which toggle their submenus.
            if (btn.IsSelected &&
                ((btn.Tag.ToString() != "Lists") && (btn.Tag.ToString() != "Expressions")))
            {
                return;
            }
            // Clears every bar button, including those in the nested submenus, before marking the
            // clicked one.
            DeselectBarButtons(tlpTabBar);
            btn.IsSelected = true;
            string tag = btn.Tag.ToString();
            switch (tag)
            {
                case "General":
                    ShowTab(tabsFormattingOptions, tabGeneral);
                    return;

                case "Capitalization":
                    ShowTab(tabsFormattingOptions, tabCapitalization);
                    return;

                case "Comments":
                    ShowTab(tabsFormattingOptions, tabComments);
                    return;

                case "Lists":
                    // Lists and Expressions only show or hide their submenu; the tab that is shown
                    // stays the same until a submenu button is clicked.
                    tlpLists.Visible = !tlpLists.Visible;
                    return;

                case "Statements":
                    ShowTab(tabsFormattingOptions, tabStatements);
                    return;

                case "Expressions":
                    tlpExpressions.Visible = !tlpExpressions.Visible;
                    return;

                case "Joins":
                    ShowTab(tabsFormattingOptions, tabJoins);
                    return;

                case "FlowControl":
                    ShowTab(tabsFormattingOptions, tabFlowControl);
                    return;

                case "Obfuscation":
                    m_isObfuscationTabVisible = true;
                    ShowTab(tabsFormattingOptions, tabObfuscation);
                    return;

                case "Shortcuts":
                    ShowTab(tabsFormattingOptions, tabShortcuts);
                    return;
            }
        }

        private void ListBarClick(object sender, System.EventArgs e)
        {
            if (tabsFormattingOptions == null)
            {
                return;
            }

            AxMetroButton btn = sender as AxMetroButton;
            if (btn == null)
            {
                return;
            }
            // Clicking the submenu button that is already selected does nothing.
            if (btn.IsSelected)
            {
                return;
            }
            // Opens the Lists tab first, then the chosen page inside it. The inner ShowTab also
            // refreshes the preview for that page.
            DeselectBarButtons(tlpTabBar);
            btn.IsSelected = true;
            ShowTab(tabsFormattingOptions, tabLists);

            string tag = btn.Tag.ToString();
            switch (tag)
            {
                case "Tables":
                    ShowTab(tabListOptions, tabTables);
                    btnTables.IsSelected = true;
                    return;

                case "Columns":
                    ShowTab(tabListOptions, tabColumns);
                    btnColumns.IsSelected = true;
                    return;

                case "Values":
                    ShowTab(tabListOptions, tabValues);
                    btnValues.IsSelected = true;
                    return;

                case "WHERE IN values":
                    ShowTab(tabListOptions, tabWhereInValues);
                    btnWhereInValues.IsSelected = true;
                    return;

                case "Assignments":
                    ShowTab(tabListOptions, tabAssignments);
                    btnAssignments.IsSelected = true;
                    return;

                case "Variables":
                    ShowTab(tabListOptions, tabVariables);
                    btnVariables.IsSelected = true;
                    return;

                case "Parameters":
                    ShowTab(tabListOptions, tabParameters);
                    btnParameters.IsSelected = true;
                    return;
            }
        }

        private void ExpressionsBarClick(object sender, System.EventArgs e)
        {
            if (tabsFormattingOptions == null)
            {
                return;
            }

            AxMetroButton btn = sender as AxMetroButton;
            if (btn == null)
            {
                return;
            }
            if (btn.IsSelected)
            {
                return;
            }
            DeselectBarButtons(tlpTabBar);
            btn.IsSelected = true;
            // Works like ListBarClick, but for the Expressions tab and its three sub-pages.
            ShowTab(tabsFormattingOptions, tabExpressions);

            string tag = btn.Tag.ToString();
            switch (tag)
            {
                case "Arithmetic":
                    ShowTab(tabExpressionsOptions, tabArithmetic);
                    btnArithmetic.IsSelected = true;
                    return;

                case "Comparison":
                    ShowTab(tabExpressionsOptions, tabComparison);
                    btnComparison.IsSelected = true;
                    return;

                case "Logical":
                    ShowTab(tabExpressionsOptions, tabLogical);
                    btnLogical.IsSelected = true;
                    return;
            }
        }

        private void ShowTab(Common.Formatting.UI.Controls.TablessControl tl, TabPage tabPage)
        {
            // Selects the page and scrolls it back to the top, inside a layout suspension.
            tl.SelectedTab = tabPage;
            tabPage.SuspendLayout();
            tabPage.VerticalScroll.Value = 0;
            tabPage.PerformLayout();
            tabPage.ResumeLayout();
            // The preview is hidden only for the page whose text is "Shortcuts"; every other page
            // shows it.
            edtExample.Visible = !string.Equals("Shortcuts", tabPage.Text);
            // Refreshes the preview for the newly shown page, because GetFormattingExampleQuery
            // picks its example by which tab is visible.
            SourceTypeChanged();
        }

        /// <summary>
        /// Invokes when user changes the selected profile.
        /// Acquires appropriate help link.
        /// </summary>

        private void FormattingOptionsSelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Any tab change sets the help value to the one from InvokeHelp.
            m_help = InvokeHelp();
        }

        private void PreviewUserCode(object sender, System.EventArgs e)
        {
            // The button text names the mode that the next click will switch to, so the text is
            // chosen before the flag is toggled.
            if (!m_isCustomCodeSelected && m_customPreviewCode != null)
            {
                btnPreviewUserCode.Text = "Use built-in SQL";
                btnPreviewUserCode.ToolTip = "Preview using built-in SQL examples";
            }
            else
            {
                btnPreviewUserCode.Text = "Use current SQL";
                btnPreviewUserCode.ToolTip = "Preview using the SQL in the existing query window";
            }

            // The mode changes only when the user's SQL exists. Otherwise the user is told there
            // is no open query editor.
            if (m_customPreviewCode != null)
            {
                m_isCustomCodeSelected = !m_isCustomCodeSelected;
                SourceTypeChanged();
            }
            else
            {
                AddinMessage.Instance.Info(GuiStrings.NO_OPEN_QUERY_EDITOR);
            }
        }

        private void EdtExampleMouseEnter(object sender, System.EventArgs e)
        {
            var numericSelected = false;

            // Only the listed SelectedIndex values ask a page whether a numeric field is active.
            // Any other index leaves numericSelected false.
            switch (tabsFormattingOptions.SelectedIndex)
            {
                case 0: numericSelected = pgGeneral.NumUpDownSelected;
                    break;

                case 1: numericSelected = pgCapitalization.NumUpDownSelected;
                    break;

                case 2: numericSelected = pgComments.NumUpDownSelected;
                    break;

                case 7: numericSelected = pgJoins.NumUpDownSelected;
                    break;

                case 10: numericSelected = pgFlowControls.NumUpDownSelected;
                    break;
            }

            // The preview takes focus only when no numeric field is active, so the mouse does not
            // pull focus from a value being edited.
            if (!numericSelected)
            {
                var ctrl = sender as Common.MergeDiff.UI.DifferenceViewerUI;
                ctrl?.Focus();
            }
        }

        private void ProfileNew(object sender, System.EventArgs e)
        {
            using (WaitingOperation waitingDialog = new WaitingOperation(this))
            {
                // Opens the profile dialog in New mode with the collection, for name checks, and
                // the selected profile; a new profile is created only on OK.
                var newPro = new CreateEditProfile(FormattingOptionsSecond.EditMode.New, Collection,
                    (FormattingOptions)cmbTemplates.SelectedItem.DataRow);
                newPro.ShowDialog(this);
                if (newPro.DialogResult == DialogResult.OK)
                {
                    CreateNewProfile(newPro.ProfileName, newPro.ProfileDescription, newPro.ProfileAuthor);
                }
            }
        }

        private void ProfileCopy(object sender, System.EventArgs e)
        {
            using (WaitingOperation waitingDialog = new WaitingOperation(this))
            {
                var copy = new CreateEditProfile(FormattingOptionsSecond.EditMode.Copy, Collection,
                    (FormattingOptions)cmbTemplates.SelectedItem.DataRow);
                copy.ShowDialog(this);
                if (copy.DialogResult == DialogResult.OK)
                {
                    // Copy works from the profile selected in the combo box with the name,
                    // description and author entered in the dialog.
                    Copy(copy.ProfileName, copy.ProfileDescription, copy.ProfileAuthor);
                }
            }
        }

        private void ProfileEdit(object sender, System.EventArgs e)
        {
            using (WaitingOperation waitingDialog = new WaitingOperation(this))
            {
                FormattingOptions fop = (FormattingOptions)cmbTemplates.SelectedItem.DataRow;

                var edit = new CreateEditProfile(FormattingOptionsSecond.EditMode.Edit, Collection, fop);

                edit.ShowDialog(this);
                if (edit.DialogResult == DialogResult.OK)
                {
                    // Renames the selected profile object itself, then rebuilds the combo box and
                    // selects it again so the new name is shown.
                    fop.Name = edit.ProfileName;
                    fop.Description = edit.ProfileDescription;
                    fop.Author = edit.ProfileAuthor;

                    RefreshProfiles();
                    cmbTemplates.SelectedValue = fop;
                }
            }
        }

        private void ProfileSetAsActive(object sender, System.EventArgs e)
        {
            // The button acts only when it is not already selected, so there is no way to unset
            // the active profile here.
            if (!btnSetAsActive.IsSelected)
            {
                btnSetAsActive.IsSelected = true;

                FormattingOptions currProfile = (FormattingOptions)cmbTemplates.SelectedItem.DataRow;
                // Changes ActiveProfile in ApplicationOptions in memory. It is written to disk by
                // the Save call in BtnOkClick.
                ApplicationOptions.Instance.Public.ActiveProfile = currProfile.Name;
            }
        }
        
        #endregion

        #region Dispose and InitializeComponent

        /// <summary>
        /// Releases the unmanaged resources used by the <see cref="T:System.Windows.Forms.Form" /> and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container when disposing managed resources, then lets the base
            // form release the rest.
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            btnImport = new System.Windows.Forms.Button();
            btnExport = new System.Windows.Forms.Button();
            btnCancel = new System.Windows.Forms.Button();
            btnDefaults = new System.Windows.Forms.Button();
            btnOK = new System.Windows.Forms.Button();
            uiPreviewCommandManager = new Janus.Windows.UI.CommandBars.UICommandManager(components);
            BottomRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
            Command0 = new Janus.Windows.UI.CommandBars.UICommand("Command0");
            Command6 = new Janus.Windows.UI.CommandBars.UICommand("Command6");
            LeftRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
            RightRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
            TopRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
            edtExample = new Common.MergeDiff.UI.DifferenceViewerUI();
            lblArithmetic = new Label();
            ttFormattingOptions = new ToolTip(components);
            uiCommandBar1 = new UICommandBar();
            chkDefault = new UICheckBox();
            tableLayoutPanel23 = new TableLayoutPanel();
            tlpTabBar = new TableLayoutPanel();
            axObfuscation = new AxMetroButton();
            btnJoins = new AxMetroButton();
            btnLists = new AxMetroButton();
            btnFlowControl = new AxMetroButton();
            btnStatements = new AxMetroButton();
            btnExpressions = new AxMetroButton();
            btnComments = new AxMetroButton();
            btnCapitalization = new AxMetroButton();
            btnGeneral = new AxMetroButton();
            btnShortcuts = new AxMetroButton();
            tlpLists = new TableLayoutPanel();
            btnTables = new AxMetroButton();
            btnColumns = new AxMetroButton();
            btnValues = new AxMetroButton();
            btnParameters = new AxMetroButton();
            btnWhereInValues = new AxMetroButton();
            btnVariables = new AxMetroButton();
            btnAssignments = new AxMetroButton();
            tlpExpressions = new TableLayoutPanel();
            btnLogical = new AxMetroButton();
            btnArithmetic = new AxMetroButton();
            btnComparison = new AxMetroButton();
            btnNew = new AxMetroButton();
            btnCopy = new AxMetroButton();
            tlpMainToolbar = new TableLayoutPanel();
            btnEdit = new AxMetroButton();
            lblFormattingTemplate = new Label();
            btnDelete = new AxMetroButton();
            cmbTemplates = new UIComboBox();
            btnPreviewUserCode = new AxMetroButton();
            btnSetAsActive = new AxMetroButton();
            tlpMain = new TableLayoutPanel();
            tabsFormattingOptions = new Common.Formatting.UI.Controls.TablessControl();
            tabGeneral = new TabPage();
            pgGeneral = new Controls.Options.General();
            tabCapitalization = new TabPage();
            pgCapitalization = new Controls.Options.Capitalization();
            tabComments = new TabPage();
            pgComments = new Controls.Options.Comments();
            tabLists = new TabPage();
            tabListOptions = new Common.Formatting.UI.Controls.TablessControl();
            tabTables = new TabPage();
            pgTables = new Controls.Options.Lists.Tables();
            tabColumns = new TabPage();
            pgColumns = new Controls.Options.Lists.Columns();
            tabValues = new TabPage();
            pgValues = new Controls.Options.Lists.Values();
            tabWhereInValues = new TabPage();
            pgWhereInValues = new Controls.Options.Lists.WhereInValues();
            tabAssignments = new TabPage();
            pgAssignments = new Controls.Options.Lists.Assignments();
            tabVariables = new TabPage();
            pgVariables = new Controls.Options.Lists.Variables();
            tabParameters = new TabPage();
            pgParameters = new Controls.Options.Lists.Parameters();
            tabStatements = new TabPage();
            pgStatements = new Controls.Options.Statements();
            tabExpressions = new TabPage();
            tabExpressionsOptions = new Common.Formatting.UI.Controls.TablessControl();
            tabArithmetic = new TabPage();
            pgArithmetic = new Controls.Options.Expressions.Arithmetic();
            tabComparison = new TabPage();
            pgComparison = new Controls.Options.Expressions.Comparison();
            tabLogical = new TabPage();
            pgLogical = new Controls.Options.Expressions.Logical();
            tabJoins = new TabPage();
            pgJoins = new Controls.Options.Joins();
            tabFlowControl = new TabPage();
            pgFlowControls = new Controls.Options.FlowControls();
            tabShortcuts = new TabPage();
            pgShortcutOptions = new Controls.Options.ShortcutOptionsControl();
            tabObfuscation = new TabPage();
            pgObfuscation = new Controls.Options.Obfuscation();
            usrBottomBar.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(uiPreviewCommandManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(BottomRebar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(LeftRebar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(RightRebar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(TopRebar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(uiCommandBar1)).BeginInit();
            tableLayoutPanel23.SuspendLayout();
            tlpTabBar.SuspendLayout();
            tlpLists.SuspendLayout();
            tlpExpressions.SuspendLayout();
            tlpMainToolbar.SuspendLayout();
            tlpMain.SuspendLayout();
            tabsFormattingOptions.SuspendLayout();
            tabGeneral.SuspendLayout();
            tabCapitalization.SuspendLayout();
            tabComments.SuspendLayout();
            tabLists.SuspendLayout();
            tabListOptions.SuspendLayout();
            tabTables.SuspendLayout();
            tabColumns.SuspendLayout();
            tabValues.SuspendLayout();
            tabWhereInValues.SuspendLayout();
            tabAssignments.SuspendLayout();
            tabVariables.SuspendLayout();
            tabParameters.SuspendLayout();
            tabStatements.SuspendLayout();
            tabExpressions.SuspendLayout();
            tabExpressionsOptions.SuspendLayout();
            tabArithmetic.SuspendLayout();
            tabComparison.SuspendLayout();
            tabLogical.SuspendLayout();
            tabJoins.SuspendLayout();
            tabFlowControl.SuspendLayout();
            tabShortcuts.SuspendLayout();
            tabObfuscation.SuspendLayout();
            SuspendLayout();
            // 
            // usrBottomBar
            // 
            usrBottomBar.Controls.Add(tableLayoutPanel23);
            usrBottomBar.Location = new System.Drawing.Point(3, 606);
            usrBottomBar.Padding = new System.Windows.Forms.Padding(8, 5, 8, 3);
            usrBottomBar.Size = new System.Drawing.Size(1194, 41);
            // 
            // btnImport
            // 
            btnImport.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            btnImport.BackColor = System.Drawing.Color.White;
            btnImport.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(171, 171, 171);
            btnImport.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(187, 187, 187);
            btnImport.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(223, 223, 223);
            btnImport.FlatStyle = FlatStyle.Flat;
            btnImport.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            btnImport.ForeColor = System.Drawing.Color.FromArgb(38, 38, 38);
            btnImport.Location = new System.Drawing.Point(84, 5);
            btnImport.Name = "btnImport";
            btnImport.Size = new System.Drawing.Size(75, 25);
            btnImport.TabIndex = 7;
            btnImport.Text = "Import...";
            btnImport.UseVisualStyleBackColor = false;
            btnImport.Click += BtnImportClick;
            // 
            // btnExport
            // 
            btnExport.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            btnExport.BackColor = System.Drawing.Color.White;
            btnExport.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(171, 171, 171);
            btnExport.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(187, 187, 187);
            btnExport.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(223, 223, 223);
            btnExport.FlatStyle = FlatStyle.Flat;
            btnExport.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            btnExport.ForeColor = System.Drawing.Color.FromArgb(38, 38, 38);
            btnExport.Location = new System.Drawing.Point(165, 5);
            btnExport.Name = "btnExport";
            btnExport.Size = new System.Drawing.Size(75, 25);
            btnExport.TabIndex = 6;
            btnExport.Text = "Export...";
            btnExport.UseVisualStyleBackColor = false;
            btnExport.Click += BtnExportClick;
            // 
            // btnCancel
            // 
            btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnCancel.BackColor = System.Drawing.Color.White;
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(171, 171, 171);
            btnCancel.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(187, 187, 187);
            btnCancel.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(223, 223, 223);
            btnCancel.FlatStyle = FlatStyle.Flat;
            btnCancel.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            btnCancel.ForeColor = System.Drawing.Color.FromArgb(38, 38, 38);
            btnCancel.Location = new System.Drawing.Point(1103, 5);
            btnCancel.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new System.Drawing.Size(75, 25);
            btnCancel.TabIndex = 9;
            btnCancel.Text = "Close";
            btnCancel.UseVisualStyleBackColor = false;
            btnCancel.Click += BtnCancelClick;
            // 
            // btnDefaults
            // 
            btnDefaults.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            btnDefaults.BackColor = System.Drawing.Color.White;
            btnDefaults.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(171, 171, 171);
            btnDefaults.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(187, 187, 187);
            btnDefaults.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(223, 223, 223);
            btnDefaults.FlatStyle = FlatStyle.Flat;
            btnDefaults.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            btnDefaults.ForeColor = System.Drawing.Color.FromArgb(38, 38, 38);
            btnDefaults.Location = new System.Drawing.Point(3, 5);
            btnDefaults.Name = "btnDefaults";
            btnDefaults.Size = new System.Drawing.Size(75, 25);
            btnDefaults.TabIndex = 5;
            btnDefaults.Text = "Reset";
            btnDefaults.UseVisualStyleBackColor = false;
            btnDefaults.Click += BtnDefaultsClick;
            // 
            // btnOK
            // 
            btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnOK.BackColor = System.Drawing.Color.White;
            btnOK.DialogResult = DialogResult.OK;
            btnOK.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(171, 171, 171);
            btnOK.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(187, 187, 187);
            btnOK.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(223, 223, 223);
            btnOK.FlatStyle = FlatStyle.Flat;
            btnOK.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            btnOK.ForeColor = System.Drawing.Color.FromArgb(38, 38, 38);
            btnOK.Location = new System.Drawing.Point(1022, 5);
            btnOK.Name = "btnOK";
            btnOK.Size = new System.Drawing.Size(75, 25);
            btnOK.TabIndex = 8;
            btnOK.Text = "Save";
            btnOK.UseVisualStyleBackColor = false;
            btnOK.Click += BtnOkClick;
            // 
            // uiPreviewCommandManager
            // 
            uiPreviewCommandManager.AllowClose = InheritableBoolean.False;
            uiPreviewCommandManager.AllowCustomize = InheritableBoolean.False;
            uiPreviewCommandManager.AllowMerge = false;
            uiPreviewCommandManager.BottomRebar = BottomRebar1;
            uiPreviewCommandManager.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] { Command0, Command6 });
            uiPreviewCommandManager.ContainerControl = this;
            uiPreviewCommandManager.Id = new System.Guid("785695d7-2d11-496c-b4e8-a12c4f9f96c7");
            uiPreviewCommandManager.LeftRebar = LeftRebar1;
            uiPreviewCommandManager.RightRebar = RightRebar1;
            uiPreviewCommandManager.TopRebar = TopRebar1;
            uiPreviewCommandManager.UseThemes = false;
            uiPreviewCommandManager.VisualStyle = VisualStyle.Office2007;
            // 
            // BottomRebar1
            // 
            BottomRebar1.CommandManager = uiPreviewCommandManager;
            BottomRebar1.Dock = DockStyle.Bottom;
            BottomRebar1.Location = new System.Drawing.Point(0, 0);
            BottomRebar1.Name = "BottomRebar1";
            BottomRebar1.Size = new System.Drawing.Size(0, 0);
            // 
            // Command0
            // 
            Command0.CommandType = CommandType.ButtonCommand;
            Command0.Key = "Command0";
            Command0.Name = "Command0";
            Command0.Text = "Preview:";
            // 
            // Command6
            // 
            Command6.CommandType = CommandType.ButtonCommand;
            Command6.Key = "Command6";
            Command6.Name = "Command6";
            // 
            // LeftRebar1
            // 
            LeftRebar1.CommandManager = uiPreviewCommandManager;
            LeftRebar1.Dock = DockStyle.Left;
            LeftRebar1.Location = new System.Drawing.Point(0, 0);
            LeftRebar1.Name = "LeftRebar1";
            LeftRebar1.Size = new System.Drawing.Size(0, 0);
            // 
            // RightRebar1
            // 
            RightRebar1.CommandManager = uiPreviewCommandManager;
            RightRebar1.Dock = DockStyle.Right;
            RightRebar1.Location = new System.Drawing.Point(0, 0);
            RightRebar1.Name = "RightRebar1";
            RightRebar1.Size = new System.Drawing.Size(0, 0);
            // 
            // TopRebar1
            // 
            TopRebar1.CommandManager = uiPreviewCommandManager;
            TopRebar1.Dock = System.Windows.Forms.DockStyle.Top;
            TopRebar1.Location = new System.Drawing.Point(3, 3);
            TopRebar1.Name = "TopRebar1";
            TopRebar1.Size = new System.Drawing.Size(1194, 0);
            // 
            // edtExample
            // 
            edtExample.BackColor = System.Drawing.Color.LightGray;
            edtExample.CurrentDiffRange = null;
            edtExample.CurrentLineNumber = 0;
            edtExample.CustomLanguageFontName = null;
            edtExample.CustomLanguageFontSize = null;
            edtExample.Dock = DockStyle.Fill;
            edtExample.FirstVisibleLineIndex = 0;
            edtExample.HandleInputLineCollectionChange = true;
            edtExample.HighlightLineWithChanges = false;
            edtExample.IndentWidth = 4;
            edtExample.IsReadOnly = false;
            edtExample.Language = null;
            edtExample.Location = new System.Drawing.Point(607, 31);
            edtExample.Margin = new System.Windows.Forms.Padding(3, 3, 8, 3);
            edtExample.Name = "edtExample";
            edtExample.NewArrowButton = null;
            edtExample.Padding = new System.Windows.Forms.Padding(1);
            edtExample.RealLineCount = 0;
            edtExample.ShowIndentLines = true;
            edtExample.Size = new System.Drawing.Size(579, 523);
            edtExample.TabIndex = 6;
            edtExample.TabSize = 8;
            edtExample.UseTabs = false;
            edtExample.ZoomFactor = 0;
            edtExample.MouseEnter += EdtExampleMouseEnter;
            // 
            // lblArithmetic
            // 
            lblArithmetic.Location = new System.Drawing.Point(0, 0);
            lblArithmetic.Name = "lblArithmetic";
            lblArithmetic.Size = new System.Drawing.Size(100, 23);
            lblArithmetic.TabIndex = 0;
            // 
            // uiCommandBar1
            // 
            uiCommandBar1.CommandManager = null;
            uiCommandBar1.Key = "CommandBar1";
            uiCommandBar1.Location = new System.Drawing.Point(0, 0);
            uiCommandBar1.Name = "uiCommandBar1";
            uiCommandBar1.Size = new System.Drawing.Size(28, 26);
            uiCommandBar1.Text = "CommandBar1";
            // 
            // chkDefault
            // 
            chkDefault.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            chkDefault.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            chkDefault.Location = new System.Drawing.Point(279, 62);
            chkDefault.Margin = new System.Windows.Forms.Padding(0);
            chkDefault.Name = "chkDefault";
            chkDefault.ShowFocusRectangle = false;
            chkDefault.Size = new System.Drawing.Size(93, 16);
            chkDefault.TabIndex = 316;
            chkDefault.Text = "Use as default ";
            chkDefault.UseThemes = false;
            chkDefault.VisualStyle = VisualStyle.Office2007;
            // 
            // tableLayoutPanel23
            // 
            tableLayoutPanel23.AutoSize = true;
            tableLayoutPanel23.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            tableLayoutPanel23.ColumnCount = 7;
            tableLayoutPanel23.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel23.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel23.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel23.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel23.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableLayoutPanel23.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel23.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel23.Controls.Add(btnDefaults, 0, 0);
            tableLayoutPanel23.Controls.Add(btnImport, 3, 0);
            tableLayoutPanel23.Controls.Add(btnCancel, 6, 0);
            tableLayoutPanel23.Controls.Add(btnOK, 5, 0);
            tableLayoutPanel23.Controls.Add(btnExport, 4, 0);
            tableLayoutPanel23.Dock = DockStyle.Fill;
            tableLayoutPanel23.Location = new System.Drawing.Point(8, 5);
            tableLayoutPanel23.Name = "tableLayoutPanel23";
            tableLayoutPanel23.RowCount = 1;
            tableLayoutPanel23.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tableLayoutPanel23.Size = new System.Drawing.Size(1178, 33);
            tableLayoutPanel23.TabIndex = 0;
            // 
            // tlpTabBar
            // 
            tlpTabBar.AutoScroll = true;
            tlpTabBar.ColumnCount = 2;
            tlpTabBar.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
            tlpTabBar.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tlpTabBar.Controls.Add(axObfuscation, 0, 11);
            tlpTabBar.Controls.Add(btnJoins, 0, 9);
            tlpTabBar.Controls.Add(btnLists, 0, 4);
            tlpTabBar.Controls.Add(btnFlowControl, 0, 10);
            tlpTabBar.Controls.Add(btnStatements, 0, 3);
            tlpTabBar.Controls.Add(btnExpressions, 0, 6);
            tlpTabBar.Controls.Add(btnComments, 0, 2);
            tlpTabBar.Controls.Add(btnCapitalization, 0, 1);
            tlpTabBar.Controls.Add(btnGeneral, 0, 0);
            tlpTabBar.Controls.Add(btnShortcuts, 0, 12);
            tlpTabBar.Controls.Add(tlpLists, 1, 5);
            tlpTabBar.Controls.Add(tlpExpressions, 1, 7);
            tlpTabBar.Dock = DockStyle.Fill;
            tlpTabBar.Location = new System.Drawing.Point(23, 31);
            tlpTabBar.Name = "tlpTabBar";
            tlpTabBar.RowCount = 13;
            tlpTabBar.RowStyles.Add(new RowStyle());
            tlpTabBar.RowStyles.Add(new RowStyle());
            tlpTabBar.RowStyles.Add(new RowStyle());
            tlpTabBar.RowStyles.Add(new RowStyle());
            tlpTabBar.RowStyles.Add(new RowStyle());
            tlpTabBar.RowStyles.Add(new RowStyle());
            tlpTabBar.RowStyles.Add(new RowStyle());
            tlpTabBar.RowStyles.Add(new RowStyle());
            tlpTabBar.RowStyles.Add(new RowStyle());
            tlpTabBar.RowStyles.Add(new RowStyle());
            tlpTabBar.RowStyles.Add(new RowStyle());
            tlpTabBar.RowStyles.Add(new RowStyle());
            tlpTabBar.RowStyles.Add(new RowStyle());
            tlpTabBar.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            tlpTabBar.Size = new System.Drawing.Size(153, 523);
            tlpTabBar.TabIndex = 449;
            // 
            // axObfuscation
            // 
            axObfuscation.Anchor = AnchorStyles.Left;
            axObfuscation.AutoSize = false;
            axObfuscation.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            axObfuscation.BackColor = System.Drawing.Color.White;
            tlpTabBar.SetColumnSpan(axObfuscation, 2);
            axObfuscation.Location = new System.Drawing.Point(0, 594);
            axObfuscation.MinimumSize = new System.Drawing.Size(153, 33);
            axObfuscation.Name = "axObfuscation";
            axObfuscation.ShowImage = true;
            axObfuscation.Size = new System.Drawing.Size(153, 33);
            axObfuscation.TabIndex = 25;
            axObfuscation.Tag = "Obfuscation";
            axObfuscation.Text = "Obfuscation";
            axObfuscation.ToolTip = null;
            axObfuscation.Click += TabBarClick;
            // 
            // btnJoins
            // 
            btnJoins.AutoSize = false;
            btnJoins.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            btnJoins.BackColor = System.Drawing.Color.White;
            tlpTabBar.SetColumnSpan(btnJoins, 2);
            btnJoins.Dock = DockStyle.Fill;
            btnJoins.Location = new System.Drawing.Point(0, 528);
            btnJoins.Name = "btnJoins";
            btnJoins.ShowImage = true;
            btnJoins.Size = new System.Drawing.Size(153, 33);
            btnJoins.TabIndex = 24;
            btnJoins.Tag = "Joins";
            btnJoins.Text = "Joins";
            btnJoins.ToolTip = null;
            btnJoins.Click += TabBarClick;
            // 
            // btnLists
            // 
            btnLists.AutoSize = false;
            btnLists.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            btnLists.BackColor = System.Drawing.Color.White;
            tlpTabBar.SetColumnSpan(btnLists, 2);
            btnLists.Dock = DockStyle.Fill;
            btnLists.Location = new System.Drawing.Point(0, 132);
            btnLists.Name = "btnLists";
            btnLists.ShowImage = true;
            btnLists.Size = new System.Drawing.Size(153, 33);
            btnLists.TabIndex = 11;
            btnLists.Tag = "Lists";
            btnLists.Text = "Lists";
            btnLists.ToolTip = null;
            btnLists.Click += TabBarClick;
            // 
            // btnFlowControl
            // 
            btnFlowControl.AutoSize = false;
            btnFlowControl.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            btnFlowControl.BackColor = System.Drawing.Color.White;
            tlpTabBar.SetColumnSpan(btnFlowControl, 2);
            btnFlowControl.Dock = DockStyle.Fill;
            btnFlowControl.Location = new System.Drawing.Point(0, 561);
            btnFlowControl.Name = "btnFlowControl";
            btnFlowControl.ShowImage = true;
            btnFlowControl.Size = new System.Drawing.Size(153, 33);
            btnFlowControl.TabIndex = 9;
            btnFlowControl.Tag = "FlowControl";
            btnFlowControl.Text = "Flow control";
            btnFlowControl.ToolTip = null;
            btnFlowControl.Click += TabBarClick;
            // 
            // btnStatements
            // 
            btnStatements.AutoSize = false;
            btnStatements.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            btnStatements.BackColor = System.Drawing.Color.White;
            tlpTabBar.SetColumnSpan(btnStatements, 2);
            btnStatements.Dock = DockStyle.Fill;
            btnStatements.Location = new System.Drawing.Point(0, 99);
            btnStatements.Name = "btnStatements";
            btnStatements.ShowImage = true;
            btnStatements.Size = new System.Drawing.Size(153, 33);
            btnStatements.TabIndex = 5;
            btnStatements.Tag = "Statements";
            btnStatements.Text = "Statements";
            btnStatements.ToolTip = null;
            btnStatements.Click += TabBarClick;
            // 
            // btnExpressions
            // 
            btnExpressions.AutoSize = false;
            btnExpressions.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            btnExpressions.BackColor = System.Drawing.Color.White;
            tlpTabBar.SetColumnSpan(btnExpressions, 2);
            btnExpressions.Dock = DockStyle.Fill;
            btnExpressions.Location = new System.Drawing.Point(0, 396);
            btnExpressions.Name = "btnExpressions";
            btnExpressions.ShowImage = true;
            btnExpressions.Size = new System.Drawing.Size(153, 33);
            btnExpressions.TabIndex = 3;
            btnExpressions.Tag = "Expressions";
            btnExpressions.Text = "Expressions";
            btnExpressions.ToolTip = null;
            btnExpressions.Click += TabBarClick;
            // 
            // btnComments
            // 
            btnComments.AutoSize = false;
            btnComments.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            btnComments.BackColor = System.Drawing.Color.White;
            tlpTabBar.SetColumnSpan(btnComments, 2);
            btnComments.Dock = DockStyle.Fill;
            btnComments.Location = new System.Drawing.Point(0, 66);
            btnComments.Name = "btnComments";
            btnComments.ShowImage = true;
            btnComments.Size = new System.Drawing.Size(153, 33);
            btnComments.TabIndex = 2;
            btnComments.Tag = "Comments";
            btnComments.Text = "Comments";
            btnComments.ToolTip = null;
            btnComments.Click += TabBarClick;
            // 
            // btnCapitalization
            // 
            btnCapitalization.AutoSize = false;
            btnCapitalization.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            btnCapitalization.BackColor = System.Drawing.Color.White;
            tlpTabBar.SetColumnSpan(btnCapitalization, 2);
            btnCapitalization.Dock = DockStyle.Fill;
            btnCapitalization.Location = new System.Drawing.Point(0, 33);
            btnCapitalization.Name = "btnCapitalization";
            btnCapitalization.ShowImage = true;
            btnCapitalization.Size = new System.Drawing.Size(153, 33);
            btnCapitalization.TabIndex = 1;
            btnCapitalization.Tag = "Capitalization";
            btnCapitalization.Text = "Capitalization";
            btnCapitalization.ToolTip = null;
            btnCapitalization.Click += TabBarClick;
            // 
            // btnGeneral
            // 
            btnGeneral.AutoSize = false;
            btnGeneral.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            btnGeneral.BackColor = System.Drawing.Color.FromArgb(194, 213, 242);
            tlpTabBar.SetColumnSpan(btnGeneral, 2);
            btnGeneral.Dock = DockStyle.Fill;
            btnGeneral.IsSelected = true;
            btnGeneral.Location = new System.Drawing.Point(0, 0);
            btnGeneral.Name = "btnGeneral";
            btnGeneral.ShowImage = true;
            btnGeneral.Size = new System.Drawing.Size(153, 33);
            btnGeneral.TabIndex = 0;
            btnGeneral.Tag = "General";
            btnGeneral.Text = "Formatting";
            btnGeneral.ToolTip = null;
            btnGeneral.Click += TabBarClick;
            // 
            // btnShortcuts
            // 
            btnShortcuts.AutoSize = false;
            btnShortcuts.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            btnShortcuts.BackColor = System.Drawing.Color.White;
            tlpTabBar.SetColumnSpan(btnShortcuts, 2);
            btnShortcuts.Location = new System.Drawing.Point(0, 627);
            btnShortcuts.MinimumSize = new System.Drawing.Size(153, 33);
            btnShortcuts.Name = "btnShortcuts";
            btnShortcuts.ShowImage = true;
            btnShortcuts.Size = new System.Drawing.Size(153, 33);
            btnShortcuts.TabIndex = 10;
            btnShortcuts.Tag = "Shortcuts";
            btnShortcuts.Text = "Shortcuts";
            btnShortcuts.ToolTip = null;
            btnShortcuts.Click += TabBarClick;
            // 
            // tlpLists
            // 
            tlpLists.AutoSize = true;
            tlpLists.ColumnCount = 1;
            tlpLists.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tlpLists.Controls.Add(btnTables, 0, 0);
            tlpLists.Controls.Add(btnColumns, 0, 1);
            tlpLists.Controls.Add(btnValues, 0, 2);
            tlpLists.Controls.Add(btnParameters, 0, 6);
            tlpLists.Controls.Add(btnWhereInValues, 0, 3);
            tlpLists.Controls.Add(btnVariables, 0, 5);
            tlpLists.Controls.Add(btnAssignments, 0, 4);
            tlpLists.Dock = DockStyle.Fill;
            tlpLists.Location = new System.Drawing.Point(20, 165);
            tlpLists.Margin = new System.Windows.Forms.Padding(0);
            tlpLists.Name = "tlpLists";
            tlpLists.RowCount = 7;
            tlpLists.RowStyles.Add(new RowStyle());
            tlpLists.RowStyles.Add(new RowStyle());
            tlpLists.RowStyles.Add(new RowStyle());
            tlpLists.RowStyles.Add(new RowStyle());
            tlpLists.RowStyles.Add(new RowStyle());
            tlpLists.RowStyles.Add(new RowStyle());
            tlpLists.RowStyles.Add(new RowStyle());
            tlpLists.Size = new System.Drawing.Size(133, 231);
            tlpLists.TabIndex = 22;
            tlpLists.Visible = false;
            // 
            // btnTables
            // 
            btnTables.AutoSize = false;
            btnTables.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            btnTables.BackColor = System.Drawing.Color.White;
            btnTables.Dock = DockStyle.Fill;
            btnTables.Location = new System.Drawing.Point(0, 0);
            btnTables.Name = "btnTables";
            btnTables.ShowImage = true;
            btnTables.Size = new System.Drawing.Size(133, 33);
            btnTables.TabIndex = 12;
            btnTables.Tag = "Tables";
            btnTables.Text = "Tables";
            btnTables.ToolTip = null;
            btnTables.Click += ListBarClick;
            // 
            // btnColumns
            // 
            btnColumns.AutoSize = false;
            btnColumns.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            btnColumns.BackColor = System.Drawing.Color.White;
            btnColumns.Dock = DockStyle.Fill;
            btnColumns.Location = new System.Drawing.Point(0, 33);
            btnColumns.Name = "btnColumns";
            btnColumns.ShowImage = true;
            btnColumns.Size = new System.Drawing.Size(133, 33);
            btnColumns.TabIndex = 13;
            btnColumns.Tag = "Columns";
            btnColumns.Text = "Columns";
            btnColumns.ToolTip = null;
            btnColumns.Click += ListBarClick;
            // 
            // btnValues
            // 
            btnValues.AutoSize = false;
            btnValues.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            btnValues.BackColor = System.Drawing.Color.White;
            btnValues.Dock = DockStyle.Fill;
            btnValues.Location = new System.Drawing.Point(0, 66);
            btnValues.Name = "btnValues";
            btnValues.ShowImage = true;
            btnValues.Size = new System.Drawing.Size(133, 33);
            btnValues.TabIndex = 14;
            btnValues.Tag = "Values";
            btnValues.Text = "Values";
            btnValues.ToolTip = null;
            btnValues.Click += ListBarClick;
            // 
            // btnParameters
            // 
            btnParameters.AutoSize = false;
            btnParameters.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            btnParameters.BackColor = System.Drawing.Color.White;
            btnParameters.Dock = DockStyle.Fill;
            btnParameters.Location = new System.Drawing.Point(0, 198);
            btnParameters.Name = "btnParameters";
            btnParameters.ShowImage = true;
            btnParameters.Size = new System.Drawing.Size(133, 33);
            btnParameters.TabIndex = 18;
            btnParameters.Tag = "Parameters";
            btnParameters.Text = "Parameters";
            btnParameters.ToolTip = null;
            btnParameters.Click += ListBarClick;
            // 
            // btnWhereInValues
            // 
            btnWhereInValues.AutoSize = false;
            btnWhereInValues.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            btnWhereInValues.BackColor = System.Drawing.Color.White;
            btnWhereInValues.Dock = DockStyle.Fill;
            btnWhereInValues.Location = new System.Drawing.Point(0, 99);
            btnWhereInValues.Name = "btnWhereInValues";
            btnWhereInValues.ShowImage = true;
            btnWhereInValues.Size = new System.Drawing.Size(133, 33);
            btnWhereInValues.TabIndex = 15;
            btnWhereInValues.Tag = "WHERE IN values";
            btnWhereInValues.Text = "Where in values";
            btnWhereInValues.ToolTip = null;
            btnWhereInValues.Click += ListBarClick;
            // 
            // btnVariables
            // 
            btnVariables.AutoSize = false;
            btnVariables.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            btnVariables.BackColor = System.Drawing.Color.White;
            btnVariables.Dock = DockStyle.Fill;
            btnVariables.Location = new System.Drawing.Point(0, 165);
            btnVariables.Name = "btnVariables";
            btnVariables.ShowImage = true;
            btnVariables.Size = new System.Drawing.Size(133, 33);
            btnVariables.TabIndex = 17;
            btnVariables.Tag = "Variables";
            btnVariables.Text = "Variables";
            btnVariables.ToolTip = null;
            btnVariables.Click += ListBarClick;
            // 
            // btnAssignments
            // 
            btnAssignments.AutoSize = false;
            btnAssignments.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            btnAssignments.BackColor = System.Drawing.Color.White;
            btnAssignments.Dock = DockStyle.Fill;
            btnAssignments.Location = new System.Drawing.Point(0, 132);
            btnAssignments.Name = "btnAssignments";
            btnAssignments.ShowImage = true;
            btnAssignments.Size = new System.Drawing.Size(133, 33);
            btnAssignments.TabIndex = 16;
            btnAssignments.Tag = "Assignments";
            btnAssignments.Text = "Assignments";
            btnAssignments.ToolTip = null;
            btnAssignments.Click += ListBarClick;
            // 
            // tlpExpressions
            // 
            tlpExpressions.AutoSize = true;
            tlpExpressions.ColumnCount = 1;
            tlpExpressions.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tlpExpressions.Controls.Add(btnLogical, 0, 2);
            tlpExpressions.Controls.Add(btnArithmetic, 0, 0);
            tlpExpressions.Controls.Add(btnComparison, 0, 1);
            tlpExpressions.Dock = DockStyle.Fill;
            tlpExpressions.Location = new System.Drawing.Point(20, 429);
            tlpExpressions.Margin = new System.Windows.Forms.Padding(0);
            tlpExpressions.Name = "tlpExpressions";
            tlpExpressions.RowCount = 3;
            tlpExpressions.RowStyles.Add(new RowStyle());
            tlpExpressions.RowStyles.Add(new RowStyle());
            tlpExpressions.RowStyles.Add(new RowStyle());
            tlpExpressions.Size = new System.Drawing.Size(133, 99);
            tlpExpressions.TabIndex = 23;
            tlpExpressions.Visible = false;
            // 
            // btnLogical
            // 
            btnLogical.AutoSize = false;
            btnLogical.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            btnLogical.BackColor = System.Drawing.Color.White;
            btnLogical.Dock = DockStyle.Fill;
            btnLogical.Location = new System.Drawing.Point(0, 66);
            btnLogical.Name = "btnLogical";
            btnLogical.ShowImage = true;
            btnLogical.Size = new System.Drawing.Size(133, 33);
            btnLogical.TabIndex = 21;
            btnLogical.Tag = "Logical";
            btnLogical.Text = "Logical";
            btnLogical.ToolTip = null;
            btnLogical.Click += ExpressionsBarClick;
            // 
            // btnArithmetic
            // 
            btnArithmetic.AutoSize = false;
            btnArithmetic.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            btnArithmetic.BackColor = System.Drawing.Color.White;
            btnArithmetic.Dock = DockStyle.Fill;
            btnArithmetic.Location = new System.Drawing.Point(0, 0);
            btnArithmetic.Name = "btnArithmetic";
            btnArithmetic.ShowImage = true;
            btnArithmetic.Size = new System.Drawing.Size(133, 33);
            btnArithmetic.TabIndex = 19;
            btnArithmetic.Tag = "Arithmetic";
            btnArithmetic.Text = "Arithmetic";
            btnArithmetic.ToolTip = null;
            btnArithmetic.Click += ExpressionsBarClick;
            // 
            // btnComparison
            // 
            btnComparison.AutoSize = false;
            btnComparison.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            btnComparison.BackColor = System.Drawing.Color.White;
            btnComparison.Dock = DockStyle.Fill;
            btnComparison.Location = new System.Drawing.Point(0, 33);
            btnComparison.Name = "btnComparison";
            btnComparison.ShowImage = true;
            btnComparison.Size = new System.Drawing.Size(133, 33);
            btnComparison.TabIndex = 20;
            btnComparison.Tag = "Comparison";
            btnComparison.Text = "Comparison";
            btnComparison.ToolTip = null;
            btnComparison.Click += ExpressionsBarClick;
            // 
            // btnNew
            // 
            btnNew.Anchor = AnchorStyles.Left;
            btnNew.AutoSize = false;
            btnNew.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            btnNew.BackColor = System.Drawing.Color.White;
            btnNew.ForeColor = System.Drawing.Color.FromArgb(38, 38, 38);
            btnNew.Location = new System.Drawing.Point(193, 0);
            btnNew.Name = "btnNew";
            btnNew.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            btnNew.ShowImage = true;
            btnNew.Size = new System.Drawing.Size(85, 28);
            btnNew.TabIndex = 450;
            btnNew.Text = "New...";
            btnNew.ToolTip = "Create new formatting profile with default options";
            btnNew.Click += ProfileNew;
            // 
            // btnCopy
            // 
            btnCopy.Anchor = AnchorStyles.Left;
            btnCopy.AutoSize = false;
            btnCopy.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            btnCopy.BackColor = System.Drawing.Color.White;
            btnCopy.ForeColor = System.Drawing.Color.FromArgb(38, 38, 38);
            btnCopy.Location = new System.Drawing.Point(366, 0);
            btnCopy.Name = "btnCopy";
            btnCopy.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            btnCopy.ShowImage = true;
            btnCopy.Size = new System.Drawing.Size(88, 28);
            btnCopy.TabIndex = 450;
            btnCopy.Text = "Copy...";
            btnCopy.ToolTip = "Create new formatting profile with same options as selected profile";
            btnCopy.Click += ProfileCopy;
            // 
            // tlpMainToolbar
            // 
            tlpMainToolbar.AutoSize = true;
            tlpMainToolbar.ColumnCount = 9;
            tlpMain.SetColumnSpan(tlpMainToolbar, 3);
            tlpMainToolbar.ColumnStyles.Add(new ColumnStyle());
            tlpMainToolbar.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 150F));
            tlpMainToolbar.ColumnStyles.Add(new ColumnStyle());
            tlpMainToolbar.ColumnStyles.Add(new ColumnStyle());
            tlpMainToolbar.ColumnStyles.Add(new ColumnStyle());
            tlpMainToolbar.ColumnStyles.Add(new ColumnStyle());
            tlpMainToolbar.ColumnStyles.Add(new ColumnStyle());
            tlpMainToolbar.ColumnStyles.Add(new ColumnStyle());
            tlpMainToolbar.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tlpMainToolbar.Controls.Add(btnEdit, 4, 0);
            tlpMainToolbar.Controls.Add(lblFormattingTemplate, 0, 0);
            tlpMainToolbar.Controls.Add(btnDelete, 6, 0);
            tlpMainToolbar.Controls.Add(cmbTemplates, 1, 0);
            tlpMainToolbar.Controls.Add(btnCopy, 5, 0);
            tlpMainToolbar.Controls.Add(btnNew, 3, 0);
            tlpMainToolbar.Controls.Add(btnPreviewUserCode, 8, 0);
            tlpMainToolbar.Controls.Add(btnSetAsActive, 7, 0);
            tlpMainToolbar.Dock = DockStyle.Fill;
            tlpMainToolbar.Location = new System.Drawing.Point(23, 0);
            tlpMainToolbar.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            tlpMainToolbar.Name = "tlpMainToolbar";
            tlpMainToolbar.RowCount = 1;
            tlpMainToolbar.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tlpMainToolbar.Size = new System.Drawing.Size(1168, 28);
            tlpMainToolbar.TabIndex = 451;
            // 
            // btnEdit
            // 
            btnEdit.Anchor = AnchorStyles.Left;
            btnEdit.AutoSize = false;
            btnEdit.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            btnEdit.BackColor = System.Drawing.Color.White;
            btnEdit.ForeColor = System.Drawing.Color.FromArgb(38, 38, 38);
            btnEdit.Location = new System.Drawing.Point(278, 0);
            btnEdit.Name = "btnEdit";
            btnEdit.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            btnEdit.ShowImage = true;
            btnEdit.Size = new System.Drawing.Size(88, 28);
            btnEdit.TabIndex = 453;
            btnEdit.Text = "Edit...";
            btnEdit.ToolTip = "Edit name, author and description for custom made formatting profiles";
            btnEdit.Click += ProfileEdit;
            // 
            // lblFormattingTemplate
            // 
            lblFormattingTemplate.Anchor = AnchorStyles.Left;
            lblFormattingTemplate.AutoSize = true;
            lblFormattingTemplate.BackColor = System.Drawing.Color.Transparent;
            lblFormattingTemplate.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            lblFormattingTemplate.Location = new System.Drawing.Point(0, 7);
            lblFormattingTemplate.Margin = new System.Windows.Forms.Padding(0);
            lblFormattingTemplate.Name = "lblFormattingTemplate";
            lblFormattingTemplate.Size = new System.Drawing.Size(43, 13);
            lblFormattingTemplate.TabIndex = 0;
            lblFormattingTemplate.Text = "Profile:";
            lblFormattingTemplate.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnDelete
            // 
            btnDelete.Anchor = AnchorStyles.Left;
            btnDelete.AutoSize = false;
            btnDelete.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            btnDelete.BackColor = System.Drawing.Color.White;
            btnDelete.ForeColor = System.Drawing.Color.FromArgb(38, 38, 38);
            btnDelete.Location = new System.Drawing.Point(454, 0);
            btnDelete.Name = "btnDelete";
            btnDelete.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            btnDelete.ShowImage = true;
            btnDelete.Size = new System.Drawing.Size(85, 28);
            btnDelete.TabIndex = 450;
            btnDelete.Text = "Delete";
            btnDelete.ToolTip = "Delete selected formatting profile";
            btnDelete.Click += BtnStripDeleteClick;
            // 
            // cmbTemplates
            // 
            cmbTemplates.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            cmbTemplates.BackColor = System.Drawing.Color.White;
            cmbTemplates.BorderStyle = Janus.Windows.UI.BorderStyle.Flat;
            cmbTemplates.ComboStyle = ComboStyle.DropDownList;
            cmbTemplates.ControlAppearance.ButtonAppearance = ButtonAppearance.Regular;
            cmbTemplates.ControlAppearance.ControlColor = System.Drawing.Color.White;
            cmbTemplates.ControlAppearance.ControlTextColor = System.Drawing.Color.FromArgb(68, 68, 68);
            cmbTemplates.ControlAppearance.HoverBaseColor = System.Drawing.Color.FromArgb(223, 223, 223);
            cmbTemplates.ControlAppearance.ScrollBarColor = System.Drawing.Color.FromArgb(223, 223, 223);
            cmbTemplates.ControlAppearance.WindowColor = System.Drawing.Color.White;
            cmbTemplates.ControlAppearance.WindowTextColor = System.Drawing.Color.FromArgb(38, 38, 38);
            cmbTemplates.FlatBorderColor = System.Drawing.Color.FromArgb(171, 171, 171);
            cmbTemplates.ForeColor = System.Drawing.Color.FromArgb(38, 38, 38);
            cmbTemplates.Location = new System.Drawing.Point(46, 3);
            cmbTemplates.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            cmbTemplates.Name = "cmbTemplates";
            cmbTemplates.SelectedItemFormatStyle.BackColor = System.Drawing.Color.FromArgb(223, 223, 223);
            cmbTemplates.SelectedItemFormatStyle.ForeColor = System.Drawing.Color.FromArgb(38, 38, 38);
            cmbTemplates.Size = new System.Drawing.Size(144, 22);
            cmbTemplates.StateStyles.DisabledFormatStyle.BackColor = System.Drawing.Color.FromArgb(246, 246, 246);
            cmbTemplates.StateStyles.DisabledFormatStyle.ForeColor = System.Drawing.Color.FromArgb(160, 160, 160);
            cmbTemplates.StateStyles.FormatStyle.BackColor = System.Drawing.Color.White;
            cmbTemplates.StateStyles.FormatStyle.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            cmbTemplates.StateStyles.PressedFormatStyle.BackColor = System.Drawing.Color.FromArgb(223, 223, 223);
            cmbTemplates.StateStyles.PressedFormatStyle.ForeColor = System.Drawing.Color.FromArgb(38, 38, 38);
            cmbTemplates.StateStyles.SelectedFormatStyle.BackColor = System.Drawing.Color.FromArgb(223, 223, 223);
            cmbTemplates.StateStyles.SelectedFormatStyle.ForeColor = System.Drawing.Color.FromArgb(38, 38, 38);
            cmbTemplates.TabIndex = 1;
            cmbTemplates.UseCompatibleTextRendering = false;
            cmbTemplates.UseThemes = false;
            cmbTemplates.VisualStyle = VisualStyle.Office2003;
            cmbTemplates.SelectedIndexChanged += cmbTemplatesSelectedIndexChanged;
            // 
            // btnPreviewUserCode
            // 
            btnPreviewUserCode.Anchor = AnchorStyles.Right;
            btnPreviewUserCode.AutoSize = false;
            btnPreviewUserCode.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            btnPreviewUserCode.BackColor = System.Drawing.Color.White;
            btnPreviewUserCode.ForeColor = System.Drawing.Color.FromArgb(38, 38, 38);
            btnPreviewUserCode.Location = new System.Drawing.Point(1028, 0);
            btnPreviewUserCode.Margin = new System.Windows.Forms.Padding(0, 0, 5, 0);
            btnPreviewUserCode.Name = "btnPreviewUserCode";
            btnPreviewUserCode.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            btnPreviewUserCode.ShowImage = true;
            btnPreviewUserCode.Size = new System.Drawing.Size(135, 28);
            btnPreviewUserCode.TabIndex = 451;
            btnPreviewUserCode.Text = "Use current SQL";
            btnPreviewUserCode.ToolTip = "Preview using the SQL in the existing query window";
            btnPreviewUserCode.Click += PreviewUserCode;
            // 
            // btnSetAsActive
            // 
            btnSetAsActive.Anchor = AnchorStyles.Left;
            btnSetAsActive.AutoSize = false;
            btnSetAsActive.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            btnSetAsActive.BackColor = System.Drawing.Color.White;
            btnSetAsActive.ForeColor = System.Drawing.Color.FromArgb(38, 38, 38);
            btnSetAsActive.Location = new System.Drawing.Point(539, 0);
            btnSetAsActive.Name = "btnSetAsActive";
            btnSetAsActive.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            btnSetAsActive.ShowImage = true;
            btnSetAsActive.Size = new System.Drawing.Size(113, 28);
            btnSetAsActive.TabIndex = 454;
            btnSetAsActive.Text = "Set as active";
            btnSetAsActive.ToolTip = "Set selected formatting profile as active formatting profile";
            btnSetAsActive.Click += ProfileSetAsActive;
            // 
            // tlpMain
            // 
            tlpMain.ColumnCount = 3;
            tlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 159F));
            tlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 425F));
            tlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tlpMain.Controls.Add(edtExample, 2, 2);
            tlpMain.Controls.Add(tlpMainToolbar, 0, 0);
            tlpMain.Controls.Add(tabsFormattingOptions, 1, 2);
            tlpMain.Controls.Add(tlpTabBar, 0, 2);
            tlpMain.Dock = DockStyle.Fill;
            tlpMain.Location = new System.Drawing.Point(3, 50);
            tlpMain.Name = "tlpMain";
            tlpMain.Padding = new System.Windows.Forms.Padding(20, 0, 0, 40);
            tlpMain.RowCount = 3;
            tlpMain.RowStyles.Add(new RowStyle());
            tlpMain.RowStyles.Add(new RowStyle());
            tlpMain.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tlpMain.Size = new System.Drawing.Size(1194, 597);
            tlpMain.TabIndex = 452;
            // 
            // tabsFormattingOptions
            // 
            tabsFormattingOptions.Controls.Add(tabGeneral);
            tabsFormattingOptions.Controls.Add(tabCapitalization);
            tabsFormattingOptions.Controls.Add(tabComments);
            tabsFormattingOptions.Controls.Add(tabLists);
            tabsFormattingOptions.Controls.Add(tabStatements);
            tabsFormattingOptions.Controls.Add(tabExpressions);
            tabsFormattingOptions.Controls.Add(tabJoins);
            tabsFormattingOptions.Controls.Add(tabFlowControl);
            tabsFormattingOptions.Controls.Add(tabShortcuts);
            tabsFormattingOptions.Controls.Add(tabObfuscation);
            tabsFormattingOptions.Dock = DockStyle.Fill;
            tabsFormattingOptions.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            tabsFormattingOptions.ItemSize = new System.Drawing.Size(20, 20);
            tabsFormattingOptions.Location = new System.Drawing.Point(182, 31);
            tabsFormattingOptions.Multiline = true;
            tabsFormattingOptions.Name = "tabsFormattingOptions";
            tabsFormattingOptions.SelectedIndex = 0;
            tabsFormattingOptions.Size = new System.Drawing.Size(419, 523);
            tabsFormattingOptions.TabIndex = 444;
            tabsFormattingOptions.TabStop = false;
            tabsFormattingOptions.SelectedIndexChanged += FormattingOptionsSelectedIndexChanged;
            // 
            // tabGeneral
            // 
            tabGeneral.AutoScroll = true;
            tabGeneral.BackColor = System.Drawing.Color.White;
            tabGeneral.Controls.Add(pgGeneral);
            tabGeneral.Location = new System.Drawing.Point(4, 44);
            tabGeneral.Name = "tabGeneral";
            tabGeneral.Size = new System.Drawing.Size(411, 475);
            tabGeneral.TabIndex = 0;
            tabGeneral.TabStop = true;
            tabGeneral.Text = "General";
            // 
            // pgGeneral
            // 
            pgGeneral.AutoSize = true;
            pgGeneral.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            pgGeneral.BackColor = System.Drawing.Color.White;
            pgGeneral.Dock = DockStyle.Top;
            pgGeneral.FormattingOptions = null;
            pgGeneral.Location = new System.Drawing.Point(0, 0);
            pgGeneral.Margin = new System.Windows.Forms.Padding(4);
            pgGeneral.MinimumSize = new System.Drawing.Size(344, 665);
            pgGeneral.Name = "pgGeneral";
            pgGeneral.Size = new System.Drawing.Size(394, 665);
            pgGeneral.TabIndex = 0;
            // 
            // tabCapitalization
            // 
            tabCapitalization.AutoScroll = true;
            tabCapitalization.BackColor = System.Drawing.Color.White;
            tabCapitalization.Controls.Add(pgCapitalization);
            tabCapitalization.Location = new System.Drawing.Point(4, 44);
            tabCapitalization.Name = "tabCapitalization";
            tabCapitalization.Size = new System.Drawing.Size(421, 475);
            tabCapitalization.TabIndex = 1;
            tabCapitalization.TabStop = true;
            tabCapitalization.Text = "Capitalization";
            // 
            // pgCapitalization
            // 
            pgCapitalization.AutoSize = true;
            pgCapitalization.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            pgCapitalization.BackColor = System.Drawing.Color.White;
            pgCapitalization.Dock = DockStyle.Top;
            pgCapitalization.FormattingOptions = null;
            pgCapitalization.Location = new System.Drawing.Point(0, 0);
            pgCapitalization.Margin = new System.Windows.Forms.Padding(4);
            pgCapitalization.MaximumSize = new System.Drawing.Size(417, 200);
            pgCapitalization.Name = "pgCapitalization";
            pgCapitalization.Padding = new System.Windows.Forms.Padding(0, 0, 10, 0);
            pgCapitalization.Size = new System.Drawing.Size(417, 167);
            pgCapitalization.TabIndex = 0;
            // 
            // tabComments
            // 
            tabComments.AutoScroll = true;
            tabComments.BackColor = System.Drawing.Color.White;
            tabComments.Controls.Add(pgComments);
            tabComments.Location = new System.Drawing.Point(4, 44);
            tabComments.Name = "tabComments";
            tabComments.Size = new System.Drawing.Size(421, 475);
            tabComments.TabIndex = 2;
            tabComments.TabStop = true;
            tabComments.Text = "Comments";
            // 
            // pgComments
            // 
            pgComments.AutoSize = true;
            pgComments.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            pgComments.BackColor = System.Drawing.Color.White;
            pgComments.Dock = DockStyle.Top;
            pgComments.FormattingOptions = null;
            pgComments.Location = new System.Drawing.Point(0, 0);
            pgComments.Margin = new System.Windows.Forms.Padding(4);
            pgComments.Name = "pgComments";
            pgComments.Size = new System.Drawing.Size(421, 330);
            pgComments.TabIndex = 0;
            // 
            // tabLists
            // 
            tabLists.Controls.Add(tabListOptions);
            tabLists.Location = new System.Drawing.Point(4, 44);
            tabLists.Name = "tabLists";
            tabLists.Size = new System.Drawing.Size(421, 475);
            tabLists.TabIndex = 11;
            tabLists.Text = "Lists";
            tabLists.UseVisualStyleBackColor = true;
            // 
            // tabListOptions
            // 
            tabListOptions.Controls.Add(tabTables);
            tabListOptions.Controls.Add(tabColumns);
            tabListOptions.Controls.Add(tabValues);
            tabListOptions.Controls.Add(tabWhereInValues);
            tabListOptions.Controls.Add(tabAssignments);
            tabListOptions.Controls.Add(tabVariables);
            tabListOptions.Controls.Add(tabParameters);
            tabListOptions.Dock = DockStyle.Fill;
            tabListOptions.Location = new System.Drawing.Point(0, 0);
            tabListOptions.Name = "tabListOptions";
            tabListOptions.SelectedIndex = 0;
            tabListOptions.Size = new System.Drawing.Size(421, 475);
            tabListOptions.TabIndex = 0;
            // 
            // tabTables
            // 
            tabTables.AutoScroll = true;
            tabTables.BackColor = System.Drawing.Color.White;
            tabTables.Controls.Add(pgTables);
            tabTables.Location = new System.Drawing.Point(4, 22);
            tabTables.Name = "tabTables";
            tabTables.Padding = new System.Windows.Forms.Padding(3);
            tabTables.Size = new System.Drawing.Size(413, 449);
            tabTables.TabIndex = 0;
            tabTables.Text = "Tables";
            // 
            // pgTables
            // 
            pgTables.BackColor = System.Drawing.Color.White;
            pgTables.Dock = DockStyle.Top;
            pgTables.FormattingOptions = null;
            pgTables.Location = new System.Drawing.Point(3, 3);
            pgTables.Margin = new System.Windows.Forms.Padding(4);
            pgTables.Name = "pgTables";
            pgTables.Size = new System.Drawing.Size(407, 187);
            pgTables.TabIndex = 0;
            // 
            // tabColumns
            // 
            tabColumns.AutoScroll = true;
            tabColumns.BackColor = System.Drawing.Color.White;
            tabColumns.Controls.Add(pgColumns);
            tabColumns.Location = new System.Drawing.Point(4, 22);
            tabColumns.Name = "tabColumns";
            tabColumns.Padding = new System.Windows.Forms.Padding(3);
            tabColumns.Size = new System.Drawing.Size(184, 26);
            tabColumns.TabIndex = 1;
            tabColumns.Text = "Columns";
            // 
            // pgColumns
            // 
            pgColumns.BackColor = System.Drawing.Color.White;
            pgColumns.Dock = DockStyle.Top;
            pgColumns.FormattingOptions = null;
            pgColumns.Location = new System.Drawing.Point(3, 3);
            pgColumns.Margin = new System.Windows.Forms.Padding(4);
            pgColumns.Name = "pgColumns";
            pgColumns.Size = new System.Drawing.Size(161, 448);
            pgColumns.TabIndex = 0;
            // 
            // tabValues
            // 
            tabValues.AutoScroll = true;
            tabValues.BackColor = System.Drawing.Color.White;
            tabValues.Controls.Add(pgValues);
            tabValues.Location = new System.Drawing.Point(4, 22);
            tabValues.Name = "tabValues";
            tabValues.Padding = new System.Windows.Forms.Padding(3);
            tabValues.Size = new System.Drawing.Size(184, 26);
            tabValues.TabIndex = 2;
            tabValues.Text = "Values";
            // 
            // pgValues
            // 
            pgValues.BackColor = System.Drawing.Color.White;
            pgValues.Dock = DockStyle.Top;
            pgValues.FormattingOptions = null;
            pgValues.Location = new System.Drawing.Point(3, 3);
            pgValues.Margin = new System.Windows.Forms.Padding(4);
            pgValues.Name = "pgValues";
            pgValues.Size = new System.Drawing.Size(161, 451);
            pgValues.TabIndex = 0;
            // 
            // tabWhereInValues
            // 
            tabWhereInValues.AutoScroll = true;
            tabWhereInValues.BackColor = System.Drawing.Color.White;
            tabWhereInValues.Controls.Add(pgWhereInValues);
            tabWhereInValues.Location = new System.Drawing.Point(4, 22);
            tabWhereInValues.Name = "tabWhereInValues";
            tabWhereInValues.Padding = new System.Windows.Forms.Padding(3);
            tabWhereInValues.Size = new System.Drawing.Size(184, 26);
            tabWhereInValues.TabIndex = 3;
            tabWhereInValues.Text = "WHERE IN values";
            // 
            // pgWhereInValues
            // 
            pgWhereInValues.BackColor = System.Drawing.Color.White;
            pgWhereInValues.Dock = DockStyle.Top;
            pgWhereInValues.FormattingOptions = null;
            pgWhereInValues.Location = new System.Drawing.Point(3, 3);
            pgWhereInValues.Margin = new System.Windows.Forms.Padding(4);
            pgWhereInValues.Name = "pgWhereInValues";
            pgWhereInValues.Size = new System.Drawing.Size(161, 442);
            pgWhereInValues.TabIndex = 0;
            // 
            // tabAssignments
            // 
            tabAssignments.AutoScroll = true;
            tabAssignments.BackColor = System.Drawing.Color.White;
            tabAssignments.Controls.Add(pgAssignments);
            tabAssignments.Location = new System.Drawing.Point(4, 22);
            tabAssignments.Name = "tabAssignments";
            tabAssignments.Padding = new System.Windows.Forms.Padding(3);
            tabAssignments.Size = new System.Drawing.Size(184, 26);
            tabAssignments.TabIndex = 4;
            tabAssignments.Text = "Assignments";
            // 
            // pgAssignments
            // 
            pgAssignments.BackColor = System.Drawing.Color.White;
            pgAssignments.Dock = DockStyle.Top;
            pgAssignments.FormattingOptions = null;
            pgAssignments.Location = new System.Drawing.Point(3, 3);
            pgAssignments.Margin = new System.Windows.Forms.Padding(4);
            pgAssignments.Name = "pgAssignments";
            pgAssignments.Size = new System.Drawing.Size(161, 446);
            pgAssignments.TabIndex = 0;
            // 
            // tabVariables
            // 
            tabVariables.AutoScroll = true;
            tabVariables.BackColor = System.Drawing.Color.White;
            tabVariables.Controls.Add(pgVariables);
            tabVariables.Location = new System.Drawing.Point(4, 22);
            tabVariables.Name = "tabVariables";
            tabVariables.Padding = new System.Windows.Forms.Padding(3);
            tabVariables.Size = new System.Drawing.Size(184, 26);
            tabVariables.TabIndex = 5;
            tabVariables.Text = "Variables";
            // 
            // pgVariables
            // 
            pgVariables.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            pgVariables.BackColor = System.Drawing.Color.White;
            pgVariables.Dock = DockStyle.Top;
            pgVariables.FormattingOptions = null;
            pgVariables.Location = new System.Drawing.Point(3, 3);
            pgVariables.Margin = new System.Windows.Forms.Padding(4);
            pgVariables.Name = "pgVariables";
            pgVariables.Size = new System.Drawing.Size(161, 181);
            pgVariables.TabIndex = 0;
            // 
            // tabParameters
            // 
            tabParameters.AutoScroll = true;
            tabParameters.BackColor = System.Drawing.Color.White;
            tabParameters.Controls.Add(pgParameters);
            tabParameters.Location = new System.Drawing.Point(4, 22);
            tabParameters.Name = "tabParameters";
            tabParameters.Padding = new System.Windows.Forms.Padding(3);
            tabParameters.Size = new System.Drawing.Size(184, 26);
            tabParameters.TabIndex = 6;
            tabParameters.Text = "Parameters";
            // 
            // pgParameters
            // 
            pgParameters.BackColor = System.Drawing.Color.White;
            pgParameters.Dock = DockStyle.Top;
            pgParameters.FormattingOptions = null;
            pgParameters.Location = new System.Drawing.Point(3, 3);
            pgParameters.Margin = new System.Windows.Forms.Padding(4);
            pgParameters.Name = "pgParameters";
            pgParameters.Size = new System.Drawing.Size(161, 450);
            pgParameters.TabIndex = 0;
            // 
            // tabStatements
            // 
            tabStatements.AutoScroll = true;
            tabStatements.BackColor = System.Drawing.Color.White;
            tabStatements.Controls.Add(pgStatements);
            tabStatements.Location = new System.Drawing.Point(4, 44);
            tabStatements.Name = "tabStatements";
            tabStatements.Size = new System.Drawing.Size(421, 475);
            tabStatements.TabIndex = 5;
            tabStatements.TabStop = true;
            tabStatements.Text = "Statements";
            // 
            // pgStatements
            // 
            pgStatements.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            pgStatements.BackColor = System.Drawing.Color.White;
            pgStatements.Dock = DockStyle.Top;
            pgStatements.FormattingOptions = null;
            pgStatements.Location = new System.Drawing.Point(0, 0);
            pgStatements.Margin = new System.Windows.Forms.Padding(4);
            pgStatements.Name = "pgStatements";
            pgStatements.Size = new System.Drawing.Size(404, 916);
            pgStatements.TabIndex = 0;
            // 
            // tabExpressions
            // 
            tabExpressions.AutoScroll = true;
            tabExpressions.BackColor = System.Drawing.Color.White;
            tabExpressions.Controls.Add(tabExpressionsOptions);
            tabExpressions.Location = new System.Drawing.Point(4, 44);
            tabExpressions.Name = "tabExpressions";
            tabExpressions.Size = new System.Drawing.Size(421, 475);
            tabExpressions.TabIndex = 3;
            tabExpressions.TabStop = true;
            tabExpressions.Text = "Expressions";
            // 
            // tabExpressionsOptions
            // 
            tabExpressionsOptions.Controls.Add(tabArithmetic);
            tabExpressionsOptions.Controls.Add(tabComparison);
            tabExpressionsOptions.Controls.Add(tabLogical);
            tabExpressionsOptions.Dock = DockStyle.Fill;
            tabExpressionsOptions.Location = new System.Drawing.Point(0, 0);
            tabExpressionsOptions.Name = "tabExpressionsOptions";
            tabExpressionsOptions.SelectedIndex = 0;
            tabExpressionsOptions.Size = new System.Drawing.Size(421, 475);
            tabExpressionsOptions.TabIndex = 0;
            // 
            // tabArithmetic
            // 
            tabArithmetic.AutoScroll = true;
            tabArithmetic.BackColor = System.Drawing.Color.White;
            tabArithmetic.Controls.Add(pgArithmetic);
            tabArithmetic.Location = new System.Drawing.Point(4, 22);
            tabArithmetic.Name = "tabArithmetic";
            tabArithmetic.Padding = new System.Windows.Forms.Padding(3);
            tabArithmetic.Size = new System.Drawing.Size(413, 449);
            tabArithmetic.TabIndex = 0;
            tabArithmetic.Text = "Arithmetic";
            // 
            // pgArithmetic
            // 
            pgArithmetic.BackColor = System.Drawing.Color.White;
            pgArithmetic.Dock = DockStyle.Top;
            pgArithmetic.FormattingOptions = null;
            pgArithmetic.Location = new System.Drawing.Point(3, 3);
            pgArithmetic.Margin = new System.Windows.Forms.Padding(4);
            pgArithmetic.Name = "pgArithmetic";
            pgArithmetic.Size = new System.Drawing.Size(390, 559);
            pgArithmetic.TabIndex = 0;
            // 
            // tabComparison
            // 
            tabComparison.AutoScroll = true;
            tabComparison.BackColor = System.Drawing.Color.White;
            tabComparison.Controls.Add(pgComparison);
            tabComparison.Location = new System.Drawing.Point(4, 22);
            tabComparison.Name = "tabComparison";
            tabComparison.Padding = new System.Windows.Forms.Padding(3);
            tabComparison.Size = new System.Drawing.Size(184, 6);
            tabComparison.TabIndex = 1;
            tabComparison.Text = "Comparison";
            // 
            // pgComparison
            // 
            pgComparison.BackColor = System.Drawing.Color.White;
            pgComparison.Dock = DockStyle.Top;
            pgComparison.FormattingOptions = null;
            pgComparison.Location = new System.Drawing.Point(3, 3);
            pgComparison.Margin = new System.Windows.Forms.Padding(4);
            pgComparison.Name = "pgComparison";
            pgComparison.Size = new System.Drawing.Size(161, 558);
            pgComparison.TabIndex = 0;
            // 
            // tabLogical
            // 
            tabLogical.AutoScroll = true;
            tabLogical.BackColor = System.Drawing.Color.White;
            tabLogical.Controls.Add(pgLogical);
            tabLogical.Location = new System.Drawing.Point(4, 22);
            tabLogical.Name = "tabLogical";
            tabLogical.Padding = new System.Windows.Forms.Padding(3);
            tabLogical.Size = new System.Drawing.Size(184, 6);
            tabLogical.TabIndex = 2;
            tabLogical.Text = "Logical";
            // 
            // pgLogical
            // 
            pgLogical.BackColor = System.Drawing.Color.White;
            pgLogical.Dock = DockStyle.Top;
            pgLogical.FormattingOptions = null;
            pgLogical.Location = new System.Drawing.Point(3, 3);
            pgLogical.Margin = new System.Windows.Forms.Padding(4);
            pgLogical.Name = "pgLogical";
            pgLogical.Size = new System.Drawing.Size(161, 534);
            pgLogical.TabIndex = 0;
            // 
            // tabJoins
            // 
            tabJoins.AutoScroll = true;
            tabJoins.BackColor = System.Drawing.Color.White;
            tabJoins.Controls.Add(pgJoins);
            tabJoins.Location = new System.Drawing.Point(4, 44);
            tabJoins.Name = "tabJoins";
            tabJoins.Size = new System.Drawing.Size(421, 475);
            tabJoins.TabIndex = 6;
            tabJoins.TabStop = true;
            tabJoins.Text = "Joins";
            // 
            // pgJoins
            // 
            pgJoins.AutoSize = true;
            pgJoins.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            pgJoins.BackColor = System.Drawing.Color.White;
            pgJoins.Dock = DockStyle.Top;
            pgJoins.FormattingOptions = null;
            pgJoins.Location = new System.Drawing.Point(0, 0);
            pgJoins.Margin = new System.Windows.Forms.Padding(4);
            pgJoins.Name = "pgJoins";
            pgJoins.Size = new System.Drawing.Size(404, 487);
            pgJoins.TabIndex = 0;
            // 
            // tabFlowControl
            // 
            tabFlowControl.AutoScroll = true;
            tabFlowControl.BackColor = System.Drawing.Color.White;
            tabFlowControl.Controls.Add(pgFlowControls);
            tabFlowControl.Location = new System.Drawing.Point(4, 44);
            tabFlowControl.Name = "tabFlowControl";
            tabFlowControl.Size = new System.Drawing.Size(421, 475);
            tabFlowControl.TabIndex = 9;
            tabFlowControl.TabStop = true;
            tabFlowControl.Text = "Flow Control";
            // 
            // pgFlowControls
            // 
            pgFlowControls.AutoSize = true;
            pgFlowControls.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            pgFlowControls.BackColor = System.Drawing.Color.White;
            pgFlowControls.Dock = DockStyle.Top;
            pgFlowControls.FormattingOptions = null;
            pgFlowControls.Location = new System.Drawing.Point(0, 0);
            pgFlowControls.Margin = new System.Windows.Forms.Padding(4);
            pgFlowControls.Name = "pgFlowControls";
            pgFlowControls.Size = new System.Drawing.Size(421, 353);
            pgFlowControls.TabIndex = 0;
            // 
            // tabShortcuts
            // 
            tabShortcuts.AutoScroll = true;
            tabShortcuts.BackColor = System.Drawing.Color.White;
            tabShortcuts.Controls.Add(pgShortcutOptions);
            tabShortcuts.Location = new System.Drawing.Point(4, 44);
            tabShortcuts.Name = "tabShortcuts";
            tabShortcuts.Padding = new System.Windows.Forms.Padding(3);
            tabShortcuts.Size = new System.Drawing.Size(421, 475);
            tabShortcuts.TabIndex = 10;
            tabShortcuts.Text = "Shortcuts";
            // 
            // pgShortcutOptions
            // 
            pgShortcutOptions.BackColor = System.Drawing.Color.White;
            pgShortcutOptions.Dock = DockStyle.Top;
            pgShortcutOptions.Location = new System.Drawing.Point(3, 3);
            pgShortcutOptions.Margin = new System.Windows.Forms.Padding(4);
            pgShortcutOptions.Name = "pgShortcutOptions";
            pgShortcutOptions.Size = new System.Drawing.Size(398, 587);
            pgShortcutOptions.TabIndex = 0;
            // 
            // tabObfuscation
            // 
            tabObfuscation.AutoScroll = true;
            tabObfuscation.BackColor = System.Drawing.Color.White;
            tabObfuscation.Controls.Add(pgObfuscation);
            tabObfuscation.Location = new System.Drawing.Point(4, 44);
            tabObfuscation.Name = "tabObfuscation";
            tabObfuscation.Padding = new System.Windows.Forms.Padding(3);
            tabObfuscation.Size = new System.Drawing.Size(421, 475);
            tabObfuscation.TabIndex = 12;
            tabObfuscation.Text = "Obfuscation";
            // 
            // pgObfuscation
            // 
            pgObfuscation.BackColor = System.Drawing.Color.White;
            pgObfuscation.Dock = DockStyle.Top;
            pgObfuscation.Location = new System.Drawing.Point(3, 3);
            pgObfuscation.Margin = new System.Windows.Forms.Padding(4);
            pgObfuscation.Name = "pgObfuscation";
            pgObfuscation.Padding = new System.Windows.Forms.Padding(0, 10, 0, 0);
            pgObfuscation.Size = new System.Drawing.Size(415, 134);
            pgObfuscation.TabIndex = 0;
            // 
            // FormattingOptionsSecond
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            AutoScroll = true;
            CancelButton = btnCancel;
            ClientSize = new System.Drawing.Size(1200, 650);
            Controls.Add(tlpMain);
            Controls.Add(TopRebar1);
            HelpButton = true;
            Margin = new System.Windows.Forms.Padding(4);
            MaximizeBox = false;
            MinimizeBox = false;
            MinimumSize = new System.Drawing.Size(1200, 650);
            Name = "FormattingOptionsSecond";
            Padding = new System.Windows.Forms.Padding(3);
            Resizable = true;
            ShowHelpButton = true;
            ShowInTaskbar = true;
            ShowMinimizeMaximize = true;
            Text = "Options";
            FormClosing += FormattingOptionsSecondFormClosing;
            Load += FormattingOptionsSecondLoad;
            Shown += FormattingOptionsSecondShown;
            VisibleChanged += FormattingOptionsSecondVisibleChanged;
            Controls.SetChildIndex(TopRebar1, 0);
            Controls.SetChildIndex(tlpMain, 0);
            Controls.SetChildIndex(usrBottomBar, 0);
            usrBottomBar.ResumeLayout(false);
            usrBottomBar.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(uiPreviewCommandManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(BottomRebar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(LeftRebar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(RightRebar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(TopRebar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(uiCommandBar1)).EndInit();
            tableLayoutPanel23.ResumeLayout(false);
            tlpTabBar.ResumeLayout(false);
            tlpTabBar.PerformLayout();
            tlpLists.ResumeLayout(false);
            tlpExpressions.ResumeLayout(false);
            tlpMainToolbar.ResumeLayout(false);
            tlpMainToolbar.PerformLayout();
            tlpMain.ResumeLayout(false);
            tlpMain.PerformLayout();
            tabsFormattingOptions.ResumeLayout(false);
            tabGeneral.ResumeLayout(false);
            tabGeneral.PerformLayout();
            tabCapitalization.ResumeLayout(false);
            tabCapitalization.PerformLayout();
            tabComments.ResumeLayout(false);
            tabComments.PerformLayout();
            tabLists.ResumeLayout(false);
            tabListOptions.ResumeLayout(false);
            tabTables.ResumeLayout(false);
            tabColumns.ResumeLayout(false);
            tabValues.ResumeLayout(false);
            tabWhereInValues.ResumeLayout(false);
            tabAssignments.ResumeLayout(false);
            tabVariables.ResumeLayout(false);
            tabParameters.ResumeLayout(false);
            tabStatements.ResumeLayout(false);
            tabExpressions.ResumeLayout(false);
            tabExpressionsOptions.ResumeLayout(false);
            tabArithmetic.ResumeLayout(false);
            tabComparison.ResumeLayout(false);
            tabLogical.ResumeLayout(false);
            tabJoins.ResumeLayout(false);
            tabJoins.PerformLayout();
            tabFlowControl.ResumeLayout(false);
            tabFlowControl.PerformLayout();
            tabShortcuts.ResumeLayout(false);
            tabObfuscation.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }
        #endregion

        #region Designer fields

        /// <summary>
        /// Created by InitializeComponent for the command manager and tooltip, and disposed in
        /// Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button btnImport;
        private System.Windows.Forms.Button btnExport;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnDefaults;
        private System.Windows.Forms.Button btnOK;
        /// <summary>
        /// Holds the main settings pages. GetFormattingExampleQuery and ShowTab work through its
        /// pages, and EdtExampleMouseEnter reads its SelectedIndex.
        /// </summary>
        private Common.Formatting.UI.Controls.TablessControl tabsFormattingOptions;
        private TabPage tabGeneral;
        private Label lblArithmetic;
        private TabPage tabCapitalization;
        private TabPage tabComments;
        private TabPage tabExpressions;
        private TabPage tabStatements;
        private TabPage tabJoins;
        private TabPage tabFlowControl;
        private ToolTip ttFormattingOptions;
        /// <summary>
        /// The preview viewer. It shows formatted example or user SQL, highlights lines changed
        /// since the previous settings, and its text changes feed m_customPreviewCode.
        /// </summary>
        private Common.MergeDiff.UI.DifferenceViewerUI edtExample;
        private UICommandBar uiCommandBar1;
        private UICommandManager uiPreviewCommandManager;
        private UICommand Command0;
        private UICommand Command6;
        private UICheckBox chkDefault;
        private TableLayoutPanel tableLayoutPanel23;
        /// <summary>
        /// The left button bar. TabBarClick, HideButtonImages and DeselectBarButtons walk it
        /// together with the nested tlpLists and tlpExpressions panels.
        /// </summary>
        private TableLayoutPanel tlpTabBar;
        private AxMetroButton btnFlowControl;
        private AxMetroButton btnStatements;
        private AxMetroButton btnExpressions;
        private AxMetroButton btnComments;
        private AxMetroButton btnCapitalization;
        private AxMetroButton btnGeneral;
        private AxMetroButton btnNew;
        private AxMetroButton btnCopy;
        private TableLayoutPanel tlpMainToolbar;
        private Label lblFormattingTemplate;
        /// <summary>
        /// Lists the profiles of Collection. Each entry's DataRow is the FormattingOptions object
        /// that the profile actions work on.
        /// </summary>
        private UIComboBox cmbTemplates;
        private TableLayoutPanel tlpMain;
        private UIRebar BottomRebar1;
        private UIRebar LeftRebar1;
        private UIRebar RightRebar1;
        private UIRebar TopRebar1;
        private AxMetroButton btnPreviewUserCode;
        private TabPage tabShortcuts;
        private AxMetroButton btnShortcuts;
        private Controls.Options.ShortcutOptionsControl pgShortcutOptions;
        private AxMetroButton btnEdit;
        private AxMetroButton btnDelete;
        private Controls.Options.General pgGeneral;
        private Controls.Options.Capitalization pgCapitalization;
        private Controls.Options.Comments pgComments;
        private Controls.Options.Joins pgJoins;
        private Controls.Options.FlowControls pgFlowControls;
        private AxMetroButton btnLogical;
        private AxMetroButton btnComparison;
        private AxMetroButton btnArithmetic;
        private AxMetroButton btnParameters;
        private AxMetroButton btnVariables;
        private AxMetroButton btnAssignments;
        private AxMetroButton btnWhereInValues;
        private AxMetroButton btnValues;
        private AxMetroButton btnColumns;
        private AxMetroButton btnTables;
        private AxMetroButton btnLists;
        private TabPage tabLists;
        private Common.Formatting.UI.Controls.TablessControl tabListOptions;
        private TabPage tabTables;
        private Controls.Options.Lists.Tables pgTables;
        private TabPage tabColumns;
        private Controls.Options.Lists.Columns pgColumns;
        private TableLayoutPanel tlpLists;
        private TableLayoutPanel tlpExpressions;
        private TabPage tabValues;
        private Controls.Options.Lists.Values pgValues;
        private TabPage tabWhereInValues;
        private Controls.Options.Lists.WhereInValues pgWhereInValues;
        private TabPage tabAssignments;
        private Controls.Options.Lists.Assignments pgAssignments;
        private TabPage tabVariables;
        private Controls.Options.Lists.Variables pgVariables;
        private TabPage tabParameters;
        private Controls.Options.Lists.Parameters pgParameters;
        private Common.Formatting.UI.Controls.TablessControl tabExpressionsOptions;
        private TabPage tabArithmetic;
        private Controls.Options.Expressions.Arithmetic pgArithmetic;
        private TabPage tabComparison;
        private Controls.Options.Expressions.Comparison pgComparison;
        private TabPage tabLogical;
        private Controls.Options.Expressions.Logical pgLogical;
        private Controls.Options.Statements pgStatements;
        private AxMetroButton btnJoins;
        private AxMetroButton axObfuscation;
        private TabPage tabObfuscation;
        private Controls.Options.Obfuscation pgObfuscation;
        private AxMetroButton btnSetAsActive;

        #endregion
       #endregion
    }
}
