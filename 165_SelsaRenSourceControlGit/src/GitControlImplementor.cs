/*
 * Connects a local Git working copy to a remote or to a local bare repository through NGit, and
 * exposes it to the shared source-control layer. Login reads the connection parameters and picks a
 * connection mode from the ssh flag or the URL form (http/https or file:). It installs the
 * matching process-wide SshSessionFactory, then opens the working copy or clones into it. When the
 * repository has no HEAD, it creates an initial commit and pushes it. The open client in m_client
 * is the shared state behind the branch list, the remote diff and the config edits; the root
 * folder, changeset, branch and merge objects are each handed this instance. When a step fails,
 * the error is logged, the partly created local repository is removed, and a domain exception is
 * raised.
 */
using SelsaRen.Common.Logging;
using SelsaRen.Common.SourceControl;
using SelsaRen.Common.SourceControl.Helpers;
using SelsaRen.Common.SourceControl.Helpers.Types;
using SelsaRen.Common.SourceControl.Interfaces;
using SelsaRen.SourceControl.Git.Entities;
using SelsaRen.SourceControl.Git.Exceptions;
using SelsaRen.SourceControl.Git.GitSessionFactoryConfigurations;
using SelsaRen.SourceControl.Git.Properties;
using SelsaRen.SourceControl.Git.Utils;
using Microsoft.Alm.Authentication;
using NGit;
using NGit.Api;
using NGit.Api.Errors;
using NGit.Diff;
using NGit.Errors;
using NGit.Revwalk;
using NGit.Transport;
using Sharpen;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Permissions;
using System.Threading.Tasks;
using AuthenticationException = SelsaRen.SourceControl.Git.Exceptions.AuthenticationException;

namespace SelsaRen.SourceControl.Git
{
  /// <summary>
  /// One instance holds one open repository plus the credentials used to reach its remote, and
  /// CreateInstance reuses those credentials to open further working copies.
  /// </summary>
  public class GitControlImplementor : SourceControlImplementor
  {
    private const int COMMENT_MAX_LENGTH = 1024;
    /// <summary>
    /// Marks a local repository URL; IsLocalDirectory strips it from m_url, and
    /// CompareRemoteWithUrl compares paths without it.
    /// </summary>
    private const string LOCAL_CONNECTION_PROTOCOL = "file:";
    private const string GIT_NAMESPACE = "git";
    /// <summary>
    /// NGit client for the working copy at m_localPath; null before Login and after Logout, and
    /// swapped by SetClientLocalPath.
    /// </summary>
    private NGit.Api.Git m_client;
    private string m_localPath;
    private string m_activebranch;
    /// <summary>
    /// When set, Login stops after choosing the mode and session factory, without opening or
    /// cloning anything, and the visualstudio.com lookup returns a fixed credential.
    /// </summary>
    private bool m_testMode;
    /// <summary>
    /// Static, so every instance shares the last credential fetched for a visualstudio.com URL;
    /// each lookup resets it to null first.
    /// </summary>
    private static Credential m_vsoCredentials;
    private string m_login = string.Empty;
    private string m_pswd = string.Empty;
    private string m_passphrase = string.Empty;
    private string m_keyPairPath = string.Empty;
    /// <summary>
    /// The URL after trimming its trailing slash, before the repository name is appended;
    /// CreateInstance passes it back as "url" so that the new instance rebuilds the same full URL.
    /// </summary>
    private string m_server = string.Empty;
    private string m_url = string.Empty;
    private string m_repository = string.Empty;
    /// <summary>
    /// Stays NONE until Login picks a mode; TryToClone rejects NONE as an unexpected mode.
    /// </summary>
    private GitControlImplementor.ConnectionMode m_sessionMode = GitControlImplementor.ConnectionMode.NONE;

    public GitControlImplementor.ConnectionMode SessionMode
    {
      get
      {
        return this.m_sessionMode;
      }
    }

    internal GitControlImplementor(TempStorageManager manager)
    {
      this.TempStorageManager = manager;
      // Resolver setup runs once per construction, before any NGit type is used through this
      // instance.
      AssemblyResolver.SetupAssemblyResolver();
    }

    internal TempStorageManager TempStorageManager { get; private set; }

    internal NGit.Api.Git Client
    {
      get
      {
        return this.m_client;
      }
    }

    private void SetSessionMode(GitControlImplementor.ConnectionMode mode)
    {
      this.m_sessionMode = mode;
    }

    /// <summary>
    /// Has effect only if called before Login.
    /// </summary>
    internal void SetTestMode()
    {
      this.m_testMode = true;
    }

    /// <summary>
    /// Resets the global SSH session factory to empty credentials, closes the repository and its
    /// object database, and clears the login, password and URL; the passphrase, key path, server
    /// and session mode are kept.
    /// </summary>
    public override void Logout()
    {
      try
      {
        Logger.Info("Logout method started for: {0} with username: {1}", this.m_url, this.m_login);
        SshSessionFactory.SetInstance(new GitSessionFactoryEmptyCredentials());
        if (this.m_client != null)
        {
          this.m_client.GetRepository().Close();
          this.m_client.GetRepository().ObjectDatabase.Close();
          this.m_client = null;
        }
        this.m_login = string.Empty;
        this.m_pswd = string.Empty;
        this.m_url = string.Empty;
      }
      catch (Exception ex)
      {
        Logger.Exception(ex);
        throw;
      }
    }

    /// <summary>
    /// Fills the connection fields, then chooses the mode: the ssh flag wins over the URL form,
    /// then http/https, then file:, and anything else fails with URL_INVALID. Each branch installs
    /// the SshSessionFactory that NGit uses for later transport calls. Outside test mode it opens
    /// the working copy at localRepositoryPath, falling back to a clone when none exists there. If
    /// HEAD does not resolve, it then makes an initial commit and pushes it.
    /// </summary>
    [EnvironmentPermission(SecurityAction.LinkDemand)]
    protected override void Login(ConnectionParameters connectionParameters, string localRepositoryPath, bool connectToRemote, int timeout = 10, bool browse = false, bool file = false, bool ssh = false)
    {
      try
      {
        Logger.Info("Login method started");
        this.m_login = connectionParameters.GetValue("login");
        this.m_pswd = connectionParameters.GetValue("password");
        this.m_localPath = localRepositoryPath;
        this.m_activebranch = connectionParameters.GetValue("branch");
        this.m_url = PathHelper.Normalize(connectionParameters.GetValue("url"), PathNormalizeType.RemoteDelimiter);
        this.m_repository = connectionParameters.GetValue("repository");
        if (this.m_url.Substring(this.m_url.Length - 1, 1).Equals("/"))
          this.m_url = this.m_url.Remove(this.m_url.Length - 1);
        // Saved before the repository name is appended, for CreateInstance.
        this.m_server = this.m_url;
        if (ssh)
        {
          if (!string.IsNullOrEmpty(this.m_repository))
            this.m_url = PathHelper.Combine(this.m_url, this.m_repository, PathNormalizeType.RemoteDelimiter);
          this.m_sessionMode = GitControlImplementor.ConnectionMode.SSH;
          this.m_passphrase = connectionParameters.GetValue("passphrase");
          this.m_keyPairPath = connectionParameters.GetValue("keypairpath");
          try
          {
            // The factory carries the passphrase and key pair path; a missing key pair surfaces as
            // KeyPairNotFoundException and is turned into an AuthenticationException.
            SshSessionFactory.SetInstance(new GitSessionFactorySSHCredentials()
            {
              Passphrase = connectionParameters.GetValue("passphrase"),
              KeyPairPath = connectionParameters.GetValue("keypairpath")
            });
          }
          catch (KeyPairNotFoundException ex)
          {
            Logger.Exception(ex);
            throw new AuthenticationException(Resources.KEY_PAIR_NOT_FOUND);
          }
          catch (Exception ex)
          {
            Logger.Exception(ex);
            throw;
          }
        }
        else if (this.IsHTTPUrl())
        {
          this.m_sessionMode = GitControlImplementor.ConnectionMode.HTTPS;
          Logger.Info("Login info: Username: {0}, Url: {1}, Local path: {2}", this.m_login, this.m_url, this.m_localPath);
          // For visualstudio.com URLs the password is replaced by a credential obtained through
          // the ALM authentication library, and the login is taken from it only when none was
          // given. If no credential is found, an AuthenticationException is thrown.
          if (this.IsVisualStudioUrl())
          {
            // The lookup uses the URL before the repository name is appended.
            this.GetVisualStudioOnlineCredential(new TargetUri(this.m_url));
            if (null != m_vsoCredentials)
            {
              if (string.IsNullOrEmpty(this.m_login))
                this.m_login = m_vsoCredentials.Username;
              this.m_pswd = m_vsoCredentials.Password;
            }
            else
            {
              throw new AuthenticationException(string.Format(Resources.AUTH_VSO_DENIED, this.m_url));
            }
          }
          if (!string.IsNullOrEmpty(this.m_repository))
            this.m_url = PathHelper.Combine(this.m_url, this.m_repository, PathNormalizeType.RemoteDelimiter);
          SshSessionFactory.SetInstance(new GitSessionFactoryCustomCredentials(this.m_login, this.m_pswd));
        }
        else if (this.IsLocalDirectory())
        {
          // IsLocalDirectory has already stripped the prefix and appended the repository, so m_url
          // is a filesystem path here. It must exist, open as a Git repository and have core.bare
          // true (absent counts as false); otherwise InvalidArgumentException is thrown.
          if (!Directory.Exists(this.m_url))
            throw new InvalidArgumentException(Resources.DIRECTORY_DOES_NOT_EXIST, new object[] { this.m_url });
          try
          {
            // This client on the bare repository is used only for the check; outside test mode,
            // the working-copy client below replaces it.
            this.m_client = NGit.Api.Git.Open(new FilePath(this.m_url));
            if (!this.m_client.GetRepository().GetConfig().GetBoolean("core", null, "bare", false))
              throw new InvalidArgumentException(Resources.NOT_BARE_REPOSITORY, new object[] { this.m_url });
          }
          catch (RepositoryNotFoundException ex)
          {
            Logger.Exception(ex);
            throw new InvalidArgumentException(Resources.NOT_GIT_DIRECTORY, new object[] { this.m_url });
          }
          this.m_sessionMode = GitControlImplementor.ConnectionMode.LOCAL;
          SshSessionFactory.SetInstance(new GitSessionFactoryCustomCredentials(this.m_login, this.m_pswd));
        }
        else
        {
          throw new InvalidArgumentException(Resources.URL_INVALID, new object[] { this.m_url });
        }
      }
      catch (Exception ex)
      {
        Logger.Exception(ex);
        throw;
      }
      if (this.m_testMode)
        return;
      try
      {
        // Opening throws RepositoryNotFoundException when localRepositoryPath holds no repository
        // yet, and that routes to a clone instead.
        this.m_client = NGit.Api.Git.Open(new FilePath(this.m_localPath));
        // Runs before the config is rewritten, so a working copy whose remote points elsewhere is
        // refused without being modified.
        this.CompareRemoteWithUrl();
        this.SetAutoclrf(false);
        this.MapMasterToOrigin();
        // ls-remote makes a round trip that checks that the remote is reachable with the installed
        // credentials.
        if (connectToRemote)
          this.m_client.LsRemote().Call();
      }
      catch (RepositoryNotFoundException)
      {
        this.TryToClone(this.m_localPath, timeout);
      }
      catch (NullReferenceException ex)
      {
        Logger.Exception(ex);
        // DeleteEmptyRepository removes the local files only when HEAD does not resolve, so an
        // existing populated working copy survives a failed connection.
        this.DeleteEmptyRepository(this.m_localPath);
        throw new AuthenticationException(Resources.COULD_NOT_CONNECT);
      }
      catch (JGitInternalException ex)
      {
        Logger.Exception(ex);
        this.DeleteEmptyRepository(this.m_localPath);
        throw new AuthenticationException(Resources.AUTH_ACCESS_DENIED);
      }
      catch (Exception ex)
      {
        Logger.Exception(ex);
        this.DeleteEmptyRepository(this.m_localPath);
        throw new AuthenticationException(Resources.COULD_NOT_CONNECT_MESSAGE, new object[] { ex.Message });
      }
      try
      {
        // Cloning an empty remote leaves no HEAD; a first commit by LoginName with an empty email
        // is created and pushed, so the branch has a commit.
        if (this.m_client.GetRepository().Resolve(NGit.Constants.HEAD) == null)
        {
          this.m_client.Commit().SetAuthor(this.LoginName, string.Empty).SetCommitter(this.LoginName, string.Empty).SetMessage(Resources.INIT_COMMIT_MESSAGE).Call();
          this.m_client.Push().Call();
        }
      }
      catch (Exception ex)
      {
        Logger.Exception(ex);
        // Unlike the earlier failures, this removes the working copy whenever a client is open,
        // whether or not HEAD resolves.
        this.DeleteRepository(this.m_localPath);
        // The inner exception's message is appended after ": " when present.
        if (ex.InnerException != null)
          throw new UnexpectedException(Resources.REPOSITORY_INIT_ERROR, new object[] { ex.Message + ": " + ex.InnerException.Message });
        throw new UnexpectedException(Resources.REPOSITORY_INIT_ERROR, new object[] { ex.Message });
      }
    }

    /// <summary>
    /// Opens another working copy at localpath on the given branch with this instance's
    /// credentials. url is m_server rather than m_url because Login appends the repository itself,
    /// and ssh mirrors the current session mode. The new instance always connects to the remote,
    /// with timeout 10.
    /// </summary>
    internal GitControlImplementor CreateInstance(string localpath, string branch)
    {
      ConnectionParameters connectionParameters = new ConnectionParameters(string.Empty)
      {
        { "login", this.m_login },
        { "password", this.m_pswd },
        { "url", this.m_server },
        { "repository", this.m_repository },
        { "branch", branch },
        { "passphrase", this.m_passphrase },
        { "keypairpath", this.m_keyPairPath }
      };
      GitControlImplementor implementor = new GitControlImplementor(new TempStorageManager(localpath));
      implementor.Login(connectionParameters, localpath, true, 10, false, false, this.m_sessionMode == GitControlImplementor.ConnectionMode.SSH);
      return implementor;
    }

    /// <summary>
    /// Clones m_url into m_localPath. Then, for non-local modes on a branch other than master, it
    /// creates a tracking branch from OriginActivebranch and checks it out. Each failure is mapped
    /// to an AuthenticationException or InvalidArgumentException after cleaning up.
    /// </summary>
    private void TryToClone(string localPath, int timeout)
    {
      try
      {
        switch (this.m_sessionMode)
        {
          case GitControlImplementor.ConnectionMode.HTTPS:
          case GitControlImplementor.ConnectionMode.LOCAL:
            // HTTPS and LOCAL clones pass the timeout; the SSH clone uses NGit's default.
            this.m_client = NGit.Api.Git.CloneRepository().SetTimeout(timeout).SetURI(this.m_url).SetDirectory(new FilePath(this.m_localPath)).Call();
            break;
          case GitControlImplementor.ConnectionMode.SSH:
            this.m_client = NGit.Api.Git.CloneRepository().SetURI(this.m_url).SetDirectory(new FilePath(this.m_localPath)).Call();
            break;
          default:
            throw new InvalidArgumentException(Resources.UNEXPECTED_CONNECTION_MODE);
        }
        // LOCAL clones stay on the branch the clone checked out, even when another branch is
        // active.
        if (!this.Activebranch.Equals(NGit.Constants.MASTER) && this.m_sessionMode != GitControlImplementor.ConnectionMode.LOCAL)
        {
          this.m_client.BranchCreate().SetName(this.Activebranch).SetStartPoint(this.OriginActivebranch).SetUpstreamMode(CreateBranchCommand.SetupUpstreamMode.TRACK).Call();
          this.m_client.Checkout().SetName(this.Activebranch).Call();
        }
        // Applied after the clone because the clone writes a fresh config.
        this.SetAutoclrf(false);
      }
      catch (NullReferenceException ex)
      {
        Logger.Exception(ex);
        this.DeleteEmptyRepository(this.m_localPath);
        throw new AuthenticationException(Resources.COULD_NOT_CONNECT);
      }
      catch (JGitInternalException ex)
      {
        // NGit refuses a non-empty target; the error is recognized by matching the formatted
        // NOT_EMPTY_DIR text with the directory name. The directory is then cleaned and the clone
        // retried through recursion.
        if (ex.Message.Equals(string.Format(Resources.NOT_EMPTY_DIR, new DirectoryInfo(this.m_localPath).Name)))
        {
          IOHelper.CleanDirectory(localPath, true);
          this.TryToClone(localPath, timeout);
          return;
        }
        // Captured first because DeleteEmptyRepository can call Logout, which clears m_url before
        // the message is built.
        string url = this.m_url;
        Logger.Exception(ex);
        this.DeleteEmptyRepository(this.m_localPath);
        // The inner message text separates a malformed URL from an authentication failure.
        if (ex.InnerException != null && (ex.InnerException.Message.Contains("Invalid URL") || ex.InnerException.Message.Contains("URI not supported") || ex.InnerException.Message.Contains("is not a valid repository name")))
          throw new InvalidArgumentException(Resources.URL_INVALID, new object[] { url });
        throw new AuthenticationException(Resources.AUTH_ACCESS_DENIED);
      }
      catch (UnsupportedCredentialItem ex)
      {
        Logger.Exception(ex);
        this.DeleteEmptyRepository(this.m_localPath);
        // NGit asking for a passphrase means the SSH key needed one that was empty or wrong.
        if (ex.Message.Contains("Passphrase for "))
          throw new AuthenticationException(Resources.PASSPHRASE_EMPTY_OR_INVALID, new object[] { ex.Message });
        throw new AuthenticationException(Resources.COULD_NOT_CONNECT_MESSAGE, new object[] { ex.Message });
      }
      catch (Exception ex)
      {
        Logger.Exception(ex);
        this.DeleteEmptyRepository(this.m_localPath);
        throw new AuthenticationException(Resources.COULD_NOT_CONNECT_MESSAGE, new object[] { ex.Message });
      }
    }

    public string RemoteUrl
    {
      get
      {
        return this.m_url;
      }
    }

    /// <summary>
    /// Installs a credentials factory from the login and password in connectionString, closes the
    /// old client and opens localRepositoryPath. On any failure it logs and returns false; if the
    /// old client was already closed, m_client is left null.
    /// </summary>
    [EnvironmentPermission(SecurityAction.LinkDemand)]
    public override bool SetClientLocalPath(string localRepositoryPath, string connectionString)
    {
      try
      {
        Logger.Info("SetClientLocalPath method started");
        // If the current repository directory is the requested path or its .git folder, the open
        // client is reused.
        if (this.m_client != null && IsSameRepository(this.m_client.GetRepository().Directory.ToString(), localRepositoryPath))
          return true;
        ConnectionParameters connectionParameters = new ConnectionParameters(connectionString);
        SshSessionFactory.SetInstance(new GitSessionFactoryCustomCredentials(connectionParameters.GetValue("login"), connectionParameters.GetValue("password")));
        if (this.m_client != null)
        {
          this.m_client.GetRepository().Close();
          this.m_client.GetRepository().ObjectDatabase.Close();
          this.m_client = null;
        }
        this.m_client = NGit.Api.Git.Open(new FilePath(localRepositoryPath));
        return true;
      }
      catch (Exception ex)
      {
        Logger.Exception(ex);
        return false;
      }
    }

    /// <summary>
    /// Compares full paths, case-sensitively, with trailing separators removed. The repository
    /// directory "C:\repo\.git" matches a request for "C:\repo\" because the trimmed request
    /// combined with ".git" equals it.
    /// </summary>
    private static bool IsSameRepository(string repositoryDirectory, string path)
    {
      string dir = Path.GetFullPath(repositoryDirectory).TrimEnd('\\', '/');
      string requested = Path.GetFullPath(path).TrimEnd('\\', '/');
      return dir.Equals(requested, StringComparison.Ordinal) || dir.Equals(Path.Combine(requested, ".git"), StringComparison.Ordinal);
    }

    protected override ISourceControlFolder CreateRoot()
    {
      try
      {
        Logger.Info("CreateRoot method started");
        // The root folder item wraps m_localPath and is handed this instance.
        return GitControlItem.CreateInstance(new RepositoryItemEntity(this.m_localPath, Enums.ItemType.Folder), null, this) as ISourceControlFolder;
      }
      catch (Exception ex)
      {
        Logger.Exception(ex);
        throw;
      }
    }

    protected override ISourceControlChangeSet CreateChangeset()
    {
      return new GitControlChangeSet(this);
    }

    public override string Version
    {
      get
      {
        // Reports the NGit assembly's version, not this component's.
        return Assembly.GetAssembly(typeof (NGit.Api.Git)).GetName().Version.ToString();
      }
    }

    public override string LoginName
    {
      get
      {
        return this.m_login;
      }
    }

    /// <summary>
    /// The getter reads from Root and gives an empty string without one; the setter stores the path
    /// and then needs Root to be non-null to push it there.
    /// </summary>
    public override string LocalPath
    {
      get
      {
        if (this.Root == null)
          return string.Empty;
        return this.Root.LocalPath;
      }
      set
      {
        this.m_localPath = value;
        this.Root.SetLocalPath(this.m_localPath, true);
      }
    }

    public override bool IsLabelsSupported
    {
      get
      {
        return true;
      }
    }

    public override int CommentMaxLength
    {
      get
      {
        return COMMENT_MAX_LENGTH;
      }
    }

    public override string Activebranch
    {
      get
      {
        return this.m_activebranch;
      }
      set
      {
        this.m_activebranch = value;
      }
    }

    public string OriginActivebranch
    {
      get
      {
        // The active branch name prefixed with Utils.Constants.ORIGIN, used as the clone's start
        // point and as the remote ref in CheckRemoteChanges.
        return Utils.Constants.ORIGIN + this.Activebranch;
      }
    }

    /// <summary>
    /// Returns the branch names found both among the remote's ls-remote heads and among the local
    /// remote-tracking refs after a pull. Reading it pulls and pushes, so it touches both the
    /// working copy and the remote. Any failure is logged and returns the list built so far,
    /// possibly empty.
    /// </summary>
    public override List<string> BranchesList
    {
      get
      {
        List<string> branches = new List<string>();
        try
        {
          List<string> remoteBranches = new List<string>();
          foreach (Ref remoteRef in this.m_client.LsRemote().Call())
          {
            string name = remoteRef.GetName();
            if (name.Contains("heads"))
            {
              // Takes the text after the last "heads/": "refs/heads/feature/x" gives "feature/x".
              int index = name.LastIndexOf("heads/", StringComparison.Ordinal);
              name = name.Substring(index + "heads/".Length);
              if (!remoteBranches.Contains(name))
                remoteBranches.Add(name);
            }
          }
          // The pull refreshes the remote-tracking refs listed next.
          this.m_client.Pull().Call();
          foreach (Ref localRef in this.m_client.BranchList().SetListMode(ListBranchCommand.ListMode.REMOTE).Call())
          {
            string name = localRef.GetName();
            // "refs/remotes/origin/dev" gives "dev"; duplicates are skipped.
            int index = name.LastIndexOf("origin/", StringComparison.Ordinal);
            name = name.Substring(index + "origin/".Length);
            if (remoteBranches.Contains(name) && !branches.Contains(name))
              branches.Add(name);
          }
          this.m_client.Push().Call();
        }
        catch (Exception ex)
        {
          Logger.Error("Error while retrieving branch information: {0}", ex.Message);
        }
        return branches;
      }
    }

    /// <summary>
    /// Fetches, then diffs the tree of the local branch ref against the tree of its origin ref,
    /// with rename detection and the default text comparator. Each entry becomes a DiffEntity built
    /// with the shared formatter and stream.
    /// </summary>
    public List<DiffEntity> CheckRemoteChanges()
    {
      this.Client.Fetch().Call();
      Repository repository = this.Client.GetRepository();
      Ref localRef = repository.GetRef(this.Activebranch);
      Ref remoteRef = repository.GetRef(this.OriginActivebranch);
      RevWalk revWalk = new RevWalk(repository);
      List<DiffEntity> diffs;
      using (DiffOutputStream stream = new DiffOutputStream())
      {
        DiffFormatter formatter = new DiffFormatter(stream);
        formatter.SetRepository(repository);
        formatter.SetDiffComparator(RawTextComparator.DEFAULT);
        formatter.SetDetectRenames(true);
        // ToList forces every DiffEntity to be built while the stream is still open inside the
        // using block.
        diffs = formatter.Scan(revWalk.ParseCommit(localRef.GetObjectId()).Tree, revWalk.ParseCommit(remoteRef.GetObjectId()).Tree)
          .Select(diffEntry => new DiffEntity(diffEntry, formatter, stream))
          .ToList();
        formatter.Flush();
        formatter.Release();
      }
      return diffs;
    }

    /// <summary>
    /// Returns without deleting when HEAD resolves. With no client open, or an unresolved HEAD, it
    /// logs out, clears the subdirectories of repositoryPath and removes its .git folder.
    /// </summary>
    private void DeleteEmptyRepository(string repositoryPath)
    {
      if (this.m_client?.GetRepository().Resolve(NGit.Constants.HEAD) != null)
        return;
      this.Logout();
      this.ClearDirectory(repositoryPath);
      if (Directory.Exists(repositoryPath + "\\.git"))
        Directory.Delete(repositoryPath + "\\.git", true);
    }

    /// <summary>
    /// Needs an open client but ignores HEAD, so it also removes a populated working copy.
    /// </summary>
    private void DeleteRepository(string repositoryPath)
    {
      if (this.m_client == null)
        return;
      this.Logout();
      this.ClearDirectory(repositoryPath);
      if (Directory.Exists(repositoryPath + "\\.git"))
        Directory.Delete(repositoryPath + "\\.git", true);
    }

    /// <summary>
    /// Recursively deletes every subdirectory of targetDirectory, resetting each file's attributes
    /// to Normal so read-only files can be deleted. Files sitting directly in targetDirectory stay
    /// in place.
    /// </summary>
    private void ClearDirectory(string targetDirectory)
    {
      foreach (string directory in Directory.GetDirectories(targetDirectory))
      {
        foreach (string filePath in Directory.GetFiles(directory))
        {
          File.SetAttributes(filePath, FileAttributes.Normal);
          File.Delete(filePath);
        }
        this.ClearDirectory(directory);
        Directory.Delete(directory);
      }
    }

    private void SetAutoclrf(bool value)
    {
      // Writes core.autocrlf = false to the repository config and saves it, so checkouts keep line
      // endings as stored.
      StoredConfig config = this.m_client.GetRepository().GetConfig();
      config.SetBoolean("core", null, "autocrlf", false);
      config.Save();
    }

    /// <summary>
    /// Sets branch.master and branch.&lt;active&gt; to remote origin, each merging refs/heads/ of
    /// its own name; when the active branch is master, the second pair rewrites the same values.
    /// </summary>
    public void MapMasterToOrigin()
    {
      StoredConfig config = this.m_client.GetRepository().GetConfig();
      config.SetString("branch", "master", "remote", "origin");
      config.SetString("branch", "master", "merge", "refs/heads/master");
      config.SetString("branch", this.Activebranch, "remote", "origin");
      config.SetString("branch", this.Activebranch, "merge", "refs/heads/" + this.Activebranch);
      config.Save();
    }

    private void CompareRemoteWithUrl()
    {
      string remoteUrl = this.m_client.GetRepository().GetConfig().GetString(Utils.Constants.CONFIG_REMOTE_PARAM_NAME, Utils.Constants.CONFIG_REMOTE_PARAM_DEFAULT_VALUE, Utils.Constants.CONFIG_URL_PARAM_NAME);
      remoteUrl = PathHelper.Normalize(remoteUrl, PathNormalizeType.RemoteDelimiter);
      if (string.IsNullOrEmpty(remoteUrl))
        return;
      if (remoteUrl.StartsWith(LOCAL_CONNECTION_PROTOCOL) && this.m_url.StartsWith(LOCAL_CONNECTION_PROTOCOL))
      {
        string remotePath = remoteUrl.ToLower().Replace(LOCAL_CONNECTION_PROTOCOL, string.Empty);
        string urlPath = this.m_url.ToLower().Replace(LOCAL_CONNECTION_PROTOCOL, string.Empty);
        while (remotePath.StartsWith("/"))
          remotePath = remotePath.Remove(0, 1);
        while (urlPath.StartsWith("/"))
          urlPath = urlPath.Remove(0, 1);
        if (!urlPath.Equals(remotePath))
          throw new AuthenticationException(Resources.AUTH_FAILED_REFER_TO_ANOTHER_REMOTE, new object[] { this.LocalPath, this.m_url });
      }
      else if (!this.m_url.ToLower().Equals(remoteUrl.ToLower()))
      {
        throw new AuthenticationException(Resources.AUTH_FAILED_REFER_TO_ANOTHER_REMOTE, new object[] { this.LocalPath, this.m_url });
      }
    }

    /// <summary>
    /// Case-sensitive scheme check on m_url.
    /// </summary>
    private bool IsHTTPUrl()
    {
      if (!this.m_url.StartsWith("https://"))
        return this.m_url.StartsWith("http://");
      return true;
    }

    private bool IsSSHUrl()
    {
      if (!this.m_url.StartsWith("git@"))
        return this.m_url.StartsWith("ssh://");
      return true;
    }

    private bool IsLocalDirectory()
    {
      if (!this.m_url.StartsWith(LOCAL_CONNECTION_PROTOCOL))
        return false;
      this.m_url = this.m_url.Replace(LOCAL_CONNECTION_PROTOCOL, string.Empty);
      bool rooted = this.m_url.StartsWith("/");
      while (this.m_url.StartsWith("/"))
        this.m_url = this.m_url.Remove(0, 1);
      // Where paths are rooted at "/", the full path keeps its root.
      if (rooted && Path.DirectorySeparatorChar == '/')
        this.m_url = "/" + this.m_url;
      if (!string.IsNullOrEmpty(this.m_repository))
        this.m_url = PathHelper.Combine(this.m_url, this.m_repository, PathNormalizeType.RemoteDelimiter);
      return true;
    }

    private bool IsVisualStudioUrl()
    {
      // A plain substring match, so any URL containing that host text counts.
      return this.m_url.Contains(".visualstudio.com/");
    }

    /// <summary>
    /// Leaves its result in m_vsoCredentials, null when no valid credential is found. In test mode,
    /// any host except "invalid.visualstudio.com" gets a fixed credential. Otherwise the library
    /// picks an MSA or AAD authority. Either way, a stored credential is validated first; if that
    /// fails, an interactive logon is tried and then validated. A NullReferenceException during
    /// this becomes AUTH_FAILED_TO_GET_AUTHORITY.
    /// </summary>
    private void GetVisualStudioOnlineCredential(TargetUri target)
    {
      VstsTokenScope scope = VstsTokenScope.CodeWrite | VstsTokenScope.PackagingRead;
      SecretStore secretStore = new SecretStore(GIT_NAMESPACE, null, null, Secret.UriToName);
      m_vsoCredentials = null;
      if (this.m_testMode)
      {
        if (!target.ActualUri.AbsoluteUri.Contains("invalid.visualstudio.com"))
          m_vsoCredentials = new Credential("user", "token");
        return;
      }
      try
      {
        BaseAuthentication authentication = BaseVstsAuthentication.GetAuthentication(target, scope, secretStore);
        if (authentication is VstsMsaAuthentication)
        {
          VstsMsaAuthentication msaAuth = new VstsMsaAuthentication(scope, secretStore);
          // The async work runs on the thread pool, and Wait blocks the caller until it finishes;
          // an exception inside comes back wrapped in an AggregateException.
          Task.Run(async () =>
          {
            Credential credentialToTry = msaAuth.GetCredentials(target);
            bool isValid = credentialToTry != null && await msaAuth.ValidateCredentials(target, credentialToTry);
            if (!isValid)
            {
              credentialToTry = await msaAuth.InteractiveLogon(target, true);
              isValid = credentialToTry != null && await msaAuth.ValidateCredentials(target, credentialToTry);
            }
            if (isValid)
              m_vsoCredentials = credentialToTry;
          }).Wait();
        }
        else if (authentication is VstsAadAuthentication)
        {
          // Guid.Empty is passed as the tenant identifier.
          VstsAadAuthentication aadAuth = new VstsAadAuthentication(Guid.Empty, scope, secretStore);
          Task.Run(async () =>
          {
            Credential credentialToTry = aadAuth.GetCredentials(target);
            bool isValid = credentialToTry != null && await aadAuth.ValidateCredentials(target, credentialToTry);
            if (!isValid)
            {
              credentialToTry = await aadAuth.InteractiveLogon(target, true);
              isValid = credentialToTry != null && await aadAuth.ValidateCredentials(target, credentialToTry);
            }
            if (isValid)
              m_vsoCredentials = credentialToTry;
          }).Wait();
        }
      }
      catch (NullReferenceException)
      {
        throw new AuthenticationException(Resources.AUTH_FAILED_TO_GET_AUTHORITY);
      }
    }

    protected override ISourceControlBranch CreateBranch()
    {
      return new GitControlBranch(this);
    }

    protected override ISourceControlMerge CreateMerge()
    {
      return new GitControlMerge(this);
    }

    /// <summary>
    /// NONE is the state before Login chooses a mode.
    /// </summary>
    public enum ConnectionMode
    {
      HTTPS,
      SSH,
      LOCAL,
      NONE,
    }
  }
}
