using SelsaRen.Common.SCC.Enums;
using SelsaRen.Common.SCC.Helpers;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Text;

namespace SelsaRen.Common.SCC
{
    /// <summary>
    /// Loads a MSSCCI provider dll and calls its Scc* functions.
    /// </summary>
    internal class SccProvider : IDisposable
    {
        private const uint FORMAT_MESSAGE_ALLOCATE_BUFFER = 0x00000100;
        private const uint FORMAT_MESSAGE_IGNORE_INSERTS = 0x00000200;
        private const uint FORMAT_MESSAGE_FROM_SYSTEM = 0x00001000;

        private IntPtr m_module;
        private IntPtr m_context;
        private bool m_initialized;
        private int m_capabilities;
        private string m_lastErrorMessage;
        private readonly Dictionary<string, Delegate> m_procedures = new Dictionary<string, Delegate>();
        private readonly Dictionary<string, int> m_populatedList = new Dictionary<string, int>();

        // ----------------------------------------------------------------------------------------
        #region Provider function prototypes


        [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        private delegate OperationResult SccInitializeProc(out IntPtr context, IntPtr hWnd, string callerName,
            StringBuilder sccName, out int sccCaps, StringBuilder auxPathLabel, out int checkoutCommentLen, out int commentLen);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate OperationResult SccContextProc(IntPtr context);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        private delegate OperationResult SccOpenProjectProc(IntPtr context, IntPtr hWnd, StringBuilder user, string projName,
            string localProjPath, StringBuilder auxProjPath, string comment, IntPtr textOutProc, int flags);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        private delegate OperationResult SccGetProjPathProc(IntPtr context, IntPtr hWnd, StringBuilder user, StringBuilder projName,
            StringBuilder localPath, StringBuilder auxProjPath, bool allowChangePath, ref bool isNew);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        private delegate OperationResult SccFilesProc(IntPtr context, IntPtr hWnd, int fileCount,
            [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.LPStr)] string[] fileNames, int options, IntPtr pvOptions);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        private delegate OperationResult SccFilesCommentProc(IntPtr context, IntPtr hWnd, int fileCount,
            [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.LPStr)] string[] fileNames, string comment, int options, IntPtr pvOptions);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        private delegate OperationResult SccAddProc(IntPtr context, IntPtr hWnd, int fileCount,
            [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.LPStr)] string[] fileNames, string comment, int[] options, IntPtr pvOptions);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        private delegate OperationResult SccRenameProc(IntPtr context, IntPtr hWnd, string fileName, string newName);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        private delegate bool PopulateListCallback(IntPtr callerData, bool addKeep, int status, string fileName);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        private delegate OperationResult SccPopulateListProc(IntPtr context, SccCommand command, int fileCount,
            [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.LPStr)] string[] fileNames,
            PopulateListCallback populate, IntPtr callerData, [In, Out] int[] status, int options);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        private delegate bool PopulateDirListCallback(IntPtr callerData, bool folder, string name);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        private delegate OperationResult SccPopulateDirListProc(IntPtr context, int dirCount,
            [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.LPStr)] string[] dirNames,
            PopulateDirListCallback populate, IntPtr callerData, int options);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        private delegate OperationResult SccDirQueryInfoProc(IntPtr context, int dirCount,
            [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.LPStr)] string[] dirNames, [In, Out] int[] status);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        private delegate OperationResult SccCreateSubProjectProc(IntPtr context, IntPtr hWnd, StringBuilder user,
            string parentProjPath, string subProjName, StringBuilder auxProjPath, StringBuilder subProjPath);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate OperationResult SccGetExtendedCapabilitiesProc(IntPtr context, int capability, ref bool supported);
        #endregion Provider function prototypes

        // ----------------------------------------------------------------------------------------
        #region Public methods


        /// <summary>
        /// Loads the provider dll and initializes it for the client.
        /// </summary>
        public bool LoadProvider(IntPtr hWnd, string fileName, string clientName)
        {
            UnloadProvider();

            m_module = NativeMethods.LoadLibrary(fileName);
            if (m_module == IntPtr.Zero)
            {
                m_lastErrorMessage = string.Format(CultureInfo.InvariantCulture, "Provider '{0}' could not be loaded: {1}",
                    fileName, GetSystemMessage(Marshal.GetLastWin32Error()));
                return false;
            }

            SccInitializeProc initialize = (SccInitializeProc)GetProcedure("SccInitialize", typeof(SccInitializeProc));
            if (initialize == null)
            {
                m_lastErrorMessage = string.Format(CultureInfo.InvariantCulture, "'{0}' is not a SCC provider.", fileName);
                UnloadProvider();
                return false;
            }

            StringBuilder sccName = new StringBuilder(SccConsts.SCC_NAME_SIZE);
            StringBuilder auxPathLabel = new StringBuilder(SccConsts.SCC_AUXLABEL_SIZE);
            int checkoutCommentLength;
            int commentLength;
            OperationResult status = initialize(out m_context, hWnd, SccHelper.TruncateString(clientName, SccConsts.SCC_NAME_LEN),
                sccName, out m_capabilities, auxPathLabel, out checkoutCommentLength, out commentLength);
            if (status != OperationResult.Ok)
            {
                m_lastErrorMessage = SccHelper.SccStatusDescription(status);
                UnloadProvider();
                return false;
            }

            m_initialized = true;
            m_lastErrorMessage = string.Empty;
            return true;
        }

        public void UnloadProvider()
        {
            if (m_initialized)
            {
                SccContextProc uninitialize = (SccContextProc)GetProcedure("SccUninitialize", typeof(SccContextProc));
                if (uninitialize != null)
                {
                    uninitialize(m_context);
                }
                m_initialized = false;
            }
            m_context = IntPtr.Zero;
            m_procedures.Clear();
            if (m_module != IntPtr.Zero)
            {
                NativeMethods.FreeLibrary(m_module);
                m_module = IntPtr.Zero;
            }
        }

        public OperationResult GetProjectPath(IntPtr hWnd, ref string userName, ref string projectName,
            ref string localProjectPath, ref string auxProjectPath, bool allowChangePath, ref bool isNew)
        {
            SccGetProjPathProc getProjPath = (SccGetProjPathProc)GetProcedure("SccGetProjPath", typeof(SccGetProjPathProc));
            if (getProjPath == null)
            {
                return OperationResult.ErrorOperationNotSupported;
            }

            StringBuilder user = NewBuffer(userName, SccConsts.SCC_USER_LEN);
            StringBuilder project = NewBuffer(projectName, SccConsts.SCC_PRJPATH_LEN);
            StringBuilder localPath = NewBuffer(localProjectPath, SccConsts.SCC_PRJPATH_LEN);
            StringBuilder auxPath = NewBuffer(auxProjectPath, SccConsts.SCC_PRJPATH_LEN);
            OperationResult status = getProjPath(m_context, hWnd, user, project, localPath, auxPath, allowChangePath, ref isNew);

            userName = user.ToString();
            projectName = project.ToString();
            localProjectPath = localPath.ToString();
            auxProjectPath = auxPath.ToString();
            return status;
        }

        public OperationResult OpenProject(IntPtr hWnd, ref string userName, ref string projectName,
            string localProjectPath, ref string auxProjectPath, string comment, bool createIfNotExists, bool promptUserIfCreate)
        {
            SccOpenProjectProc openProject = (SccOpenProjectProc)GetProcedure("SccOpenProject", typeof(SccOpenProjectProc));
            if (openProject == null)
            {
                return OperationResult.ErrorOperationNotSupported;
            }

            int flags = (createIfNotExists ? SccConsts.SCC_OP_CREATEIFNEW : 0) | (promptUserIfCreate ? 0 : SccConsts.SCC_OP_SILENTOPEN);
            StringBuilder user = NewBuffer(userName, SccConsts.SCC_USER_LEN);
            StringBuilder auxPath = NewBuffer(auxProjectPath, SccConsts.SCC_PRJPATH_LEN);
            OperationResult status = openProject(m_context, hWnd, user, projectName, localProjectPath, auxPath, comment,
                IntPtr.Zero, flags);

            userName = user.ToString();
            auxProjectPath = auxPath.ToString();
            return status;
        }

        public OperationResult CloseProject()
        {
            SccContextProc closeProject = (SccContextProc)GetProcedure("SccCloseProject", typeof(SccContextProc));
            return closeProject == null ? OperationResult.ErrorOperationNotSupported : closeProject(m_context);
        }

        public OperationResult PopulateFilesList(string[] files, SccCommand command)
        {
            return PopulateList(files, command, 0);
        }

        public OperationResult PopulateFoldersList(string[] folders, SccCommand command)
        {
            return PopulateList(folders, command, SccConsts.SCC_PL_DIR);
        }

        public OperationResult PopulateSubFoldersList(string[] folders, bool recursive)
        {
            m_populatedList.Clear();
            SccPopulateDirListProc populateDirList = (SccPopulateDirListProc)GetProcedure("SccPopulateDirList", typeof(SccPopulateDirListProc));
            if (populateDirList == null)
            {
                return OperationResult.ErrorOperationNotSupported;
            }

            PopulateDirListCallback callback = (callerData, folder, name) =>
            {
                if (folder)
                {
                    m_populatedList[name] = 0;
                }
                return true;
            };
            OperationResult status = populateDirList(m_context, folders.Length, folders, callback, IntPtr.Zero,
                recursive ? SccConsts.SCC_PDL_RECURSIVE : SccConsts.SCC_PDL_ONELEVEL);
            GC.KeepAlive(callback);
            return status;
        }

        public OperationResult DirQueryInfo(string[] folders)
        {
            m_populatedList.Clear();
            SccDirQueryInfoProc dirQueryInfo = (SccDirQueryInfoProc)GetProcedure("SccDirQueryInfo", typeof(SccDirQueryInfoProc));
            if (dirQueryInfo == null)
            {
                return OperationResult.ErrorOperationNotSupported;
            }

            int[] statuses = new int[folders.Length];
            OperationResult status = dirQueryInfo(m_context, folders.Length, folders, statuses);
            for (int i = 0; i < folders.Length; i++)
            {
                m_populatedList[folders[i]] = statuses[i];
            }
            return status;
        }

        /// <summary>
        /// Name and status of each item that the last populate or query call returned.
        /// </summary>
        public Dictionary<string, int> GetPopulatedList()
        {
            return m_populatedList;
        }

        public OperationResult RemoveFolders(IntPtr hWnd, string[] folders, string comment)
        {
            return CallFilesComment("SccRemove", hWnd, folders, comment, 0);
        }

        public OperationResult GetFolders(IntPtr hWnd, string[] folders, bool recursive)
        {
            return CallFiles("SccGet", hWnd, folders,
                SccConsts.SCC_GET_ALL | (recursive ? SccConsts.SCC_GET_RECURSIVE : 0));
        }

        public OperationResult GetFiles(IntPtr hWnd, string[] files)
        {
            return CallFiles("SccGet", hWnd, files, 0);
        }

        public OperationResult CheckOutFiles(IntPtr hWnd, string[] files, string comment)
        {
            return CallFilesComment("SccCheckout", hWnd, files, comment, 0);
        }

        public OperationResult CheckInFiles(IntPtr hWnd, string[] files, string comment, bool keepCheckedOut)
        {
            return CallFilesComment("SccCheckin", hWnd, files, comment, keepCheckedOut ? SccConsts.SCC_KEEP_CHECKEDOUT : 0);
        }

        public OperationResult UnCheckOutFiles(IntPtr hWnd, string[] files)
        {
            return CallFiles("SccUncheckout", hWnd, files, 0);
        }

        public OperationResult AddFiles(IntPtr hWnd, string[] files, string comment, int fileTypes, bool storeLatestOnly)
        {
            SccAddProc add = (SccAddProc)GetProcedure("SccAdd", typeof(SccAddProc));
            if (add == null)
            {
                return OperationResult.ErrorOperationNotSupported;
            }

            int[] options = new int[files.Length];
            for (int i = 0; i < options.Length; i++)
            {
                options[i] = fileTypes | (storeLatestOnly ? SccConsts.SCC_ADD_STORELATEST : 0);
            }
            return add(m_context, hWnd, files.Length, files, comment, options, IntPtr.Zero);
        }

        public OperationResult RemoveFiles(IntPtr hWnd, string[] files, string comment)
        {
            return CallFilesComment("SccRemove", hWnd, files, comment, 0);
        }

        public OperationResult ShowHistoryOfFiles(IntPtr hWnd, string fileName)
        {
            return CallFiles("SccHistory", hWnd, new[] { fileName }, 0);
        }

        public OperationResult CreateSubProject(IntPtr hWnd, ref string userName, string parentProjectPath,
            string subprojectName, ref string auxProjectPath, out string subprojectPath)
        {
            subprojectPath = string.Empty;
            SccCreateSubProjectProc createSubProject = (SccCreateSubProjectProc)GetProcedure("SccCreateSubProject", typeof(SccCreateSubProjectProc));
            if (createSubProject == null)
            {
                return OperationResult.ErrorOperationNotSupported;
            }

            StringBuilder user = NewBuffer(userName, SccConsts.SCC_USER_LEN);
            StringBuilder auxPath = NewBuffer(auxProjectPath, SccConsts.SCC_PRJPATH_LEN);
            StringBuilder subPath = NewBuffer(string.Empty, SccConsts.SCC_PRJPATH_LEN);
            OperationResult status = createSubProject(m_context, hWnd, user, parentProjectPath, subprojectName, auxPath, subPath);

            userName = user.ToString();
            auxProjectPath = auxPath.ToString();
            subprojectPath = subPath.ToString();
            return status;
        }

        public OperationResult RenameFile(IntPtr hWnd, string fileName, string newName)
        {
            SccRenameProc rename = (SccRenameProc)GetProcedure("SccRename", typeof(SccRenameProc));
            return rename == null ? OperationResult.ErrorOperationNotSupported : rename(m_context, hWnd, fileName, newName);
        }

        /// <summary>
        /// Tests a SCC_CAP_* flag of the capabilities the provider returned at initialization.
        /// </summary>
        public bool GetCapabilities(int capability)
        {
            return (m_capabilities & capability) != 0;
        }

        /// <summary>
        /// Asks the provider about a SCC_EXCAP_* capability; providers without the call support none.
        /// </summary>
        public bool GetExtendedCapabilities(int capability)
        {
            SccGetExtendedCapabilitiesProc getExtendedCapabilities =
                (SccGetExtendedCapabilitiesProc)GetProcedure("SccGetExtendedCapabilities", typeof(SccGetExtendedCapabilitiesProc));
            if (getExtendedCapabilities == null)
            {
                return false;
            }

            bool supported = false;
            return getExtendedCapabilities(m_context, capability, ref supported) == OperationResult.Ok && supported;
        }
        #endregion Public methods

        // ----------------------------------------------------------------------------------------
        #region Private methods


        private Delegate GetProcedure(string name, Type type)
        {
            Delegate procedure;
            if (m_procedures.TryGetValue(name, out procedure))
            {
                return procedure;
            }
            if (m_module == IntPtr.Zero)
            {
                return null;
            }

            IntPtr address = NativeMethods.GetProcAddress(m_module, name);
            procedure = address == IntPtr.Zero ? null : Marshal.GetDelegateForFunctionPointer(address, type);
            m_procedures.Add(name, procedure);
            return procedure;
        }

        /// <summary>
        /// Fills the populated list with the given names and their status, less the ones the
        /// provider drops and plus the ones it adds through the callback.
        /// </summary>
        private OperationResult PopulateList(string[] names, SccCommand command, int options)
        {
            m_populatedList.Clear();
            SccPopulateListProc populateList = (SccPopulateListProc)GetProcedure("SccPopulateList", typeof(SccPopulateListProc));
            if (populateList == null)
            {
                return OperationResult.ErrorOperationNotSupported;
            }

            foreach (string name in names)
            {
                m_populatedList[name] = 0;
            }
            PopulateListCallback callback = (callerData, addKeep, fileStatus, fileName) =>
            {
                if (addKeep)
                {
                    m_populatedList[fileName] = fileStatus;
                }
                else
                {
                    m_populatedList.Remove(fileName);
                }
                return true;
            };
            int[] statuses = new int[names.Length];
            OperationResult status = populateList(m_context, command, names.Length, names, callback, IntPtr.Zero, statuses, options);
            GC.KeepAlive(callback);

            for (int i = 0; i < names.Length; i++)
            {
                if (m_populatedList.ContainsKey(names[i]))
                {
                    m_populatedList[names[i]] = statuses[i];
                }
            }
            return status;
        }

        private OperationResult CallFiles(string procedureName, IntPtr hWnd, string[] files, int options)
        {
            SccFilesProc procedure = (SccFilesProc)GetProcedure(procedureName, typeof(SccFilesProc));
            return procedure == null
                ? OperationResult.ErrorOperationNotSupported
                : procedure(m_context, hWnd, files.Length, files, options, IntPtr.Zero);
        }

        private OperationResult CallFilesComment(string procedureName, IntPtr hWnd, string[] files, string comment, int options)
        {
            SccFilesCommentProc procedure = (SccFilesCommentProc)GetProcedure(procedureName, typeof(SccFilesCommentProc));
            return procedure == null
                ? OperationResult.ErrorOperationNotSupported
                : procedure(m_context, hWnd, files.Length, files, comment, options, IntPtr.Zero);
        }

        /// <summary>
        /// A buffer the provider may write into, holding the value cut to the SCC maximum length.
        /// </summary>
        private static StringBuilder NewBuffer(string value, int maxLength)
        {
            StringBuilder buffer = new StringBuilder(maxLength + 1);
            buffer.Append(SccHelper.TruncateString(value ?? string.Empty, maxLength));
            return buffer;
        }

        private static string GetSystemMessage(int errorCode)
        {
            IntPtr buffer = IntPtr.Zero;
            uint length = NativeMethods.FormatMessage(FORMAT_MESSAGE_ALLOCATE_BUFFER | FORMAT_MESSAGE_FROM_SYSTEM | FORMAT_MESSAGE_IGNORE_INSERTS,
                IntPtr.Zero, (uint)errorCode, 0, ref buffer, 0, IntPtr.Zero);
            if (length == 0)
            {
                return errorCode.ToString(CultureInfo.InvariantCulture);
            }

            string message = Marshal.PtrToStringAnsi(buffer, (int)length).Trim();
            Marshal.FreeHGlobal(buffer);
            return message;
        }
        #endregion Private methods

        // ----------------------------------------------------------------------------------------
        #region IDisposable


        public void Dispose()
        {
            UnloadProvider();
        }
        #endregion IDisposable

        // ----------------------------------------------------------------------------------------
        #region Properties


        /// <summary>
        /// Whether a provider is loaded and initialized.
        /// </summary>
        public bool IsValid
        {
            get { return m_initialized; }
        }

        public string LastErrorMessage
        {
            get { return m_lastErrorMessage; }
        }
        #endregion Properties
    }
}
