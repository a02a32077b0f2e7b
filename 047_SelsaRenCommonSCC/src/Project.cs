/*
 * Runs source-control operations against an SCC provider, turning caller collections into arrays
 * and provider codes into OperationResult values and typed lists. One static mutex serializes
 * these calls across every Project in the process. Providers and shared sessions are cached by SCC
 * file name, and providers are reference-counted, so instances loaded with the same file name
 * share one provider and one Session, while each instance also keeps the session it last opened
 * itself. LoadProvider must run first because it sets the cache key. Operations other than project
 * open, close and path lookup first call CheckAndSwitch, which reopens this instance's project
 * when the shared session has moved elsewhere.
 */
using SelsaRen.Common.SCC.Enums;
using SelsaRen.Common.SCC.Helpers;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Security.Permissions;
using System.Threading;
using System.Windows.Forms;

namespace SelsaRen.Common.SCC
{
    /// <summary>
    /// Project class encapsulates SCC provider various operation.
    /// </summary>
    public class Project : IDisposable
    {
        /// <summary>
        /// SCC provider.
        /// </summary>
        private SccProvider m_provider;

        /// <summary>
        /// Session
        /// </summary>
        private static readonly Dictionary<string, Session> s_current = new Dictionary<string, Session>();
        /// <summary>
        /// Session this instance last opened successfully, kept apart from the shared one in
        /// s_current; CheckAndSwitch compares the two to tell whether another instance moved the
        /// shared provider to a different project.
        /// </summary>
        private readonly Session m_lastCurrent;


        /// <summary>
        /// Thread lock.
        /// </summary>
        private static readonly Mutex s_sccLock = new Mutex(false);
        /// <summary>
        /// One provider per SCC file name, shared by every Project loaded with that name.
        /// </summary>
        private static readonly Dictionary<string, SccProvider> s_providers = new Dictionary<string, SccProvider>();
        /// <summary>
        /// Number of LoadProvider calls that currently hold each provider; Dispose lowers it and
        /// disposes the provider once the last holder goes.
        /// </summary>
        private static readonly Dictionary<SccProvider, int> s_providerRefs = new Dictionary<SccProvider, int>();

        /// <summary>
        /// Set by LoadProvider and used as the key into s_current and s_providers; before that,
        /// RealCurrent passes a null key, which Dictionary rejects with ArgumentNullException.
        /// </summary>
        private string m_sccFileName;
        /// <summary>
        /// Form to use as parent for SCC provider.
        /// </summary>
        private Form m_lastForm;

        /// <summary>
        /// Last error message.
        /// </summary>
        private string m_lastErrorMessage;

        // ----------------------------------------------------------------------------------------
        #region Constructors


        public Project()
        {
            // Starts empty; GetProjectPath and OpenProject fill it once a project opens with a
            // non-negative status.
            m_lastCurrent = new Session();
        }

        #endregion Constructors

        // ----------------------------------------------------------------------------------------
        #region Destructor


        /// <summary>
        /// Destructor.
        /// </summary>
        ~Project()
        {

        }
        #endregion Destructor

        // ----------------------------------------------------------------------------------------
        #region Public methods


        /// <summary>
        /// Load SCC provider with parent form and client name.
        /// </summary>
        /// <param name="parentForm">Form to use as parent for SCC provider.</param>
        /// <param name="fileName">File name.</param>
        /// <param name="clientName">Client name.</param>
        [SecurityPermission(SecurityAction.LinkDemand)]
        public void LoadProvider(Form parentForm, string fileName, string clientName)
        {
            // Held for the whole load so two threads can't both create and cache a provider for
            // the same file name.
            s_sccLock.WaitOne();
            try
            {
                m_lastForm = parentForm;
                m_sccFileName = fileName;
                // Handle SelsaRen plugin case, when one session is already opened
                if (m_sccFileName.Contains("Vault"))
                {
                    // For file names containing "Vault" the shared session is dropped, so the next
                    // check creates a fresh one, and further down any cached provider is unloaded
                    // and replaced by a new load.
                    s_current.Remove(m_sccFileName);
                }
                // Creates the shared session on the first load for this file name; later instances
                // with the same name reuse it.
                if (RealCurrent == null)
                {
                    s_current.Add(m_sccFileName, new Session());
                }
                // TryGetValue leaves m_provider null when nothing is cached, which sends control
                // into the new-provider branch.
                s_providers.TryGetValue(m_sccFileName, out m_provider);
                if (m_provider != null && m_sccFileName.Contains("Vault"))
                {
                    s_providers.Remove(m_sccFileName);
                    m_provider.UnloadProvider();
                    m_provider = null;
                }
                if (m_provider == null)
                {
                    m_provider = new SccProvider();
                    // The provider is bound to the parent form's window handle. On success the
                    // shared session is marked invalid so GetProjectPath won't take its shortcut;
                    // on failure the thrown exception carries the provider's own message and
                    // nothing is cached or counted.
                    if (m_provider.LoadProvider(parentForm.Handle, m_sccFileName, clientName))
                    {
                        RealCurrent.IsValid = false;
                    }
                    else
                    {
                        throw new InvalidOperationException(m_provider.LastErrorMessage);
                    }
                    // Cached only after a successful load.
                    s_providers.Add(m_sccFileName, m_provider);
                }
                int refs;
                // A missing entry yields 0, so the first load sets the count to 1. Example: two
                // Projects loading the same non-Vault file name share one provider with count 2.
                s_providerRefs.TryGetValue(m_provider, out refs);
                s_providerRefs[m_provider] = refs + 1;
            }
            finally
            {
                // Released in finally so a failed load does not leave the mutex owned by this
                // thread.
                s_sccLock.ReleaseMutex();
            }
        }

        public void UnloadProvider()
        {
        }

        /// <summary>
        /// Gets project path.
        /// </summary>
        public OperationResult GetProjectPath(Form parentForm, OpenProjectParameters parameters, bool allowChangePath)
        {
            // Shortcut: with a valid shared session and both paths already supplied there is
            // nothing to ask the provider.
            if (RealCurrent.IsValid && !string.IsNullOrEmpty(parameters.LocalProjectPath) && 
                !string.IsNullOrEmpty(parameters.AuxProjectPath))
            {
                return OperationResult.Ok;
            }

            // Working copies go by ref into the provider and are written back to parameters only
            // after all calls finish.
            string userName = parameters.UserName;
            string projectName = parameters.ProjectName;
            string localProjectPath = parameters.LocalProjectPath;
            string auxProjectPath = parameters.AuxProjectPath;
            bool isNew = parameters.IsNew;

            // Starting at ErrorUnknownProject sends control into the open-project branch when both
            // paths were given but the session was not valid. Example: LocalProjectPath and
            // AuxProjectPath set, IsValid false: the provider's GetProjectPath is skipped and
            // OpenProject is tried directly.
            OperationResult status = OperationResult.ErrorUnknownProject;
            if (string.IsNullOrEmpty(parameters.LocalProjectPath) || string.IsNullOrEmpty(parameters.AuxProjectPath))
            {
                // The provider may prompt the user here; allowChangePath is passed through
                // unchanged.
                status = m_provider.GetProjectPath(parentForm.Handle, ref userName, ref projectName,
                    ref localProjectPath, ref auxProjectPath,
                    allowChangePath, ref isNew);
            }
            if (status == OperationResult.ErrorUnknownProject)
            {
                // Empty fields fall back to the shared session; the open then runs with an empty
                // comment and without creating the project.
                if (string.IsNullOrEmpty(userName))
                {
                    userName = RealCurrent.UserName;
                }
                if (string.IsNullOrEmpty(projectName))
                {
                    projectName = RealCurrent.ProjectName;
                }
                if (string.IsNullOrEmpty(localProjectPath))
                {
                    localProjectPath = RealCurrent.LocalProjectPath;
                }
                if (string.IsNullOrEmpty(auxProjectPath))
                {
                    auxProjectPath = RealCurrent.AuxProjectPath;
                }
                status = m_provider.OpenProject(parentForm.Handle, ref userName, ref projectName,
                    localProjectPath, ref auxProjectPath, "", false, false);
                // CheckStatus only records LastErrorMessage; failures reach the caller through the
                // returned code, not an exception.
                CheckStatus(status, "OpenProject (within GetProjectPath)");
            }
            else
            {
                CheckStatus(status, "GetProjectPath");
            }

            parameters.UserName = userName;
            parameters.ProjectName = projectName;
            parameters.LocalProjectPath = localProjectPath;
            parameters.AuxProjectPath = auxProjectPath;
            parameters.IsNew = isNew;

            // Non-negative codes count as success, matching CheckStatus where negative means
            // error. Both sessions then hold the same values, so the next CheckAndSwitch sees no
            // difference and does not reopen.
            if (status >= 0)
            {
                SetSessionProperties(RealCurrent, parameters.LocalProjectPath, parameters.AuxProjectPath, 
                    parameters.UserName, parameters.ProjectName, true);
                SetSessionProperties(m_lastCurrent, parameters.LocalProjectPath, parameters.AuxProjectPath,
                    parameters.UserName, parameters.ProjectName, true);
            }
            return status;
        }


        /// <summary>
        /// Copies the four identifying fields plus validity into one session; GetProjectPath uses
        /// it to keep the shared and per-instance sessions equal.
        /// </summary>
        private static void SetSessionProperties(Session session, string localProjectPath, string auxProjPath,
            string userName, string projectName, bool isValid)
        {
            session.AuxProjectPath = auxProjPath;
            session.LocalProjectPath = localProjectPath;
            session.ProjectName = projectName;
            session.UserName = userName;
            session.IsValid = isValid;
        }


        /// <summary>
        /// Open project
        /// </summary>
        public OperationResult OpenProject(Form parentForm, OpenProjectParameters parameters, string comment, 
            bool createIfNotExists, bool promptUserIfCreate)
        {
            // Unlike GetProjectPath this opens first, and only an unknown project leads to a path
            // lookup, which then does not let the user change the path.
            string userName = parameters.UserName;
            string projectName = parameters.ProjectName;
            string localProjectPath = parameters.LocalProjectPath;
            string auxProjectPath = parameters.AuxProjectPath;
            string commentWork = comment;

            if (string.IsNullOrEmpty(userName))
            {
                userName = RealCurrent.UserName;
            }
            if (string.IsNullOrEmpty(projectName))
            {
                projectName = RealCurrent.ProjectName;
            }
            if (string.IsNullOrEmpty(localProjectPath))
            {
                localProjectPath = RealCurrent.LocalProjectPath;
            }
            if (string.IsNullOrEmpty(auxProjectPath))
            {
                auxProjectPath = RealCurrent.AuxProjectPath;
            }
            // The local path goes in by value, so the provider cannot change it and
            // parameters.LocalProjectPath keeps the caller's value.
            OperationResult status = m_provider.OpenProject(parentForm.Handle, ref userName, ref projectName,
                localProjectPath, ref auxProjectPath, commentWork, createIfNotExists, promptUserIfCreate);

            if (status == OperationResult.ErrorUnknownProject)
            {
                bool isNew = false;
                status = m_provider.GetProjectPath(parentForm.Handle, ref userName, ref projectName,
                    ref localProjectPath, ref auxProjectPath, false, ref isNew);
                CheckStatus(status, "GetProjectPath (within OpenProject)");
            }
            else
            {
                CheckStatus(status, "OpenProject");
            }
            
            // Check that we open correct project
            string currentProjectName = projectName;
            // Checks, ignoring case, that the provider opened the requested project; otherwise the
            // project is closed and reopened from the shared session's values. Example:
            // parameters.ProjectName is empty, the session supplies "A" and the provider returns
            // "A"; the empty string and "A" differ, so the close-and-reopen branch runs.
            if (string.Compare(parameters.ProjectName, currentProjectName, StringComparison.InvariantCultureIgnoreCase) != 0)
            {
                // CloseProject takes the mutex itself and marks the shared session invalid without
                // clearing its fields, so they are still there for the reopen.
                CloseProject();
                commentWork = comment;
                userName = RealCurrent.UserName;
                projectName = RealCurrent.ProjectName;
                localProjectPath = RealCurrent.LocalProjectPath;
                auxProjectPath = RealCurrent.AuxProjectPath;
                status = m_provider.OpenProject(parentForm.Handle, ref userName, ref projectName,
                                localProjectPath, ref auxProjectPath, commentWork,
                                createIfNotExists, promptUserIfCreate);
            }

            parameters.ProjectName = projectName;
            parameters.UserName = userName;
            parameters.AuxProjectPath = auxProjectPath;
            // Only this instance's session is updated and marked valid here; the shared session
            // keeps its current values and validity.
            if (status >= 0)
            {
                SetSessionProperties(m_lastCurrent, parameters.LocalProjectPath, parameters.AuxProjectPath,
                                        parameters.UserName, parameters.ProjectName, true);
            }

            return status;
        }

        /// <summary>
        /// Close project.
        /// </summary>
        public OperationResult CloseProject()
        {
            s_sccLock.WaitOne();
            try
            {
                OperationResult status = m_provider.CloseProject();
                // The shared session is marked invalid whatever the provider reports, so later
                // calls don't treat it as open.
                RealCurrent.IsValid = false;

                // ErrorProjectNotOpen
                if (status == OperationResult.ErrorProjectNotOpen)
                {
                    // Closing when no project is open counts as success and leaves
                    // LastErrorMessage as it was.
                    return OperationResult.Ok;
                }

                CheckStatus(status, "CloseProject");
                return status;
            }
            finally
            {
                s_sccLock.ReleaseMutex();
            }
        }


        public OperationResult PopulateFilesList(ICollection<string> files, 
            SccCommand command, out List<FileWithStatus> retFilesList)
        {
            s_sccLock.WaitOne();
            try
            {
                retFilesList = null;

                // Reopens this instance's project first if another instance changed the shared
                // one; this may briefly release the mutex.
                CheckAndSwitch(m_lastForm);
                string[] filesArray = SccHelper.CollectionToArray(files);
                // The provider keeps the results itself; they are read back with GetPopulatedList
                // while the mutex is still held, so another thread's query cannot replace them in
                // between.
                OperationResult status = m_provider.PopulateFilesList(filesArray, command);
                CheckStatus(status, "PopulateFilesList");

                retFilesList = new List<FileWithStatus>();
                // Read even when the status signals an error, since CheckStatus does not throw.
                // Each integer value is cast straight to FileStatus.
                foreach (KeyValuePair<string, int> item in m_provider.GetPopulatedList())
                {
                    retFilesList.Add(new FileWithStatus(item.Key, (FileStatus) item.Value));
                }
                return status;
            }
            finally
            {
                s_sccLock.ReleaseMutex();
            }
        }


        public OperationResult PopulateFoldersList(ICollection<string> folders,
            SccCommand command, out List<FileWithStatus> retFilesList)
        {
            s_sccLock.WaitOne();
            try
            {
                // Should be present for all SCC operatoins
                CheckAndSwitch(m_lastForm);
                string[] foldersArray = SccHelper.CollectionToArray(folders);
                OperationResult status = m_provider.PopulateFoldersList(foldersArray, command);
                CheckStatus(status, "PopulateFoldersList");

                // Integer values are cast to FileStatus here as well, although the query was for
                // folders.
                retFilesList = new List<FileWithStatus>();
                foreach (KeyValuePair<string, int> item in m_provider.GetPopulatedList())
                {
                    retFilesList.Add(new FileWithStatus(item.Key, (FileStatus)item.Value));
                }
                return status;
            }
            finally
            {
                s_sccLock.ReleaseMutex();
            }
        }


        public OperationResult PopulateSubfoldersList(ICollection<string> folders,
            bool recursive, out List<string> retFoldersList)
        {
            s_sccLock.WaitOne();
            try
            {
                CheckAndSwitch(m_lastForm);
                string[] foldersArray = SccHelper.CollectionToArray(folders);
                OperationResult status = m_provider.PopulateSubFoldersList(foldersArray, recursive);
                CheckStatus(status, "PopulateSubfoldersList");

                retFoldersList = new List<string>();
                // Only the returned names are kept; the integer values are dropped.
                foreach (string item in m_provider.GetPopulatedList().Keys)
                {
                    retFoldersList.Add(item);
                }
                return status;
            }
            finally
            {
                s_sccLock.ReleaseMutex();
            }
        }

        public OperationResult DirQueryInfo(ICollection<string> folders,
            out Dictionary<string, DirectoryStatus> retFolders)
        {
            s_sccLock.WaitOne();
            try
            {
                // Should be present for all SCC operatoins
                CheckAndSwitch(m_lastForm);
                string[] foldersArray = SccHelper.CollectionToArray(folders);
                OperationResult status = m_provider.DirQueryInfo(foldersArray);
                CheckStatus(status, "DirQueryInfo");

                retFolders = new Dictionary<string, DirectoryStatus>();
                foreach (KeyValuePair<string, int> item in m_provider.GetPopulatedList())
                {
                    // Integer values are cast to DirectoryStatus.
                    retFolders.Add(item.Key, (DirectoryStatus)item.Value);
                }
                return status;
            }
            finally
            {
                s_sccLock.ReleaseMutex();
            }
        }

        public OperationResult RemoveFolders(Form parentForm, ICollection<string> folders, string comment)
        {
            s_sccLock.WaitOne();
            try
            {
                CheckAndSwitch(m_lastForm);
                string[] folderArray = SccHelper.CollectionToArray(folders);
                // The caller's form handle serves the provider call, while CheckAndSwitch above
                // uses the form stored by LoadProvider.
                OperationResult status = m_provider.RemoveFolders(parentForm.Handle, folderArray, comment);
                CheckStatus(status, "RemoveFolders");
                return status;
            }
            finally
            {
                s_sccLock.ReleaseMutex();
            }
        }


        public OperationResult GetLatestFolders(Form parentForm, ICollection<string> folders, bool recursive)
        {
            s_sccLock.WaitOne();
            try
            {
                CheckAndSwitch(m_lastForm);
                string[] folderArray = SccHelper.CollectionToArray(folders);
                OperationResult status = m_provider.GetFolders(parentForm.Handle, folderArray, recursive);
                CheckStatus(status, "GetLatestFolders");
                return status;
            }
            finally
            {
                s_sccLock.ReleaseMutex();
            }
        }


        public OperationResult GetLatestFiles(Form parentForm, ICollection<string> files)
        {
            s_sccLock.WaitOne();
            try
            {
                CheckAndSwitch(m_lastForm);
                string[] filesArray = SccHelper.CollectionToArray(files);
                OperationResult status = m_provider.GetFiles(parentForm.Handle, filesArray);
                CheckStatus(status, "GetLatestFiles");
                return status;
            }
            finally
            {
                s_sccLock.ReleaseMutex();
            }
        }


        public OperationResult CheckoutFiles(Form parentForm, ICollection<string> files, string comment)
        {
            s_sccLock.WaitOne();
            try
            {
                CheckAndSwitch(m_lastForm);
                string[] filesArray = SccHelper.CollectionToArray(files);
                OperationResult status = m_provider.CheckOutFiles(parentForm.Handle, filesArray, comment);
                CheckStatus(status, "CheckoutFiles");
                return status;
            }
            finally
            {
                s_sccLock.ReleaseMutex();
            }
        }


        public OperationResult CheckInFiles(Form parentForm,
            ICollection<string> files, string comment, bool keepCheckedOut)
        {
            s_sccLock.WaitOne();
            try
            {
                CheckAndSwitch(m_lastForm);
                string[] filesArray = SccHelper.CollectionToArray(files);
                OperationResult status = m_provider.CheckInFiles(parentForm.Handle, filesArray, comment, keepCheckedOut);
                CheckStatus(status, "CheckInFiles");
                return status;
            }
            finally
            {
                s_sccLock.ReleaseMutex();
            }
        }


        public OperationResult UndoCheckoutFiles(Form parentForm, ICollection<string> files)
        {
            s_sccLock.WaitOne();
            try
            {
                CheckAndSwitch(m_lastForm);
                string[] filesArray = SccHelper.CollectionToArray(files);
                OperationResult status = m_provider.UnCheckOutFiles(parentForm.Handle, filesArray);
                CheckStatus(status, "UndoCheckoutFiles");
                return status;
            }
            finally
            {
                s_sccLock.ReleaseMutex();
            }
        }


        public OperationResult AddFiles(Form parentForm, ICollection<string> files,
            string comment, FileType fileTypes, bool storeLatestOnly)
        {
            s_sccLock.WaitOne();
            try
            {
                CheckAndSwitch(m_lastForm);
                string[] filesArray = SccHelper.CollectionToArray(files);
                // The FileType flags are passed as their integer value.
                OperationResult status = m_provider.AddFiles(parentForm.Handle, filesArray, comment,
                    (int) fileTypes, storeLatestOnly);
                CheckStatus(status, "AddFiles");
                return status;
            }
            finally
            {
                s_sccLock.ReleaseMutex();
            }
        }


        public OperationResult RemoveFiles(Form parentForm, ICollection<string> files, string comment)
        {
            s_sccLock.WaitOne();
            try
            {
                CheckAndSwitch(m_lastForm);
                string[] filesArray = SccHelper.CollectionToArray(files);
                OperationResult status = m_provider.RemoveFiles(parentForm.Handle, filesArray, comment);
                CheckStatus(status, "RemoveFiles");
                return status;
            }
            finally
            {
                s_sccLock.ReleaseMutex();
            }
        }


        public OperationResult ShowHistoryOfFiles(Form parentForm, string fileName)
        {
            s_sccLock.WaitOne();
            try
            {
                CheckAndSwitch(m_lastForm);
                OperationResult status = m_provider.ShowHistoryOfFiles(parentForm.Handle, fileName);
                CheckStatus(status, "ShowHistoryOfFiles");
                return status;
            }
            finally
            {
                s_sccLock.ReleaseMutex();
            }
        }


        public OperationResult CreateSubProject(Form parentForm, string localParentProjectPath,
            string subprojectName, out string subprojectPath)
        {
            s_sccLock.WaitOne();
            try
            {
                CheckAndSwitch(m_lastForm);
                // User name and auxiliary path start from the shared session; both calls below may
                // change them by ref.
                string userName = RealCurrent.UserName;
                string auxProjectPath = RealCurrent.AuxProjectPath;

                // Calculate local parent project path
                string projectFolder = Path.GetDirectoryName(RealCurrent.LocalProjectPath);
                // The parent path is made relative by cutting off the length of the project
                // folder. Example: LocalProjectPath "C:\Work\Proj\a.prj" gives folder
                // "C:\Work\Proj" (12 characters), so "C:\Work\Proj\Sub" becomes "\Sub". Only the
                // length is used, so localParentProjectPath must start with that folder; a shorter
                // string makes Substring throw ArgumentOutOfRangeException.
                string parentProjectPath = localParentProjectPath.Substring(projectFolder.Length);

                bool isNew = false;
                // The provider resolves the parent project; its possibly rewritten relative path
                // and auxiliary path feed the create call.
                OperationResult status = m_provider.GetProjectPath(parentForm.Handle, ref userName, ref parentProjectPath,
                    ref localParentProjectPath, ref auxProjectPath, false, ref isNew);
                CheckStatus(status, "GetProjectPath");

                // The new subproject's path comes back from the provider through subprojectPath.
                status = m_provider.CreateSubProject(parentForm.Handle, ref userName, parentProjectPath, subprojectName,
                    ref auxProjectPath, out subprojectPath);
                CheckStatus(status, "CreateSubProject");
                return status;
            }
            finally
            {
                s_sccLock.ReleaseMutex();
            }
        }


        public OperationResult RenameFile(Form parentForm, string fileName, string newName)
        {
            s_sccLock.WaitOne();
            try
            {
                CheckAndSwitch(m_lastForm);
                OperationResult status = m_provider.RenameFile(parentForm.Handle, fileName, newName);
                CheckStatus(status, "RenameFile");
                return status;
            }
            finally
            {
                s_sccLock.ReleaseMutex();
            }
        }


        public bool IsCapable(Capability capability)
        {
            s_sccLock.WaitOne();
            try
            {
                CheckAndSwitch(m_lastForm);
                // Each Capability maps to one provider flag query; values not listed return false
                // without asking the provider.
                switch (capability)
                {
                    case Capability.PopulateSubfoldersList:
                        return m_provider.GetExtendedCapabilities(SccConsts.SCC_EXCAP_POPULATELIST_DIR);
                    case Capability.DirQueryInfo:
                        return m_provider.GetCapabilities(SccConsts.SCC_CAP_DIRECTORYSTATUS);
                    case Capability.RemoveFolders:
                        return m_provider.GetExtendedCapabilities(SccConsts.SCC_EXCAP_REMOVE_DIR);
                    case Capability.Reentrant:
                        return m_provider.GetExtendedCapabilities(1073741824);
                    default:
                        return false;
                }
            }
            finally
            {
                s_sccLock.ReleaseMutex();
            }
        }
        #endregion Public methods

        // ----------------------------------------------------------------------------------------
        #region Private methods


        private void CheckAndSwitch(Form parentForm)
        {
            // Ordinal comparison is case-sensitive, so names or paths differing only in case also
            // count as a switch. Validity is not part of the comparison.
            if ((string.Compare(m_lastCurrent.UserName, RealCurrent.UserName, StringComparison.Ordinal) != 0)
                || (string.Compare(m_lastCurrent.ProjectName, RealCurrent.ProjectName, StringComparison.Ordinal) != 0)
                || (string.Compare(m_lastCurrent.LocalProjectPath, RealCurrent.LocalProjectPath, StringComparison.Ordinal) != 0)
                || (string.Compare(m_lastCurrent.AuxProjectPath, RealCurrent.AuxProjectPath, StringComparison.Ordinal) != 0))
            {
                // Only a valid shared session is closed before the reopen.
                if (ValidSession)
                {
                    m_provider.CloseProject();
                    RealCurrent.IsValid = false;
                }
                // The reopen runs synchronously on the form's UI thread, because the provider may
                // show dialogs. The calling thread releases the mutex for the duration of the call.
                s_sccLock.ReleaseMutex();
                try
                {
                    // Invoke blocks until the form's thread has run InvokeOnForm. That handler can
                    // reach CloseProject, which waits on the mutex, so holding the mutex here
                    // while another thread's form waits for it would deadlock.
                    parentForm.Invoke(new EventHandler(InvokeOnForm), new object[] { this, EventArgs.Empty });
                }
                finally
                {
                    // Reacquired so the caller's own ReleaseMutex in its finally stays balanced.
                    s_sccLock.WaitOne();
                }
            }
        }

        private static void InvokeOnForm(object sender, EventArgs e)
        {
            // sender is the Project passed by CheckAndSwitch; anything else is ignored.
            Project me = sender as Project;
            if (me != null)
            {
                // Parameters come from this instance's own session, not the shared one.
                OpenProjectParameters param = new OpenProjectParameters(me.ControlSession);
                me.GetProjectPath(me.ControlForm, param, false);
                // GetProjectPath may have overwritten LocalProjectPath, so the instance's own path
                // is restored before opening. The return codes of both calls are not examined.
                param.LocalProjectPath = me.ControlSession.LocalProjectPath;
                me.OpenProject(me.ControlForm, param, string.Empty, false, false);
            }
        }

        private void CheckStatus(OperationResult status, string operation)
        {
            // Negative codes are errors, positive ones are informational status, and zero clears
            // the message; nothing is thrown in any case.
            if (status < 0)
            {
                m_lastErrorMessage = string.Format(CultureInfo.InvariantCulture, "Operation: {0}; ErrorCode: {1}; ErrorText: {2}",
                    operation, status, SccHelper.SccStatusDescription(status));
            }
            else if (status > 0)
            {
                m_lastErrorMessage = string.Format(CultureInfo.InvariantCulture, "Operation: {0}; StatusCode: {1}; StatusText: {2}",
                    operation, status, SccHelper.SccStatusDescription(status));
            }
            else
            {
                m_lastErrorMessage = string.Empty;
            }
        }
        #endregion Private methods

        // ----------------------------------------------------------------------------------------
        #region IDisposable


        public void Dispose()
        {
            Dispose(true);
            // Cleanup has already run, so the finalizer is skipped.
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // The provider is disposed and dropped from the static cache only when no other
            // Project instance still holds it.
            if (m_provider != null)
            {
                s_sccLock.WaitOne();
                try
                {
                    int refs;
                    s_providerRefs.TryGetValue(m_provider, out refs);
                    // refs <= 1 also covers a missing entry, where TryGetValue yields 0. Example:
                    // count 2 becomes 1 and the provider stays in use; at count 1 it is removed
                    // and disposed.
                    if (refs <= 1)
                    {
                        s_providerRefs.Remove(m_provider);
                        SccProvider cached;
                        // The cache entry is removed only if it still points to this provider;
                        // after a "Vault" reload replaced it, the entry belongs to the newer
                        // provider and stays.
                        if (s_providers.TryGetValue(m_sccFileName, out cached) && cached == m_provider)
                        {
                            s_providers.Remove(m_sccFileName);
                        }
                        m_provider.Dispose();
                    }
                    else
                    {
                        s_providerRefs[m_provider] = refs - 1;
                    }
                    // Clearing the field makes a second Dispose do nothing and makes IsValid
                    // return false.
                    m_provider = null;
                }
                finally
                {
                    s_sccLock.ReleaseMutex();
                }
            }
        }
        #endregion IDisposable

        // ----------------------------------------------------------------------------------------
        #region Properties


        public bool IsValid
        {
            get
            {
                // Without a provider, before LoadProvider or after Dispose, the answer is false
                // without taking the mutex.
                if (m_provider != null)
                {
                    s_sccLock.WaitOne();
                    bool isValid;
                    try
                    {
                        isValid = m_provider.IsValid;
                    }
                    finally
                    {
                        s_sccLock.ReleaseMutex();
                    }
                    return isValid;
                }
                return false;
            }
        }
        

        internal Session RealCurrent
        {
            get
            {
                Session session;
                // The session is shared by every instance loaded with the same file name, so
                // changes made through one Project are seen by all.
                s_current.TryGetValue(m_sccFileName, out session);
                return session;
            }
        }


        public bool ValidSession
        {
            // Reflects the shared session, which any instance with the same file name can
            // invalidate.
            get { return RealCurrent.IsValid; }
        }

        public Form ControlForm
        {
            // The form given to LoadProvider; InvokeOnForm uses it as parent for the reopen.
            get { return m_lastForm; }
        }

        public Session ControlSession
        {
            // The per-instance session that CheckAndSwitch compares against and InvokeOnForm
            // reopens from.
            get { return m_lastCurrent; }
        }


        /// <summary>
        /// Gets last error message.
        /// </summary>
        public string LastErrorMessage
        {
            // Result of this instance's most recent CheckStatus call; empty after a zero status.
            get { return m_lastErrorMessage; }
        }
        #endregion Properties
    }
}
