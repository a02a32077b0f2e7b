/*
 * Describes one file of an update set as XML attributes, and turns tagged destination paths into
 * absolute directories. DefineDestDir scans DirectoryTags for a leading tag. It substitutes the
 * caller's install path for the application tag, or asks FolderNameFromTag for the matching system
 * folder. Any text after the tag is appended. The Windows folder comes from a native call, and the
 * other folders from Environment.
 */
using System;
using System.Text;
using System.Xml.Serialization;
using System.ComponentModel;
using System.IO;
using System.Runtime.InteropServices;
using SelsaRen.Common.Win32;

namespace SelsaRen.Common.UpdaterService
{
    /// <summary>
    /// Describes an application file
    /// </summary>
    [Serializable]
    public class AppFile
    {
        public const string LocalAppData = "{localappdata}";
        public const string WinFolderTag = "{win}";
        public const string SysFolderTag = "{sys}";
        public const string ProgramFilesFolderTag = "{pf}";
        public const string AppFolderTag = "{app}";
        public const string CommonFilesTag = "{cf}";
        public const string UserDocsTag = "{userdocs}";

        /// <summary>
        /// DefineDestDir tests these in this order and stops at the first prefix match. Each tag
        /// ends in a closing brace, so no tag is a prefix of another and the order does not change
        /// the result.
        /// </summary>
        public static readonly string[] DirectoryTags = new string[]
        {
            AppFolderTag,
            CommonFilesTag,
            LocalAppData,
            ProgramFilesFolderTag,
            SysFolderTag,
            UserDocsTag,
            WinFolderTag
        };

        /// <summary>
        /// With CharSet.Auto the Unicode variant is used on current Windows, which fills the
        /// StringBuilder passed by GetWinDirectory.
        /// </summary>
        [DllImport("KERNEL32.DLL", CharSet=CharSet.Auto)]
        static extern int GetWindowsDirectory(StringBuilder buff, int maxLen);

        public AppFile()
        {
        }

        string _name;
        /// <summary>
        /// File name
        /// </summary>
        [XmlAttribute("Name")]
        public string Name { get { return _name; } set { _name = value; } }

        string _remoteName = String.Empty;
        /// <summary>
        /// remote file name
        /// </summary>
        [XmlAttribute("RemoteName")]
        public string RemoteName { get { return _remoteName; } set { _remoteName = value; } }

        DateTime _modifiedDate;
        /// <summary>
        /// Date and time modified
        /// </summary>
        [XmlAttribute("ModifiedDate")]
        public DateTime ModifiedDate { get { return _modifiedDate; } set { _modifiedDate = value; } }

        string _hashValue;
        [XmlAttribute("HashValue")]
        public string HashValue { get { return _hashValue; } set { _hashValue = value; } }

        bool _needRegsvr = false;
        [XmlAttribute("NeedRegsvr")]
        public bool NeedRegsvr { get { return _needRegsvr; } set { _needRegsvr = value; } }

        bool _zip;
        [XmlAttribute("Zip")]
        public bool Zip { get { return _zip; } set { _zip = value; } }

        /// <summary>
        /// With DefaultValue, XmlSerializer omits the attribute when the value is an empty string
        /// and leaves the initial empty string when the attribute is absent.
        /// </summary>
        string _destDir = String.Empty;
        [XmlAttribute("DestDir")]
        [DefaultValue("")]
        public string DestDir { get { return _destDir; } set { _destDir = value; } }

        bool _installIfDoesntExist = false;
        [XmlAttribute("InstallIfDoesntExist")]
        [DefaultValue(false)]
        public bool InstallIfDoesntExist { get { return _installIfDoesntExist; } set { _installIfDoesntExist = value; } }

        FileAttributes _attributes = FileAttributes.Normal;
        [DefaultValue(FileAttributes.Normal)]
        [XmlAttribute("Attributes")]        
        public int Attributes 
        { 
            get 
            { 
                return (int)_attributes; 
            } 
            set 
            {
                // The result always starts from Normal, so 0 yields Normal (128). Bits in value
                // that match no FileAttributes member are dropped.
                _attributes =  FileAttributes.Normal;
                foreach (int val in Enum.GetValues(typeof(FileAttributes)))
                {
                    // Each enum flag sharing a bit with value is OR-ed in. For example, value 3
                    // adds ReadOnly (1) and Hidden (2), and the getter then returns 131, because
                    // the Normal bit stays set.
                    if ((val & value) != 0)
                        _attributes |= (FileAttributes)val;
                }
            }
        }

        /// <summary>
        /// Kept out of the XML because the same bit is already serialized through Attributes.
        /// </summary>
        [XmlIgnore]
        public bool ReadOnly
        {
            get
            {
                return ((int)_attributes & (int)FileAttributes.ReadOnly) == (int)FileAttributes.ReadOnly;
            }
            set
            {
                // Sets or clears only the ReadOnly bit and leaves every other attribute as it was.
                if (value)
                    _attributes |= FileAttributes.ReadOnly;
                else
                    _attributes &= ~FileAttributes.ReadOnly;
            }
        }

        public static string FolderNameFromTag(string tag)
        {
            switch (tag)
            {
                case AppFolderTag:
                    // The application folder depends on the install path, which this method does
                    // not have. DefineDestDir substitutes installPath for this tag instead of
                    // calling here.
                    return String.Empty;
                case CommonFilesTag:
                    return Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles);
                case LocalAppData:
                    return Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                case ProgramFilesFolderTag:
                    return Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);             
                case SysFolderTag:
                    return Environment.SystemDirectory;
                case UserDocsTag:
                    return Environment.GetFolderPath(Environment.SpecialFolder.Personal);                
                case WinFolderTag:
                    return GetWinDirectory();
                default:
                    // Any string that is not exactly one of the tags, including a tag with
                    // trailing text, ends here as an ApplicationException.
                    String message = String.Format("Unknown tag: {0}", tag);
                    throw new ApplicationException(message);
            }
        }

        /// <summary>
        /// Retrieves the Windows directory. 
        /// </summary>
        /// <returns>Windows directory</returns>
        private static string GetWinDirectory()
        {
            const int MaxPathLength = 260;

            StringBuilder sb = new StringBuilder(MaxPathLength);

            // Call the native Windows API function 
            int Result = GetWindowsDirectory(sb, MaxPathLength);

            // A return of 0 signals that the native call failed.
            if (Result == 0)
                throw new ApplicationException("Cannot get Window directory");

            return sb.ToString();
        }

        /// <summary>
        /// Creates full destination directory name
        /// </summary>
        /// <param name="taggedPath">Path relative to tag</param>
        /// <param name="installPath">product install path</param>
        /// <returns></returns>
        public static string DefineDestDir(string taggedPath, string installPath)
        {
            String destDir = null;

            // A null, empty or all-whitespace tagged path means the file goes straight into
            // installPath.
            if (taggedPath == null)
                return installPath;

            taggedPath = taggedPath.Trim();

            if (taggedPath.Trim().Length == 0)
                return installPath;
            
            foreach (String folderTag in AppFile.DirectoryTags)
            {
                // The match is case-sensitive and needs the tag at the very start of the trimmed
                // path. A path with no leading tag leaves destDir null and throws below.
                if (taggedPath.StartsWith(folderTag))
                {
                    if (String.Compare(folderTag, AppFile.AppFolderTag, StringComparison.InvariantCultureIgnoreCase) ==0)
                        destDir = installPath;
                    else
                        destDir = AppFile.FolderNameFromTag(folderTag);

                    // The remainder after the tag is combined with the base folder, with leading
                    // backslashes stripped so Path.Combine does not treat it as rooted. For
                    // example, "{sys}\drivers" becomes "drivers" appended to
                    // Environment.SystemDirectory, and "{app}" alone returns installPath
                    // unchanged.
                    if (taggedPath.Length > folderTag.Length)
                    {
                        string relativeName = taggedPath.Substring(folderTag.Length).TrimStart(new char[] {'\\'});

                        destDir = System.IO.Path.Combine(destDir, relativeName);
                    }

                    break;
                }
            }

            if (destDir == null)
            {
                String message = String.Format("Invalid destination directory tag: {0}.", taggedPath);
                throw new ApplicationException(message);                
            }

            return destDir;
        }
    }
}
