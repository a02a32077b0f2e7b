using System.Collections.Generic;
using System.IO;
using SelsaRen.SourceControl.SC;
using Newtonsoft.Json;
using SelsaRen.SourceControlUI;
using SelsaRen.SourceControlTool.ObjectModels;
using System.Linq;


namespace SelsaRen.SourceControl.Ssms.WrapperClasses
{
    /// <summary>
    /// Implements the file system methods
    /// </summary>
    internal class FileSystem : IFileSystem
    {
        #region Private fields

        private readonly string m_newPath;
        private readonly string m_oldPath;
        private const string DATA = "Data";
        #endregion

        #region Constructors

        public FileSystem(string tempPath)
        {
            TemporaryFolder = tempPath;
        }
        public FileSystem(string newPath, string oldPath)
        {
            m_newPath = newPath;
            m_oldPath = oldPath;
        }
        #endregion

        #region Public methods
        public void MoveDataFolder()
        {
            // Only the first direct subfolder of the old path whose name ends in "Data" is moved.
            // If there is none, the empty location makes the copy throw, and that error is only
            // logged.
            string[] folders = Directory.GetDirectories(new DirectoryInfo(m_oldPath).FullName);

            string oldDataFolderLocation = string.Empty;
            foreach (string folder in from string dir in folders where dir.EndsWith(DATA) select dir)
            {
                oldDataFolderLocation = folder;
                break;
            }
            try
            {
                // The old folder is deleted only after the whole copy succeeds. A failure leaves
                // the source in place and is logged but not rethrown.
                DirectoryCopy(oldDataFolderLocation, Path.Combine(m_newPath, DATA), true);

                Utility.DeleteDirectoryWithReadOnlyFiles(new DirectoryInfo(oldDataFolderLocation) { Attributes = FileAttributes.Normal });
            }
            catch (System.Exception ex)
            {
                LogHelper.LogException(string.Format("Problem with moving Data {0}", ex.Message), ex);
            }
        }

        /// <summary>
        /// Gets the full path of whwer new scritpt should be saved
        /// </summary>
        public string NewPath
        {
            get
            {
                return m_newPath;
            }
        }

        /// <summary>
        /// Gets the full path of original script
        /// </summary>
        public string OldPath
        {
            get { return m_oldPath; }
        }

        /// <summary>
        /// Gets the temporary folder for the system
        /// </summary>
        public string TemporaryFolder { get; }

        /// <summary>
        /// Checks if the file exists
        /// </summary>
        /// <param name="fileName">File name that should be checked for existance</param>
        /// <returns>File exists or does not</returns>
        public bool FileExists(string fileName)
        {
            return File.Exists(fileName);
        }

        /// <summary>
        /// Creates a directory if it does not exists
        /// </summary>
        /// <param name="dirPath">Directory path to be created</param>
        public void CreateDirectoryIfNotExists(string dirPath)
        {
            //Get directory path from file path
            var directory = Path.GetDirectoryName(dirPath);
            if (!Directory.Exists(directory))
                Directory.CreateDirectory(directory);
        }

        /// <summary>
        /// Copies the file to the new location
        /// </summary>
        /// <param name="sourceFileName">Source file name</param>
        /// <param name="destinationFileName">Destination file name</param>
        /// <param name="overwrite">If the file exists should it be overwritten</param>
        public void FileCopy(string sourceFileName, string destinationFileName, bool overwrite)
        {
            try
            {
                // The destination folder is created first so the copy does not fail on a new
                // folder. Every failure is logged, and the method returns normally.
                Directory.CreateDirectory(Path.GetDirectoryName(destinationFileName));
                File.Copy(sourceFileName, destinationFileName, overwrite);
            }
            catch (System.ArgumentException ex)
            {
                LogHelper.LogException(string.Format("Failed to copy: {0}", destinationFileName), ex);
            }
            catch (System.IO.PathTooLongException ex)
            {
                LogHelper.LogException(string.Format("Failed to copy: {0}", destinationFileName), ex);
            }
            catch (System.Exception ex)
            {
                LogHelper.LogException("Exception in FileCopy, directory folder is empty", ex);
            }
        }

        public void FileDelete(string path)
        {
            // The argument is passed straight through, so a missing file or locked file is not
            // handled here.
            File.Delete(path);
        }

        public IList<string> GetAllFiles(string fromFolder)
        {

            var fileNames = new List<string>();
            { 
                var directories = from string dir in Directory.GetDirectories(fromFolder)
                                  where !SkipSourceControlDefaultFolder(dir) && !dir.EndsWith("MigrationScripts")
                                  select dir;
                foreach (var todo in directories.ToArray())
                {
                    // Any folder whose path contains "Tables" is scanned at the top level only,
                    // and other folders are scanned recursively.
                    var searchOption = todo.Contains("Tables") ? SearchOption.TopDirectoryOnly : SearchOption.AllDirectories;
                    var directory = Directory.GetFiles(todo, "*.sql", searchOption);
                    fileNames.AddRange(directory);
                }
            }
            return fileNames;
        }

        private bool SkipSourceControlDefaultFolder(string dir)
        {
            return dir.EndsWith("tags") || dir.EndsWith(".git") || dir.EndsWith(".hg");
        }


        /// <summary>
        /// Removes the readonly attributes for the folder/file so it can be deleted
        /// </summary>
        /// <param name="folderName">Folder/File name from which to remove</param>
        public bool RemoveReadonlyAttributes(string folderName)
        {
            FileAttributes attributes = File.GetAttributes(folderName);
            // Returns true only when the read-only flag was set and has just been cleared.
            bool result = (attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly;
            if (result)
                File.SetAttributes(folderName, attributes & ~FileAttributes.ReadOnly);
            return result;
        }
        #endregion

        #region Private methods

        private void DirectoryCopy(string sourceDirName, string destDirName, bool copySubDirs)
        {
            var dir = new DirectoryInfo(sourceDirName);
            if (!dir.Exists)
            {
                throw new DirectoryNotFoundException(
                    "Source directory does not exist or could not be found: "
                    + sourceDirName);
            }

            DirectoryInfo[] dirs = dir.GetDirectories();

            if (!Directory.Exists(destDirName))
            {
                Directory.CreateDirectory(destDirName);
            }

            // Get the files in the directory and copy them to the new location.
            FileInfo[] files = dir.GetFiles();
            foreach (FileInfo file in files)
            {
                string temppath = Path.Combine(destDirName, file.Name);
                // The overwrite flag is false, so a file that already exists at the destination
                // throws and stops the copy.
                file.CopyTo(temppath, false);
            }

            // If copying subdirectories, copy them and their contents to new location.
            if (copySubDirs)
            {
                foreach (DirectoryInfo subdir in dirs)
                {
                    string temppath = Path.Combine(destDirName, subdir.Name);
                    DirectoryCopy(subdir.FullName, temppath, copySubDirs);
                }
            }
        }

        public void DeleteMigrationScript(string customScriptsPath, IDatabaseMappingInfo dmi)
        {
            MigrationScriptContent mscripts = GetMigrationScriptContent(customScriptsPath);

            Utility.DeleteMigrationScript(dmi, mscripts, customScriptsPath);
        }
        public MigrationScriptContent GetMigrationScriptContent(string customScriptsPath)
        {
            // The path must name a JSON file holding migration script content. A missing file
            // throws here.
            return JsonConvert.DeserializeObject<MigrationScriptContent>(File.ReadAllText(customScriptsPath));
        }
        #endregion
    }
}
