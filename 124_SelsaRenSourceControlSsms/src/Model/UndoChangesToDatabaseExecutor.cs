/*
 * Rolls selected database objects back to their last source-controlled state under a progress
 * dialog, then runs the resulting script against the database. StartWork pauses change tracking
 * and picks one of two engines from ApplicationOptions. One is a SyncUpdater fed a script pair per
 * object; the other is a DiffUpdater given a scripter loaded from a temporary folder rebuilt from
 * the last-changes files. A review dialog gates ExecuteFullScript, and successful runs clear the
 * objects from the monitored table unless the shared model is used. Retry reopens the progress
 * form and rebuilds only the sync script.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using SelsaRen.Common.Db;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.ScriptMetadata;
using SelsaRen.Common.SourceControl.UI;
using SelsaRen.Common.SourceControl.UI.Core;
using SelsaRen.Common.UI;
using SelsaRen.Common.UI.Controls;
using SelsaRen.Common.UI.Forms;
using SelsaRen.SourceControl.DatabaseUpdater;
using SelsaRen.SourceControl.SC;
using SelsaRen.SourceControl.SC.Cache;
using SelsaRen.SourceControl.SC.Interfaces;
using SelsaRen.SourceControl.Ssms.MenuItems;
using SelsaRen.SourceControl.Ssms.Properties;
using SelsaRen.SourceControl.Ssms.WrapperClasses;
using SelsaRen.SourceControlTool;
using SelsaRen.SourceControlTool.Options;
using SelsaRen.SourceControlTool.ObjectModels;
using SelsaRen.SourceControlUI;
using SelsaRen.SourceControlUI.UI.Forms;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using Microsoft.SqlServer.Management.UI.VSIntegration;

namespace SelsaRen.SourceControl.Ssms.Model
{
    internal class UndoChangesToDatabaseExecutor : IProgressInfo
    {
        /// <summary>
        /// Holds only the server error messages of the latest ExecuteFullScript, because
        /// CheckErrors clears it first; Errors exposes it to the error dialogs.
        /// </summary>
        private readonly StringBuilder m_sbSyncExecutionErrors = new StringBuilder();
        private readonly List<ICommitPageObject> m_changesForDatabase;
        private int m_currentPercent;
        private IWin32Window m_parent;
        private ProgressForm m_progressBar;
        private Database m_database;
        /// <summary>
        /// A GUID-named folder under the temp path, fixed for the executor's life so that a retry
        /// still finds the scripts of the first pass.
        /// </summary>
        private readonly string m_temporaryFolder;
        /// <summary>
        /// Set when the user picks Retry in the review dialog. It makes Show reopen the progress
        /// form and the diff engine skip scripting and parsing, and it is cleared once the sync
        /// script is rebuilt.
        /// </summary>
        private bool m_retryScriptCreation;
        /// <summary>
        /// Starts from the comparison options' IncludeDependentObjects and is inverted on every
        /// Retry before being passed to the next ObjectSyncForm.
        /// </summary>
        private bool m_scriptDependencies;
        private readonly SelsaRen.Common.SourceControl.UI.Controls.ComparisonOptions.ComparisonOptions m_comparisonOptions;
        private IScripting m_scripterLocal;
        private SelsaRen.Common.Scripting.Scripting m_scripterLastChanges;
        private readonly IDatabaseMappingInfo m_dmi;
        private DiffUpdater m_helper;
        private readonly IChangesListener m_changesListener;
        /// <summary>
        /// Collects parse errors raised while the temporary scripts load; it is kept across a
        /// retry, when no parsing runs.
        /// </summary>
        private readonly List<string> m_parsingError = new List<string>();

        public UndoChangesToDatabaseExecutor(IDatabaseMappingInfo dmi, List<ICommitPageObject> changesForDatabase)
        {
            m_dmi = dmi;
            m_changesForDatabase = changesForDatabase;
            m_changesListener = new ChangesListener();
            m_temporaryFolder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            m_comparisonOptions = m_dmi.ComparisonOptions;
            m_scriptDependencies = m_comparisonOptions.IncludeDependentObjects;
        }

        public string Errors
        {
            get { return m_sbSyncExecutionErrors.ToString(); }
        }

        public void Show(IWin32Window parentForm)
        {
            using (m_progressBar = new ProgressForm(this, true))
            {
                m_progressBar.Width = 600;

                m_parent = parentForm;

                // The Retry branch closes the form, so ShowDialog returns Cancel while
                // m_retryScriptCreation is set, and the run starts over recursively with the
                // shorter step list. A plain cancel leaves the flag false and ends here.
                if (m_progressBar.ShowDialog(parentForm) == DialogResult.Cancel && m_retryScriptCreation)
                {
                    Show(parentForm);
                }
            }
        }

        public List<string> InitializeSteps()
        {
            List<string> list = new List<string>();

            // No changes means no steps. Otherwise the entries match the ProgressUpdate.StartStep
            // calls made on a successful run: six on a first diff run, and four on a diff retry
            // (scripting and compiling skipped) or with the alternative engine.
            if (m_changesForDatabase.Count > 0)
            {
                if (ApplicationOptions.Instance.Public.SourceControlPublic.UseAlternativeEngine)
                {
                    list.Add(GuiStrings.SYNC_SC_DATABASE_CREATING_SYNC_SCRIPT);
                    list.Add(GuiStrings.SYNC_SC_DATABASE_CONNECTING_TO_DB);
                    list.Add(GuiStrings.SYNC_SC_DATABASE_APPLY_CHANGES_TO_DB);
                    list.Add(GuiStrings.SYNC_SC_DATABASE_COMPLETED);
                }
                else
                {
                    if (!m_retryScriptCreation)
                    {

                        list.Add(GuiStrings.UNDO_CHANGES_SCRIPT_DATABASE_TO_FILES);
                        list.Add(GuiStrings.UNDO_CHANGES_COMPILE_DATABASE);
                    }
                    list.Add(GuiStrings.SYNC_SC_DATABASE_CREATING_SYNC_SCRIPT);
                    list.Add(GuiStrings.SYNC_SC_DATABASE_CONNECTING_TO_DB);
                    list.Add(GuiStrings.SYNC_SC_DATABASE_APPLY_CHANGES_TO_DB);
                    list.Add(GuiStrings.SYNC_SC_DATABASE_COMPLETED);
                }
            }

            return list;
        }

        public bool StartWork()
        {
            if (m_changesForDatabase.Count > 0)
            {
                // The change listener and database triggers are switched off before the script
                // runs and restored in finally, so an exception rethrown by the diff engine still
                // turns them back on.
                m_changesListener.SetChangesListenerState(false);
                SsmsCommandTarget.SetTriggerStateForCurrentDatabase(false, m_dmi);

                try
                {
                    UndoChangesToDatabase();
                }
                finally
                {
                    SsmsCommandTarget.SetTriggerStateForCurrentDatabase(true, m_dmi);
                    m_changesListener.SetChangesListenerState(true);
                }
            }

            return false;
        }

        public IProgressUpdate ProgressUpdate { get; set; }

        public void CancelWork()
        {
            LogHelper.LogInformation("UndoChangesToDatabaseExecutor - Commit canceled by user.");
        }

        private bool CheckIfCancel()
        {
            return true;
        }

        private void UndoChangesToDatabase()
        {
            if (ApplicationOptions.Instance.Public.SourceControlPublic.UseAlternativeEngine)
            {
                ApplyAllChangesToDatabaseWithSyncLib();
            }
            else
            {
                ApplyAllChangesToDatabaseWithDiff();
            }
        }

        private void ApplyAllChangesToDatabaseWithSyncLib()
        {
            try
            {
                ProgressUpdate.StartStep(0);

                // SyncUpdater receives one script pair per selected object, then builds a single
                // script for the whole database.
                SyncUpdater helper = new SyncUpdater(m_dmi.DatabaseInfo.DatabaseName);

                foreach (CommitPageObject item in m_changesForDatabase)
                {
                    string script = string.Empty;
                    string addedScript = string.Empty;

                    // The first value comes from
                    // WrapperContainer.GetObjectScriptFromCommitPageObject and the second from
                    // Utility.GetLocalSCScriptForObject. The side where the object is absent gets
                    // Settings.SetEmptyPath() instead, and a conflict takes the item's
                    // ResolveScript as second value. Any other change type adds two empty strings.
                    switch (item.ChangeType)
                    {
                        case ChangeType.InRepositoryButNotInDatabase:
                        case ChangeType.InRepositoryButNotInDatabaseReversed:
                            script = WrapperContainer.GetObjectScriptFromCommitPageObject(item, m_dmi);
                            addedScript = SourceControlUI.UI.Settings.SetEmptyPath();
                            break;

                        case ChangeType.InDatabaseButNotInRepository:
                        case ChangeType.InDatabaseButNotInRepositoryReversed:
                            script = SourceControlUI.UI.Settings.SetEmptyPath();
                            addedScript = Utility.GetLocalSCScriptForObject(item, m_dmi);
                            break;

                        case ChangeType.ObjectExistInBoth:
                        case ChangeType.ObjectExistInBothReversed:
                        case ChangeType.ObjectChanged:
                            script = WrapperContainer.GetObjectScriptFromCommitPageObject(item, m_dmi);
                            addedScript = Utility.GetLocalSCScriptForObject(item, m_dmi);
                            break;

                        case ChangeType.ConflictObjectChanged:
                        {
                            script = WrapperContainer.GetObjectScriptFromCommitPageObject(item, m_dmi);
                            addedScript = item.ResolveScript;
                            break;
                        }
                    }

                    helper.AddSource(script, addedScript);
                }

                if (helper.GenerateCompleteSyncScript(null))
                {
                    using (DatabaseUpdaterForm ts = new DatabaseUpdaterForm(helper.SyncScript))
                    {
                        ts.ShowOpenScriptButton = false;
                        ts.Text = GuiStrings.APPLY_CHANGES_FROM_REPO;

                        // OK runs the script and then returns whatever the outcome; any other
                        // result closes the progress form through CancelProgress.
                        if (ts.ShowDialog(m_parent) == DialogResult.OK)
                        {
                            if (ExecuteFullScript(helper.SyncScript))
                            {
                                // Cleanup happens only after an error-free run: each selected
                                // object is removed from the monitored table, except under the
                                // shared model.
                                if (m_dmi.DatabaseSCConnectionInfo.DatabaseModel != SelsaRen.Common.SC.DatabaseModel.SharedDatabaseModel)
                                {
                                    foreach (CommitPageObject item in m_changesForDatabase)
                                    {
                                        SsmsCommandTarget.RemoveCommittedObjectsFromMonitoredTable(item.ObjectType, item.Schema, item.Name, m_dmi);
                                    }
                                }
                            }
                            else
                            {
                                // Any on the string is true once CheckErrors collected server
                                // messages; the text arguments are empty, so the default warning
                                // is shown as is.
                                if (Errors.Any())
                                {
                                    ShowErrorMessage(string.Empty, string.Empty);
                                }
                            }

                            return;
                        }

                        CancelProgress();
                    }
                }
            }
            catch (Exception exception)
            {
                // Failures on this path are logged and not rethrown, unlike the diff engine.
                LogHelper.LogException("ApplyAllChangesToDatabaseWithSyncLib failed with exception", exception);
            }
        }

        private void ApplyAllChangesToDatabaseWithDiff()
        {
            try
            {
                // The database's own scripter feeds the DiffUpdater; the last-changes side is
                // supplied later as m_scripterLastChanges.
                m_scripterLocal = m_dmi.DatabaseInfo.GetScripter();

                m_helper = new DiffUpdater(m_scripterLocal);
                m_helper.ComparisonOptions = m_dmi.ComparisonOptions;

                // The first pass rebuilds the target state on disk; a retry jumps to the
                // sync-script step and reuses the scripter loaded then.
                if (!m_retryScriptCreation)
                {
                    // The progress range equals the number of objects to script, and i counts from
                    // 1, so with 3 objects the progress reads 1, 2, 3.
                    ProgressUpdate.StartStep(m_dmi.InvalidateDatabase.Objects.Count);

                    if (!CheckIfCancel())
                    {
                        return;
                    }

                    int i = 1;
                    SourceControlOperation scSqlOperations = new SourceControlOperation();

                    // Script database objects to temporary folder
                    foreach (KeyValuePair<QualifiedKey, IObjectMappingInfo> kvp in m_dmi.InvalidateDatabase.Objects)
                    {
                        IObjectMappingInfo omi = kvp.Value;

                        ProgressUpdate.SetProgress(i);

                        if (!CheckIfCancel())
                        {
                            return;
                        }

                        // Each object is written at its RelativePath under the temporary folder
                        // with ApplyOptions, giving a script tree of the current database.
                        scSqlOperations.WriteScript(omi, Path.Combine(m_temporaryFolder, omi.RelativePath), OptionalAction.ApplyOptions);
                        i++;
                    }

                    if (!CheckIfCancel())
                    {
                        return;
                    }

                    // For some reason file object are not deleted in next step, we removed it little bit early
                    foreach (CommitPageObject item in m_changesForDatabase)
                    {
                        if (!CheckIfCancel())
                        {
                            return;
                        }

                        // Overlays the last-changes file of each selected object onto that tree.
                        // An object with no last-changes file is deleted from it, so the folder
                        // holds the state to undo back to.
                        if (File.Exists(m_dmi.LastChangesPath + @"\" + item.ObjectPath))
                        {
                            // CreateDir gets the file path and creates its parent folder, which a
                            // newly added object may not have yet.
                            CreateDir(m_temporaryFolder + @"\" + item.ObjectPath);
                            File.Copy(m_dmi.LastChangesPath + @"\" + item.ObjectPath, m_temporaryFolder + @"\" + item.ObjectPath, true);
                        }
                        else
                        {
                            if (File.Exists(m_temporaryFolder + @"\" + item.ObjectPath))
                            {
                                File.Delete(m_temporaryFolder + @"\" + item.ObjectPath);
                            }
                        }
                    }

                    if (!CheckIfCancel())
                    {
                        return;
                    }

                    ProgressUpdate.StartStep(0);

                    // Every .sql file in the tree is parsed. OnParseError is assigned before Init
                    // and Reload read the files, so their parse errors reach m_parsingError.
                    MetadataSource ms = new MetadataSource(Directory.GetFiles(m_temporaryFolder, "*.sql", SearchOption.AllDirectories));
                    m_scripterLastChanges = new SelsaRen.Common.Scripting.Scripting();
                    ms.OnParseError = OnParseErrorDetected;

                    m_scripterLastChanges.Init(ms);
                    m_scripterLastChanges.Reload();
                }
                
                // With the flag cleared, a later cancel or success deletes the temporary folder in
                // finally; only a new Retry keeps it.
                m_retryScriptCreation = false;
                ProgressUpdate.StartStep(0);

                if (!CheckIfCancel())
                {
                    return;
                }

                List<Tuple<string, string, string>> changes = new List<Tuple<string, string, string>>();
                List<Tuple<SqlObjClass, string, string>> invalidations = new List<Tuple<SqlObjClass, string, string>>();

                // Tables go to changes as (schema.name, SourceControlPath, ObjectPath), e.g.
                // ("dbo.Orders", SourceControlPath, its ObjectPath). Every other object type goes
                // to invalidations as (type, schema, name).
                foreach (CommitPageObject item in m_changesForDatabase)
                {
                    if (item.ObjectType == SqlObjClass.Table)
                    {
                        changes.Add(new Tuple<string, string, string>(item.Schema + "." + item.Name,
                            m_dmi.SourceControlPath, item.ObjectPath));
                    }
                    else
                    {
                        invalidations.Add(new Tuple<SqlObjClass, string, string>(item.ObjectType, item.Schema, item.Name));
                    }
                }

                m_helper.GenerateCompleteSyncScript(m_scripterLastChanges, invalidations, changes, null);

                if (!CheckIfCancel())
                {
                    return;
                }

                // Parse errors do not stop the run: they are logged and shown as one warning, a
                // header followed by one line per error such as "-error1".
                if (m_parsingError.Count > 0)
                {
                    StringBuilder sbError = new StringBuilder();
                    sbError.AppendLine(GuiStrings.ERROR_APPLY_TO_DATABASE);

                    foreach (string error in m_parsingError)
                    {
                        sbError.AppendLine(SelsaRen.SourceControl.SC.Utility.StringUtility.Format("-{0}", error));
                    }

                    LogHelper.LogWarning(sbError.ToString());
                    MetroMessageSC.Warning(ServiceCache.MainShellWindow, sbError.ToString());
                }

                // When there are differences, the review dialog runs on its own STA thread, as
                // WinForms dialogs need one, and Join blocks here until it closes. With none, the
                // progress form is closed.
                if (m_helper.Summaries.Length > 0)
                {
                    Thread objectSync = new Thread(ObjectSyncHelper);
                    objectSync.SetApartmentState(ApartmentState.STA);
                    objectSync.Start();
                    objectSync.Join();
                }
                else
                {
                    CancelProgress();
                }
            }
            catch (Exception exception)
            {
                LogHelper.LogException("Error in UndoChangesToDatabase method:", exception);
                // Rethrown to StartWork, whose finally restores change tracking.
                throw;
            }
            finally
            {
                // The folder is kept only while a retry is pending, because the retry pass skips
                // the block that fills it and reuses what was loaded from it.
                if (!m_retryScriptCreation)
                {
                    DeleteTemporaryFolder();
                }
            }
        }

        private void OnParseErrorDetected(string error)
        {
            m_parsingError.Add(error);
        }

        private void ObjectSyncHelper()
        {
            // Shows the summaries, warnings, parse errors and script; the dialog result decides
            // between running the script, retrying and cancelling.
            using (ObjectSyncForm os = new ObjectSyncForm(m_helper.Summaries, m_helper.Warnings, m_parsingError.ToArray(),
                               m_helper.SyncScript, m_scriptDependencies, false))
            {
                os.ShowOpenScriptButton = false;
                os.Text = GuiStrings.UNDO_CHANGES_TO_DATABASE;
                os.SetStatusBar(m_dmi.DatabaseInfo.DatabaseName, null);

                DialogResult result = os.ShowDialog(m_parent);
                if (result == DialogResult.OK)
                {
                    // A failed run shows the collected server errors in a ScriptShower. Success
                    // removes the objects from the monitored table except under the shared model.
                    if (!ExecuteFullScript(m_helper.SyncScript))
                    {
                        ScriptShower showScriptForm = new ScriptShower(Errors, null, false, "Script errors", true, true)
                        {
                            ShowIcon = false,
                            MinimizeBox = false,
                            MaximizeBox = false,
                            RibbonVisibility = RibbonVisibility.Hidden
                        };
                        showScriptForm.ShowDialog(m_parent);
                    }
                    else
                    {
                        if (m_dmi.DatabaseSCConnectionInfo.DatabaseModel != SelsaRen.Common.SC.DatabaseModel.SharedDatabaseModel)
                        {
                            foreach (CommitPageObject item in m_changesForDatabase)
                            {
                                SsmsCommandTarget.RemoveCommittedObjectsFromMonitoredTable(item.ObjectType, item.Schema, item.Name, m_dmi);
                            }
                        }
                    }
                }
                else if (result == DialogResult.Retry)
                {
                    // Called from the STA thread, so the flag change, the dependency toggle and
                    // Close are marshalled to the form's thread; that Close makes Show's
                    // ShowDialog return Cancel.
                    if (m_progressBar.InvokeRequired)
                    {
                        m_progressBar.BeginInvoke(new Action(() =>
                        {
                            m_retryScriptCreation = true;
                            m_scriptDependencies = !m_scriptDependencies;

                            m_progressBar.Close();
                        }));
                    }
                }
                else
                {
                    CancelProgress();
                }
            }
        }

        private bool CancelProgress()
        {
            // From another thread only Close is marshalled; the temporary folder is deleted only
            // when this is called on the form's own thread.
            if (m_progressBar.InvokeRequired)
            {
                m_progressBar.BeginInvoke(new Action(() =>
                {
                    m_progressBar.Close();
                }));
            }
            else
            {
                DeleteTemporaryFolder();
                m_progressBar.Close();
            }

            // CancelProgress always returns false
            return false;
        }

        private void CreateDir(string path)
        {
            // Takes a file path: for tmp\Tables\dbo.A.sql it makes sure tmp\Tables exists.
            string directoryName = Path.GetDirectoryName(path);
            if (!Directory.Exists(directoryName))
            {
                Directory.CreateDirectory(directoryName);
            }
        }

        private void DeleteTemporaryFolder()
        {
            if (Directory.Exists(m_temporaryFolder))
            {
                // Setting Attributes on the DirectoryInfo writes Normal to the folder itself,
                // clearing read-only on the root before the utility removes the tree.
                Utility.DeleteDirectoryWithReadOnlyFiles(new DirectoryInfo(m_temporaryFolder)
                {
                    Attributes = FileAttributes.Normal
                });
            }
        }

        private bool ExecuteFullScript(string script)
        {
            bool success = true;
            // The three StartStep calls mark connecting, applying and completed; the last one is
            // skipped when the server reported errors.
            ProgressUpdate.StartStep(100);

            m_database = new Database(m_dmi.CurrentSession);

            try
            {
                // Reset to 0 so that DbProgressChanged reports the raw percentage, e.g. 0 + 40
                // gives 40.
                m_currentPercent = 0;
                m_database.ProgressChanged += DbProgressChanged;
                m_database.DatabaseInfo.Pooling = m_dmi.CurrentSession.Pooling;

                m_database.Connect();
                ProgressUpdate.StartStep(100);

                m_database.ExecuteScript(script, false);
                // Returning inside try still runs finally, so the connection is closed either way.
                // Exceptions from Connect or ExecuteScript propagate after cleanup.
                if (!CheckErrors())
                {
                    success = false;
                    return success;
                }

                ProgressUpdate.StartStep(100);
            }
            finally
            {
                m_database.ProgressChanged -= DbProgressChanged;
                m_database.CloseConnection();

                // ClearPool empties the pool this connection belongs to, so a later connection
                // does not reuse one from this run.
                SqlConnection.ClearPool(m_database.Connection);
                m_database = null;
            }

            return success;
        }

        private bool CheckErrors()
        {
            // Only messages flagged IsError are collected. The result is true when none were
            // found.
            bool isCheckedForErrors = false;
            m_sbSyncExecutionErrors.Length = 0;

            foreach (BaseServerMessage serverMessage in m_database.SQLServerMessages)
            {
                if (serverMessage.IsError)
                {
                    m_sbSyncExecutionErrors.AppendLine(serverMessage.Message);
                    isCheckedForErrors = true;
                }
            }

            return !isCheckedForErrors;
        }

        private void DbProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (!CheckIfCancel())
                return;

            ProgressUpdate.SetProgress(m_currentPercent + e.ProgressPercentage);
        }

        private void ShowErrorMessage(string text, string text1, string mainText = "")
        {
            // An empty mainText selects the default warning, whose format items are filled by text
            // and text1. Answering Yes opens Errors in a ScriptShower.
            string message = mainText != string.Empty ? mainText : GuiStrings.WARNING_APPLYING_CHANGES_TO_DATABASE_FAILED;

            if (MetroMessageSC.Warning(ServiceCache.MainShellWindow,
                string.Format(message, text, text1)) == DialogResult.Yes)
            {
                ScriptShower showScriptForm = new ScriptShower(Errors, null, false, "Script errors", true, true)
                    {
                        ShowIcon = false,
                        MinimizeBox = false,
                        MaximizeBox = false,
                        RibbonVisibility = RibbonVisibility.Hidden
                    };
                showScriptForm.ShowDialog(m_parent);
            }
        }
    }
}
