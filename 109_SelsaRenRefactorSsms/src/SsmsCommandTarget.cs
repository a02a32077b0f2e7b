/*
 * Hosts a SQL Server Management Studio add-in that builds a refactoring menu, an editor
 * context-menu entry and a toolbar, binds keyboard shortcuts, and routes each clicked command to a
 * refactoring, a dialog or a help action. The host calls OnConnection first, which initializes the
 * refactor manager, creates the menus and the toolbar, and hooks Object Explorer selection events.
 * OnStartupComplete then finds the Object Explorer tree by reflection and restores the toolbar's
 * state, and OnDisconnection deletes the commands and saves that state. Exec matches the command
 * name against the add-in's ProgID prefix and either runs an editor refactoring or parses the
 * selected Object Explorer node's context path into server, database, schema and object names for
 * a database refactoring. Static entry points reach the tree through the last constructed
 * instance, so tree lookups only work after OnStartupComplete has stored the tree control.
 */
using SelsaRen.Activation.UI.Misc;
using SelsaRen.Common;
using SelsaRen.Common.CommonLib;
using SelsaRen.Common.ExceptionReporter;
using SelsaRen.Common.Formatting.ClientCode;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.Metro;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Refactor;
using SelsaRen.Refactor.Controls;
using SelsaRen.Refactor.Forms;
using SelsaRen.Refactor.Forms.Options;
using SelsaRen.Refactor.History;
using SelsaRen.Refactor.Options;
using SelsaRen.Refactor.Profile;
using SelsaRen.Refactor.Ssms.Forms;
using SelsaRen.Refactor.Ssms.MenuItems;
using SelsaRen.Refactor.Ssms.Properties;
using SelsaRen.Refactor.Ssms.SsmsLibrary;

using EnvDTE;

using EnvDTE80;

using Microsoft.SqlServer.Management.UI.VSIntegration;
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;
using Microsoft.VisualStudio.CommandBars;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using System.Resources;
using System.Threading;
using System.Windows.Forms;

namespace SelsaRen.Refactor.Ssms
{
/// <summary>
/// Implements both the add-in lifecycle interface (connection, startup complete, shutdown,
/// disconnection) and the command target interface (Exec and QueryStatus), so one instance owns the
/// menus it creates and also handles their clicks.
/// </summary>
public class SsmsCommandTarget : Extensibility.IDTExtensibility2, IDTCommandTarget
{
#region Declarations

/// <summary>
/// Unique static member for this class
/// </summary>
internal const string MENU_ID = "SelsaRen Refactor";

/// <summary>
/// Name of the Resources submenu's command bar; it matches RESOURCES_SUBMENU_NAME, which is the
/// value AddToMainMenu actually assigns.
/// </summary>
internal const string RESOURCES_SUBMENU_ID = "Resources";

/// <summary>
/// Unique static member for this class
/// </summary>
internal const string MAIN_MENU_ID = "SelsaRen";

//constants
internal const string DOCUMENT_KIND = "Document";
/// <summary>
/// Name and caption given to the top-level popup when AddToMainMenu has to create it.
/// </summary>
private const string MAIN_MENU_NAME = "SelsaRen";
/// <summary>
/// Name of the system-wide mutex that OnStartupComplete creates owned and OnDisconnection closes.
/// </summary>
private const string MUTEX_NAME = "SsmsRemoteControl";
private const string JOB_SERVER_CONTEXT_PATTERN = "Server[@Name='{0}']/JobServer";
/// <summary>
/// Caption of the refactor popup; the ampersand marks R as the menu's access key.
/// </summary>
private const string MENU_NAME = "SelsaRen &Refactor";        //menu name
/// <summary>
/// Caption and command-bar name of the Resources submenu that holds the help, logs, support,
/// product, about, contact and update items.
/// </summary>
private const string RESOURCES_SUBMENU_NAME = "Resources";        //menu name

// constants used to locate specific nodes in the Object Explorer
private const string SERVER_CONTEXT_PATTERN = "Server[@Name='{0}']";
private const string BUGS_EMAIL = "bugs@vendor.example";        //contact's email

/// <summary>
/// Name under which AddToolbar looks up the add-in toolbar and, if it is not found, creates it.
/// </summary>
internal const string TOOLBAR_MENU_ID = "SelsaRen Toolbar";       // toolbar name

/// <summary>
/// Keep track of the active SSMS plugin instance
/// </summary>
private static SsmsCommandTarget s_activeSsmsCommandTarget;

/// <summary>
/// Named mutex created in OnStartupComplete and closed at the end of OnDisconnection.
/// </summary>
private Mutex m_isReadyMutex;

/// <summary>
/// Object Explorer tree view found by reflection in OnStartupComplete; GetChildNodeByContext and
/// CountTreeNodes read it as a TreeView, so both need it to be set first.
/// </summary>
private Control m_marshallingControl;

/// <summary>
/// core DTE2 object
/// </summary>
private DTE2 m_dte;

/// <summary>
/// AddIn instance
/// </summary>
private AddIn m_addIn;

/// <summary>
/// Represents a toolbar
/// </summary>
private CommandBar m_addinToolbar = null;


/// <summary>
/// Represents a 'top level' menu
/// </summary>
private CommandBarPopup m_addInMainMenu;

/// <summary>
/// represents a menu
/// </summary>
private CommandBarPopup m_addInMenu;

/// <summary>
/// represents a menu
/// </summary>
private CommandBarPopup m_addInResourcesSubMenu;

/// <summary>
/// Toolbar dock position restored from the saved options by ToolbarPosition; AddToolbar creates the
/// toolbar there and OnStartupComplete applies it again.
/// </summary>
private MsoBarPosition m_lastPosition;

//FormatSqlMenu main menu
private FormatSqlMenu2 m_formatSqlMenu2;

//FormatSqlMenu context menu
private FormatSqlMenu2 m_formatSqlMenu2Context;

//FormatSqlMenu toolbar menu
private FormatSqlMenu2 m_formatSqlMenuToolbar;

/// <summary>
/// Shortcut-enabled flags, one per command, filled by LoadSchortcuts; a flag binds a key only when
/// the matching m_txt text is also non-empty.
/// </summary>
private bool m_chkSplit = false;
private bool m_chkRename = false;
private bool m_chkSurogate = false;
private bool m_chkParameters = false;
private bool m_chkOneMany = false;
private bool m_chkFormatCode = false;
private bool m_chkUnusedVar = false;
private bool m_chkWildCards = false;
private bool m_chkObjNames = false;
private bool m_chkEncapsulateProc = false;
private bool m_chkEncapsulateScalarFunc = false;
private bool m_chkEncapsulateTableFunc = false;
private bool m_chkEncapsulateView = false;
private bool m_chkScript = false;

/// <summary>
/// Key-combination texts, one per command, filled by LoadSchortcuts and used by UpdateShortcuts and
/// by the menu constructors.
/// </summary>
private string m_txtSplit = string.Empty;
private string m_txtRename = string.Empty;
private string m_txtSurogate = string.Empty;
private string m_txtParameters = string.Empty;
private string m_txtOneMany = string.Empty;
private string m_txtFormatCode = string.Empty;
private string m_txtUnusedVar = string.Empty;
private string m_txtWildCards = string.Empty;
private string m_txtObjNames = string.Empty;
private string m_txtEncapsulateProc = string.Empty;
private string m_txtEncapsulateScalarFunc = string.Empty;
private string m_txtEncapsulateTableFunc = string.Empty;
private string m_txtEncapsulateView = string.Empty;
private string m_txtScript = string.Empty;

/// <summary>
/// Formatting profiles that drive the Format SQL submenus; LoadProfiles fills it and the Options
/// dialog can replace it. A profile's index n becomes the _n suffix of its command name.
/// </summary>
private FormattingOptionsProfileCollection m_profileCollection = 
    new FormattingOptionsProfileCollection();

/// <summary>
/// Every registered menu item keyed by "ProgID.ShortName"; it is static so the refactor manager can
/// find items during menu updates, and it is cleared before each rebuild because Dictionary.Add
/// throws on a duplicate key.
/// </summary>
private static readonly Dictionary<string, AddInMenuItemBase> s_menus = 
    new Dictionary<string, AddInMenuItemBase>();

#endregion

#region Public members

/// <summary>
/// Each construction replaces the static active instance, so the static helpers always act on the
/// most recently created add-in object.
/// </summary>
public SsmsCommandTarget()
{
    // Store off the active SSMS command target for later use
    s_activeSsmsCommandTarget = this;
}

/// <summary>
/// Returns the DTE2 object captured in OnConnection; it is null before that call.
/// </summary>
public DTE2 GetDteObject
{
    get
    {
        return m_dte;
    }
}

/// <summary>
/// The active instance of the SSMS command target.
/// </summary>
public static SsmsCommandTarget ActiveSsmsCommandTarget
{
    // Used by static helpers such as GetIsServerConnected to reach the instance that holds the
    // Object Explorer tree.
    get
    {
        return s_activeSsmsCommandTarget;
    }
}

/// <summary>
/// Gets or sets the control instance which is the owner of the OE
/// tree used for displaying all database objects info
/// </summary>
public Control MarshallingControl
{
    // Holds the Object Explorer tree; it stays null until OnStartupComplete sets it.
    get
    {
        return m_marshallingControl;
    }
    set
    {
        m_marshallingControl = value;
    }
}

#endregion

/// <summary>
/// Instantiate the Object Explorer selection event provider
/// </summary>
/// <param name="objectExplorer"></param>
public static void SetObjectExplorerEventProvider(IObjectExplorerService objectExplorer)
{
    // A missing Object Explorer service means no selection hook is attached and no error is
    // raised.
    if (objectExplorer == null)
        return;

    // The Object Explorer event-provider interface exists only in older SSMS builds, so finding it
    // by name picks the pre-2008 R2 path; when GetType returns null, the context-service path is
    // used instead. Assembly.Load failures are not caught here and reach the caller.
    var type = Assembly.Load("SqlWorkbench.Interfaces")
        .GetType("Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer.IObjectExplorerEventProvider");
    if (type != null)
        InitializeObjectExplorerEventProviderPreR2(objectExplorer, type);
    else
        InitializeObjectExplorerEventProviderR2(objectExplorer);
}

public static bool GetIsServerConnected(string serverName, bool useCounting)
{
    try
    {
        // Throws when no active instance or tree is set; the catch below shows the exception
        // reporter and the method then returns false.
        bool result = ActiveSsmsCommandTarget.GetChildNodeByContext(null, serverName) != null;

        if (!result)
        {
            // Counting is a fallback: a server node with a matching name is not needed if at least
            // one server is shown in the tree.
            if (useCounting)
                result = ActiveSsmsCommandTarget.CountTreeNodes(null) > 0;
        }

        return result;
    }
    catch (Exception ex)
    {
        Utils.DisplayExceptionReporter(ex);
    }

    return false;
}

/// <summary>
/// Parses the Object Explorer context path into database, schema and table, then asks the refactor
/// manager to split that table. Only the type "Table" (compared with the third argument true) is
/// accepted; any other type shows a message and logs a warning.
/// </summary>
public static void InvokeSplitTable(string context, string type, string userName, string password, string server)
{
    LogHelper.LogInformation("Refactor SplitTable is called.");

    string db = null;
    string schema = null;
    string objName = null;

    // This gate returns true, so execution always continues past it.
    if (!ShowEvaluationFormWrapper()) return;

    if (StringUtility.Compare(type,"Table",true) == 0)
    {
        // Each value is taken from just after its marker (18, 15 and 8 characters long) up to the
        // next quote. For Server[@Name='S1']/Database[@Name='Db1']/Table[@Name='T1' and
        // @Schema='dbo'] this yields db Db1, schema dbo and table T1.
        try
        {
            //db
            db = context.Substring(StringUtility.IndexOf(context, "]/Database[@Name='") + 18);

            //Schema
            schema = db.Substring(StringUtility.IndexOf(db, "' and @Schema='") + 15);

            //table name
            objName = db.Substring(StringUtility.IndexOf(db, "[@Name='") + 8);

            //column name
            string columnName = objName.Substring(StringUtility.IndexOf(objName, "[@Name='") + 8);

            //Strip off database extra info
            db = db.Substring(0, StringUtility.IndexOf(db, "'"));
            // The schema and object cuts run on copies taken before db is shortened, which is why
            // db is trimmed only after schema and objName have been split off it.
            schema = schema.Substring(0, StringUtility.IndexOf(schema, "'"));

            //Strip off object extra info 
            objName = objName.Substring(0, StringUtility.IndexOf(objName, "'"));
            columnName = columnName.Substring(0, StringUtility.IndexOf(columnName, "'"));
        }
        catch (Exception ex)
        {
            // A context path without the expected markers makes Substring throw; the failure is
            // logged and the refactoring is not started.
            LogHelper.LogException("Unable to get object's properties for copy links refactor;", ex);
            return;
        }

        try
        {
            // The database refactoring runs only when every name was extracted; server, permission
            // and input errors are sorted by HandleExceptionForRefactors.
            RefactorManager.Instance.SplitTable(type, server, db, userName, password, schema, objName);
        }
        catch (Exception ex2)
        {
            HandleExceptionForRefactors(ex2);
        }
    }
    else
    {
        // The warning masks the password as *** so credentials never reach the log.
        Messages.ShowMessage(GuiStrings.GUI_CANNOT_REFACTOR_SPLIT_TABLE, string.Empty);
        //Log Warning
        LogHelper.LogWarning(StringUtility.Format("Warning {0} for server = {1}, database = {2},  username = {3}, password = {4},objectSchema = {5}, objectName = {6}, objectType = {7}, refactorType = {8}",
            GuiStrings.GUI_CANNOT_REFACTOR_SPLIT_TABLE, server, db, userName, "***", schema, objName, type, "SplitTable"));
    }
}

public static void InvokeReplaceOneToManyLinks(string context, string type, string userName, string password, string server)
{
    LogHelper.LogInformation("Refactor CopyOneToManyLinks is called.");

    string db = null;
    string schema = null;
    string objName = null;

    // Always passes, since the gate returns true.
    if (!ShowEvaluationFormWrapper()) return;

    //check if OE item selected is not a table
    if (StringUtility.Compare(type, "Table", true) == 0)
    {
        try
        {
            //db
            db = context.Substring(StringUtility.IndexOf(context, "]/Database[@Name='") + 18);

            //Schema
            schema = db;

            //table name
            objName = db;

            //Strip off database extra info
            db = db.Substring(0, StringUtility.IndexOf(db, "'"));
            // The schema is cut from the untrimmed copy; it relies on db having been assigned to
            // schema before db was shortened.
            schema = schema.Substring(StringUtility.IndexOf(schema, "' and @Schema='") + 15);
            schema = schema.Substring(0, StringUtility.IndexOf(schema, "'"));

            //Strip off object extra info
            objName = objName.Substring(StringUtility.IndexOf(objName, "[@Name='") + 8);
            // The table name is the first [@Name=' after the database marker, which is the table's
            // own name segment.
            objName = objName.Substring(0, StringUtility.IndexOf(objName, "'"));
        }
        catch (Exception ex)
        {
            LogHelper.LogException("Unable to get object's properties for copy links refactor;", ex);
            return;
        }

        try
        {
            // Only reached when parsing succeeded; any failure inside the refactoring is sorted
            // into a message or the exception reporter.
            RefactorManager.Instance.CopyOneToManyLinks(type, server, db, userName, password, schema, objName);
        }
        catch (Exception ex2)
        {
            HandleExceptionForRefactors(ex2);
        }
    }
    else
    {
        // Non-table nodes get a user message and a warning with the password masked.
        Messages.ShowMessage(GuiStrings.GUI_CANNOT_REFACTOR_REPLACE_ONE_TO_MANY, string.Empty);
        //Log Warning
        LogHelper.LogWarning(StringUtility.Format("Warning {0} for server = {1}, database = {2},  username = {3}, password = {4},objectSchema = {5}, objectName = {6}, objectType = {7}, refactorType = {8}",
            GuiStrings.GUI_CANNOT_REFACTOR_REPLACE_ONE_TO_MANY, server, db, userName, "***", schema, objName, type, "CopyOneTiMany"));
    }
}

/// <summary>
/// implements the Exec method of the IDTCommandTarget interface
/// this method gets called when a menu item is clicked
/// </summary>
/// <param name="cmdName"></param>
/// <param name="executeOption"></param>
/// <param name="variantIn"></param>
/// <param name="variantOut"></param>
/// <param name="handled"></param>
public void Exec(string cmdName, vsCommandExecOption executeOption, ref object variantIn, ref object variantOut, ref bool handled)
{
    // Set by the background-worker branches so that the finally block does not log a result before
    // the worker has finished; the worker logs its own outcome.
    var logged = false;

    try
    {
        // Product info is initialized on every command, so Exec works even if OnConnection's
        // initialization failed part-way.
        SelsaRen.Common.Misc.ProductInfo.Instance.Initialize(SelsaRen.Common.Misc.SelsaRenProductId.Refactor, Assembly.GetExecutingAssembly().GetName().Version);

        LogHelper.LogInformation(StringUtility.Format("Executing command {0}", cmdName));

        // handled stays false for branches that do nothing or return early, such as the FormatSql2
        // branch and failed connection checks.
        handled = false;

		// Commands are matched by prefix in this order, so the first matching branch wins; a new
		// command whose name starts with an existing one must be placed before it.
		if (StringUtility.StartsWith(cmdName, string.Format("{0}.{1}", m_addIn.ProgID, "RefactorAbout")))
		{
            RefactorManager.ShowAbout(null);

			handled = true;
		}
        else if (StringUtility.StartsWith(cmdName, string.Format("{0}.{1}", m_addIn.ProgID, "Options")))
        {
            // Reloads the saved shortcuts before the dialog opens, so the dialog and the later
            // rebuild see stored values.
            LoadSchortcuts(false);

            var form = new FormattingOptionsSecond();

            // A key combination counts as free when the refactor manager's lookup returns an empty
            // string; UpdateShortcuts(true) rebinds commands from the options held in memory
            // without reloading them from storage.
            form.ShortcutOptions.IsShortcutAvilable = shortcut => CheckShortcuts(shortcut).Length == 0;
            form.ShortcutOptions.SetShortcuts = () => UpdateShortcuts(true);
            RefactorManager.ShowFormattingOptionsDialog2(form);
            
            if (form.ShowDialog() == DialogResult.OK)
            {
                // The dialog's collection becomes the live profile set that the three Format SQL
                // menus are rebuilt from.
                m_profileCollection = form.Collection;

                RefactorManager.Instance.UpdateFormatSQLMenu(m_formatSqlMenu2, s_menus, m_addIn.ProgID, m_profileCollection,
                    m_chkFormatCode, m_txtFormatCode, m_addInMenu.CommandBar);

                RefactorManager.Instance.UpdateFormatSQLMenu(m_formatSqlMenu2Context, s_menus, m_addIn.ProgID, m_profileCollection,
                    m_chkFormatCode, m_txtFormatCode, m_addInMenu.CommandBar);

                // The toolbar's Format T-SQL popup is emptied by hand before rebuilding so the old
                // profile entries and the options entry are not duplicated.
                foreach (CommandBarControl control in ((CommandBarPopup)m_addinToolbar.Controls["Format T-SQL code"]).Controls)
                {
                    control.Delete();
                }

                RefactorManager.Instance.UpdateFormatSQLMenu(m_formatSqlMenuToolbar, s_menus, m_addIn.ProgID, m_profileCollection,
                    m_chkFormatCode, m_txtFormatCode, m_addinToolbar);

                // The options entry is put back inside the toolbar popup at position Count + 1,
                // right after the rebuilt profile entries.
                OptionsMenu cm = new OptionsMenu(m_dte, m_addIn)
                {
                    ParentPopup = m_formatSqlMenuToolbar,
                    SeparatorMenu = true
                };
                cm.AddCommand(m_addinToolbar, m_profileCollection.Count + 1);
            }

            handled = true;
        }
        else if (StringUtility.StartsWith(cmdName, string.Format("{0}.{1}", m_addIn.ProgID, "FormatSql2")))
        {
            //menus generated at runtime do not have the individual 'exec' events
            
        }
        else if (StringUtility.StartsWith(cmdName, string.Format("{0}.{1}", m_addIn.ProgID, "WildcardExpansion")))
        {
            // The wildcard-expansion refactoring runs on a background worker, and handled stays
            // false for this command.
            var worker = new BackgroundWorker();
            worker.DoWork += (s, e) =>
            {
                // Result starts as false and becomes true only after RefactorSQL returns; on an
                // exception e.Error is set, and the completion check reads Error first so it never
                // casts a missing result.
                e.Result = false;
                RefactorManager.Instance.RefactorSQL(RefactoringType.ExpandWildcards);
                e.Result = true;
            };
            worker.RunWorkerCompleted += (s, e) =>
            {
                bool success = e.Error == null && (bool)e.Result;
                LogHelper.LogInformation(StringUtility.Format("Test: Command {0} {1}", cmdName, success?"handled":"not handled"));
            };
            logged = true;
            worker.RunWorkerAsync();
        }

        else if (StringUtility.StartsWith(cmdName, string.Format("{0}.{1}", m_addIn.ProgID, "ObjectNameQualifying")))
        {
            // Name qualification runs synchronously on the current thread, unlike wildcard
            // expansion and the unused-variable search.
            RefactorManager.Instance.RefactorSQL(RefactoringType.QualifyName);

            handled = true;
        }
        else if (StringUtility.StartsWith(cmdName, string.Format("{0}.{1}", m_addIn.ProgID, "EncapsulateAsView")))
        {
            // The evaluation gate returns true, so the encapsulation always runs.
            if (!ShowEvaluationFormWrapper()) return;

            RefactorManager.Instance.RefactorSQL(RefactoringType.EncapsulateAsView);

            handled = true;
        }
        else if (StringUtility.StartsWith(cmdName, string.Format("{0}.{1}", m_addIn.ProgID, "EncapsulateAsSP")))
        {
            if (!ShowEvaluationFormWrapper()) return;

            RefactorManager.Instance.RefactorSQL(RefactoringType.EncapsulateAsSp);

            handled = true;
        }
        else if (StringUtility.StartsWith(cmdName, string.Format("{0}.{1}", m_addIn.ProgID, "EncapsulateAsTableInlineFunction")))
        {
            if (!ShowEvaluationFormWrapper()) return;

            RefactorManager.Instance.RefactorSQL(RefactoringType.EncapsulateAsTableInlineFunction);

            handled = true;
        }
        else if (StringUtility.StartsWith(cmdName, string.Format("{0}.{1}", m_addIn.ProgID, "EncapsulateAsScalarInlineFunction")))
        {
            if (!ShowEvaluationFormWrapper()) return;

            RefactorManager.Instance.RefactorSQL(RefactoringType.EncapsulateAsScalarInlineFunction);

            handled = true;
        }
        else if (StringUtility.StartsWith(cmdName, string.Format("{0}.{1}", m_addIn.ProgID, "CopyCodeTemplates")))
        {
            // After OK the code-as settings are saved and the Copy Code As menu is rebuilt from
            // them.
            LanguageOptions frmLang = new LanguageOptions();
            if (frmLang.ShowDialog() == DialogResult.OK)
            {
                RefactorManager.Instance.SaveSqlCodeAsSettings();
                RefactorManager.Instance.UpdateCopySqlCodeMenu(null, s_menus, m_addIn.ProgID, m_addInMenu.CommandBar);
            }
            handled = true;
        }
        else if (StringUtility.StartsWith(cmdName, string.Format("{0}.{1}", m_addIn.ProgID, "CopyCodeLang")))
        {
            // Runtime-generated commands end in _n, where n is the language's index; for a command
            // ending in _2 the third language is chosen. A suffix such as _12 does not match _2,
            // so each index maps to one entry.
            LanguageSettings lang = null;

            for (int n = 0; n < CopySqlCode.Instance.LangSettingList.Count; n++)
            {
                if (StringUtility.EndsWith(cmdName, StringUtility.Format("_{0}", n)))
                {
                    lang = CopySqlCode.Instance.LangSettingList[n];
                    break;
                }
            }

            // An unknown suffix leaves lang null, so nothing runs and handled stays false.
            if (lang != null)
            {
                // The chosen language is enabled before the copy runs.
                lang.IsEnable = true;
                RefactorManager.Instance.CopySqlCodeAs(lang);
                handled = true;
            }
        }
        else if (StringUtility.StartsWith(cmdName, string.Format("{0}.{1}", m_addIn.ProgID, "FormatProfile")))
        {
            FormatOptionsProfile2 profile = null;

            // Profiles are reloaded from storage, so the index in the command name is resolved
            // against the saved list, not the list held in memory.
            LoadProfiles();

            // Same _n suffix lookup as the language commands: a command ending in _0 formats with
            // the first profile.
            for (int n = 0; n < m_profileCollection.Count; n++)
            {
                if (StringUtility.EndsWith(cmdName, StringUtility.Format("_{0}", n)))
                {
                    profile = m_profileCollection[n];
                    break;
                }
            }

            if (profile != null)
            {
                RefactorManager.FormatSQL(profile);
                handled = true;
            }
        }
        else if (StringUtility.StartsWith(cmdName, string.Format("{0}.{1}", m_addIn.ProgID, "SupportCenter")))
        {
            AddinWrapper.SupportCenter();

            handled = true;
        }
        else if (StringUtility.StartsWith(cmdName, string.Format("{0}.{1}", m_addIn.ProgID, "ContactUs")))
        {
            AddinWrapper.ContactUs();

            handled = true;
        }
        else if (StringUtility.StartsWith(cmdName, string.Format("{0}.{1}", m_addIn.ProgID, "ProductPage")))
        {
            AddinWrapper.ProductPage();

            handled = true;
        }
        else if (StringUtility.StartsWith(cmdName, string.Format("{0}.{1}", m_addIn.ProgID, "SendLogs")))
        {
            // Packs the log files with the SSMS main window as owner.
            SelsaRen.Common.UI.Classes.LogFilesCollector.PackLogFiles(ServiceCache.MainShellWindow, null);
            
            handled = true;
        }
        else if (StringUtility.StartsWith(cmdName, string.Format("{0}.{1}", m_addIn.ProgID, "CheckForUpdates")))
        {
	        // false marks this as a user-started update check, unlike the startup check in
	        // OnStartupComplete which passes true.
	        AddinWrapper.CheckForUpdates(ServiceCache.MainShellWindow, false);
            
            handled = true;
        }
        else if (StringUtility.StartsWith(cmdName, string.Format("{0}.{1}", m_addIn.ProgID, "Help")))
        {
	        AddinWrapper.Help();

            handled = true;
        }
        else if (StringUtility.StartsWith(cmdName, string.Format("{0}.{1}", m_addIn.ProgID, "AddSurrogateKey")))
        {
            // The database refactorings below all follow one pattern: parse the selected node,
            // confirm the server is shown in Object Explorer, then pass the node's context path
            // with its short type and credentials.
            NodeInformationParser objInfo = new NodeInformationParser(SsmsManager.CurrentNodeInfo);
            // When extraction fails, the only feedback is the not-connected message, and only if
            // no server is found.
            if (objInfo.ExtractBasicNodeData())
            {
                if (!GetIsServerConnected(objInfo.Server, true))
                {
                    Messages.ShowMessage(GuiStrings.OE_NOT_CONNECTED, string.Empty);
                    // Returning here still runs the finally block, which logs the command as not
                    // handled.
                    return;
                }

                // The node type is turned into the short names (Table, Procedure, Function and so
                // on) that the Invoke methods compare against.
                string sType = NodeInformationParser.GetShortTypeFromNodeType(objInfo.NodeType);
                string sContext = string.Empty;
                // The context stays empty if the current node info is null, which makes the Invoke
                // method's parsing fail and log.
                if (SsmsManager.CurrentNodeInfo != null)
                    sContext = SsmsManager.CurrentNodeInfo.Context;

                InvokeAddSurrogateKey(sContext, sType, objInfo.Username, objInfo.Password, objInfo.Server);
                handled = true;
            }
            else if (!GetIsServerConnected(objInfo.Server, true))
                Messages.ShowMessage(GuiStrings.OE_NOT_CONNECTED, string.Empty);
        }
        else if (StringUtility.StartsWith(cmdName, string.Format("{0}.{1}", m_addIn.ProgID, "ChangeParameters")))
        {
            NodeInformationParser objInfo = new NodeInformationParser(SsmsManager.CurrentNodeInfo);
            if (objInfo.ExtractBasicNodeData())
            {
                if (!GetIsServerConnected(objInfo.Server,true))
                {
                    Messages.ShowMessage(GuiStrings.OE_NOT_CONNECTED, string.Empty);
                    return;
                }

                string sType = NodeInformationParser.GetShortTypeFromNodeType(objInfo.NodeType);
                string sContext = string.Empty;
                if (SsmsManager.CurrentNodeInfo != null)
                    sContext = SsmsManager.CurrentNodeInfo.Context;

                InvokeChangeParameters(sContext, sType, objInfo.Username, objInfo.Password, objInfo.Server);
                handled = true;
            }
            else if (!GetIsServerConnected(objInfo.Server, true))
                Messages.ShowMessage(GuiStrings.OE_NOT_CONNECTED, string.Empty);
        }
        else if (StringUtility.StartsWith(cmdName, string.Format("{0}.{1}",m_addIn.ProgID,"SafeRename")))
        {
            NodeInformationParser objInfo = new NodeInformationParser(SsmsManager.CurrentNodeInfo);
            if (objInfo.ExtractBasicNodeData())
            {
                if (!GetIsServerConnected(objInfo.Server,true))
                {
                    Messages.ShowMessage(GuiStrings.OE_NOT_CONNECTED, string.Empty);
                    return;
                }

                string sType = NodeInformationParser.GetShortTypeFromNodeType(objInfo.NodeType);
                string sContext = string.Empty;
                if (SsmsManager.CurrentNodeInfo != null)
                    sContext = SsmsManager.CurrentNodeInfo.Context;

                InvokeSmartRename(sContext, sType, objInfo.Username, objInfo.Password, objInfo.Server);
                handled = true;
            }
            else if (!GetIsServerConnected(objInfo.Server, true))
                Messages.ShowMessage(GuiStrings.OE_NOT_CONNECTED, string.Empty);
        }
        else if (StringUtility.StartsWith(cmdName, string.Format("{0}.{1}", m_addIn.ProgID, "ReplaceOneToManyLink")))
        {
            NodeInformationParser objInfo = new NodeInformationParser(SsmsManager.CurrentNodeInfo);
            if (objInfo.ExtractBasicNodeData())
            {
                if (!GetIsServerConnected(objInfo.Server,true))
                {
                    Messages.ShowMessage(GuiStrings.OE_NOT_CONNECTED, string.Empty);
                    return;
                }

                string sType = NodeInformationParser.GetShortTypeFromNodeType(objInfo.NodeType);
                string sContext = string.Empty;
                if (SsmsManager.CurrentNodeInfo != null)
                    sContext = SsmsManager.CurrentNodeInfo.Context;

                InvokeReplaceOneToManyLinks(sContext, sType, objInfo.Username, objInfo.Password, objInfo.Server);
                handled = true;
            }
            else if (!GetIsServerConnected(objInfo.Server, true))
                Messages.ShowMessage(GuiStrings.OE_NOT_CONNECTED, string.Empty);
        }
        else if (StringUtility.StartsWith(cmdName, string.Format("{0}.{1}", m_addIn.ProgID, "UnusedVariablesAndParameters")))
        {
            if (!ShowEvaluationFormWrapper()) return;

            var worker = new BackgroundWorker();
            worker.DoWork += (s, e) =>
            {
                e.Result = false;
                RefactorManager.Instance.RefactorSQL(RefactoringType.FindUnusedVariablesAndParameters);
                e.Result = true;
            };
            worker.RunWorkerCompleted += (s, e) =>
            {
                bool success = e.Error == null && (bool)e.Result;
                LogHelper.LogInformation(StringUtility.Format("Test: Command {0} {1}", cmdName, success?"handled":"not handled"));
            };
            logged = true;
            worker.RunWorkerAsync();
        }
        else if (StringUtility.StartsWith(cmdName, string.Format("{0}.{1}", m_addIn.ProgID, "SplitTable")))
        {
            NodeInformationParser objInfo = new NodeInformationParser(SsmsManager.CurrentNodeInfo);
            if (objInfo.ExtractBasicNodeData())
            {
                if (!GetIsServerConnected(objInfo.Server, true))
                {
                    Messages.ShowMessage(GuiStrings.OE_NOT_CONNECTED, string.Empty);
                    return;
                }

                string sType = NodeInformationParser.GetShortTypeFromNodeType(objInfo.NodeType);
                string sContext = string.Empty;
                if (SsmsManager.CurrentNodeInfo != null)
                    sContext = SsmsManager.CurrentNodeInfo.Context;

                InvokeSplitTable(sContext, sType, objInfo.Username, objInfo.Password, objInfo.Server);
                handled = true;
            }
            else if (!GetIsServerConnected(objInfo.Server, true))
                Messages.ShowMessage(GuiStrings.OE_NOT_CONNECTED, string.Empty);
        }
        else if (StringUtility.StartsWith(cmdName, StringUtility.Format("{0}.{1}", m_addIn.ProgID, GuiStrings.BATCH_FORMATTING_MENU_SHORTNAME)))
        {
            // Opens the batch-formatting dialog modally over the SSMS main window; handled is not
            // set for this command.
            BatchFormattingForm formatSQLForm = new BatchFormattingForm();
            
            formatSQLForm.ShowDialog(ServiceCache.MainShellWindow);
        }
        
	}
    catch (Exception ex)
    {
        // Any exception from a branch is sorted into a message or the reporter, and the command is
        // marked handled so the host does not process it again.
        HandleExceptionForRefactors(ex);
        handled = true;
    }
    finally
    {
        // Background-worker commands skip this log line because their completion handler writes
        // one.
        if (!logged)
        {
            LogHelper.LogInformation(StringUtility.Format("Command {0} {1}", cmdName, handled ? "handled" : "not handled"));
        }
    }
}

// Not used
public void OnAddInsUpdate(ref Array custom)
{
}

// Not used; see OnStartupComplete instead
public void OnBeginShutdown(ref Array custom)
{
}

/// <summary>
/// Handles the OnConnection event called by the DTE2 ojbect
/// </summary>
/// <param name="application">DTE2 object reference</param>
/// <param name="connectMode">connection mode from VS</param>
/// <param name="addInInst">AddIn object reference</param>
/// <param name="custom">Unknown/Not implemented by EnvDTE</param>
public void OnConnection(object application, Extensibility.ext_ConnectMode connectMode, object addInInst, ref Array custom)
{
    // Any failure here is reported, and if showing the reporter itself fails, both exceptions are
    // written to the log instead.
    try
    {
        SelsaRen.Common.Misc.ProductInfo.Instance.Initialize(SelsaRen.Common.Misc.SelsaRenProductId.Refactor, Assembly.GetExecutingAssembly().GetName().Version);

        m_addIn = addInInst as AddIn;

        // When the host passes no DTE2 object, the one from the service cache is used.
        m_dte = application as DTE2;

        ProductHelp.DefaultHelpUrl = HelpLinks.REFACTOR_HELP;

        if (m_dte == null)
        {
            m_dte = ServiceCache.ExtensibilityModel.DTE as DTE2;
        }

        //Initialize refactor manager and set the current IDE to SSMS;
        RefactorManager.Instance.Initialize(m_dte);

        // Create the menus and the toolbar
        if (connectMode == Extensibility.ext_ConnectMode.ext_cm_Startup ||
            connectMode == Extensibility.ext_ConnectMode.ext_cm_AfterStartup)
        {
            // The main menu must come first: it loads the shortcuts and profiles that the context
            // menu and toolbar reuse.
            AddToMainMenu();
            AddToContextMenu();
            AddToolbar();

            var objectExplorer = (IObjectExplorerService)ServiceCache.ServiceProvider.GetService(typeof(IObjectExplorerService));
            SetObjectExplorerEventProvider(objectExplorer);

            // Object Explorer context-menu clicks are routed to SsmsManager_MenuItemClicked.
            SsmsManager.OnMenuItemClicked += SsmsManager_MenuItemClicked;
        }
    }
    catch (Exception ex)
    {
        try
        {
            Utils.DisplayExceptionReporter(ex);
        }
        catch (Exception ex2)
        {
            LogHelper.LogException("OnConnection: Error displaying exception reporter", ex2);
            LogHelper.LogException("OnConnection: Original exception was", ex);
        }
    }
}

public void QueryStatus(string commandName, vsCommandStatusTextWanted neededText, ref vsCommandStatus status, ref object commandText)
{
    // Every command is reported as supported and enabled, whatever its name or the editor's state.
    status = vsCommandStatus.vsCommandStatusSupported | vsCommandStatus.vsCommandStatusEnabled;
}

/// <summary>
/// Returns the SeparatorMenu flag of the first registered item whose button text matches the
/// caption; a caption with no match gives false, so no separator is drawn.
/// </summary>
private bool DoesCommandBeginGroup(string commandCaption, Dictionary<string, AddInMenuItemBase> dict)
{
    bool result = false;

    foreach (var kvp in dict)
    {
        if (StringUtility.Compare(kvp.Value.ButtonText, commandCaption, true) == 0)
        {
            result = kvp.Value.SeparatorMenu;
            break;
        }
    }

    return result;
}

/// <summary>
/// Called by MSVS when the user shuts down the application
/// </summary>
/// <param name="removeMode"></param>
/// <param name="custom"></param>
public void OnDisconnection(Extensibility.ext_DisconnectMode removeMode, ref Array custom)
{
    // Removes each registered command, then saves the toolbar's position and visibility before the
    // layout is saved.
    try
    {
        foreach (AddInMenuItemBase item in s_menus.Values)
        {
            item.DeleteCommand();
        }

        if (m_addinToolbar != null)
        {
            // The position is stored as the enum name, for example msoBarLeft, which
            // ToolbarPosition turns back into the enum on the next start.
            ApplicationOptions.Instance.Public.ToolbarOpt.ToolbarPositionSSMS =
                m_addinToolbar.Position.ToString();
            ApplicationOptions.Instance.Public.ToolbarOpt.ToolbarVisibilitySSMS = m_addinToolbar.Visible;
            ApplicationOptions.Instance.Save();
        }

        //Save the main form position and size when the application is closing.
        SelsaRen.Common.Misc.LayoutStorage.Instance.Save();
    }
    catch (Exception ex)
    {
        LogHelper.LogException("Error during disconnection procedure; ", ex);
    }

    // The mutex is closed outside the try block, so it is released even when saving fails.
    if (m_isReadyMutex != null)
        m_isReadyMutex.Close();
}

/// <summary>
/// Called when the host Shell has been fully-initialized
/// </summary>
/// <param name="custom"></param>
public void OnStartupComplete(ref Array custom)
{
    try
    {
        // Reads the Object Explorer's private tree field by reflection; it is named tree in some
        // SSMS builds and objectExplorerTree in others, hence the second lookup.
        IObjectExplorerService objectExplorer =
            (IObjectExplorerService)ServiceCache.ServiceProvider
                .GetService(typeof(IObjectExplorerService));

        FieldInfo fi = objectExplorer.GetType().GetField(
            "tree", BindingFlags.Instance | BindingFlags.NonPublic);
        if (fi == null)
        {
            fi = objectExplorer.GetType().GetField(
                "objectExplorerTree", BindingFlags.Instance | BindingFlags.NonPublic);
        }
        TreeView treeView = fi.GetValue(objectExplorer) as TreeView;
        // From here on the tree lookups in GetChildNodeByContext and CountTreeNodes can work.
        m_marshallingControl = treeView;

        bool createdMutex;
        // Created with initial ownership held by this thread until OnDisconnection closes it.
        m_isReadyMutex = new Mutex(true, MUTEX_NAME, out createdMutex);

        ApplicationOptions.Instance.Load();

        // Needs the toolbar built by AddToolbar during OnConnection; without it this access throws
        // and the exception reporter is shown.
        m_addinToolbar.Visible = ApplicationOptions.Instance.Public.ToolbarOpt.ToolbarVisibilitySSMS;
        m_addinToolbar.Controls["Format T-SQL code"].BeginGroup = true;
        // The toolbar is moved right and then left before the saved position from m_lastPosition
        // is applied.
        m_addinToolbar.Position = MsoBarPosition.msoBarRight;
        m_addinToolbar.Position = MsoBarPosition.msoBarLeft;

        m_addinToolbar.Position = m_lastPosition;

        // Check for a new version on startup
        AddinWrapper.CheckForUpdates(ServiceCache.MainShellWindow, true);
    }
    catch (Exception ex)
    {
        Utils.DisplayExceptionReporter(ex);
    }
}

#region Managing add-in's item on SSMS's menu

/// <summary>
/// Invoke smartRename function
/// </summary>
/// <param name="contextString"></param>
/// <param name="type"></param>
/// <param name="userName"></param>
/// <param name="password"></param>
/// <param name="server"></param>
private static void InvokeSmartRename(string contextString, string type, string userName, string password, string server)
{
    // Resolves the selected node into the names SmartRename needs. Columns and parameters carry a
    // parent object and schema; other objects carry their own schema and name. Only Table, View,
    // Procedure, Function, Column and Parameter are accepted.
    LogHelper.LogInformation("Refactor SmartRename is called.");

    string database = null;
    string schema = null;
    string objName = null;
    string parentSchema = null;
    string parentObjectName = null;
    string columnName = null;

    string[] allowedTypes = { "Table", "View", "Procedure", "Function", "Column", "Parameter" };

    if (!ShowEvaluationFormWrapper()) return;

    // in earlier versions of SSMS there was no "Column" type on context so this catches that scenario
    if (StringUtility.Compare(type,"Table") == 0 && contextString.Contains("/Column[@Name='"))
    {
        type = "Column";
    }

    // A procedure or function context with a Param segment is renamed as a parameter.
    if (StringUtility.Compare(type,"Procedure") == 0 || StringUtility.Compare(type, "Function") == 0)
    {
        if (contextString.Contains("/Param[@Name="))
        {
            type = "Parameter";
        }
    }

    // Types outside the allowed list get a message and no refactoring.
    if (Array.IndexOf(allowedTypes, type) < 0)
    {
        Messages.ShowMessage(GuiStrings.GUI_CANNOT_REFACTOR_SMART_RENAME, string.Empty);
        return;
    }

    //check if OE item selected is a column or parameter
    if (type == "Column" || type == "Parameter")
    {
        // Cuts are first made by marker, as in InvokeSplitTable, then parent and child names are
        // replaced by the NodeInformationParser results.
        try
        {
            //db
            database = contextString.Substring(StringUtility.IndexOf(contextString, "]/Database[@Name='") + 18);

            //Schema
            schema = database.Substring(StringUtility.IndexOf(database, "' and @Schema='") + 15);

            //Table or SP or Function name
            parentObjectName = database.Substring(StringUtility.IndexOf(database, "[@Name='") + 8);

            columnName = parentObjectName.Substring(StringUtility.IndexOf(parentObjectName, "[@Name='") + 8);

            //Strip off database extra info
            database = database.Substring(0, StringUtility.IndexOf(database, "'"));
            schema = schema.Substring(0, StringUtility.IndexOf(schema, "'"));

            //Strip off object extra info
            parentObjectName = parentObjectName.Substring(0, StringUtility.IndexOf(parentObjectName, "'"));
            columnName = columnName.Substring(0, StringUtility.IndexOf(columnName, "'"));

            var np = new NodeInformationParser(contextString);
			if (StringUtility.Compare(type, "Column") == 0)
			{
				//Table name
				parentObjectName = np.ExtractTableName();

				// A column's parent may be a view: when no table name is found, the view name is
				// used.
				if (StringUtility.Compare(parentObjectName, string.Empty) == 0)
					parentObjectName = np.ExtactView();

				//Column name
				columnName = np.ExtractColumnName();
			}
			else
			{
				//Parameter name
				columnName = np.ExtractParameterName();

				//Stored procedure or function name
				parentObjectName = np.ExtractStoredProcedureOrFunction();
			}
        }
        catch (Exception ex)
        {
            LogHelper.LogException("Unable to get parent object's properties for safe rename;", ex);
            return;
        }
    }
    else
    {
        // Uses ordinal IndexOf; the schema lands in parentSchema while schema stays null, and the
        // parser's Name replaces objName when basic extraction works.
        try
        {
            //DB
            database = contextString.Substring(contextString.IndexOf("]/Database[@Name='", StringComparison.Ordinal) + 18);
            parentSchema = database;
            objName = database;
            database = database.Substring(0, database.IndexOf("'", StringComparison.Ordinal));

            //Schema parentSchema
            parentSchema = parentSchema.Substring(parentSchema.IndexOf("' and @Schema='") + 15);
            parentSchema = parentSchema.Substring(0, parentSchema.IndexOf("'"));

            //obj name
            objName = objName.Substring(objName.IndexOf("[@Name='") + 8);
            objName = objName.Substring(0, objName.IndexOf("'"));

            var np = new NodeInformationParser(contextString);
            if (np.ExtractBasicNodeData())
            {
                objName = np.Name;
            }
        }
        catch (Exception ex)
        {
            LogHelper.LogException("Unable to get object's properties for safe rename;", ex);
            return;
        }
    }

    try
    {
        // The last two arguments fall back: for a table or procedure, schema and columnName are
        // null, so parentSchema and objName are passed; for a column both come from the parsed
        // column path.
        RefactorManager.Instance.SmartRename(type, server, database, userName, password, schema, parentObjectName, (schema ?? parentSchema), (columnName ?? objName));
    }
    catch (Exception ex)
    {
        HandleExceptionForRefactors(ex);
    }
}

/// <summary>
/// Accepts only Procedure and Function, resolves the real object name through
/// NodeInformationParser, refuses CLR objects and aggregates, then runs the parameter-removal
/// refactoring.
/// </summary>
private static void InvokeChangeParameters(string contextString, string type, string userName, string password, string server)
{
    LogHelper.LogInformation("Refactor Change parameters is called.");

    string db,schema,objName;
    string parameterName = null;

    string[] allowedTypes = { "Procedure", "Function" };

    if (!ShowEvaluationFormWrapper()) return;

    // Other types show a message and return before any parsing.
    if (Array.IndexOf(allowedTypes, type) < 0)
    {
        Messages.ShowMessage(GuiStrings.GUI_CANNOT_REFACTOR_CHANGE_PARAMMETERS, string.Empty);
        return;
    }

    try
    {
        //db
        db = contextString.Substring(StringUtility.IndexOf(contextString, "]/Database[@Name='") + 18);

        //Schema
        schema = db.Substring(StringUtility.IndexOf(db, "' and @Schema='") + 15);

        //Object name
        objName = db.Substring(StringUtility.IndexOf(db, "[@Name='") + 8);

        if (StringUtility.Compare(type, "Parameter", true) == 0)
        {
            parameterName = objName.Substring((StringUtility.IndexOf(objName, "[@Name='") + 8));
            parameterName = parameterName.Substring(0, parameterName.IndexOf("'", StringComparison.OrdinalIgnoreCase));
        }

        //Strip off database extra info
        db = db.Substring(0, StringUtility.IndexOf(db, "'"));
        schema = schema.Substring(0, StringUtility.IndexOf(schema, "'"));

        //Strip off object extra info
        objName = objName.Substring(0, StringUtility.IndexOf(objName, "'"));

        var np = new NodeInformationParser(contextString);
        // The context path decides the final type: a stored-procedure segment forces Procedure, a
        // function segment forces Function, and an aggregate keeps its type but takes the
        // aggregate's name.
        if (contextString.Contains("']/StoredProcedure[@Name='"))
        {
            type = "Procedure";
            objName = np.ExtractStoredProcedure();
        }
        else if (contextString.Contains("']/UserDefinedFunction[@Name='")
                 || contextString.Contains("']/UserDefinedAggregate[@Name='"))
        {
            if (contextString.Contains("']/UserDefinedAggregate[@Name='"))
            {
                objName = np.ExtractAggregate();
            }
            else
            {
                type = "Function";
                objName = np.ExtractFunction();
            }
        }

        // A session built from the parsed server and database supplies the connection string for
        // the CLR check.
        string connection = new SelsaRen.Common.Formatting.Helpers.Session(server, db, userName, password).CurrentSession.ConnectionString;
        try
        {
            // The returned code selects the message: AF for an aggregate, FS or FT for CLR
            // functions, PC for a CLR procedure; any of these stops the refactoring, and any other
            // value lets it continue.
            string isClr = Helper.IsClrFunctionOfType(connection, objName);
            switch (isClr)
            {
                case "AF":
                    Messages.ShowMessage(GuiStrings.GUI_AGGREGATE_CANNOT_MODIFY, string.Empty);
                    return;
                case "FS":
                case "FT":
                    Messages.ShowMessage(GuiStrings.GUI_CLR_FUNC_CANNOT_MODIFY, string.Empty);
                    return;
                case "PC":
                    Messages.ShowMessage(GuiStrings.GUI_CLR_PROC_CANNOT_MODIFY, string.Empty);
                    return;
            }
        }
        catch (Exception ex)
        {
            // A failed CLR check is only logged, and the refactoring still runs.
            LogHelper.LogException("InvokeChangeParameters", ex);
        }
    }
    catch (Exception ex)
    {
        // Failures from parsing or from building the session are logged, and the refactoring is
        // not started.
        LogHelper.LogException("Unable to get object's properties for remove parameter;", ex);
        return;
    }

    try
    {
        RefactorManager.Instance.RemoveParameter(type, server, db, userName, password, schema, objName, parameterName);
    }
    catch (Exception ex)
    {
        HandleExceptionForRefactors(ex);
    }
}

/// <summary>
/// Sorts refactoring failures by message text: a disabled server or missing permission shows the
/// exception, bad input shows just the message, and anything else opens the exception reporter.
/// </summary>
private static void HandleExceptionForRefactors(Exception ex)
{
    if (Helper.IsServerDisabled(ex.Message)
        || Helper.IsInsufficientPermission(ex.Message))
    {
        Messages.ShowException(ex, "");
    }
    else if (Helper.AreInputParameterIncorrect(ex.Message))
    {
        Messages.ShowMessage(ex.Message, string.Empty);
    }
    else
    {
        Utils.DisplayExceptionReporter(ex);
    }
}

/// <summary>
/// Invoke addSurrogat key function
/// </summary>
/// <param name="contextString"></param>
/// <param name="type"></param>
/// <param name="userName"></param>
/// <param name="password"></param>
/// <param name="server"></param>
private static bool InvokeAddSurrogateKey(string contextString, string type, string userName, string password, string server)
{
    // Takes the table's name, database and schema from NodeInformationParser instead of cutting
    // the context string, and returns false on every path.
    LogHelper.LogInformation("Refactor Add surrogate key is called.");

    string database = null;
    string schema = null;
    string objName = null;

    if (!ShowEvaluationFormWrapper()) return false;

    // This comparison passes no third argument, unlike the Table checks in InvokeSplitTable and
    // InvokeReplaceOneToManyLinks.
    if (StringUtility.Compare(type, "Table") == 0)
    {
        var np = new NodeInformationParser(contextString);
        if (np.ExtractBasicNodeData())
        {
            objName = np.Name;
            database = np.Database;
            schema = np.Schema;
        }
        else
        {
            // When extraction fails, the parser's last exception is logged and no refactoring
            // starts.
            LogHelper.LogException("Unable to get object's properties for Add surrogate key refactor;", np.LastException);
            return false;
        }

        try
        {
            RefactorManager.Instance.AddSurrogateKey(server, database, userName, password, schema, objName, type);
        }
        catch (Exception ex2)
        {
            HandleExceptionForRefactors(ex2);
        }
    }
    else
    {
        Messages.ShowMessage(GuiStrings.GUI_CANNOT_REFACTOR_ADD_SK, string.Empty);
        //Log Warning
        LogHelper.LogWarning(StringUtility.Format("Warning {0} for server = {1}, database = {2},  username = {3}, password = {4},objectSchema = {5}, objectName = {6}, objectType = {7}, refactorType = {8}",
            GuiStrings.GUI_CANNOT_REFACTOR_ADD_SK, server, database, userName, "***", schema, objName, type, "AddSurrogatKey"));
    }

    return false;
}

/// <summary>
/// Calls the node's public GetService for its IMenuHandler, then its non-public SetupMenuParent
/// with that handler, both by reflection, so that the node's context menu is built.
/// </summary>
private static void PopulateObjectExplorerTreeNodeMenu(TreeNode objectExplorerTreeNode)
{
    IMenuHandler menuHandler = (IMenuHandler)objectExplorerTreeNode.GetType().InvokeMember("GetService",
        BindingFlags.Instance | BindingFlags.Public | BindingFlags.InvokeMethod, null,
        objectExplorerTreeNode, new object[] { typeof(IMenuHandler) }, CultureInfo.InvariantCulture);
    objectExplorerTreeNode.GetType().InvokeMember("SetupMenuParent",
        BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.InvokeMethod, null,
        objectExplorerTreeNode, new object[] { menuHandler }, CultureInfo.InvariantCulture);
}

private static bool ShowEvaluationFormWrapper()
{
	// Always true, so every caller's early return is never taken.
	return true;
}

/// <summary>
/// Gets a string representation of the localized version of the specified toolbar name.
/// </summary>
/// <param name="name">The non-localized toolbar name</param>
private static string GetToolBarName(string name)
{
	// Get the resource manager for the string resources (that we'll need to use the correct language)
	try
	{
		var resourceManager = new ResourceManager("iucon.ssms.ObjectFinder.CommandBar", Assembly.GetExecutingAssembly());

		// Determine the language set in VSEnv.  There are some special cases here.
		var culture = new CultureInfo(ServiceCache.ExtensibilityModel.LocaleID);
		string languageName;
        if (culture.TwoLetterISOLanguageName == "zh")
		{
			languageName = culture.Parent.Name + "Tools";
		}
		else
		{
			languageName = culture.TwoLetterISOLanguageName + "Tools";
		}

		// Retrieve that toolbar name in the appropriate language and return it
		return resourceManager.GetString(languageName);
	}
	catch (ArgumentException)
	{
		return name;
	}
    catch (OutOfMemoryException)
    {
        return name;
    }
    catch (InvalidOperationException)
    {
        return name;
    }
    catch (MissingManifestResourceException)
	{
        return name;
    }
}

#endregion

/// <summary>
/// Initializes the Object Explorer selection event provider for versions prior to 2008 R2
/// </summary>
/// <param name="objectExplorer"></param>
private static void InitializeObjectExplorerEventProviderPreR2(IObjectExplorerService objectExplorer, Type type)
{
    // Attaches SsmsManager.NodeSelected to the interface's SelectionChanged event. Any failure is
    // logged and rethrown to OnConnection's handler.
    try
    {
        MethodInfo processNodeSelectionChanged =
            typeof(SsmsManager).GetMethod("NodeSelected",
                                          BindingFlags.Public | BindingFlags.Static);
        EventInfo selChanged = type.GetEvent("SelectionChanged",
                                             BindingFlags.Public | BindingFlags.Instance);
        Delegate selectionChangedDelegate = Delegate.CreateDelegate(
            selChanged.EventHandlerType, processNodeSelectionChanged);

        selChanged.AddEventHandler(objectExplorer, selectionChangedDelegate);
    }
    catch (Exception ex)
    {
        LogHelper.LogException(
            "(SsmsCommandTarget) Error initializing object explorer event provider, Pre-2008 R2", ex);
        throw;
    }
}
/// <summary>
/// Initializes the Object Explorer selection event provider for 2008 R2 and later
/// </summary>
/// <param name="objectExplorer"></param>
private static void InitializeObjectExplorerEventProviderR2(IObjectExplorerService objectExplorer)
{
    try
    {
        // Walks private SSMS internals by reflection: service, Container, Components, the first
        // component whose type name contains ContextService, its ObjectExplorerContext, and that
        // object's CurrentContextChanged event, which receives SsmsManager.NodeSelected.
        Type osType = Assembly.Load("Microsoft.SqlServer.Management.SqlStudio.Explorer")
            .GetType("Microsoft.SqlServer.Management.SqlStudio.Explorer.ObjectExplorerService");
        MethodInfo processNodeSelectionChanged =
            typeof(SsmsManager).GetMethod("NodeSelected",
                                          BindingFlags.Static | BindingFlags.Public);

        // Make sure OE is initialized before trying to get ContextService
        int count;
        INodeInformation[] nodes;
        // The selected nodes are read and discarded; the call makes Object Explorer initialize
        // before its context service is looked up.
        objectExplorer.GetSelectedNodes(out count, out nodes);

        PropertyInfo containerProperty = osType.GetProperty("Container",
                                                            BindingFlags.Instance | BindingFlags.Public);
        object objectExplorerContainer = containerProperty.GetValue(objectExplorer, null);

        PropertyInfo componentsProperty =
            (objectExplorerContainer.GetType()).GetProperty("Components",
                                                           BindingFlags.Instance |
                                                           BindingFlags.Public);
        ComponentCollection components =
            componentsProperty.GetValue(objectExplorerContainer, null) as ComponentCollection;

        object contextService = null;
        foreach (Component component in components)
        {
            if (component.GetType().FullName.Contains("ContextService"))
            {
                contextService = component;
                break;
            }
        }

        // Without the context service no selection hook can be attached, so this throws into the
        // logging catch, which rethrows.
        if (contextService == null)
            throw new Exception("Can't find ObjectExplorer ContextService.");

        PropertyInfo oeContext =
            contextService.GetType().GetProperty("ObjectExplorerContext",
                                                 BindingFlags.Instance |
                                                 BindingFlags.Public);
        object oeContextValue = oeContext.GetValue(contextService, null);
        EventInfo currentContextChanged = oeContextValue.GetType().GetEvent("CurrentContextChanged",
                                                                            BindingFlags.Instance |
                                                                            BindingFlags.Public);
        Delegate currentContextChangedDelegate =
            Delegate.CreateDelegate(currentContextChanged.EventHandlerType, processNodeSelectionChanged);
        currentContextChanged.AddEventHandler(oeContextValue, currentContextChangedDelegate);
    }
    catch (Exception ex)
    {
        LogHelper.LogException(
            "(SsmsCommandTarget) Error initializing object explorer event provider, 2008 R2", ex);
        // Rethrown so OnConnection shows the exception reporter.
        throw;
    }
}

/// <summary>
/// Entry point that expands all children when asked, by passing an empty index filter.
/// </summary>
private bool ExpandObjectExplorerTreeNode(TreeNode objectExplorerTreeNode, 
    bool populateMenu, bool expandChildren = false)
{
    return ExpandObjectExplorerTreeNode(objectExplorerTreeNode, populateMenu, expandChildren, new List<int>());
}

/// <summary>
/// Expands a lazy Object Explorer node, optionally recurses into its children, and builds the
/// node's context menu when populateMenu is set and processing succeeded. Returns false for
/// non-lazy or non-expandable nodes; with children expanded it returns the last processed child's
/// result.
/// </summary>
private bool ExpandObjectExplorerTreeNode(TreeNode objectExplorerTreeNode, 
    bool populateMenu, bool expandChildren, List<int> childIndices, 
    bool inheritPopulateMenu = true, bool inheritExpandChildren = false)
{
    const bool OK_TO_PROCESS = true;
    bool result = !OK_TO_PROCESS;
    LazyNode lazyNode = objectExplorerTreeNode as LazyNode;
    if (lazyNode == null)
        return result;

    if (lazyNode.Expandable)
    {
        // Expand only starts loading, so the loop pumps window messages until Expanding clears;
        // the node's children and menu are ready only after that.
        lazyNode.Expand();

        // Expand() is asynchronous, with the result that PopulateObjectExplorerTreeNodeMenu 
        // runs before the node is expanded.
        // Since that can't be tolerated, a workaround is to wait until Expand() completes 
        // before continuing the menu population
        while (lazyNode.Expanding)
            Application.DoEvents();

        // Note that populateMenu on entry shouldn't be confused with what will be the case on entry
        // to ExpandObjectExplorerTreeNode on any child nodes. (E.g., because a parent node does not
        // pass the test for population, there is no reason why a child node should not be considered.)
        // Therefore, in the foreach loop, we need to assess whether to inherit populateMenu from the
        // parent node's setting or use the child node's setting.
        // Likewise with expandChildren.

        if (expandChildren)
        {
            foreach (LazyNode node in lazyNode.Nodes)
            {
                // An empty index list selects every child; otherwise only children whose Index is
                // listed are processed.
                if ((childIndices.Count == 0) 
                || (childIndices.Contains(node.Index)))
                {
                    // Inside this branch expandChildren is true, so children take the inherited
                    // flags; with the defaults a child's menu is populated but its own children
                    // are not expanded, which limits recursion to one level.
                    bool childPopulateMenu = populateMenu ? inheritPopulateMenu : false;
                    bool childExpandChildren = expandChildren ? inheritExpandChildren : false;

                    result = ExpandObjectExplorerTreeNode(node, 
                        childPopulateMenu, childExpandChildren, new List<int>(),
                        inheritPopulateMenu, inheritExpandChildren);
                }
            }
        }
        else
        {
            // Without recursion, an expandable node counts as processed once it is expanded.
            result = OK_TO_PROCESS;
        }
    }

    // A node that is not expandable leaves result false, so its menu is not populated.
    if (populateMenu)
    {
        if (result)
            PopulateObjectExplorerTreeNodeMenu(lazyNode);
    }

    return result;
}

/// <summary>
/// This function returns the specified child of the passed in TreeNode 
/// based on a match of the TreeNode's context property,
/// or the top-level node of the Object Explorer if the passed in TreeNode is null.
/// Exmple of passing in null returning the server node:
///  Query_("Server[@Name='SERVER01\\SQL2008']",_) |> GetChildNodeByContext(null).
/// Example of passing in a server node returning the job server node:
///  Query_("Server[@Name='SERVER01\\SQL2008']/JobServer",_) |> GetChildNodeByContext(parentNode).
/// </summary>
/// <param name="parentNode">The parent to locate the child within</param>
private TreeNode GetChildNodeByContext(TreeNode parentNode, string objectName)
{
    // With a null parent, searches the top-level nodes for Server[@Name='objectName']; with a
    // parent, it expands that parent and searches its children for the job-server path. Each
    // node's context is read through a reflective GetService call, and the last matching node is
    // returned.
    TreeNodeCollection children;

    TreeNode result = null;
    INodeInformation nodeInfo;
    string targetObject;

    if (parentNode == null)
    {
        // null as parentNode indicates the top-level node should be used as the source of tree nodes to search.
        TreeView innerControl = MarshallingControl as TreeView;
        // Requires MarshallingControl to hold the tree view; when it is null, this line throws and
        // the caller's catch handles it.
        children = innerControl.Nodes;

        // Walk the top-level tree for SQL Server nodes only
        targetObject = StringUtility.Format(SERVER_CONTEXT_PATTERN, objectName);
    }
    else
    {
        // Children of a lazy node exist only after expansion, so the parent is expanded without
        // populating its menu.
        ExpandObjectExplorerTreeNode(parentNode, false);
        children = parentNode.Nodes;
        targetObject = StringUtility.Format(JOB_SERVER_CONTEXT_PATTERN, objectName);
    }

    foreach (TreeNode node in children)
    {
        nodeInfo = (INodeInformation)node.GetType().InvokeMember("GetService"
            , BindingFlags.InvokeMethod
            , null
            , node
            , new object[] { typeof(INodeInformation) }
            , CultureInfo.InvariantCulture
            );
        // There is no break, so if several nodes match, the last one wins.
        if (StringUtility.Compare(nodeInfo.Context, targetObject, true) == 0)
        {
            result = node;
        }
    }

    // A miss is logged as a warning and returns null, which GetIsServerConnected reads as not
    // connected.
    if (result == null)
        LogHelper.LogWarning(StringUtility.Format("GetChildNodeByContext: Explorer node with context '{0}' for object named '{1}' was not found.", targetObject, objectName));

    return result;
}

/// <summary>
/// This function counts the immediate child objects of parentNode.
/// Exmple of passing in null to tally the server nodes:
///  Query_("Server",_) |> CountTreeNodes(null).
/// Example of passing in a server node returning the database nodes:
///  Query_("Server/Database",_) |> CountTreeNodes(parentNode).
/// </summary>
/// <param name="parentNode">The parent to start counting the children within</param>
private int CountTreeNodes(TreeNode parentNode)
{
    //this function is a modified version of GetChildNodeByContext
    TreeNodeCollection children;

    int result = 0;

    try
    {
        if (parentNode == null)
        {
            // null as parentNode indicates the top-level node has to be used as the source of tree nodes.
            TreeView innerControl = MarshallingControl as TreeView;
            children = innerControl.Nodes;
        }
        else
        {
            // The parent is expanded first so its lazy children exist before they are counted.
            ExpandObjectExplorerTreeNode(parentNode, false);
            children = parentNode.Nodes;
        }

        result += children.Count;
    }
    catch (Exception ex)
    {
        LogHelper.LogException("Error in CountTreeNodes", ex);
    }

    return result;
}

/// <summary>
/// Returns the refactor manager's answer for a key combination; the Options dialog treats an empty
/// string as meaning the key is free.
/// </summary>
private string CheckShortcuts(string shortcut)
{
    return RefactorManager.Instance.InvokeOptions(shortcut);
}

/// <summary>
/// Keeps the text and returns true when the key is free; otherwise clears the text and returns
/// false.
/// </summary>
private bool ReturnShortcuts(ref string text)
{
    if (RefactorManager.Instance.InvokeOptions(text).Length == 0)
    {
        return true;
    }
    else
    {
        text = string.Empty;
        return false;
    }
}

/// <summary>
/// Copies every shortcut flag and key text from the public options into fields. With IsTemp false
/// the options are first reloaded from storage; with true the values held in memory are used, for
/// example edits the Options dialog has not yet saved.
/// </summary>
private void LoadSchortcuts(bool IsTemp)
{
    if (!IsTemp)
    {
        ApplicationOptions.Instance.Load();
    }

    m_chkSplit = ApplicationOptions.Instance.Public.ShortcutOptionsPublic.CheckSplitTable;
    m_chkRename = ApplicationOptions.Instance.Public.ShortcutOptionsPublic.CheckSmartRename;
    m_chkSurogate = ApplicationOptions.Instance.Public.ShortcutOptionsPublic.CheckAddKey;
    m_chkParameters = ApplicationOptions.Instance.Public.ShortcutOptionsPublic.CheckChangeParameters;
    m_chkOneMany = ApplicationOptions.Instance.Public.ShortcutOptionsPublic.CheckReplaceRelationship;
    m_chkFormatCode = ApplicationOptions.Instance.Public.ShortcutOptionsPublic.CheckFormatSql;
    m_chkUnusedVar = ApplicationOptions.Instance.Public.ShortcutOptionsPublic.CheckFindUnused;
    m_chkWildCards = ApplicationOptions.Instance.Public.ShortcutOptionsPublic.CheckExpandWildcards;
    m_chkObjNames = ApplicationOptions.Instance.Public.ShortcutOptionsPublic.CheckQualifyName;
    m_chkScript = ApplicationOptions.Instance.Public.ShortcutOptionsPublic.CheckFormatFiles;

    m_txtSplit = ApplicationOptions.Instance.Public.ShortcutOptionsPublic.SplitTable;
    m_txtRename = ApplicationOptions.Instance.Public.ShortcutOptionsPublic.SmartRename;
    m_txtSurogate = ApplicationOptions.Instance.Public.ShortcutOptionsPublic.AddKey;
    m_txtParameters = ApplicationOptions.Instance.Public.ShortcutOptionsPublic.ChangeParameters;
    m_txtOneMany = ApplicationOptions.Instance.Public.ShortcutOptionsPublic.ReplaceRelationship;
    m_txtFormatCode = ApplicationOptions.Instance.Public.ShortcutOptionsPublic.FormatSql;
    m_txtUnusedVar = ApplicationOptions.Instance.Public.ShortcutOptionsPublic.FindUnused;
    m_txtWildCards = ApplicationOptions.Instance.Public.ShortcutOptionsPublic.ExpandWildcards;
    m_txtObjNames = ApplicationOptions.Instance.Public.ShortcutOptionsPublic.QualifyName;
    m_txtScript = ApplicationOptions.Instance.Public.ShortcutOptionsPublic.FormatFiles;

    m_chkEncapsulateProc = ApplicationOptions.Instance.Public.ShortcutOptionsPublic.CheckStoredProcedure;
    m_chkEncapsulateScalarFunc = ApplicationOptions.Instance.Public.ShortcutOptionsPublic.CheckScalarInline;
    m_chkEncapsulateTableFunc = ApplicationOptions.Instance.Public.ShortcutOptionsPublic.CheckTableInline;
    m_chkEncapsulateView = ApplicationOptions.Instance.Public.ShortcutOptionsPublic.CheckEncapsulateView;

    m_txtEncapsulateProc = ApplicationOptions.Instance.Public.ShortcutOptionsPublic.StoredProcedure;
    m_txtEncapsulateScalarFunc = ApplicationOptions.Instance.Public.ShortcutOptionsPublic.ScalarInline;
    m_txtEncapsulateTableFunc = ApplicationOptions.Instance.Public.ShortcutOptionsPublic.TableInline;
    m_txtEncapsulateView = ApplicationOptions.Instance.Public.ShortcutOptionsPublic.EncapsulateView;

}

/// <summary>
/// Assigns an empty binding list once for each existing binding, so a command with no bindings is
/// left untouched.
/// </summary>
private void ClearShortcutsFromCmd(Command cmd)
{
    object[] bindings = cmd.Bindings as object[];
    for (int i = 0; i < bindings.Length; i++)
    {
        cmd.Bindings = new object[] { };
    }
}

/// <summary>
/// For each refactoring command, binds its key text in both the Global and SQL Query Editor scopes
/// when the flag is set and the text is non-empty, and otherwise removes its bindings. Each named
/// command must already exist, because Commands.Item is looked up by ProgID plus short name.
/// </summary>
private void UpdateShortcuts(bool IsTemp)
{
    LoadSchortcuts(IsTemp);

    Command cmd;

    cmd = m_dte.Commands.Item(m_addIn.ProgID + ".SplitTable", -1);
    if (m_chkSplit && m_txtSplit.Length > 0)
    {
        // Worked example: key text Ctrl+Alt+S gives the bindings Global::Ctrl+Alt+S and SQL Query
        // Editor::Ctrl+Alt+S.
        cmd.Bindings = new object[] {
            StringUtility.Format("Global::{0}",  m_txtSplit),
            StringUtility.Format("SQL Query Editor::{0}", m_txtSplit) };
    }
    else
    {
        ClearShortcutsFromCmd(cmd);
    }

    cmd = m_dte.Commands.Item(m_addIn.ProgID + ".SafeRename", -1);
    if (m_chkRename && m_txtRename.Length > 0)
    {
        cmd.Bindings = new object[] {
            StringUtility.Format("Global::{0}", m_txtRename),
            StringUtility.Format("SQL Query Editor::{0}", m_txtRename) };
    }
    else
    {
        ClearShortcutsFromCmd(cmd);
    }

    cmd = m_dte.Commands.Item(m_addIn.ProgID + ".AddSurrogateKey", -1);
    if (m_chkSurogate && m_txtSurogate.Length > 0)
    {
        cmd.Bindings = new object[] {
            StringUtility.Format("Global::{0}", m_txtSurogate),
            StringUtility.Format("SQL Query Editor::{0}",m_txtSurogate) };
    }
    else
    {
        ClearShortcutsFromCmd(cmd);
    }

    cmd = m_dte.Commands.Item(m_addIn.ProgID + ".ChangeParameters", -1);
    if (m_chkParameters && m_txtParameters.Length > 0)
    {
        cmd.Bindings = new object[] {
            StringUtility.Format("Global::{0}", m_txtParameters),
            StringUtility.Format("SQL Query Editor::{0}", m_txtParameters) };
    }
    else
    {
        ClearShortcutsFromCmd(cmd);
    }

    cmd = m_dte.Commands.Item(m_addIn.ProgID + ".ReplaceOneToManyLink", -1);
    if (m_chkOneMany && m_txtOneMany.Length > 0)
    {
        cmd.Bindings = new object[] {
            StringUtility.Format("Global::{0}",m_txtOneMany),
            StringUtility.Format("SQL Query Editor::{0}", m_txtOneMany) };
    }
    else
    {
        ClearShortcutsFromCmd(cmd);
    }

    //new script formatting command
    cmd = m_dte.Commands.Item(m_addIn.ProgID + ".BatchFormatting", -1);
    if (m_chkScript && m_txtScript.Length > 0)
    {
        cmd.Bindings = new object[] {
            StringUtility.Format("Global::{0}", m_txtScript),
            StringUtility.Format("SQL Query Editor::{0}", m_txtScript) };
    }
    else
    {
        ClearShortcutsFromCmd(cmd);
    }

    cmd = m_dte.Commands.Item(m_addIn.ProgID + ".UnusedVariablesAndParameters", -1);
    if (m_chkUnusedVar && m_txtUnusedVar.Length > 0)
    {
        cmd.Bindings = new object[] {
            StringUtility.Format("Global::{0}", m_txtUnusedVar),
            StringUtility.Format("SQL Query Editor::{0}", m_txtUnusedVar) };
    }
    else
    {
        ClearShortcutsFromCmd(cmd);
    }

    cmd = m_dte.Commands.Item(m_addIn.ProgID + ".WildcardExpansion", -1);
    if (m_chkWildCards && m_txtWildCards.Length > 0)
    {
        cmd.Bindings = new object[] {
            StringUtility.Format("Global::{0}", m_txtWildCards),
            StringUtility.Format("SQL Query Editor::{0}", m_txtWildCards) };
    }
    else
    {
        ClearShortcutsFromCmd(cmd);
    }

    cmd = m_dte.Commands.Item(m_addIn.ProgID + ".ObjectNameQualifying", -1);
    if (m_chkObjNames && m_txtObjNames.Length > 0)
    {
        cmd.Bindings = new object[] {
            StringUtility.Format("Global::{0}", m_txtObjNames),
            StringUtility.Format("SQL Query Editor::{0}", m_txtObjNames) };
    }
    else
    {
        ClearShortcutsFromCmd(cmd);
    }

    cmd = m_dte.Commands.Item(m_addIn.ProgID + ".EncapsulateAsSP", -1);
    if (m_chkEncapsulateProc && m_txtEncapsulateProc.Length > 0)
    {
        cmd.Bindings = new object[] {
            StringUtility.Format("Global::{0}", m_txtEncapsulateProc),
            StringUtility.Format("SQL Query Editor::{0}",m_txtEncapsulateProc) };
    }
    else
    {
        ClearShortcutsFromCmd(cmd);
    }

    cmd = m_dte.Commands.Item(m_addIn.ProgID + ".EncapsulateAsScalarInlineFunction", -1);
    if (m_chkEncapsulateScalarFunc && m_txtEncapsulateScalarFunc.Length > 0)
    {
        cmd.Bindings = new object[] {
            StringUtility.Format("Global::{0}", m_txtEncapsulateScalarFunc),
            StringUtility.Format("SQL Query Editor::{0}",m_txtEncapsulateScalarFunc) };
    }
    else
    {
        ClearShortcutsFromCmd(cmd);
    }

    cmd = m_dte.Commands.Item(m_addIn.ProgID + ".EncapsulateAsTableInlineFunction", -1);
    if (m_chkEncapsulateTableFunc && m_txtEncapsulateTableFunc.Length > 0)
    {
        cmd.Bindings = new object[] {
            StringUtility.Format("Global::{0}", m_txtEncapsulateTableFunc),
            StringUtility.Format("SQL Query Editor::{0}", m_txtEncapsulateTableFunc) };
    }
    else
    {
        ClearShortcutsFromCmd(cmd);
    }

    cmd = m_dte.Commands.Item(m_addIn.ProgID + ".EncapsulateAsView", -1);
    if (m_chkEncapsulateView && m_txtEncapsulateView.Length > 0)
    {
        cmd.Bindings = new object[] {
            StringUtility.Format("Global::{0}", m_txtEncapsulateView),
            StringUtility.Format("SQL Query Editor::{0}",m_txtEncapsulateView) };
    }
    else
    {
        ClearShortcutsFromCmd(cmd);
    }

}

/// <summary>
/// Reloads the options and uses the stored profile list when it has entries; otherwise it adds one
/// default profile to the current collection, stores that collection as the saved list, and saves,
/// so there is always at least one profile.
/// </summary>
private void LoadProfiles()
{
    ApplicationOptions.Instance.Load();

    if (ApplicationOptions.Instance.Public.FormatColl.Count > 0)
    {
        m_profileCollection = ApplicationOptions.Instance.Public.FormatColl;
    }
    else
    {
        FormatOptionsProfile2 op = new FormatOptionsProfile2();

        op.LoadDefaultSettings();

        m_profileCollection.Add(op);

        ApplicationOptions.Instance.Public.FormatColl = m_profileCollection;

        ApplicationOptions.Instance.Save();
    }
}

/// <summary>
/// Builds the SelsaRen top-level menu, the refactor popup and the Resources submenu, registers
/// every item in s_menus, and then sets the separators. Any failure is logged and rethrown so
/// OnConnection reports it.
/// </summary>
private void AddToMainMenu()
{
    try
    {
        // Shortcuts and profiles must be loaded first, because the menu constructors and the
        // Format SQL update read those fields.
        LoadSchortcuts(false);
        LoadProfiles();

        CommandBars cbs = m_dte.CommandBars as CommandBars;
        if (cbs == null)
            throw new Exception("DTE.CommandBars object is unavailable.");

        CommandBar menuBar = cbs.ActiveMenuBar;
        if (menuBar == null)
            throw new Exception("MenuBar CommandBar object is unavailable.");

        // The control indexer throws when no SelsaRen popup exists yet; the catch creates it
        // instead, so an existing top-level menu is reused.
        try
        {
            // Attempt to retrieve the SelsaRen menu only.
            m_addInMainMenu = menuBar.Controls[MAIN_MENU_ID] as CommandBarPopup;
        }
        catch (Exception)
        {
            // Put the new SelsaRen menu at the position of the 'Tools' menu
            int insertLocation = 1;
            // The new popup takes the Tools menu's index, so Tools moves one place to the right;
            // with no Tools menu it goes first.
            foreach (CommandBarControl ctr in menuBar.Controls)
            {
                if (ctr.Type == MsoControlType.msoControlPopup)
                {
                    CommandBarPopup p = (CommandBarPopup)ctr;

                    if (p.CommandBar.Name == "Tools")
                    {
                        insertLocation = ctr.Index;
                    }
                }
            }
            m_addInMainMenu = menuBar.Controls.Add(
                MsoControlType.msoControlPopup, Type.Missing, Type.Missing,
                insertLocation, true) as CommandBarPopup;
            if (m_addInMainMenu == null)
                throw new Exception("addInMainMenu CommandBar object couldn't be created.");

            try
            {
                m_addInMainMenu.CommandBar.Name = MAIN_MENU_NAME;
            }
            catch (Exception ex)     //name could be duplicated in some cases, so this is suppressed
            {
                LogHelper.LogException(ex);
            }
            m_addInMainMenu.Caption = MAIN_MENU_NAME;
        }

        // The refactor popup and later items are inserted at position 1, so the order of these
        // calls decides the menu order.
        m_addInMenu = m_addInMainMenu.CommandBar.Controls.Add(
            MsoControlType.msoControlPopup, Type.Missing, Type.Missing, 1, true) as CommandBarPopup;
        if (m_addInMenu == null)
            throw new Exception("AddInMenu CommandBar object couldn't be created.");

        try
        {
            m_addInMenu.CommandBar.Name = MENU_ID;
        }
        catch (Exception ex)
        {
            LogHelper.LogException(ex);
        }
        m_addInMenu.Caption = MENU_NAME;

        m_addInResourcesSubMenu = m_addInMenu.CommandBar.Controls.Add(
            MsoControlType.msoControlPopup, Type.Missing, Type.Missing, 1, true) as CommandBarPopup;
        if (m_addInResourcesSubMenu == null)
            throw new Exception("AddInMenu CommandBar object couldn't be created.");

        try
        {
            m_addInResourcesSubMenu.CommandBar.Name = RESOURCES_SUBMENU_NAME;
        }
        catch
        {
            // This occurs with cultures other than English or InvariantCulture, names under localizing should be different
        }
        m_addInResourcesSubMenu.Caption = RESOURCES_SUBMENU_NAME;

        //refactor menu object instance has to be saved for the event handlers
        s_menus.Clear();

        // The Resources submenu item is registered but not added again, because its popup was
        // created just above.
        var submenu = new ResourcesMenu(m_dte, m_addIn);
        s_menus.Add(StringUtility.Format("{0}.{1}", m_addIn.ProgID, submenu.ShortName), submenu);

        AddSubMenuItem(new HelpMenu(m_dte, m_addIn), m_addInResourcesSubMenu);
        AddSubMenuItem(new SendLogsMenu(m_dte, m_addIn), m_addInResourcesSubMenu);
        AddSubMenuItem(new SupportCenterMenu(m_dte, m_addIn), m_addInResourcesSubMenu);
        AddSubMenuItem(new ProductPageMenu(m_dte, m_addIn), m_addInResourcesSubMenu);
        AddSubMenuItem(new AboutMenu(m_dte, m_addIn), m_addInResourcesSubMenu);
        AddSubMenuItem(new ContactUsMenu(m_dte, m_addIn), m_addInResourcesSubMenu);
        AddSubMenuItem(new CheckForUpdatesMenu(m_dte, m_addIn), m_addInResourcesSubMenu);

        var cm = new OptionsMenu(m_dte, m_addIn);
        cm.AddCommand(m_addInMenu.CommandBar, 1);
        s_menus.Add(StringUtility.Format("{0}.{1}", m_addIn.ProgID, cm.ShortName), cm);

        var qo = new QualifyObjectNameMenu(m_dte, m_addIn, m_chkObjNames, m_txtObjNames);
        qo.AddCommand(m_addInMenu.CommandBar, 1);
        s_menus.Add(StringUtility.Format("{0}.{1}", m_addIn.ProgID, qo.ShortName), qo);

        var ew = new ExpandWildcardsMenu(m_dte, m_addIn, m_chkWildCards, m_txtWildCards);
        ew.AddCommand(m_addInMenu.CommandBar, 1);
        s_menus.Add(StringUtility.Format("{0}.{1}", m_addIn.ProgID, ew.ShortName), ew);

        // Make sure it is above one-to-many refactor.
        var bn = new EncapsulateAsMenu(m_dte, m_addIn);
        bn.AddCommand(m_addInMenu.CommandBar, 1);
        s_menus.Add(StringUtility.Format("{0}.{1}", m_addIn.ProgID, bn.ShortName), bn);

        // The refactor manager adds the encapsulation sub-items under the Encapsulate As entry and
        // records them in s_menus.
        RefactorManager.Instance.UpdateEncapsulateAsMenu(bn, s_menus, m_addIn.ProgID, m_addInMenu.CommandBar);

        var fu = new FindUnusedVariablesAndParametersMenu(m_dte, m_addIn, m_chkUnusedVar, m_txtUnusedVar);
        fu.AddCommand(m_addInMenu.CommandBar, 1);
        s_menus.Add(StringUtility.Format("{0}.{1}", m_addIn.ProgID, fu.ShortName), fu);

        var csql = new CopyCodeAsMenu(m_dte, m_addIn);
        csql.AddCommand(m_addInMenu.CommandBar, 1);
        s_menus.Add(StringUtility.Format("{0}.{1}", m_addIn.ProgID, csql.ShortName), csql);

        RefactorManager.Instance.UpdateCopySqlCodeMenu(csql, s_menus, m_addIn.ProgID, m_addInMenu.CommandBar);

        var sf = new BatchFormattingMenu(m_dte, m_addIn, m_chkScript, m_txtScript);
        sf.AddCommand(m_addInMenu.CommandBar, 1);
        s_menus.Add(StringUtility.Format("{0}.{1}", m_addIn.ProgID, sf.ShortName), sf);


        m_formatSqlMenu2 = new FormatSqlMenu2(m_dte, m_addIn, false);
        m_formatSqlMenu2.AddCommand(m_addInMenu.CommandBar, 1);
        s_menus.Add(StringUtility.Format("{0}.{1}", m_addIn.ProgID, m_formatSqlMenu2.ShortName), m_formatSqlMenu2);

        // The Format SQL submenu gets one entry per profile, suffixed _n as Exec expects, along
        // with the format shortcut.
        RefactorManager.Instance.UpdateFormatSQLMenu(m_formatSqlMenu2, s_menus, m_addIn.ProgID, m_profileCollection,
            m_chkFormatCode, m_txtFormatCode, m_addInMenu.CommandBar);        

        var rm = new ReplaceOneToManyLinkMenu(m_dte, m_addIn, m_chkOneMany, m_txtOneMany);
        rm.AddCommand(m_addInMenu.CommandBar, 1);
        s_menus.Add(StringUtility.Format("{0}.{1}", m_addIn.ProgID, rm.ShortName), rm);

        var cp = new ChangeParametersMenu(m_dte, m_addIn, m_chkParameters, m_txtParameters);
        cp.AddCommand(m_addInMenu.CommandBar, 1);
        s_menus.Add(StringUtility.Format("{0}.{1}", m_addIn.ProgID, cp.ShortName), cp);

        var ask = new AddSurrogateKeyMenu(m_dte, m_addIn, m_chkSurogate, m_txtSurogate);
        ask.AddCommand(m_addInMenu.CommandBar, 1);
        s_menus.Add(StringUtility.Format("{0}.{1}", m_addIn.ProgID, ask.ShortName), ask);

        var sr = new SafeRenameMenu(m_dte, m_addIn, m_chkRename, m_txtRename);
        sr.AddCommand(m_addInMenu.CommandBar, 1);
        s_menus.Add(StringUtility.Format("{0}.{1}", m_addIn.ProgID, sr.ShortName), sr);

        var st = new SplitTableMenu(m_dte, m_addIn, m_chkSplit, m_txtSplit);
        st.AddCommand(m_addInMenu.CommandBar, 1);
        s_menus.Add(StringUtility.Format("{0}.{1}", m_addIn.ProgID, st.ShortName), st);

        // Copy Code As is refreshed a second time after every item is registered, this time
        // without a menu object.
        RefactorManager.Instance.UpdateCopySqlCodeMenu(null, s_menus, m_addIn.ProgID, m_addInMenu.CommandBar);

        // Separators are set by matching each caption, one submenu level deep, against the
        // registered items' button text and SeparatorMenu flags.
        foreach (CommandBarControl cm2 in m_addInMenu.Controls)
        {
            cm2.BeginGroup = DoesCommandBeginGroup(cm2.Caption, s_menus);
            if (cm2 is CommandBarPopup)
            {
                foreach (CommandBarControl cmSub in ((CommandBarPopup)cm2).Controls)
                {
                    cmSub.BeginGroup = DoesCommandBeginGroup(cmSub.Caption, s_menus);
                }
            }
        }
    }
    catch (Exception ex)
    {
        LogHelper.LogException("Error creating main menu commands", ex);
        throw;
    }
}

#region Toolbar creation

/// <summary>
/// Restores the saved dock position, finds or creates the toolbar, and fills it with the Format SQL
/// popup, an options entry inside it, and three refactoring buttons. These items are not added to
/// s_menus here.
/// </summary>
private void AddToolbar()
{
	CommandBars cmdBars = (CommandBars)m_dte.CommandBars;

    // Must run before the toolbar is created, because Add places it at m_lastPosition.
    ToolbarPosition(ApplicationOptions.Instance.Public.ToolbarOpt.ToolbarPositionSSMS);

    // Try to retrieve the toolbar, adding it if it doesn't exist
    try
    {
		// The lookup throws when the toolbar does not exist; that is swallowed and the toolbar is
		// created below.
		m_addinToolbar = cmdBars[TOOLBAR_MENU_ID];
    }
    catch
    {
    }
	if (m_addinToolbar == null)
	{
        m_addinToolbar = cmdBars.Add(TOOLBAR_MENU_ID, m_lastPosition, Type.Missing, true);
    }

    m_formatSqlMenuToolbar = new FormatSqlMenu2(m_dte, m_addIn, true);
    // Appended after the existing controls, so the toolbar keeps any controls it already had.
    m_formatSqlMenuToolbar.AddCommand(m_addinToolbar, m_addinToolbar.Controls.Count + 1);

    RefactorManager.Instance.UpdateFormatSQLMenu(m_formatSqlMenuToolbar, s_menus, m_addIn.ProgID, m_profileCollection,
        m_chkFormatCode, m_txtFormatCode, m_addinToolbar);

    OptionsMenu cm = new OptionsMenu(m_dte, m_addIn)
    {
        ParentPopup = m_formatSqlMenuToolbar,
        SeparatorMenu = true
    };
    // Placed inside the Format SQL popup just after the profile entries, at index profile count
    // plus one.
    cm.AddCommand(m_addinToolbar, m_profileCollection.Count + 1);

    var qo = new QualifyObjectNameMenu(m_dte, m_addIn, m_chkObjNames, m_txtObjNames);
    qo.AddCommand(m_addinToolbar, m_addinToolbar.Controls.Count + 1);

    var ew = new ExpandWildcardsMenu(m_dte, m_addIn, m_chkWildCards, m_txtWildCards);
    ew.AddCommand(m_addinToolbar, m_addinToolbar.Controls.Count + 1);

    var fu = new FindUnusedVariablesAndParametersMenu(m_dte, m_addIn, m_chkUnusedVar, m_txtUnusedVar);
    fu.AddCommand(m_addinToolbar, m_addinToolbar.Controls.Count + 1);
}

#endregion

/// <summary>
/// Inserts the Format SQL submenu into the SQL editor's context menu right after the Design Query
/// In Editor entry; failures are logged and never rethrown.
/// </summary>
private void AddToContextMenu()
{
    try
    {
        LogHelper.LogInformation("ManageContextMenus invoked.");

        CommandBars cbs = m_dte.CommandBars as CommandBars;
        // The command-bar name comes from the static lookup and the entry's name from the instance
        // lookup; if either name does not resolve, the indexer throws and the outer catch logs it.
        CommandBar cmb = cbs[GetToolBarName("SQL Files Editor Context")];
        CommandBarControl cm = cmb.Controls[GetToolbarName("Design Query In Editor...")];

        try
        {
            m_formatSqlMenu2Context = new FormatSqlMenu2(m_dte, m_addIn, true);
            m_formatSqlMenu2Context.AddCommand(cmb, cm.Index + 1);

            RefactorManager.Instance.UpdateFormatSQLMenu(m_formatSqlMenu2Context, s_menus, m_addIn.ProgID, m_profileCollection,
                m_chkFormatCode, m_txtFormatCode, cmb);
        }
        catch (Exception ex)
        {
            LogHelper.LogException("Error adding context menus in SsmsCommandTarget::AddToMenus", ex);
        }
    }
    catch (Exception ex)
    {
        LogHelper.LogException("Exception in ManageContextMenus", ex);
        // Don't throw because the context menu is optional
    }
}

/// <summary>
/// Adds off specific 'top level' control/menu to another a specified menu in 
/// the tools submenu
/// </summary>
private void AddSubMenuItem(AddInMenuItemBase menuItem, CommandBarPopup menuToPlaceCommand, int position = 0)
{
    // Adds the item's command to the given popup, then registers it under ProgID.ShortName; a
    // duplicate short name makes Add throw.
    menuItem.AddCommand(menuToPlaceCommand.CommandBar, position);
    s_menus.Add(StringUtility.Format("{0}.{1}", m_addIn.ProgID, menuItem.ShortName), menuItem);
}

/// <summary>
/// Handles clicks on Object Explorer context-menu items: it builds type, server, context and
/// credentials from the event arguments and dispatches on the item's display text to the matching
/// Invoke method.
/// </summary>
private void SsmsManager_MenuItemClicked(object sender, SsmsMenuClickEventArgs e)
{
    try
    {
        var ssmsMenuItem = sender as SsmsMenuItem;

        string type = NodeInformationParser.GetShortTypeFromNodeType(e.MenuItem.NodeType);
        string username = null;
        string password = null;
        string server = e.NodeContext.Server;
        string context = e.NodeContext.FullContext;

        // Under integrated security the username and password stay null, so the refactorings
        // connect with Windows credentials.
        if (!e.NodeContext.IntegratedSecurity)
        {
            username = e.NodeContext.UserName;
            password = e.NodeContext.Password;
        }

        // Dispatch uses the visible item text, so renaming an item without changing these cases
        // sends it to the warning branch.
        switch (ssmsMenuItem.Text)
        {
            case "Safe rename":
                InvokeSmartRename(context, type, username, password, server);
                break;
            case "Replace one-to-many relationship":
                InvokeReplaceOneToManyLinks(context, type, username, password, server);
                break;
            case "Change parameters":
                InvokeChangeParameters(context, type, username, password, server);
                break;
            case "Add surrogate key":
                InvokeAddSurrogateKey(context, type, username, password, server);
                break;
            case "Split table":
                InvokeSplitTable(context, type, username, password, server);
                break;
            default:
                LogHelper.LogWarning(StringUtility.Format("Unhandled context menu item: {0}: {1}",
                    ssmsMenuItem.Name,
                    ssmsMenuItem.Text));
                break;
        }
    }
    catch (Exception ex)
    {
        // A sender that is not an SsmsMenuItem, or any refactoring error that escapes, ends in the
        // exception reporter.
        Utils.DisplayExceptionReporter(ex);
    }
}

/// <summary>
/// Gets a string representation of the localized version of the specified toolbar name.
/// </summary>
/// <param name="name">The non-localized toolbar name</param>
private string GetToolbarName(string name)
{
    try
    {
	    ResourceManager resourceManager = new ResourceManager("iucon.ssms.ObjectFinder.CommandBar",
	        Assembly.GetExecutingAssembly());
	    // Needs m_dte, so it only works after OnConnection has stored the DTE object.
	    CultureInfo culture = new CultureInfo(m_dte.LocaleID);

        // Determine the language set in VSEnv.  There are some special cases here.
	    string languageName;
        if (culture.TwoLetterISOLanguageName == "zh")
        {
		    languageName = culture.Parent.Name + "Tools";
        }
	    else
	    {
	       languageName = culture.TwoLetterISOLanguageName + "Tools";
		}

        // Retrieve that toolbar name in the appropriate language and return it
	    return resourceManager.GetString(languageName);
    }
    // Resource name not found - this can occur for certain cultures - so return original
    catch (MissingManifestResourceException)
    {
        return name;
    }
    catch (Exception ex)
    {
        LogHelper.LogException("Error in SsmsCommandTarget::GetToolbarName", ex);
    }

    return name; 
}

/// <summary>
/// Set the toolbar position
/// </summary>
private void ToolbarPosition(string position)
{
    // Turns a saved enum name back into a toolbar position; any unknown, empty or null value falls
    // back to the top dock, so a damaged options file still gives a usable toolbar.
    switch (position)
    {
        case "msoBarTop": m_lastPosition = MsoBarPosition.msoBarTop; break;
        case "msoBarLeft": m_lastPosition = MsoBarPosition.msoBarLeft; break;
        case "msoBarRight": m_lastPosition = MsoBarPosition.msoBarRight; break;
        case "msoBarBottom": m_lastPosition = MsoBarPosition.msoBarBottom; break;
        case "msoBarFloating": m_lastPosition = MsoBarPosition.msoBarFloating; break;
        case "msoBarPopup": m_lastPosition = MsoBarPosition.msoBarPopup; break;
        case "msoBarMenuBar": m_lastPosition = MsoBarPosition.msoBarMenuBar; break;
        default: m_lastPosition = MsoBarPosition.msoBarTop; break;
    }
}

}
}
