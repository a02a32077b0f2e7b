using System;
using System.Windows.Forms;
using SelsaRen.Common.Scripting;
using SelsaRen.SourceControl.SC;
using SelsaRen.SourceControl.SC.Interfaces;
using SelsaRen.SourceControl.Ssms.Model;
using SelsaRen.SourceControl.Ssms.Properties;
using SelsaRen.SourceControl.Ssms.SsmsLibrary;
using SelsaRen.SourceControl.Ssms.WrapperClasses;
using SelsaRen.SourceControlTool;
using SelsaRen.SourceControlTool.ObjectModels;
using SelsaRen.SourceControlTool.Options;
using SelsaRen.SourceControlUI;
using SelsaRen.SourceControlUI.UI;
using SelsaRen.SourceControlUI.UI.Controls;
using SelsaRen.SourceControlUI.UI.Forms;
using SelsaRen.SourceControlUI.UI.Forms.Utility;
using Microsoft.SqlServer.Management.UI.VSIntegration;
using SelsaRen.Common.SourceControl.UI;

namespace SelsaRen.SourceControl.Ssms.MenuFunctionalities
{
    /// <summary>
    /// Opens history dialogs for one object or for a whole project, and lets the user apply an
    /// older version.
    /// </summary>
    internal class ViewHistoryFunctionality
    {
        #region Private/Internal Variables

        private readonly ActionCenter m_actionCenter;
        private readonly object m_commitPageWindow;
        #endregion

        #region Constructor
        public ViewHistoryFunctionality(ActionCenter actionCenter,object commitPageWindow)
        {
            m_actionCenter = actionCenter;
            m_commitPageWindow = commitPageWindow;
        }
        #endregion

        /// <summary>
        /// Shows the history of the selected object
        /// </summary>
        /// <param name="context">Object context</param>
        internal void InvokeViewHistory(SsmsNodeContext context)
        {
            DatabaseMappingInfo dmi;
            // True means the option is unavailable and a message was already shown.
            if (CanUseThisOption(context, out dmi))
                return;

            try
            {
                Initializer.Text = GuiStrings.INITIALIZING;

                //creates worker thread
                Initializer.Start();

                // Stops the progress display before the message box, so the box is not hidden
                // behind it.
                var getItem = WrapperContainer.GetObject(context);
                ISCItem scObject = getItem != null? getItem.SourceControlItemForSCE: null;

                if (scObject == null)
                {
                    if (Initializer.Started)
                        Initializer.Stop();

                    MetroMessageSC.Message(ServiceCache.MainShellWindow,
                        string.Format(GuiStrings.EMPTY_HISTORY_INFO, " containing this object. Object"), 
                        MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }

                // Items that are not NativeSCItem leave without a message; finally still stops the
                // progress display.
                var scNativeObject = scObject as NativeSCItem;
                if(scNativeObject == null)
                    return;

                //get history versions
                //No need to refresh because it is old and only for reading and no need to go to server
                scNativeObject.Item.Refresh(false);

                // Object history is keyed as schema.name without the database, which the cache
                // already holds.
                string name = context.Name;

                //DMI is stored as db dot schema dot object, because cache handles db name
                //so remove db from object full name
                if (!string.IsNullOrEmpty(context.Schema))
                    name = context.Schema + "." + name;

                //get the history object type
                SqlObjClass objectType = context.ObjectType;

                //History of the object, adds in this case repository name because inside it is the current project name
                SourceControlVersionCollection history = scObject.Versions;
                // If the object has no versions, the method returns quietly with no dialog and no
                // message.
                if (history != null && history.Count > 0)
                {
                    ISCItem parentItem = WrapperContainer.GetSourceControlFolderFromObject(context);
                    using (var frm = new ViewAllHistoryForm(name, objectType, scNativeObject,
                        (NativeSCItem) parentItem, dmi))
                    {
                        //set all versions number and individual versions
                        frm.ChangesetsNumber = ApplicationOptions.Instance.Public.SourceControlPublic.
                            HistoryChangesetsNumber;

                        //Show custom object scripts in the preview pane of History viewer
                        //in SSMS
                        var info = new SqlObjectInfo(context.ObjectType, context.Server, context.Database,
                            context.Schema, context.Name);
                        frm.SetSqlObjectInfo(info, OnGetObjectScript);

                        frm.GetGridExObjsTypeIcons += HistoryGetGridExObjsTypeIcons;
                        frm.OnReloadObjectScript += ReloadObjectScript;

                        frm.GetOmi(OnGetOmi);

                        //when the history is for a given object, there is a version specified in History that when user selects "Update to latest version" should be applied
                        //in VS, and SSMS
                        frm.SetApplyVersionCallback(OnApplyVersionFromHistory);

                        //stop progress bar
                        if (Initializer.Started)
                            Initializer.Stop();

                        //set dialog owner
                        frm.ShowDialog(ServiceCache.MainShellWindow);
                    }

                    //update the action center
                    //in VS this is prvided by the callback,
                    // it actually calls CommitUpdateWindowPage::IsAcVisible(),
                    // there this function is called with "check project out" as true, 
                    //which never happens here
                    bool selObject = Utility.IsAcVisible(m_commitPageWindow, false, false);
                    // Asks the action center to refresh only after the dialog closes, because
                    // applying a version can change the database.
                    if (m_actionCenter != null && selObject)
                        m_actionCenter.ShowRefreshInfo(true, GuiStrings.DBCHANGES_DETECTED_REFRESH_AC);
                }
            }
            catch (Exception ex)
            {
                if (Initializer.Started)
                    Initializer.Stop();

                LogHelper.LogException("Exception in InvokeViewHistory", ex);
                //Exception is shown in TFS OM before, we need to get qid data after ':'
                string message = ex.Message.Replace("with message", "with message: \r\n");
                MetroMessageSC.Warning(ServiceCache.MainShellWindow, message, MessageBoxButtons.OK);
            }
            finally
            {
                //dispose thread
                if (Initializer.Started)
                    Initializer.Stop();
            }
        }

        /// <summary>
        /// Shows the whole history of the selected project
        /// </summary>
        /// <param name="context">Object context</param>
        internal void InvokeViewAllHistory(SsmsNodeContext context)
        {
            DatabaseMappingInfo dmi;
            if (CanUseThisOption(context, out dmi))
                return;

            try
            {
                Initializer.Text = GuiStrings.INITIALIZING;

                //creates worker thread
                Initializer.Start();

                // Only project nodes are handled; any other node type returns silently.
                if ( context.ObjectType == SqlObjClass.All)
                {
                    var getItem = WrapperContainer.GetSourceControlFolder(context);
                    ISCItem scObject = getItem;
                    if (scObject == null)
                        return;
                    // The direct cast throws if the folder is not a NativeSCItem; the catch below
                    // reports it as a warning.
                    var scNativeObject = (NativeSCItem) scObject;

                    //get history versions
                    //No need to refresh because it is old and only for reading and no need to go to server
                    scNativeObject.Item.Refresh(false);


                    //if native object
                    if (scNativeObject.Items.Count == 0)
                    {
                        if (Initializer.Started)
                            Initializer.Stop();

                        MetroMessageSC.Message(ServiceCache.MainShellWindow,
                            string.Format(GuiStrings.EMPTY_HISTORY_INFO, ". Project"),
                            MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }

                    //Show all history for project
                    using (var frm = new ViewAllHistoryForm(dmi.ScConnectionInfo.ScConnectionInfo.Server,
                        dmi.ScConnectionInfo.ScConnectionInfo.Repository, scNativeObject, dmi))
                    {
                        frm.GetGridExObjsTypeIcons += HistoryGetGridExObjsTypeIcons;
                        frm.OnReloadObjectScript += ReloadObjectScript;
                        //set all versions number
                        frm.ChangesetsNumber = ApplicationOptions.Instance.Public.SourceControlPublic.
                            HistoryChangesetsNumber;

                        //Method to get work items details
                        frm.GetOmi(OnGetOmi);
                        //when the history is for a given previous, there is no version specified
                        //in VS, and SSMS
                        frm.SetSqlObjectScriptCallback(OnGetObjectScriptFromPath);
                        frm.SetApplyVersionCallback(OnApplyVersionFromHistory);

                        //stop progress bar
                        if (Initializer.Started)
                            Initializer.Stop();

                        //set dialog owner
                        frm.ShowDialog(ServiceCache.MainShellWindow);
                    }

                    //update the action center
                    //in VS this is prvided by the callback,
                    // it actually calls CommitUpdateWindowPage::IsAcVisible(),
                    // there this function is called with "check project out" as true, 
                    //which never happens here
                    bool selObject = Utility.IsAcVisible(m_commitPageWindow, false, false);
                    if (m_actionCenter != null && selObject)
                        m_actionCenter.ShowRefreshInfo(true, GuiStrings.DBCHANGES_DETECTED_REFRESH_AC);
                }
            }
            catch (Exception ex)
            {
                if (Initializer.Started)
                    Initializer.Stop();

                LogHelper.LogException("Exception in InvokeViewAllHistory", ex);
                //Exception is shown in TFS OM before, we need to get qid data after ':'
                string message = ex.Message.Replace("with message", "with message: \r\n");
                MetroMessageSC.Warning(ServiceCache.MainShellWindow, message, MessageBoxButtons.OK);
            }
            finally
            {
                //dispose thread
                if (Initializer.Started)
                    Initializer.Stop();
            }
        }

        private void ReloadObjectScript(object sender,EventArgs e)
        {
            (sender as ViewAllHistoryForm).ReloadCurrentScript();
        }

        /// <summary>
        /// Inverted result: returns true when history must NOT be offered, after telling the user
        /// why. dmi is set in both cases.
        /// </summary>
        private bool CanUseThisOption(INodeInfo context, out DatabaseMappingInfo dmi)
        {
            dmi = WrapperContainer.GetDatabaseMapping(context.Server, context.Database);
            //in case that SC is set in repo as work folder, history not possible
            if (SsmsCommandTarget.IsWorkingFolderAsRepository(dmi.DatabaseSCConnectionInfo.SourceControlType))
            {
                MetroMessageSC.Message(ServiceCache.MainShellWindow, 
                    GuiStrings.CANNOT_USE_OPTION_WITH_WORKING_FOLDER_AS_REPO,
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return true;
            }

            //in case of non distributed sc & connection is not available history not possible
            if (!dmi.RepoConnectionChecker.RepositoryConnectionAvailable 
                && !Utility.IsCurrentSCSystemDistributed(dmi))
            {
                MetroMessageSC.Message(ServiceCache.MainShellWindow, GuiStrings.CANNOT_USE_OPTION_WITH_NONDISTRIBUTED_SC,
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return true;
            }

            return false;
            
        }

        /// <summary>
        /// Applies one version from history as an Update of a single object. For shared databases
        /// the object check can stop it before syncing.
        /// </summary>
        private void OnApplyVersionFromHistory(string objectPath, IDatabaseMappingInfo dmi, string tempPath)
        {
            string name;
            string schema;
            string type;
            Utility.ReturnSchemaTypeAndNameFromPath(objectPath, out type, out schema, out name);
            
            var commitPageObject = new CommitPageObject(false, objectPath, name, schema, Utility.GetSqlObjType(type),
                ChangeType.Update, true, false, null, new Guid());

            var commitPageObjectList = new System.Collections.Generic.List<ICommitPageObject>();
            commitPageObjectList.Add(commitPageObject);

            if (dmi.DatabaseSCConnectionInfo.DatabaseModel == Common.SC.DatabaseModel.SharedDatabaseModel && Utility.ReturnAfterCheckingObjects(commitPageObjectList, dmi))
                return;

            var sourceControlOperation = new SourceControlOperation(ServiceCache.MainShellWindow, dmi, tempPath, null, null);

            sourceControlOperation.SyncDatabaseAndSourceControlForProjectHistory(commitPageObjectList);
        }

        /// <summary>
        /// Looks up the mapped object, following a rename through NewName. Bulk-copy items that are
        /// not mapped get a temporary mapping built on the spot, and other unmapped items return
        /// null.
        /// </summary>
        private NativeSCItem OnGetOmi(IDatabaseMappingInfo dmi, Common.Scripting.SqlObjClass type, string schema,string name)
        {
            IObjectMappingInfo OMI = dmi.MappedObjects.GetObjectMapping(type, schema, name);
            OMI = dmi.NewName(OMI, type, schema, name);
            if (OMI != null)
                return OMI.SourceControlItemForSCE as NativeSCItem;

            if (type == SqlObjClass.StaticData)
            {
                var OMIL = new ObjectMappingInfo(dmi, schema, name, SqlObjClass.StaticData, true);
                return OMIL.SourceControlItemForSCE as NativeSCItem;
            }

            return null;
        }

        private SqlObjClass HistoryGetGridExObjsTypeIcons(string type)
        {
            return Utility.GetSqlObjType(type);
        }

        private string OnGetObjectScriptFromPath(string objectPath, IDatabaseMappingInfo dmi)
        {
            string name;
            string schema;
            string type;
            Utility.ReturnSchemaTypeAndNameFromPath(objectPath, out type, out schema, out name);
            SqlObjectInfo info;
            // A path that does not split into type, schema and name yields null, meaning there is
            // no script to show.
            if (name != null && schema != null && type != null)
            {
                info = new SqlObjectInfo(Utility.GetSqlObjType(type),
                        dmi.DatabaseInfo.ServerName, dmi.DatabaseInfo.DatabaseName, schema, name);
            }
            else
            {
                return null;
            }

            return WrapperContainer.GetObjectScriptRefreshed(info);
        }

        private static string OnGetObjectScript(SqlObjectInfo info)
        {
            return WrapperContainer.GetObjectScriptRefreshed(info);
        }
    }
}
