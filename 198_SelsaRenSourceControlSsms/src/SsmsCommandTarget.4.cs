/*
 * Handles the source-control commands run on a node of the SQL Server Management Studio Object
 * Explorer: lock, undo check-out, add a label, show labels, view one object's history and view a
 * whole folder's history. Each handler reads the server, database, schema and node from an
 * SsmsNodeContext and turns it into a source-control item through WrapperContainer, either
 * directly or through GetScItemFromContext. The label and history commands first require an
 * available repository connection or a distributed source-control system, and they all bracket
 * slow work with the shared Initializer progress display, which must be stopped before any modal
 * form opens. The lock and undo check-out commands decide whether to ask for confirmation from the
 * static SsmsHelper flags, which must already describe the selected object. Most handlers log
 * their exceptions and all of them show the failure to the user instead of rethrowing.
 */
using System;
using System.IO;
using System.Windows.Forms;
using SelsaRen.Common.Db;
using SelsaRen.Common.Metro;
using SelsaRen.Common.SC;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.UI.Forms;
using SelsaRen.SourceControl.SC.Interfaces;
using SelsaRen.SourceControl.Ssms.Initializer;
using SelsaRen.SourceControl.Ssms.Model;
using SelsaRen.SourceControl.Ssms.Properties;
using SelsaRen.SourceControl.Ssms.SsmsLibrary;
using SelsaRen.SourceControl.Ssms.WrapperClasses;
using SelsaRen.SourceControlTool;
using SelsaRen.SourceControlUI.UI;
using SelsaRen.SourceControlUI.UI.Forms;
using Microsoft.SqlServer.Management.UI.VSIntegration;
using SelsaRen.SourceControlUI;

namespace SelsaRen.SourceControl.Ssms
{
    public sealed partial class SsmsCommandTarget : Extensibility.IDTExtensibility2, EnvDTE.IDTCommandTarget, IDisposable
    {
        /// <summary>
        /// Locks the selected object, asking for confirmation first when someone else holds it. If
        /// the object is unedited but checked out by another user, or edited by another user, a
        /// Yes/No question is shown, and any answer other than Yes returns without locking. If the
        /// current user is the one involved, or the object is neither edited nor checked out, the
        /// lock query runs straight away. Afterwards the object's mapping is passed to
        /// MapCurrentDbObjects with MappedStatus.CheckedIn.
        /// </summary>
        private void InvokeLock(SsmsNodeContext context)
        {
            try
            {
                string database = context.Database;
                string userName = context.UserName;

                // The session carries the node's own server, database and credentials, so the lock
                // query runs against the database the user clicked.
                var sessionData = new CurrentSession(context.Server, database, context.IntegratedSecurity, userName, context.Password);

                DialogResult dialogResult;

                // The SsmsHelper flags are read here as they stand; this method does not refresh
                // them.
                if (SsmsHelper.IsEdited == false)
                {
                    if (SsmsHelper.IsCheckedOut && !SsmsHelper.IsTheSameUser())
                    {
                        // Argument 0 names the user who holds the object and argument 1 is the
                        // operation word shown in the message.
                        dialogResult = ShowDialogResult(string.Format(Properties.Resource.OBJECT_WAS_CHECKED_OUT_CHECKOUT_LOCK, SsmsHelper.DatabaseUser, "lock"));

                        if (dialogResult != DialogResult.Yes)
                        {
                            return;
                        }
                    }
                }
                else if (!SsmsHelper.IsTheSameUser())
                {
                    dialogResult = ShowDialogResult(string.Format(Properties.Resource.OBJECT_WAS_EDITED, SsmsHelper.DatabaseUser, "lock"));

                    if (dialogResult != DialogResult.Yes)
                    {
                        return;
                    }
                }
               
                // Reached only when no question was needed or the user answered Yes.
                SsmsHelper.LockQuery(sessionData, context);

                // The mapping is fetched after the lock, so MapCurrentDbObjects sees the object as
                // it is after LockQuery has run.
                var objectMapping = WrapperContainer.GetObject(context);
                MapCurrentDbObjects(MappedStatus.CheckedIn, objectMapping);

              }
            catch (Exception ex)
            {
                LogHelper.LogException("Exception in InvokeLock", ex);
                // Puts a colon and a line break after the phrase so that the inner message starts
                // on its own line, e.g. "Failed with message Timeout" becomes "Failed with
                // message: \r\n Timeout".
                string errMsg = ex.Message.Replace("with message", "with message: \r\n");
                Messages.ShowWarning(ServiceCache.MainShellWindow, errMsg, GuiStrings.ADDIN_NAME, MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// Undoes the check-out of the selected object. An unedited object sets the flag to true
        /// and goes straight to the undo query. An edited object first asks the UNDO_CHANGES
        /// question; on Yes the context is stored in m_objName, the progress display starts and the
        /// commit page is prepared from the database mapping. UndoCheckOutQuery runs afterwards on
        /// both paths and gets the flag, which stays false whenever the object was edited.
        /// </summary>
        private void InvokeUndoCheckOut(SsmsNodeContext context)
        {
            try
            {
                string database = context.Database;
                string userName = context.UserName;

                var sessionData = new CurrentSession(context.Server, database, context.IntegratedSecurity, userName, context.Password);

                bool isTheSameUser = false;

                if (SsmsHelper.IsEdited == false)
                {
                    isTheSameUser = true;                                        
                }
                else
                {
                    DialogResult dialogResult;

                    dialogResult = ShowDialogResult(Properties.Resource.UNDO_CHANGES);
                    if (dialogResult == DialogResult.Yes)
                    {
                        m_objName = context;

                        Initializer.Initializer.Text = GuiStrings.INITIALIZING;
                        Initializer.Initializer.Start();

                        // The mapping is looked up by server and database name, so the commit page
                        // is built for the whole database that holds this node.
                        DatabaseMappingInfo databaseMapping = WrapperContainer.GetDatabaseMapping(context.Server, context.Database);

                        PrepareAndShowCommitPage(databaseMapping, false, true, false, false);
                    }
                }                

                SsmsHelper.UndoCheckOutQuery(sessionData, context, isTheSameUser);
            }
            catch (Exception ex)
            {
                LogHelper.LogException("Exception in InvokeUndoCheckOut", ex);
                string errMsg = ex.Message.Replace("with message", "with message: \r\n");
                Messages.ShowWarning(ServiceCache.MainShellWindow, errMsg, GuiStrings.ADDIN_NAME, MessageBoxButtons.OK);
            }
            finally
            {
                // The progress display is started only on the Yes path, so it is stopped here only
                // when it is actually running.
                if (Initializer.Initializer.Started)
                {
                    Initializer.Initializer.Stop();
                }
            }
        }

        /// <summary>
        /// Asks a Yes/No question owned by the main shell window. Callers treat any result other
        /// than Yes as a refusal.
        /// </summary>
        private DialogResult ShowDialogResult(string message)
        {
            DialogResult dialogResult = Messages.ShowQuestion(ServiceCache.MainShellWindow, message, MessageBoxButtons.YesNo);
            return dialogResult;
        }

        /// <summary>
        /// Resolves the source-control item for a node. Database-level nodes map by node type:
        /// "Database" gives the database mapping's item, "Folder" gives the source-control folder,
        /// and any other node type gives null. Every other object type uses its object mapping's
        /// SourceControlItemForSCE, or null when the object is not mapped.
        /// </summary>
        private static SC.Interfaces.ISCItem GetScItemFromContext(SsmsNodeContext context)
        {
            ISCItem scItem = null;

            if (context.ObjectType == SqlObjClass.DatabaseObject)
            {
                DatabaseMappingInfo mapInfo;
                switch (context.NodeType)
                {
                    case "Database":
                        mapInfo = WrapperContainer.GetDatabaseMapping(context.Server, context.Database);
                        // An unmapped database has no item, so null is returned before the mapping
                        // is used.
                        if (mapInfo == null)
                        {
                            return null;
                        }
                        scItem = mapInfo.SourceControlItem;
                        break;
                    case "Folder":
                        scItem = WrapperContainer.GetSourceControlFolder(context);                        
                        break;
                }
            }
            else
            {
                ObjectMappingInfo objMapInfo = WrapperContainer.GetObject(context);
                if (objMapInfo != null)
                {
                    scItem = objMapInfo.SourceControlItemForSCE;
                }
            }     

            return scItem;
        }

        /// <summary>
        /// Adds a label to the item behind the node. The repository check runs before the try
        /// block, so an exception thrown by it is not handled by this method. Inside the try, the
        /// progress display runs while the item is resolved, stops for the validation check and the
        /// label form, restarts after the user accepts the form, and stops again before the success
        /// message.
        /// </summary>
        private static void InvokeLabel(SsmsNodeContext context)
        {
            // check repository connection or distribution is set up
            DatabaseMappingInfo mapInfo = WrapperContainer.GetDatabaseMapping(context);
            // Labels need either a reachable repository or a distributed source-control system;
            // when both are missing the user is told why and nothing else happens.
            if (mapInfo.RepoConnectionChecker.RepositoryConnectionAvailable == false && Utility.IsCurrentSCSystemDistributed(mapInfo) == false)
            {
                Messages.ShowMessage(ServiceCache.MainShellWindow, GuiStrings.CANNOT_USE_OPTION_WITH_NONDISTRIBUTED_SC,
                                         GuiStrings.ADDIN_NAME, MessageBoxButtons.OK);
                return;
            }

            try
            {
                Initializer.Initializer.Text = GuiStrings.INITIALIZING;
                Initializer.Initializer.Start();

                ISCItem scItem = GetScItemFromContext(context);
                if (scItem == null)
                {
                    // Returning here leaves the progress display running; the finally block stops
                    // it.
                    return;
                }

                if (Initializer.Initializer.Started)
                {
                    Initializer.Initializer.Stop();
                }

                // if the item is not committed prompt user
                if (!ValidateLabelSystem(mapInfo,scItem))
                {
                    Messages.ShowMessage(ServiceCache.MainShellWindow, GuiStrings.WARNING_FOR_LABEL_NO_COMMITS,
                                         GuiStrings.ADDIN_NAME, MessageBoxButtons.OK);
                    return;
                }
                // add new label form
                string scLabel;
                string scComment;
                // The using block disposes the form on every path, including the Cancel return, so
                // the label and comment are copied out before the block ends.
                using (var addLabelForm = new AddLabelForm(scItem.SourceControlPath))
                {
                    addLabelForm.Icon = Resource.SourceControl;
                    addLabelForm.ShowIcon = true;
                    addLabelForm.HelpTopicLink = HelpStrings.SC_LABEL_FORM;

                    // Only Cancel aborts; every other dialog result goes on to add the label.
                    if (addLabelForm.ShowDialog(ServiceCache.MainShellWindow) == DialogResult.Cancel)
                    {
                        return;
                    }

                    Initializer.Initializer.Text = GuiStrings.INITIALIZING;
                    Initializer.Initializer.Start();

                    scLabel = addLabelForm.Label;
                    scComment = addLabelForm.Comment;
                }

                try
                {
                    // The checked-out status is read after the user has filled in the form, so a
                    // checked-out item is refused only at this point.
                    if (scItem.CheckOutStatus == MappedStatus.CheckedOut)
                    {
                        Messages.ShowMessage(ServiceCache.MainShellWindow, "Label cannot be created on single object when it is checked out", GuiStrings.ADDIN_NAME, MessageBoxButtons.OK);
                        return;
                    }

                    scItem.AddLabel(scLabel, scComment);

                    if (Initializer.Initializer.Started)
                    {
                        Initializer.Initializer.Stop();
                    }

                    Messages.ShowMessage(ServiceCache.MainShellWindow, string.Format(GuiStrings.ADD_LABEL_SUCCESS, scLabel), GuiStrings.ADDIN_NAME, MessageBoxButtons.OK);
                }
                catch (Exception ex)
                {
                    if (Initializer.Initializer.Started)
                    {
                        Initializer.Initializer.Stop();
                    }
                    Messages.ShowWarning(ServiceCache.MainShellWindow, GuiStrings.ERROR_SC_UNABLE_TO_ADD_LABEL + System.Environment.NewLine + ex.Message,
                        GuiStrings.ADDIN_NAME, MessageBoxButtons.OK);
                }
            }
            catch (Exception ex)
            {
                // The outer catch handles failures from resolving the item, from validation and
                // from the form; it stops the progress display before the warning so the two do
                // not show at once.
                if (Initializer.Initializer.Started)
                {
                    Initializer.Initializer.Stop();
                }
                LogHelper.LogException("Exception in InvokeLabel", ex);
                string errMsg = ex.Message.Replace("with message", "with message: \r\n");
                Messages.ShowWarning(ServiceCache.MainShellWindow, errMsg, GuiStrings.ADDIN_NAME, MessageBoxButtons.OK);
            }
            finally
            {
                // Every return inside the try, including the early ones, passes through here, so
                // the progress display cannot be left running.
                if (Initializer.Initializer.Started)
                {
                    Initializer.Initializer.Stop();
                }
            }
        }


        /// <summary>
        /// Returns the labels of a NativeSCItem while the wait cursor shows, and restores the
        /// default cursor in the finally block. The cast throws InvalidCastException for any other
        /// ISCItem type. A null or empty collection stops the progress display, tells the user no
        /// labels exist and is still returned, so the caller must check it again.
        /// </summary>
        private static SourceControlVersionCollection ConvertLabelsToLabelsList(ISCItem scItem)
        {
            Cursor.Current = Cursors.WaitCursor;

            try
            {
                var allLabels = ((NativeSCItem)scItem).Labels;

                if (allLabels == null || allLabels.Count == 0)
                {
                    if (Initializer.Initializer.Started)
                    {
                        Initializer.Initializer.Stop();
                    }
                    Messages.ShowMessage(ServiceCache.MainShellWindow, GuiStrings.SC_LABELS_NOT_AVAILABLE, GuiStrings.ADDIN_NAME, MessageBoxButtons.OK);
                }

                return allLabels;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }

        }


        /// <summary>
        /// Lists the labels of the node's item and, when the user accepts one, gets that labeled
        /// version and applies it. The repository check runs before the try block, as in
        /// InvokeLabel. The item must be a NativeSCItem and must have at least one label; otherwise
        /// nothing is shown beyond the message from ConvertLabelsToLabelsList.
        /// </summary>
        private static void InvokeShowLabels(SsmsNodeContext context)
        {
            // check repository connection or distribution is set up
            DatabaseMappingInfo mapInfo = WrapperContainer.GetDatabaseMapping(context);
            if (mapInfo.RepoConnectionChecker.RepositoryConnectionAvailable == false && Utility.IsCurrentSCSystemDistributed(mapInfo) == false)
            {
                Messages.ShowMessage(ServiceCache.MainShellWindow, GuiStrings.CANNOT_USE_OPTION_WITH_NONDISTRIBUTED_SC,
                                         GuiStrings.ADDIN_NAME, MessageBoxButtons.OK);
                return;
            }

            try
            {
                Initializer.Initializer.Text = GuiStrings.INITIALIZING;
                Initializer.Initializer.Start();

                ISCItem scItem = GetScItemFromContext(context);
                if (scItem == null)
                {
                    return;
                }

                // A null or empty result has already been reported to the user, so the check below
                // just skips the form.
                SourceControlVersionCollection scLabels = ConvertLabelsToLabelsList(scItem);
                
                if (scLabels != null && scLabels.Count > 0)
                {
                    var ncItem = scItem as NativeSCItem;
                    if (ncItem != null)
                    {
                        if (Initializer.Initializer.Started)
                        {
                            Initializer.Initializer.Stop();
                        }
                        // pass database so as to filter results by database
                        // very important to pass SqlObjectInfo structure because of the algorithm that determines files to be downloaded and applied
                        using (var form = new ViewLabelsForm(context.Database, (NativeSCItem)scItem, scLabels, HelpStrings.SC_SELECT_OBJECT_VERSION_FORM))
                        {

                            form.Icon = Resource.SourceControl;
                            form.ShowIcon = true;
                            form.HelpTopicLink = HelpStrings.SC_VIEW_LABELS_FORM;

                            // The form is given the object's identity and OnGetObjectScript so
                            // that it can script the current object as well as the labeled one.
                            var info = new SqlObjectInfo(context.ObjectType, context.Server, context.Database, context.Schema,
                                                           context.NodeName);
                            form.SetSqlObjectInfo(info, OnGetObjectScript);

                            DialogResult dialogResult = form.ShowDialog(ServiceCache.MainShellWindow);

                            if (dialogResult == DialogResult.OK)
                            {
                                // object is folder
                                if (SsmsHelper.IsFolder(context))
                                {
                                    LogHelper.LogInformation("(SsmsCT.cs): throwing exception - get labeled version attempted on a folder");
                                    throw new Exception("Cannot get folder");
                                }
                                
                                string tempPath = Path.GetTempPath();
                                // Path.Combine keeps the trailing separator, e.g. a temp path of
                                // "C:\Temp\" gives "C:\Temp\LabelPath\".
                                string scPathInTemp = Path.Combine(tempPath, "LabelPath\\");
                                // The progress display is restarted after the form closes and is
                                // stopped by the finally block.
                                Initializer.Initializer.Start();
                                // The labeled version is fetched by the name of the selected label
                                // before ApplySelectedLabel reads the temp folder.
                                ncItem.GetLabeledVersion(form.SelectedLabel.Label);

                                // EDD backend
                                if (mapInfo.ScConnectionInfo.ScConnectionInfo.DatabaseModel == DatabaseModel.EDD)
                                {
                                    s_activeSsmsCommandTarget.ApplySelectedLabel(scPathInTemp, true, mapInfo);
                                }
                                else
                                {
                                    s_activeSsmsCommandTarget.ApplySelectedLabel(scPathInTemp, false, mapInfo);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                if (Initializer.Initializer.Started)
                {
                    Initializer.Initializer.Stop();
                }
                LogHelper.LogException("Exception in InvokeShowLabels", ex);
                string errMsg = ex.Message.Replace("with message", "with message: \r\n");
                Messages.ShowWarning(ServiceCache.MainShellWindow, errMsg, GuiStrings.ADDIN_NAME, MessageBoxButtons.OK);
            }
            finally
            {
                if (Initializer.Initializer.Started)
                {
                    Initializer.Initializer.Stop();
                }
            }
        }

        /// <summary>
        /// Shows the version history of the selected node. Database and folder nodes open a
        /// view-only history of the source-control folder. Other objects need a mapped NativeSCItem
        /// with at least one version, and when the user accepts a version it is downloaded to the
        /// temp folder, read and applied to the database.
        /// </summary>
        private void InvokeViewHistory(SsmsNodeContext context)
        {
            // check repository connection or distribution is set up
            DatabaseMappingInfo mapInfo = WrapperContainer.GetDatabaseMapping(context);
            if (mapInfo.RepoConnectionChecker.RepositoryConnectionAvailable == false && Utility.IsCurrentSCSystemDistributed(mapInfo) == false)
            {
                Messages.ShowMessage(ServiceCache.MainShellWindow, GuiStrings.CANNOT_USE_OPTION_WITH_NONDISTRIBUTED_SC,
                                         GuiStrings.ADDIN_NAME, MessageBoxButtons.OK);
                return;
            }

            try
            {
                Initializer.Initializer.Text = GuiStrings.INITIALIZING;
                Initializer.Initializer.Start();

                // For database-level nodes the history is only viewed; the method returns after
                // the form closes and applies nothing.
                if (context.ObjectType == SqlObjClass.DatabaseObject)
                {
                    ISCItem scItemFolder = WrapperContainer.GetSourceControlFolder(context);
                    if (scItemFolder == null)
                    {
                        // A missing folder returns without a message; the finally block stops the
                        // progress display.
                        return;
                    }

                    if (Initializer.Initializer.Started)
                    {
                        Initializer.Initializer.Stop();
                    }

                    using (var viewHistoryForm = new ViewHistoryForm(scItemFolder.SourceControlPath, (NativeSCItem)scItemFolder, HelpStrings.SC_SELECT_OBJECT_VERSION_FORM))
                    {

                        viewHistoryForm.Icon = Resource.SourceControl;
                        viewHistoryForm.ShowIcon = true;
                        viewHistoryForm.HelpTopicLink = HelpStrings.SC_SHOW_HISTORY_FORM;

                        viewHistoryForm.ShowDialog(ServiceCache.MainShellWindow);
                    }

                    return;
                }

                ObjectMappingInfo objectMapping = WrapperContainer.GetObject(context);
                // A missing mapping and a mapping without an item both lead to the same "versions
                // not available" message.
                ISCItem scItem = (objectMapping != null) ? objectMapping.SourceControlItemForSCE : null;
                if (scItem == null)
                {
                    if (Initializer.Initializer.Started)
                    {
                        Initializer.Initializer.Stop();
                    }
                    Messages.ShowMessage(ServiceCache.MainShellWindow, GuiStrings.SC_VERSIONS_NOT_AVAILABLE, GuiStrings.ADDIN_NAME, MessageBoxButtons.OK);
                    return;
                }

                var scItem2 = scItem as NativeSCItem;
                // The item is refreshed before Versions is read so that the list is current.
                scItem2.Item.Refresh(false);

                string txtName = context.NodeName;
                // A schema-qualified title is built when a schema exists, e.g. schema "dbo" and
                // node "MyProc" give "dbo.MyProc"; otherwise the bare node name is used.
                if (false == string.IsNullOrEmpty(context.Schema))
                {
                    txtName = context.Schema + "." + context.NodeName;
                }

                var ncItem = scItem as NativeSCItem;
                if (ncItem != null)
                {
                    SourceControlVersionCollection scVersions = scItem.Versions;
                    // With no versions the form is not shown and no message is given.
                    if (scVersions != null && scVersions.Count > 0)
                    {
                        if (Initializer.Initializer.Started)
                        {
                            Initializer.Initializer.Stop();
                        }

                        // call show history with versions and object name
                        using (var viewHistoryForm = new ViewHistoryForm(txtName, ncItem, HelpStrings.SC_SELECT_OBJECT_VERSION_FORM))
                        {
                            viewHistoryForm.Icon = Resource.SourceControl;
                            viewHistoryForm.ShowIcon = true;
                            viewHistoryForm.HelpTopicLink = HelpStrings.SC_SHOW_HISTORY_FORM;

                            var info = new SqlObjectInfo(context.ObjectType, context.Server, context.Database, context.Schema,
                                                       context.NodeName);
                            viewHistoryForm.SetSqlObjectInfo(info, OnGetObjectScript);

                            if (DialogResult.OK == viewHistoryForm.ShowDialog(ServiceCache.MainShellWindow))
                            {
                                try
                                {
                                    // The progress display restarts for the download and apply,
                                    // and is stopped by the finally block.
                                    Initializer.Initializer.Start();

                                    string tempPath = Path.GetTempPath();

                                    // The selected version is written into the temp folder, where
                                    // it is expected under the same file name as the object's
                                    // local file.
                                    ncItem.GetLabeledVersion(viewHistoryForm.SelectedVersion.VersionNumber, tempPath);

                                    // Only the file name of the local path is kept, e.g.
                                    // "Scripts\dbo.MyProc.sql" becomes "dbo.MyProc.sql", which is
                                    // then combined with the temp folder.
                                    string fileNameOnly = Path.GetFileName(objectMapping.LocalPath);

                                    string resultFilePath = Path.Combine(tempPath, fileNameOnly);
                                    string fileContent;
                                    // FileMode.Open throws if the download left no such file, and
                                    // the inner catch turns that into a warning.
                                    using (Stream dataStream = new FileStream(
                                        resultFilePath, FileMode.Open, FileAccess.Read))
                                    using (var reader = new StreamReader(dataStream))
                                    {
                                        fileContent = reader.ReadToEnd();
                                    }

                                    SourceControlOperations.ApplyChangesToDatabase(ServiceCache.MainShellWindow, objectMapping, fileContent);

                                    // The temp file is removed only after the script has been
                                    // applied.
                                    if (File.Exists(resultFilePath))
                                    {
                                        File.Delete(resultFilePath);
                                    }
                                }
                                catch (Exception ex1)
                                {
                                    Messages.ShowWarning(ServiceCache.MainShellWindow, ex1.Message, GuiStrings.ADDIN_NAME, MessageBoxButtons.OK);
                                }

                            }
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                if (Initializer.Initializer.Started)
                {
                    Initializer.Initializer.Stop();
                }
                LogHelper.LogException("Exception in InvokeViewHistory", ex);
                string errMsg = ex.Message.Replace("with message", "with message: \r\n");
                Messages.ShowWarning(ServiceCache.MainShellWindow, errMsg, GuiStrings.ADDIN_NAME, MessageBoxButtons.OK);
            }
            finally
            {
                if (Initializer.Initializer.Started)
                {
                    Initializer.Initializer.Stop();
                }
            }
        }


        /// <summary>
        /// Opens the history of a whole source-control folder for database-level nodes; for any
        /// other object type the method only starts and stops the progress display. The form is
        /// built from the repository and project path of the database mapping, and it gets
        /// callbacks to script objects from a path and to apply a chosen version.
        /// </summary>
        private void InvokeViewAllHistory(SsmsNodeContext context)
        {
            // check repository connection or distribution is set up
            DatabaseMappingInfo mapInfo = WrapperContainer.GetDatabaseMapping(context);
            if (mapInfo.RepoConnectionChecker.RepositoryConnectionAvailable == false && Utility.IsCurrentSCSystemDistributed(mapInfo) == false)
            {
                Messages.ShowMessage(ServiceCache.MainShellWindow, GuiStrings.CANNOT_USE_OPTION_WITH_NONDISTRIBUTED_SC,
                                         GuiStrings.ADDIN_NAME, MessageBoxButtons.OK);
                return;
            }

            try
            {
                Initializer.Initializer.Text = GuiStrings.INITIALIZING;
                Initializer.Initializer.Start();

                if (context.ObjectType == SqlObjClass.DatabaseObject)
                {
                    ISCItem scItemFolder = WrapperContainer.GetSourceControlFolder(context);
                    if (scItemFolder == null)
                    {
                        return;
                    }

                    using (var viewAllHistoryForm = new
                        ViewAllHistoryForm(mapInfo.ScConnectionInfo.ScConnectionInfo.Repository, mapInfo.ScConnectionInfo.ScConnectionInfo.ProjectPath, (NativeSCItem)scItemFolder, HelpStrings.SC_SELECT_OBJECT_VERSION_FORM, mapInfo))
                    {                        
                        // set support for icons
                        viewAllHistoryForm.GetGridExObjsTypeIcons += HistoryGetGridExObjsTypeIcons;

                        viewAllHistoryForm.Icon = Resource.SourceControl;
                        viewAllHistoryForm.ShowIcon = true;
                        viewAllHistoryForm.HelpTopicLink = HelpStrings.SC_SHOW_HISTORY_FORM;
                        viewAllHistoryForm.SetSqlObjectScriptCallback(OnGetObjectScriptFromPath);
                        viewAllHistoryForm.SetApplyVersionCallback(OnApplyVersionFromHistory);

                        // The progress display is stopped just before the modal form opens,
                        // because ShowDialog blocks until the user closes it.
                        if (Initializer.Initializer.Started)
                        {
                            Initializer.Initializer.Stop();
                        }
                        viewAllHistoryForm.ShowDialog(ServiceCache.MainShellWindow);
                    }
                }
            }
            catch (Exception ex)
            {
                if (Initializer.Initializer.Started)
                {
                    Initializer.Initializer.Stop();
                }
                LogHelper.LogException("Exception in InvokeViewAllHistory", ex);
                string errMsg = ex.Message.Replace("with message", "with message: \r\n");
                Messages.ShowWarning(ServiceCache.MainShellWindow, errMsg, GuiStrings.ADDIN_NAME, MessageBoxButtons.OK);
            }
            finally
            {
                if (Initializer.Initializer.Started)
                {
                    Initializer.Initializer.Stop();
                }
            }
        }

        /// <summary>
        /// Handler for the history form's icon event; it converts the type string through
        /// Utility.GetSqlObjType.
        /// </summary>
        private SqlObjClass HistoryGetGridExObjsTypeIcons(string type)
        {           
            return Utility.GetSqlObjType(type);
        }
    }
}
