/*
 * Static helpers for repository and local paths. Normalize is the core step: it rewrites
 * delimiters, trims them and changes case according to PathNormalizeType flags, and the Combine,
 * Equal and StartWith methods run every input through it before joining or comparing. Repository
 * paths use '/' and start at the "$" root, local paths use the platform separator, and
 * GetRepositoryUrl swaps a root URL prefix for that sign. The rest checks reserved folder and file
 * names, tests local folders and file names on disk, picks unused temporary names, and decides
 * whether two URLs reach the same host and path by resolving host names through DNS.
 */
using SelsaRen.Common.SourceControl.Exceptions;
using SelsaRen.Common.SourceControl.Helpers.Types;
using SelsaRen.Common.SourceControl.Interfaces;
using SelsaRen.Common.SourceControl.PathAnalyze;
using SelsaRen.Common.SourceControl.Properties;
using SelsaRen.Common.Logging;
using SelsaRen.Common.Scripting;
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;

namespace SelsaRen.Common.SourceControl.Helpers
{
    public class PathHelper
    {
        /// <summary>
        /// @"\"
        /// </summary>
        public static char LocalDelimiter = Path.DirectorySeparatorChar;

        /// <summary>
        /// "$" repository root sign in a remote repository
        /// </summary>
        public const string RepositoryRoot = "$";

        /// <summary>
        /// used by Perforce, it's necessary to specify the data type for object
        /// </summary>
        public const string PerforceAllItems = "/...";

        /// <summary>
        /// used by SelsaRen Source Control and SelsaRen Diff Source Control
        /// </summary>
        public const string CustomScriptsFolderName = "CustomScripts";

        /// <summary>
        /// tags are system object for SVN
        /// tags folder is reserved
        /// </summary>
        public const string tagsReservedFolderName = "tags";

        /// <summary>
        /// The buildprocesstemplates folder located only under TeamProject folder 
        /// and is reserved to contain custom VSO/TFS build process templates
        /// </summary>
        public const string VSOReservedFolderName = "buildprocesstemplates";

        /// <summary>
        /// Separator for repository paths, as in "$/Project/Folder"; local paths use LocalDelimiter
        /// instead, and Normalize converts between the two.
        /// </summary>
        public const char RemoteDelimiter = '/';

        /// <summary>
        /// Specify directory name with alpabetical order to display it at the end of the SourceControl tree
        /// </summary>
        public const string SvnInternalRemoteLabelFolderName = "LABELS-6C7AC622-31C1-4ddb-AD9A-5DD0D33F643E";

        /// <summary>
        /// IsFolderEmpty treats a folder whose only content is a subfolder with this name as empty
        /// when system data is filtered.
        /// </summary>
        public const string SvnAdminLocalFolder = ".svn";

        /// <summary>
        /// Path for system folder for labels
        /// </summary>
        public static string SvnInternalRemoteLabelFolderPath = Combine(RepositoryRoot, SvnInternalRemoteLabelFolderName, PathNormalizeType.RemoteDelimiter);

        /// <summary>
        /// This and DATABASE_FOLDER_NAME are matched with exact case in IsReservedFolderName,
        /// unlike the lower-cased names checked there.
        /// </summary>
        private const string MIGRATION_SCRIPTS_FOLDER_NAME = "MigrationScripts";

        private const string DATABASE_FOLDER_NAME = "DatabaseScript";

        //utility constants
        private static readonly string s_doubleLocalSlash = new string(LocalDelimiter, 2);
        /// <summary>
        /// Doubled delimiters, which the DoubleLocalDelimiter and DoubleRemoteDelimiter options of
        /// Normalize replace with single ones.
        /// </summary>
        private static readonly string s_doubleRemoteSlash = new string(RemoteDelimiter, 2);
        /// <summary>
        /// Both delimiter kinds, used by the trim options of Normalize. Static initializers run in
        /// textual order, so this field and the doubled-slash fields are still unassigned when
        /// SvnInternalRemoteLabelFolderPath above is computed, while LocalDelimiter is already set.
        /// That Combine call works only because it uses no trim or doubled-delimiter option, so
        /// reordering these fields can change its result.
        /// </summary>
        private static readonly char[] s_pathDelimiters = new char[] {RemoteDelimiter, LocalDelimiter};

        #region Paths Information

        #region utility methods

        /// <summary>
        /// Cache for InvalidPathChars, filled on first read.
        /// </summary>
        private static char[] s_invalidPathChars;
        internal static char[] InvalidPathChars
        {
            get
            {
                if (null == s_invalidPathChars)
                {
                    s_invalidPathChars = Path.GetInvalidPathChars();
                    // Sorting is what lets IsValidPath test each character with
                    // Array.BinarySearch.
                    Array.Sort(s_invalidPathChars);
                }
                return s_invalidPathChars;
            }
        }

        #region Combine methods

        /// <summary>
        /// Combines two path into one normalized result
        /// </summary>
        /// <param name="path1">first path</param>
        /// <param name="path2">second path</param>
        /// <param name="type">type of normalization</param>
        /// <returns>normalized combine path</returns>
        public static string Combine(string path1, string path2, PathNormalizeType type)
        {
            // If both delimiter flags are set, this first check wins and the local delimiter joins
            // the parts. Each part is normalized with the full set of flags, so trim and case
            // options apply to both halves; for example "$/proj/" and "tables" with
            // RemoteDelimiter and RightTrim give "$/proj" + "/" + "tables" = "$/proj/tables".
            if ((type & PathNormalizeType.LocalDelimiter) == PathNormalizeType.LocalDelimiter)
            {
                return string.Format("{0}{1}{2}", Normalize(path1, type), PathHelper.LocalDelimiter, Normalize(path2, type));
            }
            if ((type & PathNormalizeType.RemoteDelimiter) == PathNormalizeType.RemoteDelimiter)
            {
                return string.Format("{0}{1}{2}", Normalize(path1, type), RemoteDelimiter, Normalize(path2, type));
            }
            // Reached when neither delimiter flag is set; trim or case flags alone are not enough.
            throw new InvalidArgumentException(Resources.SETNORMTYPE);
        }

        /// <summary>
        /// Combines multiple path segment into one normalized result
        /// </summary>
        /// <param name="type">type of normalization</param>
        /// <param name="paths">path segments</param>
        /// <returns>normalized combined path</returns>
        /// <summary>
        /// Joins two local paths with the local delimiter.
        /// </summary>
        public static string Combine(string path1, string path2)
        {
            // Same as the three-argument Combine with only the LocalDelimiter flag: nothing is
            // trimmed, and remote delimiters in either part become local ones.
            return Combine(path1, path2, PathNormalizeType.LocalDelimiter);
        }

        /// <summary>
        /// Joins any number of segments. When both delimiter flags are set, the later remote check
        /// decides the join character here, while the two-path Combine would pick the local one.
        /// </summary>
        public static string Combine(PathNormalizeType type, params string[] paths)
        {
            char delimiter = '\0';
            string result = string.Empty;

            if ((type & PathNormalizeType.LocalDelimiter) == PathNormalizeType.LocalDelimiter)
            {
                delimiter = PathHelper.LocalDelimiter;
            }

            if ((type & PathNormalizeType.RemoteDelimiter) == PathNormalizeType.RemoteDelimiter)
            {
                delimiter = RemoteDelimiter;
            }

            if(delimiter == '\0')
            {
                throw new InvalidArgumentException(Resources.SETNORMTYPE);
            }

            // The running result is re-normalized on every step, and zero segments give an empty
            // string. Segments met while the result is still empty only replace it, so leading
            // empty segments vanish. An empty segment after a non-empty one still adds a
            // delimiter: "$", "", "a" with only RemoteDelimiter give "$/" and then "$//a", while
            // adding RightTrim trims "$/" back to "$" and yields "$/a".
            foreach (string path in paths)
            {
                if (StringHelper.IsEmpty(result))
                {
                    result = Normalize(path, type);
                }
                else
                {
                    result = string.Format("{0}{1}{2}", Normalize(result, type), delimiter, Normalize(path, type));
                } 
            }

            return result;
        }
        #endregion

        #region Normalize method

        /// <summary>
        /// Normalize path, replacing delimiters with specified type
        /// </summary>
        /// <param name="path">specified path</param>
        /// <param name="type">normalize operation delimiter type</param>
        /// <returns>normalized path</returns>
        /// <summary>
        /// Gives the path local delimiters.
        /// </summary>
        public static string Normalize(string path)
        {
            return Normalize(path, PathNormalizeType.LocalDelimiter);
        }

        /// <summary>
        /// Steps run in a fixed order: reject null, apply at most one trim, at most one delimiter
        /// rewrite, the optional collapsing of repeated local delimiters, and at most one case
        /// change.
        /// </summary>
        public static string Normalize(string path, PathNormalizeType type)
        {
            if (null == path)
            {
                throw new InvalidArgumentException(Resources.NULLPATH);
            }

            string result = path;

            #region string trim
            // The trim branches are exclusive, tested as LeftTrim, then RightTrim, then AllTrim.
            // Each strips both '/' and the local separator, whichever delimiter the path uses.
            if ((type & PathNormalizeType.LeftTrim) == PathNormalizeType.LeftTrim)
            {
                result = result.TrimStart(s_pathDelimiters);
            }
            else if ((type & PathNormalizeType.RightTrim) == PathNormalizeType.RightTrim)
            {
                result = result.TrimEnd(s_pathDelimiters);
            }
            else if ((type & PathNormalizeType.AllTrim) == PathNormalizeType.AllTrim)
            {
                result = result.Trim(s_pathDelimiters);
            }
            #endregion

            #region change delimiters
            // Only the first matching delimiter flag acts, so DoubleLocalDelimiter or
            // DoubleRemoteDelimiter is ignored whenever LocalDelimiter or RemoteDelimiter is also
            // set. Conversion replaces every occurrence, so "$/a/b" with LocalDelimiter becomes
            // "$\a\b" where the separator is a backslash.
            if ((type & PathNormalizeType.LocalDelimiter) == PathNormalizeType.LocalDelimiter)
            {
                result = result.Replace(RemoteDelimiter, LocalDelimiter);
            }
            else if ((type & PathNormalizeType.RemoteDelimiter) == PathNormalizeType.RemoteDelimiter)
            {
                result = result.Replace(LocalDelimiter, RemoteDelimiter);
            }
            else if ((type & PathNormalizeType.DoubleLocalDelimiter) == PathNormalizeType.DoubleLocalDelimiter)
            {
                result = result.Replace(s_doubleLocalSlash, LocalDelimiter.ToString());
            }
            else if ((type & PathNormalizeType.DoubleRemoteDelimiter) == PathNormalizeType.DoubleRemoteDelimiter)
            {
                result = result.Replace(s_doubleRemoteSlash, RemoteDelimiter.ToString());
            }

            // Independent of the branch above, so it can run after a conversion to local
            // delimiters.
            if ((type & PathNormalizeType.LocalDelimiterClean) == PathNormalizeType.LocalDelimiterClean)
            {
                string delimiter = string.Format("{0}{0}", LocalDelimiter);
                if (result.Contains(delimiter))
                {
                    // The loop is needed because one Replace pass takes pairs without overlap.
                    // "a", three separators and "b" become "a", two separators and "b" after one
                    // pass, and only the second pass leaves a single separator.
                    while (result.Contains(delimiter))
                    {
                        result = result.Replace(delimiter, LocalDelimiter.ToString());
                    }
                }
            }
            #endregion

            #region change register
            // ToLower and ToUpper without arguments use the current culture; LowerCase is tested
            // first, so it wins if both case flags are set.
            if ((type & PathNormalizeType.LowerCase) == PathNormalizeType.LowerCase)
            {
                result = result.ToLower();
            }
            else if ((type & PathNormalizeType.UpperCase) == PathNormalizeType.UpperCase)
            {
                result = result.ToUpper();
            } 
            #endregion

            return result;
        }

        #endregion

        #region compare methods
        /// <summary>
        /// Compare specified paths
        /// </summary>
        /// <param name="path1">first path</param>
        /// <param name="path2">second path</param>
        /// <param name="isRemotePath">Is the path in remote format</param>
        /// <param name="compareType">Specified comparison type</param>
        /// <returns></returns>
        public static bool Compare(string path1, string path2, bool isRemotePath, CompareType compareType)
        {
            // Read every case as path1 relative to path2. StartWith means path1 lies at or below
            // path2, StartingWith means path2 lies at or below path1, and the NotEqual variants
            // exclude identical paths.
            switch (compareType)
            {
                case CompareType.Equal:
                    return Equal(path1, path2, isRemotePath);
                case CompareType.StartWith:
                    return StartWith(path1, path2, isRemotePath);
                case CompareType.StartWithNotEqual:
                    return StartWith(path1, path2, isRemotePath) && !Equal(path1, path2, isRemotePath);
                case CompareType.StartingWith:
                    return StartWith(path2, path1, isRemotePath);
                case CompareType.StartingWithNotEqual:
                    return StartWith(path2, path1, isRemotePath) && !Equal(path1, path2, isRemotePath);
            }

            // Thrown for any compareType value the switch does not handle.
            throw new ArgumentOutOfRangeException("compareType");
        }

        /// <summary>
        /// The lower-cased name is checked against plural SqlObjClass names, "tags" and
        /// "buildprocesstemplates". The name as given is checked with exact case against
        /// CustomScripts, MigrationScripts and DatabaseScript. Any name starting with a dot is also
        /// reserved, and a null name throws NullReferenceException.
        /// </summary>
        public static bool IsReservedFolderName(string name)
        {
            string itemName = name.ToLower();

            // The fixed-name tests sit inside this loop and so are checked on its first pass; if
            // SqlObjClass had no values, the method would return false for every name.
            foreach (object objClass in Enum.GetValues(typeof(SqlObjClass)))
            {
                // Each enum value name is lower-cased and made plural by StringHelper.ToPlural
                // before the comparison, so a folder named after the plural of an object class
                // counts as reserved.
                if (itemName.Equals(StringHelper.ToPlural(objClass.ToString().ToLower())) ||
                    itemName.Equals(tagsReservedFolderName) ||
                    itemName.Equals(VSOReservedFolderName) ||
                    name.Equals(CustomScriptsFolderName) ||
                    name.Equals(MIGRATION_SCRIPTS_FOLDER_NAME) ||
                    name.Equals(DATABASE_FOLDER_NAME) ||
                    name.StartsWith("."))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Reserved file names are databasesettings.xml in any letter case and any name starting
        /// with a dot; a null name throws NullReferenceException.
        /// </summary>
        public static bool IsReservedFileName(string name)
        {
            string fileName = name.ToLower();

            if (fileName.Equals("databasesettings.xml") || fileName.StartsWith("."))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Check whether the specified paths are equal
        /// </summary>
        /// <param name="path1">first path</param>
        /// <param name="path2">second path</param>
        /// <param name="isRemotePath">whether the specified paths are remote</param>
        /// <returns>true if the paths are equal</returns>
        public static bool Equal(string path1, string path2, bool isRemotePath)
        {
            // Trims trailing delimiters of both kinds and converts to the chosen delimiter before
            // a case-insensitive comparison, so "$/Proj/" and "$\proj" are equal as remote paths.
            return Equal(path1, path2, PathNormalizeType.RightTrim | (isRemotePath ? PathNormalizeType.RemoteDelimiter : PathNormalizeType.LocalDelimiter));
        }

        /// <summary>
        /// Check whether the specified paths are equal
        /// </summary>
        /// <param name="path1">first path</param>
        /// <param name="path2">second path</param>
        /// <param name="type">type of normalization</param>
        /// <returns>true if the paths are equal</returns>
        public static bool Equal(string path1, string path2, PathNormalizeType type)
        {
            // A null path throws instead of comparing as unequal.
            if ((null == path1) || (null == path2))
            {
                throw new InvalidArgumentException(Resources.NULLPATHCOMPARE);
            }

            path1 = Normalize(path1, type);
            path2 = Normalize(path2, type);

            return StringHelper.CompareIgnoreCase(path1, path2);
        }

        /// <summary>
        /// Check whether the first path starts with the second path
        /// </summary>
        /// <param name="path1">first path</param>
        /// <param name="path2">second path</param>
        /// <param name="isRemotePath">whether the specified paths are remote</param>
        /// <returns>true if the first path starts with the second path</returns>
        public static bool StartWith(string path1, string path2, bool isRemotePath)
        {
            // Uses the same normalization as Equal, so a trailing delimiter on either path does
            // not matter.
            return StartWith(path1, path2, PathNormalizeType.RightTrim | (isRemotePath ? PathNormalizeType.RemoteDelimiter : PathNormalizeType.LocalDelimiter));
        }

        /// <summary>
        /// Check whether the first path starts with the second path
        /// </summary>
        /// <param name="path1">first path</param>
        /// <param name="path2">second path</param>
        /// <param name="type">type of normalization</param>
        /// <returns>true if the first path starts with the second path</returns>
        public static bool StartWith(string path1, string path2, PathNormalizeType type)
        {
            if ((null == path1) || (null == path2))
            {
                throw new InvalidArgumentException(Resources.NULLPATHCOMPARE);
            }

            path1 = Normalize(path1, type);
            path2 = Normalize(path2, type);

            // A plain prefix match is not enough: the remainder must be empty or start with a
            // delimiter. "$/a/b" starts with "$/a" because the remainder is "/b", but "$/ab" does
            // not because the remainder is "b"; equal paths leave an empty remainder and count as
            // a match.
            if (StringHelper.StartWithIgnoreCase(path1, path2))
            {
                string last = path1.Remove(0, path2.Length);
                return (last.Length == 0 || (last[0] == LocalDelimiter || last[0] == RemoteDelimiter));
            }

            return false;
        }

        public static bool IsPathEmpty(string path)
        {
            if (null == path)
            {
                throw new InvalidArgumentException(Resources.NULLPATHCHECK);
            }
            // Only a zero-length string is empty; whitespace or a lone delimiter is not.
            return (path.Length > 0) ? false : true;
        }
        #endregion
        #endregion

        #region Repository Root Painting

        /// <summary>
        /// Swaps the leading rootUrl for "$" through StringHelper.ReplaceStart;
        /// GetFullRepositoryUrl swaps them the other way with the same pair of values.
        /// </summary>
        public static string GetRepositoryUrl(string url, string rootUrl)
        {
            return StringHelper.ReplaceStart(url, rootUrl, RepositoryRoot);
        }

        public static string GetFullRepositoryUrl(string url, string rootUrl)
        {
            return StringHelper.ReplaceStart(url, RepositoryRoot, rootUrl);
        }

        #endregion

        /// <summary>
        /// Local folder for storing settings files
        /// </summary>
        /// <returns></returns>
        public static string GetSettingsFolder()
        {
            // The product name has its whitespace removed to form the folder name under
            // LocalApplicationData\SelsaRen.
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.
                LocalApplicationData), @"SelsaRen\" + Regex.Replace(ProductInfoInternal.ProductName, @"\s+", string.Empty));
        }

        /// <summary>        
        /// In case when local folder contains only reserved folders folder will be acknowledged as empty.        
        /// </summary>        
        /// <param name="path">Local path which will be checked</param>        
        /// <param name="isSystemDataFiltered">When true reserved (hidden) folders and files are filtered</param>        
        /// <returns></returns>        
        public static bool IsFolderEmpty(string path, bool isSystemDataFiltered)        
        {            
            // Delimiters are made local first, so the Directory calls and the .svn comparison
            // below work on the same form of the path.
            path = Normalize(path, PathNormalizeType.LocalDelimiter);            

            // A missing folder is reported as not empty.
            if(!Directory.Exists(path)) return false;            

            // With filtering on and exactly one subfolder, the folder counts as empty only when it
            // has no files and that subfolder is .svn, compared case-insensitively. Other reserved
            // names are not filtered here, and two or more subfolders lead to false below.
            if(Directory.GetDirectories(path).Length == 1 & isSystemDataFiltered)            
            {                
                string svnDalaFolder = Combine(path, SvnAdminLocalFolder, PathNormalizeType.LocalDelimiter);                

                return Directory.GetFiles(path).Length == 0 && Equal(Directory.GetDirectories(path)[0], svnDalaFolder, false);            
            }            

            // Without filtering, or with any subfolder count other than one, the folder must hold
            // neither subfolders nor files.
            return Directory.GetDirectories(path).Length == 0 && Directory.GetFiles(path).Length == 0;        
        }

        /// <summary>
        /// Check on label system folder
        /// </summary>
        /// <param name="localPath">Specified local path</param>
        /// <returns>Is the specified path label system folder</returns>
        public static bool CheckOnLabelSystemFolder(string localPath)
        {
            // A path that is neither a folder nor a file gives false.
            if (!Directory.Exists(localPath) && !File.Exists(localPath))
            {
                return false;
            }

            // For a directory the check looks one level down: it returns true if any child folder
            // or file is named SvnInternalRemoteLabelFolderName, ignoring case. The directory's
            // own name is not tested.
            if (Directory.Exists(localPath))
            {
                foreach (var directory in Directory.GetDirectories(localPath))
                {
                    if (StringHelper.CompareIgnoreCase(new DirectoryInfo(directory).Name, SvnInternalRemoteLabelFolderName))
                    {
                        return true;
                    }
                }
                foreach (var file in Directory.GetFiles(localPath))
                {
                    if (StringHelper.CompareIgnoreCase(Path.GetFileName(file), SvnInternalRemoteLabelFolderName))
                    {
                        return true;
                    }
                }
                return false;
            }

            // For a file, only its own name is compared.
            return StringHelper.CompareIgnoreCase(Path.GetFileName(localPath), SvnInternalRemoteLabelFolderName);
        }

        /// <summary>
        /// Splits on both delimiter kinds, takes the first segment as firstFolder and rejoins the
        /// rest with the local delimiter. With a backslash separator, "$/proj/tables" gives "$" and
        /// "proj\tables", and "/a/b" gives an empty firstFolder and "a\b". A path with no delimiter
        /// leaves firstFolder empty and newPath unchanged, and a null path throws
        /// NullReferenceException.
        /// </summary>
        public static void SplitPath(string path, out string firstFolder, out string newPath)
        {
            string[] segments = path.Split(new char[] { RemoteDelimiter, LocalDelimiter });

            if (segments.Length > 1)
            {
                firstFolder = segments[0];
                newPath = string.Empty;

                for (int i = 1; i < segments.Length; i++)
                {
                    newPath = newPath + segments[i];

                    // Delimiters go only between segments, but a trailing delimiter in the input
                    // makes an empty last segment, so "a/b/" still gives "b\".
                    if (i != segments.Length - 1)
                    {
                        newPath = newPath + LocalDelimiter;
                    }
                }
            }
            else
            {
                firstFolder = string.Empty;
                newPath = path;
            }
        }

        /// <summary>
        /// Tries random names until one names neither a file nor a directory in folderPath. Nothing
        /// is created, so the name is only free at the moment of the check.
        /// </summary>
        public static string GetTempFileName(string folderPath)
        {
            string path;
            do
            {
                path = Path.Combine(folderPath, Path.GetRandomFileName());
            }
            while ((File.Exists(path) || Directory.Exists(path)));

            return path;
        }

        /// <summary>
        /// Same search in the folder returned by Path.GetTempPath.
        /// </summary>
        public static string GetTempFileName()
        {
            return GetTempFileName(Path.GetTempPath());
        }

        /// <summary>
        /// A path is valid when none of its characters is in InvalidPathChars and its last
        /// component is not made only of dots and spaces, so "C:\dir\", "." and "a\.. " are
        /// rejected. The character scan runs first, so Path.GetFileName never sees a character from
        /// the invalid set; a null path throws NullReferenceException.
        /// </summary>
        public static bool IsValidPath(string path)
        {
            for (int index = 0; index < path.Length; index++)
            {
                char testChar = path[index];

                if (Array.BinarySearch(InvalidPathChars, testChar) >= 0)
                {
                    return false;
                }
            }

            if (Path.GetFileName(path).Trim(new char[] { '.', ' ' }).Length == 0)
            {
                return false;
            }
            return true;
        } 

        /// <summary>
        /// URLs are identical when, after backslashes become slashes and everything is lower-cased,
        /// they share the scheme and port (or both lack a port), their hosts resolve to the same
        /// DNS address list in the same order, and the text after the host matches. Each returned
        /// result is also traced. Dns.GetHostAddresses is synchronous, so the caller waits for both
        /// lookups.
        /// </summary>
        public static bool IsIdenticalUrls(string url1, string url2)
        {
            url1 = url1.Replace('\\', '/').ToLower();
            url2 = url2.Replace('\\', '/').ToLower();

            int protocolEndIndex1 = url1.IndexOf("//");
            int protocolEndIndex2 = url2.IndexOf("//");

            if (protocolEndIndex1 == -1 || protocolEndIndex2 == -1 || (protocolEndIndex1 != protocolEndIndex2))
            {
                Logger.Trace(string.Format(Resources.LOGGERURLSNOTIDENTICAL, url1, url2));
                return false;
            }

            string scheme1 = url1.Substring(0, protocolEndIndex1);
            string scheme2 = url2.Substring(0, protocolEndIndex2);

            // A URL beginning with "//" has an empty scheme and is rejected.
            if (scheme1.Length == 0 || scheme2.Length == 0 || !scheme1.Equals(scheme2))
            {
                Logger.Trace(string.Format(Resources.LOGGERURLSNOTIDENTICAL, url1, url2));
                return false;
            }

            int hostStartIndex1 = protocolEndIndex1 + 2;
            int hostStartIndex2 = protocolEndIndex2 + 2;

            // The host part runs from after "//" to the next slash, or to the end if there is
            // none, and still includes any ":port".
            int hostEndIndex1 = url1.IndexOf("/", hostStartIndex1);
            int hostEndIndex2 = url2.IndexOf("/", hostStartIndex2);

            string host1 = (hostEndIndex1 == -1) ? url1.Substring(hostStartIndex1) : url1.Substring(hostStartIndex1, hostEndIndex1 - hostStartIndex1);
            string host2 = (hostEndIndex2 == -1) ? url2.Substring(hostStartIndex2) : url2.Substring(hostStartIndex2, hostEndIndex2 - hostStartIndex2);

            if (host1.Length == 0 || host2.Length == 0)
            {
                Logger.Trace(string.Format(Resources.LOGGERURLSNOTIDENTICAL, url1, url2));
                return false;
            }

            int portIndex1 = host1.IndexOf(':');
            int portIndex2 = host2.IndexOf(':');

            // One URL with a port and one without is a mismatch, even when the given port is the
            // scheme's default.
            if ((portIndex1 == -1 && portIndex2 >= 0) || (portIndex1 >= 0 && portIndex2 == -1))
            {
                Logger.Trace(string.Format(Resources.LOGGERURLSNOTIDENTICAL, url1, url2));
                return false;
            }
            // Reached only when both hosts have a port, since the mixed case returned above. Ports
            // are compared as text, so "8080" and "08080" differ, and they are then cut off so
            // that only host names go to DNS.
            if (portIndex1 >= 0 && portIndex2 >= -1)
            {
                string port1 = host1.Substring(portIndex1 + 1);
                string port2 = host2.Substring(portIndex2 + 1);

                if (!port1.Equals(port2))
                {
                    Logger.Trace(string.Format(Resources.LOGGERURLSNOTIDENTICAL, url1, url2));
                    return false;
                }

                host1 = host1.Substring(0, portIndex1);
                host2 = host2.Substring(0, portIndex2);
            }

            try
            {
                // Different names such as "server" and "server.domain" pass this check if they
                // resolve to the same addresses in the same order.
                IPAddress[] ipArrayHost1 = System.Net.Dns.GetHostAddresses(host1);
                IPAddress[] ipArrayHost2 = System.Net.Dns.GetHostAddresses(host2);

                if (ipArrayHost1.Length == 0 || ipArrayHost2.Length == 0 || ipArrayHost1.Length != ipArrayHost2.Length)
                {
                    Logger.Trace(string.Format(Resources.LOGGERURLSNOTIDENTICAL, url1, url2));
                    return false;
                }

                for (int i = 0; i < ipArrayHost1.Length; i++)
                {
                    if (!ipArrayHost1[i].Equals(ipArrayHost2[i]))
                    {
                        Logger.Trace(string.Format(Resources.LOGGERURLSNOTIDENTICAL, url1, url2));
                        return false;
                    }
                }
            }
            catch (ArgumentException)
            {
                // Failures from an unusable host name or from DNS end in false; other exceptions
                // propagate.
                Logger.Trace(string.Format(Resources.LOGGERURLSNOTIDENTICAL, url1, url2));
                return false;
            }
            catch (SocketException)
            {
                Logger.Trace(string.Format(Resources.LOGGERURLSNOTIDENTICAL, url1, url2));
                return false;
            }

            if (hostEndIndex1 >= 0 || hostEndIndex2 >= 0)
            {
                string pathSuffix1 = (hostEndIndex1 == -1) ? string.Empty : url1.Substring(hostEndIndex1 + 1);
                string pathSuffix2 = (hostEndIndex2 == -1) ? string.Empty : url2.Substring(hostEndIndex2 + 1);

                if(!pathSuffix1.Equals(pathSuffix2))
                {
                    Logger.Trace(string.Format(Resources.LOGGERURLSNOTIDENTICAL, url1, url2));
                    return false;
                }
            }

            Logger.Trace(string.Format(Resources.LOGGERURLSIDENTICAL, url1, url2));

            return true;
        }

        /// <summary>
        /// Creates the directory that would contain path, if it is missing. Any failure, including
        /// a root path whose parent is null, is logged and swallowed, so callers get no signal.
        /// </summary>
        public static void CreateFolderForPath(string path)
        {
            try
            {
                var targetFilePath = Path.GetDirectoryName(path);
                if (!Directory.Exists(targetFilePath))
                {
                    Directory.CreateDirectory(targetFilePath);
                }
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
            }
        }
        #endregion
    }
}
