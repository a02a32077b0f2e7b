/*
 * Hosts a modal options dialog in which an accordion list on the left chooses which page a
 * navigation frame on the right shows, and each page holds one settings control. ShowOptions is
 * the entry point: it stores the Autocomplete engine, hands it and the shortcut callbacks to the
 * page controls, loads current values into them, shows the dialog and, on OK, writes every page
 * back through SaveOptions. Import, Export and the personal-defaults handlers move the same page
 * values to and from CompleteOptions XML files instead of the live options. Static fields keep the
 * last used file and the window geometry for later instances. Static helpers quote and split SQL
 * object names using square brackets or double quotes.
 */
#region Using Directives

using SelsaRen.Common.Formatting.Autocomplete;
using SelsaRen.Common.Formatting.CRUD;
using SelsaRen.Common.Formatting.SyntaxHighlighting;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Complete.Forms;
using SelsaRen.Complete.Helpers;
using SelsaRen.Complete.Properties;
using SelsaRen.Complete.Types;
using DevExpress.XtraEditors;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows.Forms;

#pragma warning disable 612

#endregion Using Directives

namespace SelsaRen.Complete.Forms
{
    /// <summary>
    /// CompleteOptions form class
    /// </summary>
    public class OptionsForm : XtraForm
    {
        #region Private Variables

        private const string ANY_DATABASE = "<Database>";
        private const string ANY_SERVER = "<Server>";
        private const string VS2010 = "VS10";
        private const string VS2012 = "VS11";
        private const string VS2013 = "VS12";
        private const string VS2015 = "VS14";

        /// <summary>
        /// The live engine whose Options the pages edit. The constructor sets it and ShowOptions
        /// sets it again. LoadValueOptions and SaveValueOptions dereference it without a check, so
        /// ShowOptions returns before reaching them when it is null.
        /// </summary>
        private Autocomplete m_autocomplete = null;
        private IAutocompleteProvider m_autocompleteProvider = null;
        private string m_dbAlias;
        private readonly List<string> m_listOfAlerts = new List<string>();
        private readonly List<string> m_listOfSnippets = new List<string>();
        private string m_nameAlias;
        private string m_objectAlias;
        private string m_serverAlias;

        /// <summary>
        /// Collects the server and database names passed to AddDatabases. ClearServers empties only
        /// this collection, not the lists that the Aliases and Tab coloring pages keep.
        /// </summary>
        private readonly ServerCollector m_servers = new ServerCollector();
        private Dictionary<string, string> m_allShortcuts = new Dictionary<string, string>();
        private SyntaxHighlighterTabs m_syntaxHighlighterTabs = null;
        /// <summary>
        /// Window geometry remembered across form instances in the process. A value of -1 means
        /// nothing has been saved yet; SaveSizeAndLocation fills all four on close, and
        /// LoadSizeAndLocation applies them when the form is shown.
        /// </summary>
        private static int s_heigh = -1;
        /// <summary>
        /// Stays empty until LastUsedFileName builds a default path. It is static, so the import
        /// and export dialogs of a later instance start from the same file.
        /// </summary>
        private static string s_lastUsedFileName = String.Empty;
        private static int s_locationX = -1;
        private static int s_locationY = -1;
        private static int s_width = -1;

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraBars.Navigation.NavigationFrame navigationFrame1;
        private DevExpress.XtraBars.Navigation.NavigationPage navigationPage1;
        private DevExpress.XtraBars.Navigation.NavigationPage pageGeneral;
        private DevExpress.XtraBars.Navigation.NavigationPage pageInserts;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraLayout.LayoutControl OptionsFormlayoutControl2ConvertedLayout;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private SelsaRen.Complete.Tabs.General tabGeneral;
        private SelsaRen.Complete.Tabs.Inserts tabInserts;
        private SelsaRen.Complete.Tabs.Hints tabHints;
        private SelsaRen.Complete.Controls.Options.Aliases tabAliases;
        private SelsaRen.Complete.Controls.Options.Crud tabSelect;
        private SelsaRen.Complete.Controls.Options.Crud tabInsert;
        private SelsaRen.Complete.Controls.Options.Crud tabUpdate;
        private SelsaRen.Complete.Controls.Options.Crud tabDelete;
        private SelsaRen.Complete.Controls.Options.ExecutedQueries tabExecutedQueries;
        private SelsaRen.Complete.Controls.Options.SchemaCache tabSchemaCache;
        private SelsaRen.Complete.Controls.Options.Shortcuts tabShortcuts;
        private SelsaRen.Complete.Controls.Options.Snippets tabSnippets;
        private SelsaRen.Complete.Controls.Options.TabColoring tabTabColoring;
        private SelsaRen.Complete.Controls.Options.ExecutionAlerts tabExecutionAlerts;
        private SelsaRen.Complete.Controls.Options.TabNavigation tabTabNavigation;
        private DevExpress.XtraBars.Navigation.NavigationPage pageHints;
        private DevExpress.XtraBars.Navigation.NavigationPage pageAliases;
        private DevExpress.XtraBars.Navigation.NavigationPage pageSelect;
        private DevExpress.XtraBars.Navigation.NavigationPage pageInsert;
        private DevExpress.XtraBars.Navigation.NavigationPage pageUpdate;
        private DevExpress.XtraBars.Navigation.NavigationPage pageDelete;
        private DevExpress.XtraBars.Navigation.NavigationPage pageExecutedQueries;
        private DevExpress.XtraBars.Navigation.NavigationPage pageSchemaCache;
        private DevExpress.XtraBars.Navigation.NavigationPage pageShortcuts;
        private DevExpress.XtraBars.Navigation.NavigationPage pageSnippets;
        private DevExpress.XtraBars.Navigation.NavigationPage pageTabColoring;
        private DevExpress.XtraBars.Navigation.NavigationPage pageTabNavigation;
        private DevExpress.XtraBars.Navigation.NavigationPage pageExecutionAlerts;
        private DevExpress.XtraEditors.SimpleButton btnDefaults;
        private DevExpress.XtraEditors.SimpleButton btnImport;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
        private DevExpress.XtraEditors.SimpleButton btnOk;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem7;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem8;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraBars.Navigation.AccordionControlElement itemGeneralTab;
        private DevExpress.XtraBars.Navigation.AccordionControlElement itemCrudTab;
        private DevExpress.XtraBars.Navigation.AccordionControlElement itemSelectTab;
        private DevExpress.XtraBars.Navigation.AccordionControlElement itemInsertTab;
        private DevExpress.XtraBars.Navigation.AccordionControlElement itemUpdateTab;
        private DevExpress.XtraBars.Navigation.AccordionControlElement itemDeleteTab;
        private DevExpress.XtraBars.Navigation.AccordionControlElement itemInsertsTab;
        private DevExpress.XtraBars.Navigation.AccordionControlElement itemHintsTab;
        private DevExpress.XtraBars.Navigation.AccordionControlElement itemAliasesTab;
        private DevExpress.XtraBars.Navigation.AccordionControlElement itemSchemaCacheTab;
        private DevExpress.XtraBars.Navigation.AccordionControlElement itemSnippetsTab;
        private DevExpress.XtraBars.Navigation.AccordionControlElement itemShortcutsTab;
        private DevExpress.XtraBars.Navigation.AccordionControlElement itemExecutedQueriesTab;
        private DevExpress.XtraBars.Navigation.AccordionControlElement itemExecutionAlertsTab;
        private DevExpress.XtraBars.Navigation.AccordionControlElement itemTabNavigationTab;
        private DevExpress.XtraBars.Navigation.AccordionControlElement itemTabColoringTab;
        private DevExpress.XtraBars.Navigation.AccordionControlSeparator accordionControlSeparator1;
        private DevExpress.XtraBars.Navigation.AccordionControlSeparator accordionControlSeparator2;
        private DevExpress.XtraBars.Navigation.AccordionControlElement options;
        private SelsaRen.Complete.Forms.AccordianControlHelper.AccordionControlDescendant accordionControl1;

        #endregion Private Variables

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public OptionsForm(Autocomplete autocomplete)
        {
            // ShowOptions overwrites this with its own argument, so this value matters only when
            // the form closes without ShowOptions, because the closing handler reads it.
            m_autocomplete = autocomplete;
            InitializeComponent();
            // Starts on the General entry; the frame already has pageGeneral selected, so the list
            // and the page agree.
            accordionControl1.SelectedElement = itemGeneralTab;

            //CRUD procedures properties
            tabSelect.CrudProcedureType = ProcedureType.Select;
            // All four CRUD controls are created with ProcedureType.Select, so these assignments
            // are what make the Insert, Update and Delete pages differ.
            tabInsert.CrudProcedureType = ProcedureType.Insert;
            tabUpdate.CrudProcedureType = ProcedureType.Update;
            tabDelete.CrudProcedureType = ProcedureType.Delete;

            //embed user controls
            pageGeneral.Controls.Add(tabGeneral);
	        // The settings controls are created but not parented; until these Add calls every
	        // navigation page is empty.
	        pageAliases.Controls.Add(tabAliases);
            pageExecutedQueries.Controls.Add(tabExecutedQueries);
            pageExecutionAlerts.Controls.Add(tabExecutionAlerts);
	        pageHints.Controls.Add(tabHints);
	        pageInserts.Controls.Add(tabInserts);
	        pageSchemaCache.Controls.Add(tabSchemaCache);
	        pageShortcuts.Controls.Add(tabShortcuts);
	        pageSnippets.Controls.Add(tabSnippets);
            pageTabColoring.Controls.Add(tabTabColoring);
            pageTabNavigation.Controls.Add(tabTabNavigation);

            // Each CRUD page gets its own Crud control, told apart only by the procedure type set
            // above.
            pageSelect.Controls.Add(tabSelect);
            pageInsert.Controls.Add(tabInsert);
            pageUpdate.Controls.Add(tabUpdate);
            pageDelete.Controls.Add(tabDelete);
        }

        #endregion Constructor

        #region Events and eventhandlers

        /// <summary>
        /// FormClosing event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CompleteOptionsFormFormClosing(object sender, FormClosingEventArgs e)
        {
            // Detaches the callback that ShowOptions installed, so database loads after the dialog
            // closes no longer reload this form's schema cache page.
            if (m_autocomplete != null)
                m_autocomplete.ProcessLoadedDatabase = null;


            // Geometry is saved on every close, whether OK or Cancel, and the next instance picks
            // it up through LoadSizeAndLocation.
            SaveSizeAndLocation();
            // Passing null makes the walk start at the form itself.
            DeAssignCommonEvents(null);
        }

        /// <summary>
        /// Shown event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CompleteOptionsFormShown(object sender, EventArgs e)
        {
            // Runs after the form is displayed, so saved geometry replaces the CenterParent
            // placement; on the first show all four values are -1 and nothing changes.
            LoadSizeAndLocation();
        }

        public void btnDefaults_Click(object sender, EventArgs e)
        {
            // Pushes a default-constructed CompleteOptions into the pages; the live options do not
            // change until OK.
            ResetOptions();
        }

        /// <summary>
        /// Loads MyDefaults.xml from the settings folder into the pages only; as with Import, the
        /// live options change only if the dialog later closes with OK.
        /// </summary>
        public void btnLoadMyDefaults(object sender, EventArgs e)
        {
            try
            {
                // A missing file only logs a warning and shows it, and the pages stay unchanged.
                if (File.Exists(Path.Combine(Helpers.FileHelper.SettingsFolder, "MyDefaults.xml")))
                {
                    CompleteOptions options = CompleteOptions.Load(Path.Combine(Helpers.FileHelper.SettingsFolder,
                                                                                "MyDefaults.xml"));
                    // A null result means the file exists but could not be read as options.
                    if (options != null)
                    {
                        LoadSettingsFromProfile(options);
                        // Stored as a bare file name, not the full path in the settings folder.
                        LastUsedFileName = "MyDefaults.xml";
                    }
                    else
                    {
                        CompleteLogger.Instance.Warning(GuiStrings.MY_OPTIONS_INVALID);
                        MetroMessage.Warning(null, GuiStrings.MY_OPTIONS_INVALID, MessageBoxButtons.OK);
                    }
                }
                else
                {
                    CompleteLogger.Instance.Warning(GuiStrings.MY_OPTIONS_NOT_EXIST);
                    MetroMessage.Warning(null, GuiStrings.MY_OPTIONS_NOT_EXIST, MessageBoxButtons.OK);
                }
            }
            catch (Exception ex)
            {
                // Any exception, including one raised while the profile is applied to the pages,
                // is logged and reported as an invalid file.
                CompleteLogger.Instance.Exception(ex);
                MetroMessage.Warning(null, GuiStrings.OPTIONS_IMPORT_INVALID_FILE, MessageBoxButtons.OK);
            }
        }

        public void btnSaveMyDefaults(object sender, EventArgs e)
        {
            try
            {
                // A fresh CompleteOptions is filled from the current page values, so the file
                // records edits made on the form that are not yet saved, not the live options.
                CompleteOptions options = new CompleteOptions();
                options.FilePath = Path.Combine(Helpers.FileHelper.SettingsFolder, "MyDefaults.xml");
                SaveSettingsToProfile(options);
                options.Save();
            }
            catch (CompleteException ex)
            {
                // SaveSettingsToProfile wraps its failures in CompleteException, which is why only
                // that type is caught here.
                ShowWarning(GuiStrings.MY_OPTIONS_ERROR);
                CompleteLogger.Instance.Exception(ex);
            }
        }

        /// <summary>
        /// Checks if cancel button on options form has focus.
        /// Escape key causes form to close when cancel button has focus.
        /// </summary>
        /// <returns></returns>
        public bool cancelButtonFocused()
        {
            return btnCancel.Focused;
        }

        public void ResetOptions()
        {
            // A newly constructed CompleteOptions carries the default values.
            CompleteOptions options = new CompleteOptions();
            // Resets only General (with its telemetry choice), Inserts, Hints, Query history,
            // Shortcuts and Tab navigation. The CRUD, Aliases, Execution alerts, Snippets, Schema
            // cache and Tab coloring pages keep their current values.
            tabGeneral.SetOptions(options);
            tabGeneral.SetTelemetryOption(options);
            tabInserts.SetOptions(options);
            tabHints.SetOptions(options);
            tabExecutedQueries.SetOptions(options);
            tabShortcuts.SetOptions(options);
            tabTabNavigation.SetOptions(options);
        }

        /// <summary>
        /// A null autocomplete makes the method return before the dialog is shown. SetShortcuts and
        /// IsShortcutAvilable must be set on this form before the call, because they are copied
        /// into the shortcuts page here. The pages are persisted only when the dialog returns OK.
        /// </summary>
        [CLSCompliant(false)]
        public void ShowOptions(Autocomplete autoComplete, IAutocompleteProvider autocompleteProvider,
            SyntaxHighlighterTabs syntaxHighlighterTabs, bool showManageSnippetsTab = false)
        {
            m_autocomplete = autoComplete;
            m_syntaxHighlighterTabs = syntaxHighlighterTabs;
            m_autocompleteProvider = autocompleteProvider;
            if (m_autocomplete == null) return;
            // Lets the engine notify the form when a database finishes loading; the closing
            // handler clears it again.
            m_autocomplete.ProcessLoadedDatabase = this.ProcessLoadedDatabase;

            //IsShortcutAvilable callback assigment
            tabShortcuts.IsShortcutAvilable = IsShortcutAvilable;
            // These lines copy the delegates that this form's properties hold right now; setting
            // the properties later does not reach the page.
            tabShortcuts.SetShortcuts = SetShortcuts;
            tabShortcuts.AutocompleteProvider = m_autocompleteProvider;
            // The Aliases, Schema cache, Snippets and Execution alerts pages all get the same
            // engine instance.
            tabAliases.AutoComplete = m_autocomplete;
            tabSchemaCache.AutoComplete = m_autocomplete;
            tabSnippets.AutoComplete = m_autocomplete;
            tabExecutionAlerts.AutoComplete = m_autocomplete;
            // Runs after the pages receive the engine; LoadValueOptions inside it reads
            // m_autocomplete.Options directly.
            LoadOptions();

            if (showManageSnippetsTab)
            {
                // Opening on Snippets sets both the frame page and the accordion selection, so the
                // highlighted entry matches the visible page.
                navigationFrame1.SelectedPage = pageSnippets;
                accordionControl1.SelectedElement = itemSnippetsTab;
            }

            // Escape and the title-bar close end the modal loop with Cancel, so only the OK button
            // reaches the saves below.
            if (ShowDialog() != DialogResult.OK) return;
            SaveOptions();
            // Shortcut bindings are applied again only when the shortcuts page reports a change.
            if (tabShortcuts.ShortcutsChanged) SetShortcuts();
        }

        
        /// <summary>
        /// Supplies the painter that this XtraForm uses for its border and title bar, built from
        /// the form and its LookAndFeel.
        /// </summary>
        protected override DevExpress.Skins.XtraForm.FormPainter CreateFormBorderPainter()
        {
            return new FormPainterIconHelper(this, LookAndFeel);
        }
        #endregion Events and eventhandlers

        #region Methods

        /// <summary>
        /// Assign common events
        /// </summary>
        /// <param name="sender"></param>
        private void AssignCommonEvents(Control sender)
        {
            // TableLayoutPanel and TabPage derive from Panel, so they are tested first. A
            // TabControl is entered through each of its pages, and a SplitContainer through both
            // of its panels.
            foreach (Control c in (sender ?? this).Controls)
            {
                if (c is TableLayoutPanel)
                {
                    AssignCommonEvents((TableLayoutPanel)c);
                }
                else if (c is TabPage)
                {
                    AssignCommonEvents((TabPage)c);
                }
                else if (c is TabControl)
                {
                    TabControl tc = (TabControl)c;
                    foreach (TabPage tp in tc.TabPages)
                        AssignCommonEvents(tp);
                }
                else if (c is Panel)
                {
                    AssignCommonEvents((Panel)c);
                }
                else if (c is GroupBox)
                {
                    AssignCommonEvents((GroupBox)c);
                }
                else if (c is SplitContainer)
                {
                    SplitContainer sc = (SplitContainer)c;
                    AssignCommonEvents(sc.Panel1);
                    AssignCommonEvents(sc.Panel2);
                }
            }
        }
        /// <summary>
        /// Clicking the CRUD group header selects its Select child. SelectedElementChanged then
        /// switches the frame to pageSelect.
        /// </summary>
        private void accordionControl1_ElementClick(object sender, DevExpress.XtraBars.Navigation.ElementClickEventArgs e)
        {
            if (e.Element.Name == "itemCrudTab")
                e.Element.AccordionControl.SelectElement(itemSelectTab);
        }

        private void accordionControl1_SelectedElementChanged(object sender, DevExpress.XtraBars.Navigation.SelectedElementChangedEventArgs e)
        {
            // Maps accordion element names to pages by string, so renaming an element needs the
            // matching case here. A name with no case, such as the CRUD group, leaves the current
            // page shown.
            switch (e.Element.Name)
            {
                case "itemGeneralTab":
                    navigationFrame1.SelectedPage = pageGeneral;
                    break;
                case "itemInsertsTab":
                    navigationFrame1.SelectedPage = pageInserts;
                    break;
                case "itemAliasesTab":
                    navigationFrame1.SelectedPage = pageAliases;
                    break;
                case "itemSelectTab":
                    navigationFrame1.SelectedPage = pageSelect;
                    break;
                case "itemInsertTab":
                    navigationFrame1.SelectedPage = pageInsert;
                    break;
                case "itemUpdateTab":
                    navigationFrame1.SelectedPage = pageUpdate;
                    break;
                case "itemDeleteTab":
                    navigationFrame1.SelectedPage = pageDelete;
                    break;
                case "itemExecutedQueriesTab":
                    navigationFrame1.SelectedPage = pageExecutedQueries;
                    break;
                case "itemHintsTab":
                    navigationFrame1.SelectedPage = pageHints;
                    break;
                case "itemSchemaCacheTab":
                    navigationFrame1.SelectedPage = pageSchemaCache;
                    break;
                case "itemShortcutsTab":
                    navigationFrame1.SelectedPage = pageShortcuts;
                    break;
                case "itemSnippetsTab":
                    navigationFrame1.SelectedPage = pageSnippets;
                    break;
                case "itemTabColoringTab":
                    navigationFrame1.SelectedPage = pageTabColoring;
                    break;
                case "itemTabNavigationTab":
                    navigationFrame1.SelectedPage = pageTabNavigation;
                    break;
                case "itemExecutionAlertsTab":
                    navigationFrame1.SelectedPage = pageExecutionAlerts;
                    break;
            }
        }

        private void accordionControlElement5_Click(object sender, EventArgs e)
        {

        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Setting DialogResult before Close makes ShowDialog return Cancel, so ShowOptions
            // skips saving.
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void btnExport_Click(object sender, EventArgs e)
        {
            // Writes the current page values, not the live options, to an XML file the user picks.
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = "XML files|*.xml";
            saveFileDialog.Title = "Save as";
            
            // If the remembered file exists, only its name is offered; otherwise the dialog starts
            // in the documents folder with the default name.
            if (File.Exists(LastUsedFileName))
                saveFileDialog.FileName = Path.GetFileName(LastUsedFileName);
            else
            {
				saveFileDialog.InitialDirectory = Helpers.FileHelper.DocumentsFolder;
				saveFileDialog.FileName = "SelsaRen Complete options.xml";
            }            

            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    CompleteOptions options = new CompleteOptions();
                    options.FilePath = saveFileDialog.FileName;
                    SaveSettingsToProfile(options);
                    // The remembered name is updated before Save runs, so it changes even if the
                    // save throws.
                    LastUsedFileName = saveFileDialog.FileName;
                    options.Save();
                }
                catch (CompleteException ex)
                {
                    // Only CompleteException is handled here; SaveSettingsToProfile converts page
                    // errors into that type.
                    ShowWarning(GuiStrings.OPTIONS_EXPORT_ERROR);
                    CompleteLogger.Instance.Exception(ex);
                }
            }
        }

        private void btnImport_Click(object sender, EventArgs e)
        {
            // Reads a CompleteOptions file into the pages only; the live options change only if
            // the dialog then closes with OK.
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Filter = "XML files|*.xml";
            
            // Unlike export, this offers the full remembered path.
            if (File.Exists(LastUsedFileName))
                openFileDialog.FileName = LastUsedFileName;
            else
            {
                openFileDialog.InitialDirectory = Helpers.FileHelper.DocumentsFolder;
                openFileDialog.FileName = "SelsaRen Complete options.xml";
            }
                
            // Keeps the older style of open-file dialog instead of the Vista-style one.
            openFileDialog.AutoUpgradeEnabled = false;

            if (openFileDialog.ShowDialog(this) == DialogResult.OK)
            {
                try
                {
                    // A typed name may not exist on disk; in that case a warning is shown and the
                    // pages are not touched.
                    if (File.Exists(openFileDialog.FileName))
                    {
                        CompleteOptions options = CompleteOptions.Load(openFileDialog.FileName);
                        if (options != null)
                        {
                            LoadSettingsFromProfile(options);
                            // Stored only after a successful load, so a failed import keeps the
                            // previous file name.
                            LastUsedFileName = openFileDialog.FileName;
                        }
                        else
                        {
                            CompleteLogger.Instance.Warning(GuiStrings.OPTIONS_IMPORT_INVALID_FILE);
                            MetroMessage.Warning(null, GuiStrings.OPTIONS_IMPORT_INVALID_FILE, MessageBoxButtons.OK);
                        }
                    }
                    else
                    {
                        CompleteLogger.Instance.Warning(GuiStrings.OPTIONS_IMPORT_NOT_FILE);
                        MetroMessage.Warning(null, GuiStrings.OPTIONS_IMPORT_NOT_FILE, MessageBoxButtons.OK);
                    }
                }
                catch (Exception ex)
                {
                    // Any exception while loading or applying the file is logged and shown as an
                    // invalid file.
                    CompleteLogger.Instance.Exception(ex);
                    MetroMessage.Warning(null, GuiStrings.OPTIONS_IMPORT_INVALID_FILE, MessageBoxButtons.OK);
                }
            }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // DialogResult is set before SaveOptions and Close, so the ShowDialog call in
            // ShowOptions returns OK.
            DialogResult = DialogResult.OK;
            SaveOptions();
            Close();
        }

        /// <summary>
        /// The getter turns null into an empty string. The setter sets FieldsChanged only when the
        /// value actually differs, so assigning the same text leaves the flag alone.
        /// </summary>
        private string DbAlias
        {
            get
            {
                if (m_dbAlias == null) return "";
                return m_dbAlias;
            }
            set
            {
                if (m_dbAlias != value)
                {
                    m_dbAlias = value;
                    FieldsChanged = true;
                }
            }
        }

        /// <summary>
        /// Follows the same traversal as AssignCommonEvents, except that labels and picture boxes
        /// are skipped before any type test.
        /// </summary>
        private void DeAssignCommonEvents(Control sender)
        {
            foreach (Control c in (sender ?? this).Controls)
            {
                if (c is Label || c is PictureBox) continue;
                if (c is TableLayoutPanel)
                {
                    DeAssignCommonEvents((TableLayoutPanel)c);
                }
                else if (c is TabPage)
                {
                    DeAssignCommonEvents((TabPage)c);
                }
                else if (c is TabControl)
                {
                    TabControl tc = (TabControl)c;
                    foreach (TabPage tp in tc.TabPages)
                        DeAssignCommonEvents(tp);
                }
                else if (c is Panel)
                {
                    DeAssignCommonEvents((Panel)c);
                }
                else if (c is GroupBox)
                {
                    DeAssignCommonEvents((GroupBox)c);
                }
                else if (c is SplitContainer)
                {
                    SplitContainer sc = (SplitContainer)c;
                    DeAssignCommonEvents(sc.Panel1);
                    DeAssignCommonEvents(sc.Panel2);
                }
            }
        }

        /// <summary>
        /// Returns a valid bare or already quoted identifier as it is and brackets anything else.
        /// For example, my table becomes [my table], a]b becomes [a]]b], and identity becomes
        /// [identity] because IsIdentifier rejects it.
        /// </summary>
        private static string EscapeStringIfNeed(string s)
        {
            if (IsIdentifier(s)) return s;
            return QuoteString(s, QuoteType.SquareBracket);
        }

        /// <summary>
        /// Builds schema.name with each part escaped; for example, (dbo, Order Details) gives
        /// dbo.[Order Details]. An empty or null name returns an empty string even when a schema is
        /// given, and an empty schema yields just the escaped name.
        /// </summary>
        private static string GenerateObjectName(string schemaName, string name)
        {
            StringBuilder builder = new StringBuilder();
            if (!string.IsNullOrEmpty(schemaName))
            {
                builder.AppendFormat(CultureInfo.InvariantCulture, "{0}.", EscapeStringIfNeed(schemaName));
            }
            if (!string.IsNullOrEmpty(name))
            {
                builder.Append(EscapeStringIfNeed(name));
            }
            else
            {
                return string.Empty;
            }
            return builder.ToString();
        }

        /// <summary>
        /// Looks only at the first character: [ or a double quote gives that style, and anything
        /// else, including an empty string, gives None.
        /// </summary>
        private static QuoteType GetBeginningQuoteType(string str)
        {
            if (str.Length > 0)
            {
                char ch = str[0];
                switch (ch)
                {
                    case '[':
                        return QuoteType.SquareBracket;

                    case '"':
                        return QuoteType.DoubleQuote;
                }
            }
            return QuoteType.None;
        }

        /// <summary>
        /// Counts the run of each closing character at the end of the string. Doubled quotes are
        /// escapes, so an odd run means the string ends with a real closing quote. For [abc] the
        /// bracket run is 1 and SquareBracket is returned; for [a]] it is 2 and the result is None.
        /// </summary>
        private static QuoteType GetEndingQuoteType(string str, QuoteType beginningQuoteType)
        {
            Dictionary<QuoteType, char> closingQuotes = new Dictionary<QuoteType, char>(2);
            closingQuotes[QuoteType.SquareBracket] = ']';
            closingQuotes[QuoteType.DoubleQuote] = '"';
            int length = str.Length;
            foreach (KeyValuePair<QuoteType, char> pair in closingQuotes)
            {
                int trailingQuotes = 0;
                int i;
                for (i = length - 1; (i >= 0) && (str[i] == pair.Value); i--)
                {
                    trailingQuotes++;
                }
                // If the whole string is this character and it also opened the string, the first
                // one is the opening quote and is not counted. A lone double quote with a
                // DoubleQuote beginning therefore gives a run of 0, which yields None.
                if (((length > 0) && (i < 0)) && (beginningQuoteType == pair.Key))
                {
                    trailingQuotes--;
                }
                if ((trailingQuotes % 2) == 1)
                {
                    return pair.Key;
                }
            }
            return QuoteType.None;
        }

        /// <summary>
        /// Returns the topic for the first visible page, in a fixed order. Shortcuts and Tab
        /// coloring map to the general topic, and the CRUD and Execution alerts pages fall through
        /// to an empty string.
        /// </summary>
        private string GetHelpTopicName()
        {
            if (tabGeneral != null && tabGeneral.Visible)
            {
                return HelpUrls.TOPIC_GENERAL;
            }
            if (tabInserts != null && tabInserts.Visible)
            {
                return HelpUrls.TOPIC_INSERTS;
            }
            if (tabHints != null && tabHints.Visible)
            {
                return HelpUrls.TOPIC_HINTS;
            }
            if (tabAliases != null && tabAliases.Visible)
            {
                return HelpUrls.TOPIC_ALIASES;
            }
            if (tabSchemaCache != null && tabSchemaCache.Visible)
            {
                return HelpUrls.TOPIC_SCHEMA_CACHE;
            }
            if (tabSnippets != null && tabSnippets.Visible)
            {
                return HelpUrls.TOPIC_SNIPPETS;
            }
            if (tabShortcuts != null && tabShortcuts.Visible)
            {
                return HelpUrls.TOPIC_GENERAL;
            }
            if (tabExecutedQueries != null && tabExecutedQueries.Visible)
            {
                return HelpUrls.TOPIC_EXEC_QUERIES;
            }
            if (tabTabNavigation != null && tabTabNavigation.Visible)
            {
                return HelpUrls.TOPIC_TAB_NAVIGATION;
            }
            if (tabTabColoring != null && tabTabColoring.Visible)
            {
                return HelpUrls.TOPIC_GENERAL;
            }

            return string.Empty;
        }

        /// <summary>
        /// Opens the general help topic through the shell, whatever page is shown. On failure it
        /// shows the message and rethrows the exception to the event's caller.
        /// </summary>
        private void helpButtonClicked(object sender, CancelEventArgs e)
        {
            try
            {
                Process.Start(HelpUrls.TOPIC_GENERAL);
            }
            catch (Exception ex)
            {
                MetroMessage.Info(this, ex.Message);
                throw;
            }
        }

        private static bool IsFirstSqlLeter(char ch)
        {
            return char.IsLetter(ch) || ch == '_' || ch == '#';
        }

        private static bool IsIdentifier(string text)
        {
            // The word identity, in any letter case, is never accepted as a bare identifier, so
            // EscapeStringIfNeed always brackets it.
            if (string.Compare("identity", text, StringComparison.OrdinalIgnoreCase) == 0) return false;
            if (text.Length == 0) return false;

            char first = text[0];
            // Quoted text is accepted only when its first unescaped closing quote is the last
            // character. For [a]]b] the pair at 2 and 3 is skipped as an escape and the bracket at
            // 5 ends the string, giving true. For [a]b the bracket at 2 is followed by b, giving
            // false, and an unclosed [ab also gives false.
            if (first == '"' || first == '[')
            {
                char closing = first == '[' ? ']' : '"';
                for (int i = 1; i < text.Length; i++)
                {
                    if (text[i] != closing) continue;
                    if (i == text.Length - 1) return true;
                    if (text[i + 1] != closing) return false;
                    i++;
                }
                return false;
            }

            // Unquoted text passes only when every character is a letter, digit, _, #, @ or $; a
            // space or a dot makes it fail.
            foreach (char ch in text)
            {
                if (!IsSqlLeterOrDigit(ch)) return false;
            }
            return true;
        }

        private static bool IsSqlLeterOrDigit(char ch)
        {
            return char.IsLetterOrDigit(ch) || ch == '_' || ch == '#' || ch == '@' || ch == '$';
        }

        /// <summary>
        /// Disposes the components container; base.Dispose then disposes the form's child controls,
        /// which include the page controls parented in the constructor.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the accordion on the left, the navigation frame with one empty page per entry
        /// on the right, and four buttons along the bottom. The button named btnDefaults is
        /// captioned Import... and runs btnImport_Click, while btnImport is captioned Export... and
        /// runs btnExport_Click. KeyPreview lets OptionsForm_KeyUp receive keys from any child, and
        /// FormClosing gets two handlers, with OptionsForm_FormClosing subscribed first.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OptionsForm));
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.navigationFrame1 = new DevExpress.XtraBars.Navigation.NavigationFrame();
            this.navigationPage1 = new DevExpress.XtraBars.Navigation.NavigationPage();
            this.pageGeneral = new DevExpress.XtraBars.Navigation.NavigationPage();
            this.pageInserts = new DevExpress.XtraBars.Navigation.NavigationPage();
            this.pageAliases = new DevExpress.XtraBars.Navigation.NavigationPage();
            this.pageSelect = new DevExpress.XtraBars.Navigation.NavigationPage();
            this.pageDelete = new DevExpress.XtraBars.Navigation.NavigationPage();
            this.pageExecutedQueries = new DevExpress.XtraBars.Navigation.NavigationPage();
            this.pageExecutionAlerts = new DevExpress.XtraBars.Navigation.NavigationPage();
            this.pageHints = new DevExpress.XtraBars.Navigation.NavigationPage();
            this.pageInsert = new DevExpress.XtraBars.Navigation.NavigationPage();
            this.pageSchemaCache = new DevExpress.XtraBars.Navigation.NavigationPage();
            this.pageShortcuts = new DevExpress.XtraBars.Navigation.NavigationPage();
            this.pageSnippets = new DevExpress.XtraBars.Navigation.NavigationPage();
            this.pageTabColoring = new DevExpress.XtraBars.Navigation.NavigationPage();
            this.pageTabNavigation = new DevExpress.XtraBars.Navigation.NavigationPage();
            this.pageUpdate = new DevExpress.XtraBars.Navigation.NavigationPage();
            this.accordionControl1 = new SelsaRen.Complete.Forms.AccordianControlHelper.AccordionControlDescendant();
            this.options = new DevExpress.XtraBars.Navigation.AccordionControlElement();
            this.itemGeneralTab = new DevExpress.XtraBars.Navigation.AccordionControlElement();
            this.itemCrudTab = new DevExpress.XtraBars.Navigation.AccordionControlElement();
            this.itemSelectTab = new DevExpress.XtraBars.Navigation.AccordionControlElement();
            this.itemInsertTab = new DevExpress.XtraBars.Navigation.AccordionControlElement();
            this.itemUpdateTab = new DevExpress.XtraBars.Navigation.AccordionControlElement();
            this.itemDeleteTab = new DevExpress.XtraBars.Navigation.AccordionControlElement();
            this.itemInsertsTab = new DevExpress.XtraBars.Navigation.AccordionControlElement();
            this.itemHintsTab = new DevExpress.XtraBars.Navigation.AccordionControlElement();
            this.itemAliasesTab = new DevExpress.XtraBars.Navigation.AccordionControlElement();
            this.itemSchemaCacheTab = new DevExpress.XtraBars.Navigation.AccordionControlElement();
            this.itemSnippetsTab = new DevExpress.XtraBars.Navigation.AccordionControlElement();
            this.itemExecutedQueriesTab = new DevExpress.XtraBars.Navigation.AccordionControlElement();
            this.itemExecutionAlertsTab = new DevExpress.XtraBars.Navigation.AccordionControlElement();
            this.itemTabNavigationTab = new DevExpress.XtraBars.Navigation.AccordionControlElement();
            this.itemTabColoringTab = new DevExpress.XtraBars.Navigation.AccordionControlElement();
            this.itemShortcutsTab = new DevExpress.XtraBars.Navigation.AccordionControlElement();
            this.btnDefaults = new DevExpress.XtraEditors.SimpleButton();
            this.btnImport = new DevExpress.XtraEditors.SimpleButton();
            this.btnOk = new DevExpress.XtraEditors.SimpleButton();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem7 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem8 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.OptionsFormlayoutControl2ConvertedLayout = new DevExpress.XtraLayout.LayoutControl();
            this.layoutControlGroup2 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.tabSelect = new SelsaRen.Complete.Controls.Options.Crud();
            this.tabInsert = new SelsaRen.Complete.Controls.Options.Crud();
            this.tabUpdate = new SelsaRen.Complete.Controls.Options.Crud();
            this.tabDelete = new SelsaRen.Complete.Controls.Options.Crud();
            this.tabExecutedQueries = new SelsaRen.Complete.Controls.Options.ExecutedQueries();
            this.tabGeneral = new SelsaRen.Complete.Tabs.General();
            this.tabHints = new SelsaRen.Complete.Tabs.Hints();
            this.tabInserts = new SelsaRen.Complete.Tabs.Inserts();
            this.tabAliases = new SelsaRen.Complete.Controls.Options.Aliases();
            this.tabExecutionAlerts = new SelsaRen.Complete.Controls.Options.ExecutionAlerts();
            this.tabTabColoring = new SelsaRen.Complete.Controls.Options.TabColoring();
            this.tabTabNavigation = new SelsaRen.Complete.Controls.Options.TabNavigation();
            this.tabSchemaCache = new SelsaRen.Complete.Controls.Options.SchemaCache();
            this.tabShortcuts = new SelsaRen.Complete.Controls.Options.Shortcuts();
            this.tabSnippets = new SelsaRen.Complete.Controls.Options.Snippets();
            this.accordionControlSeparator1 = new DevExpress.XtraBars.Navigation.AccordionControlSeparator();
            this.accordionControlSeparator2 = new DevExpress.XtraBars.Navigation.AccordionControlSeparator();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.navigationFrame1)).BeginInit();
            this.navigationFrame1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.accordionControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.OptionsFormlayoutControl2ConvertedLayout)).BeginInit();
            this.OptionsFormlayoutControl2ConvertedLayout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            this.SuspendLayout();
            // 
            // layoutControl1
            // 
            this.layoutControl1.AllowCustomization = false;
            this.layoutControl1.Controls.Add(this.navigationFrame1);
            this.layoutControl1.Controls.Add(this.accordionControl1);
            this.layoutControl1.Controls.Add(this.btnDefaults);
            this.layoutControl1.Controls.Add(this.btnImport);
            this.layoutControl1.Controls.Add(this.btnOk);
            this.layoutControl1.Controls.Add(this.btnCancel);
            this.layoutControl1.Location = new System.Drawing.Point(6, 2);
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.OptionsView.EnableIndentsInGroupsWithoutBorders = true;
            this.layoutControl1.OptionsView.ItemBorderColor = System.Drawing.Color.Transparent;
            this.layoutControl1.Root = this.layoutControlGroup1;
            this.layoutControl1.Size = new System.Drawing.Size(707, 535);
            this.layoutControl1.TabIndex = 0;
            this.layoutControl1.Text = "layoutControl1";
            // 
            // navigationFrame1
            // 
            this.navigationFrame1.AllowTransitionAnimation = DevExpress.Utils.DefaultBoolean.False;
            this.navigationFrame1.Controls.Add(this.navigationPage1);
            this.navigationFrame1.Controls.Add(this.pageGeneral);
            this.navigationFrame1.Controls.Add(this.pageInserts);
            this.navigationFrame1.Controls.Add(this.pageAliases);
            this.navigationFrame1.Controls.Add(this.pageSelect);
            this.navigationFrame1.Controls.Add(this.pageDelete);
            this.navigationFrame1.Controls.Add(this.pageExecutedQueries);
            this.navigationFrame1.Controls.Add(this.pageExecutionAlerts);
            this.navigationFrame1.Controls.Add(this.pageHints);
            this.navigationFrame1.Controls.Add(this.pageInsert);
            this.navigationFrame1.Controls.Add(this.pageSchemaCache);
            this.navigationFrame1.Controls.Add(this.pageShortcuts);
            this.navigationFrame1.Controls.Add(this.pageSnippets);
            this.navigationFrame1.Controls.Add(this.pageTabColoring);
            this.navigationFrame1.Controls.Add(this.pageTabNavigation);
            this.navigationFrame1.Controls.Add(this.pageUpdate);
            this.navigationFrame1.Location = new System.Drawing.Point(147, 2);
            this.navigationFrame1.Name = "navigationFrame1";
            this.navigationFrame1.Pages.AddRange(new DevExpress.XtraBars.Navigation.NavigationPageBase[] {
            this.navigationPage1,
            this.pageGeneral,
            this.pageInserts,
            this.pageAliases,
            this.pageSelect,
            this.pageDelete,
            this.pageExecutedQueries,
            this.pageExecutionAlerts,
            this.pageHints,
            this.pageInsert,
            this.pageSchemaCache,
            this.pageShortcuts,
            this.pageSnippets,
            this.pageTabColoring,
            this.pageTabNavigation,
            this.pageUpdate});
            this.navigationFrame1.SelectedPage = this.pageGeneral;
            this.navigationFrame1.Size = new System.Drawing.Size(557, 507);
            this.navigationFrame1.TabIndex = 5;
            this.navigationFrame1.Text = "navigationFrame1";
            // 
            // navigationPage1
            // 
            this.navigationPage1.Caption = "navigationPage1";
            this.navigationPage1.Name = "navigationPage1";
            this.navigationPage1.Size = new System.Drawing.Size(557, 507);
            // 
            // pageGeneral
            // 
            this.pageGeneral.Caption = "pageGeneral";
            this.pageGeneral.Name = "pageGeneral";
            this.pageGeneral.Size = new System.Drawing.Size(557, 507);
            // 
            // pageInserts
            // 
            this.pageInserts.Caption = "pageInserts";
            this.pageInserts.Name = "pageInserts";
            this.pageInserts.Size = new System.Drawing.Size(557, 507);
            // 
            // pageAliases
            // 
            this.pageAliases.Caption = "pageAliases";
            this.pageAliases.Name = "pageAliases";
            this.pageAliases.Size = new System.Drawing.Size(557, 507);
            // 
            // pageSelect
            // 
            this.pageSelect.Caption = "pageSelect";
            this.pageSelect.Name = "pageSelect";
            this.pageSelect.Size = new System.Drawing.Size(557, 507);
            // 
            // pageDelete
            // 
            this.pageDelete.Caption = "pageDelete";
            this.pageDelete.Name = "pageDelete";
            this.pageDelete.Size = new System.Drawing.Size(557, 507);
            // 
            // pageExecutedQueries
            // 
            this.pageExecutedQueries.Caption = "pageExecutedQueries";
            this.pageExecutedQueries.Name = "pageExecutedQueries";
            this.pageExecutedQueries.Size = new System.Drawing.Size(557, 507);
            // 
            // pageExecutionAlerts
            // 
            this.pageExecutionAlerts.Caption = "pageExecutionAlerts";
            this.pageExecutionAlerts.Name = "pageExecutionAlerts";
            this.pageExecutionAlerts.Size = new System.Drawing.Size(557, 507);
            // 
            // pageHints
            // 
            this.pageHints.Caption = "pageHints";
            this.pageHints.Name = "pageHints";
            this.pageHints.Size = new System.Drawing.Size(557, 507);
            // 
            // pageInsert
            // 
            this.pageInsert.Caption = "pageInsert";
            this.pageInsert.Name = "pageInsert";
            this.pageInsert.Size = new System.Drawing.Size(557, 507);
            // 
            // pageSchemaCache
            // 
            this.pageSchemaCache.Caption = "pageSchemaCache";
            this.pageSchemaCache.MaximumSize = new System.Drawing.Size(563, 510);
            this.pageSchemaCache.MinimumSize = new System.Drawing.Size(563, 510);
            this.pageSchemaCache.Name = "pageSchemaCache";
            this.pageSchemaCache.Size = new System.Drawing.Size(563, 510);
            // 
            // pageShortcuts
            // 
            this.pageShortcuts.Caption = "pageShortcuts";
            this.pageShortcuts.Name = "pageShortcuts";
            this.pageShortcuts.Size = new System.Drawing.Size(557, 507);
            // 
            // pageSnippets
            // 
            this.pageSnippets.Caption = "pageSnippets";
            this.pageSnippets.Name = "pageSnippets";
            this.pageSnippets.Size = new System.Drawing.Size(557, 507);
            // 
            // pageTabColoring
            // 
            this.pageTabColoring.Caption = "pageTabColoring";
            this.pageTabColoring.Name = "pageTabColoring";
            this.pageTabColoring.Size = new System.Drawing.Size(557, 507);
            // 
            // pageTabNavigation
            // 
            this.pageTabNavigation.Caption = "pageTabNavigation";
            this.pageTabNavigation.Name = "pageTabNavigation";
            this.pageTabNavigation.Size = new System.Drawing.Size(557, 507);
            // 
            // pageUpdate
            // 
            this.pageUpdate.Caption = "pageUpdate";
            this.pageUpdate.Name = "pageUpdate";
            this.pageUpdate.Size = new System.Drawing.Size(557, 507);
            // 
            // accordionControl1
            // 
            this.accordionControl1.AllowItemSelection = true;
            this.accordionControl1.Cursor = System.Windows.Forms.Cursors.Default;
            this.accordionControl1.Elements.AddRange(new DevExpress.XtraBars.Navigation.AccordionControlElement[] {
            this.options});
            this.accordionControl1.Location = new System.Drawing.Point(2, 2);
            this.accordionControl1.Margin = new System.Windows.Forms.Padding(0);
            this.accordionControl1.Name = "accordionControl1";
            this.accordionControl1.ScrollBarMode = DevExpress.XtraBars.Navigation.ScrollBarMode.ScrollButtons;
            this.accordionControl1.Size = new System.Drawing.Size(142, 507);
            this.accordionControl1.TabIndex = 4;
            this.accordionControl1.Text = "accordionControl1";
            this.accordionControl1.ElementClick += new DevExpress.XtraBars.Navigation.ElementClickEventHandler(this.accordionControl1_ElementClick);
            this.accordionControl1.SelectedElementChanged += new DevExpress.XtraBars.Navigation.SelectedElementChangedEventHandler(this.accordionControl1_SelectedElementChanged);
            // 
            // options
            // 
            this.options.Elements.AddRange(new DevExpress.XtraBars.Navigation.AccordionControlElement[] {
            this.itemGeneralTab,
            this.itemCrudTab,
            this.itemInsertsTab,
            this.itemHintsTab,
            this.itemAliasesTab,
            this.itemSchemaCacheTab,
            this.itemSnippetsTab,
            this.itemExecutedQueriesTab,
            this.itemExecutionAlertsTab,
            this.itemTabNavigationTab,
            this.itemTabColoringTab,
            this.itemShortcutsTab});
            this.options.Expanded = true;
            this.options.HeaderVisible = false;
            this.options.Name = "options";
            this.options.Text = "Element1";
            // 
            // itemGeneralTab
            // 
            this.itemGeneralTab.HeaderIndent = 0;
            this.itemGeneralTab.Name = "itemGeneralTab";
            this.itemGeneralTab.Style = DevExpress.XtraBars.Navigation.ElementStyle.Item;
            this.itemGeneralTab.Text = "General";
            // 
            // itemCrudTab
            // 
            this.itemCrudTab.Elements.AddRange(new DevExpress.XtraBars.Navigation.AccordionControlElement[] {
            this.itemSelectTab,
            this.itemInsertTab,
            this.itemUpdateTab,
            this.itemDeleteTab});
            this.itemCrudTab.HeaderIndent = 0;
            this.itemCrudTab.Name = "itemCrudTab";
            this.itemCrudTab.Text = "CRUD";
            // 
            // itemSelectTab
            // 
            this.itemSelectTab.HeaderIndent = 0;
            this.itemSelectTab.HeaderTemplate.AddRange(new DevExpress.XtraBars.Navigation.HeaderElementInfo[] {
            new DevExpress.XtraBars.Navigation.HeaderElementInfo(DevExpress.XtraBars.Navigation.HeaderElementType.Text),
            new DevExpress.XtraBars.Navigation.HeaderElementInfo(DevExpress.XtraBars.Navigation.HeaderElementType.ContextButtons),
            new DevExpress.XtraBars.Navigation.HeaderElementInfo(DevExpress.XtraBars.Navigation.HeaderElementType.Expand),
            new DevExpress.XtraBars.Navigation.HeaderElementInfo(DevExpress.XtraBars.Navigation.HeaderElementType.Indent)});
            this.itemSelectTab.Name = "itemSelectTab";
            this.itemSelectTab.Style = DevExpress.XtraBars.Navigation.ElementStyle.Item;
            this.itemSelectTab.Text = "Select";
            // 
            // itemInsertTab
            // 
            this.itemInsertTab.HeaderIndent = 0;
            this.itemInsertTab.Name = "itemInsertTab";
            this.itemInsertTab.Style = DevExpress.XtraBars.Navigation.ElementStyle.Item;
            this.itemInsertTab.Text = "Insert";
            // 
            // itemUpdateTab
            // 
            this.itemUpdateTab.HeaderIndent = 0;
            this.itemUpdateTab.Name = "itemUpdateTab";
            this.itemUpdateTab.Style = DevExpress.XtraBars.Navigation.ElementStyle.Item;
            this.itemUpdateTab.Text = "Update";
            // 
            // itemDeleteTab
            // 
            this.itemDeleteTab.HeaderIndent = 0;
            this.itemDeleteTab.Name = "itemDeleteTab";
            this.itemDeleteTab.Style = DevExpress.XtraBars.Navigation.ElementStyle.Item;
            this.itemDeleteTab.Text = "Delete";
            // 
            // itemInsertsTab
            // 
            this.itemInsertsTab.HeaderIndent = 0;
            this.itemInsertsTab.Name = "itemInsertsTab";
            this.itemInsertsTab.Style = DevExpress.XtraBars.Navigation.ElementStyle.Item;
            this.itemInsertsTab.Text = "Inserts";
            // 
            // itemHintsTab
            // 
            this.itemHintsTab.HeaderIndent = 0;
            this.itemHintsTab.Name = "itemHintsTab";
            this.itemHintsTab.Style = DevExpress.XtraBars.Navigation.ElementStyle.Item;
            this.itemHintsTab.Text = "Hints";
            // 
            // itemAliasesTab
            // 
            this.itemAliasesTab.HeaderIndent = 0;
            this.itemAliasesTab.Name = "itemAliasesTab";
            this.itemAliasesTab.Style = DevExpress.XtraBars.Navigation.ElementStyle.Item;
            this.itemAliasesTab.Text = "Aliases";
            // 
            // itemSchemaCacheTab
            // 
            this.itemSchemaCacheTab.HeaderIndent = 0;
            this.itemSchemaCacheTab.Name = "itemSchemaCacheTab";
            this.itemSchemaCacheTab.Style = DevExpress.XtraBars.Navigation.ElementStyle.Item;
            this.itemSchemaCacheTab.Text = "Schema cache";
            // 
            // itemSnippetsTab
            // 
            this.itemSnippetsTab.HeaderIndent = 0;
            this.itemSnippetsTab.Name = "itemSnippetsTab";
            this.itemSnippetsTab.Style = DevExpress.XtraBars.Navigation.ElementStyle.Item;
            this.itemSnippetsTab.Text = "Snippets";
            // 
            // itemExecutedQueriesTab
            // 
            this.itemExecutedQueriesTab.HeaderIndent = 0;
            this.itemExecutedQueriesTab.Name = "itemExecutedQueriesTab";
            this.itemExecutedQueriesTab.Style = DevExpress.XtraBars.Navigation.ElementStyle.Item;
            this.itemExecutedQueriesTab.Text = "Query history";
            // 
            // itemExecutionAlertsTab
            // 
            this.itemExecutionAlertsTab.HeaderIndent = 0;
            this.itemExecutionAlertsTab.Name = "itemExecutionAlertsTab";
            this.itemExecutionAlertsTab.Style = DevExpress.XtraBars.Navigation.ElementStyle.Item;
            this.itemExecutionAlertsTab.Text = "Execution alerts";
            // 
            // itemTabNavigationTab
            // 
            this.itemTabNavigationTab.HeaderIndent = 0;
            this.itemTabNavigationTab.Name = "itemTabNavigationTab";
            this.itemTabNavigationTab.Style = DevExpress.XtraBars.Navigation.ElementStyle.Item;
            this.itemTabNavigationTab.Text = "Tab navigation";
            // 
            // itemTabColoringTab
            // 
            this.itemTabColoringTab.HeaderIndent = 0;
            this.itemTabColoringTab.Name = "itemTabColoringTab";
            this.itemTabColoringTab.Style = DevExpress.XtraBars.Navigation.ElementStyle.Item;
            this.itemTabColoringTab.Text = "Tab coloring";
            // 
            // itemShortcutsTab
            // 
            this.itemShortcutsTab.HeaderIndent = 0;
            this.itemShortcutsTab.Name = "itemShortcutsTab";
            this.itemShortcutsTab.Style = DevExpress.XtraBars.Navigation.ElementStyle.Item;
            this.itemShortcutsTab.Text = "Shortcuts";
            // 
            // btnDefaults
            // 
            this.btnDefaults.Location = new System.Drawing.Point(3, 513);
            this.btnDefaults.MaximumSize = new System.Drawing.Size(70, 0);
            this.btnDefaults.MinimumSize = new System.Drawing.Size(66, 22);
            this.btnDefaults.Name = "btnDefaults";
            this.btnDefaults.Size = new System.Drawing.Size(66, 22);
            this.btnDefaults.StyleController = this.layoutControl1;
            this.btnDefaults.TabIndex = 6;
            this.btnDefaults.Text = "Import...";
            this.btnDefaults.Click += new System.EventHandler(this.btnImport_Click);
            // 
            // btnImport
            // 
            this.btnImport.Location = new System.Drawing.Point(77, 513);
            this.btnImport.MaximumSize = new System.Drawing.Size(70, 0);
            this.btnImport.MinimumSize = new System.Drawing.Size(66, 22);
            this.btnImport.Name = "btnImport";
            this.btnImport.Size = new System.Drawing.Size(66, 22);
            this.btnImport.StyleController = this.layoutControl1;
            this.btnImport.TabIndex = 7;
            this.btnImport.Text = "Export...";
            this.btnImport.Click += new System.EventHandler(this.btnExport_Click);
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(554, 513);
            this.btnOk.MaximumSize = new System.Drawing.Size(70, 0);
            this.btnOk.MinimumSize = new System.Drawing.Size(66, 22);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(70, 22);
            this.btnOk.StyleController = this.layoutControl1;
            this.btnOk.TabIndex = 9;
            this.btnOk.Text = "OK";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(632, 513);
            this.btnCancel.MaximumSize = new System.Drawing.Size(70, 0);
            this.btnCancel.MinimumSize = new System.Drawing.Size(66, 22);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(70, 22);
            this.btnCancel.StyleController = this.layoutControl1;
            this.btnCancel.TabIndex = 10;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem2,
            this.layoutControlItem3,
            this.layoutControlItem4,
            this.layoutControlItem5,
            this.layoutControlItem7,
            this.layoutControlItem8,
            this.emptySpaceItem1});
            this.layoutControlGroup1.Name = "Root";
            this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup1.Size = new System.Drawing.Size(707, 535);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.AppearanceItemCaption.BorderColor = System.Drawing.Color.Transparent;
            this.layoutControlItem2.AppearanceItemCaption.Options.UseBorderColor = true;
            this.layoutControlItem2.Control = this.accordionControl1;
            this.layoutControlItem2.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem2.MinSize = new System.Drawing.Size(46, 16);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Size = new System.Drawing.Size(146, 511);
            this.layoutControlItem2.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem2.TextVisible = false;
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.Control = this.navigationFrame1;
            this.layoutControlItem3.Location = new System.Drawing.Point(146, 0);
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.Padding = new DevExpress.XtraLayout.Utils.Padding(1, 3, 2, 2);
            this.layoutControlItem3.Size = new System.Drawing.Size(561, 511);
            this.layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem3.TextVisible = false;
            // 
            // layoutControlItem4
            // 
            this.layoutControlItem4.Control = this.btnDefaults;
            this.layoutControlItem4.Location = new System.Drawing.Point(0, 511);
            this.layoutControlItem4.Name = "layoutControlItem4";
            this.layoutControlItem4.Padding = new DevExpress.XtraLayout.Utils.Padding(3, 3, 2, 0);
            this.layoutControlItem4.Size = new System.Drawing.Size(72, 24);
            this.layoutControlItem4.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem4.TextVisible = false;
            // 
            // layoutControlItem5
            // 
            this.layoutControlItem5.Control = this.btnImport;
            this.layoutControlItem5.Location = new System.Drawing.Point(72, 511);
            this.layoutControlItem5.Name = "layoutControlItem5";
            this.layoutControlItem5.Padding = new DevExpress.XtraLayout.Utils.Padding(5, 3, 2, 0);
            this.layoutControlItem5.Size = new System.Drawing.Size(74, 24);
            this.layoutControlItem5.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem5.TextVisible = false;
            // 
            // layoutControlItem7
            // 
            this.layoutControlItem7.Control = this.btnOk;
            this.layoutControlItem7.Location = new System.Drawing.Point(551, 511);
            this.layoutControlItem7.Name = "layoutControlItem7";
            this.layoutControlItem7.Padding = new DevExpress.XtraLayout.Utils.Padding(3, 8, 2, 0);
            this.layoutControlItem7.Size = new System.Drawing.Size(81, 24);
            this.layoutControlItem7.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem7.TextVisible = false;
            // 
            // layoutControlItem8
            // 
            this.layoutControlItem8.Control = this.btnCancel;
            this.layoutControlItem8.Location = new System.Drawing.Point(632, 511);
            this.layoutControlItem8.Name = "layoutControlItem8";
            this.layoutControlItem8.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 5, 2, 0);
            this.layoutControlItem8.Size = new System.Drawing.Size(75, 24);
            this.layoutControlItem8.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem8.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(146, 511);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Padding = new DevExpress.XtraLayout.Utils.Padding(3, 3, 2, 0);
            this.emptySpaceItem1.Size = new System.Drawing.Size(405, 24);
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // OptionsFormlayoutControl2ConvertedLayout
            // 
            this.OptionsFormlayoutControl2ConvertedLayout.AllowCustomization = false;
            this.OptionsFormlayoutControl2ConvertedLayout.Controls.Add(this.layoutControl1);
            this.OptionsFormlayoutControl2ConvertedLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.OptionsFormlayoutControl2ConvertedLayout.Location = new System.Drawing.Point(0, 0);
            this.OptionsFormlayoutControl2ConvertedLayout.Name = "OptionsFormlayoutControl2ConvertedLayout";
            this.OptionsFormlayoutControl2ConvertedLayout.Root = this.layoutControlGroup2;
            this.OptionsFormlayoutControl2ConvertedLayout.Size = new System.Drawing.Size(715, 545);
            this.OptionsFormlayoutControl2ConvertedLayout.TabIndex = 1;
            // 
            // layoutControlGroup2
            // 
            this.layoutControlGroup2.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup2.GroupBordersVisible = false;
            this.layoutControlGroup2.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1});
            this.layoutControlGroup2.Name = "layoutControlGroup2";
            this.layoutControlGroup2.Padding = new DevExpress.XtraLayout.Utils.Padding(4, 0, 0, 6);
            this.layoutControlGroup2.Size = new System.Drawing.Size(715, 545);
            this.layoutControlGroup2.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.layoutControl1;
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem1.Name = "layoutControl1item";
            this.layoutControlItem1.Size = new System.Drawing.Size(711, 539);
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // tabSelect
            // 
            this.tabSelect.AutoSize = true;
            this.tabSelect.CrudProcedureType = SelsaRen.Common.Formatting.CRUD.ProcedureType.Select;
            this.tabSelect.Location = new System.Drawing.Point(0, 0);
            this.tabSelect.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.tabSelect.MinimumSize = new System.Drawing.Size(541, 491);
            this.tabSelect.Name = "tabSelect";
            this.tabSelect.Size = new System.Drawing.Size(541, 526);
            this.tabSelect.TabIndex = 0;
            // 
            // tabInsert
            // 
            this.tabInsert.AutoSize = true;
            this.tabInsert.CrudProcedureType = SelsaRen.Common.Formatting.CRUD.ProcedureType.Select;
            this.tabInsert.Location = new System.Drawing.Point(0, 0);
            this.tabInsert.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.tabInsert.MinimumSize = new System.Drawing.Size(541, 491);
            this.tabInsert.Name = "tabInsert";
            this.tabInsert.Size = new System.Drawing.Size(541, 526);
            this.tabInsert.TabIndex = 0;
            // 
            // tabUpdate
            // 
            this.tabUpdate.AutoSize = true;
            this.tabUpdate.CrudProcedureType = SelsaRen.Common.Formatting.CRUD.ProcedureType.Select;
            this.tabUpdate.Location = new System.Drawing.Point(0, 0);
            this.tabUpdate.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.tabUpdate.MinimumSize = new System.Drawing.Size(541, 491);
            this.tabUpdate.Name = "tabUpdate";
            this.tabUpdate.Size = new System.Drawing.Size(541, 526);
            this.tabUpdate.TabIndex = 0;
            // 
            // tabDelete
            // 
            this.tabDelete.AutoSize = true;
            this.tabDelete.CrudProcedureType = SelsaRen.Common.Formatting.CRUD.ProcedureType.Select;
            this.tabDelete.Location = new System.Drawing.Point(0, 0);
            this.tabDelete.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.tabDelete.MinimumSize = new System.Drawing.Size(541, 491);
            this.tabDelete.Name = "tabDelete";
            this.tabDelete.Size = new System.Drawing.Size(541, 526);
            this.tabDelete.TabIndex = 0;
            // 
            // tabExecutedQueries
            // 
            this.tabExecutedQueries.AutoSize = true;
            this.tabExecutedQueries.Location = new System.Drawing.Point(0, 0);
            this.tabExecutedQueries.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.tabExecutedQueries.Name = "tabExecutedQueries";
            this.tabExecutedQueries.Size = new System.Drawing.Size(553, 498);
            this.tabExecutedQueries.TabIndex = 0;
            // 
            // tabGeneral
            // 
            this.tabGeneral.AutoSize = true;
            this.tabGeneral.Location = new System.Drawing.Point(0, 0);
            this.tabGeneral.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.tabGeneral.MinimumSize = new System.Drawing.Size(553, 498);
            this.tabGeneral.Name = "tabGeneral";
            this.tabGeneral.Size = new System.Drawing.Size(553, 498);
            this.tabGeneral.TabIndex = 0;
            // 
            // tabHints
            // 
            this.tabHints.AutoScroll = true;
            this.tabHints.AutoSize = true;
            this.tabHints.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tabHints.Location = new System.Drawing.Point(0, 0);
            this.tabHints.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.tabHints.Name = "tabHints";
            this.tabHints.Size = new System.Drawing.Size(553, 498);
            this.tabHints.TabIndex = 0;
            // 
            // tabInserts
            // 
            this.tabInserts.AutoSize = true;
            this.tabInserts.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tabInserts.Location = new System.Drawing.Point(0, 0);
            this.tabInserts.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.tabInserts.Name = "tabInserts";
            this.tabInserts.Size = new System.Drawing.Size(467, 800);
            this.tabInserts.TabIndex = 0;
            // 
            // tabAliases
            // 
            this.tabAliases.AutoComplete = null;
            this.tabAliases.AutoSize = true;
            this.tabAliases.Location = new System.Drawing.Point(0, 0);
            this.tabAliases.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.tabAliases.Name = "tabAliases";
            this.tabAliases.Size = new System.Drawing.Size(529, 504);
            this.tabAliases.TabIndex = 0;
            // 
            // tabExecutionAlerts
            // 
            this.tabExecutionAlerts.AutoComplete = null;
            this.tabExecutionAlerts.AutoSize = true;
            this.tabExecutionAlerts.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tabExecutionAlerts.Location = new System.Drawing.Point(0, 0);
            this.tabExecutionAlerts.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.tabExecutionAlerts.Name = "tabExecutionAlerts";
            this.tabExecutionAlerts.Size = new System.Drawing.Size(450, 400);
            this.tabExecutionAlerts.TabIndex = 0;
            // 
            // tabTabColoring
            // 
            this.tabTabColoring.AutoSize = true;
            this.tabTabColoring.Location = new System.Drawing.Point(0, 0);
            this.tabTabColoring.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.tabTabColoring.Name = "tabTabColoring";
            this.tabTabColoring.Size = new System.Drawing.Size(488, 440);
            this.tabTabColoring.TabIndex = 0;
            // 
            // tabTabNavigation
            // 
            this.tabTabNavigation.AutoSize = true;
            this.tabTabNavigation.Location = new System.Drawing.Point(0, 0);
            this.tabTabNavigation.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.tabTabNavigation.MinimumSize = new System.Drawing.Size(553, 498);
            this.tabTabNavigation.Name = "tabTabNavigation";
            this.tabTabNavigation.Size = new System.Drawing.Size(553, 498);
            this.tabTabNavigation.TabIndex = 0;
            // 
            // tabSchemaCache
            // 
            this.tabSchemaCache.AutoComplete = null;
            this.tabSchemaCache.AutoSize = true;
            this.tabSchemaCache.Location = new System.Drawing.Point(0, 0);
            this.tabSchemaCache.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.tabSchemaCache.Name = "tabSchemaCache";
            this.tabSchemaCache.Size = new System.Drawing.Size(475, 473);
            this.tabSchemaCache.TabIndex = 0;
            // 
            // tabShortcuts
            // 
            this.tabShortcuts.AutocompleteProvider = null;
            this.tabShortcuts.IsShortcutAvilable = null;
            this.tabShortcuts.Location = new System.Drawing.Point(0, 0);
            this.tabShortcuts.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.tabShortcuts.MinimumSize = new System.Drawing.Size(553, 498);
            this.tabShortcuts.Name = "tabShortcuts";
            this.tabShortcuts.SetShortcuts = null;
            this.tabShortcuts.Size = new System.Drawing.Size(553, 498);
            this.tabShortcuts.TabIndex = 0;
            // 
            // tabSnippets
            // 
            this.tabSnippets.AutoComplete = null;
            this.tabSnippets.AutoSize = true;
            this.tabSnippets.Location = new System.Drawing.Point(0, 0);
            this.tabSnippets.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.tabSnippets.MinimumSize = new System.Drawing.Size(541, 491);
            this.tabSnippets.Name = "tabSnippets";
            this.tabSnippets.Size = new System.Drawing.Size(557, 491);
            this.tabSnippets.TabIndex = 0;
            // 
            // accordionControlSeparator1
            // 
            this.accordionControlSeparator1.Name = "accordionControlSeparator1";
            this.accordionControlSeparator1.Visible = false;
            // 
            // accordionControlSeparator2
            // 
            this.accordionControlSeparator2.Name = "accordionControlSeparator2";
            this.accordionControlSeparator2.Visible = false;
            // 
            // OptionsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(715, 545);
            this.Controls.Add(this.OptionsFormlayoutControl2ConvertedLayout);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.HelpButton = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.IsMdiContainer = true;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "OptionsForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Options";
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.helpButtonClicked);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OptionsForm_FormClosing);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.CompleteOptionsFormFormClosing);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.OptionsForm_KeyUp);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.navigationFrame1)).EndInit();
            this.navigationFrame1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.accordionControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.OptionsFormlayoutControl2ConvertedLayout)).EndInit();
            this.OptionsFormlayoutControl2ConvertedLayout.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Fills every page from the live state: first the value options from the engine, then each
        /// page loads its own store.
        /// </summary>
        private void LoadOptions()
        {
            LoadValueOptions();
            tabGeneral.LoadTelemetryOption();
            tabAliases.LoadGlobalAliases();
            tabAliases.FillAliasServers();
            tabSchemaCache.LoadSchemaCache();
            tabSnippets.LoadSnippets();
            tabExecutionAlerts.AddDefaultAlertOnFirstInstall();
            tabExecutionAlerts.LoadAlerts();
            tabShortcuts.LoadShortcuts();
            tabExecutedQueries.LoadExecutedQueries();
            tabTabNavigation.LoadTabNavigation();
            tabTabColoring.LoadGlobalTabColorings();
            tabTabColoring.FillColoringServers();
        }

        /// <summary>
        /// Load options from profile
        /// </summary>
        /// <param name="options"></param>
        private void LoadSettingsFromProfile(CompleteOptions options)
        {
            // Applies a loaded or default profile to the pages only. This includes Aliases,
            // Shortcuts and Query history, which LoadValueOptions leaves out; Snippets, Schema
            // cache and Tab coloring are not touched.
            tabGeneral.SetOptions(options);
            tabGeneral.SetTelemetryOption(options);
            tabInserts.SetOptions(options);
            tabHints.SetOptions(options);

            tabSelect.SetOptions(options);
            tabInsert.SetOptions(options);
            tabUpdate.SetOptions(options);
            tabDelete.SetOptions(options);

            tabAliases.SetOptions(options);
            tabShortcuts.SetOptions(options);
            tabExecutedQueries.SetOptions(options);
            tabExecutionAlerts.SetOptions(options);
            tabTabNavigation.SetOptions(options);
        }

        private void LoadSizeAndLocation()
        {
            // Any saved value of at least 0 applies all four. SaveSizeAndLocation always writes
            // them together, so after one close they are all set.
            if (s_locationX >= 0 || s_locationY >= 0 || s_width >= 0 || s_heigh >= 0)
            {
                Location = new Point(s_locationX, s_locationY);
                Width = s_width;
                Height = s_heigh;
            }
        }

        private void LoadValueOptions()
        {
            // Reads m_autocomplete.Options without a null check, so this must run only after
            // ShowOptions has confirmed the engine.
            tabGeneral.SetOptions(m_autocomplete.Options);
            tabInserts.SetOptions(m_autocomplete.Options);
            tabHints.SetOptions(m_autocomplete.Options);
            tabSelect.SetOptions(m_autocomplete.Options);
            tabInsert.SetOptions(m_autocomplete.Options);
            tabUpdate.SetOptions(m_autocomplete.Options);
            tabDelete.SetOptions(m_autocomplete.Options);
            tabExecutionAlerts.SetOptions(m_autocomplete.Options);
        }

        private void OptionsForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Runs on every close, OK included, and runs before CompleteOptionsFormFormClosing
            // because it was subscribed first.
            tabGeneral.SetTelemetryOptionOnCancel();
            tabSnippets.RemoveOldSnippets();
        }

        private void OptionsForm_KeyUp(object sender, KeyEventArgs e)
        {
            // Escape closes without setting DialogResult, which ShowDialog reports as Cancel. F1
            // opens the general help topic, as the title-bar help button does, and rethrows if
            // that fails.
            if(e.KeyCode == Keys.Escape)
                Close();
            else if (e.KeyCode == Keys.F1)
            {
                try
                {
                    Process.Start(HelpUrls.TOPIC_GENERAL);
                }
                catch (Exception ex)
                {
                    MetroMessage.Info(this, ex.Message);
                    throw;
                }
            }
        }

        private void ProcessLoadedDatabase(string srv, string db, int objectsCount)
        {
            // The server, database and count arguments are ignored; any finished load reloads the
            // whole schema cache list.
            tabSchemaCache.LoadSchemaCache();
        }

        /// <summary>
        /// Surrounds a string with specified quotes
        /// </summary>
        /// <param name="s">String to quote or unquote</param>
        /// <param name="quoteType">Type of quotes to surround string with</param>
        /// <returns>Quoted string</returns>
        private static string QuoteString(string s, QuoteType quoteType)
        {
            // Null or empty input, and QuoteType.None, return the string unchanged. Embedded
            // closing quotes are doubled, so a]b becomes [a]]b], and with DoubleQuote a"b becomes
            // "a""b".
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

        private void SaveOptions()
        {
            // Writes the value options back to the engine first, then each page saves its own
            // store.
            SaveValueOptions();
            tabGeneral.SaveTelemetryOption();
            tabAliases.SaveGlobalAliases();
            tabShortcuts.SaveOptions();
            tabExecutedQueries.SaveOptions();
            tabTabNavigation.SaveOptions();
            tabTabColoring.SaveOptions();
            tabExecutionAlerts.SaveAlerts(false, null);
        }

        /// <summary>
        /// Save options to profile
        /// </summary>
        /// <param name="options"></param>
        private void SaveSettingsToProfile(CompleteOptions options)
        {
            try
            {
                // co refers to the same CompleteOptions object as options, typed as
                // AutocompleteOptions for the pages whose SaveOptions takes that type. The other
                // pages receive the CompleteOptions reference.
                AutocompleteOptions co = options;

                tabGeneral.SaveOptions(ref co);
                tabGeneral.SaveTelemetryOption(ref options);
                tabInserts.SaveOptions(ref co);
                tabHints.SaveOptions(ref co);

                tabSelect.SaveOptions(ref co);
                tabInsert.SaveOptions(ref co);
                tabUpdate.SaveOptions(ref co);
                tabDelete.SaveOptions(ref co);

                tabExecutionAlerts.SaveOptions(ref co);

                tabAliases.SaveOptions(ref options);
                tabShortcuts.SaveOptions(ref options);
                tabExecutedQueries.SaveOptions(ref options);
                tabTabNavigation.SaveOptions(ref options);
            }
            catch (Exception ex)
            {
                // Any page failure is wrapped as CompleteException, the only type that the export
                // and save-defaults handlers catch.
                throw new CompleteException(ex);
            }
        }

        private void SaveSizeAndLocation()
        {
            // Stored in static fields, so the next OptionsForm in the same process reopens at this
            // place and size.
            s_locationX = Location.X;
            s_locationY = Location.Y;
            s_width = Width;
            s_heigh = Height;
        }

        private void SaveValueOptions()
        {
            AutocompleteOptions options = m_autocomplete.Options;
            // Taken before the pages write back, so a change to DecryptEncryptedObjects can be
            // detected afterwards and the engine's cache reset.
            bool decrypt = options.DecryptEncryptedObjects;
            tabGeneral.SaveOptions(ref options);
            tabInserts.SaveOptions(ref options);
            tabHints.SaveOptions(ref options);
            tabSelect.SaveOptions(ref options);
            tabInsert.SaveOptions(ref options);
            tabUpdate.SaveOptions(ref options);
            tabDelete.SaveOptions(ref options);
            tabExecutionAlerts.SaveOptions(ref options);
            if (options.DecryptEncryptedObjects != decrypt)
                m_autocomplete.ResetCache();
        }

        private static void ShowWarning(string text)
        {
            MetroMessage.Warning(null, text, MessageBoxButtons.OK);
        }

        /// <summary>
        /// Splits name string into parts taking in account quotes. Parts surrounded in quotes can contain dots also
        /// </summary>
        /// <param name="nameString">Name string to split into parts</param>
        /// <returns></returns>
        private static List<string> SplitNameString(string nameString)
        {
            // Splits on every dot, then joins again the pieces that belong to one quoted part. For
            // dbo.[a.b].c the pieces are dbo, [a, b] and c. Here [a opens a bracket without
            // closing it and b] closes it, giving dbo, [a.b] and c. If the input ends while a
            // quoted part is still open, that part is not added.
            List<string> list = new List<string>(5);
            string[] split = nameString.Split('.');
            string partToAdd = string.Empty;
            QuoteType beginningQuote = QuoteType.None;
            foreach (string part in split)
            {
                if (beginningQuote != QuoteType.None)
                {
                    partToAdd = string.Format(CultureInfo.InvariantCulture, "{0}.{1}", partToAdd, part);
                    // Later pieces are checked with no beginning quote, so any odd run of the
                    // matching closing quote at their end ends the part.
                    if (beginningQuote == GetEndingQuoteType(part, QuoteType.None))
                    {
                        list.Add(partToAdd);
                        partToAdd = string.Empty;
                        beginningQuote = QuoteType.None;
                    }
                    continue;
                }

                QuoteType partBeginningQuote = GetBeginningQuoteType(part);
                QuoteType partEndingQuote = GetEndingQuoteType(part, partBeginningQuote);
                // An unquoted piece, or a quoted piece that also closes itself such as [x], is
                // complete on its own.
                if ((partBeginningQuote == QuoteType.None) || (partBeginningQuote == partEndingQuote))
                {
                    list.Add(part);
                }
                else
                {
                    partToAdd = part;
                    beginningQuote = partBeginningQuote;
                }
            }
            return list;
        }

        private void TabInsertsMouseWheel(object sender, MouseEventArgs e)
        {
            // Converts the wheel delta using 120 units per notch. One notch up with three scroll
            // lines gives 120*3/120 = 3 lines, and dy becomes (int)(3*8.25) = 24.
            int nLines = e.Delta*SystemInformation.MouseWheelScrollLines/120;

            GraphicsPath gp = new GraphicsPath();
            Matrix m = new Matrix();
            int dy = (int)(nLines * 8.25f);
            if (dy != 0)
            {
                m.Translate(0, dy);
                gp.Transform(m);
            }
            tabInserts.Invalidate();
        }

        private void TabsFormattingOptionsSelectedIndexChanged(object sender, EventArgs e)
        {
            // Stores the help topic of the page that is now visible.
            m_help = GetHelpTopicName();
        }

        #endregion Methods

        #region Nested Types

        private delegate void LoadSchemaCacheDelegate();

        /// <summary>
        /// Quote style of one part of a name, used by the quoting and splitting helpers.
        /// </summary>
        private enum QuoteType
        {
            None,
            SquareBracket,
            DoubleQuote
        }

        #endregion Nested Types

        #region Private declarations

        /// <summary>
        /// ToolStrip renderer that takes its colors from MyColors.
        /// </summary>
        private class CustomRenderer : ToolStripProfessionalRenderer
        {
            public CustomRenderer() : base(new MyColors())
            {
            }
        }

        /// <summary>
        /// All three selected-item colors are the same, so a selected menu item is painted solid
        /// DeepSkyBlue with no visible gradient.
        /// </summary>
        private class MyColors : ProfessionalColorTable
        {
            public override Color MenuItemSelected
            {
                get { return Color.DeepSkyBlue; }
            }

            public override Color MenuItemSelectedGradientBegin
            {
                get { return Color.DeepSkyBlue; }
            }

            public override Color MenuItemSelectedGradientEnd
            {
                get { return Color.DeepSkyBlue; }
            }
        };
        private string m_oldValue = String.Empty;
        private List<System.Data.Rule> m_rules = new List<System.Data.Rule>();
        private string m_help = String.Empty;

        /// <summary>
        /// Follows the same rules as DbAlias: null reads as empty, and FieldsChanged is set only on
        /// a real change.
        /// </summary>
        private string NameAlias
        {
            get
            {
                if (m_nameAlias == null) return "";
                return m_nameAlias;
            }
            set
            {
                if (m_nameAlias != value)
                {
                    m_nameAlias = value;
                    FieldsChanged = true;
                }
            }
        }

        private string ObjectAlias
        {
            get
            {
                if (m_objectAlias == null) return "";
                return m_objectAlias;
            }
            set
            {
                if (m_objectAlias != value)
                {
                    m_objectAlias = value;
                    FieldsChanged = true;
                }
            }
        }

        private string ServerAlias
        {
            get
            {
                if (m_serverAlias == null) return "";
                return m_serverAlias;
            }
            set
            {
                if (m_serverAlias != value)
                {
                    m_serverAlias = value;
                    FieldsChanged = true;
                }
            }
        }

        private bool EditMode { get; set; }
        private bool FieldsChanged { get; set; }
        /// <summary>
        /// Builds a default path in the documents folder on first use, creating the folder if
        /// needed. If the folder still does not exist, the bare default file name is used, relative
        /// to the working directory. The value is static and shared by all form instances.
        /// </summary>
        private static string LastUsedFileName
        {
            get
            {
                if (String.IsNullOrEmpty(s_lastUsedFileName))
                {
					if(!Directory.Exists(FileHelper.DocumentsFolder))
		            {
			            Directory.CreateDirectory(FileHelper.DocumentsFolder);
		            }
		            s_lastUsedFileName = Directory.Exists(FileHelper.DocumentsFolder)
				                         ? Path.Combine(FileHelper.DocumentsFolder,
				                                        "SelsaRen Complete options.xml")
				                         : "SelsaRen Complete options.xml";
				}
                return s_lastUsedFileName;
            }
            set { s_lastUsedFileName = value; }
        }
        #endregion Private declarations

        #region Extended Profile Options

        /// <summary>
        /// Set shortcuts delegate
        /// </summary>
        public System.Action SetShortcuts { get; set; }

        /// <summary>
        /// Checks if shortcut is avilable
        /// </summary>
        public Func<string, bool> IsShortcutAvilable { get; set; }

        /// <summary>
        /// Adds databases from server
        /// </summary>
        /// <param name="serverName">Server of databases to add</param>
        /// <param name="databases">Databases to add</param>
        /// <param name="refresh"></param>
        public void AddDatabases(string serverName, IEnumerable<string> databases, bool refresh)
        {
            // Feeds the same server and database list to the internal collector and to the Aliases
            // and Tab coloring pages, which each receive it separately.
            m_servers.AddDatabases(serverName, databases, refresh);
            tabAliases.AddDatabases(serverName, databases, refresh);
            tabTabColoring.AddDatabases(serverName, databases, refresh);
        }

        /// <summary>
        /// Clears servers in options
        /// </summary>
        public void ClearServers()
        {
            // Clears only the internal collector; the Aliases and Tab coloring pages keep the
            // databases they were given.
            m_servers.Clear();
        }

        #endregion Extended Profile
    }
}

#pragma warning restore 612
