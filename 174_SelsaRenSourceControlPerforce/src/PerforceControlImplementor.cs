/*
 * Connects to a Perforce server through LoginHandler and keeps the credentials, repository, server
 * connection and client workspace in fields. It passes itself to the root folder, changeset,
 * branch and merge objects it creates, so they all use that one connection. Login must run first:
 * it loads the parameters, connects, and then, for one product name, checks that the depot has a
 * Tables or Views folder. Logout blanks the fields and disconnects. The list of synced files is
 * loaded on first read and cached until InvalidateFilenames clears it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Permissions;
using SelsaRen.Common.Logging;
using SelsaRen.Common.SourceControl;
using SelsaRen.Common.SourceControl.Interfaces;
using SelsaRen.SourceControl.Perforce.Exceptions;
using SelsaRen.SourceControl.Perforce.Utils;
using Perforce.P4;
using Client = Perforce.P4.Client;
using File = Perforce.P4.File;

namespace SelsaRen.SourceControl.Perforce
{
#pragma warning disable CS1591, CS1572, CS1573
    /// <summary>
    /// This class implements SourceControlImplementor abstract class and represents an entry point to the SourceControl library
    /// </summary>
    public class PerforceControlImplementor: SourceControlImplementor
    {
        /// <summary>
        /// LoadConnectionData fills these fields and Logout blanks them; m_localPath starts as
        /// null, not empty, and is set separately by Login or the LocalPath setter.
        /// </summary>
        private string m_login = string.Empty, m_pswd = string.Empty, m_host = string.Empty, m_depot = string.Empty, m_workspace = string.Empty, m_localPath;
        private Client m_client;
        private P4Server m_server;
        private Repository m_repository;
        private const int COMMENT_MAX_LENGTH = 1024;
        /// <summary>
        /// Cache behind RegisteredFiles; null means it has not been loaded yet or was invalidated.
        /// </summary>
        private IList<FileSpec> m_registeredFilenames;

        internal PerforceControlImplementor(TempStorageManager manager)
        {
            TempStorageManager = manager;
        }

        public override void Logout()
        {
            try
            {
                Logger.Info("Logout method started for: {0}\\{1} for workspace: {2}  with username: {3}", m_host, m_depot, m_workspace, m_login);

                // The fields are cleared before the server logout, so the credentials are gone
                // even if Logout or Disconnect throws; that exception is logged and rethrown.
                m_login = string.Empty;
                m_pswd = string.Empty;
                m_host = string.Empty;
                m_depot = string.Empty;
                m_workspace = string.Empty;
                m_localPath = null;

                // The repository is null if Login never connected, so in that case only the fields
                // are cleared.
                if (m_repository != null)
                {
                    m_repository.Connection.Logout(null);
                    m_repository.Connection.Disconnect();
                    m_repository = null;
                }
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                throw;
            }
        }

        /// <summary>
        /// The next read of RegisteredFiles queries the client again instead of returning the
        /// cached list.
        /// </summary>
        internal void InvalidateFilenames()
        {
            m_registeredFilenames = null;
        }

        public override List<string> BranchesList
        {
            get { throw new NotImplementedException(); }
        }

        [EnvironmentPermission(SecurityAction.LinkDemand)]
        protected override void Login(ConnectionParameters connectionParameters, string localRepositoryPath, bool connectToRemote, int timeout = 10, bool browse = false, bool file = false, bool ssh = false)
        {
            try
            {
                Logger.Info("Login method started");
                // Throws AuthenticationException for an empty workspace; it is logged and rethrown
                // before any server contact.
                LoadConnectionData(connectionParameters);
                m_localPath = localRepositoryPath;
                Logger.Info("Login info : Host\\Depot: {0}\\{1} Username: {2}", m_host, m_depot, m_login);
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                throw;
            }

            try
            {
                // A connection failure is logged and rethrown, but the connection fields loaded
                // above stay set.
                var result = LoginHandler.LoginToServer(m_host, m_workspace, m_login, m_pswd, m_depot, m_localPath);
                m_repository = result.Repository;
                m_server = result.P4Server;
                m_client = result.Repository.Connection.Client;
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                throw;
            }
            try
            {
                if (!browse && !string.IsNullOrEmpty(m_depot) && ProductInfoInternal.ProductName == "SelsaRen Data Diff")
                {
                    var syncPathes = m_repository.GetDepotDirs(new Options(), new[] { "//" + m_depot + "/*" });
                    bool hasProjectFolder = false;
                    string snapshot = m_depot + "/Tables";
                    string customSnapshot = m_depot + "/Views";
                    foreach (var path in syncPathes)
                    {
                        if (path.Contains(snapshot) || path.Contains(customSnapshot))
                        {
                            hasProjectFolder = true;
                            break;
                        }
                    }
                    if (!hasProjectFolder)
                    {
                        throw new FileNotFoundException();
                    }
                }
            }
            catch (FileNotFoundException)
            {
                throw;
            }
            catch
            {
                Logger.Error("Could not check project structure");
            }
        }

        /// <summary>
        /// Builds a second, separately logged-in implementor that reuses this instance's login,
        /// password and host with another workspace, depot and local path. Its temp storage is
        /// rooted at localPath, and it uses the default timeout and flags.
        /// </summary>
        internal PerforceControlImplementor CreateInstance(string workspace, string localPath, string depot)
        {
            var parm =  new ConnectionParameters(string.Empty);

            parm.Add("login", m_login);
            parm.Add("password", m_pswd);
            parm.Add("url", m_host);
            parm.Add("repository", depot);
            parm.Add("workspace", workspace);
            var result = new PerforceControlImplementor(new TempStorageManager(localPath));
            result.Login(parm, localPath, true);
            return result;
        }

        protected override ISourceControlFolder CreateRoot()
        {
            try
            {
                Logger.Info("CreateRoot method started");

                return PerforceControlItem.CreateRootInstance(m_localPath, this) as ISourceControlFolder;
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                throw;
            }
        }

        protected override ISourceControlChangeSet CreateChangeset()
        {
            return new PerforceControlChangeSet(this);
        }

        /// <summary>
        /// localPath is ignored: the current client workspace is force-deleted. Any error,
        /// including calling this before Login when m_repository is null, is logged and reported as
        /// false rather than thrown.
        /// </summary>
        public override bool RemoveMapping(string localPath)
        {
            try
            {
                 m_repository.DeleteClient(m_client, new Options(ClientCmdFlags.Force));
                return true;
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                return false;
            }
        }


        private void LoadConnectionData(ConnectionParameters connectionParameters)
        {
            m_login = connectionParameters.GetValue("login");
            m_pswd = connectionParameters.GetValue("password");
            m_host = connectionParameters.GetValue("url");
            m_depot = connectionParameters.GetValue("repository");
            m_workspace = connectionParameters.GetValue("workspace");
            
            // Leading slashes are stripped, so "//proj" becomes "proj", because Login adds "//"
            // itself when it builds depot paths.
            m_depot = m_depot.TrimStart('/');
            if (string.IsNullOrEmpty(m_workspace))
            {
                throw new AuthenticationException(Properties.Resources.AUTH_EMPTY_WORKSPACE_ERROR);
            }
        }

        private IList<FileSpec> GetRegisteredFiles()
        {
            // Before Login m_client is null, so an empty list is returned rather than null.
            var result = m_client?.GetSyncedFiles(new List<FileSpec>(), null);
            return result ?? new List<FileSpec>();
        }

        protected override ISourceControlBranch CreateBranch()
        {
            return new PerforceControlBranch(this);
        }

        protected override ISourceControlMerge CreateMerge()
        {
            return new PerforceControlMerge(this);
        }

        public override string Version
        {
            get
            {
               throw new NotImplementedException();
            }
        }

        public override string LoginName
        {
            get { return m_login; }
        }

        public override string LocalPath
        {
            // Reads the path from the root folder, not from m_localPath, and gives an empty string
            // when there is no root.
            get { return Root == null ? string.Empty : Root.LocalPath; }
            set {
                // Root must already exist; the new path is stored and then pushed to the root
                // folder.
                m_localPath = value;
                Root.SetLocalPath(m_localPath, true);
            }
        }

        public override bool IsLabelsSupported
        {
            get { return true; }
        }

        public override int CommentMaxLength
        {
            get { return COMMENT_MAX_LENGTH; }
        }

        public override string Activebranch { get; set; }

        internal TempStorageManager TempStorageManager { get; private set; }
        internal string WorkspaceName { get { return m_workspace; } }
        internal string DepotName { get { return m_depot; } }
        public Repository ServerRepository { get { return m_repository; } }
        public Client Workspace { get { return m_client; } }
        public IList<FileSpec> RegisteredFiles
        {
            // Loads the synced files on first access and stores them for later reads.
            get { return m_registeredFilenames ?? (m_registeredFilenames = GetRegisteredFiles()); }
        }
        public P4Server P4Server => m_server;
        internal string Host => m_host;
        internal string Password => m_pswd;
    }
#pragma warning restore CS1591, CS1572, CS1573
}
