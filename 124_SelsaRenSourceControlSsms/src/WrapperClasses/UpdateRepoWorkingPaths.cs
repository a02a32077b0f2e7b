/*
 * Moves every linked database's source-control workspace from one local path to another, then
 * moves the data folder, reporting through a modal progress form that is given this object.
 * StartWork changes each database in turn and records it. On the first failure it changes the
 * recorded ones back, closes the form and throws CanceledByUserException. ChangeSourceControlPath
 * does the per-database work in both directions; the rollback gets the reverse direction by
 * swapping the old and new paths.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Common.SC;
using SelsaRen.Common.UI;
using SelsaRen.Common.UI.Controls;
using SelsaRen.Common.UI.Forms;
using SelsaRen.SourceControl.SC;
using SelsaRen.SourceControl.SC.Interfaces;
using SelsaRen.SourceControl.SC.Wrapper;
using SelsaRen.SourceControlTool;
using SelsaRen.SourceControlTool.ObjectModels;

namespace SelsaRen.SourceControl.Ssms.WrapperClasses
{
    internal class UpdateRepoWorkingPaths : IProgressInfo
    {
        public IProgressUpdate ProgressUpdate { get; set; }

        /// <summary>
        /// Set by Show and used by StartWork to close the form on failure, so StartWork expects
        /// Show to have created it.
        /// </summary>
        private ProgressForm m_progressForm;
        private readonly IEnumerable<IScInfoWrapper> m_linkedDatabases;
        private readonly IMappedDatabases m_mappedDatabases;
        private readonly IFileSystem m_fileSystem;

        public UpdateRepoWorkingPaths(IFileSystem fileSystem, IEnumerable<IScInfoWrapper> linkedDatabases, IMappedDatabases mappedDatabases)
        {
            m_fileSystem = fileSystem;
            m_linkedDatabases = linkedDatabases;
            m_mappedDatabases = mappedDatabases;
        }

        internal void Show(System.Windows.Forms.IWin32Window parentForm)
        {
            using (m_progressForm = new ProgressForm(this, false))
            {
                m_progressForm.Text = string.Empty;
                m_progressForm.ShowDialog(parentForm);
            }
        }

        /// <summary>
        /// Step captions; StartWork's StartStep(0) refers to the first one.
        /// </summary>
        public List<string> InitializeSteps()
        {
            return new List<string>()
                {
                    "Updating repo working path for all databases",
                    "Update complete"
                };
        }

        public bool StartWork()
        {
            ProgressUpdate.StartStep(0);
            var progressCounter = 0;
            try
            {
                Dictionary<IDatabaseMappingInfo, IScInfoWrapper> rollbackList = new Dictionary<IDatabaseMappingInfo, IScInfoWrapper>();
                //Update working path
                foreach (var linkedDatabase in m_linkedDatabases)
                {
                    var mapInfo = m_mappedDatabases.GetDatabaseMappingInfo(linkedDatabase.Server, linkedDatabase.Database);
                    try
                    {
                        ChangeSourceControlPath(mapInfo.SourceControlSystemForDB, mapInfo.SCSystemForDBWithoutConnection, linkedDatabase.SCInfo.ScConnectionInfo, m_fileSystem.OldPath, m_fileSystem.NewPath);
                        // Recorded only after the change succeeds, so a database whose change
                        // throws is not in the rollback list.
                        rollbackList.Add(mapInfo, linkedDatabase);
                    }
                    catch (Exception e)
                    {
                        LogHelper.LogException($"UpdateRepoWorkingPaths: {e.Message}", e);
                        // Undoes the earlier databases by running the change in reverse, then
                        // turns the failure into a CanceledByUserException.
                        RollbackSourceControlPath(rollbackList);
                        throw new CanceledByUserException();
                    }
                    progressCounter++;
                    ProgressUpdate.SetProgress(-1);
                }
            }
            catch (CanceledByUserException)
            {
                m_progressForm.Close();
                throw;
            }
            ProgressUpdate.StartStep(0);
            // The data folder is moved only after every database was changed without error.
            m_fileSystem.MoveDataFolder();
            return false;
        }

        private void RollbackSourceControlPath(Dictionary<IDatabaseMappingInfo, IScInfoWrapper> rollbackList)
        {
            foreach (var database in rollbackList)
            {
                // NewPath and OldPath are passed in swapped order, so each recorded database is
                // changed back to the old path.
                ChangeSourceControlPath(database.Key.SourceControlSystemForDB, database.Key.SCSystemForDBWithoutConnection, database.Value.SCInfo.ScConnectionInfo, m_fileSystem.NewPath, m_fileSystem.OldPath);
            }
        }

        private void ChangeSourceControlPath(ISourceControlSystem scSystem, ISourceControlSystem scSystemWithoutConnection, ISCConnectionInfo scInfo, string oldPath,string newPath)
        {
            scSystem.Open();
            scSystemWithoutConnection.ChangeWorkspaceLocalPath(scInfo, newPath);
            // Only a system named git, in any letter case, is closed after the workspace change;
            // others stay open.
            if (scSystemWithoutConnection.Name.Equals("git", StringComparison.InvariantCultureIgnoreCase))
            {
                scSystemWithoutConnection.Close();
            }
            // Replace swaps every occurrence of the old path text, case-sensitively; for example,
            // with old path C:\Old and new path D:\New, C:\Old\Repo becomes D:\New\Repo.
            scInfo.LastChangesFolder = scInfo.LastChangesFolder.Replace(oldPath, newPath);
            scInfo.SourceControlFolder = scInfo.SourceControlFolder.Replace(oldPath, newPath);
            scInfo.WorkingFolder = scInfo.WorkingFolder.Replace(oldPath, newPath);
            // The custom scripts folder is optional, so it is rewritten only when set.
            if (!string.IsNullOrEmpty(scInfo.CustomScriptsFolderLocation))
            {
                scInfo.CustomScriptsFolderLocation = scInfo.CustomScriptsFolderLocation.Replace(oldPath, newPath);
            }
        }

        public void CancelWork()
        {
        }
    }
}
