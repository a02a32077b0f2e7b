// The gen-A source-control system over the registered drivers (the only ISourceControlSystem).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;

using SelsaRen.Common.SC;
using SelsaRen.Common.SourceControl.Interfaces;
using SelsaRen.Common.SourceControl.Interfaces.Types;
using SelsaRen.SourceControl.SC.Utility;

namespace SelsaRen.SourceControl.SC.Interfaces
{
    public class NativeSCControl : ISourceControlSystem
    {
        private const string TFS_DRIVER = "Team Foundation Server";

        private readonly Hashtable m_properties = new Hashtable();
        private ISCConnectionInfo m_connectionInfo;

        public NativeSCControl(string sourceControlType)
        {
            SourceControlDriver driver;
            if (!SourceControlDriverCollection.Instance.TryGetValue(sourceControlType ?? string.Empty, out driver))
            {
                SourceControlDriver workingFolder = SourceControlDriverCollection.GetWorkingFolderDriver();
                if (workingFolder.Descriptor.UniqueName != sourceControlType)
                    throw new ArgumentException(StringUtility.Format("Unknown source control type \"{0}\".", sourceControlType), "sourceControlType");
                driver = workingFolder;
            }
            SCSystem = driver;
            Name = sourceControlType;
            NativeLock = new Mutex();
            IsRemoteAvailable = true;
        }

        /// <summary>
        /// Called when the login fails: true gives up (the error is thrown), false tries again with
        /// the credentials the handler stored on the connection.
        /// </summary>
        public event Func<Exception, ISCConnectionInfo, string, string, bool> OnLoginFailedEventHandler;

        public SourceControlDriver SCSystem { get; private set; }

        public Mutex NativeLock { get; private set; }

        public bool IsRemoteAvailable { get; set; }

        public string Name { get; set; }

        public string UserName { get; set; }

        public string Password { get; set; }

        public Hashtable Properties
        {
            get { return m_properties; }
        }

        public void Open()
        {
            if (m_connectionInfo != null)
            {
                Open(m_connectionInfo);
                return;
            }
            SCSystem.Implementor.Login(StringUtility.Format("url={0};login={1};password={2};repository={3}",
                m_properties["Host"], UserName, Password, m_properties["Repository"]), null, IsRemoteAvailable);
        }

        public void Open(ISCConnectionInfo connectionInfo)
        {
            m_connectionInfo = connectionInfo;
            while (true)
            {
                try
                {
                    SCSystem.Implementor.Login(connectionInfo.ConnectionString, connectionInfo.SourceControlFolder, IsRemoteAvailable);
                    SCSystem.Implementor.Invalidate();
                    return;
                }
                catch (Exception ex)
                {
                    var handler = OnLoginFailedEventHandler;
                    if (handler == null || handler(ex, connectionInfo, UserName, Password))
                        throw;
                    UserName = connectionInfo.UserName;
                    Password = connectionInfo.Password;
                }
            }
        }

        public void Disconnect(ISCConnectionInfo connectionInfo)
        {
            SCSystem.Implementor.Logout();
        }

        public void Close()
        {
            SCSystem.Implementor.Logout();
        }

        public string GetRepositoryRootFolderLocalPath()
        {
            ISourceControlFolder root = SCSystem.Implementor.Root;
            return (root != null ? root.LocalPath : SCSystem.Implementor.LocalPath) ?? string.Empty;
        }

        /// <summary>
        /// Looks the path up under the root; with invalidate the root is re-read first. "$", "" and "/" name the root itself.
        /// </summary>
        public ISourceControlItem GetNativeItem(ISourceControlFolder root, string repositoryPath, bool invalidate)
        {
            if (invalidate)
                root.Invalidate();
            string path = (repositoryPath ?? string.Empty).TrimEnd('/');
            if (path.Length == 0 || path == root.RepositoryPath)
                return root;
            return root.Find(repositoryPath);
        }

        public ISCItem GetItem(string path)
        {
            NativeLock.WaitOne();
            try
            {
                ISourceControlItem item = GetNativeItem(SCSystem.Implementor.Root, path, true);
                return item == null ? null : new NativeSCItem(SCSystem, this, item);
            }
            finally
            {
                NativeLock.ReleaseMutex();
            }
        }

        public ISourceControlResponse AddChangeForCommitting(string sourceFilePath, string targetFilePath, CommitChangeType changeType, string resolutionType)
        {
            return SCSystem.Implementor.ChangeSet.AddChangeForCommit(sourceFilePath, targetFilePath, changeType, resolutionType);
        }

        public ISourceControlResponse AddChangeForCommitting(string omiSourceControlPath, CommitChangeType add, string cpoResolutionType)
        {
            return SCSystem.Implementor.ChangeSet.AddChangeForCommit(omiSourceControlPath, add, cpoResolutionType);
        }

        public ISourceControlResponse CommitChanges(string repositoryPath, string comment, bool commitRemotely = false, bool checkTfsPolicies = false)
        {
            NativeLock.WaitOne();
            try
            {
                if (SCSystem.Descriptor.UniqueName == TFS_DRIVER)
                    SCSystem.Implementor.IsPolicyCheckingEnabled = checkTfsPolicies;
                return SCSystem.Implementor.ChangeSet.CommitChanges(repositoryPath, comment, commitRemotely);
            }
            finally
            {
                NativeLock.ReleaseMutex();
            }
        }

        public bool GetLatestFromSourceControl(bool isRemoteAvailable, IWin32Window mainShellWindow)
        {
            if (!isRemoteAvailable)
                return false;

            NativeLock.WaitOne();
            try
            {
                ISourceControlFolder root = SCSystem.Implementor.Root;
                ISourceControlResponse response = root.GetLatestVersion(root.LocalPath, true, true);
                if (response.IsError)
                    LogHelper.LogWarning(StringUtility.Format("(NativeSCControl) Get latest failed: {0}", response.ErrorMessage));
                return !response.IsError;
            }
            finally
            {
                NativeLock.ReleaseMutex();
            }
        }

        public void ChangeWorkspaceLocalPath(ISCConnectionInfo scConnectionInfo, string path)
        {
            SCSystem.Implementor.SetClientLocalPath(path, scConnectionInfo.ConnectionString);
        }

        public void RevertChanges(bool repoConnectionAvailable)
        {
            SCSystem.Implementor.ChangeSet.RevertChanges(!repoConnectionAvailable);
        }

        public void ResetChangeset()
        {
            SCSystem.Implementor.ChangeSet = null;
        }

        public ISourceControlResponse CreateBranch(string target, ISCVersion version, bool commitRemotely = false)
        {
            return SCSystem.Implementor.Branch.CreateBranch(target, version == null ? -1 : version.VersionNumber, null, commitRemotely);
        }

        public SourceControlMergeResult BranchMerge(string source, string target, ISCVersion version, bool commitRemotely, List<string> conflictFiles, out string sourceFolder, out string targetFolder, out string errorMessage)
        {
            ISourceControlMerge merge = SCSystem.Implementor.Merge;
            ISourceControlResponse response = merge.Merge(source, target, version == null ? -1 : version.VersionNumber, null, commitRemotely);
            sourceFolder = merge.SourceRoot == null ? null : merge.SourceRoot.LocalPath;
            targetFolder = merge.TargetRoot == null ? null : merge.TargetRoot.LocalPath;
            errorMessage = null;
            return ToMergeResult(response, merge, conflictFiles, out errorMessage);
        }

        public SourceControlMergeResult ResolveMergeConflict(string entity, ResolveMergeConflictActionType action, string solutionPath)
        {
            ISourceControlMerge merge = SCSystem.Implementor.Merge;
            string errorMessage;
            return ToMergeResult(merge.Resolve(entity, (ResolveMergeConflictAction)Enum.Parse(typeof(ResolveMergeConflictAction), action.ToString()), solutionPath), merge, null, out errorMessage);
        }

        public List<ISCVersion> GetBranchVersion(string sourceBranch)
        {
            ISourceControlMerge merge = SCSystem.Implementor.Merge;
            ISourceControlResponse response = merge.SetSource(sourceBranch);
            if (response.IsError)
                throw new SourceControlOperationFailedException(response);

            // read from the source branch's root: a NativeSCItem would re-read its item from this link's root
            var item = new NativeSCItem(SCSystem, this, merge.SourceRoot);
            var result = new List<ISCVersion>();
            foreach (ISourceControlVersion version in merge.SourceRoot.Versions)
                result.Insert(0, new NativeSCItemVersion(item, version.Action, version.Comment, version.Date, string.Empty, string.Empty, version.UserName, version.VersionNumber));
            return result;
        }

        public void CancelMerge()
        {
            SCSystem.Implementor.Merge.Logout();
        }

        public SourceControlMergeResult CommitBranchMerge(bool commitRemotely = false)
        {
            ISourceControlMerge merge = SCSystem.Implementor.Merge;
            string errorMessage;
            return ToMergeResult(merge.Commit(null, commitRemotely), merge, null, out errorMessage);
        }

        public List<string> GetBranches
        {
            get { return SCSystem.Implementor.BranchesList; }
        }

        public string GetRootRepoPath
        {
            get { return SCSystem.Implementor.Root.GetRootRepoPath; }
        }

        private static SourceControlMergeResult ToMergeResult(ISourceControlResponse response, ISourceControlMerge merge, List<string> conflictFiles, out string errorMessage)
        {
            errorMessage = null;
            if (response.HasMergeConflict)
            {
                if (conflictFiles != null && merge.ConflictFiles != null)
                    conflictFiles.AddRange(merge.ConflictFiles);
                return SourceControlMergeResult.Conflict;
            }
            if (response.IsError)
            {
                errorMessage = response.ErrorMessage;
                return SourceControlMergeResult.Error;
            }
            return SourceControlMergeResult.Successsuccessfully;
        }
    }
}
