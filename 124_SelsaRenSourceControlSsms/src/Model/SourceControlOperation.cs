/*
 * Carries out the SSMS-side source control actions: writing object scripts to files, reloading
 * script metadata into a scripting engine, committing changes, applying changes or a label to the
 * database, and undoing changes. The write helpers share PrepareFile and CreateXmlWithStaticData,
 * and WriteScript picks the script source by object type before calling them. The sync paths pass
 * this instance to the script generation and commit factories. Parse errors raised while
 * ReloadMetadata runs are collected in Errors, filtered by IsApplyingLabel, which each sync entry
 * point sets before generating a script. The commit, sync and label flows turn the changes
 * listener off while their executor window is shown and back on afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SelsaRen.Common.SC;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.ScriptMetadata;
using SelsaRen.Common.SourceControl.UI;
using SelsaRen.Common.SourceControl.UI.Core;
using SelsaRen.Common.UI.Controls;
using SelsaRen.SourceControl.SC;
using SelsaRen.SourceControl.SC.Utility;
using SelsaRen.SourceControl.Ssms.Properties;
using SelsaRen.SourceControl.Ssms.SqlMetadata;
using SelsaRen.SourceControl.Ssms.SsmsLibrary;
using SelsaRen.SourceControl.Ssms.WrapperClasses;
using SelsaRen.SourceControl.StaticData;
using SelsaRen.SourceControlTool;
using SelsaRen.SourceControlTool.ObjectModels;

namespace SelsaRen.SourceControl.Ssms.Model
{
    /// <summary>
    /// Sql Source Control operation class
    /// </summary>
    internal class SourceControlOperation : ISourceControlOperation
    {
        /// <summary>
        /// List of errors
        /// </summary>
        public IList<string> Errors { get; } = new List<string>();

        /// <summary>
        /// Owner window for the executor dialogs and message boxes; it is null when the
        /// parameterless constructor is used, as are the other fields.
        /// </summary>
        private readonly IWin32Window m_parent;
        private readonly IDatabaseMappingInfo m_dmi;
        /// <summary>
        /// Optional; it is passed to the commit executor as is, so it may be null.
        /// </summary>
        private readonly ICommitMigrationScripts m_commitMigrationScripts;
        /// <summary>
        /// Optional; it is handed to script generation in both the sync and label paths and may be
        /// null.
        /// </summary>
        private readonly IExecuteMigrationScripts m_executeMigrationScripts;
        /// <summary>
        /// Root folder given to every FileSystem that FileSystemOperations creates.
        /// </summary>
        private readonly string m_tempPath;
        internal const string default_comment = "SelsaRen Source Control automatic operation";


        /// <summary>
        /// Initializes a new instance of SourceControlOperation class
        /// </summary>
        /// <param name="parent">IWin32Window parent instance</param>
        /// <param name="dmi">Database mapping info</param>
        /// <param name="tempPath">temp path for test</param>
        /// <param name="commitMigrationScripts">Commit migration script instance</param>
        /// <param name="executeMigrationScripts">Execute migration scripts</param>
        public SourceControlOperation(IWin32Window parent, IDatabaseMappingInfo dmi, string tempPath, ICommitMigrationScripts commitMigrationScripts = null, IExecuteMigrationScripts executeMigrationScripts = null)
        {
            m_parent = parent;
            m_dmi = dmi;
            m_commitMigrationScripts = commitMigrationScripts;
            m_executeMigrationScripts = executeMigrationScripts;
            m_tempPath = tempPath;
        }

        /// <summary>
        /// Initializes a new instance of SourceControlOperation class for test purposes
        /// </summary>
        public SourceControlOperation()
        {
        }

        /// <summary>
        /// If the true it means that the apply label per is triggered
        /// </summary>
        public bool IsApplyingLabel { get; private set; }

        /// <summary>
        /// Writes one text script to path, replacing any existing file, then for static data adds a
        /// sibling XML file. File.CreateText fails on a read-only file, which is why PrepareFile
        /// resets the attributes first.
        /// </summary>
        public static void WriteScriptToScFile(string path, string objectScript, bool needXml, IObjectMappingInfo omi)
        {
            // check directory and file
            if (PrepareFile(path))
            {
                return;
            }

            using (StreamWriter sw = File.CreateText(path))
            {
                sw.Write(objectScript);
            }

            CreateXmlWithStaticData(path, needXml, omi);
        }
        /// <summary>
        /// Same as WriteScriptToScFile but writes each string as its own line; File.WriteAllLines
        /// ends every line, including the last, with a newline.
        /// </summary>
        public static void WriteScriptToScFileAsArray(string path, IEnumerable<string> objectScript, bool needXml, IObjectMappingInfo omi)
        {
            // check directory and file
            if (PrepareFile(path))
            {
                return;
            }

            File.WriteAllLines(path, objectScript);
            
            CreateXmlWithStaticData(path, needXml, omi);
        }

        /// <summary>
        /// Writes the database sql object to file system
        /// </summary>
        /// <param name="omi">Object mapping info</param>
        /// <param name="path">Path for writing</param>
        /// <param name="action">The optinal action for object scripting</param>
        public void WriteScript(IObjectMappingInfo omi, string path, OptionalAction action = OptionalAction.None)
        {
            // Only one of objectScript and text is filled, depending on the branch; the write step
            // below checks ObjectType again to pick the matching one.
            IEnumerable<string> objectScript = null;
            string text = string.Empty;
            bool needXml = false;

            try
            {
                if (omi.ObjectType == SqlObjClass.StaticData)
                {
                    // Static data comes back as separate lines and is the only case that also
                    // needs the XML file.
                    objectScript = WrapperContainer.GetStaticDataScriptArray(omi.Schema, omi.Name, omi.Database);
                    needXml = true;
                }
                else if (omi.ObjectType == SqlObjClass.All)
                {
                    // An All object whose name matches the database settings file name without its
                    // extension is read from the source control path; every other All object is
                    // read from the custom scripts path.
                    if (omi.Name.Equals(Path.GetFileNameWithoutExtension(DatabaseSettingsInfo.DatabaseSettingsFileName)))
                    {
                        text = WrapperContainer.GetTextFromFile(omi.SourceControlPath, omi.Database);
                    }
                    else
                    {
                        text = WrapperContainer.GetTextFromFile(omi.CustomScriptsPath, omi.Database);
                    }
                    
                }
                else
                {
                    // Any other type is scripted from the live SQL object, with action passed
                    // through to the scripter.
                    text = WrapperContainer.GetObjectScript(omi.SqlObjectInfo, action);
                }

                if (omi.ObjectType == SqlObjClass.StaticData)
                {
                    WriteScriptToScFileAsArray(path, objectScript, needXml, omi);
                }
                else
                {
                    WriteScriptToScFile(path, text, needXml, omi);
                }
            }
            catch (Exception ex)
            {
                // omi can be null here, in which case reading omi.ObjectType above threw and the
                // message is logged without a name. The exception is always rethrown after
                // logging.
                if (omi != null)
                {
                    LogHelper.LogException("Error in method WriteScript for object: " + omi.Name, ex);
                }
                else
                {
                    LogHelper.LogException("Error in method WriteScript", ex);
                }

                throw;
            }
        }

        /// <summary>
        /// Writes an already resolved script to the last changes file; no XML is produced for it.
        /// </summary>
        public static void WriteResolvedScriptToLastChangesFile(string lastChangesPath, string resolvedScript, IObjectMappingInfo omi)
        {
            WriteScriptToScFile(lastChangesPath, resolvedScript, false, omi);
        }

        /// <summary>
        /// Scripts static data from the database and writes it under tempPath at the object's
        /// relative path, together with the XML file, using the same writer as source control
        /// files.
        /// </summary>
        public void WriteInsertScriptToTempFolderFile(IObjectMappingInfo omi, string tempPath)
        {
            IEnumerable<string> objectScript = WrapperContainer.GetStaticDataScriptArray(omi.Schema, omi.Name, omi.Database);
            WriteScriptToScFileAsArray(Path.Combine(tempPath, omi.RelativePath), objectScript, true, omi);
        }

        /// <summary>
        /// Each call builds a new FileSystem rooted at the constructor's temp path, so two calls
        /// give two separate instances.
        /// </summary>
        public IFileSystem FileSystemOperations()
        {
            return new FileSystem(m_tempPath);
        }

        public IScripting ReloadMetadata(IList<string> files)
        {
            // Parse errors from the metadata files are routed to OnParseErrorDetected, so they end
            // up in Errors or in the warning log.
            MetadataSource metadata = new MetadataSource(files.ToArray())
            {
                // hook for parsing errors
                OnParseError = OnParseErrorDetected
            };

            // A fresh engine is built on each call; comparison options and the ANSI padding
            // setting from the mapping info are applied to it before Init loads the metadata and
            // Reload runs.
            IScripting scriptingTemp = new SelsaRen.Common.Scripting.Scripting();
            WrapperContainer.SetComparisonOptions(scriptingTemp, m_dmi);
            WrapperContainer.IgnoreAnsiPaddingWhenApplyingToDatabase(scriptingTemp, m_dmi);
            scriptingTemp.Init(metadata);
            scriptingTemp.Reload();

            return scriptingTemp;
        }

        /// <summary>
        /// Sorts a parse error into one of four outcomes. Certificate errors are only logged as a
        /// warning. Schema-ignored messages for dbo or guest are dropped while a label is being
        /// applied. Errors ending in "not found." become an unlinked-object message. Anything else
        /// is added verbatim with a leading dash. The last two cases each add two entries to
        /// Errors, with the generic apply header first.
        /// </summary>
        private void OnParseErrorDetected(string error)
        {
            if (error.Contains("Can't script this Certificate"))
            {
                LogHelper.LogWarning($"Cert cannot be created because of PK: {error}");
                return;
            }

            if (IsApplyingLabel)
            {
                if (error.Contains("Object Schema [dbo] is ignored:") || error.Contains("Object Schema [guest] is ignored:"))
                {
                    return;
                }
            }

            if (error.EndsWith("not found."))
            {
                // Takes the text after the last ": " and splits it on ". ". Example: "X: Parent.
                // Child not found." gives "Parent. Child not found.", then ["Parent", "Child not
                // found."], so parentName is "Parent" and foreignName is "Child".
                string[] messageErrors = error.Split(new[] { ": " }, StringSplitOptions.None).Last().Split(new[] { ". " }, StringSplitOptions.None);
                string parentName = messageErrors.First().Trim();
                string foreignName = messageErrors.Last().Replace("not found.", "").Trim();

                Errors.Add(GuiStrings.ERROR_APPLY_TO_DATABASE);
                Errors.Add($"{parentName}. {foreignName} is unlinked. There are objects that are dependent on it. Link it to proceed.");
                return;
            }

            Errors.Add(GuiStrings.ERROR_APPLY_TO_DATABASE);
            Errors.Add(StringUtility.Format("-{0}", error));
        }

        /// <summary>
        /// An empty list returns at once, before the listener is touched.
        /// </summary>
        public void CommitToSourceControl(IList<ICommitPageObject> changesForRepo, string comment)
        {
            if (!changesForRepo.Any())
            {
                return;
            }

            // Unsubscribe changes when exit query mode
            ChangesListener changesListener = new ChangesListener();
            // Turned off so that object changes made during the commit are not picked up; it is
            // turned back on after the commit window closes.
            changesListener.SetChangesListenerState(false);
            CommitChangesFactory factory = new CommitChangesFactory(comment, m_dmi, this);
            SqlDataContext sdc = new SqlDataContext(m_dmi.ConnectionStringForSystemObjects);

            SyncSourceControlExecutor syncSourceControl = new SyncSourceControlExecutor(changesForRepo, m_commitMigrationScripts, factory, sdc);
            
            ILoadDatabaseSettingsInfo dbSettingsInfo = m_dmi.LoadDatabaseSettingsInfo();
            // IsInitialCommit takes the result of this call, so this call has to run first.
            bool isDatabaseSettingsAdded = syncSourceControl.AddDatabaseSettingsInfoForCommit(dbSettingsInfo);

            syncSourceControl.IsInitialCommit(isDatabaseSettingsAdded, dbSettingsInfo);

            // Runs the commit in a window owned by m_parent; the listener is re-enabled only after
            // it returns.
            syncSourceControl.Show(m_parent);

            // subscribe again
            changesListener.SetChangesListenerState(true);
        }

        /// <summary>
        /// Clears IsApplyingLabel so that dbo and guest schema-ignored parse errors are reported.
        /// Empty input does nothing and leaves the flag as it was.
        /// </summary>
        public void SyncDatabaseAndSourceControl(IList<ICommitPageObject> changesForDatabase)
        {
            if (!changesForDatabase.Any())
            {
                return;
            }
            
            IsApplyingLabel = false;
            SyncDatabaseAndRepo(changesForDatabase);
        }

        /// <summary>
        /// Shared by both sync entry points. It generates the sync script, lets the user confirm
        /// it, applies it with progress, shows any execution errors in a SQL editor, then copies
        /// custom scripts. The finally block turns the listener back on and, for the dedicated
        /// database model, turns triggers back on. This happens on every exit, including the early
        /// returns.
        /// </summary>
        private void SyncDatabaseAndRepo(IList<ICommitPageObject> changesForDatabase)
        {
            ChangesListener changesListener = new ChangesListener();
            try
            {
                // After this line all the changes will be ignored and will not be sent to SM
                changesListener.SetChangesListenerState(false);
                
                // One option chooses both the script generation engine and the apply engine, so
                // the two always match.
                bool useAlternativeEngine = SourceControlTool.Options.ApplicationOptions.Instance.Public.SourceControlPublic.UseAlternativeEngine;

                var fileSystem = FileSystemOperations();
                var factory = new GenerateScriptEngineFactory(useAlternativeEngine, m_dmi, fileSystem);

               var syncScriptResults = new SyncScriptResults(m_parent, factory);
                syncScriptResults.GenerateScript(changesForDatabase, m_executeMigrationScripts, this, new UISyncFormFactory(useAlternativeEngine));

                // No script means nothing differs; the user is told so and nothing is applied.
                if (!syncScriptResults.IsSyncScriptCreated)
                {
                    MetroMessageSC.Message(m_parent, GuiStrings.NOTHING_TO_SYNC, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                // False when the user declines in the script dialog; reading ContinueExecution in
                // that case also deletes the temporary folder.
                if (!syncScriptResults.ContinueExecution)
                {
                    return;
                }

                SqlDatabase database = new SqlDatabase(m_dmi.CurrentSession, m_dmi.CurrentSession.Pooling);

                ApplyChangesToDatabaseFactory applyChangesFactory = new ApplyChangesToDatabaseFactory(useAlternativeEngine);
                var staticDataUpdater = new StaticDataUpdater(syncScriptResults.StaticCheckedObjectsCollection);

                SqlDataContext sdc = new SqlDataContext(m_dmi.ConnectionStringForSystemObjects);
                CommittedObjectsOperationFactory commitedObjectsOperationFactory = new CommittedObjectsOperationFactory(sdc);
                // Same setup as in ApplySelectedLabel except the last argument, which is false
                // here and true there.
                ApplyChangesBase applyChangesBase = new ApplyChangesBase(m_dmi, commitedObjectsOperationFactory, database, false);
                IApplyChangesToDatabase applyChanges = applyChangesFactory.GetEngine(syncScriptResults.SyncScript, changesForDatabase, applyChangesBase);

                SyncDatabaseExecutor syncProgress = new SyncDatabaseExecutor(changesForDatabase, applyChanges, staticDataUpdater, fileSystem, sdc);

                // For the dedicated database model, the triggers of the current database are
                // turned off while the changes run.
                if (m_dmi.ScConnectionInfo.ScConnectionInfo.DatabaseModel == DatabaseModel.DedicatedDatabaseModel)
                {
                    SsmsCommandTarget.SetTriggerStateForCurrentDatabase(false, m_dmi);
                }
                syncProgress.Show(m_parent);

                //Check for errors
                if (!string.IsNullOrEmpty(syncProgress.SyncExecutionErrors))
                {
                    // Errors collected by the apply engine are shown as text in a SqlEditor
                    // without a context menu; custom scripts are still synced afterwards.
                    using (SqlEditor editor = new SqlEditor())
                    {
                        editor.EnableContextMenu = false;
                        editor.Text = syncProgress.SyncExecutionErrors;
                        editor.Show();
                    }
                }

                // Custom scripts are handled by their own executor after the database sync window
                // closes.
                SyncCustomScripts(m_parent, changesForDatabase, m_dmi, fileSystem);
            }
            finally
            {
                if (m_dmi.ScConnectionInfo.ScConnectionInfo.DatabaseModel == DatabaseModel.DedicatedDatabaseModel)
                {
                    SsmsCommandTarget.SetTriggerStateForCurrentDatabase(true, m_dmi);
                }

                // Subscribe changes when exit query mode
                changesListener.SetChangesListenerState(true);
            }
        }

        /// <summary>
        /// Same as SyncDatabaseAndSourceControl, but it sets IsApplyingLabel, so dbo and guest
        /// schema-ignored parse errors are dropped.
        /// </summary>
        public void SyncDatabaseAndSourceControlForProjectHistory(IList<ICommitPageObject> changesForDatabase)
        {
            if (!changesForDatabase.Any())
            {
                return;
            }

            IsApplyingLabel = true;
            SyncDatabaseAndRepo(changesForDatabase);
        }

        private void SyncCustomScripts(IWin32Window parent, IEnumerable<ICommitPageObject> changesForDatabase, IDatabaseMappingInfo dmi, IFileSystem fileSystem)
        {
            // Picks the All-type entries whose path starts with "CustomScripts"; when none match,
            // no window is shown.
            var changesForCustomScripts = changesForDatabase.Where(commitPageObject => commitPageObject.ObjectType == SqlObjClass.All && commitPageObject.ObjectPath.StartsWith("CustomScripts")).ToList();
            if (changesForCustomScripts.Count > 0)
            {
                SyncCustomScriptsExecutor syncCustomScriptsExecutor = new SyncCustomScriptsExecutor(dmi, changesForCustomScripts, fileSystem);
                syncCustomScriptsExecutor.Show(parent);
            }
        }
        /// <summary>
        /// Applies the changes of a selected label. It sets IsApplyingLabel for parse error
        /// filtering, generates and confirms a script, then runs ApplyLabelToDatabaseExecutor. When
        /// no script was created, m_continueExecution in the new SyncScriptResults is still false,
        /// so ContinueExecution deletes the temporary folder and this method returns.
        /// </summary>
        public void ApplySelectedLabel(IEnumerable<ICommitPageObject> listOfChanges)
        {
            // Holds the UseAlternativeEngine option; it selects both engines, as in
            // SyncDatabaseAndRepo.
            var isCommitted = SourceControlTool.Options.ApplicationOptions.Instance.Public.SourceControlPublic.UseAlternativeEngine;
            IsApplyingLabel = true;

            var syncScriptResults = new SyncScriptResults(m_parent, new GenerateScriptEngineFactory(isCommitted, m_dmi, FileSystemOperations()));

            syncScriptResults.GenerateScript(listOfChanges.ToList(), m_executeMigrationScripts, this, new UISyncFormFactory(isCommitted));

            if (!syncScriptResults.ContinueExecution)
            {
                return;
            }

            SqlDatabase database = new SqlDatabase(m_dmi.CurrentSession, m_dmi.CurrentSession.Pooling);

            ApplyChangesToDatabaseFactory applyChangesFactory = new ApplyChangesToDatabaseFactory(isCommitted);
            var staticDataUpdater = new StaticDataUpdater(syncScriptResults.StaticCheckedObjectsCollection);
            ApplyChangesBase applyChangesBase = new ApplyChangesBase(m_dmi, new CommittedObjectsOperationFactory(new SqlDataContext(m_dmi.ConnectionStringForSystemObjects)), database, true);
            IApplyChangesToDatabase scriptDatabase= applyChangesFactory.GetEngine(syncScriptResults.SyncScript, listOfChanges.ToList(), applyChangesBase);

            //Unsubscribe changes when exit query mode
            var changesListener = new ChangesListener();

            // Gets its own FileSystem instance, separate from the one used for script generation.
            ApplyLabelToDatabaseExecutor syncProgressBar = new ApplyLabelToDatabaseExecutor(listOfChanges.ToList(), scriptDatabase, staticDataUpdater, FileSystemOperations());
            // The listener is switched off only around Show, so the script generation above runs
            // while it is still on.
            changesListener.SetChangesListenerState(false);
            syncProgressBar.Show(m_parent);
            //subscribe again
            changesListener.SetChangesListenerState(true);
        }

        /// <summary>
        /// UndoChangesToDatabase which will revert changes to specific database
        /// </summary>
        /// <param name="parent">Window parent</param>
        /// <param name="changesForDatabase">Changes which will be "undo"</param>
        /// <param name="dmi">Object which contains connection info to database, source control path and more</param>
        public static void UndoChangesToDatabase(IWin32Window parent, List<ICommitPageObject> changesForDatabase, IDatabaseMappingInfo dmi)
        {
            // Uses no instance state: it runs the undo executor with the given window and mapping
            // info.
            UndoChangesToDatabaseExecutor syncProgress = new UndoChangesToDatabaseExecutor(dmi, changesForDatabase);
            syncProgress.Show(parent);
        }
        /// <summary>
        /// Makes sure the target folder exists (Directory.CreateDirectory also creates missing
        /// parents). It resets the attributes of an existing file, clearing read-only, so the
        /// writers can overwrite it.
        /// </summary>
        private static bool PrepareFile(string path)
        {
            string directoryPath = Path.GetDirectoryName(path);

            // check directory 
            if (!Directory.Exists(directoryPath))
            {
                Directory.CreateDirectory(directoryPath);
            }

            if (!File.Exists(path))
            {
                return false;
            }

            File.SetAttributes(path, FileAttributes.Normal);
            return false;
        }
        private static void CreateXmlWithStaticData(string path, bool needXml, IObjectMappingInfo omi)
        {
            if (needXml)
            {
                // Replaces the last three characters with "xml", so a three-letter extension is
                // assumed: "Orders.sql" becomes "Orders.xml".
                string xmlPath = path.Substring(0, path.Length - 3) + "xml";
                // Cuts the name at " [Data]": "Orders [Data]" gives "Orders". A name without that
                // marker makes IndexOf return -1 and Substring throw ArgumentOutOfRangeException.
                string name = omi.Name.Substring(0, omi.Name.IndexOf(" [Data]", StringComparison.Ordinal));

                WrapperContainer.CreateXmlFileForStaticData(omi.Schema, name, xmlPath, omi.Database);
            }
        }
    }
}
