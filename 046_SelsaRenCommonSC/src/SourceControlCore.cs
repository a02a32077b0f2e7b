// Gen B's driver over the registered drivers (a logged-in implementor of one link).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SelsaRen.Common.ISourceControl;
using SelsaRen.Common.SC;
using SelsaRen.Common.SourceControl.Helpers;
using SelsaRen.Common.SourceControl.Interfaces;
using SelsaRen.Common.SourceControl.Interfaces.NewImplementation;
using SelsaRen.Common.SourceControl.Interfaces.Types;

namespace SelsaRen.Common.SourceControl.SourceControlCore
{
    public class SourceControlCore : ISourceControlCore
    {
        private const string TFS = "Team Foundation Server";
        private const string PERFORCE = "Perforce";

        private readonly ISCConnectionInfo m_connectionInfo;
        private bool m_loggedIn;

        public SourceControlCore(SourceControlDriver driver, ISCConnectionInfo connectionInfo)
        {
            Driver = driver;
            m_connectionInfo = connectionInfo;
        }

        public SourceControlDriver Driver { get; }

        /// <summary>
        /// The registered driver's implementor, logged in with the link's settings on first use.
        /// </summary>
        public ISourceControlImplementor Implementor
        {
            get
            {
                if (!m_loggedIn)
                    Login();
                return Driver.Implementor;
            }
        }

        private bool IsWorkspaceBased => m_connectionInfo.SourceControlType == TFS || m_connectionInfo.SourceControlType == PERFORCE;

        #region gen B operations
        public bool IsOfflineModeSupported
        {
            get
            {
                string type = m_connectionInfo.SourceControlType;
                return type == "Git" || type == "Mercurial" || type == SourceControlDriverCollection.GetWorkingFolderDriver().Descriptor.UniqueName;
            }
        }

        public bool AdditionalSCCommandsSupported => Implementor.IsLabelsSupported;

        public bool SupportsProjectType => IsWorkspaceBased;

        public void Login()
        {
            Driver.Implementor.Login(m_connectionInfo.ConnectionString, m_connectionInfo.WorkingFolder);
            m_loggedIn = true;
        }

        public bool GetLatest(bool overwrite = false)
        {
            return !Implementor.Root.GetLatestVersion(m_connectionInfo.WorkingFolder, true, overwrite).IsError;
        }

        public void CleanLocalRootDirectory()
        {
            IOHelper.CleanDirectory(m_connectionInfo.WorkingFolder, true);
        }

        public bool MapRepository()
        {
            Login();
            return Driver.Implementor.SetClientLocalPath(m_connectionInfo.WorkingFolder, m_connectionInfo.ConnectionString);
        }

        public bool SupportRemoveMapping()
        {
            return IsWorkspaceBased;
        }

        public bool RemoveMapping()
        {
            return Implementor.RemoveMapping(m_connectionInfo.WorkingFolder);
        }

        /// <summary>
        /// The link's workspace mapping removed and made again.
        /// </summary>
        public bool CleanupOldWorkspaces()
        {
            return RemoveMapping() && MapRepository();
        }

        /// <summary>
        /// Whether the link's saved credentials log in.
        /// </summary>
        public bool AreCredentialsValid()
        {
            try
            {
                Login();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// A commit takes a comment on every driver but the working folder's.
        /// </summary>
        public bool SupportCommentTextBox()
        {
            return m_connectionInfo.SourceControlType != SourceControlDriverCollection.GetWorkingFolderDriver().Descriptor.UniqueName;
        }

        /// <summary>
        /// Work items are associated with commits on Team Foundation Server only.
        /// </summary>
        public bool SupportWorkItemAssociation()
        {
            return m_connectionInfo.SourceControlType == TFS;
        }

        /// <summary>
        /// A temporary folder holding the repository as one version left it; null when it cannot be fetched.
        /// </summary>
        public string GetChangesetById(string version)
        {
            ISourceControlVersion sourceVersion = Implementor.Root.Versions.FirstOrDefault(v => v.VersionNumber.ToString() == version);
            if (sourceVersion == null)
                return null;

            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return Implementor.Root.GetByVersion(sourceVersion, folder, true, true).IsError ? null : folder;
        }

        /// <summary>
        /// The file of one object (its path in the link's project folder) as one version left it; null when that
        /// version does not hold it.
        /// </summary>
        public string GetObjectScript(string version, string relativePath)
        {
            string folder = GetChangesetById(version);
            if (folder == null || string.IsNullOrEmpty(relativePath))
                return null;

            string file = Path.Combine(folder, m_connectionInfo.ProjectPath ?? string.Empty, relativePath);
            return File.Exists(file) ? file : null;
        }

        /// <summary>
        /// A new branch from the latest version of the link's branch, sent to the repository.
        /// </summary>
        public bool CreateBranch(string target)
        {
            return !Implementor.Branch.CreateBranch(target, -1, null, true).IsError;
        }

        public bool SupportsMergeBranches()
        {
            return Implementor.Merge != null;
        }

        /// <summary>
        /// The repository's branches; with refresh the link logs in again first, which reloads them.
        /// </summary>
        public List<string> GetAllBranches(bool refresh = true)
        {
            if (refresh)
                Login();
            return Implementor.BranchesList ?? new List<string>();
        }

        /// <summary>
        /// Merges the source branch (up to the given version; its latest with none) into the link's branch;
        /// the files left in conflict are listed by their path, each side the same file.
        /// </summary>
        public MergeBranchResult MergeBranch(string sourceBranch, string version, bool commitRemotely)
        {
            ISourceControlMerge merge = Implementor.Merge;
            long sourceVersion = long.TryParse(version, out long parsed) ? parsed : -1;
            ISourceControlResponse response = merge.Merge(sourceBranch, Implementor.Activebranch, sourceVersion,
                "Merge " + sourceBranch, commitRemotely);
            var result = new MergeBranchResult { Status = !response.IsError };
            if (response.IsError && merge.ConflictFiles != null)
                result.ConflictedFiles = merge.ConflictFiles.Select(file => new ConflictItem(file, file, file)).ToList();
            return result;
        }

        public bool PushChanges()
        {
            return !Implementor.Merge.Commit(null, true).IsError;
        }

        /// <summary>
        /// Each conflicted file resolved with the file written at its place, then the merge committed and sent.
        /// </summary>
        public bool CommitAfterMerge(List<CommitObject> changes, string comment)
        {
            ISourceControlMerge merge = Implementor.Merge;
            foreach (CommitObject change in changes)
            {
                string file = Path.Combine(change.Path, change.RelativePath ?? string.Empty);
                if (merge.Resolve(change.RelativePath, ResolveMergeConflictAction.Alternative, file).IsError)
                    return false;
            }
            return !merge.Commit(comment, true).IsError;
        }

        public bool UnmapRepository()
        {
            if (m_loggedIn)
                Driver.Implementor.Logout();
            m_loggedIn = false;
            return true;
        }

        /// <summary>
        /// Commits the changed files in the working folder, locally only (an offline link).
        /// </summary>
        public bool Commit(List<CommitObject> changes, string comment)
        {
            return Commit(changes, comment, false);
        }

        /// <summary>
        /// Commits the changed files in the working folder and sends them to the repository.
        /// </summary>
        public bool CommitChanges(List<CommitObject> changes, string comment)
        {
            return Commit(changes, comment, true);
        }

        private bool Commit(List<CommitObject> changes, string comment, bool commitRemotely)
        {
            ISourceControlChangeSet changeSet = Implementor.ChangeSet;
            foreach (CommitObject change in changes)
            {
                if (changeSet.AddChangeForCommit(change.Path, change.CommitChangeType).IsError)
                {
                    changeSet.RevertChanges(!commitRemotely);
                    return false;
                }
            }
            return !changeSet.CommitChanges(m_connectionInfo.WorkingFolder, comment, commitRemotely).IsError;
        }

        public List<Changeset> GetChangesets(int maxCount)
        {
            return ToChangesets(Implementor.Root.Versions, maxCount);
        }

        /// <summary>
        /// The versions of one file, named by its path in the link's project folder.
        /// </summary>
        public List<Changeset> GetObjectChangesets(string relativePath, int maxCount)
        {
            ISourceControlFolder root = Implementor.Root;
            root.Invalidate();
            string path = string.Join("/", new[] { root.Name, m_connectionInfo.ProjectPath, relativePath }
                .Where(part => !string.IsNullOrEmpty(part))
                .Select(part => part.Replace('\\', '/').Trim('/')));
            ISourceControlItem item = root.Find(path);
            return item == null ? new List<Changeset>() : ToChangesets(item.Versions, maxCount);
        }

        /// <summary>
        /// The files one version changed, as (file type, path, change).
        /// </summary>
        public List<ChangesetDetails> GetChangesetDetails(string version)
        {
            string tempPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            try
            {
                return Implementor.Root.GetListOfChangesForVersion(long.Parse(version), tempPath)
                    .Select(change => new ChangesetDetails(Path.GetExtension(change.Key).TrimStart('.'), change.Key, change.Value.ToString()))
                    .ToList();
            }
            finally
            {
                if (Directory.Exists(tempPath))
                    IOHelper.DeleteDirectory(tempPath);
            }
        }

        public List<LabelDetails> GetLabels(int maxCount)
        {
            return Implementor.Root.Labels
                .OrderByDescending(label => label.Date)
                .Take(maxCount)
                .Select(label => new LabelDetails(label.Date, label.Name, label.VersionNumber.ToString(), label.UserName, label.Comment))
                .ToList();
        }

        /// <summary>
        /// The driver's versions, newest first as the drivers list them.
        /// </summary>
        private static List<Changeset> ToChangesets(IEnumerable<ISourceControlVersion> versions, int maxCount)
        {
            return versions
                .Take(maxCount)
                .Select(version => new Changeset(version.Date, version.VersionNumber.ToString(), version.UserName, version.Comment))
                .ToList();
        }
        #endregion

        #region ISourceControlImplementor
        public ISourceControlFolder Root => Implementor.Root;

        public ISourceControlChangeSet ChangeSet { get => Implementor.ChangeSet; set => Implementor.ChangeSet = value; }

        public ISourceControlBranch Branch { get => Implementor.Branch; set => Implementor.Branch = value; }

        public ISourceControlMerge Merge { get => Implementor.Merge; set => Implementor.Merge = value; }

        public string Version => Driver.Implementor.Version;

        public string LoginName => Implementor.LoginName;

        public string LocalPath { get => Implementor.LocalPath; set => Implementor.LocalPath = value; }

        public bool IsLabelsSupported => Implementor.IsLabelsSupported;

        public bool IsPolicyCheckingEnabled { get => Implementor.IsPolicyCheckingEnabled; set => Implementor.IsPolicyCheckingEnabled = value; }

        public RefreshMode RefreshMode { get => Implementor.RefreshMode; set => Implementor.RefreshMode = value; }

        public int CommentMaxLength => Implementor.CommentMaxLength;

        public string Activebranch { get => Implementor.Activebranch; set => Implementor.Activebranch = value; }

        public List<string> BranchesList => Implementor.BranchesList;

        public void Login(string connectionString, string localRepositoryPath = null, bool connectToRemote = true, int timeout = 10, bool browse = false, bool file = false, bool ssh = false)
        {
            Driver.Implementor.Login(connectionString, localRepositoryPath, connectToRemote, timeout, browse, file, ssh);
            m_loggedIn = true;
        }

        public void Logout()
        {
            UnmapRepository();
        }

        public void Invalidate()
        {
            Driver.Implementor.Invalidate();
        }

        public bool RemoveMapping(string localPath)
        {
            return Implementor.RemoveMapping(localPath);
        }

        public bool SetClientLocalPath(string localRepositoryPath, string connectionString)
        {
            return Driver.Implementor.SetClientLocalPath(localRepositoryPath, connectionString);
        }
        #endregion
    }
}
