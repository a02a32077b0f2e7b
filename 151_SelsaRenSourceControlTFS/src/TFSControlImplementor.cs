/*
 * Connects the shared source-control layer to a Team Foundation Server or visualstudio.com
 * collection and keeps the session state that the folder, changeset, branch and merge helpers read
 * back through the internal properties. Login reads the connection parameters, splits the login
 * into user and domain, and authenticates. It then checks that the URL resolves to a single
 * collection, optionally checks the project's folder layout, and finds or creates the workspace. A
 * failed authentication or an unavailable service falls back to a second sign-in through the
 * configuration server; any other failure is wrapped in an AuthenticationException. Logout clears
 * the credentials and service references, and Dispose releases the collection.
 */
using SelsaRen.Common.Logging;
using SelsaRen.Common.SourceControl;
using SelsaRen.Common.SourceControl.Exceptions;
using SelsaRen.Common.SourceControl.Helpers;
using SelsaRen.Common.SourceControl.Helpers.Types;
using SelsaRen.Common.SourceControl.Interfaces;
using SelsaRen.SourceControl.TFS.Internals;
using Microsoft.TeamFoundation;
using Microsoft.TeamFoundation.Client;
using Microsoft.TeamFoundation.Common;
using Microsoft.TeamFoundation.Framework.Common;
using Microsoft.TeamFoundation.Framework.Client;
using Microsoft.TeamFoundation.VersionControl.Client;
using Microsoft.TeamFoundation.VersionControl.Common;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Reflection;
using SelsaRen.SourceControl.TFS.Properties;
using System.IO;

namespace SelsaRen.SourceControl.TFS
{
    /// <summary>
    /// TFS control implementor.
    /// </summary>
    public class TFSControlImplementor : SourceControlImplementor, IDisposable
    {
        private const int COMMENT_MAX_LENGTH = 1024;

        /// <summary>
        /// The authenticated collection: set by SetLogin, or by GetProject during the fallback
        /// sign-in, and disposed in Dispose.
        /// </summary>
        private TfsTeamProjectCollection m_server;
        private Workspace m_workspace;
        private VersionControlServer m_versionControl;
        private readonly LocalPathHelper m_localPathHelper;
        private SourceControlResponse m_response;
        private string m_responseMessageFormat;
        private TfsVersion m_tfsServerVersion;
        private string m_projectPath;
        private ConnectionParameters m_connectionString;
        private bool m_isVso;

        private string m_login = string.Empty;
        private string m_domain = string.Empty;
        private string m_password = string.Empty;
        private string m_collection = string.Empty;
        private string m_rootUrl = string.Empty;
        private string m_collectionUrl = string.Empty;
        /// <summary>
        /// Server path that CreateRoot opens: "$/" after Login, or the branch path on instances
        /// made by CreateInstance.
        /// </summary>
        private string m_workspaceUrl = string.Empty;
 
        /// <summary>
        /// Initializes instance of <see cref="TFSControlImplementor"/>.
        /// </summary>
        internal TFSControlImplementor()
        {
            // The helper receives this instance, so it is created before any connection exists.
            m_localPathHelper = new LocalPathHelper(this);
            AssemblyResolver.SetupAssemblyResolver();
        }

        /// <summary>
        /// Lists the collections under the root server URL, not under the collection URL, using the
        /// stored domain and credentials.
        /// </summary>
        public override List<string> BranchesList => GetCollections(m_domain, m_rootUrl, m_login, m_password).ToList();

        protected override void Login(ConnectionParameters connectionParameters, string localRepositoryFolder, bool connectToRemote, int timeout = 10, bool browse = false, bool file = false, bool ssh = false)
        {
            var message = "Version '" + Version + "', ConnectionParameters '" + connectionParameters.ConnectionString + "'";
            Logger.Trace(Resources.METHODIN, "void Login(ConnectionParameters connectionParameters) [TFSControlImplementor]");

            try
            {
                // Each Login overwrites the connection fields, so an instance can be signed in
                // again with other parameters.
                m_rootUrl =
                    PathHelper.Normalize(connectionParameters.GetValue("url"),
                                  PathNormalizeType.LocalDelimiter);
                m_login =
                    PathHelper.Normalize(connectionParameters.GetValue("login"),
                                         PathNormalizeType.LocalDelimiter);
                m_password =
                    PathHelper.Normalize(connectionParameters.GetValue("password"),
                                         PathNormalizeType.LocalDelimiter);
                m_collection = connectionParameters.GetValue("branch");
                // The collection URL is the root URL and the branch joined by a slash: root "U"
                // and branch "B" give "U/B".
                m_collectionUrl = m_rootUrl + "/" + m_collection;
                m_projectPath = connectionParameters.GetValue("project");

                m_connectionString = connectionParameters;

                var workspaceName = Environment.MachineName + "@SelsaRen";

                Logger.Trace(string.Format(Resources.LOGGERURL, m_collectionUrl));
                Logger.Trace(string.Format(Resources.LOGGERLOGIN, m_login));

                try
                {
                    // SetLogin must run first: it sets m_isVso, which CheckCollections reads, and
                    // it creates m_versionControl, which later steps use.
                    SetLogin();
                    CheckCollections();
                    Logger.Trace(string.Format(Resources.LOGGERLOGIN, m_login));
                }
                //if credentials are invalid, login again
                catch (TeamFoundationServerUnauthorizedException)
                {
                    // Unauthorized and service-unavailable errors both retry through the
                    // configuration server instead of failing at once.
                    OpenVsoLoginDialog();
                }
                catch (TeamFoundationServiceUnavailableException)
                {
                    OpenVsoLoginDialog();
                }
                catch (WebException e)
                {
                    throw new AuthenticationException(string.Format(CultureInfo.InvariantCulture, Resources.COULDNTCONNECT, m_collectionUrl, e.Message), string.Format(CultureInfo.InvariantCulture, Resources.COULD_NOT_CONNECT_TO_SERVER, m_collectionUrl));
                }
                catch (Exception e)
                {
                    throw new AuthenticationException(string.Format(CultureInfo.InvariantCulture, Resources.COULDNTCONNECT, m_collectionUrl, e.Message), e.Message);
                }

                try
                {
                    // The layout check runs only when not browsing and only for one product name;
                    // it requires at least one item whose server path contains "<project>/Tables"
                    // or "<project>/Views".
                    if (!browse)
                    {
                        if (!String.IsNullOrEmpty(m_projectPath) && ProductInfoInternal.ProductName == "SelsaRen Data Diff")
                        {
                            var items = m_versionControl.GetItems(m_projectPath, RecursionType.Full);
                            bool isValidProject = false;
                            string tablesFolder = m_projectPath + "/Tables";
                            string viewsFolder = m_projectPath + "/Views";

                            foreach (var item in items.Items)
                            {
                                if (item.ServerItem.Contains(tablesFolder) || item.ServerItem.Contains(viewsFolder))
                                {
                                    isValidProject = true;
                                    break;
                                }
                            }

                            if (!isValidProject)
                            {
                                throw new System.IO.FileNotFoundException();
                            }
                        }
                    }
                }
                catch (System.IO.FileNotFoundException)
                {
                    // A missing layout is rethrown to the caller, while any other error from the
                    // check is only logged and Login continues.
                    throw;
                }
                catch
                {
                    Logger.Error("Could not check project structure");
                }

                m_workspaceUrl = "$/";

                try
                {
                    Logger.Info("Full URL path is: " + m_versionControl.TeamProjectCollection.Name);
                    // Reading the "$/" root item confirms that the signed-in user can reach
                    // version control before a workspace is looked up.
                    m_versionControl.GetItem(m_workspaceUrl);
                }
                catch (Exception e)
                {
                    throw new AuthenticationException(string.Format(CultureInfo.InvariantCulture, Resources.COULDBNTSELECTREPOSITORY, string.Empty, m_collectionUrl), e);
                }

                // Find/Create Workspace
                FindAndCreateWorkspaceIfNeeded(localRepositoryFolder, m_projectPath, workspaceName);

                m_workspaceUrl = "$/";
            }
            finally
            {
                Logger.Trace(Resources.METHODOUT, "void Login(ConnectionParameters connectionParameters) [TFSControlImplementor]");
            }
        }

        /// <summary>
        /// Second sign-in path: it builds a configuration server at the collection URL and takes
        /// the collection from its catalog. It then authenticates, gets the version control
        /// service, and takes the server's authorized user name as the login. Any failure becomes
        /// an AuthenticationException that carries the authorization-failed message.
        /// </summary>
        private void OpenVsoLoginDialog()
        {
            try
            {
                TfsConfigurationServer configurationServer = new TfsConfigurationServer(new Uri(m_collectionUrl));

                if (!String.IsNullOrEmpty(m_domain))
                {
                    configurationServer.Credentials = new NetworkCredential(m_login, m_password, m_domain);
                }

                CatalogNode catalogNode = configurationServer.CatalogNode;

                GetProject(catalogNode, configurationServer);

                m_server.EnsureAuthenticated();

                    m_versionControl = (VersionControlServer)m_server.GetService(typeof(VersionControlServer));
                // The handler is attached to the new service instance, so non-fatal errors still
                // reach m_response after the fallback.
                m_versionControl.NonFatalError += NonFatalError;

                    m_login = m_versionControl.AuthorizedUser;

                    CheckCollections();

                Logger.Trace(String.Format(Resources.LOGGERLOGIN, m_login));
            }
            catch (Exception e)
            {
                throw new AuthenticationException(string.Format(CultureInfo.InvariantCulture, Resources.COULDNTCONNECT, m_collectionUrl, e.Message), Resources.AUTHORIZATION_FAILED);
            }

        }

        /// <summary>
        /// Accepts the URL when it authenticates as a collection, or when exactly one collection
        /// can be counted under it; otherwise it throws. visualstudio.com connections skip the
        /// check.
        /// </summary>
        private void CheckCollections()
        {
            if (m_isVso)
            {
                return;
            }

            // check if specified url is a collection or project
            if (!IsCollectionUrl(m_domain, m_collectionUrl, m_login, m_password)
                // check if selected project has more than one project
                && GetCollectionsCount(m_domain, m_collectionUrl, m_login, m_password) != 1)
                {
                    throw new Exception(Resources.TFS_SERVER_HAS_MORE_THAN_ONE_COLLECTION);
                }
        }

        /// <summary>
        /// Can the specified url be resolved as collection url?
        /// </summary>
        private bool IsCollectionUrl(string domain, string url, string login, string password)
        {
            // Any exception, including failed authentication, is logged and returns false, so
            // CheckCollections then falls back to counting collections.
            try
            {

                TfsTeamProjectCollection collection;

                if (m_isVso)
                {
                    // For visualstudio.com, basic credentials allow an interactive prompt here,
                    // unlike SetLogin, which turns prompting off.
                    var tfsCredentials = new TfsClientCredentials(new BasicAuthCredential(new NetworkCredential(login, password))) { AllowInteractive = true };
                    collection = new TfsTeamProjectCollection(new Uri(url), tfsCredentials);
                }
                else
                {
                    collection = TfsTeamProjectCollectionFactory.GetTeamProjectCollection(new Uri(url));
                }


                if (!String.IsNullOrEmpty(domain))
                {
                    collection.Credentials = new NetworkCredential(login, password, domain);
                }

                collection.Authenticate();

                // A collection URL yields a catalog node after Authenticate; a null node counts as
                // not a collection.
                return collection.CatalogNode != null;
            }
            catch (Exception ex)
            {
                Logger.Error(Resources.FAILED_TO_VERIFY_COLLECTION_URL, ex);
                return false;
            }
        }

        private static int GetCollectionsCount(string domain, string url, string login, string password)
        {
            return GetCollections(domain, url, login, password).Length;
        }

        /// <summary>
        /// Authenticates against the configuration server at url and enumerates its
        /// project-collection catalog children without recursing. When a child's display name is
        /// empty, the name comes from the opened collection's own catalog resource. Exceptions are
        /// logged and rethrown.
        /// </summary>
        private static string[] GetCollections(string domain, string url, string login, string password)
        {
            List<string> collections = new List<string>();
            TfsConfigurationServer tcs = TfsConfigurationServerFactory.GetConfigurationServer(new Uri(url));

            if (!String.IsNullOrEmpty(domain))
            {
                tcs.Credentials = new NetworkCredential(login, password, domain);
            }

            try
            {
                tcs.Authenticate();

                foreach (var teamProject in tcs.CatalogNode.QueryChildren(new[] { CatalogResourceTypes.ProjectCollection }, false, CatalogQueryOptions.None))
                {
                    var teamProjectCollcetionId = new Guid(teamProject.Resource.Properties["InstanceId"]);
                    TfsTeamProjectCollection tpc = tcs.GetTeamProjectCollection(teamProjectCollcetionId);

                    if (tpc != null)
                    {
                        string name = string.IsNullOrEmpty(teamProject.Resource.DisplayName) ? tpc.CatalogNode.Resource.DisplayName : teamProject.Resource.DisplayName;

                        collections.Add(name);
                    }
                }

                return collections.ToArray();
            }
            catch (Exception e)
            {
                Logger.Error("[TFSControlImplementor] Failed to determine collections. ", e);
                throw;
            }

        }

        /// <summary>
        /// The root folder wraps the item at m_workspaceUrl, so an instance from CreateInstance is
        /// rooted at its branch instead of "$/".
        /// </summary>
        protected override ISourceControlFolder CreateRoot()
        {
            Item item;
            try
            {
                item = m_versionControl.GetItem(m_workspaceUrl);
            }
            catch (TeamFoundationServiceUnavailableException e)
            {
                // An unavailable service surfaces as an OperationException with the same message,
                // keeping the inner exception.
                throw new OperationException(e.Message, e);
            }
            return new TFSControlFolder(item, this, null);
        }

        protected override ISourceControlChangeSet CreateChangeset()
        {
            return new TFSControlChangeSet(this);
        }

        /// <summary>
        /// Only credentials, URLs, the workspace and the version control reference are cleared;
        /// m_server stays set until Dispose.
        /// </summary>
        public override void Logout()
        {
            var message = "Version '" + Version + "'";

            Logger.Trace(Resources.METHODIN, "void Logout() [TFSControlImplementor]");
            Logger.Trace(message);

            try
            {
                m_login = string.Empty;
                m_password = string.Empty;
                m_rootUrl = string.Empty;
                m_collectionUrl = string.Empty;
                m_domain = string.Empty;
                m_workspace = null;
                m_versionControl = null;
            }
            finally
            {
                Logger.Trace(message);
                Logger.Trace(Resources.METHODOUT, "void Logout() [TFSControlImplementor]");
            }
        }

        /// <summary>
        /// Signs in a new instance with the same url, login and password but with the branch as its
        /// project path, mapped to localPath. It sets m_workspaceUrl on the new instance to the
        /// branch.
        /// </summary>
        internal TFSControlImplementor CreateInstance(string localPath, string branch)
        {
            // The login is copied raw from the stored parameters, so the new instance's Login
            // splits user and domain again.
            var connectionParameters = new ConnectionParameters(string.Empty);

            connectionParameters.Add("url", m_connectionString.GetValue("url"));
            connectionParameters.Add("login", m_connectionString.GetValue("login"));
            connectionParameters.Add("password", m_connectionString.GetValue("password"));
            connectionParameters.Add("project", branch);

            var instance = new TFSControlImplementor();
            instance.Login(connectionParameters, localPath, true);

            // This must come after Login, because Login ends by setting m_workspaceUrl back to
            // "$/".
            instance.m_workspaceUrl = branch;

            return instance;
        }

        /// <summary>
        /// Removes the first working folder whose local path is localPath or lies under it,
        /// searching the current workspace first and then this user's workspaces on this machine.
        /// A workspace left with no mappings is deleted. Returns true even when nothing matched,
        /// and false only when an exception is logged.
        /// </summary>
        public override bool RemoveMapping(string localPath)
        {
            try
            {
                Workspace currentWorkspace = null;
                WorkingFolder currentWorkingFolder = null;

                foreach (var workingFolder in Workspace.Folders)
                {
                    // StartsWith is case-sensitive and culture-sensitive; the prefix must end at
                    // a folder boundary, so "C:\Repo" does not match "C:\Repo2".
                    if (IsUnderLocalPath(workingFolder.LocalItem, localPath))
                    {
                        currentWorkspace = Workspace;
                        currentWorkingFolder = workingFolder;

                        break;
                    }
                }

                if (currentWorkingFolder == null)
                {
                    // Fallback search: within a workspace the inner loop does not stop at a match,
                    // so the last matching folder of the first workspace with any match is used.
                    foreach (var workspace in m_versionControl.QueryWorkspaces(null, m_login, Environment.MachineName))
                    {
                        foreach (var workingFolder in workspace.Folders)
                        {
                            if (IsUnderLocalPath(workingFolder.LocalItem, localPath))
                            {
                                currentWorkspace = workspace;
                                currentWorkingFolder = workingFolder;
                            }
                        }

                        if (currentWorkingFolder != null)
                        {
                            break;
                        }
                    }
                }

                // currentWorkspace and currentWorkingFolder are always set together, so a non-null
                // workspace implies a folder to delete.
                if (currentWorkspace != null)
                {
                    currentWorkspace.DeleteMapping(currentWorkingFolder);

                    if (!currentWorkspace.Folders.Any())
                    {
                        currentWorkspace.Delete();
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                return false;
            }
        }

        /// <summary>
        /// True when item equals path or continues it at a separator: path "D:\W" matches "D:\W"
        /// and "D:\W/x" but not "D:\Wx". StartsWith fails first for a shorter item, which keeps
        /// item[path.Length] inside the string.
        /// </summary>
        private static bool IsUnderLocalPath(string item, string path)
        {
            return item.StartsWith(path)
                && (item.Length == path.Length || path.EndsWith("\\") || path.EndsWith("/")
                    || item[path.Length] == '\\' || item[path.Length] == '/');
        }

        /// <summary>
        /// Creates an instance of "Branch" implementor.
        /// </summary>
        /// <returns>New instance of "Branch" implementor.</returns>
        protected override ISourceControlBranch CreateBranch()
        {
            return new TFSControlBranch(this);
        }

        /// <summary>
        /// Creates an instance of "Merge" implementor.
        /// </summary>
        /// <returns>New instance of "Merge" implementor.</returns>
        protected override ISourceControlMerge CreateMerge()
        {
            return new TFSControlMerge(this);
        }

        public override string Version
        {
            get
            {
                // Reports the version of the client assembly that defines VersionControlServer,
                // not the server's version.
                return Assembly.GetAssembly(typeof(VersionControlServer)).GetName().Version.ToString();
            }
        }

        /// <summary>
        /// Gets and sets the RootLocalPath.
        /// </summary>
        public override string LocalPath
        {
            get
            {
                var message = "Name '" + m_server.Name + "'";

                Logger.Trace(Resources.METHODIN, "string LocalPath [Get] [TFSControlImplementor]");
                Logger.Trace(message);

                try
                {
                    // Delegates to Root; when there is no root the path is an empty string.
                    var result = Root == null ? string.Empty : Root.LocalPath;

                    Logger.Trace("Result: '{0}'", result);

                    return result;
                }
                finally
                {
                    Logger.Trace(message);
                    Logger.Trace(Resources.METHODOUT, "string LocalPath [Get] [TFSControlImplementor]");
                }
            }
            set
            {
                var message = "Name '" + m_server.Name + "', value '" + value + "'";

                Logger.Trace(Resources.METHODIN, "string LocalPath [Set] [TFSControlImplementor]");
                Logger.Trace(message);

                try
                {
                    // With no root the new value is dropped without error.
                    if (Root == null)
                    {
                        return;
                    }

                    Logger.Trace(String.Format(Resources.LOGGERLOCALPATHPROPERTY, Root.LocalPath, value));

                    Root.SetLocalPath(value, true);
                }
                finally
                {
                    Logger.Trace(message);
                    Logger.Trace(Resources.METHODOUT, "string LocalPath [Set] [TFSControlImplementor]");
                }
            }
        }

        /// <summary>
        /// Gets current login name.
        /// </summary>
        public override string LoginName
        {
            get
            {
                return m_login;
            }
        }

        /// <summary>
        /// Determines whether labels feature is supported.
        /// </summary>
        public override bool IsLabelsSupported
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Gets maximal amount of characters in "Comment" item.
        /// </summary>
        public override int CommentMaxLength
        {
            get
            {
                return COMMENT_MAX_LENGTH;
            }
        }

        /// <summary>
        /// Auto-property with no logic here; the value is whatever the caller last stored.
        /// </summary>
        public override string Activebranch { get; set; }

        public string ActualRepositoryPath
        {
            get
            {
                return m_projectPath;
            }
        }

        #region Internals

        /// <summary>
        /// Gets the TFS server.
        /// </summary>
        internal TfsTeamProjectCollection Server
        {
            get
            {
                return m_server;
            }
        }

        /// <summary>
        /// Gets the current workspace.
        /// </summary>
        internal Workspace Workspace
        {
            get
            {
                return m_workspace;
            }
        }

        /// <summary>
        /// Gets the current control version server.
        /// </summary>
        internal VersionControlServer VersionControl
        {
            get
            {
                return m_versionControl;
            }
        }

        internal LocalPathHelper LocalPathHelper
        {
            get
            {
                return m_localPathHelper;
            }
        }

        internal SourceControlResponse Response
        {
            get
            {
                return m_response;
            }
            set
            {
                m_response = value;
            }
        }

        internal string ResponseMessageFormat
        {
            set
            {
                m_responseMessageFormat = value;
            }
        }

        internal TfsVersion TFSServerVersion
        {
            get
            {
                return m_tfsServerVersion;
            }
        }

        #endregion Internals

        #region SourceControl Workarounds
        protected internal string Password
        {
            get { return m_password; }
        }
        #endregion SourceControl Workarounds

        public string Domain
        {
            get { return m_domain; }
        }

        /// <summary>
        /// Is this connection using windows authentication?
        /// </summary>
        public bool IsWindowsAuthentication
        {
            get
            {
                if (m_connectionString == null)
                {
                    throw new Exception(Resources.CONNECTION_PARAMETERS_NOT_SET);
                }

                // Windows authentication means the connection parameters had an empty login; this
                // throws if Login has never stored parameters.
                return string.IsNullOrEmpty(m_connectionString.GetValue("login"));
            }

        }

        private void PrepareLogin()
        {
            var atIndex = m_login.IndexOf('@');
            if (atIndex > 0)
            {
                m_domain = m_login.Substring(atIndex + 1);
                m_login = m_login.Substring(0, atIndex);
                return;
            }

            m_login = m_login.Replace('/', '\\');
            var slashIndex = m_login.IndexOf('\\');
            if (slashIndex >= 0)
            {
                m_domain = m_login.Substring(0, slashIndex);
                m_login = m_login.Substring(slashIndex + 1);
            }
        }

        /// <summary>
        /// Forwards server non-fatal events only while a response is attached. One event can add
        /// both an error, from its exception, and a warning, from its failure message.
        /// </summary>
        private void NonFatalError(object sender, ExceptionEventArgs e)
        {
            if (m_response == null)
            {
                return;
            }

            if (e.Exception != null)
            {
                m_response.AddError(FormatMessage(ExceptionHelper.GetExceptionInfo(e.Exception)));
            }

            if (e.Failure != null)
            {
                m_response.AddWarning(FormatMessage(e.Failure.Message));
            }
        }

        /// <summary>
        /// The format is used with one placeholder: format "Item {0}" and message "x" give "Item
        /// x"; an empty or null format returns the message unchanged.
        /// </summary>
        private string FormatMessage(string message)
        {
            if (!String.IsNullOrEmpty(m_responseMessageFormat))
            {
                return string.Format(CultureInfo.InvariantCulture, m_responseMessageFormat, message);
            }

            return message;
        }

        private void GetProject(CatalogNode catalogNode, TfsConfigurationServer configurationServer)
        {
            // Every project collection found overwrites m_server, so the last one enumerated is
            // the one kept.
            foreach (var teamProject in catalogNode.QueryChildren(new[] { CatalogResourceTypes.ProjectCollection }, false, CatalogQueryOptions.None))
            {
                var teamProjectCollcetionId = new Guid(teamProject.Resource.Properties["InstanceId"]);
                m_server = configurationServer.GetTeamProjectCollection(teamProjectCollcetionId);
            }
        }

        /// <summary>
        /// Chooses credentials in order. An empty login uses the collection constructor without
        /// explicit credentials. visualstudio.com gets non-interactive basic credentials, using
        /// "user@domain" when a domain was split off. Otherwise a network credential is used, with
        /// the domain when there is one. After authenticating, m_login becomes the server's
        /// authorized user name, which later workspace queries rely on.
        /// </summary>
        private void SetLogin()
        {
            PrepareLogin();

            var url = new Uri(m_collectionUrl);
            // The host check is case-insensitive because the host is lowered first, e.g.
            // "Org.VisualStudio.com" counts.
            m_isVso = url.Host.ToLower().EndsWith("visualstudio.com");

            if (string.IsNullOrEmpty(m_login))
            {
                m_server = new TfsTeamProjectCollection(url);
            }
            else if (m_isVso)
            {
                var credentials = new TfsClientCredentials(new BasicAuthCredential(new NetworkCredential(string.IsNullOrEmpty(m_domain) ? m_login : m_login + "@" + m_domain, m_password))) { AllowInteractive = false };
                m_server = new TfsTeamProjectCollection(url, credentials);
            }
            else if (string.IsNullOrEmpty(m_domain))
            {
                m_server = new TfsTeamProjectCollection(url, new NetworkCredential(m_login, m_password));
            }
            else
            {
                m_server = new TfsTeamProjectCollection(url, new NetworkCredential(m_login, m_password, m_domain));
            }
            
            m_server.EnsureAuthenticated();

            m_versionControl = (VersionControlServer)m_server.GetService(typeof(VersionControlServer));

            // The server version is only queried for non-visualstudio.com servers; those get
            // TfsVersion.Vso directly.
            m_tfsServerVersion = m_isVso ? TfsVersion.Vso : TfsTeamProjectCollectionEx.GetVersion(m_server);

            m_versionControl.NonFatalError += NonFatalError;

            m_login = m_versionControl.AuthorizedUser;
        }

        /// <summary>
        /// Looks through this user's workspaces on this machine for a mapping whose server item
        /// equals projectPath, ignoring case. A match whose local item starts with
        /// localRepositoryFolder is reused. A match under another local folder raises
        /// VersionControlException. Any VersionControlException from the try block, including that
        /// one and any from the lookup by workspaceName, leads to creating a server-located
        /// workspace.
        /// </summary>
        private void FindAndCreateWorkspaceIfNeeded(string localRepositoryFolder, string projectPath, string workspaceName)
        {
            try
            {
                var workspaces = m_versionControl.QueryWorkspaces(null, m_login, Environment.MachineName);

                var createWorkspace = true;
                var okWorkspaceFound = false;
                var errorWorkspaceFound = false;

                foreach (var workspace in workspaces)
                {
                    foreach (var mapping in workspace.Folders)
                    {
                        if (StringHelper.CompareIgnoreCase(mapping.ServerItem, projectPath))
                        {
                            if (mapping.LocalItem.StartsWith(localRepositoryFolder))
                            {
                                m_workspace = m_versionControl.GetWorkspace(workspace.Name, m_login);

                                createWorkspace = false;
                                okWorkspaceFound = true;

                                // This only leaves the mapping loop; okWorkspaceFound ends the
                                // workspace loop below.
                                break;
                            }

                            errorWorkspaceFound = true;
                        }
                    }

                    if (okWorkspaceFound)
                    {
                        break;
                    }
                }

                if (createWorkspace)
                {
                    if (errorWorkspaceFound)
                    {
                        throw new VersionControlException();
                    }

                    // With no matching mapping at all, the workspace is looked up by the
                    // machine-based name.
                    m_workspace = m_versionControl.GetWorkspace(workspaceName, m_login);
                }

                Logger.Info("Local path :{0} is mapped to the existing workspace : {1}", localRepositoryFolder, m_workspace.Name);
            }
            catch (VersionControlException)
            {
                try
                {
                    // New workspaces are server-located and owned by the server's authorized user,
                    // not the raw login.
                    var workspaceCreateParam = new CreateWorkspaceParameters(workspaceName)
                    {
                        Location = WorkspaceLocation.Server,
                        OwnerName = m_versionControl.AuthorizedUser,
                    };

                    m_workspace = m_versionControl.CreateWorkspace(workspaceCreateParam);

                    Logger.Info("New workspace : {0} created for the local path: {1}", workspaceName, localRepositoryFolder);
                }
                catch (WorkspaceExistsException e)
                {
                    Logger.Error(e.Message);

                    // On a name clash, a GUID suffix keeps the name unique, e.g.
                    // "PC@SelsaRen-<guid>".
                    workspaceName = string.Format("{0}-{1}", workspaceName, Guid.NewGuid());

                    var workspaceCreateParam = new CreateWorkspaceParameters(workspaceName)
                    {
                        Location = WorkspaceLocation.Server,
                        OwnerName = m_versionControl.AuthorizedUser,
                    };

                    m_workspace = m_versionControl.CreateWorkspace(workspaceCreateParam);

                    Logger.Info("New workspace : {0} created for the local path: {1}", workspaceName, localRepositoryFolder);
                }
            }
        }

        /// <summary>
        /// Releases the collection when one was created; calling it before Login is harmless
        /// because of the null check.
        /// </summary>
        public void Dispose()
        {
            m_server?.Dispose();
            GC.SuppressFinalize(this);

        }
    }
}
