/*
 * Runs the label commands from the SSMS object explorer: attaching a label to a source-controlled
 * database, folder or object, and listing existing labels so one can be applied back to the
 * database. Both entry points load the database mapping and refuse to run when the working folder
 * is the repository, or when the repository is offline and the source control system is not
 * distributed. They then resolve the source control item from the node context while the shared
 * static Initializer progress indicator runs. Applying a label calls GetByVersion, collects the
 * .sql files under a temp LabelPath folder into commit-page objects, passes them to
 * SourceControlOperation, and for the dedicated database model calls the injected commit-page
 * delegate.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.SourceControl.Helpers;
using SelsaRen.Common.SourceControl.Helpers.Types;
using SelsaRen.Common.SourceControl.UI;
using SelsaRen.SourceControlUI;
using SelsaRen.SourceControlUI.UI.Forms;
using SelsaRen.SourceControlUI.UI.Forms.Utility;
using SelsaRen.SourceControlTool;
using SelsaRen.SourceControlTool.ObjectModels;
using SelsaRen.SourceControlTool.Options;
using SelsaRen.SourceControl.SC;
using SelsaRen.SourceControl.SC.Interfaces;
using SelsaRen.SourceControl.Ssms.Model;
using SelsaRen.SourceControl.Ssms.Properties;
using SelsaRen.SourceControl.Ssms.SsmsLibrary;
using SelsaRen.SourceControl.Ssms.WrapperClasses;
using Microsoft.SqlServer.Management.UI.VSIntegration;

namespace SelsaRen.SourceControl.Ssms.MenuFunctionalities
{
    internal class LabelFunctionality
    {
        /// <summary>
        /// Called after a label has been applied, but only for the dedicated database model; this
        /// class passes only the mapping and leaves the optional flags at their defaults.
        /// </summary>
        private readonly PrepareAndShowCommitPage m_prepareAndShowCommitPage;

        public LabelFunctionality(PrepareAndShowCommitPage prepareAndShowCommitPage)
        {
            m_prepareAndShowCommitPage = prepareAndShowCommitPage;
        }

        /// <summary>
        /// Validates the mapping and item, then opens AddLabelForm; no further work follows the
        /// dialog here, and the Initializer restarted after a non-cancel result is stopped again by
        /// the finally block.
        /// </summary>
        internal void InvokeLabel(SsmsNodeContext context)
        {
            var dmi = WrapperContainer.GetDatabaseMapping(context.Server, context.Database);

            if (SsmsCommandTarget.IsWorkingFolderAsRepository(dmi.DatabaseSCConnectionInfo.SourceControlType))
            {
                MetroMessageSC.Message(ServiceCache.MainShellWindow, GuiStrings.CANNOT_USE_OPTION_WITH_WORKING_FOLDER_AS_REPO,
                   MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            // Blocks only when both conditions hold: a distributed system still proceeds with the
            // repository connection unavailable.
            if (!dmi.RepoConnectionChecker.RepositoryConnectionAvailable && !Utility.IsCurrentSCSystemDistributed(dmi))
            {
                MetroMessageSC.Message(ServiceCache.MainShellWindow, GuiStrings.CANNOT_USE_OPTION_WITH_NONDISTRIBUTED_SC,
                MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            try
            {
                Initializer.Text = GuiStrings.INITIALIZING;
                Initializer.Start();

                // get the correct SC system object (database / object /folder)
                var scItem = GetScItemFromContext(context);

                // Returning inside the try still runs the finally block, so the progress indicator
                // started above is stopped.
                if (scItem == null) // folder was not loaded
                    return;

                // The indicator is stopped before any message box or dialog, so it is not left
                // running behind a modal window.
                if (Initializer.Started)
                    Initializer.Stop();

                // must contain more versions than the default "baseline version"
                if (!ValidateLabelSystem(dmi, scItem))
                {
                    // Shown when ValidateLabelSystem finds no versions beyond the baseline
                    // threshold for this system type.
                    MetroMessageSC.Message(ServiceCache.MainShellWindow, GuiStrings.WARNING_FOR_LABEL_NO_COMMITS, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }

                // True only when the system name, lowercased, is exactly "git"; names that merely
                // contain "git" give false.
                var isGrafted = dmi.SourceControlSystemForDB.Name.ToLower().Equals("git");

                // display the labels form for selected item
                using (var addLabelForm = new AddLabelForm(scItem, isGrafted))
                {
                    // Only Cancel returns early; any other dialog result falls through.
                    if (addLabelForm.ShowDialog(ServiceCache.MainShellWindow) == DialogResult.Cancel)
                        return;

                    Initializer.Text = GuiStrings.INITIALIZING;
                    Initializer.Start();
                }
            }
            catch (System.Exception ex)
            {
                if (Initializer.Started)
                    Initializer.Stop();

                LogHelper.LogException("Exception in InvokeLabel", ex);

                // Inserts a line break after "with message", so "Failed with message X" displays
                // as "Failed with message: " followed by X on a new line.
                var message = ex.Message.Replace("with message", "with message: \r\n");
                MetroMessageSC.Warning(ServiceCache.MainShellWindow, message, MessageBoxButtons.OK);
            }
            finally
            {
                if (Initializer.Started)
                    Initializer.Stop();
            }
        }

        /// <summary>
        /// Lists the item's labels in ViewLabelsForm; on OK it fetches the chosen labelled version
        /// and applies it to the database through ApplySelectedLabel.
        /// </summary>
        internal void InvokeShowLabels(SsmsNodeContext context)
        {
            var dmi = WrapperContainer.GetDatabaseMapping(context.Server, context.Database);

            if (SsmsCommandTarget.IsWorkingFolderAsRepository(dmi.DatabaseSCConnectionInfo.SourceControlType))
            {
                MetroMessageSC.Message(ServiceCache.MainShellWindow, GuiStrings.CANNOT_USE_OPTION_WITH_WORKING_FOLDER_AS_REPO,
                   MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            if (!dmi.RepoConnectionChecker.RepositoryConnectionAvailable && !Utility.IsCurrentSCSystemDistributed(dmi))
            {
                MetroMessageSC.Message(ServiceCache.MainShellWindow, GuiStrings.CANNOT_USE_OPTION_WITH_NONDISTRIBUTED_SC,
                   MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            try
            {
                Initializer.Text = GuiStrings.INITIALIZING;
                Initializer.Start();

                // Get the correct SC system object (database / object /folder)
                var scItem = GetScItemFromContext(context);

                if (scItem == null) // folder was not loaded
                    return;

                // get labels
                var labels = ConvertLabelsToLabelsList(scItem);

                // A null or empty label list has already produced a message in
                // ConvertLabelsToLabelsList, so the method just falls through to return.
                if (labels != null && labels.Count > 0)
                {
                    var nativeScItem = scItem as NativeSCItem;
                    if (nativeScItem != null)
                    {
                        if (Initializer.Started)
                            Initializer.Stop();

                        using (var viewLabelsForm = new ViewLabelsForm(context.Database, nativeScItem, labels))
                        {
                            // Limits how many labels the form shows, taken from the public source
                            // control options.
                            viewLabelsForm.LabelsToShow = ApplicationOptions.Instance.Public.SourceControlPublic.LabelsNumber;
                            var osi = new SqlObjectInfo(context.ObjectType, context.Server, context.Database, context.Schema, context.Name);
                            // Gives the form the node's object identity plus a callback that
                            // scripts that object freshly from the server.
                            viewLabelsForm.SetSqlObjectInfo(osi, OnGetObjectScript);

                            if (viewLabelsForm.ShowDialog(ServiceCache.MainShellWindow) == DialogResult.OK)
                            {
                                // Folders cannot be fetched by label; the thrown exception is
                                // caught below, logged and shown as the warning "Cannot get
                                // folder".
                                if (SsmsHelper.IsFolder(context))
                                {
                                    LogHelper.LogInformation("(LblFunc.cs): throwing exception - get labeled version attempted on a folder");
                                    throw new System.Exception("Cannot get folder");
                                }

                                // Same temp folder that ApplySelectedLabel rebuilds as its scripts
                                // path, so both refer to one location.
                                var path = Path.Combine(Path.GetTempPath(), "LabelPath\\");
                                Initializer.Start();

                                nativeScItem.GetByVersion(viewLabelsForm.SelectedLabel.Label);
                                // The dedicated database model decides whether the commit page
                                // opens after the label is applied.
                                var isDedicated = dmi.ScConnectionInfo.ScConnectionInfo.DatabaseModel == SelsaRen.Common.SC.DatabaseModel.DedicatedDatabaseModel;
                                ApplySelectedLabel(path, isDedicated, dmi);
                            }
                        }
                    }
                }

                return;
            }
            catch (System.Exception ex)
            {
                if (Initializer.Started)
                    Initializer.Stop();

                LogHelper.LogException("Exception in InvokeShowLabels", ex);

                var message = ex.Message.Replace("with message", "with message: \r\n");
                MetroMessageSC.Warning(ServiceCache.MainShellWindow, message, MessageBoxButtons.OK);
            }
            finally
            {
                if (Initializer.Started)
                    Initializer.Stop();
            }
        }

        /// <summary>
        /// Errors are logged and not rethrown, so the caller shows no warning for them and the
        /// commit page is skipped.
        /// </summary>
        private void ApplySelectedLabel(string path, bool isDedicated, IDatabaseMappingInfo dmi)
        {
            try
            {
                if (Initializer.Started)
                    Initializer.Stop();

                var scriptsPath = Path.Combine(Path.GetTempPath(), "LabelPath\\");

                // The scripts path is recomputed here and matches the path argument the caller
                // builds.
                var soper = new SourceControlOperation(ServiceCache.MainShellWindow, dmi, scriptsPath, null, null);

                // The commit list is built before the operation runs, from the files currently
                // under the label folder.
                var commitObjects = GetListOfObjects(path, dmi);

                soper.ApplySelectedLabel(commitObjects);

                if (isDedicated)
                {
                    //show the commit page
                    m_prepareAndShowCommitPage(dmi);
                }
            }
            catch (System.Exception ex)
            {
                LogHelper.LogException("Error in LblFunc::CommitSelectedLabel {0}", ex);
            }
        }

        /// <summary>
        /// Turns the .sql files under path into commit-page objects. With the alternative engine
        /// each file is compared with the live database script and mapped objects missing from the
        /// folder are added as deletions; otherwise every file is listed with an unknown change
        /// type.
        /// </summary>
        private IEnumerable<ICommitPageObject> GetListOfObjects(string path, IDatabaseMappingInfo dmi)
        {
            var commitObjects = new List<ICommitPageObject>();
            // Drops any file whose backslash-separated path has a segment exactly equal to "tags";
            // a file under ...\tags\v1\x.sql is excluded, while a folder named "mytags" is kept.
            var paths = Directory.GetFiles(path, "*.sql", SearchOption.AllDirectories).Select(p => p).Where(p => p.Split('\\').Count(s => s.Equals("tags")) <= 0).ToArray();

            if (ApplicationOptions.Instance.Public.SourceControlPublic.UseAlternativeEngine)
            {
                foreach (var p in paths)
                {
                    if (File.Exists(p))
                    {
                        string name, schema, type;
                        // Removing the root folder text leaves the path relative to the label
                        // folder, which the commit objects use.
                        var relativePath = p.Replace(path, "");
                        Utility.ReturnSchemaTypeAndNameFromPath(relativePath, out type, out schema, out name);

                        ICommitPageObject commitPageObject = null;
                        // Files whose relative path does not give all of type, schema and name are
                        // skipped.
                        if (name != null && schema != null && type != null)
                        {
                            //check if this file corresponds to a database object or not and create the object accordingly
                            var obj = dmi.MappedObjects.GetObjectMapping(Utility.GetSqlObjType(type), schema, name);

                            dmi.NewName(obj, Utility.GetSqlObjType(type), schema, name);

                            if (obj != null)
                            {
                                ISqlObject sqlObject = dmi.DatabaseInfo.GetSqlObject(Utility.GetSqlObjType(type), obj.Schema, obj.Name);

                                // A mapped object that no longer exists in the database produces
                                // no commit entry at all.
                                if (sqlObject == null)
                                    continue;

                                string scriptFromDatabase;
                                WrapperContainer.ScriptCreate(sqlObject, out scriptFromDatabase);
                                var file = new FileInfo(p);

                                // A new Guid in the file name keeps each comparison's temp script
                                // separate from earlier ones.
                                var tempFileFromDatabase = PathHelper.Combine(SelsaRen.SourceControlUI.UI.Settings.TemporaryFolderPath, string.Format("Temp_{0}.sql", Guid.NewGuid()), PathNormalizeType.LocalDelimiter);

                                File.WriteAllText(tempFileFromDatabase, scriptFromDatabase);

                                var file2 = new FileInfo(tempFileFromDatabase);

                                // Byte-for-byte comparison; identical scripts add nothing, so only
                                // real differences reach the commit list.
                                if (!Comparer.CheckEqualFileArrayByte(file2, file))
                                {
                                    commitPageObject = Utility.CreateCommitPageObject(relativePath, ChangeType.DifferentFile, false, dmi.DatabaseSCConnectionInfo.DatabaseModel, dmi.SourceControlPath);
                                }

                                // The temp script is deleted only when the steps before it
                                // succeed.
                                file2.Delete();
                            }
                            else
                            {
                                // A file that matches no mapped object exists only in source
                                // control.
                                commitPageObject = Utility.CreateCommitPageObject(relativePath, ChangeType.OnlyInSourceControl, false, dmi.DatabaseSCConnectionInfo.DatabaseModel, dmi.SourceControlPath);
                            }

                            if (commitPageObject != null)
                                commitObjects.Add(commitPageObject);
                        }
                    }
                }

                // Mapped objects whose relative path has no file in the label folder are reported
                // as deleted.
                foreach (var mappedDatatbaseObject in dmi.InvalidateDatabase.Objects)
                {
                    var dbObjPath = path + "\\" + mappedDatatbaseObject.Value.RelativePath;

                    if (!File.Exists(dbObjPath))
                    {
                        ICommitPageObject commitPageObject = Utility.CreateCommitPageObject(mappedDatatbaseObject.Value.RelativePath, ChangeType.Deleted, false, dmi.DatabaseSCConnectionInfo.DatabaseModel, dmi.SourceControlPath);
                        commitObjects.Add(commitPageObject);
                    }
                }

                return commitObjects;
            }

            // Default engine: every existing .sql file is added with ChangeType.Unknown and no
            // comparison with the database.
            foreach (var p in paths)
            {
                if (File.Exists(p))
                {
                    var commitObj = Utility.CreateCommitPageObject(p.Replace(path, ""), ChangeType.Unknown, false, dmi.DatabaseSCConnectionInfo.DatabaseModel, dmi.SourceControlPath);
                    commitObjects.Add(commitObj);
                }
            }
            return commitObjects;
        }

        /// <summary>
        /// Shows a wait cursor while the labels load and restores the default cursor in the finally
        /// block. A null or empty result is still returned after the user has been told that no
        /// labels are available.
        /// </summary>
        private static SourceControlVersionCollection ConvertLabelsToLabelsList(ISCItem scItem)
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            try
            {
                var labels = ((NativeSCItem)scItem).Labels;

                if (labels == null || labels.Count == 0)
                {
                    if (Initializer.Started)
                        Initializer.Stop();

                    MetroMessageSC.Message(ServiceCache.MainShellWindow, GuiStrings.SC_LABELS_NOT_AVAILABLE, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }

                return labels;
            }
            finally
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
        }

        private static string OnGetObjectScript(SqlObjectInfo info)
        {
            return WrapperContainer.GetObjectScriptRefreshed(info);
        }

        /// <summary>
        /// Chooses the item by node: with an unknown object type, a "Database" node gives the
        /// mapping's item and a "Folder" node gives the source control folder; any other node type
        /// returns null. Known object types use the item of the object pair. A null result makes
        /// both callers return quietly.
        /// </summary>
        private static ISCItem GetScItemFromContext(SsmsNodeContext context)
        {
            ISCItem scItem = null;

            if (context.ObjectType == SqlObjClass.Unknown)
            {
                switch (context.NodeType)
                {
                    case "Database":
                        var databaseMappingInfo = WrapperContainer.GetDatabaseMapping(context.Server, context.Database);
                        if (databaseMappingInfo != null)
                            scItem = databaseMappingInfo.SourceControlItem;
                        break;

                    case "Folder":
                        scItem = WrapperContainer.GetSourceControlFolder(context);
                        break;
                }
            }
            else
            {
                var scItemPair = WrapperContainer.GetObject(context);

                if (scItemPair != null)
                    scItem = scItemPair.SourceControlItemForSCE;
            }

            return scItem;
        }

        /// <summary>
        /// Passes only when the item has more versions than the baseline threshold for its system
        /// type. The type is lowercased and matched against the terms in order, and the first term
        /// it contains wins. For example, a type containing "subversion" sets a threshold of 1, so
        /// an item with one version fails and one with two passes. Unrecognised types need at least
        /// one version.
        /// </summary>
        private static bool ValidateLabelSystem(DatabaseMappingInfo dmi, ISCItem item)
        {
            int versionCount;

            switch (new [] { "git", "subversion", "foundation" }.FirstOrDefault(dmi.DatabaseSCConnectionInfo.SourceControlType.ToLower().Contains))
            {
                case "git":
                    versionCount = 1; // Git with offline files is treated as one system commit
                    break;
                case "subversion":
                    versionCount = 1; // Subversion has also an offline states of the filers that are considered valid versions / system
                    break;
                case "foundation":
                    versionCount = 1;
                    break;
                default:
                    versionCount = 0;
                    break;
            }

            return item.Versions.Count > versionCount;
        }

        /// <summary>
        /// The optional flags default to false, so a caller that passes only the mapping gets a
        /// plain commit page.
        /// </summary>
        public delegate void PrepareAndShowCommitPage(IDatabaseMappingInfo dmi, bool isGetLatest = false, bool isUndoCheckOut = false, bool isFirstOpening = false);
    }
}
