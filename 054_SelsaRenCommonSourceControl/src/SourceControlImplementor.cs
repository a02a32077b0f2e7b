using System;
using System.Collections.Generic;
using SelsaRen.Common.SourceControl.Interfaces;
using SelsaRen.Common.SourceControl.Interfaces.Types;

namespace SelsaRen.Common.SourceControl
{
    /// <summary>
    /// Interface that must be implemented by specific source control vendors (i.e. IBM, Microsoft etc).
    /// </summary>
    public abstract class SourceControlImplementor : ISourceControlImplementor
    {
        #region Consts

        /// <summary>
        /// SSH connection url
        /// </summary>
        public const string ParameterUrl = "url";

        /// <summary>
        /// Login name
        /// </summary>
        public const string ParameterLogin = "login";

        /// <summary>
        /// Login password
        /// </summary>
        public const string ParameterPassword = "password";

        /// <summary>
        /// Path to the Keypairfile
        /// </summary>
        public const string KeyPairPath = "keypairpath";

        /// <summary>
        /// Git repository
        /// </summary>
        public const string ParameterRepository = "repository";

        /// <summary>
        /// Git workspace name
        /// </summary>
        public const string ParameterWorkspaceName = "workspace";

        /// <summary>
        /// Git project
        /// </summary>
        public const string ParameterProject = "project";

        /// <summary>
        /// Git branch name
        /// </summary>
        public const string ParameterBranch = "branch";

        /// <summary>
        /// SSH passphrase
        /// </summary>
        public const string ParameterPassphrase = "passphrase";

        #endregion

        /// <summary>
        /// Logins to the source control system
        /// <exception cref="ApplicationException">Throws when there is a problem with the login operation or when the implementator is not available</exception>
        /// </summary>
        /// <param name="connectionString">connection string</param>
        /// <param name="localRepositoryPath">local repository path</param>
        /// <param name="connectToRemote">Boolean for is it remote</param>
        /// <param name="timeout">Timeout</param>
        /// <param name="browse">Booleon for is it browse</param>
        /// <param name="file">Boolean for file</param>
        /// <param name="ssh">Boolean for ssh</param>
        public void Login(string connectionString, string localRepositoryPath = null, bool connectToRemote = true, int timeout = 10, bool browse = false, bool file = false, bool ssh = false)
        {
            // The string is parsed before the derived Login runs, so a malformed connection string
            // fails here with InvalidArgumentException.
            Login(new ConnectionParameters(connectionString), localRepositoryPath, connectToRemote, timeout, browse, file, ssh);
        }

        /// <summary>
        /// Logins to the source control system
        /// <exception cref="ApplicationException">Throws when there is a problem with the login operation</exception>
        /// </summary>
        /// <param name="connectionParameters">connection params</param>
        /// <param name="localRepositoryPath">local repository path</param>
        /// <param name="connectToRemote">Boolean for is it remote</param>
        /// <param name="timeout">Timeout</param>
        /// <param name="browse">Booleon for is it browse</param>
        /// <param name="file">Boolean for file</param>
        /// <param name="ssh">Boolean for ssh</param>
        protected abstract void Login(ConnectionParameters connectionParameters, string localRepositoryPath, bool connectToRemote, int timeout = 10, bool browse = false, bool file = false, bool ssh = false);

        /// <summary>
        /// Creates the root object for the version control system
        /// </summary>
        /// <returns>The root object of the source control system</returns>
        protected abstract ISourceControlFolder CreateRoot();

        /// <summary>
        /// Representation of implementor version
        /// </summary>
        /// <returns>The version of the source control implementor</returns>
        public abstract string Version { get; }

        /// <summary>
        /// Gets the root folder of the current repository
        /// </summary>
        public ISourceControlFolder Root => m_root ?? (m_root = CreateRoot());

        /// <summary>
        /// Logs out from the source control system
        /// </summary>
        public abstract void Logout();

        /// <summary>
        /// Cached root built lazily by Root; Invalidate sets it back to null so the next access
        /// calls CreateRoot again.
        /// </summary>
        private ISourceControlFolder m_root;

        /// <summary>
        /// Gets the login name of the current repository
        /// </summary>
        /// <returns>The login name of the source control system</returns>
        public abstract string LoginName { get; }

        /// <summary>
        /// Creates the changeset object for the version control system
        /// </summary>
        /// <returns>The changeset object of the source control system</returns>
        protected abstract ISourceControlChangeSet CreateChangeset();

        /// <summary>
        /// Created on first read of ChangeSet; assigning null makes the next read create a fresh
        /// one through CreateChangeset.
        /// </summary>
        private ISourceControlChangeSet m_changeSet;

        /// <summary>
        /// Gets or sets the changeset of the current repository
        /// </summary>
        public ISourceControlChangeSet ChangeSet
        {
            // The lazy creation has no locking, so concurrent first reads may call CreateChangeset
            // more than once.
            get { return m_changeSet ?? (m_changeSet = CreateChangeset()); }
            set { m_changeSet = value; }
        }

        /// <summary>
        /// Gets or sets the local path of the current repository
        /// </summary>
        public abstract string LocalPath { get; set; }

        /// <summary>
        /// Does the source controll system support labels
        /// </summary>
        public abstract bool IsLabelsSupported { get; }

        /// <summary>
        /// Gets/sets whether the source control system is using policy checking
        /// </summary>
        public bool IsPolicyCheckingEnabled { get; set; }

        /// <summary>
        /// Gets the comment max length of the current repository
        /// </summary>
        public abstract int CommentMaxLength { get; }

        /// <summary>
        /// Remove mapping	
        /// </summary>
        /// <param name="localPath"></param>
        /// <returns></returns>
        public virtual bool RemoveMapping(string localPath)
        {
            // The base class has no mappings, so it always reports success; providers that keep
            // mappings override this.
            return true;
        }

        /// <summary>
        /// Invalidates the root of the current repository forcing a complete refresh of the repository when accessed.
        /// </summary>
        public virtual void Invalidate()
        {
            // Only the root is dropped; the change set, branch and merge objects stay cached until
            // they are set to null.
            m_root = null;
        }

        /// <summary>
        /// Sets client local path
        /// </summary>
        /// <param name="localRepositoryPath">Local reposotory path</param>
        /// <param name="connectionString">Connection string</param>
        /// <returns>Client local path</returns>
        public virtual bool SetClientLocalPath(string localRepositoryPath, string connectionString)
        {
            // The base class always reports success and ignores both arguments.
            return true;
        }

        /// <summary>
        /// Gets or sets the refresh mode that is used to refresh the source control tree
        /// </summary>
        public RefreshMode RefreshMode
        {
            get { return m_refreshMode; }
            set { m_refreshMode = value; }
        }
        private RefreshMode m_refreshMode;

        /// <summary>
        /// Gets or sets the active branch
        /// </summary>
        public abstract string Activebranch
        { get; set; }

        /// <summary>
        /// Creates the branch object for the version control system
        /// </summary>
        protected abstract ISourceControlBranch CreateBranch();

        /// <summary>
        /// Gets or sets the branch of the current repository
        /// </summary>
        public ISourceControlBranch Branch
        {
            // Created on first access; assigning null forces CreateBranch to run again on the next
            // read.
            get { return m_branch ?? (m_branch = CreateBranch()); }
            set { m_branch = value; }
        }

        private ISourceControlBranch m_branch;

        /// <summary>
        /// Creates the merge object
        /// </summary>
        protected abstract ISourceControlMerge CreateMerge();

        /// <summary>
        /// Gets or sets the merge of the current repository
        /// </summary>
        public ISourceControlMerge Merge
        {
            // Created on first access; assigning null forces CreateMerge to run again on the next
            // read.
            get { return m_merge ?? (m_merge = CreateMerge()); }
            set { m_merge = value; }
        }

        private ISourceControlMerge m_merge;

        /// <summary>
        /// Gets a list of branches for a repo
        /// </summary>
        public abstract List<string> BranchesList { get; }
    }
}
