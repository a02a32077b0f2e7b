using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SelsaRen.Common.Scripting;
using SelsaRen.SourceControl.DatabaseUpdater;
using SelsaRen.SourceControl.Ssms.SsmsLibrary;
using SelsaRen.SourceControl.SC;
using SelsaRen.SourceControl.Ssms.WrapperClasses;
using SelsaRen.SourceControlUI.UI;
using SelsaRen.SourceControlTool;
using SelsaRen.SourceControlTool.ObjectModels;
using SelsaRen.SourceControl.Ssms.Properties;

namespace SelsaRen.SourceControl.Ssms.Model
{
    /// <summary>
    /// Class for creating script for sync changes to database
    /// </summary>
    internal class ScriptDatabaseSync : ExecutorBase, IResultScript, ISyncEngineResultScript
    {
        /// <summary>
        /// Must equal the value in ScriptDatabaseDiff. Matching changes skip AddSource and go to
        /// the static collection.
        /// </summary>
        private const long DependentDataObjectType = 0x4000000000000000L;

        private readonly IList<ICommitPageObject> m_changesForDatabase;
        private readonly SyncUpdater m_helper;

        /// <summary>
        /// Initializes a new instance of the <see cref="ScriptDatabaseSync"/> class.
        /// </summary>
        /// <param name="dmi">The dmi.</param>
        /// <param name="changesForDatabase">The changes for database.</param>
        /// <param name="helper">The helper.</param>
        /// <param name="fileSystem">The File System Operation.</param>
        public ScriptDatabaseSync(IDatabaseMappingInfo dmi, IList<ICommitPageObject> changesForDatabase, SyncUpdater helper, IFileSystem fileSystem)
            : base(dmi, fileSystem)
        {
            m_changesForDatabase = changesForDatabase;
            m_helper = helper;
        }

        /// <summary>
        /// Gets the static checked objects collection.
        /// </summary>
        public IList<Tuple<string, string, string>> StaticCheckedObjectsCollection
        {
            get;
            private set;
        }

        #region ISync Members

        /// <summary>
        /// Gets a sync script which is used for showing only
        /// </summary>
        /// <value>The sync script show string.</value>
        public string SyncScriptShow
        {
            get
            {
                return m_helper.SyncScriptShow;
            }
        }

        /// <summary>
        /// Gets a sync script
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
                // True only for a non-empty script. A null or empty script means nothing to apply.
                return string.IsNullOrEmpty(SyncScript) == false;
            }
        }
        #endregion

        /// <summary>
        /// Starts work
        /// </summary>
        public override bool StartWork()
        {
            // The static collection is null until StartWork sets it, and it is set before the
            // script is generated.
            StaticCheckedObjectsCollection = PrepareObjectsForSync();
            ProgressUpdate.StartStep(0);

            m_helper.GenerateCompleteSyncScript(StaticCheckedObjectsCollection);

            return false;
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
        /// Prepares the objects for synchronize.
        /// </summary>
		private List<Tuple<string, string, string>> PrepareObjectsForSync()
        {
            ProgressUpdate.StartStep(0);
            List<Tuple<string, string, string>> staticCheckedObjectsCollection = new List<Tuple<string, string, string>>();

            try
            {
                foreach (ICommitPageObject commitPageObject in m_changesForDatabase)
                {
                    // Checked for each object. A cancel throws an ArgumentException, which is
                    // logged and rethrown below.
                    CancelScriptDatabase();

                    if ((long)commitPageObject.ObjectType == DependentDataObjectType)
                    {
                        staticCheckedObjectsCollection.Add(new Tuple<string, string, string>(
                             commitPageObject.Schema + "." + commitPageObject.Name, Dmi.SourceControlPath,
                            commitPageObject.ObjectPath));
                        continue;
                    }

                    string locScript = string.Empty;
                    string remScript = string.Empty;

                    // Create and Recreate pair the object script with the SetEmptyPath value, and
                    // Remove and Delete do the reverse. Modified, Renamed and LabelShapshot pass
                    // both scripts. ApplyLabel uses ResolveScript. Any other change type passes
                    // two empty strings to AddSource.
                    switch (commitPageObject.ChangeType)
                    {
                        case ChangeType.Create:
                        case ChangeType.Recreate:
                            locScript = WrapperContainer.GetObjectScriptFromCommitPageObject(commitPageObject, Dmi);
                            remScript = SelsaRen.SourceControlUI.UI.Settings.SetEmptyPath();
                            break;
                        case ChangeType.Remove:
                        case ChangeType.Delete:
                            locScript = SelsaRen.SourceControlUI.UI.Settings.SetEmptyPath();
                            remScript = Utility.GetLocalSCScriptForObject(commitPageObject, Dmi);
                            break;
                        case ChangeType.Modified:
                        case ChangeType.Renamed:
                        case ChangeType.LabelShapshot:
                            locScript = WrapperContainer.GetObjectScriptFromCommitPageObject(commitPageObject, Dmi);
                            remScript = Utility.GetLocalSCScriptForObject(commitPageObject, Dmi);
                            break;
                        case ChangeType.ApplyLabel:
                            locScript = WrapperContainer.GetObjectScriptFromCommitPageObject(commitPageObject, Dmi);
                            remScript = commitPageObject.ResolveScript;
                            break;
                    }

                    m_helper.AddSource(locScript, remScript);
                }
            }
            catch (Exception ex)
            {
                LogHelper.LogException("PrepareObjectsForSync failed with exception", ex);
                // A bare throw keeps the original stack trace for the caller.
                throw;
            }

            return staticCheckedObjectsCollection;
        }

        /// <summary>
        /// Cancels the script database.
        /// </summary>
        private void CancelScriptDatabase()
        {
            if (!IfCanceling())
            {
                throw new ArgumentException("Canceled by user");
            }
        }

        /// <summary>
        /// Shows window with synchronization script
        /// </summary>
        /// <param name="parent">Windows parent</param>
        /// <param name="factory">Factory to produce form</param>
        /// <returns></returns>
        public bool ShowExecutionScriptDialog(IWin32Window parent, IUISyncFormFactory factory)
        {
            // Only SyncScriptShow goes to the form. SyncScript, which is a separate property, is
            // not passed.
            IUISyncForm screen = factory.GetForm(new object[] { SyncScriptShow });
            screen.ShowOpenScriptButton = false;
            screen.Text = GuiStrings.APPLY_CHANGES_FROM_REPO;

            screen.OpenScript += delegate(string script)
            {
                SsmsManager.OpenQuery(script, false);
            };

            return screen.ShowDialog(parent) == DialogResult.OK;
        }

        public void DeleteTempFolderUponCancel()
        {
            DeleteTemporaryFolder();
        }
    }
}
