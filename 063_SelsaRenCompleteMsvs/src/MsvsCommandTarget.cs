/*
 * Connects an add-in to the Visual Studio automation model and routes startup, command status,
 * command execution, window focus and key press callbacks to an autocomplete provider and an
 * autoreplace provider. QueryStatus decides how each menu command looks and Exec runs it, often as
 * an on/off toggle; both match full names built by AddNamespaceToName. Error list and code
 * structure panes are attached to SQL windows by a method chosen from the host version string:
 * native splitter integrators kept in per-window dictionaries, WinForms controls in the 10.x
 * script editor, or WPF attachment through the provider on 11.x and 12.x. Most members use m_dte,
 * m_autocompleteProvider and m_options without null checks, so these must be set before the IDE
 * calls in.
 */
using System;
using System.Drawing;
using System.Resources;
using System.Reflection;
using EnvDTE;
using EnvDTE80;
using SelsaRen.Complete.Helpers;
using System.Globalization;
using System.Collections.Generic;
using System.Windows.Forms;
using Extensibility;
using System.Runtime.InteropServices;
using System.Threading;
using SelsaRen.Complete.Msvs.IdeIntegration;
using SelsaRen.Complete.Msvs.MenuItems;
using System.Diagnostics.CodeAnalysis;
using SelsaRen.Common.GrammarParser;
using Microsoft.Win32;
using SelsaRen.Common.UI.Forms;
using System.Reflection.Emit;
using System.ComponentModel;
using SelsaRen.Common.Formatting.SyntaxHighlighting;
using Microsoft.VisualStudio.CommandBars;
using Microsoft.VisualStudio.TextManager.Interop;
using SelsaRen.Common.Formatting.Autocomplete.Types;
using SelsaRen.Complete.AutoReplacement;
using SelsaRen.Complete.Types;
using SelsaRen.Complete.CodeStructure;
using SelsaRen.Complete.Controls.Options;
using SelsaRen.Complete.Forms;
using SelsaRen.Common.Misc;
using Microsoft.VisualBasic;
using SelsaRen.Common.UpdaterService;
using SelsaRen.Common.UpdaterService.UI;

namespace SelsaRen.Complete.Msvs
{
    /// <summary>
    /// Object that receives command from the Visual Studio IDE.
    /// </summary>
    public sealed partial class MsvsCommandTarget : IDTExtensibility2, IDTCommandTarget, IDisposable
    {
        #region Constants

        /// <summary>
        /// Prefix that AddNamespaceToName joins to short command names. QueryStatus and Exec
        /// compare incoming names against the joined form, so a command registered under any other
        /// prefix matches none of their branches.
        /// </summary>
        public const string MSVS_COMMAND_TARGET_NAMESPACE = "SelsaRen.Complete.Msvs.MsvsCommandTargetLoader";

        /// <summary>
        /// InternalIsSqlDocument looks for this text in Document.Language with an ordinal,
        /// case-sensitive Contains, so any language name that contains it counts as SQL.
        /// </summary>
        internal const string SQL_LANGUAGE = "SQL";
        /// <summary>
        /// Compared with the end of Document.FullName ignoring case, so a file named "Report.SQL"
        /// also counts as a SQL document.
        /// </summary>
        internal const string SQL_FILE_EXT = ".sql";
        internal const string DOCUMENT_KIND = "Document";

        /// <summary>
        /// Key used in AddToMainMenu to find an existing top-level popup on the active menu bar.
        /// When that lookup throws, a new popup is created instead.
        /// </summary>
        internal const string MAIN_MENU_ID = "SelsaRen";
        internal const string MENU_ID = "SelsaRen Complete";
        internal const string CONTEXT_MENU_ID = "Code Window";
        internal const string SQL_CONTEXT_MENU_ID = "Sql Editor Context Menu";
        internal const string SQL_RESULTS_CONTEXT_MENU_ID = "Query Results Pane";
        internal const string SQL_RESULTS_CONTEXT_MENU_ID2 = "Sql Editor Results Context Menu";
        internal const string SQL_RESULTS_CONTEXT_MENU_VS2012 = "SQL Results Grid Tab Context";

        /// <summary>
        /// Name and caption given to a newly created top-level popup. Later loads look the popup up
        /// by MAIN_MENU_ID, which holds the same text.
        /// </summary>
        private const string MAIN_MENU_NAME = "SelsaRen";
        private const string MENU_NAME = "SelsaRen Complete";
        /// <summary>
        /// Name of the system-wide mutex opened in OnStartupComplete and closed in Dispose. Because
        /// it is named, every process that opens it with this name shares the same kernel object.
        /// </summary>
        private const string MUTEX_NAME = "SelsaRenCompleteMsvsRemoteControl";

        /// <summary>
        /// IsSqlWindow compares this ordinally with the type name of window.Object, but only on
        /// hosts whose version begins with "11." or "12.".
        /// </summary>
        private const string WINDOW_OBJECT_TYPE_NAME = "TextWindow";

        /// <summary>
        /// Appended to the add-in ProgID, after a dot, to find the command that
        /// DeleteAllOldCommands deletes.
        /// </summary>
        private const string ASSIGN_AUTO_REPLACEMENT_CONTEXT = "AssignAutoReplacementContext";
        /// <summary>
        /// Display name passed to RegistryHelper.IsApplicationInstalled. It is checked only on 10.x
        /// hosts, before the connection menu item is added.
        /// </summary>
        private const string DATA_TOOLS_APPLICATION_NAME = "Microsoft SQL Server Data Tools";

        #endregion

        #region Delegates

        private delegate IVsTextLineMarker AddTextMarkerDelegate(SyntaxError error, IVsTextLines lines);

        #endregion

        /// <summary>
        /// Hidden control that GetMainThreadDispatcher creates once per process and shares across
        /// all instances. It stays null until the first call.
        /// </summary>
        private static System.Windows.Forms.Control s_mainThreadDispatcher;

        /// <summary>
        /// Every constructor overwrites this, so it holds the most recently constructed instance,
        /// not necessarily one that is loaded or ready.
        /// </summary>
        private static MsvsCommandTarget s_activeMsvsCommandTarget;

        /// <summary>
        /// Stays false until OnStartupComplete runs and is exposed through IsReady.
        /// </summary>
        private bool m_isReady;
        private Mutex m_isReadyMutex;

        private AddIn m_addInInst;
        private DTE2 m_dte;
        private CommandBarPopup m_addInMainMenu;
        private CommandBarPopup m_addInMenu;
        /// <summary>
        /// Keyed by script window. Holds the native integrators for error lists added on the
        /// splitter path, which covers every host outside 10.x–12.x. On 8.x hosts QueryStatus shows
        /// the error list command as latched when the active window has an entry here.
        /// </summary>
        private readonly Dictionary<Window, NativeControlIntegrator> m_nativeErrorListIntegrators = new Dictionary<Window, NativeControlIntegrator>();
        /// <summary>
        /// Same arrangement for code structure views. If the window already has an entry,
        /// AddCodeStructureToActiveScriptWindow2005 removes the view instead of adding one.
        /// </summary>
        private readonly Dictionary<Window, NativeControlIntegrator> m_nativeCodeStructureViewIntegrators = new Dictionary<Window, NativeControlIntegrator>();
        /// <summary>
        /// Order matters. AddToMainMenu pairs the n-th entry with the n-th control of the submenu
        /// when it sets group separators, and FindMenuItem returns the first entry whose ShortName
        /// matches.
        /// </summary>
        private readonly List<AddInMenuItemBase> m_menus = new List<AddInMenuItemBase>();
        private WindowEvents m_windowsEvents;
        private TextDocumentKeyPressEvents m_textDocumentKeyPressEvents;
        private AutocompleteProvider m_autocompleteProvider;
        private AutoreplaceProvider m_autoReplaceProvider;

        private CommandBarPopup m_commandBarPopupSelsaRenCompleteObjectLevel;

        /// <summary>
        /// Set to true only when AddToMainMenu adds the change-connection menu item.
        /// </summary>
        private bool m_enableManualConnection;

        /// <summary>
        /// AddToMainMenu and UpdateShortcuts read shortcut flags and texts from this without a null
        /// check, so it must be assigned before either runs.
        /// </summary>
        private CompleteOptions m_options;

        /// <summary>
        /// Initializes a new instance of the <see cref="MsvsCommandTarget"/> class.
        /// </summary>
        public MsvsCommandTarget()
        {
            // Every construction replaces the static, so a second instance takes the first one's
            // place as ActiveMsvsCommandTarget.
            s_activeMsvsCommandTarget = this;
        }

        #region Properties

        /// <summary>
        /// Gets the active MsvsCommandTarget.
        /// </summary>
        public static MsvsCommandTarget ActiveMsvsCommandTarget
        {
            get { return s_activeMsvsCommandTarget; }
        }

        /// <summary>
        /// Gets the value indicating that the object is ready.
        /// </summary>
        public bool IsReady
        {
            get
            {
                return m_isReady;
            }
        }

        /// <summary>
        /// Always returns false, so QueryStatus never takes its early branch that leaves the listed
        /// commands supported but disabled.
        /// </summary>
        internal static bool AutocompleteExpired
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Each version property passes m_dte, cast to DTE, to the matching static check. If m_dte
        /// is null or the cast fails, the check throws NullReferenceException when it reads
        /// dte.Version.
        /// </summary>
        internal bool IsMsvs2005
        {
            get { return CheckIsMsvs2005(m_dte as DTE); }
        }

        internal bool IsMsvs2008
        {
            get { return CheckIsMsvs2008(m_dte as DTE); }
        }

        internal bool IsMsvs2010
        {
            get { return CheckIsMsvs2010(m_dte as DTE); }
        }

        internal bool IsMsvs2012
        {
            get { return CheckIsMsvs2012(m_dte as DTE); }
        }

        internal bool IsMsvs2013
        {
            get { return CheckIsMsvs2013(m_dte as DTE); }
        }

        #endregion

        /// <summary>
        /// Uses the invariant culture, so the joined name is the same under every UI locale.
        /// </summary>
        public static string AddNamespaceToName(string name)
        {
            // For example, "RefreshCache" becomes
            // "SelsaRen.Complete.Msvs.MsvsCommandTargetLoader.RefreshCache". QueryStatus and Exec
            // compare full command names built this way.
            return String.Format(CultureInfo.InvariantCulture, "{0}.{1}", MSVS_COMMAND_TARGET_NAMESPACE, name);
        }

        /// <summary>
        /// Returns the DTE object associated with this add-in.
        /// </summary>
        /// <returns>The DTE object.</returns>
        [CLSCompliant(false)]
        public DTE2 GetDteObject()
        {
            return m_dte;
        }

        /// <summary>
        /// Returns the AddIn object associated with this add-in.
        /// </summary>
        /// <returns>The AddIn object.</returns>
        [CLSCompliant(false)]
        public AddIn GetAddInObject()
        {
            return m_addInInst;
        }

        /// <summary>
        /// Runs on focus changes. Exec also calls it directly with lostFocus null after it enables
        /// autocomplete, syntax checking or autoreplace, so only the focused window is processed.
        /// Provider exceptions are logged, not rethrown.
        /// </summary>
        [CLSCompliant(false)]
        public void WindowActivated(Window gotFocus, Window lostFocus)
        {
            try
            {
                m_autocompleteProvider.SetActivePoint();

                // The tab of the window losing focus is deactivated before the new one is
                // activated. Non-SQL windows are never passed to the provider on either side.
                if (lostFocus != null && IsSqlWindow(lostFocus))
                    m_autocompleteProvider.DeactivateTab(lostFocus.Document);

                if (gotFocus != null)
                {
                    if (IsSqlWindow(gotFocus))
                    {
                        // ActiveDocument must be set first. AddCodeStructureToActiveScriptWindow
                        // and AddErrorListToActiveScriptWindow2005 later bind panes to the
                        // provider's ActiveDocument, and the code structure state is updated
                        // before the tab is activated.
                        m_autocompleteProvider.ActiveDocument = gotFocus.Document;

                        ProcessWindowChangedForCodeStructureView(gotFocus.Document);

                        m_autocompleteProvider.ActivateTab(gotFocus.Document);
                        m_autocompleteProvider.SetActivePoint();
                    }

                    // Runs for any focused window, SQL or not, using the point the provider
                    // reports after the steps above.
                    m_autocompleteProvider.SetParentPoint(new IntPtr(m_autocompleteProvider.GetCurrentPoint()));
                }
            }
            catch (Exception exception)
            {
                LogHelper.LogException("Error in MsvsCommandTarget::WindowActivated", exception);
            }
        }

        [CLSCompliant(false)]
        public void AfterKeyPressEventHandler(string keyPress, TextSelection selection, bool inStatementCompletion)
        {
            try
            {
                // selection.Parent is the TextDocument and its Parent is the Document, which both
                // providers receive. Autocomplete runs first; if it throws, the shared catch logs
                // the exception and autoreplace never sees that key.
                if ((selection.Parent != null) && (selection.Parent.Parent != null))
                    m_autocompleteProvider.ProcessKeyPress(selection.Parent.Parent);

                // Only the autoreplace provider receives the text of the pressed key. The null
                // guard repeats the one above.
                if ((selection.Parent != null) && (selection.Parent.Parent != null))
                m_autoReplaceProvider.ProcessPress(selection.Parent.Parent, keyPress);

            }
            catch (Exception exception)
            {
                LogHelper.LogException("Error in MsvsCommandTarget::AfterKeyPressEventHandler", exception);
            }
        }

        #region IDTExtensibility2 Members

        /// <summary>
        /// Method required to implement the IDTExtensibility2 interface. 
        /// Receives the array of AddIn objects that have been loaded since the last time that 
        /// an AddIn has been loaded or unloaded. This event is only fired if the AddIn has specified 
        /// that it needs to be reevaluated as new AddIns are loaded.
        /// </summary>
        /// <param name="custom">The array of AddIn objects that have changed since the last time that AddIns changed.</param>
        public void OnAddInsUpdate(ref Array custom)
        {
        }

        /// <summary>
        /// Method required to implement the IDTExtensibility2 interface. 
        /// Receives notification that the host application is being unloaded.
        /// </summary>
        /// <param name="custom">Array of parameters that are host application specific.</param>
        public void OnBeginShutdown(ref Array custom)
        {
        }

        /// <summary>
        /// Method required to implement the IDTExtensibility2 interface. 
        /// Receives notification when the host application has completed loading.
        /// </summary>
        /// <param name="custom">Array of parameters that are host application specific.</param>
        public void OnStartupComplete(ref Array custom)
        {
            try
            {
                // Readiness is set before the mutex is created, so IsReady becomes true even if
                // the Mutex constructor throws.
                m_isReady = true;

                // Reports whether the call below created the mutex. With initiallyOwned set to
                // true, the calling thread owns the mutex only in that case.
                bool creatingNewInstance;

                // If the named mutex already exist then we are communicating with another Visual Studio instance, otherwise we are 
                // starting up.          
                m_isReadyMutex = new Mutex(true, MUTEX_NAME, out creatingNewInstance);
            }
            catch (Exception exception)
            {
                LogHelper.LogException("Error in MsvsCommandTarget::OnStartupComplete", exception);
            }
        }

        #endregion

        #region IDTCommandTarget Members

        /// <summary>
        /// Method required to implement the IDTCommandTarget interface. Receives notification 
        /// that the current command (that is, menu item, button, etc...) status information is 
        /// required.
        /// </summary>
        /// <param name="cmdName">The command's full name.</param>
        /// <param name="neededText">The text that is required to be returned.</param>
        /// <param name="statusOption">The status-related values that need to be returned.</param>
        /// <param name="commandText">The text that is required to be returned.</param>
        [CLSCompliant(false)]
        public void QueryStatus(string cmdName, vsCommandStatusTextWanted neededText, ref vsCommandStatus statusOption, ref object commandText)
        {
            try
            {
                // Only these nine commands get a computed status. Every other name, such as
                // RefreshCache or AutocompleteAbout, falls to the final else and is reported as
                // supported and enabled.
                if (cmdName == AddNamespaceToName("StartStopAutocomplete")
                    || cmdName == AddNamespaceToName("SyntaxHighlighterErrorList")
                    || cmdName == AddNamespaceToName("AutocompleteOptions")
                    || cmdName == AddNamespaceToName("SyntaxHighlighterChangeConnection")
                    || cmdName == AddNamespaceToName("StartStopAutoreplace")
                    || cmdName == AddNamespaceToName("InsertSnippetMenu")
                    || cmdName == AddNamespaceToName("CreateSnippetMenu")
                    || cmdName == AddNamespaceToName("CodeStructureView")
                    || cmdName == AddNamespaceToName("StartStopSyntaxCheck"))
                {
                    if (AutocompleteExpired)
                    {
                        statusOption = vsCommandStatus.vsCommandStatusSupported;
                        return;
                    }

                    // Default for the listed commands. The branches below either add Latched to it
                    // or replace it outright, and only one of them can match because each compares
                    // against a different name.
                    statusOption = vsCommandStatus.vsCommandStatusSupported | vsCommandStatus.vsCommandStatusEnabled;

                    if (cmdName == AddNamespaceToName("StartStopAutocomplete"))
                    {
                        // The tooltip is written to the AutocompleteOptions menu item, not to this
                        // command's own item. When that item is missing from m_menus, only the
                        // status and text change.
                        AddInMenuItemBase menuItem = FindMenuItem("AutocompleteOptions");

                        // While autocomplete is on, the command shows as latched with the
                        // "Disabled" resource text; otherwise it uses the "Enabled" text and is
                        // not latched.
                        if (m_autocompleteProvider != null && m_autocompleteProvider.IsAutocompleteActivated())
                        {
                            statusOption |= vsCommandStatus.vsCommandStatusLatched;
                            commandText = ResourcesHelper.AutocompleteDisabledMenu;

                            if (menuItem != null)
                                menuItem.ToolTip = ResourcesHelper.AutocompleteDisabledTooltip;
                        }
                        else
                        {
                            commandText = ResourcesHelper.AutocompleteEnabledMenu;

                            if (menuItem != null)
                                menuItem.ToolTip = ResourcesHelper.AutocompleteEnabledTooltip;
                        }
                    }
                    else
                        if (cmdName == AddNamespaceToName("SyntaxHighlighterChangeConnection"))
                        {
                            // Replaces the enabled default, so the item stays greyed out outside
                            // SQL windows. It becomes enabled only when the active window is a SQL
                            // window.
                            statusOption = vsCommandStatus.vsCommandStatusSupported;
                            commandText = ResourcesHelper.ConnectToServerMenu;

                            if (MsvsCommandTarget.IsSqlWindow(m_dte.ActiveWindow))
                            {
                                statusOption |= vsCommandStatus.vsCommandStatusEnabled;

                                // A DocumentKey for the active document selects that document's
                                // settings. Non-null, non-empty settings switch the text from
                                // "connect" to "change connection".
                                ConnectionSettings connectionSettings = m_autocompleteProvider.GetConnectionSettings(new DocumentKey(this.m_dte.ActiveDocument));

                                if (connectionSettings != null && !connectionSettings.IsEmpty)
                                    commandText = ResourcesHelper.ChangeConnectionMenu;
                            }
                        }

                    #region Autoreplace

                    if (cmdName == AddNamespaceToName("StartStopAutoreplace"))
                    {
                        // The tooltip goes to the item whose ShortName is "AutoReplacements". The
                        // latch and text follow the same pattern as the autocomplete toggle.
                        AddInMenuItemBase menuItem = FindMenuItem("AutoReplacements");

                        if (m_autoReplaceProvider != null && m_autoReplaceProvider.IsAutoreplacementActivated())
                        {
                            statusOption |= vsCommandStatus.vsCommandStatusLatched;
                            commandText = ResourcesHelper.AutoreplacementDisabledMenu;

                            if (menuItem != null)
                                menuItem.ToolTip = ResourcesHelper.AutoreplacementDisabledTooltip;
                        }
                        else
                        {
                            commandText = ResourcesHelper.AutoreplacementEnabledMenu;

                            if (menuItem != null)
                                menuItem.ToolTip = ResourcesHelper.AutoreplacementEnabledTooltip;
                        }
                    }

                    #endregion

                    if (cmdName == AddNamespaceToName("StartStopSyntaxCheck"))
                    {
                        // The command is latched while the syntax highlighter is active; the
                        // Disabled and Enabled texts are chosen in the same way as for the other
                        // toggles.
                        if (m_autocompleteProvider != null && m_autocompleteProvider.IsSyntaxHighlighterActivated)
                        {
                            statusOption |= vsCommandStatus.vsCommandStatusLatched;
                            commandText = ResourcesHelper.SyntaxCheckDisabledMenu;
                        }
                        else
                        {
                            commandText = ResourcesHelper.SyntaxCheckEnabledMenu;
                        }

                    }

                    if (cmdName == AddNamespaceToName("InsertSnippetMenu"))
                    {
                        // Outside a SQL window the item is hidden. Inside one it is enabled only
                        // while autocomplete runs; for example, a SQL window with autocomplete off
                        // gets Supported alone and the item shows greyed out.
                        if (IsSqlWindow(m_dte.ActiveWindow))
                        {
                            if (m_autocompleteProvider != null && m_autocompleteProvider.IsAutocompleteActivated())
                                statusOption = vsCommandStatus.vsCommandStatusEnabled | vsCommandStatus.vsCommandStatusSupported;
                            else
                                statusOption = vsCommandStatus.vsCommandStatusSupported;
                        }
                        else
                            statusOption = vsCommandStatus.vsCommandStatusInvisible;
                    }


                    if (cmdName == AddNamespaceToName("CreateSnippetMenu"))
                    {
                        // Uses the same visibility and enabling rules as InsertSnippetMenu.
                        if (IsSqlWindow(m_dte.ActiveWindow))
                        {
                           if (m_autocompleteProvider != null && m_autocompleteProvider.IsAutocompleteActivated())
                                statusOption = vsCommandStatus.vsCommandStatusEnabled | vsCommandStatus.vsCommandStatusSupported;
                            else
                                statusOption = vsCommandStatus.vsCommandStatusSupported;
                        }
                        else
                            statusOption = vsCommandStatus.vsCommandStatusInvisible;
                    }


                    if (cmdName == AddNamespaceToName("SyntaxHighlighterErrorList"))
                    {
                        // On 8.x hosts the latch depends on the native integrator dictionary, and
                        // is checked only when the active window still resolves to a splitter
                        // container.
                        if (IsMsvs2005)
                        {
                            Window activeWindow = m_dte.ActiveWindow;
                            IntPtr splitterRootContainerHandle = GetSplitterRootContainerHandleForScriptWindow(activeWindow);
                            if (splitterRootContainerHandle != IntPtr.Zero)
                            {
                                if (m_nativeErrorListIntegrators.ContainsKey(activeWindow))
                                    statusOption |= vsCommandStatus.vsCommandStatusLatched;
                            }
                        }
                        else
                        {
                            Window activeWindow = m_dte.ActiveWindow;

                            // Hosts other than 11.x and 12.x with a real window handle look for an
                            // ErrorList inside the WinForms editor. 11.x and 12.x hosts, or a
                            // window whose handle is zero, ask the provider instead.
                            if (activeWindow.HWnd != IntPtr.Zero && !IsMsvs2012 && !IsMsvs2013)
                            {
                                Control editorForScriptWindow = GetEditorForScriptWindow(activeWindow);
                                if (editorForScriptWindow != null)
                                {
                                    if (ControlsIntegrator.ScriptEditorContainsControl<ErrorList>(editorForScriptWindow))
                                        statusOption |= vsCommandStatus.vsCommandStatusLatched;
                                }
                            }
                            else
                            {
                                if (m_autocompleteProvider != null && m_autocompleteProvider.IsErrorListAttachedToActiveWindow())
                                    statusOption |= vsCommandStatus.vsCommandStatusLatched;
                            }
                        }
                    }

                    if (cmdName == AddNamespaceToName("CodeStructureView"))
                    {
                        // The command is latched whenever the provider holds a view for the active
                        // window's document. Unlike the snippet commands, it stays enabled
                        // whatever the window type.
                        if (m_autocompleteProvider != null && m_autocompleteProvider.GetCodeStructureView(this.m_dte.ActiveWindow.Document) != null)
                            statusOption = vsCommandStatus.vsCommandStatusSupported | vsCommandStatus.vsCommandStatusEnabled | vsCommandStatus.vsCommandStatusLatched;
                        else
                            statusOption = vsCommandStatus.vsCommandStatusSupported | vsCommandStatus.vsCommandStatusEnabled;
                    }
                }
                else
                    statusOption = vsCommandStatus.vsCommandStatusSupported | vsCommandStatus.vsCommandStatusEnabled;
            }
            catch (Exception exception)
            {
                LogHelper.LogException("Error in MsvsCommandTarget::QueryStatus", exception);
            }
        }

        /// <summary>
        /// Method required to implement the IDTCommandTarget interface. Receives notification 
        /// that the current command (that is, menu item, button, etc...) has been invoked.
        /// </summary>
        /// <param name="commandName">The fully qualified command name.</param>
        /// <param name="executeOption">Describes how the command was invoked.</param>
        /// <param name="varIn">Bound variables passed into the command from the caller.</param>
        /// <param name="varOut">Bound variables passed back to the caller from the command.</param>
        /// <param name="handled">Informs the caller if the command was handled or not.</param>
        [CLSCompliant(false)]
        public void Exec(string commandName, vsCommandExecOption executeOption, ref object varIn, ref object varOut, ref bool handled)
        {
            try
            {
                // Commands are matched by full name in one else-if chain, and only the first match
                // runs. Names that appear nowhere in the chain leave handled as it was passed in.
                if (commandName == AddNamespaceToName("StartStopAutocomplete"))
                {
                    // Deactivation passes false and null. Activation is followed by
                    // WindowActivated with no lost window, so the current SQL window gets its tab
                    // and active document without waiting for a focus change.
                    if (m_autocompleteProvider.IsAutocompleteActivated())
                        m_autocompleteProvider.DeactivateAutocomplete(false, null);
                    else
                    {
                        m_autocompleteProvider.ActivateAutocomplete();
                        WindowActivated(m_dte.ActiveWindow, null);
                    }

                    handled = true;
                }
                else

                    if (commandName == AddNamespaceToName("RefreshCache"))
                    {
                        ProcessRefreshCache();
                        handled = true;
                    }
                    else
                        if (commandName == AddNamespaceToName("StartStopSyntaxCheck"))
                        {
                            // Turning syntax checking off stops the highlighter and the change
                            // trackers. The grammar is unloaded only if autocomplete is also off,
                            // so a running autocomplete keeps the loaded grammar.
                            if (m_autocompleteProvider.IsSyntaxHighlighterActivated)
                            {
                                m_autocompleteProvider.DeactivateSyntaxHighlighter();
                                m_autocompleteProvider.DeactivateChangesTrackers();
                                if (m_autocompleteProvider.IsAutocompleteActivated() == false)
                                    m_autocompleteProvider.Autocomplete.UnloadGrammar();
                            }
                            else
                            {
                                // Turning it on registers the current window with the provider
                                // first, so the highlighter and trackers start with the active
                                // document already set.
                                WindowActivated(m_dte.ActiveWindow, null);
                                m_autocompleteProvider.ActivateSyntaxHighlighter();
                                m_autocompleteProvider.ActivateChangesTrackers();
                            }

                            handled = true;
                        }
                        else
                            if (commandName == AddNamespaceToName("AutocompleteOptions"))
                            {
                                // Before it is shown, the form receives every server's databases.
                                // The using block disposes the form before UpdateShortcuts rebinds
                                // keys from m_options.
                                using (OptionsForm optionsForm = new OptionsForm(m_autocompleteProvider.Autocomplete))
                                {
                                    foreach (ServerInfo serverInfo in m_autocompleteProvider.Autocomplete.GetAllDatabases())
                                        optionsForm.AddDatabases(serverInfo.ServerName, serverInfo.Databases, false);

                                    optionsForm.ShowOptions(m_autocompleteProvider.Autocomplete, m_autocompleteProvider, m_autocompleteProvider.SyntaxHighlighterTabs);
                                }

                                UpdateShortcuts();
                                handled = true;
                            }
                            else

                            if (commandName == AddNamespaceToName("SyntaxHighlighterErrorList"))
                            {
                                // The error list can be toggled only while syntax checking is on;
                                // otherwise the user is told that checking is disabled.
                                if (m_autocompleteProvider.IsSyntaxHighlighterActivated)
                                {
                                    AddErrorListToActiveScriptWindow();
                                }
                                else
                                {
                                    Messages.ShowMessage(ResourcesHelper.SyntaxCheckIsDisabled, string.Empty);
                                }

                                handled = true;
                            }
                            else
                                if (commandName == AddNamespaceToName("CodeStructureView"))
                                {
                                    // If the active window fails the version-specific SQL check, a
                                    // message is shown and the method returns before any view
                                    // lookup.
                                    if (CheckIfSQLWindowIsActive() == false)
                                    {
                                        Messages.ShowMessage(ResourcesHelper.NoScriptWindowMessage, string.Empty);
                                        handled = true;
                                        return;
                                    }

                                    CodeStructureView codeStructureView = m_autocompleteProvider.GetCodeStructureView(m_dte.ActiveWindow.Document);

                                    // Works as a toggle. An existing view for the active document
                                    // is deactivated, detached and its tab data freed; if there is
                                    // no view, a new one is created.
                                    if (codeStructureView != null)
                                    {
                                        codeStructureView.Deactivate();

                                        // Only MSVS2012 and MSVS2013 take the WPF removal path here. Other
                                        // versions go through RemoveCodeStructureFromScriptWindow.
                                        if (CheckIsMsvs2012(m_dte as DTE) || CheckIsMsvs2013(m_dte as DTE))
                                            RemoveCodeStructureFromScriptWindowWpf(codeStructureView);
                                        else
                                            RemoveCodeStructureFromScriptWindow(codeStructureView);

                                        m_autocompleteProvider.FreeCodeStructureTab(m_dte.ActiveWindow.Document);
                                    }
                                    else
                                    {
                                        // 10.x, 11.x and 12.x hosts use the 2010 method; every
                                        // other version, 9.x included, uses the splitter method. A
                                        // null result skips activation; it comes from a failed
                                        // attach, or from the splitter method removing a view that
                                        // was already present.
                                        codeStructureView = (IsMsvs2010 || IsMsvs2012 || IsMsvs2013) ?
                                            AddCodeStructureToActiveScriptWindow2010() : AddCodeStructureToActiveScriptWindow2005();

                                        if (codeStructureView != null)
                                        {
                                            // The view is bound to the provider's active document
                                            // before ActivateCodeStructureTree runs. That method
                                            // finds the view by document, so the binding must come
                                            // first.
                                            m_autocompleteProvider.ActivateCodeStructureViewer();
                                            AddCodeStructureToActiveScriptWindow(codeStructureView); 

                                            ActivateCodeStructureTree();
                                        }
                                    }

                                    handled = true;
                                }
                                else
                                    if (commandName == AddNamespaceToName("SyntaxHighlighterChangeConnection"))
                                    {
                                        // The dialog opens only for a SQL window that already has
                                        // connection settings; a document with no settings opens
                                        // nothing.
                                        if (IsSqlWindow(m_dte.ActiveWindow))
                                        {
                                            DocumentKey docKey = new DocumentKey(m_dte.ActiveDocument);
                                            ConnectionSettings connectionSettings = m_autocompleteProvider.GetConnectionSettings(docKey);

                                            if (connectionSettings != null)
                                            {
                                                ConnectToDatabaseForm connectionForm = new ConnectToDatabaseForm(connectionSettings);


                                                // The dialog receives the settings object, and the
                                                // connection string is read back from that same
                                                // object after OK. On OK the string becomes the
                                                // active connection, is applied to this document,
                                                // and the initial connection strings are dropped;
                                                // Cancel changes nothing.
                                                if (connectionForm.ShowDialog() == DialogResult.OK)
                                                {
                                                    var connectionString = connectionSettings.ConnectionString;
                                                    LogHelper.LogInformation("Connection dialog closed.");
                                                    m_autocompleteProvider.ActiveConnectionString = connectionString;
                                                    m_autocompleteProvider.ChangeConnection(docKey, connectionString);
                                                    m_autocompleteProvider.RemoveInitialConnectionStrings();
                                                }
                                            }
                                        }

                                        handled = true;
                                    }
                                    else
                                        if (commandName == AddNamespaceToName("AutocompleteAbout"))
                                        {
                                            AddinWrapper.About(null);


                                            handled = true;
                                        }
                                        else
                                            if (commandName == AddNamespaceToName("InsertSnippetMenu"))
                                            {
                                                // The snippet hint list appears only while
                                                // autocomplete runs, but the command is marked
                                                // handled either way.
                                                if(m_autocompleteProvider.IsAutocompleteActivated())
                                                    m_autocompleteProvider.ShowHintListForSnippets();

                                                handled = true;
                                            }
                                            else
                                                if (commandName == AddNamespaceToName("CreateSnippetMenu"))
                                                {
                                                    using (Snippets co = new Snippets())
                                                    {
                                                        var document = m_dte.ActiveDocument;
                                                        var textDocument = document.Object("TextDocument") as TextDocument;
                                                        var sqlText = textDocument.Selection.Text;
                                                        // The selected text is used; when nothing is
                                                        // selected, the whole document from its start point
                                                        // to its end point is taken instead.
                                                        if (string.IsNullOrEmpty(sqlText))
                                                        {
                                                            var editPoint = textDocument.StartPoint.CreateEditPoint();
                                                            sqlText = editPoint.GetText(textDocument.EndPoint);
                                                        }

                                                        // The limit tests the document's last line, not the
                                                        // size of the selection. A 12,000-line document is
                                                        // refused even with a three-line selection, while a
                                                        // 9,999-line document passes.
                                                        if (textDocument.EndPoint.Line < 10000)
                                                        {
                                                            // Autocomplete is stopped while the snippet is
                                                            // added. It is restarted afterwards only if it was
                                                            // running, and WindowActivated then registers the
                                                            // active window again.
                                                            var isAutocompleteActivated = m_autocompleteProvider.IsAutocompleteActivated();
                                                            m_autocompleteProvider.DeactivateAutocomplete(true, null);

                                                            co.AddSnippet(m_autocompleteProvider.Autocomplete, sqlText);

                                                            if (isAutocompleteActivated)
                                                            {
                                                                m_autocompleteProvider.ActivateAutocomplete();
                                                                WindowActivated(m_dte.ActiveWindow, null);
                                                            }
                                                        }
                                                        else
                                                            Messages.ShowWarning("The query exceeded a 10,000 line limit. Please decrease your selection or manually copy/paste the selected text into the new snippet", "SelsaRen Complete", MessageBoxButtons.OK);
                                                    }

                                                    handled = true;
                                                }

                                                else
                                                    if (commandName == AddNamespaceToName("AutocompleteHelp"))
                                                    {
                                                        AddinWrapper.Help();
                                                        handled = true;
                                                    }
                                                    else
                                                        if (commandName == AddNamespaceToName("SupportForum"))
                                                        {
                                                            AddinWrapper.SupportCenter();
                                                            handled = true;
                                                        }
                                                        else
                                                            if (commandName == AddNamespaceToName("Activate"))
                                                            {
                                                                // No form is shown for this command.
                                                                handled = true;
                                                            }
                                                            else
                                                                if (commandName == AddNamespaceToName("CheckForUpdates"))
                                                                {
                                                                    // Update-check errors are logged and shown to the
                                                                    // user here; the outer catch would only log them.
                                                                    try
                                                                    {
                                                                        AddinWrapper.CheckForUpdates(null, false);
                                                                    }
                                                                    catch (Exception ex)
                                                                    {
                                                                        LogHelper.LogException(ex);
                                                                        Messages.ShowException(ex);
                                                                    }
                                                                }
                                                                else
                                                                    if (commandName == AddNamespaceToName("AutoReplacements"))
                                                                    {
                                                                        // Opens the replacements form modally; nothing is
                                                                        // toggled.
                                                                        AutoReplaceForm areplForm = new AutoReplaceForm();
                                                                        areplForm.ShowDialog();

                                                                        handled = true;
                                                                    }
                                                                    else
                                                                        if (commandName == AddNamespaceToName("StartStopAutoreplace"))
                                                                        {
                                                                            // Same toggle shape as StartStopAutocomplete, using
                                                                            // the autoreplace provider's methods.
                                                                            if (m_autoReplaceProvider.IsAutoreplacementActivated())
                                                                                m_autoReplaceProvider.DeactivateAutocomplete(false);
                                                                            else
                                                                            {
                                                                                m_autoReplaceProvider.ActivateAutocomplete();

                                                                                WindowActivated(m_dte.ActiveWindow, null);
                                                                            }

                                                                            handled = true;
                                                                        }

            }
            catch (Exception exception)
            {
                // An exception from any branch is logged and swallowed. handled keeps whatever
                // value it had when the exception occurred.
                LogHelper.LogException("Error in Exec", exception);
            }
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Closes this instance's handle to the named mutex and disposes the autocomplete provider.
        /// Null fields are skipped, so calling it before startup has finished only touches what
        /// exists.
        /// </summary>
        public void Dispose()
        {
            if (m_isReadyMutex != null)
                m_isReadyMutex.Close();

            if (m_autocompleteProvider != null)
            {
                m_autocompleteProvider.Dispose();
            }

            GC.SuppressFinalize(this);
        }

        #endregion

        #region Static methods

        internal static bool IsSqlDocument(Document document)
        {
            // Null documents and any exception from the COM property reads both give false;
            // exceptions are logged first.
            if (document != null)
            {
                try
                {
                    return InternalIsSqlDocument(document);
                }
                catch (Exception exception)
                {
                    LogHelper.LogException("Error in MsvsCommandTarget::IsSqlDocument", exception);
                }
            }

            return false;
        }

        internal static bool CheckIsMsvs2005(DTE dte)
        {
            // Each check tests the major version prefix of DTE.Version: "8." 2005, "9." 2008,
            // "10." 2010, "11." 2012, "12." 2013. The trailing dot keeps matches exact; a version
            // such as "14.0" matches none of the five, so every IsMsvs property is false.
            return dte.Version.StartsWith("8.", StringComparison.OrdinalIgnoreCase);
        }

        internal static bool CheckIsMsvs2008(DTE dte)
        {
            return dte.Version.StartsWith("9.", StringComparison.OrdinalIgnoreCase);
        }

        internal static bool CheckIsMsvs2010(DTE dte)
        {
            return dte.Version.StartsWith("10.", StringComparison.OrdinalIgnoreCase);
        }

        internal static bool CheckIsMsvs2012(DTE dte)
        {
            return dte.Version.StartsWith("11.", StringComparison.OrdinalIgnoreCase);
        }

        internal static bool CheckIsMsvs2013(DTE dte)
        {
            return dte.Version.StartsWith("12.", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// A window qualifies when it has a document and a DTE and InternalIsSqlDocument accepts
        /// the document. On 11.x and 12.x hosts, window.Object must also be a COM object whose type
        /// name is exactly "TextWindow", so a SQL document in any other kind of window gives false.
        /// Exceptions are logged and give false.
        /// </summary>
        internal static bool IsSqlWindow(Window window)
        {
            if (window != null && window.Document != null && window.DTE != null)
            {
                try
                {
                    if (!InternalIsSqlDocument(window.Document))
                    {
                        return false;
                    }

                    if (!CheckIsMsvs2012(window.DTE) && !CheckIsMsvs2013(window.DTE))
                        return true;

                    object windowObject = window.Object;
                    return windowObject != null && Marshal.IsComObject(windowObject) && Information.TypeName(windowObject).Equals(WINDOW_OBJECT_TYPE_NAME, StringComparison.Ordinal);
                }
                catch (Exception exception)
                {
                    LogHelper.LogException("Error in MsvsCommandTarget::IsSqlWindow", exception);
                }
            }

            return false;
        }

        /// <summary>
        /// True when Language contains "SQL" (case-sensitive) or FullName ends with ".sql" (any
        /// case). Either test alone is enough, so "Notes.SQL" counts even with a non-SQL language.
        /// </summary>
        private static bool InternalIsSqlDocument(Document document)
        {
            return (document.Language != null && document.Language.Contains(SQL_LANGUAGE)) ||
                (document.FullName != null && document.FullName.EndsWith(SQL_FILE_EXT, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Created on the first call and reused afterwards. Reading Handle creates the window
        /// handle on the calling thread, and SetParent places it under the IDE main window. The
        /// control is disabled and hidden so it never takes input.
        /// </summary>
        private static Control GetMainThreadDispatcher(DTE dte)
        {
            if (s_mainThreadDispatcher == null)
            {
                s_mainThreadDispatcher = new Control();
                s_mainThreadDispatcher.Enabled = false;
                s_mainThreadDispatcher.Visible = false;

                NativeMethods.SetParent(s_mainThreadDispatcher.Handle, dte.MainWindow.HWnd);
            }

            return s_mainThreadDispatcher;
        }

        /// <summary>
        /// Returns null for non-SQL windows. Otherwise it searches the window's native handle for
        /// the WinForms script editor, and that search can also return null.
        /// </summary>
        private static Control GetEditorForScriptWindow(Window scriptWindow)
        {
            if (!IsSqlWindow(scriptWindow))
                return null;

            return Msvs2010IntegrationUtils.FindScriptEditor(scriptWindow.HWnd);
        }

        /// <summary>
        /// Detaches the view from its window's WinForms editor when the editor holds one. The view
        /// is disposed in every case, including when its Window is not a Window.
        /// </summary>
        private static void RemoveCodeStructureFromScriptWindow2010(CodeStructureView codeStructureView)
        {
            Window window = codeStructureView.Window as Window;
            if (window != null)
            {
                Control editorForScriptWindow = GetEditorForScriptWindow(window);
                if (editorForScriptWindow != null && ControlsIntegrator.ScriptEditorContainsControl<CodeStructureView>(editorForScriptWindow))
                {
                    ControlsIntegrator.RemoveControlFromScriptEditor<CodeStructureView>(editorForScriptWindow);
                }
            }

            codeStructureView.Dispose();
        }

        /// <summary>
        /// Exceptions are logged. An ExceptionObject that is not an Exception is ignored, and
        /// nothing here stops the runtime from terminating.
        /// </summary>
        private static void ProcessUnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            Exception exception = e.ExceptionObject as Exception;
            if (exception != null)
            {
                LogHelper.LogException("Unhandled exception was caught in application domain", exception);
            }
        }

        #endregion

        /// <summary>
        /// Runs only while autocomplete is active and at least one database is loaded. Syntax
        /// highlighter metadata is refreshed first, then each database's cache is reset and
        /// reloaded in turn; two loaded databases give reset, load, reset, load.
        /// </summary>
        private void ProcessRefreshCache()
        {
            if (m_autocompleteProvider.IsAutocompleteActivated())
            {
                var databases = m_autocompleteProvider.Autocomplete.GetLoadedDatabases();

                if (databases.Count > 0)
                {
                    if (m_autocompleteProvider.SyntaxHighlighterTabs != null)
                        m_autocompleteProvider.SyntaxHighlighterTabs.RefreshMetadata();

                    foreach (DatabaseInfo databaseInfo in databases)
                    {
                        m_autocompleteProvider.Autocomplete.ResetCache(databaseInfo.ServerName, databaseInfo.DatabaseName);
                        m_autocompleteProvider.Autocomplete.LoadCache(databaseInfo.ServerName, databaseInfo.DatabaseName);
                    }
                }
            }
        }

        /// <summary>
        /// Builds the top-level popup and its submenu, adds every menu item, then sets the group
        /// separators. Any failure is logged and leaves the menus partly built.
        /// </summary>
        private void AddToMainMenu()
        {
            try
            {
                CommandBars commandBars = this.m_dte.CommandBars as CommandBars;
                if (commandBars == null)
                    throw new Exception("DTE.CommandBars object is unavailable.");

                CommandBar menubar = commandBars.ActiveMenuBar;
                if (menubar == null)
                    throw new Exception("MenuBar CommandBar object is unavailable.");

                try
                {
                    // Indexing the controls with a name that is not there throws, and the catch
                    // below then creates the popup. A control that is found but is not a popup
                    // yields null here.
                    m_addInMainMenu = menubar.Controls[MAIN_MENU_ID] as CommandBarPopup;
                }
                catch (System.Exception)
                {
                    // The new popup takes the position of the popup whose command bar is named
                    // Tools and pushes Tools one place right. If several match, the last index
                    // wins; if none match, position 1 is used.
                    int toolsIndex = 1;

                    foreach (CommandBarControl control in menubar.Controls)
                    {
                        if (control.Type == MsoControlType.msoControlPopup)
                        {
                            CommandBarPopup CommandBarPopup = (CommandBarPopup)control;
                            if (CommandBarPopup.CommandBar.Name == "Tools")
                                toolsIndex = control.Index;
                        }
                    }

                    // The final true makes this a temporary control, so it is not saved with the
                    // menu bar.
                    this.m_addInMainMenu = menubar.Controls.Add(MsoControlType.msoControlPopup, Type.Missing, Type.Missing, toolsIndex, true) as CommandBarPopup;

                    if (this.m_addInMainMenu == null)
                        throw new Exception("addInMainMenu CommandBar object couldn't be created.");

                    try
                    {
                        // A failure to set the command bar name is ignored; the caption is still
                        // set below.
                        m_addInMainMenu.CommandBar.Name = MAIN_MENU_NAME;
                    }
                    catch
                    {
                    }

                    this.m_addInMainMenu.Caption = MAIN_MENU_NAME;
                }

                // The product submenu is inserted at position 1 of the top-level popup, again as a
                // temporary control.
                this.m_addInMenu = this.m_addInMainMenu.CommandBar.Controls.Add(MsoControlType.msoControlPopup, Type.Missing, Type.Missing, 1, true) as CommandBarPopup;

                if (this.m_addInMenu == null)
                    throw new Exception("AddInMenu CommandBar object couldn't be created.");

                try
                {
                    m_addInMenu.CommandBar.Name = MENU_NAME;
                }
                catch
                {
                }

                this.m_addInMenu.Caption = MENU_NAME;

                // Each AddMenuItem call registers a command and files the item in m_menus at the
                // front or the back. The separator loop uses that list order, not the order of
                // these calls.
                AddMenuItem(new AboutMenu(this));
                AddMenuItem(new HelpMenu(this));
                AddMenuItem(new SupportForumMenu(this));
                AddMenuItem(new CheckForUpdatesMenu(this, true));
                AddMenuItem(new ReplacementsMenu(this, m_options.ManageAutoRepShortcut, m_options.ManageAutoRepShortcutText));
                AddMenuItem(new AutocompleteOptionsMenu(this));

                // If MSVS2010 is running then the connection dialog won't be available if MSVS2010 Data Tools are not installed
                if (!IsMsvs2010 || RegistryHelper.IsApplicationInstalled(DATA_TOOLS_APPLICATION_NAME))
                {
                    AddMenuItem(new ChangeConnectionMenu(this));
                    // Set only when the item is added, so it stays false on 10.x hosts that lack
                    // the data tools.
                    m_enableManualConnection = true;
                }

                AddMenuItem(new CodeStructureMenu(this, m_options.CodeStructureShortcutVS, m_options.CodeStructureShortcutTextVS));

                AddMenuItem(new ShowErrorListMenu(this, m_options.ShowErrorListShortcut, m_options.ShowErrorListShortcutText));
                AddMenuItem(new RefreshCacheMenu(this, m_options.RefreshCacheShortcut, m_options.RefreshCacheShortcutText));

                AddMenuItem(new StartStopAutoreplaceMenu(this, m_options.EnableAutoRepShortcut, m_options.EnableAutoRepShortcutText));

                AddMenuItem(new StartStopCheckSyntax(this, m_options.EnableSyntaxHighightingShortcut, m_options.EnableSyntaxHighightingShortcutText));
                AddMenuItem(new StartStopAutocompleteMenu(this, m_options.EnableAutoCompleteShortcut, m_options.EnableAutoCompleteShortcutText));

                // Walks the submenu controls and m_menus together; the n-th control gets a group
                // line above it when the n-th list entry asks for one. If there are more controls
                // than entries, the indexer throws and the exception is logged.
                int menuIndex = 0;
                foreach (CommandBarControl bar in m_addInMenu.Controls)
                {
                    if (m_menus[menuIndex].SeparatorMenu)
                        bar.BeginGroup = true;

                    menuIndex++;
                }
            }
            catch (Exception exception)
            {
                LogHelper.LogException("Error in MsvsCommandTarget::AddToMainMenu", exception);
            }
        }

        private void DeleteAllOldCommands()
        {
            try
            {
                // Deletes the command and the context-menu entry registered under the add-in's
                // names. Any exception, such as a missing command or control, ends the method
                // silently, and the steps after it do not run.
                Command command = m_dte.Commands.Item(m_addInInst.ProgID + "." + ASSIGN_AUTO_REPLACEMENT_CONTEXT, -1);
                if (command != null)
                    command.Delete();

                // Delete any entries in the context menus with our command name that may have been
                // left around if Visual Studio has crashed.

                CommandBar singleObjetCommandBar;

                // The object context bar is looked up under one name on 8.x hosts and under
                // another on all other hosts.
                if (this.IsMsvs2005)
                    singleObjetCommandBar = ((CommandBars)m_dte.CommandBars)["Single objet"];
                else
                    singleObjetCommandBar = ((CommandBars)m_dte.CommandBars)["Object Node"];

                CommandBarControl control = singleObjetCommandBar.Controls[MENU_ID];
                control.Delete(System.Reflection.Missing.Value);
            }
            catch
            {
            }
        }

        private void AutoReplacements_ContextMenuClick(CommandBarButton ctrl, ref bool cancelDefault)
        {
            // Acts only when the Server Explorer tool window is available and has at most one
            // selected item. With one item, its name is passed to the replacement dialog; with
            // none, the loop does nothing.
            UIHierarchy solutionExplorer = m_dte.ToolWindows.GetToolWindow("Server Explorer") as UIHierarchy;

            if (solutionExplorer == null)
                return;

            Array selectedItems = solutionExplorer.SelectedItems as Array;
            if ((selectedItems == null) || (selectedItems.Length >= 2))
                return;

            foreach (UIHierarchyItem selectedItem in selectedItems)
            {
                SelsaRen.Complete.AutoReplacement.AutoReplacement.ShowReplacementDialog(null, selectedItem.Name);
            }
        }

        private void AddMenuItem(AddInMenuItemBase menuItem)
        {
            // Registers the command on the submenu first, then records the item: at the end when
            // ShouldPositionAtEnd is set, otherwise at the front. Adding A and B (neither at end)
            // and then C (at end) gives B, A, C.
            menuItem.AddCommand(m_addInMenu.CommandBar);

            if (menuItem.ShouldPositionAtEnd)
                m_menus.Add(menuItem);
            else
                m_menus.Insert(0, menuItem);
        }

        private string GetToolbarName(string name)
        {
            try
            {
                // The resource key is the two-letter language of the IDE locale plus "Tools".
                // LocaleID 1031 gives "deTools"; for Chinese the parent culture's name replaces
                // "zh".
                ResourceManager resourceManager = new ResourceManager("iucon.msvs.ObjectFinder.CommandBar", Assembly.GetExecutingAssembly());

                CultureInfo cultureInfo = new CultureInfo(m_dte.LocaleID);
                string culture = (cultureInfo.TwoLetterISOLanguageName == "zh") ? cultureInfo.Parent.Name : cultureInfo.TwoLetterISOLanguageName;
                string key = (culture + "Tools");

                return resourceManager.GetString(key);
            }
            catch (MissingManifestResourceException)
            {
                return name;
            }
            catch (Exception exception)
            {
                LogHelper.LogException("Error in MsvsCommandTarget::GetToolbarName", exception);
            }

            return name;
        }

        private IntPtr GetSplitterRootContainerHandleForScriptWindow(Window scriptWindow)
        {
            // Zero for non-SQL windows. Otherwise the native container is searched for from the
            // IDE main window handle using the window caption, so the result depends on that
            // caption finding this window.
            if (!IsSqlWindow(scriptWindow))
                return IntPtr.Zero;

            IntPtr dteMainWindowHandle = m_dte.MainWindow.HWnd;
            string scriptWindowCaption = scriptWindow.Caption;

            IntPtr rootContainerControlHandle = MsvsIntegrationUtils.FindSplitterRootContainerHandle(dteMainWindowHandle, scriptWindowCaption);
            return rootContainerControlHandle;
        }

        private void AddCodeStructureToActiveScriptWindow(CodeStructureView codeStructureView)
        {
            // Binds the view to the provider's ActiveDocument rather than to a document passed in,
            // so it relies on WindowActivated having set that document for the current window.
            if (codeStructureView != null)
            {
                m_autocompleteProvider.EnableCodeStructureViewer(codeStructureView);
                m_autocompleteProvider.SetCodeStructureView(codeStructureView, m_autocompleteProvider.ActiveDocument);
            }
        }

        private CodeStructureView AddCodeStructureToActiveScriptWindow2005()
        {
            return AddCodeStructureToActiveScriptWindow2005(m_dte.ActiveWindow);
        }

        // MSVS2005 Only!
        private CodeStructureView AddCodeStructureToActiveScriptWindow2005(Window activeWindow)
        {
            // Toggle on the splitter path. Without a container, a message is shown and null
            // returned; if the window already has an integrator, the view is removed and null
            // returned, which Exec treats as nothing to activate.
            IntPtr splitterRootContainerHandle = GetSplitterRootContainerHandleForScriptWindow(activeWindow);
            if (splitterRootContainerHandle == IntPtr.Zero)
            {
                Messages.ShowMessage(ResourcesHelper.NoScriptWindowMessage, string.Empty);
                return null;
            }

            if (m_nativeCodeStructureViewIntegrators.ContainsKey(activeWindow))
            {
                Control control = m_nativeCodeStructureViewIntegrators[activeWindow].Control;
                RemoveCodeStructureFromScriptWindow(control as CodeStructureView);
                return null;
            }

            CodeStructureView codeStructureView = CreateCodeStructureView(activeWindow);

            // The integrator is stored under the window so that later calls and
            // RemoveCodeStructureFromScriptWindow2005 can find and dispose it.
            NativeControlIntegrator codeStructureViewIntegrator = new NativeControlIntegrator(codeStructureView, splitterRootContainerHandle);
            codeStructureViewIntegrator.ControlVisible = true;

            m_nativeCodeStructureViewIntegrators[activeWindow] = codeStructureViewIntegrator;

            return codeStructureView;
        }

        private CodeStructureView AddCodeStructureToActiveScriptWindow2010()
        {
            Window activeWindow = m_dte.ActiveWindow;

            // 10.x hosts with a real window handle embed the view in the WinForms editor. The
            // editor found here may be null; if the add fails, the view is disposed and null
            // returned.
            if (activeWindow.HWnd != IntPtr.Zero && !IsMsvs2012 && !IsMsvs2013)
            {
                Control editorForScriptWindow = GetEditorForScriptWindow(activeWindow);

                CodeStructureView codeStructureView = CreateCodeStructureView(activeWindow);

                if (!ControlsIntegrator.AddCodeStructureToScriptEditor(codeStructureView, editorForScriptWindow))
                {
                    codeStructureView.Dispose();
                    codeStructureView = null;
                }
                return codeStructureView;
            }
            else
            {
                // WPF path, used on 11.x and 12.x or when the handle is zero. The view has no
                // window and uses the WPF close handler. A non-SQL window skips the attach,
                // leaving wpfControlAttached false, so the view is disposed and null returned.
                CodeStructureView codeStructureView = CreateCodeStructureView(null);
                bool wpfControlAttached = false;
                if (IsSqlWindow(activeWindow) == false
                    || m_autocompleteProvider.AttachCodeStructureToEditorWpf(codeStructureView, out wpfControlAttached) == false)
                    Messages.ShowMessage(ResourcesHelper.NoScriptWindowMessage, string.Empty);

                // Disposal depends only on the out flag. The message above depends on the window
                // check or the attach result.
                if (!wpfControlAttached)
                {
                    codeStructureView.Dispose();
                    codeStructureView = null;
                }

                return codeStructureView;
            }
        }

        private CodeStructureView CreateCodeStructureView(Window activeWindow)
        {
            // Passing a window sets Window and selects the WinForms close handler; passing null
            // selects the WPF handler. Later removal therefore follows the path the view was
            // created on.
            CodeStructureView codeStructureView = new CodeStructureView(m_autocompleteProvider);

            if (activeWindow != null)
            {
                codeStructureView.Window = activeWindow;
                codeStructureView.Close += CloseCodeStructureViewHandler;
            }
            else
            {
                codeStructureView.Close += CloseCodeStructureViewHandlerWpf;
            }

            return codeStructureView;
        }

        private void AddErrorListToActiveScriptWindow()
        {
            // 10.x, 11.x and 12.x hosts use the 2010 method; every other version, 9.x included,
            // uses the splitter method.
            if (IsMsvs2010 || IsMsvs2012 || IsMsvs2013)
                AddErrorListToActiveScriptWindow2010();
            else
                AddErrorListToActiveScriptWindow2005();
        }

        // MSVS2005 Only!
        private void AddErrorListToActiveScriptWindow2005()
        {
            Window activeWindow = m_dte.ActiveWindow;

            IntPtr splitterRootContainerHandle = GetSplitterRootContainerHandleForScriptWindow(activeWindow);
            if (splitterRootContainerHandle == IntPtr.Zero)
            {
                Messages.ShowMessage(ResourcesHelper.NoScriptWindowMessage, string.Empty);
                return;
            }

            // Works as a toggle. If the window already has an integrator, its list is removed with
            // freeDocumentData true and nothing new is created.
            if (m_nativeErrorListIntegrators.ContainsKey(activeWindow))
            {
                Control control = m_nativeErrorListIntegrators[activeWindow].Control;
                RemoveErrorListFromScriptWindow(control as ErrorList, true);
                return;
            }

            ErrorList errorList = new ErrorList(activeWindow);
            // The close handler is attached before the list is stored. Closing from the list's own
            // UI then runs RemoveErrorListFromScriptWindow with freeDocumentData true.
            errorList.Close += CloseErrorListHandler;

            NativeControlIntegrator errListIntegrator = new NativeControlIntegrator(errorList, splitterRootContainerHandle);
            m_nativeErrorListIntegrators[activeWindow] = errListIntegrator;

            errListIntegrator.ControlVisible = true;

            // The list is bound to the provider's ActiveDocument, which WindowActivated set for
            // the current SQL window.
            m_autocompleteProvider.SetErrorList(errorList, m_autocompleteProvider.ActiveDocument);
        }

        private void AddErrorListToActiveScriptWindow2010()
        {
            Window activeWindow = m_dte.ActiveWindow;
            ErrorList errorList;

            if (activeWindow.HWnd != IntPtr.Zero && !IsMsvs2012 && !IsMsvs2013)
            {
                Control editorForScriptWindow = GetEditorForScriptWindow(activeWindow);
                if (editorForScriptWindow == null)
                {
                    Messages.ShowMessage(ResourcesHelper.NoScriptWindowMessage, string.Empty);
                    return;
                }

                // The WinForms branch also toggles: if the editor already holds an ErrorList, that
                // list is removed and the method returns.
                if (ControlsIntegrator.ScriptEditorContainsControl<ErrorList>(editorForScriptWindow))
                {
                    ControlsIntegrator.RemoveControlFromScriptEditor<ErrorList>(editorForScriptWindow);
                    return;
                }

                errorList = new ErrorList(activeWindow);
                errorList.Close += CloseErrorListHandler;

                if (!ControlsIntegrator.AddErrorListToScriptEditor(errorList, editorForScriptWindow))
                {
                    errorList.Dispose();
                    errorList = null;
                }
            }
            else
            {
                // The WPF branch creates a list with no window and attaches it through the
                // provider for the window's document. A non-SQL window or a failed attach shows a
                // message and discards the list.
                errorList = new ErrorList();

                errorList.Close += CloseErrorListHandlerWpf;

                if (IsSqlWindow(activeWindow) == false
                    || m_autocompleteProvider.AttachErrorListToEditorWpf(errorList, activeWindow.Document) == false)
                {
                    Messages.ShowMessage(ResourcesHelper.NoScriptWindowMessage, string.Empty);

                    errorList.Dispose();
                    errorList = null;
                }
            }

            // Only an attached list is registered with the provider, under the active window's
            // document.
            if (errorList != null)
                m_autocompleteProvider.SetErrorList(errorList, activeWindow.Document);
        }

        private void RemoveCodeStructureFromScriptWindow(CodeStructureView codeStructureView)
        {
            // Clears the provider's binding for its ActiveDocument before detaching, then
            // dispatches by version: 10.x–12.x remove from the WinForms editor, other hosts use
            // the splitter integrator.
            m_autocompleteProvider.SetCodeStructureView(null, m_autocompleteProvider.ActiveDocument);

            if (IsMsvs2010 || IsMsvs2012 || IsMsvs2013)
                RemoveCodeStructureFromScriptWindow2010(codeStructureView);
            else
                RemoveCodeStructureFromScriptWindow2005(codeStructureView);
        }

        // MSVS2005 Only!
        private void RemoveCodeStructureFromScriptWindow2005(CodeStructureView codeStructureView)
        {
            Window window = codeStructureView.Window as Window;
            // The integrator is disposed and its entry removed only if one is stored for the
            // view's window; the view itself is always disposed.
            if (window != null && m_nativeCodeStructureViewIntegrators.ContainsKey(window))
            {
                m_nativeCodeStructureViewIntegrators[window].Dispose();
                m_nativeCodeStructureViewIntegrators.Remove(window);
            }

            codeStructureView.Dispose();
        }

        private void RemoveCodeStructureFromScriptWindowWpf(CodeStructureView codeStructureView)
        {
            // Detaches from the WPF editor, clears the binding for the provider's ActiveDocument,
            // then disposes the view, in that order.
            m_autocompleteProvider.RemoveCodeStructureFromEditorWpf(codeStructureView);
            m_autocompleteProvider.SetCodeStructureView(null, m_autocompleteProvider.ActiveDocument);
            codeStructureView.Dispose();
        }

        private void RemoveErrorListFromScriptWindow(ErrorList errorList, bool freeDocumentData)
        {
            // Null is ignored. This covers handlers whose sender is not an ErrorList and comes
            // through as null.
            if (errorList == null)
                return;

            if (IsMsvs2010 || IsMsvs2012 || IsMsvs2013)
                RemoveErrorListFromScriptWindow2010(errorList, freeDocumentData);
            else
                RemoveErrorListFromScriptWindow2005(errorList, freeDocumentData);
        }

        // MSVS2005 Only!
        private void RemoveErrorListFromScriptWindow2005(ErrorList errorList, bool freeDocumentData)
        {
            Window window = errorList.Window as Window;
            if (window != null)
            {
                if (m_nativeErrorListIntegrators.ContainsKey(window))
                {
                    m_nativeErrorListIntegrators[window].Dispose();
                    m_nativeErrorListIntegrators.Remove(window);
                }

                // With freeDocumentData true, the provider's error list for the window's document
                // is also cleared. With false, the caller handles that; TabClosedEventHandler
                // passes false.
                if (freeDocumentData)
                    m_autocompleteProvider.SetErrorList(null, window.Document);
            }

            errorList.Dispose();
        }

        private void RemoveErrorListFromScriptWindow2010(ErrorList errorList, bool freeDocumentData)
        {
            Window window = errorList.Window as Window;
            if (window != null)
            {
                Control editorForScriptWindow = GetEditorForScriptWindow(window);
                // The list is removed from the WinForms editor only if the editor still holds one.
                // The document binding and disposal follow the same rules as the splitter variant.
                if (editorForScriptWindow != null && ControlsIntegrator.ScriptEditorContainsControl<ErrorList>(editorForScriptWindow))
                {
                    ControlsIntegrator.RemoveControlFromScriptEditor<ErrorList>(editorForScriptWindow);
                }

                if (freeDocumentData)
                    m_autocompleteProvider.SetErrorList(null, window.Document);
            }

            errorList.Dispose();
        }

        private void RemoveErrorListFromScriptWindowWpf2010(ErrorList errorList)
        {
            // WPF removal detaches and disposes. It takes no freeDocumentData flag, so the
            // provider's binding is not touched here.
            m_autocompleteProvider.RemoveErrorListFromEditorWpf(errorList);
            errorList.Dispose();
        }

        private void CloseCodeStructureViewHandler(object sender, EventArgs e)
        {
            // Runs when the view closes from its own UI: it is detached by version, then the
            // viewer is marked disabled in the provider.
            RemoveCodeStructureFromScriptWindow(sender as CodeStructureView);
            m_autocompleteProvider.DisableCodeStructureViewer();
        }

        private void CloseCodeStructureViewHandlerWpf(object sender, EventArgs e)
        {
            RemoveCodeStructureFromScriptWindowWpf(sender as CodeStructureView);
            m_autocompleteProvider.DisableCodeStructureViewer();
        }

        private void CloseErrorListHandler(object sender, EventArgs e)
        {
            // Closing from the list's UI also frees the document's error-list binding.
            RemoveErrorListFromScriptWindow(sender as ErrorList, true);
        }

        private void CloseErrorListHandlerWpf(object sender, EventArgs e)
        {
            RemoveErrorListFromScriptWindowWpf2010(sender as ErrorList);
        }

        private void TabClosedEventHandler(object sender, AutocompleteProvider.TabClosedEventArgs eventArgs)
        {
            // A closing tab can carry both panes, and each one present is removed. The error list
            // is removed with freeDocumentData false, so the provider's entry for the document is
            // not cleared here.
            if (eventArgs.ErrorList != null)
                RemoveErrorListFromScriptWindow(eventArgs.ErrorList, false);
            if (eventArgs.CodeStructureView != null)
                RemoveCodeStructureFromScriptWindow(eventArgs.CodeStructureView);
        }

        private AddInMenuItemBase FindMenuItem(string command)
        {
            // Linear search of m_menus using case-sensitive Equals on ShortName. Returns the first
            // match or null, and callers check for null before use.
            foreach (AddInMenuItemBase item in this.m_menus)
            {
                if (item.ShortName.Equals(command))
                {
                    return item;
                }
            }

            return null;
        }

        #region Code Structure

        /// <summary>
        /// Activates code structure tree on the current window.
        /// </summary>
        private void ActivateCodeStructureTree()
        {
            CodeStructureView codeStructureView = m_autocompleteProvider.GetCodeStructureView(m_dte.ActiveDocument);
            if (codeStructureView != null)
            {
                ActivateCodeStructureTree(m_dte.ActiveDocument, codeStructureView);
            }
        }

        /// <summary>
        /// Activates code structure tree on the specified window.
        /// </summary>
        private void ActivateCodeStructureTree(Document document, CodeStructureView codeStructureView)
        {
            // Only an inactive view is activated, keyed by its document, so repeated calls do
            // nothing once it is active.
            if (!codeStructureView.IsActivated)
            {
                DocumentKey documentKey = new DocumentKey(document);

                // Activate
                m_autocompleteProvider.ActivateCodeStructureViewer(documentKey, codeStructureView);
            }
        }

        /// <summary>
        /// Deactivates code structure tree on the current window.
        /// </summary>
        private void DeactivateCodeStructureTree()
        {
            CodeStructureView codeStructureView = m_autocompleteProvider.GetCodeStructureView(m_dte.ActiveDocument);
            if (codeStructureView != null)
            {
                codeStructureView.Deactivate();
            }
        }

        private void ProcessWindowChangedForCodeStructureView(Document document)
        {
            // Runs on each SQL window activation. With no view for the document, the viewer is
            // disabled. With a view, it is activated when the provider is enabled and the viewer
            // is activated, and otherwise deactivated if it was active; for example, switching to
            // a document with a view while the viewer is off deactivates that view.
            CodeStructureView codeStructureView = m_autocompleteProvider.GetCodeStructureView(document);

            if (codeStructureView == null)
            {
                m_autocompleteProvider.IsCodeStructureViewerEnabled = false;
            }
            else
            {
                m_autocompleteProvider.IsCodeStructureViewerEnabled = true;

                if (m_autocompleteProvider.IsEnabled && m_autocompleteProvider.IsCodeStructureViewerActivated)
                {
                    ActivateCodeStructureTree(document, codeStructureView);
                }
                else
                {
                    if (codeStructureView.IsActivated)
                    {
                        codeStructureView.Deactivate();
                    }
                }
            }
        }
        #endregion Code Structure

        private void WindowCreated(Window window)
        {
            // Only SQL windows created from Server Explorer receive that explorer's current
            // connection as the document's initial connection string. A null or empty string
            // leaves the document unchanged.
            if (window != null && IsSqlWindow(window))
            {
                if (ServerExplorerHelper.IsCreatedFromServerExplorer(window.Document))
                {
                    var connectionString = ServerExplorerHelper.GetCurrentConnection(m_dte, m_autocompleteProvider.ServiceProvider);

                    if (!string.IsNullOrEmpty(connectionString))
                    {
                        var docKey = new DocumentKey(window.Document);

                        m_autocompleteProvider.ChangeInitialConnectionString(docKey, connectionString);
                    }
                }
            }
        }

        private bool CheckIfSQLWindowIsActive()
        {
            Window activeWindow = m_dte.ActiveWindow;

            // Checks by host version: 11.x and 12.x need a SQL window, 10.x needs a WinForms
            // script editor, and 8.x and 9.x need a splitter container. A version that matches
            // none of these returns true without any check.
            if (this.IsMsvs2012 || this.IsMsvs2013)
            {
                if (IsSqlWindow(activeWindow) == false)
                    return false;
            }
            else
                if (this.IsMsvs2010)
                {
                    Control editorForScriptWindow = GetEditorForScriptWindow(activeWindow);

                    if (editorForScriptWindow == null)
                        return false;
                }

            if (this.IsMsvs2008 || this.IsMsvs2005)
            {
                IntPtr splitterRootContainerHandle = this.GetSplitterRootContainerHandleForScriptWindow(activeWindow);
                if (splitterRootContainerHandle == IntPtr.Zero)
                    return false;
            }

            return true;
        }

        private void UpdateShortcuts()
        {
            // Each command is looked up as ProgID, a dot, and its short name. When the option flag
            // is set and its text is not empty, the binding becomes "Global::" plus the text, such
            // as "Global::Ctrl+Shift+Space"; otherwise an empty array removes every binding.
            Command command = m_dte.Commands.Item(m_addInInst.ProgID + ".StartStopAutocomplete", -1);

            if (m_options.EnableAutoCompleteShortcut && m_options.EnableAutoCompleteShortcutText.Length > 0)
                command.Bindings = new object[] { "Global::" + m_options.EnableAutoCompleteShortcutText };
            else
                command.Bindings = new object[] { };

            // Same rule for the syntax check toggle, using the syntax highlighting shortcut
            // options.
            command = m_dte.Commands.Item(m_addInInst.ProgID + ".StartStopSyntaxCheck", -1);

            if (m_options.EnableSyntaxHighightingShortcut && m_options.EnableSyntaxHighightingShortcutText.Length > 0)
                command.Bindings = new object[] { "Global::" + m_options.EnableSyntaxHighightingShortcutText };
            else
                command.Bindings = new object[] { };

            // Same rule for the autoreplace toggle.
            command = m_dte.Commands.Item(m_addInInst.ProgID + ".StartStopAutoreplace", -1);

            if (m_options.EnableAutoRepShortcut && m_options.EnableAutoRepShortcutText.Length > 0)
                command.Bindings = new object[] { "Global::" + m_options.EnableAutoRepShortcutText };
            else
                command.Bindings = new object[] { };

            // Same rule for the cache refresh command.
            command = m_dte.Commands.Item(m_addInInst.ProgID + ".RefreshCache", -1);

            if (m_options.RefreshCacheShortcut && m_options.RefreshCacheShortcutText.Length > 0)
                command.Bindings = new object[] { "Global::" + m_options.RefreshCacheShortcutText };
            else
                command.Bindings = new object[] { };

            // Same rule for the error list toggle.
            command = m_dte.Commands.Item(m_addInInst.ProgID + ".SyntaxHighlighterErrorList", -1);

            if (m_options.ShowErrorListShortcut && m_options.ShowErrorListShortcutText.Length > 0)
                command.Bindings = new object[] { "Global::" + m_options.ShowErrorListShortcutText };
            else
                command.Bindings = new object[] { };

            // Same rule for the code structure toggle, using the options with the VS suffix.
            command = m_dte.Commands.Item(m_addInInst.ProgID + ".CodeStructureView", -1);

            if (m_options.CodeStructureShortcutVS && m_options.CodeStructureShortcutTextVS.Length > 0)
                command.Bindings = new object[] { "Global::" + m_options.CodeStructureShortcutTextVS };
            else
                command.Bindings = new object[] { };

            // Same rule for the replacements form command.
            command = m_dte.Commands.Item(m_addInInst.ProgID + ".AutoReplacements", -1);

            if (m_options.ManageAutoRepShortcut && m_options.ManageAutoRepShortcutText.Length > 0)
                command.Bindings = new object[] { "Global::" + m_options.ManageAutoRepShortcutText };
            else
                command.Bindings = new object[] { };


            // Same rule for the insert and create snippet commands, each with its own flag and
            // text.
            command = m_dte.Commands.Item(m_addInInst.ProgID + ".InsertSnippetMenu", -1);

            if (m_options.InsertSnippetShortcut && m_options.InsertSnippetShortcutText.Length > 0)
                command.Bindings = new object[] { "Global::" + m_options.InsertSnippetShortcutText };
            else
                command.Bindings = new object[] { };



            command = m_dte.Commands.Item(m_addInInst.ProgID + ".CreateSnippetMenu", -1);

            if (m_options.CreateSnippetShortcut && m_options.CreateSnippetShortcutText.Length > 0)
                command.Bindings = new object[] { "Global::" + m_options.CreateSnippetShortcutText };
            else
                command.Bindings = new object[] { };
        }
    }
}
