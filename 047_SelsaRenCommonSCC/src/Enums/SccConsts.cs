namespace SelsaRen.Common.SCC.Enums
{
    /// <summary>
    /// Class holding all the constants
    /// </summary>
    internal class SccConsts
    {
        /// <summary>
        /// LEN values are maximum character counts. The SIZE values below add one slot for the
        /// terminating null of a native buffer, e.g. 31 + 1 = 32.
        /// </summary>
        internal const int SCC_NAME_LEN = 31; // max. name If _DEBUG defined then this includes a null byte
        internal const int SCC_AUXLABEL_LEN = 31; // max. Auxillary label If _DEBUG defined then this includes a null byte
        internal const int SCC_USER_LEN = 31; // max. user name If _DEBUG defined then this includes a null byte
        internal const int SCC_PRJPATH_LEN = 300; // max. project path If _DEBUG defined then this includes a null byte

        /// <summary>
        /// Use SIZE constants when allocating native buffers and LEN constants when truncating
        /// text; mixing them either overflows by one or loses a character.
        /// </summary>
        internal const int SCC_NAME_SIZE = (SCC_NAME_LEN + 1);
        internal const int SCC_AUXLABEL_SIZE = (SCC_AUXLABEL_LEN + 1);
        internal const int SCC_USER_SIZE = (SCC_USER_LEN + 1);
        internal const int SCC_PRJPATH_SIZE = (SCC_PRJPATH_LEN + 1);

        /// <summary>
        /// These are bit flags meant to be OR'ed together, e.g. CREATEIFNEW | SILENTOPEN = 0x3.
        /// </summary>
        internal const int SCC_OP_CREATEIFNEW = 0x1;  //  Create a project if one doesnt exist
        internal const int SCC_OP_SILENTOPEN = 0x2;  //  Open the project silently

        internal const int SCC_PL_DIR = 0x1;  //  SccPopulateList should return directories as well as files.

        /// <summary>
        /// ONELEVEL is 0, so it is the meaning when no bit is set, and it cannot be tested with a
        /// bitwise AND.
        /// </summary>
        internal const int SCC_PDL_ONELEVEL = 0x0;  //  SccPopulateList for this directory. default.
        internal const int SCC_PDL_RECURSIVE = 0x1;  //  Return this directory and all subdirectories
        internal const int SCC_PDL_INCLUDEFILES = 0x2;  //  Return this directory and all files in this directory

        // The following three SccGet flags are defined the same as Microsoft Visual SourceSafe, and are
        // mandatory on all SCC implementations, and must have the same meaning as defined by VSS 4.0.
        internal const int SCC_GET_ALL = 0x1;  //  Get all the files in a project (used with SccPopulateList)
        internal const int SCC_GET_RECURSIVE = 0x2;  //  Get files in the subdirectories
        internal const int SCC_GET_OVERWRITE = 0x4;  //  Get writable files without warning

        /// <summary>
        /// 0x1000 sits above the SCC_GET bits so it can be OR'ed with them without overlap.
        /// </summary>
        internal const int SCC_KEEP_CHECKEDOUT = 0x1000;  // Keep files checked out when done

        /// <summary>
        /// This shares the value 0x4 with SCC_GET_OVERWRITE, so it is only meaningful in the add
        /// call's flags.
        /// </summary>
        internal const int SCC_ADD_STORELATEST = 0x4;  // Store the latest version only when doing SccAdd

        /// <summary>
        /// AUTO is 0, so an unset type means auto-detect. Base types use the low bits and encoding
        /// modifiers start at 0x8, so one type and one modifier can be combined, e.g. TEXT | UTF8 =
        /// 0x11.
        /// </summary>
        internal const int SCC_FILETYPE_AUTO = 0x0;  //  Auto detect file type
        internal const int SCC_FILETYPE_TEXT = 0x1;  //  File is of type text - do a textual diff, if performing a diff
        internal const int SCC_FILETYPE_BINARY = 0x2;  //  File is of type binary.

        // File type modifiers.
        // Only one of the following modifiers can be specified on any one file type.
        internal const int SCC_FILETYPE_TEXT_ANSI = 0x8;       // Text file encoded with ANSI.
        internal const int SCC_FILETYPE_UTF8 = 0x10;   // Text file encoded in UTF-8 format.
        internal const int SCC_FILETYPE_UTF16LE = 0x20;   // Text file encoded in UTF-16 little-endian format.
        internal const int SCC_FILETYPE_UTF16BE = 0x40;   // Text file encoded in UTF-16 big-endian format.
        // If a text file is not specified with a modifier, the SCC provider can use its own discression
        // when determining the encoding to use.


        // SCC_CAPABILITIES
        //
        // Define the capabilities of a source code control system
        //
        internal const int SCC_CAP_REMOVE = 0x00000001;// Remove operation
        internal const int SCC_CAP_RENAME = 0x00000002;// Rename operation
        internal const int SCC_CAP_DIFF = 0x00000004;// Diff operation(s)
        internal const int SCC_CAP_HISTORY = 0x00000008;// History operation
        internal const int SCC_CAP_PROPERTIES = 0x00000010;// Properties operation
        internal const int SCC_CAP_RUNSCC = 0x00000020;// RunScc - executable found
        internal const int SCC_CAP_GETCOMMANDOPTIONS = 0x00000040;// Get options from SCC dll
        internal const int SCC_CAP_QUERYINFO = 0x00000080;// Get the flags on files
        internal const int SCC_CAP_GETEVENTS = 0x00000100;// Get events for notification
        internal const int SCC_CAP_GETPROJPATH = 0x00000200; // Get the path for the project
        internal const int SCC_CAP_ADDFROMSCC = 0x00000400;// GetProjectPath is valid
        internal const int SCC_CAP_COMMENTCHECKOUT = 0x00000800;// Supports comment at checkout
        internal const int SCC_CAP_COMMENTCHECKIN = 0x00001000;// Supports comment at checkin
        internal const int SCC_CAP_COMMENTADD = 0x00002000;// Supports comment at add
        internal const int SCC_CAP_COMMENTREMOVE = 0x00004000;// Supports comment at remove
        internal const int SCC_CAP_TEXTOUT = 0x00008000;// Supports textout

        internal const int SCC_CAP_ADD_STORELATEST = 0x00200000;// Supports storing the latest version only in SccAdd
        internal const int SCC_CAP_HISTORY_MULTFILE = 0x00400000;// History operation accepts multiple files
        internal const int SCC_CAP_IGNORECASE = 0x00800000;// Case-insensitive file names
        internal const int SCC_CAP_IGNORESPACE = 0x01000000;// Filenames may not have leading or trailing spaces
        internal const int SCC_CAP_POPULATELIST = 0x02000000;// Plugin support SccPopulateList.
        internal const int SCC_CAP_COMMENTPROJECT = 0x04000000;// Supports comments on project create
        internal const int SCC_CAP_DIFFALWAYS = 0x10000000;// Always show diff in a popup window, so host can't intercept it. [1.1]
        internal const int SCC_CAP_GET_NOUI = 0x20000000;// Supports SCC_GET_NOUI.
        internal const int SCC_CAP_REENTRANT = 0x40000000;// SCC functions are re-entrant and can be called from remote proxy
        internal const int SCC_CAP_CREATESUBPROJECT = 0x00010000;// Plugin supports SccCreateSubproject
        internal const int SCC_CAP_GETPARENTPROJECT = 0x00020000;// Plugin supports SccGetParentProject.
        internal const int SCC_CAP_BATCH = 0x00040000;// plugin supports batch operations effectively.
        internal const int SCC_CAP_DIRECTORYSTATUS = 0x00080000;// plugin implements SccQueryDirectoryInfo.
        internal const int SCC_CAP_DIRECTORYDIFF = 0x00100000;// plugin implements SccDirectoryDiff.
        internal const int SCC_CAP_MULTICHECKOUT = 0x08000000;// Plugin supports operation on multiple files.
        /// <summary>
        /// 0x80000000 does not fit in a positive int, so unchecked gives the negative sign bit. A
        /// test must compare the AND result with != 0, not &gt; 0.
        /// </summary>
        internal const int SCC_CAP_SCCFILE = unchecked((int)0x80000000);// Files must be under sccfile; implies goofyMangleFileNames.

        // Extended capabilities are returned by SccGetCommandOptions when the SCC_CMDENA_CAP_EXTENDED flags
        // is set.
        internal const int SCC_EXCAP_CHECKOUT_LOCALVER = 0x00000001;
        internal const int SCC_EXCAP_BACKGROUND_GET = 0x00000002;
        internal const int SCC_EXCAP_ENUM_CHANGED_FILES = 0x00000003;
        internal const int SCC_EXCAP_POPULATELIST_DIR = 0x00000004;
        internal const int SCC_EXCAP_QUERYCHANGES = 0x00000005;
        internal const int SCC_EXCAP_ADD_FILES_FROM_SCC = 0x00000006;
        internal const int SCC_EXCAP_GET_USER_OPTIONS = 0x00000007;
        internal const int SCC_EXCAP_THREADSAFE_QUERY_INFO = 0x00000008;
        internal const int SCC_EXCAP_REMOVE_DIR = 0x00000009;
        internal const int SCC_EXCAP_DELETE_CHECKEDOUT = 0x0000000A;
        internal const int SCC_EXCAP_RENAME_CHECKEDOUT = 0x0000000B;

        /// <summary>
        /// The private constructor keeps this a constants-only holder.
        /// </summary>
        private SccConsts()
        {
        }
    }
}
