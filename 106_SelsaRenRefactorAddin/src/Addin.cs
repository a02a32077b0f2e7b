/*
 * Hooks a SQL refactoring and formatting add-in into its host IDE: it builds a main menu, a
 * toolbar, an Object Explorer context menu and a query window context menu, and routes their
 * clicks through Mif handlers to an AddinIntegrator. Most handlers first check activation, and
 * some also check server support. The integrator is given delegates back into this class for
 * reading and writing query text, selection and caret positions, sessions, new windows, tab size
 * and error markers. Host events keep the theme, keyboard shortcuts and Azure interactive sign-in
 * settings in step with ApplicationOptions, and shutdown saves the toolbar's visibility. Menu
 * items must exist before their copies are made, and the integrator, which is created when the
 * main window is shown, must exist before any command or dynamic menu rebuild runs.
 */
using SelsaRen.Activation;
using SelsaRen.Common.Analytics;
using SelsaRen.Common.Db;
using SelsaRen.Common.Extensibility;
using SelsaRen.Common.Extensibility.Enums;
using SelsaRen.Common.Extensibility.Helpers;
using SelsaRen.Common.Extensibility.Serialization;
using SelsaRen.Common.Extensibility.Update;
using SelsaRen.Common.Extensibility.Windows;
using SelsaRen.Common.Formatting.Formatting;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.SyntaxHighlighting;
using SelsaRen.Common.IDbManager.Serializations;
using SelsaRen.Common.Misc;
using SelsaRen.Common.UI;
using SelsaRen.Common.UI.Interfaces;
using SelsaRen.Refactor.Forms;
using SelsaRen.Refactor.Options;
using SelsaRen.Refactor.Properties;
using DevExpress.XtraEditors;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace SelsaRen.Refactor.Addin
{
    /// <summary>
    /// Wrapper subclass that the host drives through overrides and events; all state is per
    /// instance and is shared across the handlers below, chiefly m_refactorIntegrator and the menu
    /// Item fields.
    /// </summary>
    public class Addin : Wrapper
    {
        #region fields

        private const KnownColor DEFAULT_ERROR_COLOR = KnownColor.Red;

        /// <summary>
        /// The m_mi fields form the main menu tree built in InitMainMenu, the m_oi fields are
        /// Object Explorer copies of some of them, m_qiFormatSql is the query context profile list
        /// and m_tiSelsaRen is the toolbar. They are kept as fields so later calls can change their
        /// shortcuts or rebuild their dynamic children.
        /// </summary>
        private Item m_miAbout;
        private Item m_miAddSurrogageKey;
        private Item m_miChangeParameters;
        private Item m_miContactUs;
        private Item m_miCopyCodeAs;
        private Item m_miCustomizeLanguages;
        private Item m_miEncapsulateCodeAs;
        private Item m_miEncapsulateCodeAsScalarInlineFunction;
        private Item m_miEncapsulateCodeAsStoredProcedure;
        private Item m_miEncapsulateCodeAsTableInlineFunction;
        private Item m_miEncapsulateCodeAsView;
        private Item m_miFormatSql;
        private Item m_miFormatSqlByProfile;
        private Item m_miFormatSqlObjects;
        private Item m_miFormatSqlScripts;
        private Item m_miGetUpdates;
        private Item m_miManageUpdates;
        private Item m_miHelp;
        private Item m_miObfuscateSql;
        private Item m_miObjectRefactors;
        private Item m_miOptions;
        private Item m_miOtherFormatting;
        private Item m_miProductPage;
        private Item m_miQualifyObjectNames;
        private Item m_miReplaceOneToManyRelationship;
        private Item m_miResources;
        private Item m_miActivate;
        private Item m_miSafeRename;
        private Item m_miSendLogs;
        private Item m_miSplitTable;
        private Item m_miSupportCenter;
        private Item m_miUnusedVariablesAndParameters;
        private Item m_miWildcardExpansion;
        private Item m_oiAddSurrogageKey;
        private Item m_oiChangeParameters;
        private Item m_oiFormatSqlObjects;
        private Item m_oiReplaceOneToManyReplationship;
        private Item m_oiSafeRename;
        private Item m_oiSplitTable;
        private Item m_qiFormatSql;
        /// <summary>
        /// Last key event seen by KeyDownHandler other than a bare Ctrl press. It starts as a
        /// ControlKey event with no modifiers, so its Control flag is false and it can never count
        /// as a prior Ctrl+K.
        /// </summary>
        private KeyEventArgs kea = new KeyEventArgs(Keys.ControlKey);
        /// <summary>
        /// Created in MainWindowShow; every Mif handler and both Update menu methods dereference
        /// it, so they all assume the main window has already been shown.
        /// </summary>
        private AddinIntegrator m_refactorIntegrator;
        /// <summary>
        /// Theme last applied, kept so that RefactorThemeChanged can ignore notifications that
        /// repeat it.
        /// </summary>
        private Theme m_theme;
        private Item m_tiSelsaRen;

        #endregion

        #region UI

        /// <summary>
        /// Applies user prefered theme set in the host and
        /// applies it to all dialogs and forms in application
        /// </summary>
        /// <param name="theme"></param>
        public void ApplyTheme(Theme theme)
        {
            // Maps the host theme onto a theme name stored in ApplicationOptions; Blue and any
            // value not listed share the Blue name, so new Theme members fall back to it.
            switch (theme)
            {
                case Theme.VS2012White:
                    ApplicationOptions.Instance.Theme = "Visual Studio 2013 Light";
                    break;

                case Theme.VS2012Dark:
                    ApplicationOptions.Instance.Theme = "Visual Studio 2013 Dark";
                    break;

                case Theme.VS2012Blue:
                default:
                    ApplicationOptions.Instance.Theme = "Visual Studio 2013 Blue";
                    break;
            }

            // Theming.ApplyThemes receives the options that hold the name just stored, so the
            // switch above has to run first; the XtraUserControl lives only for that call and is
            // disposed when the using block ends.
            using (var mc = new XtraUserControl())
            {
                Theming.ApplyThemes(ApplicationOptions.Instance);
            }
        }

        #endregion

        #region overrides

        public override uint ProductSupportedIde => 8188;

        public override Guid CmdSetGuid { get; } = new Guid("0bea32a0-f63a-4e3e-bc5a-8262adbd9915");

        public override Guid WrapperGuid { get; } = new Guid("900E16A0-CFBC-4C8A-8F1C-D1DB50E92948");

        public override SelsaRen.Common.Misc.SelsaRenProductId ProductId => SelsaRen.Common.Misc.SelsaRenProductId.Refactor;

        /// <summary>
        /// The reported version is the executing assembly's version, so it follows the add-in build
        /// rather than the host.
        /// </summary>
        public override Version ProductVersion => System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;

        #region Initialization

        public override void Initialize()
        {
            // Get ActGUID of the product
            ActivationState productGuid = ActivationManager.Instance().State;
            // Initialize Reactive telemetry
            SelsaRen.Common.ReactiveTelemetry.Telemetry.Instance.Initialize(productGuid.ToString(), ApplicationOptions.Instance);
            // Start must follow Initialize on the same Telemetry singleton; OnDisconnection calls
            // Stop at shutdown.
            SelsaRen.Common.ReactiveTelemetry.Telemetry.Instance.Start(FullHostName, FullHostVersion);
            // MainWindowShow builds m_refactorIntegrator, so no command handler can do its work
            // before this event has fired.
            OnMainWindowShow += MainWindowShow;

            // exception handling
            OnUnhandledException += UnhandledException;

            // Each key press in a query window may remove the marker under the cursor; see
            // CheckMarkers.
            QueryWindow.OnKeyPress += QueryWindowOnKeyPress;

            // Pushes the stored Azure interactive settings onto the wrapper each time a window
            // initializes.
            Window.OnInit += OnQueryOpen;

            // Captures Azure interactive settings from a new script connection when none are
            // stored yet.
            QueryWindow.OnNewConnectionForScript +=
                OnNewConnectionForScript;

            // Watches for the Ctrl+U combination; see KeyDownHandler.
            QueryWindow.OnKeyDown += KeyDownHandler;

            // Log output goes to a file named after the IDE and its version, inside the folder
            // under local application data that GetSettingsFolder builds.
            RefactorLogger.Instance.Initialize(GetSettingsFolder(), LogFileName());

            SelsaRen.Common.ReactiveTelemetry.Telemetry.Instance.LogTargetSystem("IntegrationHost", FullHostName, FullHostVersion);
        }

        /// <summary>
        /// Ctrl+U without Shift moves focus to the available databases box unless the previous
        /// recorded key was Ctrl+K. For example, Ctrl+K followed by Ctrl+U leaves focus alone,
        /// while Ctrl+U on its own, or after Ctrl+X, focuses the box.
        /// </summary>
        public void KeyDownHandler(object sender, KeyEventArgs e)
        {
            if (e.Control && e.KeyCode == Keys.U && !e.Shift)
            {
                if (!(kea.Control && kea.KeyCode == Keys.K))
                {
                    FocusAvailableDatabasesComboBox();
                }
            }

            // Bare Ctrl presses are not recorded, so holding Ctrl down between the two keys of a
            // sequence keeps Ctrl+K as the previous key.
            if (!(e.Control && e.KeyCode == Keys.ControlKey))
                kea = e;
        }

        /// <summary>
        /// Called when the wrapper is initialized.  The wrapper should add its items to the Menu, Toolbars, QueryMenus,
        /// and NodeMenu lists here.
        /// </summary>
        protected override void InitializeMenuInternal()
        {
            // SQL Refactor main menu
            InitMainMenu();
            // SQL Refactor toolbar
            InitToolBar();
            // SQL Refactor's Object Explorer context menus
            InitObjectExplorerMenus();
            // SQL Refactor's Query tab context menus
            InitQueryMenus();

            // OnStartup
            OnStartup += OnStartUpCompleted;
            // OnShutdown
            OnShutdown += OnDisconnection;
        }

        #endregion

        #endregion

        #region methods

        /// <summary>
        /// Gets active query sesstion
        /// </summary>
        /// <returns>Returns Session </returns>
        private Session ActiveQuerySesstion()
        {
            // Without an active window there is nothing to wrap. A window with no session gets one
            // chance through ChangeSession, and if it still has none the result is null.
            if (ActiveQueryWindow == null)
                return null;

            if (ActiveQueryWindow.Session == null)
                ActiveQueryWindow.ChangeSession();

            if (ActiveQueryWindow.Session == null)
                return null;

            // Each call builds a new Session wrapper around the window's underlying session, so
            // callers get a different instance every time.
            return new Session(ActiveQueryWindow.Session.Session, null);
        }

        /// <summary>
        /// Checks if selection cursor is inside any available marker and removes the marker if positive
        /// </summary>
        /// <param name="queryWindow">Active query window</param>
        private void CheckMarkers(QueryWindow queryWindow)
        {
            // Looks for the first marker whose start compares below the keyboard cursor and whose
            // end, pushed one column right, compares at or above it. For example, a marker from
            // column 3 to column 7 on the cursor's line matches cursor columns 4 through 8.
            Marker marker = null;
            foreach (Marker mark in queryWindow.Markers)
            {
                // The extra column lets a cursor sitting just after the last marked character
                // still count as inside the marker.
                Point l = new Point(mark.EndLocation.X + 1, mark.EndLocation.Y);
                if (SelsaRen.Common.Extensibility.Helpers.QueryTextEditorHelper.ComparePoint(mark.StartLocation, queryWindow.KeyboardCursorLocation) < 0 &&
                    SelsaRen.Common.Extensibility.Helpers.QueryTextEditorHelper.ComparePoint(l, queryWindow.KeyboardCursorLocation) >= 0)
                {
                    // At most one marker is removed per key press, because the loop stops at the
                    // first match.
                    marker = mark;
                    break;
                }
            }

            // Removal waits until after the loop so that Markers is not changed while foreach is
            // enumerating it.
            if (marker != null)
                queryWindow.Markers.Remove(marker);
        }

        /// <summary>
        /// Clears shortcuts that are set for all refactor dialogs
        /// </summary>
        private void ClearShortcuts()
        {
            // Empties every shortcut that SetShortcuts may assign for the refactor dialogs, so
            // shortcuts turned off in the Options dialog do not keep their old keys.
            m_miAddSurrogageKey.Shortcut = string.Empty;
            m_miChangeParameters.Shortcut = string.Empty;
            m_miEncapsulateCodeAsView.Shortcut = string.Empty;
            m_miWildcardExpansion.Shortcut = string.Empty;
            m_miUnusedVariablesAndParameters.Shortcut = string.Empty;
            m_miFormatSqlScripts.Shortcut = string.Empty;
            m_miFormatSqlObjects.Shortcut = string.Empty;
            m_miObfuscateSql.Shortcut = string.Empty;
            m_miQualifyObjectNames.Shortcut = string.Empty;
            m_miReplaceOneToManyRelationship.Shortcut = string.Empty;
            m_miEncapsulateCodeAsScalarInlineFunction.Shortcut = string.Empty;
            m_miSafeRename.Shortcut = string.Empty;
            m_miSplitTable.Shortcut = string.Empty;
            m_miEncapsulateCodeAsStoredProcedure.Shortcut = string.Empty;
            m_miEncapsulateCodeAsTableInlineFunction.Shortcut = string.Empty;
        }

        /// <summary>
        /// Gets the selected text from query window
        /// </summary>
        /// <returns>Selected text in query window</returns>
        private string GetActiveCode()
        {
            // The result is the selection when one exists, otherwise the whole window text. It is
            // null when there is no active window or when reading the text failed with any
            // exception other than UnsupportedSqlServerException.
            string code = null;

            if (ActiveQueryWindow != null)
            {
                try
                {
                    if (string.IsNullOrEmpty(ActiveQueryWindow.SelectedText))
                        code = ActiveQueryWindow.Text;
                    else
                        code = ActiveQueryWindow.SelectedText;
                }
                catch (UnsupportedSqlServerException ex)
                {
                    // UnsupportedSqlServerException passes up to the caller instead of being
                    // swallowed; every other exception is logged and leaves the result null.
                    throw ex;
                }
                catch (System.Exception ex)
                {
                    RefactorLogger.Instance.Exception(ex);
                }
            }

            return code;
        }

        /// <summary>
        /// Gets SqlNode from object explorer
        /// </summary>
        /// <returns>Returns SqlNode</returns>
        private SqlNode GetActiveNode()
        {
            // Needs a selected Object Explorer node that has a session, otherwise the result is
            // null. For a node without a parent, the schema and parent fields stay null.
            string parentType = null;
            string schemaName = null;
            string parentSchemaName = null;

            if (ObjectExplorer.SelectedSQLNode == null || ObjectExplorer.SelectedSQLNode.Session == null)
                return null;

            if (ObjectExplorer.SelectedSQLNode.Parent != null)
            {
                // For indexes and triggers the name is taken two levels up instead of one, so such
                // a node must have a grandparent.
                if (ObjectExplorer.SelectedNodeType == ServerObjectType.Index || ObjectExplorer.SelectedNodeType == ServerObjectType.Trigger)
                {
                    schemaName = ObjectExplorer.SelectedSQLNode.Parent.Parent.Name;
                }
                else
                {
                    schemaName = ObjectExplorer.SelectedSQLNode.Parent.Name;
                }

                parentSchemaName = ObjectExplorer.SelectedSQLNode.Parent.Schema;
                parentType = ObjectExplorer.SelectedSQLNode.Parent.Type;
            }

            string type = ObjectExplorer.SelectedSQLNode.Type;
            string objectSchemaName = ObjectExplorer.SelectedSQLNode.Schema;

            // The node name, its own schema, the parent-derived names and types, and a new Session
            // wrapper over the node's session are packed into one SqlNode for the integrator.
            return new SqlNode(ObjectExplorer.SelectedSQLNode.Name, objectSchemaName, schemaName, parentSchemaName, type, parentType, new Session(ObjectExplorer.SelectedSQLNode.Session.Session, null));
        }

        /// <summary>
        /// Gets active query window's end location
        /// </summary>
        /// <returns>The  position of the window''s end</returns>
        private Point GetActiveQueryWindowEndLocation()
        {
            if (ActiveQueryWindow != null)
            {
                return ActiveQueryWindow.EndLocation;
            }

            // Point (1, 1) is the fallback when no query window is active, the same value the
            // caret and selection getters return.
            return new Point(1, 1);
        }

        /// <summary>
        /// Gets text in query window
        /// </summary>
        /// <returns>Text in query window</returns>
        private string GetAllCode()
        {
            // Unlike GetActiveCode, this ignores any selection and has no exception handling; null
            // means there is no active window.
            string code = null;

            if (ActiveQueryWindow != null)
            {
                code = ActiveQueryWindow.Text;
            }

            return code;
        }

        /// <summary>
        /// Concatenates the IDE enum's name with the host version string. LogFileName builds on it,
        /// so each IDE and version writes its own log file.
        /// </summary>
        private string GetIdeVersion()
        {
            return IDE + Version.ToString();
        }

        private string GetSettingsFolder()
        {
            // Builds the relative path SelsaRen\SelsaRenAddinsLogs, which is then combined with
            // the user's local application data folder.
            string relativeRefactorLogFolder = string.Format(@"SelsaRen\{0}", "SelsaRenAddinsLogs");

            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                relativeRefactorLogFolder);
        }

        public string LogFileName()
        {
            return $"{GetIdeVersion()}.log";
        }

        /// <summary>
        /// Gets keyboard cursor location in query window
        /// </summary>
        /// <returns>Text cursor location in query window</returns>
        private Point GetKeyboardCursorPosition()
        {
            if (ActiveQueryWindow != null)
            {
                return ActiveQueryWindow.KeyboardCursorLocation;
            }

            return new Point(1, 1);
        }

        /// <summary>
        /// Gets the selected text end location from the query window
        /// </summary>
        /// <returns>The  position of the selected text's end</returns>
        private Point GetSelectionEnd()
        {
            if (ActiveQueryWindow != null)
            {
                return ActiveQueryWindow.SelectedTextEndLocation;
            }

            return new Point(1, 1);
        }

        /// <summary>
        /// Gets the selected text start location from the query window
        /// </summary>
        /// <returns>The  position of the selected text's start</returns>
        private Point GetSelectionStart()
        {
            if (ActiveQueryWindow != null)
            {
                return ActiveQueryWindow.SelectedTextBeginLocation;
            }

            return new Point(1, 1);
        }

        /// <summary>
        /// Sets the position of the keyboard cursor within the query window
        /// </summary>
        /// <param name="position"></param>
        private void GoToPositionInQuery(Point position)
        {
            // Reached only through the GoToPositionInQuery delegate that MainWindowShow hands to
            // AddinIntegrator.
            ActiveQueryWindow.KeyboardCursorLocation = position;
        }

        /// <summary>
        /// Colors the error with a specified type 
        /// </summary>
        /// <param name="errors">List of errors</param>
        /// <param name="color">Marker color</param>
        private void HighlightErrors(IList<SyntaxError> errors, KnownColor color)
        {
            // Clears every existing marker first, so a call with null or empty errors simply
            // removes all highlighting.
            if (ActiveQueryWindow != null)
            {
                ActiveQueryWindow.Markers.Clear();

                MarkerStyle markerStyle;

                // Green, Blue and Purple pick the matching underline style; any other color, Red
                // included, gives a red underline.
                if (color == KnownColor.Green)
                {
                    markerStyle = MarkerStyle.GreenUnderline;
                }
                else if (color == KnownColor.Blue)
                {
                    markerStyle = MarkerStyle.BlueUnderline;
                }
                else if (color == KnownColor.Purple)
                {
                    markerStyle = MarkerStyle.PurpleUnderline;
                }
                else
                {
                    markerStyle = MarkerStyle.RedUnderline;
                }

                int offset = ActiveQueryWindow.SelectedTextBeginLocation.Y != 0 ? ActiveQueryWindow.SelectedTextBeginLocation.Y : 0;

                // With no selection, or with the whole text selected, the analyzed text is the
                // full window, so no shift applies.
                if (ActiveQueryWindow.SelectedText == ActiveQueryWindow.Text || ActiveQueryWindow.SelectedText == string.Empty)
                {
                    offset = 0;
                }

                if (errors != null && errors.Count > 0)
                {
                    foreach (SyntaxError error in errors)
                    {
                        // Points are built as (column, line plus offset), matching the X for
                        // column and Y for line convention used for locations across this class.
                        Point start = new Point(error.BeginLocation.Column, error.BeginLocation.Line + offset);
                        Point end = new Point(error.EndLocation.Column, error.EndLocation.Line + offset);

                        Marker marker = new Marker(start, end, error.Message, markerStyle);
                        ActiveQueryWindow.Markers.Add(marker);
                    }
                }
            }
        }

        /// <summary>
        /// Inits SQL Refactor main menu
        /// </summary>
        private void InitMainMenu()
        {
            // Each Item receives text, an icon, a click handler, a default shortcut and two flags;
            // items with a null handler serve only as submenu containers. The three items created
            // with true as the first flag, m_miCopyCodeAs, m_miFormatSqlByProfile and
            // m_qiFormatSql, are the ones whose children are later rebuilt through
            // ClearDynamicMenu and RefreshDynamicMenu.
            m_miOptions =
                new Item(GuiStrings.MIT_OPTIONS, Icons.settings.Small(), (item => MifOptions(item)), @"", false, false);

            m_miSafeRename =
                new Item(GuiStrings.MIT_SAFE_RENAME, Icons.rename.Small(), (item => MifSafeRename(item)), @"", false, false);

            m_miCopyCodeAs =
                new Item(GuiStrings.MIT_COPY_CODE_AS, null, null, string.Empty, true, false);

            m_miCustomizeLanguages =
                new Item(GuiStrings.MIT_CUSTOMIZE_LANGUAGES, null, (item => MifCustomizeLanguages(item)), @"", false, false);

            m_miUnusedVariablesAndParameters =
                new Item(GuiStrings.MIT_UNUSED_VARIABLES_AND_PARAMETERS, Icons.unused_object.Small(), (item => MifUnusedVariablesAndParameters(item)), @"", false, false);

            m_miWildcardExpansion =
                new Item(GuiStrings.MIT_WILDCARD_EXPANSION, Icons.wildcard.Small(), (item => MifWildcardExpansion(item)), @"", false, false);

            m_miQualifyObjectNames =
                new Item(GuiStrings.MIT_QUALIFY_OBJECT_NAMES, Icons.qualify_container.Small(), (item => MifQualifayObjectNames(item)), @"", false, false);

            m_miObjectRefactors =
                new Item(GuiStrings.MIT_OBJECT_REFACTORS, null, null, @"", false, false);

            m_miSplitTable = new Item(GuiStrings.MIT_SPLIT_TABLE, Icons.split_table.Small(), (item => MifSplitTable(item)), @"", false, false);

            m_miAddSurrogageKey =
                new Item(GuiStrings.MIT_ADD_SURROGATE_KEY, Icons.add_key.Small(), (item => MifAddSurrogateKey(item)), @"", false, false);

            m_miChangeParameters = new Item(GuiStrings.MIT_CHANGE_PARAMETERS, Icons.change_parameters.Small(),
                (item => MifChangeParameters(item)), @"", false, false);

            m_miReplaceOneToManyRelationship = new Item(GuiStrings.MIT_REPLACE_ONE_TO_MANY, Icons.one_to_many.Small(), (item => MifReplaceOneToManyRelationship(item)), @"", false, false);

            m_miEncapsulateCodeAs = new Item(GuiStrings.MIT_ENCAPSULATE_CODE_AS, null, null, @"", false, false);

            m_miEncapsulateCodeAsStoredProcedure =
                new Item(GuiStrings.MIT_STORED_PRODECURE, null, (item => MifEncapsulateCodeAsStoredProcedure(item)),
                    @"", false, false);

            m_miEncapsulateCodeAsScalarInlineFunction =
                new Item(GuiStrings.MIT_SCALAR_INLINE_FUNCTION, null,
                    (item => MifEncapsulateCodeAsScalarInlineFunction(item)), @"", false, false);

            m_miEncapsulateCodeAsTableInlineFunction =
                new Item(GuiStrings.MIT_TABLE_INLINE_FUNCTION, null,
                    (item => MifEncapsulateCodeAsTableInlineFunction(item)), @"", false, false);

            m_miEncapsulateCodeAsView =
                new Item(GuiStrings.MIT_VIEW, null, (item => MifEncapsulateCodeAsView(item)), @"", false, false);

            m_miFormatSqlByProfile =
                new Item(GuiStrings.MIT_FORMAT_SQL_BY_PROFILE, null, null, @"", true, false);

            // Format SQL is the only item with a built-in default shortcut; SetShortcuts replaces
            // it when the user's FormatSql shortcut is enabled.
            m_miFormatSql =
                new Item(GuiStrings.MIT_FORMAT_SQL, Icons.format.Small(), (item => MifFormatSql(item)), @"Ctrl+Shift+Alt+F", false, false);

            m_miOtherFormatting =
                new Item(GuiStrings.MIT_OTHER_FORMATTING, null, null, @"", false, false);

            m_miFormatSqlObjects =
                new Item(GuiStrings.MIT_FORMAT_SQL_OBJECTS, null, (item => MifFormatSqlObjects(item)), @"", false, false);

            m_miFormatSqlScripts =
                new Item(GuiStrings.MIT_FORMAT_SQL_SCRIPTS, null, (item => MifFormatSqlScripts(item)), @"", false, false);

            m_miObfuscateSql =
                new Item(GuiStrings.MIT_OBFUSCATE_SQL, Icons.obfuscate.Small(), (item => MifObfuscateSql(item)), @"", false, false);

            m_miResources = new Item(GuiStrings.MIT_RESOURCES, null, null, @"", false, false);


            m_miHelp = new Item(GuiStrings.MIT_HELP, Icons.help.Small(), (item => MifHelp(item)), @"", false, false);

            m_miSendLogs = new Item(GuiStrings.MIT_SEND_LOGS, Icons.xml.Small(), (item => MifSendLogs(item)), @"", false, false);

            m_miSupportCenter =
                new Item(GuiStrings.MIT_SUPPORT_CENTER, Icons.web_support.Small(), (item => MifSupportCenter(item)), @"", false, false);

            m_miProductPage = new Item(GuiStrings.MIT_PRODUCT_PAGE, Icons.web_app.Small(), (item => MifProductPage(item)), @"", false, false);

            m_miAbout = new Item(GuiStrings.MIT_ABOUT, null, (item => MifAbout(item)), @"", false, false);

            m_miContactUs = new Item(GuiStrings.MIT_CONTACT_US, Icons.email.Small(), (item => MifContactUs(item)), @"", false, false);

            m_miGetUpdates =
                new Item(GuiStrings.MIT_GET_UPDATES, Icons.update.Small(), (item => MifGetUpdates(item)), @"", false, false);

            m_miManageUpdates =
                new Item(GuiStrings.MANAGE_UPDATES, Icons.software_update.Small(), (item => MifManageUpdates(item)), @"", false, false);

            m_miActivate = new Item(GuiStrings.ACTIVATE, null, (item => MifActivate(item)), @"", false, false);

            // Children are attached only after every item exists, and the order of the Add calls
            // is the order shown, with Item.SEPARATOR as the divider.
            m_miResources.Items.Add(m_miHelp);
            m_miResources.Items.Add(m_miSendLogs);
            m_miResources.Items.Add(m_miSupportCenter);
            m_miResources.Items.Add(m_miProductPage);
            m_miResources.Items.Add(Item.SEPARATOR);
            m_miResources.Items.Add(m_miAbout);
            m_miResources.Items.Add(m_miContactUs);

            m_miResources.Items.Add(Item.SEPARATOR);
            m_miResources.Items.Add(m_miGetUpdates);
            m_miResources.Items.Add(m_miManageUpdates);
            m_miResources.Items.Add(m_miActivate);

            m_miObjectRefactors.Items.Add(m_miSplitTable);
            m_miObjectRefactors.Items.Add(m_miAddSurrogageKey);
            m_miObjectRefactors.Items.Add(m_miChangeParameters);
            m_miObjectRefactors.Items.Add(m_miReplaceOneToManyRelationship);

            m_miOtherFormatting.Items.Add(m_miFormatSqlObjects);
            m_miOtherFormatting.Items.Add(m_miFormatSqlScripts);
            m_miOtherFormatting.Items.Add(m_miObfuscateSql);

            m_miEncapsulateCodeAs.Items.Add(m_miEncapsulateCodeAsStoredProcedure);
            m_miEncapsulateCodeAs.Items.Add(m_miEncapsulateCodeAsScalarInlineFunction);
            m_miEncapsulateCodeAs.Items.Add(m_miEncapsulateCodeAsTableInlineFunction);
            m_miEncapsulateCodeAs.Items.Add(m_miEncapsulateCodeAsView);

            // Only these top-level entries go into Menu; everything else is reached through the
            // submenus filled above.
            Menu.Add(m_miSafeRename);
            Menu.Add(m_miObjectRefactors);
            Menu.Add(Item.SEPARATOR);
            Menu.Add(m_miFormatSql);
            Menu.Add(m_miFormatSqlByProfile);
            Menu.Add(m_miOtherFormatting);
            Menu.Add(m_miCopyCodeAs);
            Menu.Add(m_miUnusedVariablesAndParameters);
            Menu.Add(m_miEncapsulateCodeAs);
            Menu.Add(m_miWildcardExpansion);
            Menu.Add(m_miQualifyObjectNames);
            Menu.Add(Item.SEPARATOR);
            Menu.Add(m_miOptions);
            Menu.Add(Item.SEPARATOR);
            Menu.Add(m_miResources);
        }

        /// <summary>
        /// Inits SQL Refactor Object Explorer context menus
        /// </summary>
        private void InitObjectExplorerMenus()
        {
            // Works on copies, made with Item.Copy, of items that InitMainMenu creates, so
            // InitMainMenu has to run before this method.
            m_oiFormatSqlObjects = m_miFormatSqlObjects.Copy();
            m_oiSplitTable = m_miSplitTable.Copy();
            m_oiSafeRename = m_miSafeRename.Copy();
            m_oiAddSurrogageKey = m_miAddSurrogageKey.Copy();
            m_oiReplaceOneToManyReplationship = m_miReplaceOneToManyRelationship.Copy();
            m_oiChangeParameters = m_miChangeParameters.Copy();
            // OnQueryStatus lets SetObjectExplorerMenuItemsVisibility show or hide each copy
            // according to the node currently selected.
            m_oiFormatSqlObjects.OnQueryStatus += SetObjectExplorerMenuItemsVisibility;
            m_oiSplitTable.OnQueryStatus += SetObjectExplorerMenuItemsVisibility;
            m_oiAddSurrogageKey.OnQueryStatus += SetObjectExplorerMenuItemsVisibility;
            m_oiReplaceOneToManyReplationship.OnQueryStatus += SetObjectExplorerMenuItemsVisibility;
            m_oiSafeRename.OnQueryStatus += SetObjectExplorerMenuItemsVisibility;
            m_oiChangeParameters.OnQueryStatus += SetObjectExplorerMenuItemsVisibility;
            NodeMenu.Add(m_oiFormatSqlObjects);
            NodeMenu.Add(m_oiSafeRename);
        }

        /// <summary>
        /// Inits SQL Refactor Query context menus
        /// </summary>
        private void InitQueryMenus()
        {
            // Adds a copy of Format SQL to the query context menu, then a separate profile
            // container that UpdateFormatSqlMenu fills in step with m_miFormatSqlByProfile.
            QueryMenus.Add(m_miFormatSql.Copy());
            m_qiFormatSql = new Item(GuiStrings.MIT_FORMAT_SQL_BY_PROFILE, null, null, @"", true, false);

            QueryMenus.Add(m_qiFormatSql);
        }

        /// <summary>
        /// Inits SQL Refactor ToolBar
        /// </summary>
        private void InitToolBar()
        {
            // The toolbar is titled with the product name, and OnStartUpCompleted and
            // OnDisconnection look it up by that exact text. Changing the text here breaks the
            // saving and restoring of its visibility.
            m_tiSelsaRen = new Item(ProductInfo.Instance.ProductName, null, null, @"", false, false);

            // Format SQL is created anew here, without a shortcut, while the other three buttons
            // are copies of main menu items, which must already exist.
            m_tiSelsaRen.Items.Add(new Item(GuiStrings.MIT_FORMAT_SQL, Icons.format.Small(), (item => MifFormatSql(item)), @"", false, false));

            m_tiSelsaRen.Items.Add(m_miQualifyObjectNames.Copy());

            m_tiSelsaRen.Items.Add(m_miWildcardExpansion.Copy());

            m_tiSelsaRen.Items.Add(m_miUnusedVariablesAndParameters.Copy());

            Toolbars.Add(m_tiSelsaRen);
        }

        /// <summary>
        /// Initialization on client start
        /// </summary>
        private void MainWindowShow()
        {
            // All setup sits in one try block, so a failure partway through is logged and leaves
            // the later steps undone, possibly including the creation of m_refactorIntegrator.
            try
            {

                // The integrator receives delegates for every editor operation it needs: reading
                // and writing code, getting sessions, opening windows, caret and selection
                // positions, tab size, error markers, shortcut refresh and KeyStrokeAvilable.
                m_refactorIntegrator = new AddinIntegrator(MainWindow, GetActiveNode, GetActiveCode, SetActiveCode, GetAllCode,
                ActiveQuerySesstion, NewQueryWindow, GoToPositionInQuery, GetKeyboardCursorPosition, GetActiveQueryWindowEndLocation,
                GetSelectionStart, GetSelectionEnd, SetTabsSize, HighlightErrors, SetShortcuts, KeyStrokeAvilable);

                // Stored before the handler is subscribed, so RefactorThemeChanged treats the
                // current theme as already applied.
                m_theme = Theme;
                OnThemeChanged += RefactorThemeChanged;

                // Shortcuts and both dynamic menus depend on the integrator's profiles and
                // languages, so they run only after the integrator is built.
                SetShortcuts();
                UpdateFormatSqlMenu();
                UpdateLangaugesMenu();
                ApplyTheme(Theme);
                m_refactorIntegrator.ShowRenewalForm();

                // Server connections are handled only from this point on, once the integrator
                // exists.
                OnServerConnect += OnServerConnected;

                // Here the values come from ApplicationOptions.Instance directly, while
                // OnQueryOpen and OnStartUpCompleted read them from the Public section.
                this.AzureInteractiveClientId = ApplicationOptions.Instance.AzureInteractiveClientId;
                this.AzureInteractiveRedirectUrl =
                    ApplicationOptions.Instance.AzureInteractiveRedirectUrl;

                this.NeedMvoCheck = true;
            }
            catch (System.Exception ex)
            {
                RefactorLogger.Instance.Exception(ex);
            }
        }

        /// <summary>
        /// Shows About form
        /// </summary>
        /// <param name="item"></param>
        private void MifAbout(Item item)
        {
            m_refactorIntegrator.About();
        }

        /// <summary>
        /// Runs Add surogate key dialog
        /// </summary>
        /// <param name="item"></param>
        private void MifAddSurrogateKey(Item item)
        {
            // Every refactoring and formatting command is gated by IsActivationValid, and nothing
            // runs when it returns false; the about, contact, help, web page, log, update and
            // activation commands skip this check.
            if (m_refactorIntegrator.IsActivationValid())
            {
                m_refactorIntegrator.AddSurrogateKey();
            }
        }

        /// <summary>
        /// Runs Change parameters dialog
        /// </summary>
        /// <param name="item"></param>
        private void MifChangeParameters(Item item)
        {
            if (m_refactorIntegrator.IsActivationValid())
            {
                m_refactorIntegrator.ChangeParameters();
            }
        }

        /// <summary>
        /// Opens webpage to send us mail
        /// </summary>
        /// <param name="item"></param>
        private void MifContactUs(Item item)
        {
            m_refactorIntegrator.ContactUs();
        }

        /// <summary>
        /// Copies selection in active query window in some of the provided languages
        /// </summary>
        /// <param name="item"></param>
        private void MifCopyCodeAs(Item item)
        {
            if (m_refactorIntegrator.IsActivationValid())
            {
                // The clicked item's text is the language name, since UpdateLangaugesMenu builds
                // one item per language; the confirmation appears only when CopyCodeAs reports
                // success.
                if (m_refactorIntegrator.CopyCodeAs(item.Text))
                {
                    SelsaRen.Common.UI.Forms.MetroMessage.Info(MainWindow, "Code is converted and set in clipboard");
                }
            }
        }

        /// <summary>
        /// Opens dialog for customization of languages into which Format Sql supports code copying
        /// </summary>
        /// <param name="item"></param>
        private void MifCustomizeLanguages(Item item)
        {
            if (m_refactorIntegrator.IsActivationValid())
            {
                // The language menu is rebuilt only when the dialog reports a change; otherwise
                // the existing items stay.
                if (m_refactorIntegrator.CustomizeLanguages())
                {
                    UpdateLangaugesMenu();
                }
            }
        }

        /// <summary>
        /// Runs Encapsulate code as scalar inline function dialog
        /// </summary>
        /// <param name="item"></param>
        private void MifEncapsulateCodeAsScalarInlineFunction(Item item)
        {
            if (m_refactorIntegrator.IsActivationValid())
            {
                m_refactorIntegrator.EncapsulateCodeAsScalarInlineFunction();
            }
        }

        /// <summary>
        /// Runs Encapsulate code as stored procedure dialog
        /// </summary>
        /// <param name="item"></param>
        private void MifEncapsulateCodeAsStoredProcedure(Item item)
        {
            if (m_refactorIntegrator.IsActivationValid())
            {
                m_refactorIntegrator.EncapsulateCodeAsStoredProcedure();
            }
        }

        /// <summary>
        /// Runs Encapsulate code as table inline function dialog
        /// </summary>
        /// <param name="item"></param>
        private void MifEncapsulateCodeAsTableInlineFunction(Item item)
        {
            if (m_refactorIntegrator.IsActivationValid())
            {
                m_refactorIntegrator.EncapsulateCodeAsTableInlineFunction();
            }
        }

        /// <summary>
        /// Runs Encapsulate code as view dialog
        /// </summary>
        /// <param name="item"></param>
        private void MifEncapsulateCodeAsView(Item item)
        {
            if (m_refactorIntegrator.IsActivationValid())
            {
                m_refactorIntegrator.EncapsulateCodeAsView();
            }
        }

        /// <summary>
        /// Formats SQL in query window
        /// </summary>
        /// <param name="item"></param>
        private void MifFormatSql(Item item)
        {
            if (m_refactorIntegrator.IsActivationValid())
            {
                // In this class only Format SQL, Qualify Object Names, Unused Variables and
                // Wildcard Expansion also pass through MvoCheck; a false result ends the command
                // before the integrator is called.
                if (!MvoCheck.Instance.IsSeverSupported(ActiveQueryWindow, true))
                {
                    return;
                }

                // The empty name is what sets this apart from MifFormatSqlByProfile, which passes
                // the chosen profile's name instead.
                m_refactorIntegrator.FormatSql(string.Empty);
            }
        }

        /// <summary>
        /// Formats query in active window by selected profile
        /// </summary>
        /// <param name="item"></param>
        private void MifFormatSqlByProfile(Item item)
        {
            if (m_refactorIntegrator.IsActivationValid())
            {
                // The item text is the profile name, with " (Active)" appended by
                // UpdateFormatSqlMenu for the active profile.
                string name = item.Text;
                // The suffix is nine characters long, leading space included, so "Compact
                // (Active)", which has length 16, is cut from index 7 back to "Compact"; the
                // EndsWith check itself leaves out the space.
                if (name.EndsWith("(Active)"))
                {
                    // remove the postfix from item menu
                    name = name.Remove(item.Text.Length - 9);
                }

                m_refactorIntegrator.FormatSql(name);
            }
        }

        /// <summary>
        /// Runs Format Sql objects dialog
        /// </summary>
        /// <param name="item"></param>
        private void MifFormatSqlObjects(Item item)
        {
            if (m_refactorIntegrator.IsActivationValid())
            {
                m_refactorIntegrator.FormatSqlObjects();
            }
        }

        /// <summary>
        /// Runs Format SQL scripts dialog
        /// </summary>
        /// <param name="item"></param>
        private void MifFormatSqlScripts(Item item)
        {
            if (m_refactorIntegrator.IsActivationValid())
            {
                m_refactorIntegrator.FormatSqlScripts();
            }
        }

        /// <summary>
        /// Checks for updates
        /// </summary>
        /// <param name="item"></param>
        private void MifGetUpdates(Item item)
        {
            
            m_refactorIntegrator.CheckForUpdates(false);
            
        }

        private void MifManageUpdates(Item item)
        {
            
            m_refactorIntegrator.ManageUpdates();
            
        }

        private void MifActivate(Item item)
        {
            m_refactorIntegrator.Activate();
        }

        /// <summary>
        /// Opens online help
        /// </summary>
        /// <param name="item"></param>
        private void MifHelp(Item item)
        {
            m_refactorIntegrator.Help();
        }

        /// <summary>
        /// Runs Obfuscate Sql dialog
        /// </summary>
        /// <param name="item"></param>
        private void MifObfuscateSql(Item item)
        {
            if (m_refactorIntegrator.IsActivationValid())
            {
                m_refactorIntegrator.ObfuscateSql();
            }
        }

        /// <summary>
        /// Shows Options form
        /// </summary>
        /// <param name="item"></param>
        private void MifOptions(Item item)
        {
            if (m_refactorIntegrator.IsActivationValid())
            {
                // Shortcuts are cleared before the dialog and reapplied after it, whether or not
                // it was confirmed. SetShortcuts assigns only enabled shortcuts, so without the
                // clearing a disabled shortcut would keep its previous key.
                ClearShortcuts();

                // The profile menus are rebuilt only when Options returns true; otherwise the
                // existing profile lists stay as they are.
                if (m_refactorIntegrator.Options())
                    UpdateFormatSqlMenu();

                SetShortcuts();
            }
        }

        /// <summary>
        /// Opens webpage to purchase the product
        /// </summary>
        /// <param name="item"></param>
        private void MifProductPage(Item item)
        {
            m_refactorIntegrator.ProductPage();
        }

        /// <summary>
        /// Runs Qualify object names dialog
        /// </summary>
        /// <param name="item"></param>
        private void MifQualifayObjectNames(Item item)
        {
            if (m_refactorIntegrator.IsActivationValid())
            {
                if (!MvoCheck.Instance.IsSeverSupported(ActiveQueryWindow, true))
                {
                    return;
                }

                m_refactorIntegrator.QualifayObjectNames();
            }
        }

        /// <summary>
        /// Runs Replaze one to many relationship dialog
        /// </summary>
        /// <param name="item"></param>
        private void MifReplaceOneToManyRelationship(Item item)
        {
            if (m_refactorIntegrator.IsActivationValid())
            {
                m_refactorIntegrator.ReplaceOneToManyRelationship();
            }
        }

        /// <summary>
        /// Runs Safe Rename
        /// </summary>
        /// <param name="item"></param>
        private void MifSafeRename(Item item)
        {
            if (m_refactorIntegrator.IsActivationValid())
            {
                m_refactorIntegrator.SafeRename();
            }
        }

        private void MifSendLogs(Item item)
        {
            m_refactorIntegrator.SendLogs();
        }

        /// <summary>
        /// Runs split table dialog
        /// </summary>
        /// <param name="item"></param>
        private void MifSplitTable(Item item)
        {
            if (m_refactorIntegrator.IsActivationValid())
            {
                m_refactorIntegrator.SplitTable();
            }
        }

        /// <summary>
        /// Opens webpage to the support center
        /// </summary>
        /// <param name="item"></param>
        private void MifSupportCenter(Item item)
        {
            m_refactorIntegrator.SupportCenter();
        }

        /// <summary>
        /// Runs Find unused variables and parameters dialog
        /// </summary>
        /// <param name="item"></param>
        private void MifUnusedVariablesAndParameters(Item item)
        {
            if (m_refactorIntegrator.IsActivationValid())
            {
                if (!MvoCheck.Instance.IsSeverSupported(ActiveQueryWindow, true))
                {
                    return;
                }

                m_refactorIntegrator.UnusedVariablesAndParameters();
            }
        }

        /// <summary>
        /// Runs Expand wildcards dialog
        /// </summary>
        /// <param name="item"></param>
        private void MifWildcardExpansion(Item item)
        {
            if (m_refactorIntegrator.IsActivationValid())
            {
                if (!MvoCheck.Instance.IsSeverSupported(ActiveQueryWindow, true))
                {
                    return;
                }

                m_refactorIntegrator.WildcardExpansion();
            }
        }

        /// <summary>
        /// Opens new query window
        /// </summary>
        /// <param name="caption">Window title</param>
        /// <param name="content">Window content</param>
        /// <param name="session">Session context for the window</param>
        private void NewQueryWindow(string caption = @"", string content = @"", Session session = null)
        {
            // A session's ServerType string is parsed as a GUID, so a non-empty string that is not
            // a valid GUID makes the Guid constructor throw FormatException, and an empty one
            // falls back to the fixed GUID. Without a session, the window opens with an
            // EFCurrentSession from the parameterless constructor.
            if (session != null)
            {
                Guid serverType;
                if (!string.IsNullOrEmpty(session.ServerType))
                    serverType = new Guid(session.ServerType);
                else //default
                    serverType = new Guid("8c91a03d-f9b4-46c0-a305-b5dcc79ff907");

                OpenNewQuery(caption, content, new EFCurrentSession(session.CurrentSession, serverType));
            }
            else
                OpenNewQuery(caption, content, new EFCurrentSession());
        }

        /// <summary>
        /// Saving settings of commandbar
        /// </summary>
        private void OnDisconnection()
        {
            // Stops the telemetry started in Initialize and removes the theme handler added in
            // MainWindowShow before the options are saved.
            SelsaRen.Common.ReactiveTelemetry.Telemetry.Instance.Stop();
            OnThemeChanged -= RefactorThemeChanged;

            // First throws InvalidOperationException when no toolbar has the product name, so this
            // relies on InitToolBar having added one.
            Item toolBar = Toolbars.First(t => t.Text == ProductInfo.Instance.ProductName);

            if (toolBar != null)
            {
                // Visibility is stored separately for SSMS and for other hosts, so each keeps its
                // own toolbar state; OnStartUpCompleted reads the same fields back.
                if (IDE == IDE.SSMS)
                {
                    ApplicationOptions.Instance.Public.ToolbarOpt.ToolbarVisibilitySSMS = toolBar.Visible;
                }
                else
                {
                    ApplicationOptions.Instance.Public.ToolbarOpt.ToolbarVisibilityMSVS = toolBar.Visible;
                }

                ApplicationOptions.Instance.Save();
            }
        }

        private void OnNewConnectionForScript(object window, EFCurrentSession currentSession)
        {
            // Only an empty stored client id is overwritten, so the first script connection
            // decides the Azure interactive settings and later connections leave them alone.
            if (ApplicationOptions.Instance.Public.AzureInteractiveClientId == string.Empty)
            {
                ApplicationOptions.Instance.Public.AzureInteractiveClientId =
                    currentSession.Session.AzureInteractive.ClientId;
                ApplicationOptions.Instance.Public.AzureInteractiveRedirectUrl =
                    currentSession.Session.AzureInteractive.RedirectUrl;
                ApplicationOptions.Instance.Save();
            }
        }

        /// <summary>
        /// Sets Azure interactive sign-in settings when opening new query window
        /// </summary>
        /// <param name="window"></param>
        private void OnQueryOpen(Window window)
        {
            // Copies the persisted Public settings onto the wrapper each time a window
            // initializes, so values saved by OnNewConnectionForScript reach later windows.
            this.AzureInteractiveClientId = ApplicationOptions.Instance.Public.AzureInteractiveClientId;
            this.AzureInteractiveRedirectUrl =
                ApplicationOptions.Instance.Public.AzureInteractiveRedirectUrl;
        }

        private void OnServerConnected(EFCurrentSession obj)
        {
            // Runs only when the wrapper has no client id yet and the connection used
            // ActiveDirectoryInteractive authentication. The values are saved to the options and
            // also set on the wrapper, so later connections skip this block.
            if (AzureInteractiveClientId == string.Empty &&
                obj.Session.AuthenticationMethod == Microsoft.Data.SqlClient.SqlAuthenticationMethod.ActiveDirectoryInteractive)
            {
                ApplicationOptions.Instance.AzureInteractiveClientId = obj.Session.AzureInteractive.ClientId;
                ApplicationOptions.Instance.AzureInteractiveRedirectUrl =
                    obj.Session.AzureInteractive.RedirectUrl;
                ApplicationOptions.Instance.Save();

                this.AzureInteractiveClientId = obj.Session.AzureInteractive.ClientId;
                this.AzureInteractiveRedirectUrl = obj.Session.AzureInteractive.RedirectUrl;

            }
        }

        private void OnStartUpCompleted()
        {
            // Restores the visibility that OnDisconnection saved for the current host; as there,
            // First needs the toolbar created by InitToolBar.
            Item toolBar = Toolbars.First(t => t.Text == ProductInfo.Instance.ProductName);

            if (toolBar != null)
            {
                toolBar.Visible = IDE == IDE.SSMS
                    ? ApplicationOptions.Instance.Public.ToolbarOpt.ToolbarVisibilitySSMS
                    : ApplicationOptions.Instance.Public.ToolbarOpt.ToolbarVisibilityMSVS;
            }

            // Azure settings are loaded from the Public options here, as they are in OnQueryOpen.
            AzureInteractiveClientId = ApplicationOptions.Instance.Public.AzureInteractiveClientId;
            AzureInteractiveRedirectUrl =
                ApplicationOptions.Instance.Public.AzureInteractiveRedirectUrl;
        }

        /// <summary>
        /// Triggered when a key is pressed in the query window
        /// </summary>
        /// <param name="queryWindow">Query window</param>
        /// <param name="text">Text in query window</param>
        private void QueryWindowOnKeyPress(QueryWindow queryWindow, string text)
        {
            // The typed text is not used; only the cursor position decides which marker is
            // removed.
            CheckMarkers(queryWindow);
        }

        /// <summary>
        /// Applies theme changing across all SQL Refactor dialogs
        /// </summary>
        /// <param name="theme">New theme</param>
        private void RefactorThemeChanged(Theme theme)
        {
            // Returning on an equal theme avoids reapplying the same theme to every dialog.
            if (m_theme == theme)
                return;
            m_theme = theme;

            // ApplyTheme stores the mapped name in ApplicationOptions and then reapplies theming
            // from those options.
            ApplyTheme(m_theme);
        }

        /// <summary>
        /// Sets selected text in Query window
        /// </summary>
        /// <param name="value">Selected text string</param>
        private void SetActiveCode(string value)
        {
            // Null or empty text is ignored, so an empty result never clears the window. Otherwise
            // the text replaces the selection when one exists, matching how GetActiveCode chose
            // its input, or else the whole text.
            if (ActiveQueryWindow == null || string.IsNullOrEmpty(value))
            {
                return;
            }
            if (!string.IsNullOrEmpty(ActiveQueryWindow.SelectedText))
            {
                ActiveQueryWindow.SelectedText = value;
            }
            else
            {
                ActiveQueryWindow.Text = value;
            }
        }

        /// <summary>
        /// Visibility is decided by comparing the item's text with GuiStrings labels, so the main
        /// menu texts and these copies must stay equal; an item whose text matches no label keeps
        /// its current visibility.
        /// </summary>
        private void SetObjectExplorerMenuItemsVisibility(object s, EventArgs e)
        {
            ServerObjectType type = ServerObjectType.Unknown;

            if (s == null || ObjectExplorer == null)
                return;
            Item mitem = s as Item;
            if (mitem == null)
                return;
            string menutext = mitem.Text;

            // In SSMS the type comes straight from SelectedNodeType. In other hosts it is read
            // from SelectedSQLNode, and a missing node or any exception hides the item.
            if (IDE == IDE.SSMS)
            {
                type = ObjectExplorer.SelectedNodeType;
            }
            else
            {
                try
                {
                    SQLNode node = ObjectExplorer.SelectedSQLNode;
                    if (node == null)
                    {
                        mitem.Visible = false;
                        return;
                    }
                    type = node.ObjType;
                }
                catch
                {
                    mitem.Visible = false;
                    return;
                }
            }
            if (string.Equals(menutext, GuiStrings.MIT_FORMAT_SQL_OBJECTS))
            {
                // Format SQL objects is shown only on a database node that SqlHelper does not
                // count as a system database.
                if (type == ServerObjectType.Database &&
                    !SqlHelper.IsSystemDatabase(ObjectExplorer.SelectedSQLNode.Database))
                {
                    mitem.Visible = true;
                }
                else

                {
                    mitem.Visible = false;
                }
            }
            else if ((string.Equals(mitem.Text, GuiStrings.MIT_SPLIT_TABLE) ||
                      string.Equals(mitem.Text, GuiStrings.MIT_ADD_SURROGATE_KEY) ||
                      string.Equals(mitem.Text, GuiStrings.MIT_REPLACE_ONE_TO_MANY)))
            {
                // Split table, add surrogate key and replace one-to-many are shown only on a table
                // node.
                mitem.Visible = type == ServerObjectType.Table;
            }
            else if (string.Equals(mitem.Text, GuiStrings.MIT_SAFE_RENAME))
            {
                // Safe Rename is shown for tables, indexes, views, check constraints, stored
                // procedures, user-defined functions and triggers, and only when the node is not a
                // system object.
                SQLNode node = ObjectExplorer.SelectedSQLNode;
                mitem.Visible =
                    (type == ServerObjectType.Table || type == ServerObjectType.Index ||
                     type == ServerObjectType.View || type == ServerObjectType.CheckConstraint ||
                     type == ServerObjectType.StoredProcedure || type == ServerObjectType.UserDefinedFunction ||
                     type == ServerObjectType.UserDefinedFunction || type == ServerObjectType.Trigger) && !node.IsSystemObject;
            }
            else if (string.Equals(mitem.Text, GuiStrings.MIT_CHANGE_PARAMETERS))
            {
                // Change parameters is shown only for stored procedures and user-defined
                // functions.
                mitem.Visible = type == ServerObjectType.StoredProcedure ||
                                type == ServerObjectType.UserDefinedFunction ||
                                type == ServerObjectType.UserDefinedFunction;
            }
        }

        /// <summary>
        /// Inits shortcuts for SQL Refactor dialogs
        /// </summary>
        private void SetShortcuts()
        {
            // Each shortcut is assigned only when its Check flag is on; a disabled shortcut is
            // left as it is, which is why MifOptions calls ClearShortcuts first. Some option names
            // differ from the item names: SmartRename sets Safe Rename, FormatFiles sets Format
            // SQL scripts, and FindUnused sets the unused variables item. The integrator also
            // receives this method as a delegate.
            PublicOptions opt = ApplicationOptions.Instance.Public;

            if (opt.ShortcutOptionsPublic.CheckAddKey)
            {
                m_miAddSurrogageKey.Shortcut = opt.ShortcutOptionsPublic.AddKey;
            }
            if (opt.ShortcutOptionsPublic.CheckChangeParameters)
            {
                m_miChangeParameters.Shortcut = opt.ShortcutOptionsPublic.ChangeParameters;
            }
            if (opt.ShortcutOptionsPublic.CheckEncapsulateView)
            {
                m_miEncapsulateCodeAsView.Shortcut = opt.ShortcutOptionsPublic.EncapsulateView;
            }
            if (opt.ShortcutOptionsPublic.CheckExpandWildcards)
            {
                m_miWildcardExpansion.Shortcut = opt.ShortcutOptionsPublic.ExpandWildcards;
            }
            if (opt.ShortcutOptionsPublic.CheckFindUnused)
            {
                m_miUnusedVariablesAndParameters.Shortcut = opt.ShortcutOptionsPublic.FindUnused;
            }
            if (opt.ShortcutOptionsPublic.CheckFormatFiles)
            {
                m_miFormatSqlScripts.Shortcut = opt.ShortcutOptionsPublic.FormatFiles;
            }
            if (opt.ShortcutOptionsPublic.CheckFormatObjects)
            {
                m_miFormatSqlObjects.Shortcut = opt.ShortcutOptionsPublic.FormatObjects;
            }
            if (opt.ShortcutOptionsPublic.CheckObfuscation)
            {
                m_miObfuscateSql.Shortcut = opt.ShortcutOptionsPublic.Obfuscate;
            }
            if (opt.ShortcutOptionsPublic.CheckQualifyName)
            {
                m_miQualifyObjectNames.Shortcut = opt.ShortcutOptionsPublic.QualifyName;
            }
            if (opt.ShortcutOptionsPublic.CheckReplaceRelationship)
            {
                m_miReplaceOneToManyRelationship.Shortcut = opt.ShortcutOptionsPublic.ReplaceRelationship;
            }
            if (opt.ShortcutOptionsPublic.CheckScalarInline)
            {
                m_miEncapsulateCodeAsScalarInlineFunction.Shortcut = opt.ShortcutOptionsPublic.ScalarInline;
            }
            if (opt.ShortcutOptionsPublic.CheckSmartRename)
            {
                m_miSafeRename.Shortcut = opt.ShortcutOptionsPublic.SmartRename;
            }
            if (opt.ShortcutOptionsPublic.CheckSplitTable)
            {
                m_miSplitTable.Shortcut = opt.ShortcutOptionsPublic.SplitTable;
            }
            if (opt.ShortcutOptionsPublic.CheckStoredProcedure)
            {
                m_miEncapsulateCodeAsStoredProcedure.Shortcut = opt.ShortcutOptionsPublic.StoredProcedure;
            }
            if (opt.ShortcutOptionsPublic.CheckTableInline)
            {
                m_miEncapsulateCodeAsTableInlineFunction.Shortcut = opt.ShortcutOptionsPublic.TableInline;
            }
            if (opt.ShortcutOptionsPublic.CheckFormatSql)
            {
                m_miFormatSql.Shortcut = opt.ShortcutOptionsPublic.FormatSql;
            }
        }

        /// <summary>
        /// Sets tab size when activating Format Sql dialog
        /// </summary>
        /// <param name="tabSize">Current tab size used in active query window</param>
        private void SetTabsSize(int tabSize)
        {
            // Reached only through the SetTabsSize delegate that MainWindowShow hands to
            // AddinIntegrator.
            ActiveQueryWindow.TabSize = tabSize;
        }

        /// <summary>
        /// Logs exception when unhandled exception occurs  
        /// </summary>
        /// <param name="sender">The object which triggered the exception</param>
        /// <param name="uex">Unhandled Exception</param>
        private void UnhandledException(object sender, UnhandledExceptionEventArgs uex)
        {
            Exception ex = (Exception)uex.ExceptionObject;
            RefactorLogger.Instance.Exception(ex);
        }

        /// <summary>
        /// Updates all Format SQL menus
        /// </summary>
        private void UpdateFormatSqlMenu()
        {
            // Both profile menus are emptied and refilled together, so the main menu and the query
            // context menu list the same entries.
            m_miFormatSqlByProfile.ClearDynamicMenu();
            m_qiFormatSql.ClearDynamicMenu();
            List<string> firstProfiles = new List<string>();
            List<string> secondProfiles = new List<string>();

            for (int i = 0; i < m_refactorIntegrator.Profiles.Count; i++)
            {
                // The four built-in profile names go in the first group and every other name in
                // the second. The active profile gets " (Active)" before sorting, so the suffix
                // takes part in the ordering. For example, profiles SelsaRen, Mine and Compact
                // with ActiveProfileIndex 2 give a first group of "Compact (Active)" and
                // "SelsaRen" and a second group of "Mine".
                if (m_refactorIntegrator.Profiles[i] == @"Compact" || m_refactorIntegrator.Profiles[i] == @"SelsaRen" || m_refactorIntegrator.Profiles[i] == @"Extended" || m_refactorIntegrator.Profiles[i] == @"MSDN SQL BOL")
                {
                    firstProfiles.Add(m_refactorIntegrator.Profiles[i] + (i == m_refactorIntegrator.ActiveProfileIndex ? " (Active)" : ""));
                }
                else
                {
                    secondProfiles.Add(m_refactorIntegrator.Profiles[i] + (i == m_refactorIntegrator.ActiveProfileIndex ? " (Active)" : ""));
                }
            }

            firstProfiles.Sort();
            secondProfiles.Sort();

            for (int i = 0; i < firstProfiles.Count; i++)
            {
                Item item = new Item(firstProfiles[i], null, null, @"", false, false);
                // A click routes to MifFormatSqlByProfile, which reads the profile name back from
                // the item's text; the query menu gets a copy of the same item.
                item.OnClick += MifFormatSqlByProfile;
                m_miFormatSqlByProfile.Items.Add(item);
                m_qiFormatSql.Items.Add(item.Copy());
            }

            // A separator always follows the first group, even when either group is empty.
            m_miFormatSqlByProfile.Items.Add(Item.SEPARATOR);
            m_qiFormatSql.Items.Add(Item.SEPARATOR);

            for (int i = 0; i < secondProfiles.Count; i++)
            {
                Item item = new Item(secondProfiles[i], null, null, @"", false, false);
                item.OnClick += MifFormatSqlByProfile;
                m_miFormatSqlByProfile.Items.Add(item);
                m_qiFormatSql.Items.Add(item.Copy());
            }

            // RefreshDynamicMenu comes after all the additions, so the rebuilt children are shown
            // together.
            m_miFormatSqlByProfile.RefreshDynamicMenu();
            m_qiFormatSql.RefreshDynamicMenu();
        }

        /// <summary>
        /// Updates languages for copy code as dialog
        /// </summary>
        private void UpdateLangaugesMenu()
        {
            m_miCopyCodeAs.ClearDynamicMenu();
            // The first eight entries of Languages count as predefined and the rest as custom;
            // GetRange throws ArgumentException when the list has fewer than eight entries. Each
            // group is sorted on its own, so languages A through H followed by Z and Y give eight
            // sorted items, a separator, then Y and Z.
            List<string> preDefinedLanguages = m_refactorIntegrator.Languages.GetRange(0, 8);
            preDefinedLanguages.Sort();
            List<string> customLanguages = m_refactorIntegrator.Languages.GetRange(8, m_refactorIntegrator.Languages.Count - 8);
            customLanguages.Sort();
            foreach (string i in preDefinedLanguages)
            {
                Item item = new Item(i, null, null, @"", false, false);
                item.OnClick += MifCopyCodeAs;
                m_miCopyCodeAs.Items.Add(item);

                // Only the item whose text equals DefaultLanguage gets the Copy Code As default
                // shortcut, and only when that shortcut is enabled in the options.
                if (ApplicationOptions.Instance.Public.DefaultLanguage == i && ApplicationOptions.Instance.Public.ShortcutOptionsPublic.CheckCopyCodeAsDefault)
                {
                    item.Shortcut = ApplicationOptions.Instance.Public.ShortcutOptionsPublic.CopyCodeAsDefault;
                }
            }

            m_miCopyCodeAs.Items.Add(Item.SEPARATOR);

            foreach (string i in customLanguages)
            {
                Item item = new Item(i, null, null, @"", false, false);
                item.OnClick += MifCopyCodeAs;
                m_miCopyCodeAs.Items.Add(item);
                if (ApplicationOptions.Instance.Public.DefaultLanguage == i && ApplicationOptions.Instance.Public.ShortcutOptionsPublic.CheckCopyCodeAsDefault)
                {
                    item.Shortcut = ApplicationOptions.Instance.Public.ShortcutOptionsPublic.CopyCodeAsDefault;
                }
            }
            // The customize entry always comes last, after a second separator; it reopens the
            // language list through MifCustomizeLanguages, which calls this method again.
            m_miCopyCodeAs.Items.Add(Item.SEPARATOR);
            m_miCopyCodeAs.Items.Add(m_miCustomizeLanguages);
            m_miCopyCodeAs.RefreshDynamicMenu();
        }

        #endregion
    }
}
