using System;
using System.IO;
using SelsaRen.Common.Logging;
using SelsaRen.Common.SourceControl;
using SelsaRen.Common.SourceControl.Exceptions;
using SelsaRen.Common.SourceControl.Helpers;
using SelsaRen.Common.SourceControl.Helpers.Types;
using SelsaRen.Common.SourceControl.Interfaces;
using SelsaRen.SourceControl.Subversion.Internals;
using SharpSvn;
using SharpSvn.Security;
using SelsaRen.SourceControl.Subversion.Properties;

namespace SelsaRen.SourceControl.Subversion
{
    /// <summary>
    /// SVN plugin implementor
    /// </summary>
    public class SubversionControlImplementor : SourceControlImplementor
    {
        #region Constants

        /// <summary>
        /// Maximum length of the comment
        /// </summary>
        private const int COMMENT_MAX_LENGTH = int.MaxValue;

        #endregion

        #region Fields

        /// <summary>
        /// Username
        /// </summary>
        private string m_username;

        /// <summary>
        /// The password
        /// </summary>
        private string m_password;

        /// <summary>
        /// Repository
        /// </summary>
        private string m_repository;

        /// <summary>
        /// Connection URL
        /// </summary>
        private string m_url;

        /// <summary>
        /// The API SVN client
        /// </summary>
        private SvnClient m_svnClient;

        /// <summary>
        /// Path to the local SVN repository
        /// </summary>
        private string m_localPath;

        #endregion

        #region Construction

        /// <summary>
        /// Initializes the <see cref="SubversionControlImplementor"/> type
        /// </summary>
        static SubversionControlImplementor()
        {
            // Registered once per AppDomain by the static constructor, so it runs before any
            // instance touches SharpSvn types. Only requests whose name starts with "SharpSvn,"
            // are served; any other name returns null so other resolvers can answer.
            AppDomain.CurrentDomain.AssemblyResolve += (sender, args) =>
            {
                var isDependencyResolve = args.Name.StartsWith("SharpSvn,");

                if (!isDependencyResolve)
                    return null;

                try
                {
                    var executingDirectory = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
                    // Picks the native folder by process bitness: a 4-byte pointer means a 32-bit
                    // process, so "x86", otherwise "x64".
                    string platformVersion = IntPtr.Size == 4 ? "x86" : "x64";
                    var dllName = args.Name.Split(',')[0];

                    // Loads from "<this assembly's folder>\Subversion\<x86|x64>\<simple
                    // name>.dll"; for example, "SharpSvn, Version=..." on a 64-bit process becomes
                    // "...\Subversion\x64\SharpSvn.dll".
                    return System.Reflection.Assembly.LoadFrom(Path.Combine(Path.Combine(executingDirectory, "Subversion", platformVersion), dllName + ".dll"));
                }
                catch (Exception ex)
                {
                    // A load failure is only logged; returning null lets the runtime raise its
                    // usual load error.
                    Logger.Warning("Failed to load assembly : " + args.Name + " " + ex.Message);
                }

                return null;
            };
        }

        #endregion

        #region Overrides

        #region Login

        /// <summary>
        /// Login to the repository
        /// </summary>
        /// <param name="connectionParameters">Connection parameters</param>
        /// <param name="localRepositoryPath">Path to the local repository</param>
        /// <param name="timeout">Login timeout</param>
        /// <param name="browse">Flag whether to just browse the repository</param>
        /// <param name="file">Flag whether plugin should connect to the local file repository</param>
        /// <param name="ssh">Flag whether plugin should connect to the server using ssh protocol</param>
        protected override void Login(ConnectionParameters connectionParameters,
            string localRepositoryPath, bool connectToRemote, int timeout = 10, bool browse = false, bool file = false, bool ssh = false)
        {
            try
            {
                m_username = connectionParameters.GetValue("login");
                m_password = connectionParameters.GetValue("password");
                // Trailing slashes are trimmed here and leading slashes on the repository below,
                // so the two join with exactly one separator in CreateRoot.
                m_url = connectionParameters.GetValue("url").TrimEnd('/');
                m_repository = connectionParameters.GetValue("repository");

                if(!string.IsNullOrEmpty(m_repository))
                    m_repository = m_repository.TrimStart('/');

                m_localPath = localRepositoryPath;

                Logger.Trace(string.Format(Resources.SVNLOGGERURL, m_url));
                Logger.Trace(string.Format(Resources.SVNLOGGERUSERNAME, m_username));
                Logger.Trace(string.Format(Resources.SVNLOGGERREPOSITORY, m_repository));

                m_svnClient = new SvnClient();

                // Credentials are always forced for non-file connections; for file repositories
                // they are forced only when both login and password are present.
                if (!file || (file && !string.IsNullOrEmpty(m_username) && !string.IsNullOrEmpty(m_password)))
                    m_svnClient.Authentication.ForceCredentials(m_username, m_password);

                // Subscribed on every login; the same handler is also wired into clones made by
                // GetNewClientWithExistingCredentials.
                m_svnClient.Authentication.SslServerTrustHandlers += Authentication_SslServerTrustHandlers;
                
                var root = CreateRoot();
                // A null URI means the local path is not a working copy yet, so the root is
                // checked out below; otherwise GetInfo contacts the repository, so bad credentials
                // or a bad URL fail during login.
                Uri uri = m_svnClient.GetUriFromWorkingCopy(m_localPath);

                if (uri != null)
                {
                    SvnInfoEventArgs svnInfo;
                    m_svnClient.GetInfo(uri, out svnInfo);
                }

                if (uri == null)
                {
                    // The second CheckOut flag is false when the local path contains "SelsaRen"
                    // and true otherwise; the other arguments are the same in both calls.
                    if (m_localPath.Contains("SelsaRen")) root?.CheckOut(false, false, null, true);
                    else root?.CheckOut(false, true, null, true);
                }
                else
                {
                    SvnInfoEventArgs svnInfo;
                    m_svnClient.GetInfo(uri, out svnInfo);
                }
            }
            catch (InvalidArgumentException ex)
            {
                //Invalid arguments provided
                throw new AuthenticationException(Resources.SVNCOULDNTLOGINMISSINGPARAM, ex);
            }
            catch (SvnAuthenticationException ex)
            {
                // Rethrown this way, the stack trace restarts here; the exception still passes
                // through without being wrapped as AuthenticationException.
                throw ex;
            }
            catch (Exception ex)
            {
                Logger.Error(Resources.CREATE_ROOT_FAILED_WITH_ERROR, m_url, ex.Message);

                // Matched by message text against a resource string, so a change to the library's
                // wording or locale would route the failure to the generic branch below.
                if (ex.Message.Contains(Resources.AUTHENTICATION_FAILED) ||
                    (ex.InnerException != null && ex.InnerException.Message.Contains(Resources.AUTHENTICATION_FAILED)))
                    throw new AuthenticationException(Resources.AUTH_ACCESS_DENIED, ex.InnerException);

                // Wraps the innermost available cause so callers see the underlying SVN error
                // rather than the outer one.
                if(ex.InnerException == null)
                    throw new AuthenticationException(ex.Message, ex);
                else
                    throw new AuthenticationException(ex.Message, ex.InnerException);
            }
        }

        #endregion

        #region CreateRoot The root is the trunk folder

        /// <summary>
        /// Creates the root of the repository
        /// </summary>
        /// <returns>Returns the repository root</returns>
        protected override ISourceControlFolder CreateRoot()
        {
            // The root folder is the URL joined with the repository path; with an empty repository
            // it is the bare URL.
            var uri = new Uri(PathHelper.Combine(m_url, m_repository, PathNormalizeType.RemoteDelimiter));
            SubversionItemInfo svnItemInfo = 
                new SubversionItemInfo(uri, uri, SvnNodeKind.Directory);

            return SubversionControlItem.CreateInstance(SvnTarget.FromUri(uri), 
                svnItemInfo, null, this) as ISourceControlFolder;
        }
        #endregion

        #region CreateChangeset

        /// <summary>
        /// Create revision
        /// </summary>
        /// <returns>Returns implementation of the <see cref="ISourceControlChangeSet"/> interface instance</returns>
        protected override ISourceControlChangeSet CreateChangeset()
        {
            return new SubversionControlChangeSet(this);
        }

        #endregion

        #region Logout

        /// <summary>
        /// Logouts from the remote repository
        /// </summary>
        public override void Logout()
        {
            Logger.Trace(string.Format(Resources.SVNLOGGERLOGOUTFROM, Version));

            // Credentials and endpoint are cleared before the client is disposed; m_localPath is
            // kept, so LocalPath still answers after logout.
            m_username = string.Empty;
            m_password = string.Empty;
            m_url = string.Empty;
            m_repository = string.Empty;

            if (m_svnClient != null)
            {
                m_svnClient.Dispose();
                m_svnClient = null;
            }
        }

        #endregion

        #endregion

        #region Internal methods

        /// <summary>
        /// Creates new <see cref="SubversionControlImplementor"/> instance
        /// </summary>
        /// <param name="localPath">Path to the local repository where implementor instance will be constructed</param>
        /// <param name="branch">Name of the branch tied to the implementor instance. When variable is not set - instance
        /// will be created for the current root branch</param>
        internal SubversionControlImplementor CreateInstance(string localPath, string branch)
        {
            //Login using the existing parameters but the new path to 
            //the local repository
            ConnectionParameters connParams = new ConnectionParameters(string.Empty);
            // The child logs in with the same login, password and URL but uses the branch as its
            // repository path and its own local path.
            connParams.Add("login", m_username);
            connParams.Add("password", m_password);
            connParams.Add("url", m_url);
            connParams.Add("repository", branch);

            SubversionControlImplementor implementor = new SubversionControlImplementor();
            // Login may check out a working copy into localPath when none exists there, so this
            // call can be slow and can throw AuthenticationException.
            implementor.Login(connParams, localPath, true);
            
            return implementor;
        }
        #endregion

        #region GetNewClientWithExistingCredentials

        /// <summary>
        /// Creates new client using the existing login credentials
        /// </summary>
        /// <returns>Returns a new cloned client with the same auth credentials</returns>
        public SvnClient GetNewClientWithExistingCredentials()
        {
            SvnClient client = new SvnClient();
            
            // Unlike Login, credentials are skipped only when the username is null or whitespace;
            // the password may be empty.
            if(!string.IsNullOrWhiteSpace(m_username))
                client.Authentication.ForceCredentials(m_username, m_password);
            
            client.Authentication.SslServerTrustHandlers += Authentication_SslServerTrustHandlers;

            return client;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Version of the repository
        /// </summary>
        public override string Version
        {
            get
            {
                // Reports the loaded SharpSvn assembly version, not the server or repository
                // version.
                return System.Reflection.Assembly.GetAssembly(typeof(SvnClient)).GetName().Version.ToString();
            }
        }

        /// <summary>
        /// Path to the local repository
        /// </summary>
        public override string LocalPath
        {
            get
            {
                return m_localPath;
            }
            set
            {
                // The root is updated before the field, so if SetLocalPath throws, the stored path
                // keeps its old value.
                Root?.SetLocalPath(value, true);
                m_localPath = value;
            }
        }

        /// <summary>
        /// Login name
        /// </summary>
        public override string LoginName
        {
            get
            {
                return m_username;
            }
        }

        /// <summary>
        /// Flag to indicate whether labels are supported
        /// </summary>
        public override bool IsLabelsSupported
        {
            get { return true; }
        }

        /// <summary>
        /// Maximum length of the comment
        /// </summary>
        public override int CommentMaxLength
        {
            // Int32.MaxValue, i.e. no practical limit on comment length.
            get { return COMMENT_MAX_LENGTH; }
        }

        /// <summary>
        /// Active branch of the specified revision
        /// </summary>
        public override string Activebranch
        {
            get
            {
                return m_repository;
            }
            set
            {
                m_repository = value;
            }
        }

        /// <summary>
        /// Branches of the repository
        /// </summary>
        public override System.Collections.Generic.List<string> BranchesList
        {
            get { return Branch.BranchesList; }
        }

        /// <summary>
        /// Get the svn client
        /// </summary>
        public SvnClient SvnClient
        {
            get { return m_svnClient; }
        }

        /// <summary>
        /// Connection url for the current repository
        /// </summary>
        public string URL
        {
            get
            {
                return m_url;
            }
        }
        #endregion

        #region Private

        /// <summary>
        /// Handles SSL server certificate trust requests
        /// </summary>
        void Authentication_SslServerTrustHandlers(object sender, SvnSslServerTrustEventArgs e)
        {
            // No certificate failure is accepted and nothing is saved, so each session rejects any
            // server certificate that fails validation.
            e.AcceptedFailures = SvnCertificateTrustFailures.None;
            e.Save = false;
        }
        #endregion

        #region CreateBranch

        /// <summary>
        /// Creates a <see cref="ISourceControlBranch"/> object
        /// </summary>
        /// <returns>Returns a <see cref="ISourceControlBranch"/> object</returns>
        protected override ISourceControlBranch CreateBranch()
        {
            return new SubversionControlBranch(this);
        }
        #endregion

        #region CreateMerge

        /// <summary>
        /// Creates a <see cref="SubversionControlMerge"/> object
        /// </summary>
        /// <returns>Returns a <see cref="SubversionControlMerge"/> object</returns>
        protected override ISourceControlMerge CreateMerge()
        {
            return new SubversionControlMerge(this);
        }
        #endregion
    }
}
