/*
 * Builds the mapping between database objects and source control files and handles the repository
 * connection behind it. ScFileContainer walks a repository folder tree into a path-keyed
 * dictionary; BindFile then claims entries for database objects, and AddObjects turns whatever was
 * left unclaimed into repository-only items. SyncObject holds one row of that mapping and derives
 * its status and action from which side it was found on. SrcControlWrapper logs in through a
 * driver's implementor, checks the working folder for one product, and turns connection failures
 * into user-facing messages.
 */
using SelsaRen.Common.SourceControl.Interfaces;
using SelsaRen.Common.SourceControl.Interfaces.Types;
using SelsaRen.Common.SourceControl.UI.Properties;
using DevExpress.XtraEditors;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
namespace SelsaRen.Common.SourceControl.UI.Core
{
    /// <summary>
    /// Wraps a decryption failure under a fixed message, keeping the underlying exception as the
    /// inner one.
    /// </summary>
    internal class DecryptionFailedException : Exception
    {
        public DecryptionFailedException()
        { }

        public DecryptionFailedException(Exception innerException)
            : base("Decryption failed", innerException)
        { }
    }

    /// <summary>
    /// Contract for collecting files, copying them locally and adding the unmatched ones to a
    /// shared bag; GetFiles is expected to run before BindFile and AddObjects.
    /// </summary>
    internal abstract class FileContainerBase
    {
        public abstract void GetFiles();

        public abstract bool CopyFilesToLocalSourceControlFolder(bool isNative);
            
        public abstract void AddObjects(ConcurrentBag<SyncObject> list);

        /// <summary>
        /// The base only records the relative path; overrides add the lookup against the collected
        /// files.
        /// </summary>
        public virtual void BindFile(string relativeFilePath, SyncObject obj)
        {
            obj.RelativePath = relativeFilePath;
        }
    }

    /// <summary>
    /// Repository-backed container: GetFiles fills m_dic from the root folder, BindFile removes
    /// each matched entry, and AddObjects drains the rest.
    /// </summary>
    internal class ScFileContainer : FileContainerBase
    {
        private readonly ISourceControlFolder m_projectRoot;
        /// <summary>
        /// Keyed by full repository path, compared without regard to case, so paths differing only
        /// in letter case count as one file.
        /// </summary>
        private readonly ConcurrentDictionary<string/*scPath*/, ISourceControlFile> m_dic = new ConcurrentDictionary<string, ISourceControlFile>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Static, so one lock is shared across every container instance and every recursive task
        /// filling a dictionary.
        /// </summary>
        private static readonly object s_lockerGetFilesDict = new object();

        public ScFileContainer(ISourceControlFolder rootFolder)
        {
            // The root is required because every path lookup and the local copy both start from
            // it.
            if (default(ISourceControlFolder) == rootFolder)
                throw new ArgumentNullException("rootFolder");

            m_projectRoot = rootFolder;
        }

        #region FileContainerBase Members

        /// <summary>
        /// Looks the object's file up under the root; on a hit the entry is removed, so it can't be
        /// claimed twice nor reappear in AddObjects. Setting SCItem also sets the object's mapping
        /// status.
        /// </summary>
        public override void BindFile(string fileName, SyncObject obj)
        {
            base.BindFile(fileName, obj);

            // Normalises to forward slashes; for example a root path of "$/Proj" and
            // "Tables\dbo.T.sql" give "$/Proj/Tables/dbo.T.sql".
            string filePath = m_projectRoot.RepositoryPath + "/" + fileName.Replace('\\', '/');

            // If another thread removes the entry between this check and TryRemove, SCItem is left
            // unchanged.
            if (m_dic.ContainsKey(filePath))
            {
                ISourceControlFile file;
                if (m_dic.TryRemove(filePath, out file))
                    obj.SCItem = file.Name;
            }
            else
                obj.SCItem = string.Empty;
        }

        public override void GetFiles()
        {
            // Clearing first means a repeat call reflects only the current repository contents.
            m_dic.Clear();
            GetFiles(m_projectRoot, m_dic);
        }

        public override bool CopyFilesToLocalSourceControlFolder(bool isNative)
        {
            return CopyFilesToLocalSourceControlFolder(m_projectRoot, isNative);
        }

        public override void AddObjects(ConcurrentBag<SyncObject> list)
        {
            // When called after BindFile, only files that no database object claimed are still
            // here; each becomes a NotInDatabase item.
            foreach (ISourceControlFile file in m_dic.Values)
            {
                SyncObject item = new SyncObject(file.Name);
                list.Add(item);
            }

            // Emptied so a second call adds nothing unless GetFiles runs again.
            m_dic.Clear();
        }

        #endregion

        #region Statics

        /// <summary>
        /// Fetches the folder's contents from the repository. Returns false when there is no
        /// response or when it reports an error or warning (after showing the message to the user),
        /// and true for an empty or clean response.
        /// </summary>
        private static bool CopyFilesToLocalSourceControlFolder(ISourceControlFolder parent, bool isNative)
        {
            ISourceControlResponse response = parent.Get(true, true);
            if (default(ISourceControlResponse) == response)
                return false;

            if (response.IsEmpty)
                return true;

            // A response that is neither an error nor a warning counts as success.
            if (!(response.IsError || response.IsWarning))
                return true;

            String errorMsg = response.ErrorMessage;

            MetroMessageSC.Warning(errorMsg, MessageBoxButtons.OK);
            return false;
        }

        /// <summary>
        /// Recursively collects every file under parent into dicParam, keyed by repository path.
        /// Each subfolder is walked on its own long-running task, so every level of the tree fans
        /// out in parallel.
        /// </summary>
        private static void GetFiles(ISourceControlFolder parent, ConcurrentDictionary<string/*scPath*/, ISourceControlFile> dicParam)
        {
            var taskList = new List<Task>();

            foreach (ISourceControlItem item in parent.Items)
            {
                if (item is ISourceControlFolder)
                {
                    // Copied into a per-iteration local so each task walks its own folder.
                    ISourceControlItem folder = item;
                    taskList.Add(Task.Factory.StartNew(() => { GetFiles((ISourceControlFolder)folder, dicParam); }, TaskCreationOptions.LongRunning));
                }
                else
                {
                    lock (s_lockerGetFilesDict)
                    {
                        // The file named after the DB_MONITOR_TRIGGER resource plus ".sql" is
                        // skipped, so it is never mapped or listed as repository-only.
                        if (string.Equals(item.Name, SelsaRen.Common.SC.Properties.Resource.DB_MONITOR_TRIGGER + ".sql"))
                            continue;

                        // TryAdd keeps the first entry seen for a path; a later duplicate,
                        // including one differing only in case, is dropped.
                        dicParam.TryAdd(item.RepositoryPath, item as ISourceControlFile);
                    }
                }
            }

            // Blocks until every subtree has been collected, so callers see a complete dictionary;
            // a failing child task surfaces here as an AggregateException.
            Task.WaitAll(taskList.ToArray());
        }
        #endregion
    }

    /// <summary>
    /// Keeps one live implementor and the last error text; IsConnected and RootFolder only report a
    /// usable repository after a successful Connect.
    /// </summary>
    internal class SrcControlWrapper
    {
        #region Fields 
        private string m_errorMsg = string.Empty;
        private ISourceControlImplementor m_implementor;
        private bool m_isConnected;
        #endregion

        #region Properties
        public bool IsConnected
        {
            get { return m_isConnected; }
        }

        public string ErrorMessage
        {
            get { return m_errorMsg; }
        }

        public ISourceControlFolder RootFolder
        {
            // Returns null whenever the last Connect did not succeed, even though an implementor
            // may still be assigned.
            get { return !IsConnected || (m_implementor == null) ? default(ISourceControlFolder) : m_implementor.Root; }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Copies the response's error text into ErrorMessage without changing the connection
        /// state.
        /// </summary>
        public void GetErrorMessage(ISourceControlResponse response)
        {
            m_errorMsg = response.ErrorMessage;
        }

        /// <summary>
        /// Replaces any previous implementor, logs in with the given connection info and refreshes
        /// it. Returns true only when login succeeds and, for the one product checked below, the
        /// working folder holds table or view folders; otherwise ErrorMessage explains why.
        /// </summary>
        public bool Connect(SelsaRen.Common.SC.SourceControlDriver driver, SelsaRen.Common.SC.ScConnectionInfo connectionInfo, int timeout = 10, bool browse = false, bool file = false, bool ssh = false)
        {
            ISourceControlImplementor implementor = driver.Implementor;
            bool success = false;
            // Cleared up front so a failed or aborted attempt never leaves a previous connection
            // reported as live.
            m_isConnected = false;

            // Logout failures are ignored because the old session is being discarded either way.
            if (m_implementor != null)
            {
                try
                {
                    m_implementor.Logout();
                }
                catch (Exception)
                {
                }

                m_implementor = null;
            }

            m_implementor = implementor;

            // The new implementor is logged out before login, and failures are ignored, so the
            // login starts without an earlier session.
            if (implementor != null)
            {
                try
                {
                    implementor.Logout();
                }
                catch (Exception)
                {
                }
            }

            try
            {
                // Login, Invalidate and the folder check run in one try so any failure is turned
                // into a message instead of escaping.
                m_implementor.Login(connectionInfo.ConnectionString, connectionInfo.WorkingFolder, true, timeout, browse, file, ssh);
                m_implementor.Invalidate();

                // For one product, a non-database, non-DACPAC source whose local folder exists
                // must contain object folders before the connection is accepted.
                if (driver.Descriptor.SourceControlType != SCNativeType.DACPAC && driver.Descriptor.SourceControlType != SCNativeType.Database && ProductInfoInternal.ProductName == "SelsaRen Data Diff" && System.IO.Directory.Exists(connectionInfo.SourceControlFolder))
                {
                    if (!browse)
                    {
                        string[] directories = System.IO.Directory.GetDirectories(connectionInfo.SourceControlFolder, "*", System.IO.SearchOption.TopDirectoryOnly);

                        int counter = 0;

                        foreach (string content in directories)
                        {
                            // Strips the folder prefix to get the relative name; for example
                            // "C:\repo\" is trimmed to "C:\repo", so "C:\repo\Tables" becomes
                            // "\Tables".
                            string folderName = content.Replace(connectionInfo.SourceControlFolder.TrimEnd('\\', '/'), string.Empty);
                            // Version-control metadata folders are excluded from the count.
                            if (!folderName.Contains(".svn") && !folderName.Contains(".hg")
                                && !folderName.Contains(".git"))
                            {
                                // Only names beginning with a backslash followed by Tables or
                                // Views count, which needs backslash-separated paths.
                                if (folderName.StartsWith("\\Tables") || folderName.StartsWith("\\Views"))
                                    counter++;
                            }
                        }

                        // With no such folder the method returns false, leaving the implementor
                        // assigned but m_isConnected false.
                        if (counter == 0)
                        {
                            m_errorMsg = GuiStrings.DATA_DIFF_EMPTY_REPO_MESSAGE;
                            return false;
                        }                 
                   }                   
                }

                m_isConnected = true;
                success = true;
            }
            catch (System.IO.FileNotFoundException fNFEx)
            {
                // A missing file is reported with the empty-repository message for one product and
                // with the exception text otherwise.
                if (ProductInfoInternal.ProductName == "SelsaRen Data Diff")
                    m_errorMsg = GuiStrings.DATA_DIFF_EMPTY_REPO_MESSAGE;
                else
                    m_errorMsg = fNFEx.Message;
            }
            catch (SelsaRen.Common.SourceControl.Exceptions.AuthenticationException exAuthEx)
            {
                // Authentication failures get the same mapping as any other failure; the shared
                // handler inspects the exception type itself.
                ThrowMessageBasedOnScSystem(connectionInfo, exAuthEx);
            }
            catch (Exception ex)
            {
                ThrowMessageBasedOnScSystem(connectionInfo, ex);
            }

            return success;
        }

        /// <summary>
        /// Despite its name it throws nothing: it sets m_errorMsg to a hint chosen from the source
        /// control type, the missing connection fields and the exception text, falling back to the
        /// raw message.
        /// </summary>
        private void ThrowMessageBasedOnScSystem(SelsaRen.Common.SC.ScConnectionInfo conn, Exception ex)
        {
            switch (conn.SourceControlType)
            {
                case "Subversion":
                    {
                        // Missing credentials are reported before the server or the error text are
                        // examined.
                        if (string.IsNullOrEmpty(conn.UserName) || string.IsNullOrEmpty(conn.Password))
                            m_errorMsg = GuiStrings.EnterSourceControlUserAndPass;
                        else
                        {
                            if (string.IsNullOrEmpty(conn.Server))
                                m_errorMsg = GuiStrings.EnterSourceControlRepository;
                            else
                            {
                                // An invalid URI or connection failure means a wrong repository; a
                                // non-existent revision means a wrong project whether or not a
                                // repository path was given.
                                if (ex.Message.Equals(GuiStrings.SVN_INVALID_URI) || ex.Message.StartsWith(GuiStrings.SVN_UNABLE_TO_CONNECT))
                                    m_errorMsg = string.Format(GuiStrings.SC_SYS_INCORRECT_REPOSITORY, conn.SourceControlType);
                                else if (!string.IsNullOrEmpty(conn.Server) && string.IsNullOrEmpty(conn.Repository) && ex.Message.Contains(GuiStrings.SVN_NON_EXISTENT_REVISION))
                                    m_errorMsg = string.Format(GuiStrings.SC_SYS_INCORRECT_PROJECT, conn.SourceControlType);
                                else if (!string.IsNullOrEmpty(conn.Server) && !string.IsNullOrEmpty(conn.Repository) && ex.Message.Contains(GuiStrings.SVN_NON_EXISTENT_REVISION))
                                    m_errorMsg = string.Format(GuiStrings.SC_SYS_INCORRECT_PROJECT, conn.SourceControlType);
                                else
                                    m_errorMsg = ex.Message;
                            }
                        }
                        break;
                    }
                case "Team Foundation Server":
                    {
                        // Authentication exceptions carrying the access-denied text show their own
                        // DisplayMessage; other access-denied errors ask for user and password.
                        if (ex is SelsaRen.Common.SourceControl.Exceptions.AuthenticationException && ex.Message.Contains(GuiStrings.TFS_ACCESS_DENIED))
                            m_errorMsg = (ex as SelsaRen.Common.SourceControl.Exceptions.AuthenticationException).DisplayMessage;
                        else if (ex.Message.Contains(GuiStrings.TFS_ACCESS_DENIED))
                            m_errorMsg = GuiStrings.EnterSourceControlUserAndPass;
                        else
                        {
                            if(string.IsNullOrEmpty(conn.Server))
                            {
                                m_errorMsg = GuiStrings.EnterSourceControlServer;
                            }
                            else
                            {
                                // Connection failures name the server and branch; a
                                // could-not-connect message reports the server as unavailable.
                                if (ex.Message.Contains("Unable to connect to this Team Foundation Server"))
                                    m_errorMsg = string.Format(GuiStrings.UNABLE_TO_CONNECT, conn.Server + "/" + conn.Branch);
                                else if (ex.Message.StartsWith(GuiStrings.TFS_COULD_NOT_CONNECT_TO_SERVER))
                                    m_errorMsg = string.Format(GuiStrings.TFS_SERVER_UNAVAILABLE, conn.SourceControlType);
                                else
                                    m_errorMsg = ex.Message;
                            }
                        }
                        break;
                    } 
                case "Git":
                    {
                        // Checks run in order, so the first match wins: credentials, SSH key or
                        // passphrase, repository address, invalid remote, branch, then the raw
                        // message.
                        if (conn.RepositoryType == Common.SC.RepositoryType.Web && ex.Message.Contains(Resources.NOT_AUTHORIZED))
                            m_errorMsg = GuiStrings.EnterSourceControlUserAndPass;
                        else if (conn.RepositoryType == Common.SC.RepositoryType.Ssh && (ex.Message.Contains("Key files not found at") || ex.Message.Contains("Passphrase for")))
                            m_errorMsg = GuiStrings.EnterSourceControlPassphrAndKeypair;
                        else if (string.IsNullOrEmpty(conn.Server) || ex.Message.Equals(GuiStrings.SVN_INVALID_URI) || ex.Message.Contains(Resources.STARTINDEX))
                            m_errorMsg = GuiStrings.EnterSourceControlRepository;
                        else if (ex.Message.Contains(Resources.INVALID_REMOTE) || ex.Message.Contains("The following URL is invalid") || ex.Message.Contains(GuiStrings.CannotConnectRepo))
                            m_errorMsg = string.Format(GuiStrings.SC_SYS_INCORRECT_REPOSITORY, conn.SourceControlType);
                        else if (string.IsNullOrEmpty(conn.Branch) || ex.Message.Contains("Branch name"))
                            m_errorMsg = Resources.BRANCH_FIELD_CANNOT_BE_EMPTY;
                        else if (ex.Message.Contains("Ref origin"))
                            m_errorMsg = Resources.INCORRECT_BRANCH_NAME;
                        else
                            m_errorMsg = ex.Message;
                        break;
                    } 
                case "Mercurial":
                    {
                        if (string.IsNullOrEmpty(conn.Server))
                            m_errorMsg = GuiStrings.EnterSourceControlRepository;
                        else if (ex.Message.Contains("abort: HTTP Error 404: Not Found") || ex.Message.Contains(Resources.INVALID_REMOTE) || ex.Message.Contains("abort: no suitable response from remote hg"))
                            m_errorMsg = string.Format(GuiStrings.SC_SYS_INCORRECT_REPOSITORY, conn.SourceControlType);
                        else
                            m_errorMsg = ex.Message;
                        break;
                    }
                case "Perforce":
                    {
                        // Reports the first empty field among host, depot and workspace before
                        // falling back to the exception text.
                        if (string.IsNullOrEmpty(conn.Server))
                            m_errorMsg = GuiStrings.ENTER_HOST_NAME;
                        else if (string.IsNullOrEmpty(conn.Depot))
                            m_errorMsg = GuiStrings.ENTER_DEPOT_NAME;
                        else if (string.IsNullOrEmpty(conn.Workspace))
                            m_errorMsg = GuiStrings.ENTER_WORKSPACE;
                        else
                            m_errorMsg = ex.Message;
                        break;
                    }
                case "Working folder":
                    {
                        if (string.IsNullOrEmpty(conn.Server))
                            m_errorMsg = GuiStrings.DIRECTORY_DOES_NOT_EXIST;
                        else
                            m_errorMsg = ex.Message;
                        break;
                    }
                // Any other type leaves m_errorMsg at its previous value.
                default:
                    {
                        break;
                    }
            }
        }

        /// <summary>
        /// Does nothing unless connected, so calling it twice is harmless; a Logout failure
        /// propagates with the flag still set.
        /// </summary>
        public void Disconnect()
        {
            if (m_isConnected)
            {
                m_implementor.Logout();
                m_isConnected = false;
            }
        }

        public ISourceControlFolder FindRepositoryNodeWhenTreeDoesntExpanded(string fullPath)
        {
            return FindRepositoryNodeWhenTreeDoesntExpanded(m_implementor, fullPath);
        }

        #endregion

        #region Statics
        /// <summary>
        /// Returns the root when fullPath equals its name, ignoring case; otherwise searches from
        /// the root and returns null when the match is missing or is not a folder.
        /// </summary>
        internal static ISourceControlFolder FindRepositoryNodeWhenTreeDoesntExpanded(ISourceControlImplementor scImplementor, string fullPath)
        {
            if (String.Equals(scImplementor.Root.Name, fullPath, StringComparison.OrdinalIgnoreCase))
                return scImplementor.Root;

            return scImplementor.Root.Find(fullPath) as ISourceControlFolder;
        }
        #endregion
    }



    /// <summary>
    /// One row of the database-to-repository mapping. Objects built from a SQL object start as
    /// NotInSourceControl; objects built from a repository path start as NotInDatabase. SCItem
    /// moves between these and Mapped.
    /// </summary>
    internal class SyncObject : IComparable
    {

        #region Variables
        /// <summary>
        /// When set, Script calls this instead of the default drop-then-create scripting.
        /// </summary>
        public SelsaRen.Common.SourceControl.UI.Forms.SourceControlWizard.ScriptFileDelegate ScriptFileFunction;

        #region Fields
        private readonly SelsaRen.Common.Scripting.ISqlObject m_sqlObject;
        private readonly bool m_isEncrypted;
        private readonly SelsaRen.Common.Scripting.SqlObjClass m_type;
        private readonly string m_schemaName;
        private readonly string m_name;
        private readonly System.Drawing.Image m_image;
        private bool m_isChecked;
        private string m_scitem;
        private MappingStatus m_status;
        private string m_relativePath;
        /// <summary>
        /// Starts true so objects are shown until a filter clears it.
        /// </summary>
        private bool m_filterMatched = true; 
        #endregion

        #endregion

        #region Properties
        public bool Checked
        {
            get
            {
                // Reads as false for any status other than NotInSourceControl, whatever was
                // stored.
                return m_status != MappingStatus.NotInSourceControl ? false : m_isChecked;
            }
            set
            {
                // Ignored for any other status, so the stored flag only changes while the object
                // is NotInSourceControl.
                if (m_status == MappingStatus.NotInSourceControl)
                    m_isChecked = value;
            }
        }

        public SelsaRen.Common.Scripting.SqlObjClass Type
        {
            get { return m_type; }
        }

        public string Schema
        {
            get { return m_schemaName; }
        }

        public string Name
        {
            get { return m_name; }
        }

        public string QualifiedName
        {
            get
            {
                if (m_sqlObject == null)
                    return string.Empty;

                return m_sqlObject.QualifiedName;
            }
        }

        public string SCItem
        {
            get
            {
                return m_scitem;
            }

            // Derives the status from which side is present: no repository item gives
            // NotInSourceControl, an item with an empty name gives NotInDatabase, and an item with
            // a name gives Mapped.
            internal set
            {
                m_scitem = value;

                if (string.IsNullOrEmpty(m_scitem))
                    m_status = MappingStatus.NotInSourceControl;
                else
                {
                    m_status = string.IsNullOrEmpty(m_name) ? MappingStatus.NotInDatabase : MappingStatus.Mapped;
                }
            }
        }

        /// <summary>
        /// Unchecked objects are ignored; because Checked is false for any status other than
        /// NotInSourceControl, this yields only Add or Ignore.
        /// </summary>
        public MappingAction Action
        {
            get
            {
                if (!Checked)
                    return MappingAction.Ignore;

                switch (m_status)
                {
                    case MappingStatus.Mapped:
                        return MappingAction.Update;
                    case MappingStatus.NotInDatabase:
                        return MappingAction.Delete;
                    case MappingStatus.NotInSourceControl:
                        return MappingAction.Add;
                    default:
                        return MappingAction.Ignore;
                }
            }
        }

        public MappingStatus Status
        {
            get
            {
                return m_status;
            }
        }

        public string RelativePath
        {
            get { return m_relativePath; }
            set { m_relativePath = value; }
        }

        public bool FilterMatched
        {
            get { return m_filterMatched; }
            set { m_filterMatched = value; }
        }

        internal SelsaRen.Common.Scripting.ISqlObject SqlObject
        {
            get { return m_sqlObject; }
        }

        public bool IsEncrypted
        {
            get { return m_isEncrypted; }
        }

        public System.Drawing.Image ImageSyncObject
        {
            get
            {
                return m_image;
            }
        }
        #endregion

        #region Methods
        #region Statics
        public static string MappingStatusToString(MappingStatus mappingStatus)
        {
            switch (mappingStatus)
            {
                case MappingStatus.Mapped:
                    return SelsaRen.Common.SourceControl.UI.Properties.GuiStrings.MappingActionStatusMapped;
                case MappingStatus.NotInSourceControl:
                    return SelsaRen.Common.SourceControl.UI.Properties.GuiStrings.MappingActionStatusMissing;
                case MappingStatus.NotInDatabase:
                    return SelsaRen.Common.SourceControl.UI.Properties.GuiStrings.MappingActionStatusAdd;
                default:
                    return string.Empty;
            }
        }

        public static string MappingActionToString(MappingAction action)
        {
            switch (action)
            {
                case MappingAction.Add:
                    return SelsaRen.Common.SourceControl.UI.Properties.GuiStrings.MappingActionToStringAdd;
                case MappingAction.Delete:
                    return SelsaRen.Common.SourceControl.UI.Properties.GuiStrings.MappingActionToStringDelete;
                case MappingAction.Ignore:
                    return SelsaRen.Common.SourceControl.UI.Properties.GuiStrings.MappingActionToStringIgnore;
                case MappingAction.Update:
                    return SelsaRen.Common.SourceControl.UI.Properties.GuiStrings.MappingActionToStringUpdate;
                default:
                    return string.Empty;
            }
        }
        #endregion

        #region IComparable Members
        /// <summary>
        /// Orders by the schema-qualified name using ordinal comparison; the cast throws if obj
        /// isn't a SyncObject.
        /// </summary>
        public int CompareTo(object obj)
        {
            SyncObject input = (SyncObject)obj;

            if (string.Equals(Name, input.Name))
            {
                return string.CompareOrdinal(Name, input.Name);
            }

            return string.CompareOrdinal(Name, input.Name);
        }
        #endregion

        /// <summary>
        /// Only objects built from a SQL object can be scripted; repository-only objects throw.
        /// </summary>
        public void Script(System.IO.StreamWriter writer)
        {
            if (m_sqlObject == null)
                throw new InvalidOperationException();

            if (ScriptFileFunction != null)
                ScriptFileFunction(m_sqlObject, writer);
            else
            {
                // Delete
                m_sqlObject.Formater.Options.CheckForExistence = true;
                ((SelsaRen.Common.Scripting.IScriptableObject)m_sqlObject).ScriptDrop(writer);

                // Create
                m_sqlObject.Formater.Options.CheckForExistence = false;
                ((SelsaRen.Common.Scripting.IScriptableObject)m_sqlObject).ScriptCreate(writer);
            }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Derives type, schema, name, icon and encryption flag from the SQL object and starts
        /// unmapped.
        /// </summary>
        public SyncObject(SelsaRen.Common.Scripting.ISqlObject obj)
        {
            if (obj == null)
                throw new ArgumentNullException();

            m_sqlObject = obj;
            m_type = obj.ObjectClass;

            // Schema-scoped types take the schema name, or the owner when the object lacks one;
            // other types have no schema.
            if (SelsaRen.Common.SC.DbTypeToFileNameMap.IsSchemaScoped(m_type))
            {
                SelsaRen.Common.Scripting.ISql2005SchemaScopedObject sqlObject = obj as SelsaRen.Common.Scripting.ISql2005SchemaScopedObject;
                m_schemaName = sqlObject == null ? obj.Owner : sqlObject.SchemaName;
            }
            else
                m_schemaName = string.Empty;

            SelsaRen.Common.Scripting.SqlCommentedObject commentedObject = obj as SelsaRen.Common.Scripting.SqlCommentedObject;
            m_isEncrypted = commentedObject != null && commentedObject.IsEncripted;

            // For example schema "dbo" and name "Orders" give "dbo.Orders"; with no schema the
            // bare name is used.
            m_name = (string.IsNullOrEmpty(m_schemaName) ? string.Empty : m_schemaName + '.') + obj.Name;
            m_image = GuiHelper.GetImageIndex(m_type);

            m_scitem = string.Empty;
            m_status = MappingStatus.NotInSourceControl;
        }

        /// <summary>
        /// Builds a repository-only entry: no SQL object and an empty name, so QualifiedName is
        /// empty and Script throws.
        /// </summary>
        public SyncObject(string sc)
        {
            m_type = SelsaRen.Common.Scripting.SqlObjClass.Unknown;
            m_schemaName = string.Empty;
            m_name = string.Empty;

            m_status = MappingStatus.NotInDatabase;
            m_scitem = sc;
            m_image = SelsaRen.Common.UI.IconsExtensions.Small(SelsaRen.Common.UI.Icons.Unknown, Common.UI.BackColorType.Control);

        }
        #endregion
    }
}
