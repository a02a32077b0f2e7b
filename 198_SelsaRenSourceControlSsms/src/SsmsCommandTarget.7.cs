/*
 * Handles the action-center buttons and diff grid of a SQL Server Management Studio add-in, and
 * builds its main menu and toolbar entries. The commit and undo handlers read the checked rows
 * from m_actionCenter and sort them by action and change type. They run pre-checks, call
 * SourceControlOperations, and redraw the page through PrepareAndShowCommitPage. The menu code
 * fills m_addInMainMenu, m_addInMenu and m_addInResourcesSubMenu, and registers every created menu
 * object in s_menus under a namespace-qualified key. AddMenuItem attaches items to m_addInMenu, so
 * AddToMainMenu must have created that popup before AddMenuItem or AddToToolbar runs.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Text;
using System.Windows.Forms;

using EnvDTE;
using Microsoft.VisualStudio.CommandBars;
using Microsoft.SqlServer.Management.UI.VSIntegration;
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;

using Extensibility;

using SelsaRen.Common.SC;
using SelsaRen.Common.UI.Forms;
using SelsaRen.SourceControl.Ssms.Properties;
using SelsaRen.SourceControl.Ssms.MenuItems;
using SelsaRen.SourceControl.Ssms.Model;
using SelsaRen.SourceControl.Ssms.SsmsLibrary;
using SelsaRen.SourceControl.Ssms.WrapperClasses;
using SelsaRen.SourceControlTool;
using SelsaRen.SourceControl.WrapperLocalization;
using SelsaRen.SourceControlUI;

namespace SelsaRen.SourceControl.Ssms
{
    public sealed partial class SsmsCommandTarget : IDTExtensibility2, IDTCommandTarget, IDisposable
    {
        #region Constants

        /// <summary>
        /// Bit 62 alone, 0x4000000000000000 (4611686018427387904). Rows whose ObjectType cast to
        /// long equals this value are handled as static-data rows: their script comes from
        /// GetStaticDataScript and their names carry a " [Data]" suffix.
        /// </summary>
        private const long DATA_OBJECT_TYPE = 1L << 62;

        #endregion

        #region Event handlers

        /// <summary>
        /// The event argument must be a DatabaseMappingInfo, otherwise the cast throws and the
        /// outer catch logs it. Only rows checked in the grid are considered. Any failure anywhere
        /// in the handler is logged and never rethrown to the caller.
        /// </summary>
        private void ActionCenterCommitButtonClicked(object sender, object e)
        {
            try
            {
                DatabaseMappingInfo dmi = (DatabaseMappingInfo)e;

                // non_modified collects Quarantine and Push rows and modified collects Commit and
                // Push rows, so a Push row is passed to the sync in both lists.
                List<CommitPageObject> non_modified = new List<CommitPageObject>();
                List<CommitPageObject> modified = new List<CommitPageObject>();

                // Re-reads the grid so the flow works on the user's current check marks, not on a
                // stale datasource.
                dmi.CommitPageDatasource = m_actionCenter.GetCommitPageDatasource();

                // Pull rows are never synced here. Their names only feed these two lists, and a
                // non-empty list later blocks the commit.
                List<string> messages = new List<string>();
                List<string> warnings = new List<string>();

                foreach (CommitPageObject cpo in dmi.CommitPageDatasource)
                {
                    if (cpo.CheckedForProcessing)
                    {
                        switch (cpo.ActionType)
                        {
                            case DedicatedModelActionType.Quarantine:
                                non_modified.Add(cpo);
                                break;
                            case DedicatedModelActionType.Commit:
                                modified.Add(cpo);
                                break;
                            // Push needs both sides, so the same row is added to both lists.
                            case DedicatedModelActionType.Push:
                                non_modified.Add(cpo);
                                modified.Add(cpo);
                                break;
                            // Pull rows with change types other than the two listed below are
                            // silently ignored.
                            case DedicatedModelActionType.Pull:
                                switch (cpo.ChangeType)
                                {
                                    case DedicatedModelChangeType.DeletedInNonDeveloperInSC:
                                        // The first name goes in bare and each later one gets a ",
                                        // " prefix, so appending all of them gives "dbo.A, dbo.B".
                                        if (messages.Count == 0)
                                        {
                                            messages.Add(cpo.Schema + "." + cpo.Name);
                                        }
                                        else
                                        {
                                            messages.Add(", " + cpo.Schema + "." + cpo.Name);
                                        }
                                        break;
                                    case DedicatedModelChangeType.Different:
                                        if (warnings.Count == 0)
                                        {
                                            warnings.Add(cpo.Schema + "." + cpo.Name);
                                        }
                                        else
                                        {
                                            warnings.Add(", " + cpo.Schema + "." + cpo.Name);
                                        }
                                        break;
                                }
                                break;
                        }
                    }
                }

                // The connectivity check applies only when Quarantine or Push rows are selected. A
                // Commit-only selection skips it even when the repository is unreachable.
                if (non_modified.Count > 0)
                {
                    if (dmi.RepoConnectionChecker.RepositoryConnectionAvailable == false && !Utility.IsCurrentSCSystemDistributed(dmi))
                    {
                        Messages.ShowMessage(GuiStrings.CANNOT_COMMIT_OFFLINE_WITH_NONDISTRIBUTED_SC, string.Empty);
                        return;
                    }
                }
                /* commit changes to database */
                {
                    // The two extra format arguments switch the resource text between singular and
                    // plural: empty strings for one object, "s" and "s:" for several.
                    if (messages.Count == 1)
                    {
                        Messages.ShowWarning(ServiceCache.MainShellWindow, string.Format(Resource.CONFLICT_WARNING, string.Empty, string.Empty, messages[0]),
                            GuiStrings.ADDIN_NAME, MessageBoxButtons.OK);
                    }
                    else if (messages.Count > 1)
                    {
                        StringBuilder sb = new StringBuilder();
                        foreach (string item in messages)
                        {
                            sb.Append(item);
                        }
                        // The StringBuilder is passed as a format argument, so string.Format calls
                        // its ToString to get the joined "a, b, c" text.
                        Messages.ShowWarning(ServiceCache.MainShellWindow, string.Format(Resource.CONFLICT_WARNING, "s", "s:", sb),
                            GuiStrings.ADDIN_NAME, MessageBoxButtons.OK);
                    }

                    {
                        if (warnings.Count == 1)
                        {
                            // Same singular and plural choice as for conflicts, with "is" or "are"
                            // filling the verb slot.
                            Messages.ShowWarning(ServiceCache.MainShellWindow, string.Format(Resource.DIFFERENT_WARNING, string.Empty, warnings[0], "is"),
                                GuiStrings.ADDIN_NAME, MessageBoxButtons.OK);
                        }
                        else if (warnings.Count > 1)
                        {
                            StringBuilder sb = new StringBuilder();
                            foreach (string item in warnings)
                            {
                                sb.Append(item);
                            }
                            Messages.ShowWarning(ServiceCache.MainShellWindow, string.Format(Resource.DIFFERENT_WARNING, "s", sb, "are"),
                                GuiStrings.ADDIN_NAME, MessageBoxButtons.OK);
                        }

                        {
                            // Reduces to: something is selected for sync, and no Pull conflict or
                            // difference was found. A single Pull row of either reported type
                            // blocks the whole commit, after its warning has been shown.
                            if ((non_modified.Count > 0 && messages.Count == 0 && warnings.Count == 0) ||
                                (modified.Count > 0 && messages.Count == 0 && warnings.Count == 0))
                            {
                                // Check if user tries to commit new and modified static data. In that case, print warning and return from the method.
                                var tablesWithStatic = non_modified
                                    .Where(cpo => (long)cpo.ObjectType == DATA_OBJECT_TYPE)
                                    .Select(cpo => new { cpo, name = cpo.Name.Substring(0, cpo.Name.IndexOf(" [Data]", StringComparison.Ordinal)) })
                                    .Select(a => a.cpo.Schema + "." + a.name)
                                    .ToList();
                                // The static-data check. For a checked row named "Customers
                                // [Data]" in schema "dbo", tablesWithStatic holds "dbo.Customers".
                                // If the unchecked row "dbo.Customers" is still in the grid, the
                                // commit is refused, so table data is never committed without its
                                // table.
                                if (dmi.CommitPageDatasource
                                    .Where(cpo => !cpo.CheckedForProcessing)
                                    .Any(cpo => tablesWithStatic.Contains(cpo.Schema + "." + cpo.Name)))
                                {
                                    // Returning here leaves the grid unchanged, so the user can
                                    // tick the table row and retry.
                                    Messages.ShowWarning(ServiceCache.MainShellWindow,
                                        string.Format(GuiStrings.STATIC_DATA_RESTRICT_INFO, "commit", "committed"),
                                        GuiStrings.ADDIN_NAME, MessageBoxButtons.OK);

                                    return;
                                }

                                // Check if other users changed objects selected for commit
                                if (dmi.DatabaseSCConnectionInfo.DatabaseModel == DatabaseModel.Dedicated)
                                {
                                    var list = new List<CommitPageObject>(non_modified);
                                    list.AddRange(modified);

                                    SharedObject so = Utility.CheckIfOtherUsersChangesAreAffected(list, dmi);
                                    if (so != null)
                                    {
                                        // Objects without a schema are shown by bare name;
                                        // otherwise the name is shown as "schema.name".
                                        string objName = string.IsNullOrEmpty(so.Schema) ? so.Name : so.Schema + '.' + so.Name;
                                        MessageBox.Show(ServiceCache.MainShellWindow,
                                            string.Format(Resource.OBJECT_CHANGED_BY_ANOTHER_USER, objName, so.User),
                                            GuiStrings.ADDIN_NAME, MessageBoxButtons.OK);
                                        return;
                                    }
                                }

                                // Only a null comment blocks the sync. An empty string passes this
                                // check.
                                string comment = m_actionCenter.Comment;

                                if (comment != null)
                                {
                                    SourceControlOperations.SyncDatabaseAndSourceControl(ServiceCache.MainShellWindow, non_modified, modified, comment, dmi);
                                    // Buttons are disabled after the sync returns.
                                    // PrepareAndShowCommitPage then rebuilds the page from the new
                                    // state.
                                    m_actionCenter.DisableButtonsAndComment();
                                    PrepareAndShowCommitPage(dmi, false, false, false, false);
                                }
                                else
                                {
                                    Messages.ShowWarning(ServiceCache.MainShellWindow, "Please provide comment in order to apply changes",
                                        GuiStrings.ADDIN_NAME, MessageBoxButtons.OK);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ee)
            {
                LogHelper.LogException("Error in SsmsCT::m_actionCenter_CommitButtonClicked {0}", ee);
            }
        }

        /// <summary>
        /// Mirrors the commit flow for undo. It casts the argument to DatabaseMappingInfo, collects
        /// the checked rows, checks for other users' changes in the dedicated model, then reverts
        /// the database and refreshes the page.
        /// </summary>
        private void ActionCenterUndoButtonClicked(object sender, object e)
        {
            try
            {
                DatabaseMappingInfo dmi = (DatabaseMappingInfo)e;

                bool undoNewLoginTask = false;
                List<CommitPageObject> checkedList = new List<CommitPageObject>();
                dmi.CommitPageDatasource = m_actionCenter.GetCommitPageDatasource();

                foreach (CommitPageObject cpo in dmi.CommitPageDatasource)
                {
                    if (cpo.CheckedForProcessing)
                    {
                        // Rows whose change exists only on the source-control side, login rows and
                        // Different rows are not undoable here. Every other change type, including
                        // any added later, falls to default and is reverted.
                        switch (cpo.ChangeType)
                        {
                            case DedicatedModelChangeType.SameInDeveloperButNotInNondeveloperInSC:
                            case DedicatedModelChangeType.Different:
                            case DedicatedModelChangeType.NewLoginInSC:
                                break;
                            // A login created only in the developer database is flagged, but the
                            // row is not added to checkedList.
                            case DedicatedModelChangeType.NewLoginInDeveloper:
                                undoNewLoginTask = true;
                                break;
                            default:
                                checkedList.Add(cpo);
                                break;
                        }
                    }
                }

                /* undo changes to database */
                {
                    // When every checked row was filtered out above, the user sees
                    // NO_CHANGES_FOR_UNDO instead of an empty undo run.
                    if (checkedList.Count > 0)
                    {
                        // Check if other users changed objects selected for undo
                        if (dmi.DatabaseSCConnectionInfo.DatabaseModel == DatabaseModel.Dedicated)
                        {
                            SharedObject so = Utility.CheckIfOtherUsersChangesAreAffected(checkedList, dmi);
                            if (so != null)
                            {
                                string objName = string.IsNullOrEmpty(so.Schema) ? so.Name : so.Schema + '.' + so.Name;
                                MessageBox.Show(ServiceCache.MainShellWindow,
                                    string.Format(Resource.OBJECT_CHANGED_BY_ANOTHER_USER, objName, so.User),
                                    GuiStrings.ADDIN_NAME, MessageBoxButtons.OK);
                                return;
                            }
                        }

                        // Unlike commit, the buttons are disabled before the undo runs.
                        m_actionCenter.DisableButtonsAndComment();
                        SourceControlOperations.UndoChangesToDatabase(ServiceCache.MainShellWindow, checkedList, dmi);
                        PrepareAndShowCommitPage(dmi, false, false, false, false);
                    }
                    else
                    {
                        Messages.ShowMessage(ServiceCache.MainShellWindow,
                            GuiStrings.NO_CHANGES_FOR_UNDO, GuiStrings.ADDIN_NAME, MessageBoxButtons.OK);
                    }
                }
            }
            catch (Exception ee)
            {
                LogHelper.LogException("Error in SsmsCT::m_actionCenter_CommitButtonClicked {0}", ee);
            }
        }

        /// <summary>
        /// Applies a source-control label at path to the mapped database, then refreshes the commit
        /// page only for the dedicated model. Errors are logged, not rethrown.
        /// </summary>
        private void ApplySelectedLabel(string path, bool isDedicated, DatabaseMappingInfo dmi)
        {
            try
            {
                // A running Initializer is stopped first so it does not run alongside the label
                // apply. It is not restarted here.
                if (Initializer.Initializer.Started)
                {
                    Initializer.Initializer.Stop();
                }

                SourceControlOperations.ApplySelectedLabel(ServiceCache.MainShellWindow, path, dmi);

                if (isDedicated)
                {
                    PrepareAndShowCommitPage(dmi, false, false, false, false);
                }
            }
            catch (Exception ex)
            {
                LogHelper.LogException("Error in SsmsCT::CommitSelectedLabel {0}", ex);
            }
        }

        /// <summary>
        /// Resolves the mapping from the node currently selected in Object Explorer, not from the
        /// action center, so the page is rebuilt for that node's server and database.
        /// </summary>
        private void ActionCenterRefreshButtonClicked(object sender, System.EventArgs e)
        {
            SsmsNodeContext nodeCtx = new SsmsNodeContext(SsmsManager.CurrentNodeInfo);
            DatabaseMappingInfo dmi = WrapperContainer.GetDatabaseMapping(nodeCtx.Server, nodeCtx.Database);

            PrepareAndShowCommitPage(dmi, false, false, false, false);
        }

        /// <summary>
        /// Fills the two diff panes for the selected grid row. dmi arrives untyped and must be a
        /// DatabaseMappingInfo. A null row, as when the selection is cleared, leaves the panes
        /// untouched.
        /// </summary>
        private void ActionCenterGridExDifferencesSelectionChanged(CommitPageObject cpo, object dmi)
        {
            if (cpo == null)
            {
                return;
            }

            string local = null;
            string remote = null;
            bool tooLarge = false;

            DatabaseMappingInfo currentDmi = (DatabaseMappingInfo)dmi;

            // New rows show only the local side, and rows that exist only in source control show
            // only the remote side. Modified, different, login and deleted rows show both sides.
            // Conflict shows ResolveScript on both sides. Any other change type leaves both sides
            // null.
            switch (cpo.ChangeType)
            {
                case DedicatedModelChangeType.NewLoginInDeveloper:
                case DedicatedModelChangeType.NewInDeveloper:
                    local = (long)cpo.ObjectType == DATA_OBJECT_TYPE ?
                        WrapperContainer.GetStaticDataScript(cpo.Schema, cpo.Name, currentDmi, out tooLarge) :
                        WrapperContainer.GetObjectScriptDedicated(cpo, currentDmi);
                    break;
                case DedicatedModelChangeType.SameInDeveloperButNotInNondeveloperInSC:
                case DedicatedModelChangeType.SameInDeveloperButDeletedInNondeveloperInSC:
                    remote = Utility.GetLocalSCScriptForObject(cpo, currentDmi, out tooLarge);
                    break;
                case DedicatedModelChangeType.Different:
                case DedicatedModelChangeType.ModifiedInDeveloper:
                case DedicatedModelChangeType.NewLoginInSC:
                case DedicatedModelChangeType.DeletedInNonDeveloperInSC:
                    local = (long)cpo.ObjectType == DATA_OBJECT_TYPE ?
                        WrapperContainer.GetStaticDataScript(cpo.Schema, cpo.Name, currentDmi, out tooLarge) :
                        WrapperContainer.GetObjectScriptDedicated(cpo, currentDmi);
                    // When both sides are fetched, this second out argument is written last, so
                    // tooLarge ends up holding the value from the source-control lookup.
                    remote = Utility.GetLocalSCScriptForObject(cpo, currentDmi, out tooLarge);
                    break;
                case DedicatedModelChangeType.Conflict:
                    local = cpo.ResolveScript;
                    remote = cpo.ResolveScript;
                    break;
            }

            // The trailing space separates the label from the bracketed name, giving for example
            // "Local [dbo].[Orders]".
            string localHeader = "Local ";
            string remoteHeader = "Remote ";

            string tempLocal = string.Empty;
            string tempRemote = string.Empty;

            // Remote-only case. Only the remote header gets the object name; the local header
            // stays "Local " and the local text stays empty.
            if (local == null && remote != string.Empty)
            {
                if (cpo.Schema != string.Empty)
                {
                    string schemaAndName = "[" + cpo.Schema + "].[" + cpo.Name + "]";
                    remoteHeader += schemaAndName;
                    tempRemote = remote;
                }
                else
                {
                    remoteHeader = remoteHeader + "[" + cpo.Name + "]";
                    tempRemote = remote;
                }
            }
            else if (local != string.Empty && remote == null)
            {
                if (cpo.Schema != string.Empty)
                {
                    string schemaAndName = "[" + cpo.Schema + "].[" + cpo.Name + "]";
                    localHeader += schemaAndName;
                    tempLocal = local;
                }
                else
                {
                    localHeader = localHeader + "[" + cpo.Name + "]";
                    tempLocal = local;
                }
            }
            else
            {
                // Both sides, or neither side, was fetched. Both headers get the name and both
                // texts are copied as they are, possibly null.
                if (cpo.Schema != string.Empty)
                {
                    string schemaAndName = "[" + cpo.Schema + "].[" + cpo.Name + "]";
                    localHeader += schemaAndName;
                    remoteHeader += schemaAndName;
                    tempLocal = local;
                    tempRemote = remote;
                }
                else
                {
                    localHeader = localHeader + "[" + cpo.Name + "]";
                    remoteHeader = remoteHeader + "[" + cpo.Name + "]";
                    tempLocal = local;
                    tempRemote = remote;
                }
            }

            m_actionCenter.SetHeaders(localHeader, remoteHeader);

            // When the script is too large, placeholder text replaces both sides. The flag is
            // still passed on so the compare view can react to it.
            if (tooLarge)
            {
                tempLocal = GuiStrings.DATA_TOO_LARGE;
                tempRemote = GuiStrings.DATA_TOO_LARGE;
            }

            m_actionCenter.SetTextToCompare(tempLocal, tempRemote, cpo.ObjectType, tooLarge);
        }

        #endregion

        #region GetTreeView

        /// <summary>
        /// Reads Object Explorer's private tree control by reflection. The field is looked up first
        /// as "tree", then as "objectExplorerTree". If neither field exists, a warning is logged
        /// and null is returned, so callers must handle null. The cast throws if the field holds
        /// something other than a TreeView.
        /// </summary>
        private TreeView GetTreeView(IObjectExplorerService objectExplorer)
        {
            FieldInfo tf = objectExplorer.GetType().GetField("tree", BindingFlags.Instance | BindingFlags.NonPublic);
            if (tf == null)
            {
                tf = objectExplorer.GetType().GetField("objectExplorerTree", BindingFlags.Instance | BindingFlags.NonPublic);
            }
            if (tf == null)
            {
                LogHelper.LogWarning("!!!!Getting object explorer tree failed!!!!");
                return null;
            }
            TreeView tree = (TreeView)tf.GetValue(objectExplorer);

            return tree;
        }

        /// <summary>
        /// Looks up a localized toolbar name, keyed as the culture's language code plus "Tools", in
        /// the embedded resource set named below. For LocaleID 1033 (en-US) the key is "enTools".
        /// Any exception returns the name that was passed in.
        /// </summary>
        private static string GetToolbarName(string name)
        {
            try
            {
                string folder;
                ResourceManager manager = new ResourceManager("iucon.ssms.ObjectFinder.CommandBar", Assembly.GetExecutingAssembly());

                var culture = new CultureInfo(ServiceCache.ExtensibilityModel.LocaleID);

                // Chinese cultures share the two-letter code "zh", so the parent culture's full
                // name is used to tell the script variants apart.
                if (culture.TwoLetterISOLanguageName == "zh")
                {
                    var parent = culture.Parent;
                    folder = parent.Name + "Tools";
                }
                else
                {
                    folder = culture.TwoLetterISOLanguageName + "Tools";
                }
                
                // If the resource set loads but has no such key, GetString returns null, and that
                // null is returned instead of the fallback name.
                return manager.GetString(folder);
            }
            catch (Exception e)
            {
                // A missing culture or neutral resource set is expected, so that error is matched
                // by its message text and not logged. Other errors are logged.
                if (!e.Message.Contains("Could not find any resources appropriate for the specified culture or the neutral culture."))
                {
                    LogHelper.LogException("Error in SsmsCT::GetToolbarName {0}", e);
                }
            }
            
            return name;
        }

        #endregion

        #region AddToMainMenu

        /// <summary>
        /// Builds the add-in's menu tree on the active menu bar. The top-level popup holds the
        /// product popup (MENU_ID), which holds the resources submenu. Every created menu object is
        /// registered in s_menus. Any failure is logged and stops the build part-way, leaving the
        /// menus partly built.
        /// </summary>
        private void AddToMainMenu(AddIn addIn)
        {
            try
            {
                CommandBars commandBars = m_dte.CommandBars as CommandBars;
                CommandBar menuBar = ((_CommandBars)commandBars).ActiveMenuBar;

                if (commandBars != null)
                {
                    if (menuBar == null)
                    {
                        throw new Exception("MenuBar CommandBar object is unavailable.");
                    }

                    try
                    {
                        // The CommandBar controls indexer throws when no control has that caption,
                        // so the catch below is the path that creates the popup on first load.
                        m_addInMainMenu = menuBar.Controls["SelsaRen"] as CommandBarPopup;
                    }
                    catch (Exception)
                    {
                        CommandBarControl toolsMenu;
                        toolsMenu = menuBar.Controls["Tools"];
                        if (toolsMenu == null)
                        {
                            throw new Exception("Tools CommandBarControl object is unavailable.");
                        }

                        // Passing the Tools index as the Before position places the new popup just
                        // left of Tools. The final true makes the control temporary, so the host
                        // does not keep it between sessions.
                        object index = toolsMenu.Index;

                        m_addInMainMenu = menuBar.Controls.Add(
                            MsoControlType.msoControlPopup, Type.Missing, Type.Missing, index, true)
                            as CommandBarPopup;
                        if (m_addInMainMenu == null)
                        {
                            throw new Exception("addInMainMenu CommandBar object couldn't be created.");
                        }
                        m_addInMainMenu.CommandBar.Name = "SelsaRen";
                        m_addInMainMenu.Caption = "SelsaRen";
                    }

                    // Position 1 makes the product popup the first entry under the top-level menu.
                    // The resources submenu below is placed first inside the product popup the
                    // same way.
                    m_addInMenu = m_addInMainMenu.CommandBar.Controls.Add(
                        MsoControlType.msoControlPopup, Type.Missing, Type.Missing, 1, true)
                        as CommandBarPopup;
                    if (m_addInMenu == null)
                    {
                        throw new Exception("AddInMenu CommandBar object couldn't be created.");
                    }

                    if (m_addInMenu != null)
                    {
                        m_addInMenu.CommandBar.Name = MENU_ID;
                        m_addInMenu.Caption = MENU_ID;

                        m_addInResourcesSubMenu = m_addInMenu.CommandBar.Controls.Add(
                                 MsoControlType.msoControlPopup, Type.Missing, Type.Missing, 1, true)
                                 as CommandBarPopup;
                        if (m_addInResourcesSubMenu == null)
                        {
                            throw new Exception("AddInMenu CommandBar object couldn't be created.");
                        }

                        // A failure to set the command-bar name is only logged. The caption is
                        // still set and the build continues.
                        try
                        {
                            m_addInResourcesSubMenu.CommandBar.Name = RESOURCES_SUBMENU_NAME;
                        }
                        catch (Exception exc)
                        {
                            LogHelper.LogException(exc);
                        }
                        m_addInResourcesSubMenu.Caption = RESOURCES_SUBMENU_NAME;

                        // hidden resources sub-menu
                        ResourcesMenu resourceMenu = new ResourcesMenu(this);
                        // Keys take the form "namespace.ShortName". Registering each menu here is
                        // separate from placing its control with AddCommand.
                        s_menus.Add(StringUtility.Format("{0}.{1}", SSMS_COMMAND_TARGET_NAMESPACE, resourceMenu.ShortName), resourceMenu);

                        //help sub-menu
                        HelpMenu helpMenu = new HelpMenu(m_dte, addIn);
                        helpMenu.AddCommand(m_addInResourcesSubMenu);
                        s_menus.Add(StringUtility.Format("{0}.{1}", SSMS_COMMAND_TARGET_NAMESPACE, helpMenu.ShortName), helpMenu);

                        //post error report
                        SendLogsMenu sendLogsMenu = new SendLogsMenu(this);
                        sendLogsMenu.AddCommand(m_addInResourcesSubMenu);
                        s_menus.Add(StringUtility.Format("{0}.{1}", SSMS_COMMAND_TARGET_NAMESPACE, sendLogsMenu.ShortName), sendLogsMenu);

                        //support center sub-menu
                        SupportCenterMenu supportcenterMenu = new SupportCenterMenu(this);
                        supportcenterMenu.AddCommand(m_addInResourcesSubMenu);
                        s_menus.Add(StringUtility.Format("{0}.{1}", SSMS_COMMAND_TARGET_NAMESPACE, supportcenterMenu.ShortName), supportcenterMenu);

                        //product page sub-menu
                        ProductPageMenu productPageMenu = new ProductPageMenu(this);
                        productPageMenu.AddCommand(m_addInResourcesSubMenu);
                        s_menus.Add(StringUtility.Format("{0}.{1}", SSMS_COMMAND_TARGET_NAMESPACE, productPageMenu.ShortName), productPageMenu);

                        //about sub-menu
                        AboutMenu aboutMenu = new AboutMenu(m_dte, addIn);
                        aboutMenu.AddCommand(m_addInResourcesSubMenu);
                        s_menus.Add(StringUtility.Format("{0}.{1}", SSMS_COMMAND_TARGET_NAMESPACE, aboutMenu.ShortName), aboutMenu);

                        //contact us sub-menu
                        ContactUsMenu contactMenu = new ContactUsMenu(this);
                        contactMenu.AddCommand(m_addInResourcesSubMenu);
                        s_menus.Add(StringUtility.Format("{0}.{1}", SSMS_COMMAND_TARGET_NAMESPACE, contactMenu.ShortName), contactMenu);

                        //check for updates sub-menu
                        CheckForUpdatesMenu checkForUpdatesMenu = new CheckForUpdatesMenu(m_dte, addIn);
                        checkForUpdatesMenu.AddCommand(m_addInResourcesSubMenu);
                        s_menus.Add(StringUtility.Format("{0}.{1}", SSMS_COMMAND_TARGET_NAMESPACE, checkForUpdatesMenu.ShortName), checkForUpdatesMenu);

                        //activation menu
                        if (!Helper.IsProductActivated())
                        {
                            ActivateMenu activateMenu = new ActivateMenu(m_dte, addIn);
                            activateMenu.AddCommand(m_addInMenu);
                            s_menus.Add(StringUtility.Format("{0}.{1}", SSMS_COMMAND_TARGET_NAMESPACE, activateMenu.ShortName), activateMenu);
                        }

                        //options menu
                        OptionsMenu optionsMenu = new OptionsMenu(m_dte, addIn);
                        optionsMenu.AddCommand(m_addInMenu);
                        s_menus.Add(StringUtility.Format("{0}.{1}", SSMS_COMMAND_TARGET_NAMESPACE, optionsMenu.ShortName), optionsMenu);
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.LogException("Error in SsmsCT::AddToMainMenu {0}", ex);
            }
        }

        /// <summary>
        /// Adds a menu item to the product popup and registers it under its namespaced name. Items
        /// whose ShortName contains "SQL Test" are skipped entirely: they get no control and no
        /// s_menus entry. m_addInMenu must already exist.
        /// </summary>
        private void AddMenuItem(AddInMenuItemBase menuItem)
        {
            if (!menuItem.ShortName.Contains("SQL Test"))
            {
                menuItem.AddCommand(m_addInMenu);
                s_menus.Add(AddNamespaceToName(menuItem.ShortName), menuItem);
            }
        }

        #endregion

        #region AddToToolbar

        /// <summary>
        /// Finds or creates the add-in toolbar, then adds the action-center entry through
        /// AddMenuItem. That entry goes into the product popup, not into the toolbar.
        /// </summary>
        private void AddToToolbar()
        {
            CommandBars cbs = (CommandBars)m_dte.CommandBars;
            try
            {
                // The CommandBars indexer throws for an unknown name. The empty catch turns that
                // into the null check below.
                m_addinToolbar = cbs[TOOLBAR_MENU_ID];
            }
            catch
            { }

            if (m_addinToolbar == null)
            {
                // Created at the top and temporary (last argument true), so the toolbar is not
                // kept after the session.
                m_addinToolbar = cbs.Add(TOOLBAR_MENU_ID, MsoBarPosition.msoBarTop, System.Type.Missing, true);
            }

            // The service found under this GUID is passed unchanged to TestMethod, together with
            // the DTE object. Its result is given to ActionCenterMenu.
            var lockService = ServiceCache.ServiceProvider.GetService(new Guid("FD9DC8E3-2FFC-446D-8C50-99CA4A3D2D1C"));
            var translator = new LocalizationAddin();
            var test = translator.TestMethod(m_dte as DTE, lockService);

            AddMenuItem(new ActionCenterMenu(DteObject, GetAddInObject, test));
        }
        #endregion
    }
}
