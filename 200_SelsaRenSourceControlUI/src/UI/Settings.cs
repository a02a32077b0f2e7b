/*
 * Manages a working folder for scripts. The folder path is normalized when set and created on
 * demand when read. The helpers fetch a given version of a source-control file into the folder and
 * read it back. They also locate scripts there, make "_fixed" copies beside a script, and empty
 * the folder again. TemporaryFolderPath must be set before any other member runs, since the getter
 * cannot create a folder from a null path.
 */
using SelsaRen.SourceControl.SC.Interfaces;
using System;
using System.IO;
using System.Linq;

namespace SelsaRen.SourceControlUI.UI
{
    public static class Settings
    {
        #region Properties

        private static string s_temporaryFolderPath;
        public static string TemporaryFolderPath
        {
            get
            {
                // The getter creates the folder on every read where it is missing, so callers
                // always get an existing directory.
                if (!Directory.Exists(s_temporaryFolderPath))
                {
                    Directory.CreateDirectory(s_temporaryFolderPath);
                }
                return s_temporaryFolderPath;
            }
            set
            {
                // A relative path is resolved against the current directory at the moment of
                // setting.
                s_temporaryFolderPath = new DirectoryInfo(value).FullName;
            }
        }

        #endregion

        public static string SetEmptyPath()
        {
            // Returns a placeholder empty.sql in the working folder. An existing file is reused as
            // is and is not truncated.
            string noFile = Path.Combine(TemporaryFolderPath, "empty.sql");

            if (File.Exists(noFile))
            {
                return noFile;
            }

            // Opening with Create makes a zero-length file, and disposing at once releases the
            // handle before the path is returned.
            using (File.Open(noFile, FileMode.Create))
            {
                return noFile;
            }
        }
        #region Reflection

        internal static string GetScriptByFileVersionFromSc(NativeSCItem scItem, long versionNumber)
        {
            string path = TemporaryFolderPath;
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }

            // The code assumes the fetched file lands directly in the folder under scItem.Name.
            scItem.GetFileByVersion(path, versionNumber);

            string file = Path.Combine(path, scItem.Name);

            FileAttributes att = File.GetAttributes(file);
            // Read-only is cleared because the file is opened for read/write below.
            File.SetAttributes(file, att & ~FileAttributes.ReadOnly);

            // DeleteOnClose removes the fetched file once the reader is disposed. Only its text
            // survives, as the return value.
            using (FileStream fileStream = new FileStream(file, FileMode.Open, FileAccess.ReadWrite, FileShare.Read, 4096, FileOptions.DeleteOnClose))
            using (StreamReader reader = new StreamReader(fileStream))
            {
                return reader.ReadToEnd();
            }
        }

        internal static string GetScriptFromFile(string path)
        {
            string root = TemporaryFolderPath;
            if (!Directory.Exists(root))
            {
                return null;
            }

            string scriptPath;
            // Static data scripts sit under a Tables subfolder. "StaticData\x.sql" resolves to
            // root\Tables\StaticData\x.sql. The method returns that path, not the file contents,
            // or null if the file is absent.
            if (path.StartsWith("StaticData"))
            {
                scriptPath = root + "\\Tables\\" + path;
            }
            else
            {
                scriptPath = root + "\\" + path;
            }

            if (!File.Exists(scriptPath))
            {
                return null;
            }
            FileAttributes att = File.GetAttributes(scriptPath);
            File.SetAttributes(scriptPath, att & ~FileAttributes.ReadOnly);

            return scriptPath;
        }

        internal static string CopyScript(string path)
        {
            if (!File.Exists(path))
            {
                return null;
            }

            string ext = Path.GetExtension(path);
            // Inserts "_fixed" before the extension: C:\t\a.sql becomes C:\t\a_fixed.sql. A path
            // with no dot anywhere makes Substring throw.
            string copyPath = path.Substring(0, path.LastIndexOf(".", StringComparison.Ordinal)) + "_fixed" + ext;

            // File.Copy without overwrite fails on an existing target, so an older copy is removed
            // first.
            if (File.Exists(copyPath))
            {
                File.Delete(copyPath);
            }

            File.Copy(path, copyPath);
            return copyPath;
        }
        #endregion

        #region Temporary folder

        internal static void DeleteTempFiles()
        {

            string path = TemporaryFolderPath;

            if (!Directory.Exists(path))
            {
                return;
            }

            // Both lists are taken before anything is deleted, so deletion does not disturb the
            // enumeration.
            string[] directoryStructureFiles = Directory.GetFiles(path, "*", SearchOption.AllDirectories);
            string[] directoryStructureDirectories = Directory.GetDirectories(path, "*", SearchOption.AllDirectories);

            foreach (var file in directoryStructureFiles)
            {
                //remove read only attribute 
                FileAttributes att = File.GetAttributes(file);
                File.SetAttributes(file, att & ~FileAttributes.ReadOnly);
                File.Delete(file);
            }

            // Directory.Delete without recursion needs an empty directory. Walking the listing in
            // reverse deletes subdirectories, listed after their parents, before those parents.
            // The root folder itself is kept.
            foreach (var directory in Enumerable.Reverse(directoryStructureDirectories))
            {
                Directory.Delete(directory);
            }
        }
        #endregion

    }
}
