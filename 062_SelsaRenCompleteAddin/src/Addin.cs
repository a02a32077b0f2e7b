using SelsaRen.Activation;
using SelsaRen.Common.Formatting;
using SelsaRen.Common.Formatting.Autocomplete;
using SelsaRen.Common.Formatting.CRUD;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.SyntaxHighlighting;
using SelsaRen.Common.Logging;
using SelsaRen.Common.Misc;
using SelsaRen.Common.ReactiveTelemetry;
using SelsaRen.Common.UI;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Common.Extensibility;
using SelsaRen.Common.Extensibility.Enums;
using Enums = SelsaRen.Common.Extensibility.Enums;
using SelsaRen.Common.Extensibility.Windows;
using Microsoft.VisualStudio.Utilities;
using SelsaRen.Complete.Helpers;
using SelsaRen.Complete.Properties;
using SelsaRen.Complete.TabNavigation;
using SelsaRen.Complete.Types;
using DevExpress.XtraEditors;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Media;


namespace SelsaRen.Complete.Addin
{
    /// <summary>
    /// Complete addin for SSMS and Visual Studio
    /// </summary>
    public class Addin : Wrapper
    {
        #region Constants
        /// <summary>
        /// Code structure window guid
        /// </summary>
        private const string CODE_STRUCTURE_WINDOW_GUID = "BD93BB06-664E-439C-A266-AD4E3C4D40F8";

        /// <summary>
        /// Tab navigation window guid
        /// </summary>
        private const string TAB_NAVIGATION_WINDOW_GUID = "E407D854-F401-40ED-BD7C-E620C7EDED0F";
        #endregion Constants

        #region Fields
        /// <summary>
        /// The background color
        /// </summary>
        private System.Drawing.Color m_backColor = System.Drawing.Color.White;

        /// <summary>
        /// The active window
        /// </summary>
        private QueryWindow m_activeWindow;
        
        /// <summary>
        /// Code structure add-in window
        /// </summary>
        private AddinWindow m_codeStructureAddinWindow;

        /// <summary>
        /// Code structure control
        /// </summary>
        private XtraUserControl m_codeStructureHostControl;

        /// <summary>
        /// Complete integrator
        /// </summary>
        private AddinIntegrator m_completeIntegrator;

        /// <summary>
        /// The crud generator
        /// </summary>
        private CrudGenerator m_crudGenerator = new CrudGenerator(CompleteOptions.Instance);

        /// <summary>
        /// The fore color
        /// </summary>
        private System.Drawing.Color m_foreColor = System.Drawing.Color.Black;

        /// <summary>
        /// True if tab navigation is visible false if not
        /// </summary>
        private bool m_isTabNavVisible = false;

        /// <summary>
        /// About menu item
        /// </summary>
        private Item m_miAbout;

        /// <summary>
        /// Alter object scripting menu item
        /// </summary>
        private Item m_miAlterObjectScripting;
        
        /// <summary>
        /// Check for updates menu item
        /// </summary>
        private Item m_miCheckForUpdates;
		
        /// <summary>
        /// Manage updates menu item
        /// </summary>
        private Item m_miManageUpdates;
		
        /// <summary>
        /// Code structure menu item
        /// </summary>
        private Item m_miCodeStructure;

        /// <summary>
        /// The mi contact us
        /// </summary>
        private Item m_miContactUs;

        /// <summary>
        /// Copy results as menu item
        /// </summary>
        private Item m_miCopyResultsAs;

        /// <summary>
        /// Copy results as csv menu item
        /// </summary>
        private Item m_miCopyResultsAsCsv;

        /// <summary>
        /// Copy results as HTML menu item
        /// </summary>
        private Item m_miCopyResultsAsHtml;

        /// <summary>
        /// Copy results as in clause menu item
        /// </summary>
        private Item m_miCopyResultsAsInClause;

        /// <summary>
        /// Copy results as insert into statement menu item
        /// </summary>
        private Item m_miCopyResultsAsInsertIntoStatement;

        /// <summary>
        /// Copy results as xml menu item
        /// </summary>
        private Item m_miCopyResultsAsXml;

        /// <summary>
        /// Enable / disable autocomplete menu item
        /// </summary>
        private Item m_miEnableDisableAutocomplete;

        /// <summary>
        /// Enable / disable autoreplace menu item
        /// </summary>
        private Item m_miEnableDisableAutoReplace;

        /// <summary>
        /// Execute current sql statement menu item
        /// </summary>
        private Item m_miExecuteCurrentStatement;

        /// <summary>
        /// Executed queries menu item
        /// </summary>
        private Item m_miExecutedQueries;

        /// <summary>
        /// Go to object menu item
        /// </summary>
        private Item m_miGoToObject;

        /// <summary>
        /// Help menu item
        /// </summary>
        private Item m_miHelp;

        /// <summary>
        /// Insert snippet menu item
        /// </summary>
        private Item m_miInsertSnippet;

        /// <summary>
        /// Manage autoreplacements menu item
        /// </summary>
        private Item m_miManageAutoReplacements;

        /// <summary>
        /// Manage snippets menu item
        /// </summary>
        private Item m_miManageSnippets;

        /// <summary>
        /// Navigate to object menu item
        /// </summary>
        private Item m_miNavigateToObject;

        /// <summary>
        /// New snippet menu item
        /// </summary>
        private Item m_miNewSnippet;

        /// <summary>
        /// Options menu item
        /// </summary>
        private Item m_miOptions;

        /// <summary>
        /// Product page menu item
        /// </summary>
        private Item m_miProductPage;

        /// <summary>
        /// Refresh cache menu item
        /// </summary>
        private Item m_miRefreshCache;

        /// <summary>
        /// Resources menu item
        /// </summary>
        private Item m_miResources;

        /// <summary>
        /// The mi activate
        /// </summary>
        private Item m_miActivate;

        /// <summary>
        /// Restore workspace menu item
        /// </summary>
        private Item m_miRestoreWorkspace;

        /// <summary>
        /// Results to excel menu item
        /// </summary>
        private Item m_miResultsToExcel;

        /// <summary>
        /// Search results grid menu item
        /// </summary>
        private Item m_miSearchResultsGrid;

        /// <summary>
        /// Search results grid context menu item
        /// </summary>
        private Item m_miSearchResultsGridContext;

        /// <summary>
        /// Send logs menu item
        /// </summary>
        private Item m_miSendLogs;

        /// <summary>
        /// Support center menu item
        /// </summary>
        private Item m_miSupportCenter;

        /// <summary>
        /// Tab navigation menu item
        /// </summary>
        private Item m_miTabNavigation;

        /// <summary>
        /// Test mode menu item
        /// </summary>
        private Item m_miTestMode;

        /// <summary>
        /// Assign autoreplacement object item
        /// </summary>
        private Item m_oiAssignAutoreplacement;

        /// <summary>
        /// Object explorer crud generation item
        /// </summary>
        private Item m_oiCrudGeneration;

        /// <summary>
        /// Tab navigation control
        /// </summary>
        private XtraUserControl m_tabNavigationHostControl;

        /// <summary>
        /// Tab navigation window in addin
        /// </summary>
        private AddinWindow m_tabNavWindow;

        /// <summary>
        /// The theme
        /// </summary>
        private Enums.Theme m_theme;

        /// <summary>
        /// SelsaRen item
        /// </summary>
        private Item m_tiSelsaRen;
        #endregion Fields

        #region Properties

        /// <summary>
        /// Gets a value indicating whether the ide is visual studio 2019
        /// </summary>
        public bool IsVS2019
        {
            get
            {
                // Major version 16 means Visual Studio 2019. That version takes the DPI-aware
                // creation paths.
                return this.IDE == Enums.IDE.VS && this.Version == 16;
            }
        }

        /// <summary>
        /// True if SSMS version is 2011 or 2014, false if not
        /// </summary>
        public bool OldSSMS
        {
            get
            {
                return this.Version == 2011 || this.Version == 2014;
            }
        }

        public override uint ProductSupportedIde
        {
            get
            {
                return 8188u;
            }
        }

        public override SelsaRen.Common.Misc.SelsaRenProductId ProductId
        {
            get
            {
                return SelsaRen.Common.Misc.SelsaRenProductId.Complete;
            }
        }

        /// <summary>
        /// The product version
        /// </summary>
        public override Version ProductVersion => System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;

        /// <summary>
        /// CSM GUID
        /// </summary>
        public override Guid CmdSetGuid { get; } = new Guid("9E1E890A-7BBD-4F98-893B-9909A90FFC89");

        /// <summary>
        /// WRAPPER GUID
        /// </summary>
        public override Guid WrapperGuid { get; } = new Guid("38AA7619-2182-4EEF-A8A8-D6AE24DE48B2");

        #endregion Properties

        #region Methods

        #region Public

        /// <summary>
        /// Apply the selected theme
        /// </summary>
        /// <param name="theme">The selected theme</param>
        public void ApplyTheme(Enums.Theme theme)
        {
            //set the theme
            switch (theme)
            {
                case Enums.Theme.VS2012White:
                    CompleteOptions.Instance.Theme = "Visual Studio 2013 Light";
                    ButtonStyle.Theme = "Visual Studio 2013 Light";
                    break;
                case Enums.Theme.VS2012Dark:
                    CompleteOptions.Instance.Theme = "Visual Studio 2013 Dark";
                    ButtonStyle.Theme = "Visual Studio 2013 Dark";
                    break;
                case Enums.Theme.VS2012Blue:
                default:
                    CompleteOptions.Instance.Theme = "Visual Studio 2013 Blue";
                    ButtonStyle.Theme = "Visual Studio 2013 Blue";
                    break;
            }

            // A throwaway skinned control is used to read the back and fore colours after the
            // theme is applied. It is disposed at the end.
            System.Windows.Forms.Control baseControl = new XtraUserControl();
            Theming.ApplyThemes(CompleteOptions.Instance);
            m_backColor = baseControl.BackColor;
            m_foreColor = baseControl.ForeColor;

            if (m_tabNavWindow != null && m_tabNavWindow.Control != null)
            {
                m_tabNavWindow.Control.Parent.BackColor = baseControl.BackColor;
                m_tabNavWindow.Control.Parent.ForeColor = baseControl.ForeColor;
            }

            if (m_codeStructureAddinWindow != null && m_codeStructureAddinWindow.Control != null)
            {
                m_codeStructureAddinWindow.Control.Parent.BackColor = baseControl.BackColor;
                m_codeStructureAddinWindow.Control.Parent.ForeColor = baseControl.ForeColor;
                // The code structure theme is refreshed only when its window exists. At that point
                // the integrator has already been created.
                m_completeIntegrator.RefreshCodeStructureTheme(CompleteOptions.Instance.Theme);
            }

            baseControl.Dispose();
        }

        public override void Initialize()
        {
            Telemetry.Instance.Initialize(ActivationManager.Instance().State.ToString(), CompleteOptions.Instance);
            Telemetry.Instance.Start(this.FullHostName, this.FullHostVersion);
            OnMainWindowShow += MainWindowShow;
            OnShutdown += ApplicationShutdown;
            OnUnhandledException += UnhandledException;
            this.BeforeExit += BeforeExitHost;
            Telemetry.Instance.LogTargetSystem("IntegrationHost", this.FullHostName, this.FullHostVersion);
        }

        /// <summary>
        /// Called when [startup] is invoked
        /// </summary>
        protected override void InitializeMenuInternal()
        {
            ProductInfo.Instance.Initialize(this.ProductId, System.Reflection.Assembly.GetExecutingAssembly().GetName().Version);
            InitMainMenu();
            InitToolBar();
            InitObjectExplorerMenus();
            InitQueryMenus();
            InitResultsMenus();
            // Toolbar visibility is applied only after startup completes, when the toolbar exists.
            OnStartup += OnStartUpCompleted;
            if (!OldSSMS)
            {
                // The windows are registered as tool windows only on hosts newer than 2011/2014.
                // Old hosts keep the windows themselves.
                ToolWindows.Add(CODE_STRUCTURE_WINDOW_GUID);
                ToolWindows.Add(TAB_NAVIGATION_WINDOW_GUID);
            }
            // Catches tool windows the host restores, so they are reused instead of created again.
            SelsaRen.Common.Extensibility.Windows.Window.OnInit += Window_OnInit;
        }


        #endregion Public

        #region Private

        /// <summary>
        /// Applications is shutting down
        /// </summary>
        private void ApplicationShutdown()
        {
            Telemetry.Instance.Stop();
            DeassignEvents();

            if (m_codeStructureAddinWindow != null)
            {
                m_codeStructureAddinWindow.Close();
            }

            if (m_tabNavWindow != null && OldSSMS)
            {
                // Only old SSMS hosts store tab navigation visibility in the options. On newer
                // hosts the window is registered as a tool window.
                CompleteOptions.Instance.TabNavigationVisibleSSMS = m_tabNavWindow.Visible;
                CompleteOptions.Instance.SaveLastOptions();
            }

            // The toolbar is found by its caption. Its visibility is saved per IDE, so SSMS and
            // Visual Studio each keep their own setting.
            if (Toolbars.FirstOrDefault(t => t.Text == "SelsaRen Complete") != null)
            {
                if (IDE == Enums.IDE.SSMS)
                {
                    CompleteOptions.Instance.ToolbarVisibilitySSMS = Toolbars.FirstOrDefault(t => t.Text == "SelsaRen Complete").Visible;
                }
                if (IDE == Enums.IDE.VS)
                {
                    CompleteOptions.Instance.ToolbarVisibilityMSVS = Toolbars.FirstOrDefault(t => t.Text == "SelsaRen Complete").Visible;
                }
                CompleteOptions.Instance.SaveLastOptions();
            }

            DeleteAdditionalLogFiles();

            // Disposed last, after events are detached, so that no handler reaches a disposed
            // integrator.
            m_completeIntegrator.Dispose();
        }

        /// <summary>
        /// Assign all events
        /// </summary>
        private void AssignEvents()
        {
            // Detaching first means calling AssignEvents more than once does not attach any
            // handler twice. Removing a handler that was never added does nothing.
            DeassignEvents();
            SelsaRen.Common.Extensibility.Windows.Window.OnInit += OnQueryOpen;
            SelsaRen.Common.Extensibility.Windows.Window.OnClose += m_completeIntegrator.QueryCloseHandler;
            SelsaRen.Common.Extensibility.Windows.QueryWindow.OnSessionChange += OnQuerySessionChange;
            SelsaRen.Common.Extensibility.Windows.Window.OnFocus += OnFocus;
            SelsaRen.Common.Extensibility.Windows.QueryWindow.OnNewConnectionForScript += OnNewConnectionForScript;
            SelsaRen.Common.Extensibility.Windows.QueryWindow.OnSave += OnQuerySave;
            SelsaRen.Common.Extensibility.Windows.QueryWindow.OnMouseHover += m_completeIntegrator.MouseHoverHandler;
            SelsaRen.Common.Extensibility.Windows.QueryWindow.OnMouseMove += m_completeIntegrator.MouseMoveHandler;
            SelsaRen.Common.Extensibility.Windows.QueryWindow.OnMouseDown += m_completeIntegrator.MouseDownHandler;
            SelsaRen.Common.Extensibility.Windows.QueryWindow.OnMouseUp += m_completeIntegrator.MouseUpHandler;
            SelsaRen.Common.Extensibility.Windows.QueryWindow.OnMouseWeel += m_completeIntegrator.MouseWheelHandler;
            SelsaRen.Common.Extensibility.Windows.QueryWindow.OnKeyDown += m_completeIntegrator.KeyDownHandler;
            SelsaRen.Common.Extensibility.Windows.QueryWindow.OnKeyPress += OnKeyPress;
            SelsaRen.Common.Extensibility.Windows.QueryWindow.OnKeyUp += m_completeIntegrator.KeyUpHandler;
            SelsaRen.Common.Extensibility.Windows.QueryWindow.OnExecute += m_completeIntegrator.QueryBeforeExecuteHandler;
            SelsaRen.Common.Extensibility.Windows.QueryWindow.OnExecutionFinish += QueryAfterExecuteHandler;
            SelsaRen.Common.Extensibility.Windows.QueryWindow.BeforeQueryExecute += BeforeQueryExecuteHandler;
            OnServerConnect += OnServerConnected;
            m_completeIntegrator.AutocompleteEnabled += OnAutocompleteEnabled;
            m_completeIntegrator.AutcompleteDisabled += OnAutocompleteDisabled;
            m_completeIntegrator.AutoreplaceEnabled += OnAutoreplaceEnabled;
            m_completeIntegrator.AutoreplaceDisabled += OnAutoreplaceDisabled;
            OnThemeChanged += CompleteThemeChanged;
        }

        private void BeforeExitHost(BeforeExitEventArgs e)
        {
            // The integrator is told the host is closing before each window's close is handled.
            // Each window is then closed through the same handler used for single tabs.
            m_completeIntegrator.IsHostClosing = true;
            foreach (var window in QueryWindows)
            {
                m_completeIntegrator.QueryCloseHandler(window);
            }
        }

        /// <summary>
        /// Query before query execute handler
        /// </summary>
        /// <param name="activeWindow"></param>
        /// <param name="eventBefore"></param>
        private void BeforeQueryExecuteHandler(QueryWindow activeWindow, BeforeQueryExecutionEventArgs eventBefore)
        {
            // The session is copied before the integrator sees it.
            Session selectedSession = new Session(activeWindow.Session.Session);
            bool cancel = eventBefore.IsCancel;

            string queryText = activeWindow.Text;

            // If text is selected, only the selection is checked, matching what the host will
            // execute.
            if (!string.IsNullOrEmpty(activeWindow.SelectedText))
            {
                queryText = activeWindow.SelectedText;
            }

            // The integrator may set cancel to true. The result is written back so the host can
            // stop the execution.
            m_completeIntegrator.QueryBeforeQueryExecuteHandler(selectedSession, queryText, ref cancel);

            eventBefore.IsCancel = cancel;
        }

        /// <summary>
        /// Check node type for autoreplacements
        /// </summary>
        /// <param name="type">Node type</param>
        /// <returns>True if node is supported false if not</returns>
        private bool CheckNodeForAutoreplacements(ServerObjectType type)
        {
            // Object Explorer node types that can take an autoreplacement.
            if ((type == ServerObjectType.Schema)
                || (type == ServerObjectType.Table)
                || (type == ServerObjectType.View)
                || (type == ServerObjectType.StoredProcedure)
                || (type == ServerObjectType.UserDefinedFunction)
                || (type == ServerObjectType.Column)
                || (type == ServerObjectType.Synonym)
                || (type == ServerObjectType.UserType))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Check node type for crud generation option
        /// </summary>
        /// <param name="type">Node type</param>
        /// <returns>True if valid false if not</returns>
        private bool CheckNodeForCrudGeneration(ServerObjectType type)
        {
            // CRUD procedures can be generated for one table or for every table in a database.
            if ((type == ServerObjectType.Database) || (type == ServerObjectType.Table))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Clear highlighting
        /// </summary>
        private void ClearHighlighting()
        {
            ActiveQueryWindow.ClearResultsHighlighing();
        }

        /// <summary>
        /// Clear markers
        /// </summary>
        private void ClearMarkers()
        {
            // Removes markers from the end so that the remaining indexes never shift. An empty
            // list leaves the loop at once.
            while (ActiveQueryWindow.Markers.Count > 0)
            {
                ActiveQueryWindow.Markers.RemoveAt(ActiveQueryWindow.Markers.Count - 1);
            }
        }

        /// <summary>
        /// Clear shortcut if the shortcut is disabled
        /// </summary>
        private void ClearShortcuts()
        {
            m_miEnableDisableAutocomplete.Shortcut = CompleteOptions.Instance.EnableAutoCompleteShortcutText;
            m_miEnableDisableAutoReplace.Shortcut = CompleteOptions.Instance.EnableAutoRepShortcutText;
            m_miRefreshCache.Shortcut = CompleteOptions.Instance.RefreshCacheShortcutText;
            m_miCodeStructure.Shortcut = CompleteOptions.Instance.CodeStructureShortcutText;
            m_miManageAutoReplacements.Shortcut = CompleteOptions.Instance.ManageAutoRepShortcutText;
            m_miManageSnippets.Shortcut = CompleteOptions.Instance.ManageSnippetsShortcutText;
            m_miNewSnippet.Shortcut = CompleteOptions.Instance.CreateSnippetShortcutText;
            m_miInsertSnippet.Shortcut = CompleteOptions.Instance.InsertSnippetShortcutText;
            m_miGoToObject.Shortcut = CompleteOptions.Instance.GoToObjectShortcutText;
            m_miTestMode.Shortcut = CompleteOptions.Instance.TestModeShortcutText;
            m_miTabNavigation.Shortcut = CompleteOptions.Instance.TabNavigationShortcutText;
            m_miExecutedQueries.Shortcut = CompleteOptions.Instance.ExecutedQueriesShortcutText;
            m_miSearchResultsGrid.Shortcut = CompleteOptions.Instance.SearchResultsGridShortcutText;
        }

        /// <summary>
        /// Close all unmodified tabs
        /// </summary>
        private void CloseUnmodifiedTabs()
        {
            if (QueryWindows.Count > 0)
            {
                // Uses a snapshot, because closing a window removes it from QueryWindows while the
                // loop is running. Only windows whose query is saved are closed.
                foreach (var query in QueryWindows.ToArray())
                {
                    if (query.QuerySaved)
                    {
                        query.Close();
                    }
                }
            }
        }

        /// <summary>
        /// Complete theme changed 
        /// </summary>
        /// <param name="theme">Theme</param>
        private void CompleteThemeChanged(Enums.Theme theme)
        {
            // Nothing is done when the theme has not changed.
            if (m_theme == theme)
            {
                return;
            }
            m_theme = theme;
            ApplyTheme(m_theme);
        }

        /// <summary>
        /// Create code structure host control and window if they don't exist
        /// </summary>
        private void CreateCodeStructureControls()
        {
            if(m_codeStructureHostControl == null)
            {
                m_codeStructureHostControl = new XtraUserControl();
                m_codeStructureHostControl.Dock = System.Windows.Forms.DockStyle.Fill;
            }            

            if (m_codeStructureAddinWindow == null)
            {
                m_codeStructureAddinWindow = base.NewAddinWindow("Code structure", CODE_STRUCTURE_WINDOW_GUID, m_codeStructureHostControl, Enums.WindowDocking.Linked);
                m_codeStructureAddinWindow.Control.BackColor = m_backColor;
                m_codeStructureAddinWindow.Control.ForeColor = m_foreColor;

                //make sure the window is visible (without giving it focus)
                m_codeStructureAddinWindow.Show(false);

                if (this.OldSSMS && m_codeStructureAddinWindow.Control != null)
                {
                    // On old SSMS, the host gives back its own control through the window's Control. Later
                    // content must go into that control, not the one created above.
                    m_codeStructureHostControl = (XtraUserControl)m_codeStructureAddinWindow.Control;
                }
            }
        }

        /// <summary>
        /// Create code structure host control and window if they don't exist DPI aware
        /// </summary>
        private void CreateCodeStructureControlsDpiAware()
        {
            // On Visual Studio 2019 the windows are created in a system-aware DPI scope. The scope
            // ends when the block exits.
            using (var dpiScope = DpiAwareness.EnterDpiScope(DpiAwarenessContext.SystemAware))
            {
                CreateCodeStructureControls();
            }
        }

        /// <summary>
        /// Deassign all events
        /// </summary>
        private void DeassignEvents()
        {
            SelsaRen.Common.Extensibility.Windows.Window.OnInit -= OnQueryOpen;
            SelsaRen.Common.Extensibility.Windows.Window.OnClose -= m_completeIntegrator.QueryCloseHandler;
            SelsaRen.Common.Extensibility.Windows.QueryWindow.OnSessionChange -= OnQuerySessionChange;
            SelsaRen.Common.Extensibility.Windows.Window.OnFocus -= OnFocus;
            SelsaRen.Common.Extensibility.Windows.QueryWindow.OnNewConnectionForScript -= OnNewConnectionForScript;
            SelsaRen.Common.Extensibility.Windows.QueryWindow.OnSave -= OnQuerySave;
            SelsaRen.Common.Extensibility.Windows.QueryWindow.OnMouseHover -= m_completeIntegrator.MouseHoverHandler;
            SelsaRen.Common.Extensibility.Windows.QueryWindow.OnMouseMove -= m_completeIntegrator.MouseMoveHandler;
            SelsaRen.Common.Extensibility.Windows.QueryWindow.OnMouseDown -= m_completeIntegrator.MouseDownHandler;
            SelsaRen.Common.Extensibility.Windows.QueryWindow.OnMouseUp -= m_completeIntegrator.MouseUpHandler;
            SelsaRen.Common.Extensibility.Windows.QueryWindow.OnMouseWeel -= m_completeIntegrator.MouseWheelHandler;
            SelsaRen.Common.Extensibility.Windows.QueryWindow.OnKeyDown -= m_completeIntegrator.KeyDownHandler;
            SelsaRen.Common.Extensibility.Windows.QueryWindow.OnKeyPress -= OnKeyPress;
            SelsaRen.Common.Extensibility.Windows.QueryWindow.OnKeyUp -= m_completeIntegrator.KeyUpHandler;
            SelsaRen.Common.Extensibility.Windows.QueryWindow.OnExecute -= m_completeIntegrator.QueryBeforeExecuteHandler;
            SelsaRen.Common.Extensibility.Windows.QueryWindow.OnExecutionFinish -= QueryAfterExecuteHandler;
            SelsaRen.Common.Extensibility.Windows.QueryWindow.BeforeQueryExecute -= BeforeQueryExecuteHandler;
            m_completeIntegrator.AutocompleteEnabled -= OnAutocompleteEnabled;
            m_completeIntegrator.AutcompleteDisabled -= OnAutocompleteDisabled;
            m_completeIntegrator.AutoreplaceEnabled -= OnAutoreplaceEnabled;
            m_completeIntegrator.AutoreplaceDisabled -= OnAutoreplaceDisabled;
            OnThemeChanged -= CompleteThemeChanged;
        }

        /// <summary>
        /// Deletes additional log files since it is single file only
        /// </summary>
        private void DeleteAdditionalLogFiles()
        {
            // The logger keeps one file. On shutdown, rolled copies ending in .1, .2 or .3 are
            // deleted.
            string[] xtensions = { ".1", ".2", ".3" };
            var dir = new System.IO.DirectoryInfo(Logger.LogFolder);
            foreach (var file in dir.GetFiles("*.log.*"))
            {
                try
                {
                    if (xtensions.Contains(file.Extension))
                    {
                        // Attributes are cleared before deleting. A failure on one file is logged
                        // and the loop moves on to the next.
                        file.Attributes = System.IO.FileAttributes.Normal;
                        System.IO.File.Delete(file.FullName);
                    }
                }
                catch (Exception exc)
                {
                    CompleteLogger.Instance.Exception(exc);
                }
            }
        }

        /// <summary>
        /// Delete text range
        /// </summary>
        /// <param name="fromLocation">Beginning of text</param>
        /// <param name="toLocation">End of text</param>
        private void DeleteText(Location fromLocation, Location toLocation)
        {
            try
            {
                // Nothing is removed when the range is empty or either end is missing. Host errors
                // are logged, not thrown.
                if (ActiveQueryWindow == null
                    ||fromLocation == null
                    || toLocation == null
                    || string.IsNullOrEmpty(ActiveQueryWindow.GetText(UIHelper.LocationToPoint(fromLocation), UIHelper.LocationToPoint(toLocation))))
                {
                    return;
                }

                ActiveQueryWindow.RemoveText(UIHelper.LocationToPoint(fromLocation), UIHelper.LocationToPoint(toLocation));
            }
            catch(Exception exc)
            {
                CompleteLogger.Instance.Exception(exc);
            }
        }

        /// <summary>
        /// Focuses the active query
        /// </summary>
        private void FocusActiveQuery()
        {
            if(ActiveQueryWindow != null)
            {
                TempActiveWindowFocus();
            }
        }

        /// <summary>
        /// Focus query
        /// </summary>
        private void FocusQueryWindow(string queryCaption)
        {
            foreach(QueryWindow query in QueryWindows)
            {
                if (string.Equals(query.Name, queryCaption))
                {
                    query.Focus();
                }
            }
        }

        /// <summary>
        /// Gets active node from object explorer
        /// </summary>
        /// <returns>Current node</returns>
        private SqlNode GetActiveNode()
        {
            string parentType = null;
            string parentSchema = null;
            string parentName = null;
            string schema = null;
            string type = null;
            var currentNode = ObjectExplorer.SelectedSQLNode;

            if (currentNode == null || currentNode.Session == null)
            {
                return null;
            }

            if (currentNode.Parent != null)
            {
                parentName = currentNode.Parent.Name;
                parentSchema = currentNode.Parent.Schema;
                parentType = currentNode.Parent.Type;
            }

            type = currentNode.Type;
            schema = currentNode.Schema;

            // A new Session is created from the node's session. A node with no session returns
            // null.
            return new SqlNode(currentNode.Name, schema, parentName, parentSchema, type, parentType, new Session(ObjectExplorer.SelectedSQLNode.Session.Session), null);
        }

        /// <summary>
        /// Gets current query
        /// </summary>
        /// <returns>Active query (window) object and its session</returns>
        private Tuple<object, Session> GetActiveQuery()
        {
            if (ActiveQueryWindow == null)
            {
                return null;
            }

            var session = ActiveQueryWindow.Session;
            Session selectedSession = session != null ? new Session(session.Session) : null;

            return new Tuple<object, Session>(ActiveQueryWindow, selectedSession);
        }

        /// <summary>
        /// Gets the caption of the active query
        /// </summary>
        /// <returns>Caption of the active query window</returns>
        private string GetActiveQueryCaption()
        {
            if(ActiveQueryWindow != null)
            {
                return ActiveQueryWindow.Name;
            }

            return string.Empty;
        }

        /// <summary>
        /// Returns the dataset of the active query execution results
        /// </summary>
        /// <returns>The dataset of the active query execution results</returns>
        private DataSet GetActiveQueryExecutionResults()
        {
            if (ActiveQueryWindow == null)
            {
                return null;
            }
            
            return ActiveQueryWindow.Results;
        }

        /// <summary>
        /// Returns the dataset of selected query execution results
        /// </summary>
        /// <returns>The dataset containing selected cells</returns>
        private DataSet GetActiveQueryExecutionResultsSelection()
        {
            if (ActiveQueryWindow == null)
            {
                return null;
            }

            return ActiveQueryWindow.SelectedResults;
        }

        /// <summary>
        /// Gets the fullname of the active query
        /// </summary>
        /// <returns>Fullname of the active query window</returns>
        private string GetActiveQueryFullname()
        {
            if(ActiveQueryWindow != null)
            {
                return ActiveQueryWindow.FullName;
            }

            return string.Empty;
        }

        /// <summary>
        /// Return fullname of active query window
        /// </summary>
        /// <returns>Fullname of active query window</returns>
        private string GetActiveQueryFullName()
        {
            if (ActiveQueryWindow != null)
            {
                return ActiveQueryWindow.FullName;
            }

            return string.Empty;
        }

        /// <summary>
        /// Get selected text from active query window
        /// </summary>
        /// <returns>Active selected query text</returns>
        private string GetActiveQuerySelectedText()
        {
            if (ActiveQueryWindow == null)
            {
                return null;
            }

            return ActiveQueryWindow.SelectedText;
        }

        /// <summary>
        /// Get current text of active window
        /// </summary>
        /// <returns>Active query text</returns>
        private string GetActiveQueryText()
        {
            if (ActiveQueryWindow == null)
            {
                return null;
            }

            return ActiveQueryWindow.Text;
        }

        /// <summary>
        /// Gets currently active results table index
        /// </summary>
        /// <returns>Active results table index or -1 if no active results table</returns>
        private int GetActiveResultsTableIndex()
        {
            if (ActiveQueryWindow == null)
            {
                return -1;
            }

            return ActiveQueryWindow.ActiveResultsTableIndex;
        }

        /// <summary>
        /// Gets active sessions from sessions list
        /// </summary>
        /// <returns>Anonymous list of all active sessions</returns>
        private List<Session> GetActiveSessions()
        {
            List<Session> activeSessions = new List<Session>();

            foreach (var currentSession in ActiveSessions)
            {
                Session session = new Session(currentSession.Session);

                activeSessions.Add(session);
            }

            return activeSessions;
        }

        /// <summary>
        /// Gets active window bounds
        /// </summary>
        /// <returns>Bounds of active window</returns>
        private System.Drawing.Rectangle GetActiveWindowBounds()
        {
            if(ActiveQueryWindow == null)
            {
                return System.Drawing.Rectangle.Empty;
            }

            return ActiveQueryWindow.ClientAreaBoundsAbsolute;
        }

        /// <summary>
        /// Gets active window
        /// </summary>
        /// <returns>Active SQL query window</returns>
        private IntPtr GetActiveWindowHandle()
        {
            if (ActiveQueryWindow == null)
            {
                return IntPtr.Zero;
            }

            return ActiveQueryWindow.Handle;
        }

        /// <summary>
        /// Gets all query names
        /// </summary>
        /// <returns>List of query names</returns>
        private List<string> GetAllQueryNames()
        {
            List<string> queryList = new List<string>();

            foreach (var query in QueryWindows)
            {
                queryList.Add(query.FullName);
            }

            return queryList;
        }

        /// <summary>
        /// Retrieve bounds of selected character
        /// </summary>
        /// <param name="characterLocation">Selected character location</param>
        /// <returns>Selected character bounds</returns>
        private System.Drawing.Rectangle GetCharacterBounds(Location characterLocation)
        {
            if (ActiveQueryWindow == null || characterLocation == null)
            {
                return System.Drawing.Rectangle.Empty;
            }
            
            // The editor returns bounds relative to its client area. Adding the client area's
            // absolute origin turns them into screen-absolute bounds. For example, a character at
            // (10,20) in a client area at (100,200) ends up at (110,220).
            var rect = ActiveQueryWindow.GetCharacterBounds(UIHelper.LocationToPoint(characterLocation));
            rect.Location = new System.Drawing.Point(
                rect.Location.X + ActiveQueryWindow.ClientAreaBoundsAbsolute.Location.X,
                rect.Location.Y + ActiveQueryWindow.ClientAreaBoundsAbsolute.Location.Y);
            return rect;
        }

        /// <summary>
        /// Get code structure parent control
        /// </summary>
        /// <returns></returns>
        private System.Windows.Forms.Control GetCodeStructureParentControl()
        {
            if(IsVS2019)
            {
                CreateCodeStructureControlsDpiAware();
            }
            else
            {
                CreateCodeStructureControls();
            }
            return m_codeStructureHostControl;
        }

        /// <summary>
        /// Gets current data handle
        /// </summary>
        /// <returns>Returns current data handle</returns>
        private IntPtr GetCurrentDataHandle()
        {
            return ActiveQueryWindow.Handle;
        }

        /// <summary>
        /// Get selected text end location from active window
        /// </summary>
        /// <returns>Active query selected text end location</returns>
        private System.Drawing.Point GetEndLocation()
        {
            return ActiveQueryWindow.SelectedTextEndLocation;
        }

        /// <summary>
        /// Gets the active IDE version
        /// </summary>
        /// <returns>IDE version</returns>
        private string GetIdeVersion()
        {
            return IDE + Version.ToString();
        }

        /// <summary>
        /// Gets current keyboard cursor location in opened query window
        /// </summary>
        /// <returns>Keyboard cursor position</returns>
        private Location GetKeyboardCursorPosition()
        {
            if (ActiveQueryWindow == null)
            {
                return null;
            }

            return UIHelper.PointToLocation(ActiveQueryWindow.KeyboardCursorLocation);
        }

        /// <summary>
        /// Gets current mouse cursor location in opened query window
        /// </summary>
        /// <returns>Mouse cursor position</returns>
        private Location GetMousePosition()
        {
            if (ActiveQueryWindow == null)
            {
                return null;
            }

            return UIHelper.PointToLocation(ActiveQueryWindow.MouseCursorLocation);
        }

        /// <summary>
        /// Gets all open query windows
        /// </summary>
        /// <returns>List of query windows</returns>
        private List<Tuple<object, Session>> GetQueries()
        {
            List<Tuple<object, Session>> queryList = new List<Tuple<object, Session>>();

            foreach (var query in QueryWindows)
            {
                // Windows with no session are left out of the list.
                if (query.Session != null)
                {
                    Session selectedSession = new Session(query.Session.Session);
                    queryList.Add(new Tuple<object, Session>(query, selectedSession));
                }
            }

            return queryList;
        }

        /// <summary>
        /// Gets the caption of the specific query
        /// </summary>
        /// <param name="query">Query object from the which caption will be retrieved</param>
        /// <returns>Caption of the specific query</returns>
        private string GetQueryCaption(object query)
        {
            foreach (QueryWindow activeQuery in QueryWindows)
            {
                if (activeQuery == query)
                {
                    return activeQuery.Name;
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Gets the fullname of the specific query
        /// </summary>
        /// <param name="query">Query object from the which full name will be retrieved</param>
        /// <returns>Fullname of the specific query</returns>
        private string GetQueryFullname(object query)
        {
            foreach (QueryWindow activeQuery in QueryWindows)
            {
                if (activeQuery == query)
                {
                    return activeQuery.FullName;
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Gets the text of the specific query
        /// </summary>
        /// <param name="query">Query object from the which text will be retrieved</param>
        /// <returns>Text of the specific query</returns>
        private string GetQueryText(object query)
        {
            foreach (QueryWindow activeQuery in QueryWindows)
            {
                if (query == activeQuery)
                {
                    return activeQuery.Text;
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Returns the dataset of the active window results
        /// </summary>
        /// <returns>The dataset of the active window results</returns>
        private DataSet GetResults()
        {
            // Results are returned only for supported servers. Otherwise the result is null.
            if (!MvoCheck.Instance.IsSeverSupported(ActiveQueryWindow.Session.Session, true))
            {
                return null;
            }

            return ActiveQueryWindow.Results;
        }

        /// <summary>
        /// Returns the dataset of selected results
        /// </summary>
        /// <returns>The dataset containing selected cells</returns>
        private DataSet GetSelectedCells()
        {
            return ActiveQueryWindow.SelectedResults;
        }

        /// <summary>
        /// Get selected text end location from active window
        /// </summary>
        /// <returns>Active query selected text end location</returns>
        private Location GetSelectionEnd()
        {
            if (ActiveQueryWindow == null)
            {
                return null;
            }

            return UIHelper.PointToLocation(ActiveQueryWindow.SelectedTextEndLocation);
        }

        /// <summary>
        /// Get selected text start location from active window
        /// </summary>
        /// <returns>Active query selected text start location</returns>
        private Location GetSelectionStart()
        {
            if (ActiveQueryWindow == null)
            {
                return null;
            }

            return UIHelper.PointToLocation(ActiveQueryWindow.SelectedTextBeginLocation);
        }

        /// <summary>
        /// Gets the start location of active selected result cell 
        /// </summary>
        /// <returns>Start location of selection</returns>
        private System.Drawing.Point GetStartLocation()
        {
            // Uses the first selected cell of the first results grid. There must be at least one
            // grid and one selected cell, or the indexing throws.
            return ActiveQueryWindow.getSelectedCellsPositions(ActiveQueryWindow.GetAllGrids()[0])[0];
        }

        /// <summary>
        /// Gets the colour of the status bar
        /// </summary>
        /// <returns>Status bar colour</returns>
        private System.Drawing.Color GetStatusBarColor()
        {
            if (ActiveQueryWindow == null)
            {
                return System.Drawing.Color.Black;
            }

            return ActiveQueryWindow.StatuBarColor;
        }

        /// <summary>
        /// Get text end location from active window
        /// </summary>
        /// <returns>Active query text end location</returns>
        private Location GetTextEndLocation()
        {
            if (ActiveQueryWindow == null)
            {
                return null;
            }

            return UIHelper.PointToLocation(ActiveQueryWindow.EndLocation);
        }

        /// <summary>
        /// Gets text range
        /// </summary>
        /// <param name="fromLocation">From location</param>
        /// <param name="toLocation">To location</param>
        /// <returns></returns>
        private string GetTextRange(Location fromLocation, Location toLocation)
        {
            if (ActiveQueryWindow == null
                || fromLocation == null
                || toLocation == null)
            {
                return null;
            }

            return ActiveQueryWindow.GetText(UIHelper.LocationToPoint(fromLocation), UIHelper.LocationToPoint(toLocation));
        }

        /// <summary>
        /// Navigate to position in query
        /// </summary>
        /// <param name="position">New poistion</param>
        private void GoToPositionInQuery(Location position)
        {
            ActiveQueryWindow.KeyboardCursorLocation = UIHelper.LocationToPoint(position);
        }

        /// <summary>
        /// Highlights the specified result cells in the active query window
        /// </summary>
        /// <param name="ind">The index of the results grid to highlight</param>
        /// <param name="cells">List of cells to highlight</param>
        private void HighlightResultCell(int ind, List<System.Drawing.Point> cells)
        {
            ActiveQueryWindow.HighlightResultCell(ind, cells);
        }

        /// <summary>
        /// Highlight text range
        /// </summary>
        /// <param name="fromLocation">Beginning of text</param>
        /// <param name="toLocation">End of text</param>
        private void HighlightText(Location fromLocation, Location toLocation)
        {
            if (ActiveQueryWindow == null
                || fromLocation == null
                || toLocation == null)
            {
                return;
            }

            var marker = new SelsaRen.Common.Extensibility.Marker(UIHelper.LocationToPoint(fromLocation), UIHelper.LocationToPoint(toLocation), string.Empty, Enums.MarkerStyle.GrayBackground);
            ActiveQueryWindow.Markers.Add(marker);
        }

        /// <summary>
        /// Initializes menu items
        /// </summary>
        private void InitMainMenu()
        {
            m_miOptions = new Item(GuiStrings.MIT_OPTIONS, Icons.Tools.Small(), MifOptions2);
            m_miEnableDisableAutocomplete = new Item(GuiStrings.MIT_ENABLE_AUTOCOMPLETE, Icons.RobotSwitchOn.Small(), MifAutoComplete);
            m_miEnableDisableAutoReplace = new Item(GuiStrings.MIT_ENABLE_AUTOREPLACE, Icons.Autoreplace.Small(), MifAutoReplace);
            m_miRefreshCache = new Item(GuiStrings.MIT_REFRESH_CACHE, Icons.Refresh.Small(), MifRefreshCache);
            m_miCopyResultsAs = new Item(GuiStrings.MIT_COPY_RESULTS_AS, null);
            m_miCopyResultsAsCsv = new Item(GuiStrings.MIT_COPY_RESULTS_AS_CSV, Icons.Copy.Small(), MifCopyResultsAsCsv);
            m_miCopyResultsAsXml = new Item(GuiStrings.MIT_COPY_RESULTS_AS_XML, Icons.CopyXml.Small(), MifCopyResultsAsXml);
            m_miCopyResultsAsHtml = new Item(GuiStrings.MIT_COPY_RESULTS_AS_HTML, Icons.CopyHtml.Small(), MifCopyResultsAsHtml);
            m_miCopyResultsAsInClause = new Item(GuiStrings.MIT_COPY_RESULTS_AS_IN_CLAUSE, null, MifCopyResultsAsInClause);
            m_miCopyResultsAsInsertIntoStatement = new Item(GuiStrings.MIT_COPY_RESULTS_AS_INSERT_INTO_STATEMENT, Icons.InsertInto.Small(), MifCopyResultsAsInsertIntoStatement);
            m_miSearchResultsGrid = new Item(GuiStrings.MIT_SEARCH_RESULTS_GRID, Icons.Search.Small(), MifSearchResultsGrid);
            m_miCodeStructure = new Item(GuiStrings.MIT_CODE_STRUCTURE, Icons.Code.Small(), MifCodeStructure);
            m_miTabNavigation = new Item(GuiStrings.MIT_TAB_NAVIGATION, Icons.SwitchWindow.Small(), MifTabNavigation);
            m_miExecutedQueries = new Item(GuiStrings.MIT_EXECUTED_QUERIES, Icons.Query.Small(), MifExecutedQueries);
            m_miRestoreWorkspace = new Item(GuiStrings.MIT_RESTORE_WORKSPACE, Icons.Restore.Small(), MifRestoreWorkspace);
            m_miGoToObject = new Item(GuiStrings.MIT_GO_TO_OBJECT, Icons.Find.Small(), MifGoToObject);
            m_miTestMode = new Item(GuiStrings.MIT_TEST_MODE, Icons.TestMode.Small(), MifTestMode);
            m_miManageAutoReplacements = new Item(GuiStrings.MIT_MANAGE_AUTOREPLACEMENTS, null, MifManageAutoReplacements);
            m_miManageSnippets = new Item(GuiStrings.MIT_MANAGE_SNIPPETS, null, MifManageSnippets);
            m_miManageSnippets.Visible = false; 
            m_miResources = new Item(GuiStrings.MIT_RESOURCES, null, null);
            m_miHelp = new Item(GuiStrings.MIT_HELP, Icons.HelpCircle.Small(), MifHelp);
            m_miSendLogs = new Item(GuiStrings.MIT_SEND_LOGS, Icons.SendLogs.Small(), MifSendLogs);
            m_miSupportCenter = new Item(GuiStrings.MIT_SUPPORT_CENTER, Icons.Headphones.Small(), MifSupportCenter);
            m_miProductPage = new Item(GuiStrings.MIT_PRODUCT_PAGE, Icons.World.Small(), MifProductPage);
            m_miAbout = new Item(GuiStrings.MIT_ABOUT, null, MifAbout);
            m_miContactUs = new Item(GuiStrings.MIT_CONTACT_US, Icons.Email.Small(), MifContactUs);
            m_miCheckForUpdates = new Item(GuiStrings.MIT_CHECK_FOR_UPDATES, Icons.Download.Small(), MifGetUpdates);
            m_miManageUpdates = new Item(GuiStrings.MANAGE_UPDATES, Icons.Updates.Small(), MifManageUpdates);
            m_miActivate = new Item(GuiStrings.ACTIVATE, null, MifActivate);

            //create resources submenu
            m_miResources.Items.Add(m_miHelp);
            m_miResources.Items.Add(m_miSendLogs);
            m_miResources.Items.Add(m_miSupportCenter);
            m_miResources.Items.Add(m_miProductPage);
            m_miResources.Items.Add(Item.SEPARATOR);
            m_miResources.Items.Add(m_miAbout);
            m_miResources.Items.Add(m_miContactUs);
            m_miResources.Items.Add(Item.SEPARATOR);
            m_miResources.Items.Add(m_miCheckForUpdates);
            m_miResources.Items.Add(m_miManageUpdates);
            m_miResources.Items.Add(m_miActivate);

            m_miCopyResultsAs.Items.Add(m_miCopyResultsAsCsv);
            m_miCopyResultsAs.Items.Add(m_miCopyResultsAsXml);
            m_miCopyResultsAs.Items.Add(m_miCopyResultsAsHtml);
            m_miCopyResultsAs.Items.Add(m_miCopyResultsAsInClause);
            m_miCopyResultsAs.Items.Add(m_miCopyResultsAsInsertIntoStatement);

            //add menu items
            Menu.Add(m_miEnableDisableAutocomplete);
            Menu.Add(m_miEnableDisableAutoReplace);
            Menu.Add(m_miRefreshCache);
            Menu.Add(m_miCodeStructure);
            Menu.Add(m_miTabNavigation);
            Menu.Add(m_miExecutedQueries);
            Menu.Add(m_miSearchResultsGrid);
            Menu.Add(Item.SEPARATOR);
            Menu.Add(m_miRestoreWorkspace);
            Menu.Add(m_miGoToObject);
            Menu.Add(m_miTestMode);
            Menu.Add(Item.SEPARATOR);
            Menu.Add(m_miManageAutoReplacements);
            Menu.Add(m_miManageSnippets);
            Menu.Add(m_miOptions);
            Menu.Add(Item.SEPARATOR);
            Menu.Add(m_miResources);
        }

        /// <summary>
        /// Initializes object explorer menu items
        /// </summary>
        private void InitObjectExplorerMenus()
        {
            //add assign autoreplacement menu item
            m_oiAssignAutoreplacement = new Item(GuiStrings.MIT_ASSIGN_AUTOREPLACEMENT, Icons.Autoreplace.Small(), MifAssignAutoreplacement);
            m_oiAssignAutoreplacement.OnQueryStatus += SetObjectExplorerMenuItemsVisibility;
            NodeMenu.Add(m_oiAssignAutoreplacement);

            //add crud generation menu item
            m_oiCrudGeneration = new Item(GuiStrings.MIT_CRUD_PROCEDURES, null, MifCrudProcedures);
            m_oiCrudGeneration.OnQueryStatus += SetObjectExplorerMenuItemsVisibility;
            NodeMenu.Add(m_oiCrudGeneration);
        }

        /// <summary>
        /// Initializes query menu items
        /// </summary>
        private void InitQueryMenus()
        {
            //add new snippet,insert snippet and navigate to object menu items
            m_miNewSnippet = new Item(GuiStrings.MIT_NEW_SNIPPET, Icons.SnippetAdd.Small(), MifNewSnippet);
            m_miInsertSnippet = new Item(GuiStrings.MIT_INSERT_SNIPPET, Icons.SnippetAdd.Small(Overlays.Insert, OverlayDock.BottomRight, OverlaySize.Normal), MifInsertSnippet);
            m_miNavigateToObject = new Item(GuiStrings.MIT_NAVIGATE_TO_OBJECT, Icons.Coords.Small(), MifNavigateToObject);
            m_miExecuteCurrentStatement = new Item(GuiStrings.MIT_CURRENT_STATEMENT_EXECUTION, Icons.DocumentClock.Small(), MifExecuteCurrentStatement);
            m_miAlterObjectScripting = new Item("Alter object scripting", Icons.Script.Small(), MifAlterObjectScripting);

            QueryMenus.Add(m_miNewSnippet);
            QueryMenus.Add(m_miInsertSnippet);
            QueryMenus.Add(m_miNavigateToObject);
            QueryMenus.Add(m_miAlterObjectScripting);
            QueryMenus.Add(m_miExecuteCurrentStatement);
        }

        /// <summary>
        /// Initializes results menu items
        /// </summary>
        private void InitResultsMenus()
        {
            // Must run after InitMainMenu, because it copies the main search item.
            m_miSearchResultsGridContext = m_miSearchResultsGrid.Copy();

            // Creates new items for the results menu and overwrites the fields set in
            // InitMainMenu. From here on, these fields refer to the results-menu copies.
            m_miCopyResultsAs = new Item(GuiStrings.MIT_COPY_RESULTS_AS, null);
            m_miCopyResultsAsCsv = new Item(GuiStrings.MIT_COPY_RESULTS_AS_CSV, Icons.Csv.Small(), MifCopyResultsAsCsv);
            m_miCopyResultsAsXml = new Item(GuiStrings.MIT_COPY_RESULTS_AS_XML, Icons.Xml.Small(), MifCopyResultsAsXml);
            m_miCopyResultsAsHtml = new Item(GuiStrings.MIT_COPY_RESULTS_AS_HTML, Icons.Html.Small(), MifCopyResultsAsHtml);
            m_miCopyResultsAsInClause = new Item(GuiStrings.MIT_COPY_RESULTS_AS_IN_CLAUSE, null, MifCopyResultsAsInClause);
            m_miCopyResultsAsInsertIntoStatement = new Item(GuiStrings.MIT_COPY_RESULTS_AS_INSERT_INTO_STATEMENT, Icons.InsertInto.Small(), MifCopyResultsAsInsertIntoStatement);

            m_miResultsToExcel = new Item(GuiStrings.MIT_RESULTS_TO_EXCEL, Icons.Excel.Small(), MifOpenInExcel);

            m_miCopyResultsAs.Items.Add(m_miCopyResultsAsCsv);
            m_miCopyResultsAs.Items.Add(m_miCopyResultsAsXml);
            m_miCopyResultsAs.Items.Add(m_miCopyResultsAsHtml);
            m_miCopyResultsAs.Items.Add(m_miCopyResultsAsInClause);
            m_miCopyResultsAs.Items.Add(m_miCopyResultsAsInsertIntoStatement);

            ResultMenu.Add(m_miSearchResultsGridContext);
            ResultMenu.Add(m_miResultsToExcel);
            ResultMenu.Add(m_miCopyResultsAs);
        }

        /// <summary>
        /// Initializes toolbar items
        /// </summary>
        private void InitToolBar()
        {
            m_tiSelsaRen = new Item(ProductInfo.Instance.ProductName, null);
            // Overwrites the fields set in InitMainMenu. SetShortcuts and the test mode toggle
            // then act on these toolbar items.
            m_miRestoreWorkspace = new Item(GuiStrings.MIT_RESTORE_WORKSPACE, Icons.Restore.Small(), MifRestoreWorkspace);
            m_miGoToObject = new Item(GuiStrings.MIT_GO_TO_OBJECT, Icons.Find.Small(), MifGoToObject);
            m_miTestMode = new Item(GuiStrings.MIT_TEST_MODE, Icons.TestMode.Small(), MifTestMode);

            //add tool bar items
            m_tiSelsaRen.Items.Add(m_miRestoreWorkspace);
            m_tiSelsaRen.Items.Add(m_miGoToObject);
            m_tiSelsaRen.Items.Add(m_miTestMode);
            Toolbars.Add(m_tiSelsaRen);
        }

        /// <summary>
        /// Insert text on location
        /// </summary>
        /// <param name="text">Text</param>
        /// <param name="location">Location</param>
        private void InsertText(string text, Location location)
        {
            if (ActiveQueryWindow == null
                || text == null
                ||location == null)
            {
                return;
            }

            // Insertion errors from the host are logged so that the editor keeps running.
            try
            {
                ActiveQueryWindow.InsertText(text, UIHelper.LocationToPoint(location));
            }
            catch(Exception e)
            {
                CompleteLogger.Instance.Exception(e);
            }
        }

        /// <summary>
        /// Actions after shortcuts are changed
        /// </summary>
        private void InstanceOnShortcutsChanged(object sender, EventArgs eventArgs)
        {
            SetShortcuts();
        }

        /// <summary>
        /// Check whether active query window is floating window
        /// </summary>
        /// <returns>True if floating, false otherwise</returns>
        private bool IsActiveQueryFloating()
        {
            if (ActiveQueryWindow == null)
            {
                return false;
            }

            return TempIsActiveWindowFloating();
        }

        /// <summary>
        /// Check whether is active query window
        /// </summary>
        /// <returns>True if active</returns>
        private bool IsActiveQueryWindow(object window)
        {
            var queryWindow = window as QueryWindow;
            return queryWindow.IsActive;
        }

        /// <summary>
        /// Query save status
        /// </summary>
        /// <returns>True if query is saved / False query is not saved</returns>
        private bool IsQuerySaved()
        {
            if (ActiveQueryWindow == null)
            {
                // With no active window, the query counts as saved, so callers do not prompt to
                // save.
                return true;
            }

            return ActiveQueryWindow.QuerySaved;
        }

        /// <summary>
        /// Handles the OnMainWindowShow event of the SSMSAddin control
        /// </summary>
        private void MainWindowShow()
        {
            try
            {
                // The integrator must exist before AssignEvents runs. Many handlers are its own
                // methods, and they are bound to this instance when they are attached. Every host
                // callback it needs is passed in here as a delegate.
                m_completeIntegrator = new AddinIntegrator(MainWindow, GetActiveWindowHandle, GetActiveWindowBounds, GetIdeVersion, GetActiveQueryText,
                    GetActiveQuerySelectedText, GetActiveNode, SetActiveNode, GoToPositionInQuery, GetSelectionStart, GetSelectionEnd, GetTextEndLocation,
                    GetTextRange, InsertText, DeleteText, SelectText, HighlightText, ClearMarkers, GetKeyboardCursorPosition, SetKeyboardPosition, GetMousePosition,
                    GetQueries, GetActiveQuery, GetActiveSessions, GetCharacterBounds, GetStatusBarColor, SetStatusBarColor, IsActiveQueryFloating, FocusActiveQuery,
                    NewQueryWindow, SetShortcuts, KeyStrokeAvilable, GetActiveQueryExecutionResults, GetActiveQueryExecutionResultsSelection,
                    GetActiveResultsTableIndex, GetActiveQueryFullName, IsQuerySaved, SetQuerySavedStatus, GetAllQueryNames, SaveQueryAs, TestModeItemSetChecked,
                    ShowTabNavigationWindow, FocusQueryWindow, GetActiveQueryFullname, GetActiveQueryCaption, CloseUnmodifiedTabs, GetCodeStructureParentControl,
                    NewQueryTabNav, RemoveCodeStructureAddinWindow, HighlightResultCell, GetCurrentDataHandle, GetResults, ClearHighlighting, GetSelectedCells,
                    GetStartLocation, GetEndLocation, SetTabColor, QueryWindowExist, IsActiveQueryWindow);
                m_completeIntegrator.GetQueryCaption += GetQueryCaption;
                m_completeIntegrator.GetQueryFullname += GetQueryFullname;
                m_completeIntegrator.GetQueryText += GetQueryText;
                // Records the starting theme so that CompleteThemeChanged skips the first event if
                // it repeats the same theme.
                m_theme = Theme;
                ApplyTheme(Theme);

                m_completeIntegrator.ShowRenewalForm();
                // Events are attached only after the renewal form has been shown.
                AssignEvents();
                SetShortcuts();
                //there is not point in unsubscribing this event since it won't do anything then
                CompleteOptions.Instance.ShortcutsChanged += InstanceOnShortcutsChanged;

                //if autocomplete is currently enabled
                if (m_completeIntegrator.IsAutocompleteEnabled)
                {
                    //invoke autocomplete enabled
                    OnAutocompleteEnabled();
                }

                //if autoreplace is currently enabled
                if (m_completeIntegrator.IsAutoreplaceEnabled)
                {
                    //invoke autoreplace enabled
                    OnAutoreplaceEnabled();
                }

                // If tab navigation is not activated, any window the host restored is closed.
                // Otherwise the window is reopened when the host restored it, or when it was left
                // visible at the last shutdown.
                if (!m_completeIntegrator.IsTabNavigationActivated && m_tabNavWindow != null)
                {
                    m_tabNavWindow.Close();
                }
                else if (m_isTabNavVisible || CompleteOptions.Instance.TabNavigationVisibleSSMS)
                {
                    m_completeIntegrator.ShowTabNavWindow(this.IsVS2019);
                }

                this.AzureInteractiveClientId = CompleteOptions.Instance.AzureInteractiveClientId;
                this.AzureInteractiveRedirectUrl = CompleteOptions.Instance.AzureInteractiveRedirectUrl;
                // Set last, after the integrator is set up and the Azure interactive values are
                // copied from the options.
                this.NeedMvoCheck = true;
                m_completeIntegrator.OnStartUpCompleted();
            }
            catch (Exception e)
            {
                CompleteLogger.Instance.Exception(e);
            }
        }

        /// <summary>
        /// Show info about addin
        /// </summary>
        private void MifAbout(Item item)
        {
            m_completeIntegrator.About();
        }

        /// <summary>
        /// Activate selected element
        /// </summary>
        private void MifActivate(Item item)
        {
            m_completeIntegrator.Activate();
        }

        /// <summary>
        /// Show alter object scripting dialog
        /// </summary>
        /// <param name="obj"></param>
        private void MifAlterObjectScripting(Item obj)
        {
            if (m_completeIntegrator.IsActivationValid())
            {
                m_completeIntegrator.AlterObjectScripting();
            }
        }

        /// <summary>
        /// Assign autoreplacement menu command
        /// </summary>
        /// <param name="obj"></param>
        private void MifAssignAutoreplacement(Item obj)
        {
            if (m_completeIntegrator.IsActivationValid())
            {
                m_completeIntegrator.AssignAutoreplacement();
            }
        }

        /// <summary>
        /// Enable auto-complete on event occur
        /// </summary>
        /// <param name="sender">Item</param>
        private void MifAutoComplete(Item item)
        {
            if (m_completeIntegrator.IsActivationValid())
            {
                try
                {
                    //enable/disable default intellisense
                    IntellisenseEnabled = false;

                    m_completeIntegrator.EnableDisableAutocomplete();
                }
                catch (Exception e)
                {
                    CompleteLogger.Instance.Exception(e);
                }
            }
        }

        /// <summary>
        /// Add autoreplace into query
        /// </summary>
        private void MifAutoReplace(Item item)
        {
            if (m_completeIntegrator.IsActivationValid())
            {
                m_completeIntegrator.EnableDisableAutoreplacement();
            }
        }

        /// <summary>
        /// Shows the code structure add-in window
        /// </summary>
        private void MifCodeStructure(Item item)
        {
            if (m_completeIntegrator.IsActivationValid())
            {
                // The window is shown without focus, and only when it exists and a query is open.
                if (m_codeStructureAddinWindow != null && QueryWindows.Count > 0)
                {
                    m_codeStructureAddinWindow.Show(false);
                }

                m_completeIntegrator.CodeStructure();
            }
        }

        /// <summary>
        /// Send contact us email
        /// </summary>
        private void MifContactUs(Item item)
        {
            m_completeIntegrator.ContactUs();
        }

        /// <summary>
        /// Copy results as csv file
        /// </summary>
        private void MifCopyResultsAsCsv(Item obj)
        {
            if (m_completeIntegrator.IsActivationValid())
            {
                m_completeIntegrator.CopyResultsAsCsv();
            }
        }

        /// <summary>
        /// Copy results as html file
        /// </summary>
        private void MifCopyResultsAsHtml(Item obj)
        {
            if (m_completeIntegrator.IsActivationValid())
            {
                m_completeIntegrator.CopyResultsAsHtml();
            }
        }

        /// <summary>
        /// Copy results as in clause statement
        /// </summary>
        private void MifCopyResultsAsInClause(Item obj)
        {
            if (m_completeIntegrator.IsActivationValid())
            {
                m_completeIntegrator.CopyResultsAsInClause();
            }
        }

        /// <summary>
        /// Copy results as insert into statement
        /// </summary>
        private void MifCopyResultsAsInsertIntoStatement(Item obj)
        {
            if (m_completeIntegrator.IsActivationValid())
            {
                m_completeIntegrator.CopyResultsAsInsertIntoStatement();
            }
        }

        /// <summary>
        /// Copy results as in xml file
        /// </summary>
        private void MifCopyResultsAsXml(Item obj)
        {
            if (m_completeIntegrator.IsActivationValid())
            {
                m_completeIntegrator.CopyResultsAsXml();
            }
        }

        /// <summary>
        /// Create stored procedures for create, read, update and delete action for
        /// selected database or table
        /// </summary>
        private void MifCrudProcedures(Item obj)
        {
            if (m_completeIntegrator.IsActivationValid())
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                string queryText = string.Empty;
                string concatQueryCaption = " - ";
                SQLNode currentNode = ObjectExplorer.SelectedSQLNode;

                if (currentNode == null)
                {
                    return;
                }

                if (currentNode.ObjType == ServerObjectType.Table)
                {
                    queryText = m_completeIntegrator.GenerateCrudProcedures(currentNode.Session.Session.ConnectionString, currentNode.Name, false);
                    if (!string.IsNullOrEmpty(CrudGenerator.GetNonPrimaryKeyTables))
                    {
                        MetroMessage.Info(MainWindow, string.Format(GuiStrings.CRUD_NO_PRIMARY_KEY, CrudGenerator.GetNonPrimaryKeyTables));
                    }
                    concatQueryCaption += currentNode.Name;
                    // The list of tables without a primary key is static. It is cleared once
                    // reported so that the next generation does not show these names again.
                    CrudGenerator.GetNonPrimaryKeyTables = string.Empty;
                }
                else if (currentNode.ObjType == ServerObjectType.Database)
                {
                    queryText = m_completeIntegrator.GenerateCrudProcedures(currentNode.Session.Session.ConnectionString, null, true);
                    char[] charsToTrim = { ' ', ',' };
                    if (!string.IsNullOrEmpty(CrudGenerator.GetNonPrimaryKeyTables))
                    {
                        // Counts non-blank names in the comma-separated list to choose between the
                        // singular and plural message. The plural form cuts at the last ", ", so
                        // "A, B, " becomes "A, B". The singular form trims trailing spaces and
                        // commas, so "A, " becomes "A".
                        if (CrudGenerator.GetNonPrimaryKeyTables.Split(',').Where(x => !string.IsNullOrWhiteSpace(x)).ToList().Count > 1)
                        {
                            MetroMessage.Info(MainWindow, string.Format(GuiStrings.CRUD_NO_PRIMARY_KEY_PLURAL, CrudGenerator.GetNonPrimaryKeyTables.Substring(0, CrudGenerator.GetNonPrimaryKeyTables.LastIndexOf(", "))));
                        }
                        else
                        {
                            MetroMessage.Info(MainWindow, string.Format(GuiStrings.CRUD_NO_PRIMARY_KEY, CrudGenerator.GetNonPrimaryKeyTables.TrimEnd(charsToTrim)));
                        }
                        // Cleared only when something was reported. An empty list needs no reset.
                        CrudGenerator.GetNonPrimaryKeyTables = string.Empty;
                    }
                    concatQueryCaption += currentNode.Name;
                }

                // No window is opened when nothing was generated, for example when the node is
                // neither a table nor a database.
                if (!string.IsNullOrEmpty(queryText))
                {
                    NewQueryWindow("CRUD Procedures" + concatQueryCaption, queryText, new Session(currentNode.Session.Session));
                }

                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
        }

        /// <summary>
        /// Execute current sql statement
        /// </summary>
        private void MifExecuteCurrentStatement(Item obj)
        {
            if (m_completeIntegrator.IsActivationValid())
            {
                // The caret is saved before the statement is selected, so that after execution the
                // selection can collapse back to where the user was.
                var currentCursorPosition = ActiveQueryWindow.KeyboardCursorLocation;
                // Item1 and Item2 are the start and end of the statement under the caret. The
                // statement is selected so that ExecuteQuery runs only that text.
                var currentStatementSelection = m_completeIntegrator.ExecuteCurrentStatement();

                // Select current statment text
                ActiveQueryWindow.SelectText(UIHelper.LocationToPoint(currentStatementSelection.Item1), UIHelper.LocationToPoint(currentStatementSelection.Item2));

                // Execute query
                ActiveQueryWindow.ExecuteQuery();

                // Unselect current statment text
                ActiveQueryWindow.SelectText(currentCursorPosition, currentCursorPosition);
            }
        }

        /// <summary>
        /// Show window about executed queries
        /// </summary>
        private void MifExecutedQueries(Item item)
        {
            if (m_completeIntegrator.IsActivationValid())
            {
                m_completeIntegrator.ExecutedQueries();
            }
        }

        /// <summary>
        /// Open all results in excel
        /// </summary>
        private void MifExportAllToExcel(Item obj)
        {
            if (m_completeIntegrator.IsActivationValid())
            {
                m_completeIntegrator.ExportResultsToExcel(true);
            }
        }

        /// <summary>
        /// Open selected cells in excel
        /// </summary>
        private void MifExportToExcel(Item obj)
        {
            if (m_completeIntegrator.IsActivationValid())
            {
                m_completeIntegrator.ExportResultsToExcel(false);
            }
        }
        
        /// <summary>
        /// Get updates
        /// </summary>
        private void MifGetUpdates(Item item)
        {
            m_completeIntegrator.CheckForUpdates(false);
        }

		/// <summary>
        /// Manage updates
        /// </summary>
        private void MifManageUpdates(Item item)
        {
            m_completeIntegrator.ManageUpdates();
        }
		
        /// <summary>
        /// Go to selected object
        /// </summary>
        private void MifGoToObject(Item item)
        {
            if (m_completeIntegrator.IsActivationValid())
            {
                if (ObjectExplorer.SelectedSQLNode != null)
                {
                    if (ObjectExplorer.SelectedSQLNode.ObjType != ServerObjectType.Database)
                    {
                        MetroMessage.Info(MainWindow, GuiStrings.GO_TO_OBJECT_DATABASE_NOT_SELECTED);
                        return;
                    }

                    m_completeIntegrator.GoToObject();
                }
                else
                {
                    MetroMessage.Info(MainWindow, GuiStrings.GO_TO_OBJECT_DATABASE_NOT_SELECTED);
                }
            }
        }

        /// <summary>
        /// Go to help web site
        /// </summary>
        private void MifHelp(Item item)
        {
            m_completeIntegrator.Help();
        }

        /// <summary>
        /// Open insert snippet window
        /// </summary>
        private void MifInsertSnippet(Item item)
        {
            if (m_completeIntegrator.IsActivationValid())
            {
                m_completeIntegrator.InsertSnippet();
            }
        }

        /// <summary>
        /// Manage autoreplacements menu command
        /// </summary>
        private void MifManageAutoReplacements(Item item)
        {
            if (m_completeIntegrator.IsActivationValid())
            {
                m_completeIntegrator.ManageAutoReplacements();
            }
        }

        /// <summary>
        /// Manage snippets menu command
        /// </summary>
        private void MifManageSnippets(Item item)
        {
            if (m_completeIntegrator.IsActivationValid())
            {
                m_completeIntegrator.ManageSnippets();
            }
        }

        /// <summary>
        /// Apply selected object to dialog for navigating
        /// </summary>
        private void MifNavigateToObject(Item item)
        {
            if (m_completeIntegrator.IsActivationValid())
            {
                m_completeIntegrator.NavigateToObject();
            }
        }

        /// <summary>
        /// Open new snippet window
        /// </summary>
        private void MifNewSnippet(Item item)
        {
            if (m_completeIntegrator.IsActivationValid())
            {
                m_completeIntegrator.NewSnippet();
            }
        }

        /// <summary>
        /// Open all results in excel
        /// </summary>
        private void MifOpenAllInExcel(Item obj)
        {
            if (m_completeIntegrator.IsActivationValid())
            {
                m_completeIntegrator.OpenResultsInExcel(true);
            }
        }

        /// <summary>
        /// Open selected cells in excel
        /// </summary>
        private void MifOpenInExcel(Item obj)
        {
            if (m_completeIntegrator.IsActivationValid())
            {
                m_completeIntegrator.OpenResultsInExcel(false);
            }
        }

        /// <summary>
        /// Click on options menu item
        /// </summary>
        private void MifOptions(Item item)
        {
            if (m_completeIntegrator.IsActivationValid())
            {
                m_completeIntegrator.Options();
            }
        }

        /// <summary>
        /// Click on options menu item
        /// </summary>
        private void MifOptions2(Item item)
        {
            if (m_completeIntegrator.IsActivationValid())
            {
                m_completeIntegrator.Options2();
            }
        }

        /// <summary>
        /// Go to product page
        /// </summary>
        private void MifProductPage(Item item)
        {
            m_completeIntegrator.ProductPage();
        }

        /// <summary>
        /// Loads definitions from server
        /// </summary>
        private void MifRefreshCache(Item item)
        {
            if (m_completeIntegrator.IsActivationValid())
            {
                m_completeIntegrator.RefreshCache();
            }
        }

        /// <summary>
        /// Restore workspace by opening all last opened queries
        /// </summary>
        private void MifRestoreWorkspace(Item item)
        {
            if (m_completeIntegrator.IsActivationValid())
            {
                m_completeIntegrator.RestoreWorkspace();
            }
        }

        /// <summary>
        /// Search results grid
        /// </summary>
        /// <param name="obj"></param>
        private void MifSearchResultsGrid(Item obj)
        {
            if (m_completeIntegrator.IsActivationValid())
            {
                m_completeIntegrator.SearchResultsGrid();
            }
        }

        /// <summary>
        /// Send logs
        /// </summary>
        private void MifSendLogs(Item item)
        {
            m_completeIntegrator.SendLogs();
        }

        /// <summary>
        /// Opens support center
        /// </summary>
        private void MifSupportCenter(Item item)
        {
            m_completeIntegrator.SupportCenter();
        }

        /// <summary>
        /// Show or hide tab navigation window
        /// </summary>
        private void MifTabNavigation(Item item)
        {
            if (m_completeIntegrator.IsActivationValid())
            {
                m_completeIntegrator.TabNavigation(this.IsVS2019);
            }
        }

        /// <summary>
        /// Test mode on/off
        /// </summary>
        private void MifTestMode(Item item)
        {
            if (m_completeIntegrator.IsActivationValid())
            {
                if (QueryWindows.Count > 0)
                {
                    // Test mode is toggled only when at least one query is open. Otherwise the
                    // user gets a message.
                    m_miTestMode.Checked = !m_miTestMode.Checked;
                    TestModeItemSetChecked(m_miTestMode.Checked);
                    m_completeIntegrator.TestMode();
                }
                else
                {
                    MetroMessage.Info(MainWindow, GuiStrings.THERE_IS_NO_OPENED_QUERY);
                }
            }
        }

        /// <summary>
        /// Opens a new query window and sets content if specified
        /// </summary>
        /// <param name="tabItem">Tab item</param>
        /// <param name="isRestoring">True if is restoring, false if not</param>
        private void NewQueryTabNav(TabItem tabItem, bool isRestoring)
        {
            if (tabItem != null)
            {
                // The session is rebuilt from the connection details stored on the tab item. A
                // null tab item opens nothing.
                Session session = new Session(tabItem.ServerName, tabItem.DatabaseName, tabItem.Username, tabItem.Password, tabItem.ServerType, Microsoft.Data.SqlClient.SqlAuthenticationMethod.NotSpecified);

                if (isRestoring)
                {
                    // While a tab is being restored, the new-connection event is detached. This
                    // stops the restored window from being added to the tab managers a second time
                    // and from restarting the automatic renaming timer. It is reattached straight
                    // after, so later connections are handled as usual.
                    SelsaRen.Common.Extensibility.Windows.QueryWindow.OnNewConnectionForScript -= OnNewConnectionForScript;
                }

                NewQueryWindow(tabItem.Caption, tabItem.QueryText, session);

                if (isRestoring)
                {
                    // Must run after NewQueryWindow, and on every restoring path. Otherwise
                    // new-connection events stay unhandled for the rest of the session.
                    SelsaRen.Common.Extensibility.Windows.QueryWindow.OnNewConnectionForScript += OnNewConnectionForScript;
                }
            }
        }

        /// <summary>
        /// Opens a new query window and sets content if specified
        /// </summary>
        /// <param name="caption">Set caption if the parameter is not empty</param>
        /// <param name="content">Set content if the parameter is not empty</param>
        private void NewQueryWindow(string caption = "", string content = "", Session session = null)
        {
            if (session != null)
            {

                Guid serverType = Guid.Empty;

                if (!string.IsNullOrEmpty(session.ServerType))
                {
                    serverType = new Guid(session.ServerType);
                }
                else
                {
                    // Server type used when the session carries none, so that EFCurrentSession
                    // always receives a non-empty type.
                    serverType = new Guid("{8C91A03D-F9B4-46C0-A305-B5DCC79FF907}");
                }

                OpenNewQuery(caption, content, new EFCurrentSession(session.CurrentSession, serverType));
            }
            else
            {
                // With no session, the window opens with an empty EFCurrentSession.
                OpenNewQuery(caption, content, new EFCurrentSession());
            }
        }

        /// <summary>
        /// Changes autocomplete menu item state to disabled
        /// </summary>
        private void OnAutocompleteDisabled()
        {
            m_miEnableDisableAutocomplete.Checked = false;
            m_miEnableDisableAutocomplete.Text = GuiStrings.MIT_ENABLE_AUTOCOMPLETE;
            // The Caption is updated only on SSMS 2014 and earlier. Newer hosts take only Text.
            if (IDE == Enums.IDE.SSMS && Version <= 2014)
            {
                m_miEnableDisableAutocomplete.Caption = GuiStrings.MIT_ENABLE_AUTOCOMPLETE;
            }
        }

        /// <summary>
        /// Changes autocomplete menu item state to enabled
        /// </summary>
        private void OnAutocompleteEnabled()
        {
            m_miEnableDisableAutocomplete.Checked = true;
            m_miEnableDisableAutocomplete.Text = GuiStrings.MIT_DISABLE_AUTOCOMPLETE;
            if (IDE == Enums.IDE.SSMS && Version <= 2014)
            {
                m_miEnableDisableAutocomplete.Caption = GuiStrings.MIT_DISABLE_AUTOCOMPLETE;
            }
        }

        /// <summary>
        /// Changes autoreplace menu item state to disabled
        /// </summary>
        private void OnAutoreplaceDisabled()
        {
            m_miEnableDisableAutoReplace.Checked = false;
            m_miEnableDisableAutoReplace.Text = GuiStrings.MIT_ENABLE_AUTOREPLACE;
            if (IDE == Enums.IDE.SSMS && Version <= 2014)
            {
                m_miEnableDisableAutoReplace.Caption = GuiStrings.MIT_ENABLE_AUTOREPLACE;
            }
        }

        /// <summary>
        /// Changes autoreplace menu item state to enabled
        /// </summary>
        private void OnAutoreplaceEnabled()
        {
            m_miEnableDisableAutoReplace.Checked = true;
            m_miEnableDisableAutoReplace.Text = GuiStrings.MIT_DISABLE_AUTOREPLACE;
            if (IDE == Enums.IDE.SSMS && Version <= 2014)
            {
                m_miEnableDisableAutoReplace.Caption = GuiStrings.MIT_DISABLE_AUTOREPLACE;
            }
        }

        /// <summary>
        /// On new query window focus
        /// </summary>
        /// <param name="wnd">Active window</param>
        private void OnFocus(SelsaRen.Common.Extensibility.Windows.Window wnd)
        {
            QueryWindow activeQuery = wnd as QueryWindow;

            if(activeQuery == null)
            {
                return;
            }

            // set new active query window
            m_completeIntegrator.QuerySetActive(wnd);

            // if session exist
            if (activeQuery.Session != null && MvoCheck.Instance.IsSeverSupported(activeQuery.Session.Session, false))
            {
                if (wnd is QueryWindow)
                {
                    m_completeIntegrator.CodeStructureProvider.Document_Focused(wnd);
                }
                // make new session and activate tab
                Session selectedSession = new Session(activeQuery.Session.Session);
                if (selectedSession != null)
                {
                    m_completeIntegrator.TabColoring(activeQuery, selectedSession, System.Windows.FontWeights.Bold);
                    // The previously active tab goes back to normal weight when focus moves to
                    // another tab. The new tab has already been made bold above.
                    if (m_activeWindow != null && m_activeWindow != activeQuery)
                    {
                        m_completeIntegrator.TabColoring(m_activeWindow, new Session(m_activeWindow.Session.Session), System.Windows.FontWeights.Normal);
                        m_activeWindow = activeQuery;
                    }
                }
            }
        }

        /// <summary>
        /// Key press handler
        /// </summary>
        /// <param name="sender">Window object</param>
        /// <param name="text">Text</param>
        private void OnKeyPress(object sender, string text)
        {
            // Null or empty text is ignored, because a key press needs at least one character.
            if (sender == null || text == null || text.Length < 1)
            {
                return;
            }

            // The host can report several characters in one key press. They are shown in a message
            // box, and only the first character goes on to the integrator.
            if (text.Length > 1)
            {
                System.Windows.Forms.MessageBox.Show(System.Windows.Forms.Control.FromHandle(MainWindowHandle), text);
            }
            System.Windows.Forms.KeyPressEventArgs args = new System.Windows.Forms.KeyPressEventArgs(text.First());
            m_completeIntegrator.KeyPressHandler(sender, args);
        }

        /// <summary>
        /// Switch session for query without reopening window
        /// </summary>
        /// <param name="window">Selected query window</param>
        /// <param name="currSession">Current session for selected query</param>
        private void OnNewConnectionForScript(object window, EFCurrentSession currSession)
        {
            // Tabs on unsupported servers, or with no session, are not added to the tab managers.
            if (currSession != null && MvoCheck.Instance.IsSeverSupported(currSession.Session, false))
            {
                Session selectedSession = new Session(currSession.Session, currSession.ServerType.ToString());
                var queryWnd = new Tuple<object, Session>(window, selectedSession);
                m_completeIntegrator.AddNewlyOpenedTabToTabManagers(queryWnd);
                if (CompleteOptions.Instance.EnableAutomaticRenaming)
                {
                    m_completeIntegrator.resetAutomaticRenamingTimerInterval();
                }
            }
        }

        /// <summary>
        /// New query window opened
        /// </summary>
        /// <param name="window">Query</param>
        private void OnQueryOpen(SelsaRen.Common.Extensibility.Windows.Window window)
        {
            QueryWindow query = window as QueryWindow;

            if(query == null)
            {
                return;
            }

            Session selectedSession = null;

            if (query.Session != null)
            {
                selectedSession = new Session(query.Session.Session);
            }

            TestModeItemSetChecked(false);
            m_completeIntegrator.QueryOpenHandler(query, selectedSession);
        }

        /// <summary>
        /// On save event
        /// </summary>
        /// <param name="window">Query window</param>
        private void OnQuerySave(QueryWindow window)
        {
            m_completeIntegrator.RegulateDocumentSaved(window);
        }

        /// <summary>
        /// Active query window session change
        /// </summary>
        /// <param name="window">Active query window</param>
        private void OnQuerySessionChange(SelsaRen.Common.Extensibility.Windows.Window window)
        {
            QueryWindow query = window as QueryWindow;

            if(query == null)
            {
                return;
            }

            // Make new session and activate tab
            Session selectedSession = new Session(query.Session.Session);
            // The previous active tab is reset to normal weight before the changed window becomes
            // the new bold, active one.
            if (m_activeWindow != null)
            {
                Session session = new Session(m_activeWindow.Session.Session);
                m_completeIntegrator.TabColoring(m_activeWindow, session, System.Windows.FontWeights.Normal);
            }

            m_completeIntegrator.QueryChangeConnectionHandler(query, selectedSession, System.Windows.FontWeights.Bold);
            m_activeWindow = query;
        }

        private void OnServerConnected(EFCurrentSession obj)
        {
            // The Azure interactive client id and redirect url are captured from the first
            // interactive Active Directory connection, then saved in the options. Once the client
            // id is set, later connections do not overwrite it.
            if (AzureInteractiveClientId == string.Empty && obj.Session.AuthenticationMethod == Microsoft.Data.SqlClient.SqlAuthenticationMethod.ActiveDirectoryInteractive)
            {
                CompleteOptions.Instance.AzureInteractiveClientId = obj.Session.AzureInteractive.ClientId;
                CompleteOptions.Instance.AzureInteractiveRedirectUrl = obj.Session.AzureInteractive.RedirectUrl;
                CompleteOptions.Instance.SaveLastOptions();

                AzureInteractiveClientId = obj.Session.AzureInteractive.ClientId;
                AzureInteractiveRedirectUrl = obj.Session.AzureInteractive.RedirectUrl;
            }
        }

        /// <summary>
        /// OnStartUpCompleted - set toolbar visibilty
        /// </summary>
        private void OnStartUpCompleted()
        {
            if (Toolbars.Count > 0)
            {
                var toolbar = Toolbars.FirstOrDefault(t => t.Text == ProductInfo.Instance.ProductName);
                if (toolbar != null)
                {
                    toolbar.Visible = IDE == Enums.IDE.SSMS ? CompleteOptions.Instance.ToolbarVisibilitySSMS : CompleteOptions.Instance.ToolbarVisibilityMSVS;
                }
            }
        }

        /// <summary>
        /// Simple brightness value of color
        /// </summary>
        /// <param name="c">Color</param>
        /// <returns>Brightness</returns>
        private int PerceivedBrightness(System.Drawing.Color c)
        {
            // Weighted root-mean-square of the channels, giving 0 for black and 255 for white.
            // Green counts most and blue least. Pure red (255,0,0) gives sqrt(65025 × 0.299) ≈
            // 139.
            return (int)System.Math.Sqrt(
               c.R * c.R * .299 +
               c.G * c.G * .587 +
               c.B * c.B * .114);
        }

        /// <summary>
        /// Query after execute handler
        /// </summary>
        /// <param name="queryWindow">Active query (window) object</param>
        /// <param name="result">Script execution result</param>
        private void QueryAfterExecuteHandler(QueryWindow queryWindow, Enums.ScriptExecutionResult result)
        {
            // The integrator only sees execution results from supported servers.
            if (MvoCheck.Instance.IsSeverSupported(queryWindow.Session.Session, false))
            {
                m_completeIntegrator.QueryAfterExecuteHandler(queryWindow, (ExecutionResult)result);
            }
        }

        /// <summary>
        /// Checks if query window with the specified text has been opened
        /// </summary>
        /// <param name="connectionString">The connection string</param>
        /// <param name="queryText">The text of the query</param>
        /// <returns>true if the query window exist, otherwise false</returns>
        private bool QueryWindowExist(string connectionString, string queryText)
        {
            foreach (QueryWindow query in QueryWindows)
            {
                // Matches on query text alone and focuses the first match.
                if (query.Text == queryText)
                {
                    FocusQueryWindow(query.Name);
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Remove the code structure add-in window
        /// </summary>
        private void RemoveCodeStructureAddinWindow()
        {
            if (m_codeStructureAddinWindow != null)
            {
                m_codeStructureAddinWindow.Close();
            }
        }

        /// <summary>
        /// Save range as file
        /// </summary>
        /// <param name="path">Path to save range</param>
        private void SaveQueryAs(string path)
        {
            if (string.IsNullOrEmpty(path) || ActiveQueryWindow == null)
            {
                return;
            }

            ActiveQueryWindow.SaveAs(path);
        }

        /// <summary>
        /// Select text range
        /// </summary>
        /// <param name="fromLocation">Beginning of text</param>
        /// <param name="toLocation">End of text</param>
        private void SelectText(Location fromLocation, Location toLocation)
        {
            if (ActiveQueryWindow == null
                || fromLocation == null
                || toLocation == null)
            {
                return;
            }

            // Enter must be added to selection because enter is replacement for /n and /r

            if (!GetTextRange(fromLocation, toLocation).StartsWith("/r") && !GetTextRange(fromLocation, toLocation).StartsWith("/n"))
            {
                ActiveQueryWindow.SelectText(UIHelper.LocationToPoint(fromLocation), UIHelper.LocationToPoint(toLocation));
            }
        }

        /// <summary>
        /// Set active node from object explorer
        /// </summary>
        /// <param name="node">Object that contains information about the node</param>
        private void SetActiveNode(SqlNode node)
        {
            if (node == null)
            {
                return;
            }

            // Guid.Empty is passed as the server type, because only the connection is needed to
            // look up the node.
            EFCurrentSession currentSession = new EFCurrentSession(node.Session.CurrentSession, Guid.Empty);

            var foundNode = ObjectExplorer.GetNode(currentSession, node.Type, node.SchemaName, node.ObjectName, node.ParentName, null, node.SubUrn);

            if (foundNode != null)
            {
                // Selection changes only when the node is found. A missing node leaves Object
                // Explorer unchanged.
                ObjectExplorer.SelectedSQLNode = foundNode;
            }
        }

        /// <summary>
        /// Set new keyboard position
        /// </summary>
        /// <param name="location">New location</param>
        private void SetKeyboardPosition(Location location)
        {
            if (ActiveQueryWindow == null
                || location == null)
            {
                return;
            }

            ActiveQueryWindow.KeyboardCursorLocation = UIHelper.LocationToPoint(location);
        }

        /// <summary>
        /// Set new menu item visibility depending on the selected object
        /// </summary>
        /// <param name="s">Sender object</param>
        /// <param name="e">Event arguments</param>
        private void SetObjectExplorerMenuItemsVisibility(object s, EventArgs e)
        {
            ServerObjectType serverObjectType = ServerObjectType.Unknown;

            if (s == null
                || ObjectExplorer == null)
            {
                return;
            }

            // Get sender object if it is a menu item
            if (!(s is Item senderItem))
            {
                return;
            }

            // SSMS gives the node type directly. Other hosts need the selected node, and the item
            // is hidden when there is none.
            if(IDE == Enums.IDE.SSMS)
            {
                serverObjectType = ObjectExplorer.SelectedNodeType;
            }
            else
            {
                var node = ObjectExplorer.SelectedSQLNode;
                if(node == null)
                {
                    senderItem.Visible = false;
                    return;
                }

                serverObjectType = node.ObjType;
            }

            // Only the two items built in InitObjectExplorerMenus attach this handler. Any sender
            // other than the autoreplacement item is the CRUD item.
            if (senderItem == m_oiAssignAutoreplacement)
            {
                senderItem.Visible = CheckNodeForAutoreplacements(serverObjectType);
            }
            else
            {
                senderItem.Visible = CheckNodeForCrudGeneration(serverObjectType);
            }
        }

        /// <summary>
        /// Set query saved status
        /// </summary>
        private void SetQuerySavedStatus(bool isSaved)
        {
            if (ActiveQueryWindow != null)
            {
                ActiveQueryWindow.QuerySaved = isSaved;
            }
        }

        /// <summary>
        /// Initialize shortcut if the shortcut is enabled
        /// </summary>
        private void SetShortcuts()
        {
            m_miEnableDisableAutocomplete.Shortcut = CompleteOptions.Instance.EnableAutoCompleteShortcut ? CompleteOptions.Instance.EnableAutoCompleteShortcutText : string.Empty;
            m_miEnableDisableAutoReplace.Shortcut = CompleteOptions.Instance.EnableAutoRepShortcut ? CompleteOptions.Instance.EnableAutoRepShortcutText : string.Empty;
            m_miRefreshCache.Shortcut = CompleteOptions.Instance.RefreshCacheShortcut ? CompleteOptions.Instance.RefreshCacheShortcutText : string.Empty;
            m_miManageAutoReplacements.Shortcut = CompleteOptions.Instance.ManageAutoRepShortcut ? CompleteOptions.Instance.ManageAutoRepShortcutText : string.Empty;
            m_miManageSnippets.Shortcut = CompleteOptions.Instance.ManageSnippetsShortcut ? CompleteOptions.Instance.ManageSnippetsShortcutText : string.Empty;
            m_miNewSnippet.Shortcut = CompleteOptions.Instance.CreateSnippetShortcut ? CompleteOptions.Instance.CreateSnippetShortcutText : string.Empty;
            m_miInsertSnippet.Shortcut = CompleteOptions.Instance.InsertSnippetShortcut ? CompleteOptions.Instance.InsertSnippetShortcutText : string.Empty;
            m_miGoToObject.Shortcut = CompleteOptions.Instance.GoToObjectShortcut ? CompleteOptions.Instance.GoToObjectShortcutText : string.Empty;
            m_miTestMode.Shortcut = CompleteOptions.Instance.TestModeShortcut ? CompleteOptions.Instance.TestModeShortcutText : string.Empty;
            m_miTabNavigation.Shortcut = CompleteOptions.Instance.TabNavigationShortcut ? CompleteOptions.Instance.TabNavigationShortcutText : string.Empty;
            m_miExecutedQueries.Shortcut = CompleteOptions.Instance.ExecutedQueriesShortcut ? CompleteOptions.Instance.ExecutedQueriesShortcutText : string.Empty;
            if (IDE == Enums.IDE.SSMS)
            {
                m_miCodeStructure.Shortcut = CompleteOptions.Instance.CodeStructureShortcut ? CompleteOptions.Instance.CodeStructureShortcutText : string.Empty;
                m_miSearchResultsGrid.Shortcut = CompleteOptions.Instance.SearchResultsGridShortcut ? CompleteOptions.Instance.SearchResultsGridShortcutText : string.Empty;
            }

            if (IDE == Enums.IDE.VS)
            {
                m_miCodeStructure.Shortcut = CompleteOptions.Instance.CodeStructureShortcutVS ? CompleteOptions.Instance.CodeStructureShortcutTextVS : string.Empty;
                m_miSearchResultsGrid.Shortcut = CompleteOptions.Instance.SearchResultsGridShortcutVS ? CompleteOptions.Instance.SearchResultsGridShortcutTextVS : string.Empty;
            }
        }

        /// <summary>
        /// Sets the colour of the status bar
        /// </summary>
        /// <param name="color">Color</param>
        private void SetStatusBarColor(System.Drawing.Color color)
        {
            if (ActiveQueryWindow == null)
            {
                return;
            }

            ActiveQueryWindow.StatuBarColor = color;
        }

        /// <summary>
        /// Sets tab color for current window
        /// </summary>
        /// <param name="window">Object</param>
        /// <param name="color">Color</param>
        private void SetTabColor(object window, System.Drawing.Color color, System.Windows.FontWeight font)
        {
            var queryWindow = window as QueryWindow;
            if (queryWindow != null)
            {
                // Picks the tab label colour that contrasts with the tab colour. The cut-off is
                // 130 on a 0–255 scale. White (255,255,255) gives 255, so the label is black. Pure
                // blue (0,0,255) gives about 86, so the label is white.
                var tabTextColor = PerceivedBrightness(color) > 130 ? System.Drawing.Color.Black : System.Drawing.Color.White;
                var tabColorMediaColor = System.Windows.Media.Color.FromArgb(color.A, color.R, color.G, color.B);
                var tabLabelColorMediaColor = System.Windows.Media.Color.FromArgb(tabTextColor.A, tabTextColor.R, tabTextColor.G, tabTextColor.B);
                queryWindow.TabColor = tabColorMediaColor;
                queryWindow.TabLabelFont = font;
                queryWindow.TabLabelColor = tabLabelColorMediaColor;
                queryWindow.StatuBarColor = color;
            }
        }

        /// <summary>
        /// Show tab navigation code on menu item click
        /// </summary>
        /// <param name="tabItemManager">Tab items</param>
        /// <param name="tabInfoList">Tab info</param>
        /// <param name="tabNavigationControl">Tab navigation control</param>
        private void ShowTabNavigationCode(ConcurrentDictionary<object, TabItem> tabItemManager, List<TabInfo> tabInfoList, TabNavigationControl tabNavigationControl)
        {
            if (m_tabNavigationHostControl == null)
            {
                m_tabNavigationHostControl = new XtraUserControl();
                m_tabNavigationHostControl.Dock = System.Windows.Forms.DockStyle.Fill;
                // The navigation control is added only when the host control is first created.
                // Later calls reuse it.
                m_tabNavigationHostControl.Controls.Add(tabNavigationControl);
            }

            // An existing window that is hidden, or was restored by the host, gets fresh data
            // and is shown. A window that is visible and was not restored only gets an info
            // message. With no window, a new one is created and docked on the right.
            if (m_tabNavWindow != null && (!m_tabNavWindow.Visible || m_isTabNavVisible))
            {
                tabNavigationControl.RefreshData(tabInfoList, tabItemManager.Values.ToList());
                m_tabNavWindow.Control = m_tabNavigationHostControl;
                m_tabNavWindow.Control.BackColor = m_backColor;
                m_tabNavWindow.Control.ForeColor = m_foreColor;
                m_tabNavWindow.Show(false);
                m_isTabNavVisible = false;
            }
            else if (m_tabNavWindow != null && m_tabNavWindow.Visible && !m_isTabNavVisible)
            {
                MetroMessage.Info(MainWindow, "Tab navigation is already running");
            }
            else
            {
                m_tabNavWindow = base.NewAddinWindow("Tab navigation", TAB_NAVIGATION_WINDOW_GUID, m_tabNavigationHostControl, Enums.WindowDocking.Linked);
                m_tabNavWindow.Control.BackColor = m_backColor;
                m_tabNavWindow.Control.ForeColor = m_foreColor;

                //make sure the window is visible (without focus)
                m_tabNavWindow.Show(false);

                if(this.OldSSMS && m_tabNavWindow.Control != null)
                {
                    // Same as for code structure: on old SSMS the host's control replaces the one
                    // created here.
                    m_tabNavigationHostControl = (XtraUserControl)m_tabNavWindow.Control;
                }

                m_isTabNavVisible = false;
            }
        }

        /// <summary>
        /// Show tab navigation code on menu item click DPI aware
        /// </summary>
        /// <param name="tabItemManager">Tab items</param>
        /// <param name="tabInfoList">Tab info</param>
        /// <param name="tabNavigationControl">Tab navigation control</param>
        private void ShowTabNavigationDpiAware(ConcurrentDictionary<object, TabItem> tabItemManager, List<TabInfo> tabInfoList, TabNavigationControl tabNavigationControl)
        {
            using (var dpiScope = DpiAwareness.EnterDpiScope(DpiAwarenessContext.SystemAware))
            {
                ShowTabNavigationCode(tabItemManager, tabInfoList, tabNavigationControl);
            }
        }

        /// <summary>
        /// Show tab navigation on menu item click
        /// </summary>
        /// <param name="tabItemManager">Tab items</param>
        /// <param name="tabInfoList">Tab info</param>
        /// <param name="tabNavigationControl">Tab navigation control</param>
        private void ShowTabNavigationWindow(ConcurrentDictionary<object, TabItem> tabItemManager, List<TabInfo> tabInfoList, TabNavigationControl tabNavigationControl)
        {
            if(this.IsVS2019)
            {
                ShowTabNavigationDpiAware(tabItemManager, tabInfoList, tabNavigationControl);
            }
            else
            {
                ShowTabNavigationCode(tabItemManager, tabInfoList, tabNavigationControl);
            }
        }

        /// <summary>
        /// Changes test mode check value for toolbar and SelsaRen tool
        /// </summary>
        /// <param name="testModeOn">True if test mode in on false if not</param>
        private void TestModeItemSetChecked(bool testModeOn)
        {
            m_miTestMode.Checked = testModeOn;
            // Finds the toolbar's test mode item by its text. Find returns null when nothing
            // matches, and setting Checked on null throws.
            m_tiSelsaRen.Items.Find(p => p.Text == m_miTestMode.Text).Checked = testModeOn;
        }

        /// <summary>
        /// Extensions crashed
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="uex">Event exception</param>
        private void UnhandledException(object sender, UnhandledExceptionEventArgs uex)
        {
            m_completeIntegrator.SetCrashingOptions();
            Exception apEx = (Exception)uex.ExceptionObject;
            CompleteLogger.Instance.Exception(apEx);
        }

        /// <summary>
        /// On window initialized
        /// </summary>
        /// <param name="obj">Window</param>
        private void Window_OnInit(SelsaRen.Common.Extensibility.Windows.Window obj)
        {
            if (obj.WindowGuid != null)
            {
                // If load tab navigation window
                if (obj.WindowGuid.CompareTo(TAB_NAVIGATION_WINDOW_GUID.ToLower()) == 0)
                {
                    m_tabNavWindow = obj as AddinWindow;
                    m_tabNavWindow.Name = "Tab navigation";
                    // Marks the tab navigation window as restored by the host.
                    // ShowTabNavigationCode and MainWindowShow read this flag to decide whether to
                    // reuse the window or open it.
                    m_isTabNavVisible = true;
                }
            }
        }
        #endregion Private

        #endregion Methods
    }
}
