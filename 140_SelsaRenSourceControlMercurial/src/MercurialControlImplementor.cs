/*
 * Implements the Mercurial backend of a source-control plugin system: the descriptor creates an
 * implementor, and Login loads connection data, sets the local path, checks the installed client
 * version, then verifies the local repository or clones it. Every repository object comes from
 * CreateRepository, which also tries to update the working copy to the active branch. Every
 * command should go through ExecuteCommand, which for ssh: URLs first runs pageant with the key
 * path. HTTP credentials reach Mercurial as per-command auth configuration from
 * AuthenticateCommand. The connection fields, the active branch and the cached file list are
 * shared by all these methods.
 */
namespace SelsaRen.SourceControl.Mercurial
{
	using SelsaRen.Common.Logging;
    using SelsaRen.Common.SourceControl;
    using SelsaRen.Common.SourceControl.Interfaces;
    using SelsaRen.Common.SourceControl.Helpers;
    using SelsaRen.Common.SourceControl.Helpers.Types;
    using SelsaRen.SourceControl.Mercurial.Exceptions;
using SelsaRen.SourceControl.Mercurial.Properties;
    using SelsaRen.SourceControl.Mercurial.Utils;
    using SelsaRen.SourceControl.Mercurial.Utils.Extensions;

    using System;
    using System.IO;
    using System.Diagnostics;
    using System.Linq;
    using System.Text;
    using System.Threading;
    using System.Text.RegularExpressions;
    using System.Collections.Generic;
    using System.Security.Permissions;
    using global::Mercurial;
    using Entities;

    /// <summary>
    /// This class handles all Mercurial operations.
    /// </summary>
    public class MercurialControlImplementor : SourceControlImplementor
    {
        #region Private

        #region FIELDS
        /// <summary>
        /// Keys of Mercurial's [auth] section; "current_repository" is the group name that ties the
        /// prefix, username and password entries together.
        /// </summary>
        private const string AUTH_CONFIG_SECTION = "auth";
        private const string AUTH_CONFIG_HOST = "current_repository.prefix";
        private const string AUTH_CONFIG_USERNAME = "current_repository.username";
        private const string AUTH_CONFIG_PASSWORD = "current_repository.password";

        /// <summary>
        /// Compared case-sensitively by IsSSH, so a URL starting with "SSH:" takes the HTTP path.
        /// </summary>
        private const string SSH_CONNECTION_PROTOCOL = "ssh:";

        /// <summary>
        /// Parsed with System.Version in CheckMercurialVersion; for example a client reporting
        /// 2.7.2 is rejected.
        /// </summary>
        private const string MIN_SUPPORTED_MERCURIAL_VERSION = "2.8.0";
        private const int COMMENT_MAX_LENGTH = 1024; //Mercurial max commit comment length
        private const string BRANCH_DEFAULT = "default";
        /// <summary>
        /// Name looked up in the repository's paths by CompareRemoteWithUrl.
        /// </summary>
        private const string DEFAULT_REMOTE_PATH = "default";

        /// <summary>
        /// The login, password and URL are cleared by Logout; the private key path is not.
        /// </summary>
        private string m_login = string.Empty;
        private string m_pswd = string.Empty;
        private string m_url = string.Empty;
        private string m_privateKey = string.Empty;
        /// <summary>
        /// Written by the LocalPath setter, but the LocalPath getter reads Root instead of this
        /// field.
        /// </summary>
        private string m_localPath;
        /// <summary>
        /// Cache for RegisteredFileNames; null means it is rebuilt from hg status on the next read.
        /// </summary>
        private List<string> m_registeredFilenames;
        /// <summary>
        /// Branch passed to hg update each time CreateRepository runs.
        /// </summary>
        private string m_activebranch = BRANCH_DEFAULT;
        #endregion //FIELDS

        #endregion //Private
        #region CONSTRUCTORS
        /// <summary>
        /// This constructor will be called from the plugin system
        /// </summary>
        internal MercurialControlImplementor(TempStorageManager manager)
        {
            // Set before Login so that the instance already has its storage manager when other
            // code uses it.
            TempStorageManager = manager;
        }
        #endregion //CONSTRUCTORS

        #region METHODS
        #region Internal
        /// <summary>
        /// Returns the same command object it was given, after HttpAuthentication has added config
        /// to it or SshAuthentication has left it unchanged, so callers may cast the result back to
        /// its concrete type.
        /// </summary>
        internal IMercurialCommand AuthenticateCommand(IMercurialCommand command)
        {
            if (IsSSH())
            {
                return SshAuthentication(command);
            }

            return HttpAuthentication(command);
        }

        /// <summary>
        /// Log in.
        /// </summary>
        /// <param name="connectionParameters">Connection parameters.</param>
        /// <param name="localRepositoryPath">The local path of the repository on the computer.</param>
        /// <param name="connectToRemote">Set it to false, if you don't want to connect to the sourcecontrol, but simply want to set the Local and repository path.</param>
        /// <param name="timeout">The Mercurial server can be slow one time. To deal with this issue, a timeout is used. The default value is 10 seconds, but can be altered to any value in seconds.</param>
        /// <exception cref="System.Exception">Throws an exception if the login fails, or if the parameters are invalid.</exception>
        [EnvironmentPermission(SecurityAction.LinkDemand)]
        protected override void Login(ConnectionParameters connectionParameters, string localRepositoryPath, bool connectToRemote, int timeout = 10, bool browse = false, bool file = false, bool ssh = false)
        {
            // LoadConnectionData must run before anything else here, because the URL, login and
            // key path it fills are used by every later command.
            Logger.Info("Login method started");
            LoadConnectionData(connectionParameters);
            LocalPath = localRepositoryPath;

            Logger.Info("Login info: Username: {0}, Url: {1}, Local path: {2}", m_login, m_url, m_localPath);

            // The folder is created up front so that a Repository can be opened on it even before
            // a clone.
            if (!Directory.Exists(m_localPath))
            {
                Directory.CreateDirectory(m_localPath);
            }

            // Version is read through CreateRepository and hg version, so this needs LocalPath to
            // be set first.
            CheckMercurialVersion();

            var repository = CreateRepository();

            //Get latest repository
            try
            {
                // Verify throws when no repository exists at LocalPath; the outer catch recognises
                // that message and clones instead.
                repository.Verify();
                if (connectToRemote)
                {
                    try
                    {
                        // hg identify on the quoted URL checks that the remote is reachable with
                        // the current credentials.
                        var identifyCommand = AuthenticateCommand(new IdentifyCommand().WithAdditionalArgument($"\"{m_url}\""));
                        ExecuteCommand(repository, identifyCommand);
                    }
                    catch (Exception ex)
                    {
                        // The AuthenticationExceptions thrown here are still inside the outer try,
                        // so they reach the outer catch and are classified again by message there.
                        if (ex.Message.Contains(Constants.AUTHORIZATION_FAILED_EXMESSAGE))
                        {
                            throw new AuthenticationException(Resources.AUTH_ACCESS_DENIED);
                        }
                        else
                        {
                            Logger.Exception(ex);
                            throw new AuthenticationException(Resources.AUTH_CONNECTION_FAILED, ex.Message);
                        }
                    }

                    // Only runs when identify succeeded; rejects an existing clone whose default
                    // remote is not this URL.
                    CompareRemoteWithUrl(repository);
                }
            }
            catch (Exception ex)
            {
                try
                {
                    // Only a repository-not-found message leads to a clone; any other error is
                    // wrapped and passed to the second catch.
                    if (ex.Message.Contains(Constants.REPOSITORY_NOT_FOUND_EXMESSAGE))
                    {
                        Logger.Info(Resources.LOGGER_LOCAL_REPO_NOT_FOUND_INFO);
                        // Throws if LocalPath already holds top-level files, so a clone never
                        // lands on top of unrelated files.
                        VerifyWorkspaceBeforeClone();
                        var cloneCommand = AuthenticateCommand(new CloneCommand().WithTimeout(timeout).WithSource(m_url));
                        ExecuteCommand(repository, cloneCommand);
                    }
                    else
                    {
                        Logger.Exception(ex);
                        throw new AuthenticationException(Resources.AUTH_OPEN_REPOSITORY_ERROR, ex.Message);
                    }
                }
                catch (Exception exception)
                {
                    // When the clone reports a non-empty target, the folder is cleaned and the
                    // clone is retried once; a failure of that retry escapes this catch unhandled.
                    if (exception.Message.Contains(Constants.REPOSITORY_NOT_EMTPY_EXMESSAGE))
                    {
                        IOHelper.CleanDirectory(localRepositoryPath, true);

                        var cloneCommand = AuthenticateCommand(new CloneCommand().WithTimeout(timeout).WithSource(m_url));
                        ExecuteCommand(repository, cloneCommand);
                    }
                    else if (exception.Message.Contains(Constants.AUTHORIZATION_FAILED_EXMESSAGE))
                    {
                        throw new AuthenticationException(Resources.AUTH_ACCESS_DENIED);
                    }
                    else if (exception.Message.Contains(Constants.WRONG_URL))
                    {
                        throw new AuthenticationException(Resources.INCORRECT_REPO_PATH);
                    }
                    else
                    {
                        Logger.Exception(exception);
                        // Rethrows as a plain Exception carrying only the message, so the original
                        // type and stack trace are lost to callers.
                        throw new Exception(exception.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Only the login, password and URL are cleared; the key path, active branch and local path
        /// keep their values.
        /// </summary>
        public override void Logout()
        {
            m_login = string.Empty;
            m_pswd = string.Empty;
            m_url = string.Empty;
        }

        /// <summary>
        /// Builds a second implementor for another local folder that reuses this instance's
        /// credentials and key, then logs it in with connectToRemote set to true and the default
        /// timeout.
        /// </summary>
        internal MercurialControlImplementor CreateInstance(string localpath, string branch = BRANCH_DEFAULT)
        {
            // The repository entry is empty because m_url already holds the repository segment
            // that LoadConnectionData combined into it.
            var connectionParameters = new ConnectionParameters(string.Empty)
            {
                { "login", m_login },
                { "password", m_pswd },
                { "url", m_url },
                { "repository", "" },
                { "keypairpath", m_privateKey},
                { "branch", branch}
            };

            var instance = new MercurialControlImplementor(new TempStorageManager(localpath));
            instance.Login(connectionParameters, localpath, true);
            return instance;
        }

        /// <summary>
        /// Returns one DiffEntity per file that differs between the first head and the first
        /// incoming changeset, or an empty list when either is missing or the heads cannot be read.
        /// </summary>
        public List<DiffEntity> CheckRemoteChanges()
        {
            List<DiffEntity> result = new List<DiffEntity>();
            var repository = CreateRepository();
            List<Changeset> incoming;
            Changeset newestIncomming;
            Changeset newestHead;
            try
            {
                // The cast is valid because AuthenticateCommand returns the same IncomingCommand
                // it was given.
                incoming = repository.Incoming((IncomingCommand)AuthenticateCommand(new IncomingCommand())).ToList();
                newestIncomming = incoming.FirstOrDefault();
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                throw new OperationException(Resources.CHECK_REMOTE_CHANGES_INCOMMING_ERROR, ex);
            }

            try
            {
                // A failure to list heads is not reported to the caller; the method just returns
                // the empty list.
                newestHead = repository.Heads().FirstOrDefault();
            }
            catch (Exception)
            {
                return result;
            }

            if (newestIncomming == null || newestHead == null)
            {
                return result;
            }

            try
            {
                // The pull brings the incoming changesets into the local store so that status and
                // diff can compare the two hashes.
                ExecuteCommand(repository, AuthenticateCommand(new PullCommand().WithTimeout(300)));
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                throw new OperationException(Resources.CHECK_REMOTE_CHANGES_PULL_ERROR, ex);
            }

            // Status between the two revisions yields the changed files, and each one gets its own
            // diff in git format.
            var command = new StatusCommand().WithCustomRevisions(newestHead.Hash, newestIncomming.Hash);
            foreach (var incomingChangedFile in repository.Status(command))
            {
                var diffCommand = new DiffCommand().WithUseGitDiffFormat(true);
                var diff = repository.Diff(diffCommand.WithCustomRevisions(newestHead.Hash, newestIncomming.Hash, incomingChangedFile.Path));
                result.Add(new DiffEntity(incomingChangedFile, diff));
            }

            // incoming is non-empty here, because a null first element returned earlier; the strip
            // runs on the hash of its last changeset.
            ExecuteCommand(repository, new MercurialStripCommand(incoming.Last().Hash, true));

            return result;
        }

        /// <summary>
        /// Create the root item of the file tree.
        /// </summary>
        /// <returns>Root item</returns>
        protected override ISourceControlFolder CreateRoot()
        {
            // Exceptions are logged and rethrown unchanged.
            try
            {
                Logger.Info("CreateRoot method started");
                return MercurialControlItem.CreateRootInstance(m_localPath, this) as ISourceControlFolder;
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                throw;
            }
        }

        /// <summary>
        /// Generates new Mercurial source control change set.
        /// </summary>
        protected override ISourceControlChangeSet CreateChangeset() => new MercurialControlChangeSet(this);

        /// <summary>
        /// Each call opens a new Repository and runs hg update, so every member built on it has
        /// that cost.
        /// </summary>
        internal Repository CreateRepository()
        {
            Repository repository;
            try
            {
                repository = new Repository(LocalPath);
            }
            catch (InvalidOperationException)
            {
                // A second InvalidOperationException is not caught and propagates to the caller.
                repository = new Repository(LocalPath);
            }

            // Branch switching errors are swallowed inside TryChangeBranch, so the caller still
            // gets a repository.
            TryChangeBranch(repository);
            return repository;
        }

        #region Helpers
        /// <summary>
        /// Forces the next RegisteredFileNames read to query hg status again.
        /// </summary>
        internal void InvalidateFilenames()
        {
            m_registeredFilenames = null;
        }
        #endregion //Helpers
        #endregion //Internal

        #region Private
        private void LoadConnectionData(ConnectionParameters connectionParameters)
        {
            m_login = connectionParameters.GetValue("login");
            m_pswd = connectionParameters.GetValue("password");
            // An empty url makes the Substring call below throw, since its start index would be
            // -1.
            m_url = PathHelper.Normalize(connectionParameters.GetValue("url"), PathNormalizeType.RemoteDelimiter | PathNormalizeType.AllTrim);
            try
            {
                // A missing branch entry makes GetValue throw, which falls back to the default
                // branch.
                m_activebranch = connectionParameters.GetValue("branch");
            }
            catch (Exception)
            {
                m_activebranch = BRANCH_DEFAULT;
            }


            if (m_url.Substring(m_url.Length - 1, 1).Equals("/"))
            {
                m_url = m_url.Remove(m_url.Length - 1);
            }

            m_url = PathHelper.Combine(m_url, connectionParameters.GetValue("repository"), PathNormalizeType.RemoteDelimiter | PathNormalizeType.AllTrim);
            m_privateKey = connectionParameters.GetValue("keypairpath");

            try
            {
                Path.GetFullPath(m_url);
                m_url = m_url.Insert(0, "file:///");
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Only top-level files count, so an existing folder that holds nothing but subfolders
        /// passes.
        /// </summary>
        private void VerifyWorkspaceBeforeClone()
        {
            if (!Directory.Exists(LocalPath))
            {
                Directory.CreateDirectory(LocalPath);
            }
            else if (Directory.GetFiles(LocalPath).Any())
            {
                throw new AuthenticationException(Resources.AUTH_CLONE_IN_NOT_EMPTY_FOLDER_ERROR, LocalPath);
            }
        }

        /// <summary>
        /// The "*" prefix makes the username and password apply to any remote URL used by this
        /// command.
        /// </summary>
        private IMercurialCommand HttpAuthentication(IMercurialCommand command)
        {
            command.WithCustomConfiguration(AUTH_CONFIG_SECTION, AUTH_CONFIG_HOST, "*");
            command.WithCustomConfiguration(AUTH_CONFIG_SECTION, AUTH_CONFIG_USERNAME, m_login);
            command.WithCustomConfiguration(AUTH_CONFIG_SECTION, AUTH_CONFIG_PASSWORD, m_pswd);

            return command;
        }

        /// <summary>
        /// Leaves the command unchanged; for SSH the key is given to pageant in ExecuteCommand
        /// instead.
        /// </summary>
        private IMercurialCommand SshAuthentication(IMercurialCommand command)
        {
            return command;
        }

        private void CompareRemoteWithUrl(Repository repository)
        {
            // The login fails when there is no "default" path, when it is empty, or when
            // PathValidator.ValidateRemote rejects it against m_url; the message then shows the
            // path found, or an empty string.
            var remoteDefault = repository.Paths().FirstOrDefault(p => p.Name.Equals(DEFAULT_REMOTE_PATH));
            if (remoteDefault == null || String.IsNullOrEmpty(remoteDefault.Path) || !PathValidator.ValidateRemote(remoteDefault.Path, m_url))
            {
                throw new AuthenticationException(Resources.AUTH_FAILED_REFER_TO_ANOTHER_REMOTE, LocalPath, m_url, remoteDefault == null ? String.Empty : remoteDefault.Path );
            }
        }

        /// <summary>
        /// Runs hg version and takes the first match of the regex, which accepts single digits
        /// only: "version 2.8.2" gives "2.8.2", while "3.10" gives "3.1".
        /// </summary>
        private string GetMercurialVersion()
        {
            var repository = CreateRepository();
            var version = new CustomCommand(@"version");
            ExecuteCommand(repository, version);
            var regex = new Regex(@"(\d\.\d)(\.\d)?");
            var matches = regex.Match(version.RawStandardOutput);
            var versionStr = matches.Value;
            if (string.IsNullOrEmpty(versionStr))
            {
                // If this fallback text cannot be parsed, new Version in CheckMercurialVersion
                // throws.
                versionStr = Resources.UNKNOWN_MERCURIAL_VERSION;
            }

            return versionStr;
        }

        private void CheckMercurialVersion()
        {
            var minVersion = new Version(MIN_SUPPORTED_MERCURIAL_VERSION);
            var currentVersion = new Version(Version);
            // The client version is stored before the comparison, so it is recorded even when the
            // check then throws.
            Client.CurrentVersion = currentVersion;

            if (minVersion > currentVersion)
            {
                throw new VersionException(Resources.OLD_MERCURIAL_VERSION_ERROR, currentVersion.ToString(), minVersion.ToString());
            }
        }

        /// <summary>
        /// Runs an executable with redirected streams and gathers stdout and stderr line by line;
        /// returns false on timeout, on an exception, or on a positive exit code together with
        /// stderr text.
        /// </summary>
        private static bool ExecuteProcess(Object exePath, Object workDir, Object args, out Object outputStr, out Object errorsStr, int exitTimeout = 60000)
        {
            Process process = null;
            DataReceivedEventHandler outputHandler = null;
            DataReceivedEventHandler errorHandler = null;
            try
            {
                process = Process.Start(new ProcessStartInfo
                {
                    UseShellExecute = false,
                    CreateNoWindow = true,
                    WorkingDirectory = workDir as String,
                    FileName = exePath as String,
                    WindowStyle = ProcessWindowStyle.Hidden,
                    RedirectStandardError = true,
                    RedirectStandardOutput = true,
                    RedirectStandardInput = true,
                    Arguments = args as String,
                });

                StringBuilder output = new StringBuilder();
                StringBuilder error = new StringBuilder();
                using (AutoResetEvent outputWaitHandle = new AutoResetEvent(false))
                {
                    using (AutoResetEvent errorWaitHandle = new AutoResetEvent(false))
                    {

                        // A null Data marks the end of the stream and signals the wait handle; any
                        // other line is appended.
                        outputHandler = (sender, e) =>
                        {
                            if (e.Data == null)
                            {
                                outputWaitHandle.Set();
                            }
                            else
                            {
                                output.AppendLine(e.Data);
                            }
                        };

                        // The handlers can be attached after the start because nothing is read
                        // until BeginOutputReadLine and BeginErrorReadLine.
                        process.OutputDataReceived += outputHandler;

                        errorHandler = (sender, e) =>
                        {
                            if (e.Data == null)
                            {
                                errorWaitHandle.Set();
                            }
                            else
                            {
                                error.AppendLine(e.Data);
                            }
                        };

                        process.ErrorDataReceived += errorHandler;

                        process.Start();

                        process.BeginOutputReadLine();
                        process.BeginErrorReadLine();

                        // Each of the three waits may use the full exitTimeout, so the worst case
                        // is three times that value.
                        if (process.WaitForExit(exitTimeout) &&
                            outputWaitHandle.WaitOne(exitTimeout) &&
                            errorWaitHandle.WaitOne(exitTimeout))
                        {
                            errorsStr = error.ToString();
                            outputStr = output.ToString();

                            // A positive exit code with empty stderr still returns true, and
                            // negative exit codes are never treated as failure.
                            if (process.ExitCode > 0)
                            {
                                if (!string.IsNullOrEmpty(errorsStr as String))
                                {
                                    Logger.Info(string.Format(Resources.EXECUTE_PROCESS_FAILED_WITH_EXIT_CODE_AND_ERROR, exePath, args, process.ExitCode, error));
                                    process.Close();

                                    return false;
                                }

                            }

                            // Stderr output with a successful exit is only logged as a warning.
                            if (!string.IsNullOrEmpty(errorsStr as String))
                            {
                                Logger.Warning(string.Format(Resources.EXECUTE_PROCESS_FAILED_WITH_ERROR, exePath, args, error));
                            }
                        }
                        else
                        {
                            errorsStr = error.ToString();
                            outputStr = output.ToString();
                            Logger.Error(Resources.EXECUTE_PROCESS_TIMED_OUT_FOR_EXE_WITH_ARGS, exePath, args);
                            process.Close();
                            return false;
                        }

                        process.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                // The out parameters must be assigned on every path, so they are set to empty
                // strings here.
                errorsStr = "";
                outputStr = "";
                Logger.Info(Resources.EXECUTE_PROCESS_FAILED_WITH_EXCEPTION, ex.Message);

                return false;
            }
            finally
            {
                // The handlers are detached in finally so that they run on every exit path.
                if (process != null)
                {
                    if (outputHandler != null)
                    {
                        process.OutputDataReceived -= outputHandler;
                    }
                    if (errorHandler != null)
                    {
                        process.ErrorDataReceived -= errorHandler;
                    }

                }
            }

            return true;
        }
        #endregion //Private
        #endregion //METHODS

        #region PROPERTIES
        /// <summary>
        /// Each read starts hg through CreateRepository, so the value is never cached.
        /// </summary>
        public override string Version
        {
            get { return GetMercurialVersion(); }
        }

        public override string LoginName
        {
            get { return m_login; }
        }

        public override string LocalPath
        {
            get
            {
                // Returns an empty string when Root is null.
                if (Root == null)
                {
                    return string.Empty;
                }

                return Root.LocalPath;
            }
            set
            {
                m_localPath = value;
                // Root gets the new path as well, so the getter then reflects it.
                Root.SetLocalPath(m_localPath, true);
            }
        }
        public override bool IsLabelsSupported
        {
            get { return true; }
        }

        #region Internal
        internal string RemoteUrl
        {
            get
            {
                return m_url;
            }
        }

        internal TempStorageManager TempStorageManager { get; private set; }

        /// <summary>
        /// Lists tracked files whose state is Clean or Normal from hg status --all; the list is
        /// kept until InvalidateFilenames is called.
        /// </summary>
        internal List<string> RegisteredFileNames
        {
            get
            {
                if (m_registeredFilenames == null)
                {
                    var repository = CreateRepository();
                    m_registeredFilenames = repository.Status(new StatusCommand().WithAdditionalArgument("--all"))
                        .Where(f => f.State == FileState.Clean || f.State == FileState.Normal)
                        .Select(f => f.Path).ToList();
                }
                return m_registeredFilenames;
            }
        }

        public override int CommentMaxLength
        {
            get
            {
                return COMMENT_MAX_LENGTH;
            }
        }


        public override List<string> BranchesList
        {
            get
            {
                try
                {
                    List<string> lstBranches = CreateRepository().Branches().Select((b => b.Name)).ToList();
                    // A repository that reports no branches still offers "default".
                    if (!lstBranches.Any())
                    {
                        lstBranches.Add(BRANCH_DEFAULT);
                    }

                    return lstBranches;
                }
                catch (Exception ex)
                {
                    // After an error is logged, the same single-entry list with the default branch
                    // is returned.
                    Logger.Error("Error while retrieving branch information: {0}", ex.Message);
                }

                return new List<string> { BRANCH_DEFAULT };
            }
        }
        #endregion //Internal
        #endregion //PROPERTIES

        protected override ISourceControlMerge CreateMerge() => new MercurialControlMerge(this);
        protected override ISourceControlBranch CreateBranch() => new MercurialControlBranch(this);

        /// <summary>
        /// Setting this only changes the field; the working copy switches at the next
        /// CreateRepository call.
        /// </summary>
        public override string Activebranch
        {
            get
            {
                return m_activebranch;
            }
            set
            {
                m_activebranch = value;
            }
        }

        /// <summary>
        /// Runs hg update to the active branch; any failure is ignored, leaving the working copy on
        /// its current revision.
        /// </summary>
        private void TryChangeBranch(Repository repository)
        {
            try
            {
                var updateCommand = new UpdateCommand();
                updateCommand.WithAdditionalArgument(Activebranch);
                ExecuteCommand(repository, updateCommand);
            }
            catch (Exception)
            {
            }
        }

        #region Safety and security support
        /// <summary>
        /// Decides whether commands get the key through pageant or the HTTP auth config.
        /// </summary>
        private bool IsSSH()
        {
            return m_url.StartsWith(SSH_CONNECTION_PROTOCOL);
        }

        ///<summary>
        ///Adds the private key at the given path to pageant.
        ///</summary>
        ///<param name="keyPath">Key path</param>
        ///<exception cref="System.IO.FileNotFoundException">Thrown when pageant.exe can not be found.</exception>
        ///<exception cref="System.Exception">Thrown when adding the key to pageant fails.</exception>
        private void InstallKey(string keyPath)
        {
            // pageant.exe is looked for in the folder of the Mercurial client executable.
            string directory = Path.GetDirectoryName(Client.ClientPath);
            string pageantExecutable = @"pageant.exe";
            string pageantExecutablePath = Path.Combine(directory, pageantExecutable);
            if (!File.Exists(pageantExecutablePath))
            {
                throw new System.IO.FileNotFoundException(string.Format(Resources.PAGEANT_NOT_FOUND, pageantExecutable));
            }

            Object output;
            Object errors;
            // Quotes are stripped from the key path and the whole path is wrapped in one pair of
            // quotes; a null path becomes an empty quoted argument.
            if (!ExecuteProcess(pageantExecutablePath, directory, " \"" + (keyPath ?? string.Empty).Replace("\"", string.Empty) + "\"", out output, out errors, 60000))
            {
                throw new Exception(string.Format(Resources.FAILED_TO_ADD_KEYS_TO_PAGEANT, pageantExecutable));
            }
        }
        /// <summary>
        /// Executes a command. For SSH connections the private key is
        /// added to pageant first.
        /// </summary>
        /// <param name="repository"> The repository to run the command in</param>
        /// <param name="command"> The command to be executed</param>
        private void ExecuteCommand(Repository repository, IMercurialCommand command)
        {
            // For SSH this starts pageant before every command, including the hg update that each
            // CreateRepository call runs.
            if (IsSSH())
            {
                InstallKey(m_privateKey);
            }

            repository.Execute(command);
        }

        #endregion
    }

    #region Custom implementor descriptor
    ///<summary>
    /// Represents a plugin descriptor
    ///</summary>
    public class MercurialControlImplementorDescriptor : SourceControlImplementorDescriptor
    {
        ///<summary>
        /// This method creates an implementor instance.
        ///</summary>
        ///<returns>The implementor instance.</returns>
        public override ISourceControlImplementor ImplementorInstance()
        {
            // The instance has no connection data until Login is called on it.
            return new MercurialControlImplementor(new TempStorageManager());
        }
        ///<summary>
        /// The type of the source control.
        ///</summary>
        public override SelsaRen.Common.SourceControl.Interfaces.Types.SCNativeType SourceControlType
        {
            get
            {
                return Common.SourceControl.Interfaces.Types.SCNativeType.Mercurial;
            }
        }
        ///<summary>
        /// The unique name of the control.
        ///</summary>
        public override String UniqueName
        {
            get
            {
                return UNIQUE_NAME;
            }
        }

        /// <summary>
        /// Name that the plugin system uses to tell this implementor apart.
        /// </summary>
        private const String UNIQUE_NAME = "Mercurial";
    }
    #endregion Custom implementor descriptor
}
