/*
 * Builds a synchronization script that compares the live database against the versions in source
 * control, for a chosen set of changes. PrepareObjectsForSync first writes the database objects
 * into TemporaryFolder, then replaces or removes the files of the chosen changes with their
 * source-control state, and builds m_scripterRemote from the resulting folder. ScriptDatabaseDiff
 * then either asks the migration-script executor for a replacement m_helper or has m_helper
 * generate the script from the checked objects. ShowExecutionScriptDialog presents m_helper's
 * summaries, warnings and script together with any collected errors. StartWork must run before the
 * dialog, because the dialog reads m_helper's results.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using SelsaRen.Common.SC;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.UI.Forms;
using SelsaRen.SourceControlTool;
using SelsaRen.SourceControl.DatabaseUpdater;
using SelsaRen.SourceControlTool.ObjectModels;
using SelsaRen.SourceControl.Ssms.Properties;
using SelsaRen.SourceControl.Ssms.WrapperClasses;

namespace SelsaRen.SourceControl.Ssms.Model
{
    /// <summary>
    /// Class for creating script for diff to database
    /// </summary>
    internal class ScriptDatabaseDiff : ExecutorBase, IResultScript
    {
        /// <summary>
        /// Entries whose ObjectType, cast to long, equals this constant are treated as dependent
        /// data rather than as schema objects, both here and in ProcessDatabaseObjects.
        /// </summary>
        private const long DependentDataObjectType = 0x4000000000000000L;

        private readonly IList<ICommitPageObject> m_changesForDatabase;
        private readonly ISourceControlOperation m_sourceControlOperation;
        private readonly IFileSystem m_fileOperations;
        private readonly IExecuteMigrationScripts m_executeMigrationScriptsFunc;
        /// <summary>
        /// Holds (object type, schema, name) for every chosen change that is not dependent data;
        /// ScriptDatabaseObjects hands a copy of it to m_helper.
        /// </summary>
        private readonly List<Tuple<SqlObjClass, string, string>> m_checkedObjectsCollection = new List<Tuple<SqlObjClass, string, string>>();
        /// <summary>
        /// Not readonly, because the migration path in ScriptDatabaseObjects replaces the helper
        /// passed to the constructor.
        /// </summary>
        private IDiffOperations m_helper;
        /// <summary>
        /// Holds ("schema.name", source control root, object path) for each dependent-data change.
        /// </summary>
        private readonly List<Tuple<string, string, string>> m_staticCheckedObjectsCollection;
        /// <summary>
        /// Stays null until ReloadScripters builds it from the files in TemporaryFolder, so script
        /// generation depends on PrepareObjectsForSync having run first.
        /// </summary>
        private IScripting m_scripterRemote;

        /// <summary>
        /// Initializes a new instance of the <see cref="ScriptDatabaseDiff"/> class.
        /// </summary>
        /// <param name="dmi">The dmi.</param>
        /// <param name="changesForDatabase">The changes for database.</param>
        /// <param name="sourceControlOperation">The source control operation.</param>
        /// <param name="commitMigrationScriptsFunc">The commit migration scripts function.</param>
        /// <param name="helper">The helper.</param>
        public ScriptDatabaseDiff(IDatabaseMappingInfo dmi, IList<ICommitPageObject> changesForDatabase, ISourceControlOperation sourceControlOperation, IExecuteMigrationScripts commitMigrationScriptsFunc, IDiffOperations helper)
            : base(dmi, sourceControlOperation.FileSystemOperations())

        {
            m_changesForDatabase = changesForDatabase;
            m_sourceControlOperation = sourceControlOperation;
            m_fileOperations = m_sourceControlOperation.FileSystemOperations();
            m_executeMigrationScriptsFunc = commitMigrationScriptsFunc;
            m_helper = helper;
            m_staticCheckedObjectsCollection = new List<Tuple<string, string, string>>();

            // Splits the chosen changes by type, so every change lands in exactly one of the two
            // collections.
            foreach (var sel in changesForDatabase)
            {
                // Static data object processing
                if ((long)sel.ObjectType == DependentDataObjectType)
                {
                    m_staticCheckedObjectsCollection.Add(new Tuple<string, string, string>(
                                                 sel.Schema + "." + sel.Name, dmi.SourceControlPath, sel.ObjectPath));
                }
                else
                {
                    m_checkedObjectsCollection.Add(new Tuple<SqlObjClass, string, string>(
                                                 sel.ObjectType, sel.Schema, sel.Name));   
                }
            }
        }

		public IList<Tuple<string, string, string>> StaticCheckedObjectsCollection
		{
			get
			{
				return this.m_staticCheckedObjectsCollection;
			}
		}

		#region IDiff

		/// <summary>
		/// Gets the sync script.
		/// </summary>
		/// <value>The sync script string.</value>
		public string SyncScript
		{
			get
			{
				return m_helper.SyncScript;
			}
		}

		/// <summary>
		/// Gets a value indicating whether this instance is synchronize script created.
		/// </summary>
		/// <value>
		///   <c>true</c> if this instance is synchronize script created; otherwise, <c>false</c>.
		/// </value>
		public bool IsSyncScriptCreated
		{
			get
			{
				// This is false when there is no helper or when the helper produced no summaries,
				// whatever SyncScript holds.
				return m_helper != null && m_helper.Summaries.Length != 0;
			}
		}
		#endregion

		/// <summary>
		/// Initializes work steps
		/// </summary>
		/// <returns></returns>
		public override List<string> InitializeSteps()
        {
            // The labels are added in the order the work runs: scripting objects to files,
            // building the scripter, then generating the script.
            Steps.Add(GuiStrings.UNDO_CHANGES_SCRIPT_DATABASE_TO_FILES);
            Steps.Add(GuiStrings.SYNC_SC_DATABASE_COMPILE_DATABASE);
            Steps.Add(GuiStrings.SYNC_SC_DATABASE_CREATING_SYNC_SCRIPT);

            return Steps;
        }

        /// <summary>
        /// Starts work
        /// </summary>
        public override bool StartWork()
        {
            if (!PrepareObjectsForSync())
            {
                throw new ArgumentException("Preparing objects failed");
            }

            ProgressUpdate.StartStep(0);
            CancelScriptDatabase();

            ScriptDatabaseObjects();

            // Every path that completes returns false; failures and cancellation leave this method
            // as exceptions instead.
            return false;
        }

        /// <summary>
        /// Cancels the script database.
        /// </summary>
        private void CancelScriptDatabase()
        {
            // The preparation loops call this between units of work, so a cancellation surfaces as
            // an ArgumentException that aborts StartWork.
            if (!IfCanceling())
            {
                throw new ArgumentException("Canceled by user");
            }           
        }

        /// <summary>
        /// Prepares the objects for synchronize.
        /// </summary>
        private bool PrepareObjectsForSync()
        {
            ProgressUpdate.StartStep(Dmi.InvalidateDatabase.Objects.Count);
            CancelScriptDatabase();

            // While a label is being applied, nothing is written to or copied into
            // TemporaryFolder; the scripter is still rebuilt from whatever that folder holds.
            if (!m_sourceControlOperation.IsApplyingLabel)
            {
                ProcessDatabaseObjects();
                CancelScriptDatabase();

                foreach (ICommitPageObject cpo in m_changesForDatabase)
                {
                    CancelScriptDatabase();
                    // Runs after ProcessDatabaseObjects, so the source-control version of each
                    // chosen file overwrites the database version just written.
                    FileOperations(cpo);
                }
            }

            CancelScriptDatabase();
            ReloadScripters();

            return true;
        }

        /// <summary>
        /// Processes the database objects.
        /// </summary>
        private void ProcessDatabaseObjects()
        {
            // The counter advances once per object and once more for each data script written, and
            // it drives the progress bar.
            int count = 1;
            foreach (KeyValuePair<QualifiedKey, IObjectMappingInfo> virtualObject in Dmi.InvalidateDatabase.Objects)
            {
                IObjectMappingInfo virtObj = virtualObject.Value;
                CancelScriptDatabase();
                ProgressUpdate.SetProgress(count);

                m_sourceControlOperation.WriteScript(virtObj, Path.Combine(TemporaryFolder, virtObj.RelativePath),
                    SelsaRen.Common.SourceControl.UI.Core.OptionalAction.Prompt);

                count++;

                // Virtual object case. If object has insert script, procedure for Data.sql scripting will call.
                ObjectMappingInfo dataOmi = null;

                // Data is scripted only for a table that has an insert script and whose schema and
                // name match a chosen dependent-data change.
                ICommitPageObject dependentData = m_changesForDatabase.FirstOrDefault(cpo => cpo.Schema.Equals(virtObj.Schema) && cpo.Name.Equals(virtObj.Name) && (long)cpo.ObjectType == DependentDataObjectType);

                if (virtObj.ObjectType == SqlObjClass.Table && virtObj.HasInsertScript && dependentData != null)
                {
                    // The data entry reuses the table's schema, adds " [Data]" to its name and is
                    // typed as StaticData.
                    dataOmi = new ObjectMappingInfo(Dmi, virtObj.Schema, virtObj.Name + " [Data]",
                       SqlObjClass.StaticData, true);
                }

                if (dataOmi != null)
                {
                    m_sourceControlOperation.WriteInsertScriptToTempFolderFile(dataOmi, TemporaryFolder);
                    count++;
                }
            }
        }

        /// <summary>
        /// Scripts the database objects.
        /// </summary>
        private void ScriptDatabaseObjects()
        {
            // The migration path is taken only when an executor exists, it has migration execution
            // turned on and the database model is not None; in every other case m_helper generates
            // the script directly.
            if (m_executeMigrationScriptsFunc != null && m_executeMigrationScriptsFunc.ExecuteMigrationScripts && Dmi.DatabaseSCConnectionInfo.DatabaseModel != DatabaseModel.None)
            {
                try 
                {
                    m_helper = m_executeMigrationScriptsFunc.GetMigrationScriptsToExecute(Dmi, m_scripterRemote, DbProgressChanged);
                }
                catch (ArgumentException argEx) 
                {
                 // The ArgumentException is recorded in Errors rather than rethrown, so the dialog
                 // can still show it later.
                 m_sourceControlOperation.Errors.Add(argEx.Message);
                }
            }
            else
            {
                // m_helper receives a copy, so m_checkedObjectsCollection is not changed by
                // anything the helper does to its list.
                var objectsCollection = new List<Tuple<SqlObjClass, string, string>>(m_checkedObjectsCollection);

                m_helper.GenerateCompleteSyncScript(m_scripterRemote, objectsCollection, m_staticCheckedObjectsCollection);
            }
        }

        /// <summary>
        /// File operations for cpo.
        /// </summary>
        /// <param name="cpo">The cpo.</param>
        private void FileOperations(ICommitPageObject cpo)
        {
            // When the file exists in source control it is copied over the temporary file; when it
            // does not, any temporary copy is deleted, so the folder reflects source control for
            // this object.
            if (m_fileOperations.FileExists(Path.Combine(Dmi.SourceControlPath, cpo.ObjectPath)))
            {
                m_fileOperations.CreateDirectoryIfNotExists(Path.Combine(TemporaryFolder, cpo.ObjectPath));
                m_fileOperations.FileCopy(Path.Combine(Dmi.SourceControlPath, cpo.ObjectPath), Path.Combine(TemporaryFolder, cpo.ObjectPath), true);
                return;
            }  

            if (m_fileOperations.FileExists(Path.Combine(TemporaryFolder, cpo.ObjectPath)))
            {
                m_fileOperations.FileDelete(Path.Combine(TemporaryFolder, cpo.ObjectPath));	
            }
        }

        /// <summary>
        /// Reloads the scripter.
        /// </summary>
        private void ReloadScripters()
        {
            ProgressUpdate.StartStep(0);
            // Every file left in TemporaryFolder becomes metadata for the new scripter, so the
            // copies and deletions made earlier decide what it describes.
            IList<string> filesMetadata = m_fileOperations.GetAllFiles(TemporaryFolder);

            m_scripterRemote = m_sourceControlOperation.ReloadMetadata(filesMetadata); 

            ILoadDatabaseSettingsInfo loadDatabaseSettingsInfo = Dmi.LoadDatabaseSettingsInfo();
            // The scripter targets the lower of the two server versions; for example, a remote
            // version of 13 and a local version of 11 gives 11.
            int serverVersion = Math.Min((int)loadDatabaseSettingsInfo.InfoRemote.ServerVersion, Dmi.DatabaseInfo.GetScripter().Description.ServerVersion);
            m_scripterRemote.Description.ServerVersion = serverVersion;
            // The integer version is cast straight to the compatibility level, so script
            // compatibility follows the chosen version.
            m_scripterRemote.FormatProvider.Options.ScriptCompatibility = (ScriptCompatibilityLevel)serverVersion;
            m_scripterRemote.Description.Collation = loadDatabaseSettingsInfo.InfoRemote.Collation;
        }

        /// <summary>
        /// Continues the execution if errors exists.
        /// </summary>
        /// <param name="parent">The parent.</param>
        private bool ContinueExecutionIfErrorsExists(IWin32Window parent)
        {
            if (m_sourceControlOperation.Errors.Count <= 0)
            {
                return true;
            }

            // With errors present, ProcessErrors shows them and returns true, so the result
            // becomes whether any summaries exist; for example, 2 errors and 0 summaries gives
            // false.
            return !ProcessErrors(parent) || m_helper.Summaries.Length != 0;
        }

        /// <summary>
        /// Cancels the work
        /// </summary>
        public override void CancelWork()
        {
            // Canceling does not have to be checked
            ProgressBar.Close();
        }

        /// <summary>
        /// Shows window with synchronization script
        /// </summary>
        /// <param name="parent">Windows parent</param>
        /// <param name="factory">Factory to produce form</param>
        /// <returns></returns>
        public bool ShowExecutionScriptDialog(IWin32Window parent, IUISyncFormFactory factory)
        {
            // Errors are passed as an array taken at this moment; the form gets the items in this
            // order: summaries, warnings, errors, sync script, then the include-dependent-objects
            // flag.
            IUISyncForm screen = factory.GetForm(new object[] { m_helper.Summaries, m_helper.Warnings, m_sourceControlOperation.Errors.ToArray(), m_helper.SyncScript, Dmi.ComparisonOptions.IncludeDependentObjects });

            screen.OpenScript += OpenScriptInQueryWindow;
            screen.ShowOpenScriptButton = false;
            screen.Text = GuiStrings.APPLY_CHANGES_FROM_REPO;
            screen.SetStatusBar(Dmi.DatabaseInfo.DatabaseName, null);
            // Because of short-circuit evaluation, errors are checked, and possibly shown, only
            // after the user confirms with OK.
            return screen.ShowDialog(parent) == DialogResult.OK && ContinueExecutionIfErrorsExists(parent);
        }

        /// <summary>
        /// Returns false when there are no errors; otherwise it lists each error on its own line
        /// after a leading "-", shows them in a modal window and returns true.
        /// </summary>
        private bool ProcessErrors(IWin32Window parent)
        {
            StringBuilder sb = new StringBuilder();
            foreach (string err in m_sourceControlOperation.Errors)
            {
                sb.AppendLine(SelsaRen.SourceControl.SC.Utility.StringUtility.Format("-{0}", err));
            }
            
            if (m_sourceControlOperation.Errors.Count == 0)
            {
                return false;
            }

            ScriptShower ss = new ScriptShower(sb.ToString(), null, false, "Script errors", true, true, null, null)
            {
                ShowIcon = false,
                MinimizeBox = false,
                MaximizeBox = false,
                RibbonVisibility = DevExpress.XtraBars.Ribbon.RibbonVisibility.Hidden
            };
            ss.ShowDialog(parent);

            return true;
        }

        private void OpenScriptInQueryWindow(string script)
        {
            SsmsLibrary.SsmsManager.OpenQuery(script, false);
        }

        /// <summary>
        /// Removes the temporary folder that the preparation steps filled.
        /// </summary>
        public void DeleteTempFolderUponCancel()
        {
            DeleteTemporaryFolder();
        }

        /// <summary>
        /// Passed to the migration executor as its progress callback, so cancellation is also
        /// checked during migration-script generation.
        /// </summary>
        private void DbProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            CancelScriptDatabase();
            ProgressUpdate.SetProgress(e.ProgressPercentage);
        }
    }
}
