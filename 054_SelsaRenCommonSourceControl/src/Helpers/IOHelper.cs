using SelsaRen.Common.Logging;
using SelsaRen.Common.SourceControl.Exceptions;
using SelsaRen.Common.SourceControl.Helpers.Types;
using SelsaRen.Common.SourceControl.Properties;
using System;
using System.IO;
using System.Text;
using NotSupportedException = System.NotSupportedException;

namespace SelsaRen.Common.SourceControl.Helpers
{
    /// <summary>
    /// This class contains helpers methods for working with local file system
    /// </summary>
    public static class IOHelper
    {
        /// <summary>
        /// It  creates the folder at path local File System
        /// </summary>
        /// <param name="path">folder path</param>
        /// <exception cref="FileSystemException">thrown when could not complete desired action</exception>
        public static void CreateDirectory(string path)
        {
            // Despite its name, this method recreates the folder: an existing folder at the path
            // is deleted with all its content first.
            path = PathHelper.Normalize(path, PathNormalizeType.LocalDelimiter);
            Exception ex = null;
            try
            {
                //Clear old folder
                DeleteDirectory(path);
                //then create new one
                Directory.CreateDirectory(path);
            }
            catch (ArgumentException argumentException)
            {
                ex = argumentException;
            }
            catch (DirectoryNotFoundException directoryNotFoundException)
            {
                ex = directoryNotFoundException;
            }
            catch (PathTooLongException pathTooLongException)
            {
                ex = pathTooLongException;
            }
            catch (IOException ioException)
            {
                ex = ioException;
            }
            catch (UnauthorizedAccessException unauthorizedAccessException)
            {
                ex = unauthorizedAccessException;
            }
            catch (System.Security.SecurityException securityException)
            {
                ex = securityException;
            }
            catch (NotSupportedException notSupportedException)
            {
                ex = notSupportedException;
            }

            if (ex != null)
            {
                throw new FileSystemException(Resources.ERRORCREATINGDIR, ex, path);
            }
        }

        /// <summary>
        /// It  creates the folder at path local File System
        /// </summary>
        /// <param name="path">folder path</param>
        /// <exception cref="FileSystemException">thrown when could not complete desired action</exception>
        public static void SimpleCreateDirectory(string path)
        {
            // Unlike CreateDirectory, this keeps whatever content an existing folder already has.
            path = PathHelper.Normalize(path, PathNormalizeType.LocalDelimiter);

            try
            {
                Directory.CreateDirectory(path);
            }
            catch (Exception ex)
            {
                throw new FileSystemException(Resources.ERRORCREATINGDIR, ex, path);
            }
        }

        /// <summary>
        /// It creates a folder at path local File System if it not exist yet
        /// </summary>
        /// <param name="path">folder path</param>
        /// <exception cref="FileSystemException">thrown when could not complete desired action</exception>
        public static void ExistOrCreateDirectory(string path)
        {
            path = PathHelper.Normalize(path, PathNormalizeType.LocalDelimiter);

            // An empty path after normalising is ignored rather than created.
            if (path.Length <= 0)
                return;

            // A path made only of the delimiter, meaning the root of the current drive, is
            // rejected, because CreateDirectory would delete it first.
            if (path == PathHelper.LocalDelimiter.ToString())
            {
                throw new FileSystemException(Resources.NOTALLOWEDPATH, path);
            }

            if (!Directory.Exists(path))
            {
                // Only a missing folder reaches here, so the delete inside CreateDirectory has
                // nothing to remove.
                CreateDirectory(path);
            }
        }

        /// <summary>
        /// It cleans directory
        /// </summary>
        /// <param name="path">path to clean</param>
        /// <param name="recursive">true for deleting files and sub trees.</param>
        /// <exception cref="FileSystemException">thrown when could not complete desired action</exception>
        public static void CleanDirectory(string path, bool recursive)
        {
            // A missing folder counts as already clean.
            path = PathHelper.Normalize(path, PathNormalizeType.LocalDelimiter);
            if (!Directory.Exists(path))
                return;
            try
            {
                //Remove all files
                foreach (string file in Directory.GetFiles(path))
                {
                    // File.Delete fails on read-only files, so the attribute is cleared first.
                    ClearReadOnlyAttribute(file);
                    File.Delete(file);
                }

                //Then remove all sub folders
                if (recursive)
                    foreach (string sub in Directory.GetDirectories(path)) //It's recursive...
                        DeleteDirectory(sub);
            }
            catch (Exception ex)
            {
                // A failure stops the cleaning part way, leaving some files already deleted.
                throw new FileSystemException(Resources.ERRORCLEANINGDIR, ex, path);
            }
        }

        /// <summary>
        /// It cleans and deletes folder
        /// </summary>
        /// <param name="path">folders path</param>
        /// <param name="recursive">true for deleting all files and sub trees</param>
        /// <exception cref="FileSystemException">thrown when could not complete desired action</exception>
        public static void DeleteDirectory(string path, bool recursive)
        {
            path = PathHelper.Normalize(path, PathNormalizeType.LocalDelimiter);
            if (!Directory.Exists(path))
                return;

            try
            {
                CleanDirectory(path, recursive);
                // Without recursion, sub folders stay, the folder is not empty, and it is kept
                // without any error.
                if (PathHelper.IsFolderEmpty(path, false))
                    Directory.Delete(path);
            }
            catch (Exception ex)
            {
                throw new FileSystemException(Resources.ERRORDELETINGDIR, ex, path);
            }
        }

        /// <summary>
        /// This does same as DeleteDirectory(strign path, true) (with recursive)
        /// </summary>
        /// <param name="path">folders path</param>
        /// <exception cref="FileSystemException">thrown when could not complete desired action</exception>
        /// <see langword="DeleteDirectory(string path, bool recursive)"/>
        public static void DeleteDirectory(string path)
        {
            DeleteDirectory(path, true); // make recursive
        }

        /// <summary>
        /// It copies complete folder over to the other locations
        /// </summary>
        /// <param name="source">source path</param>
        /// <param name="destination">destination path</param>
        /// <param name="overwrite">overwrite existing objects</param>
        /// <returns>True for successful copying, False for copying failure</returns>
        public static bool CopyDirectory(string source, string destination, bool overwrite)
        {
            bool success = true;
            // No path normalising here, so both local and other delimiters reach DirectoryInfo
            // unchanged.
            DirectoryInfo objsource = new DirectoryInfo(source);
            DirectoryInfo objdest = new DirectoryInfo(destination);

            if (objsource.Exists)
            {
                if (!objdest.Exists)
                    objdest.Create();
                foreach (FileInfo file in objsource.GetFiles())
                {
                    bool isSuccess = false;
                    try
                    {
                        file.CopyTo(Path.Combine(objdest.FullName, file.Name), overwrite);
                        isSuccess = true;
                    }
                    catch (ArgumentException)
                    {
                    }
                    catch (DirectoryNotFoundException)
                    {
                    }
                    catch (PathTooLongException)
                    {
                    }
                    catch (IOException)
                    {
                    }
                    catch (UnauthorizedAccessException)
                    {
                    }
                    catch (System.Security.SecurityException)
                    {
                    }
                    catch (NotSupportedException)
                    {
                    }

                    // The first file that fails stops the copy and returns false. Files already
                    // copied stay in place.
                    if (!isSuccess)
                        return false;
                }
                foreach (DirectoryInfo subfolder in objsource.GetDirectories())
                    if (!PathHelper.Equal(subfolder.FullName, destination, false))
                        success = success &&
                                  CopyDirectory(subfolder.FullName, Path.Combine(objdest.FullName, subfolder.Name),
                                                overwrite);
            }
            return success;
        }

        /// <summary>
        /// It copies complete folder over to the other locations. It doesn't overwrite
        /// </summary>
        /// <param name="source">source path</param>
        /// <param name="destination">destination path</param>
        /// <returns>True for successful copying, False for copying failure</returns>
        public static bool CopyDirectory(string source, string destination)
        {
            // Copying a folder onto itself counts as done.
            if (PathHelper.Compare(source, destination, false, CompareType.Equal))
                return true;

            if (!Directory.Exists(source))
                return false;

            // An existing destination is refused rather than merged.
            if (Directory.Exists(destination))
                return false;

            bool copied = CopyDirectory(source, destination, false);
            if (!copied)
            {
                //Best try to remove orphan files
                DeleteDirectory(destination);
            }
            return copied;
        }

        /// <summary>
        /// It copies complete folder over to the other locations; with skipHidden, hidden files and
        /// folders (a repository's own .git, .hg or .svn) are left behind
        /// </summary>
        /// <param name="source">source path</param>
        /// <param name="destination">destination path</param>
        /// <param name="overwrite">overwrite existing objects</param>
        /// <param name="skipHidden">leave hidden files and folders out</param>
        /// <returns>True for successful copying, False for copying failure</returns>
        public static bool CopyDirectory(string source, string destination, bool overwrite, bool skipHidden)
        {
            if (!skipHidden)
                return CopyDirectory(source, destination, overwrite);

            DirectoryInfo objsource = new DirectoryInfo(source);
            if (!objsource.Exists)
                return true;

            Directory.CreateDirectory(destination);
            foreach (FileInfo file in objsource.GetFiles())
            {
                if (IsHidden(file))
                    continue;
                try
                {
                    file.CopyTo(Path.Combine(destination, file.Name), overwrite);
                }
                catch (IOException)
                {
                    return false;
                }
                catch (UnauthorizedAccessException)
                {
                    return false;
                }
            }

            bool success = true;
            foreach (DirectoryInfo subfolder in objsource.GetDirectories())
                if (!IsHidden(subfolder) && !PathHelper.Equal(subfolder.FullName, destination, false))
                    success = success && CopyDirectory(subfolder.FullName, Path.Combine(destination, subfolder.Name), overwrite, true);
            return success;
        }

        private static bool IsHidden(FileSystemInfo info)
        {
            return (info.Attributes & FileAttributes.Hidden) != 0 || info.Name.StartsWith(".", StringComparison.Ordinal);
        }

        /// <summary>
        /// The UNC form of a path on a mapped network drive; any other path is returned unchanged
        /// </summary>
        /// <param name="path">local path</param>
        public static string GetNetworkPath(string path)
        {
            if (string.IsNullOrEmpty(path) || path.Length < 2 || path[1] != ':')
                return path;

            string drive = path.Substring(0, 2);
            if (new DriveInfo(drive).DriveType != DriveType.Network)
                return path;

            var remoteName = new System.Text.StringBuilder(512);
            int length = remoteName.Capacity;
            if (WNetGetConnection(drive, remoteName, ref length) != 0)
                return path;

            return remoteName.ToString().TrimEnd('\\') + path.Substring(2);
        }

        [System.Runtime.InteropServices.DllImport("mpr.dll", CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        private static extern int WNetGetConnection(string localName, System.Text.StringBuilder remoteName, ref int length);

        /// <summary>
        /// It renames non empty folders. An existing destination folder is renamed first
        /// </summary>
        /// <param name="oldPath">source path</param>
        /// <param name="newPath">destination path</param>
        /// <returns>SourceControlResponse object</returns>
        public static SourceControlResponse RenameDirectory(string oldPath, string newPath)
        {
            // Reports failures in the response instead of throwing, except that CreateDirectory
            // can throw FileSystemException for the parent folder. A missing source counts as
            // success.
            SourceControlResponse response = new SourceControlResponse();
            oldPath = PathHelper.Normalize(oldPath, PathNormalizeType.LocalDelimiter);
            newPath = PathHelper.Normalize(newPath, PathNormalizeType.LocalDelimiter);

            // If source does not exist do nothing and return success
            if (!Directory.Exists(oldPath)) return response;

            // If destiantion does exist rename destination to new unused name
            if (Directory.Exists(newPath))
            {
                int i = 1;
                string newName;

                // find new name ( Name(N) )
                while (true)
                {
                    newName = string.Format("{0}({1})", newPath, i);
                    if (!Directory.Exists(newName)) break;
                    ++i;
                }

                Exception ex = null;
                try
                {
                    Directory.Move(newPath, newName);
                }
                catch (ArgumentException argumentException)
                {
                    ex = argumentException;
                }
                catch (DirectoryNotFoundException directoryNotFoundException)
                {
                    ex = directoryNotFoundException;
                }
                catch (PathTooLongException pathTooLongException)
                {
                    ex = pathTooLongException;
                }
                catch (IOException ioException)
                {
                    ex = ioException;
                }
                catch (UnauthorizedAccessException unauthorizedAccessException)
                {
                    ex = unauthorizedAccessException;
                }
                catch (System.Security.SecurityException securityException)
                {
                    ex = securityException;
                }

                if (ex != null)
                {
                    // A failed move of the existing destination stops the rename, so the existing
                    // folder is never overwritten.
                    response.AddError(Resources.FOLDEREXISTS, newPath, ExceptionHelper.GetExceptionInfo(ex));
                }
            }

            // Renamed original folder to the right name
            if (!response.IsError)
            {
                Exception ex = null;
                try
                {
                    string parent = Path.GetDirectoryName(newPath);
                    // CreateDirectory is called only for a missing parent, so it does not wipe an
                    // existing one.
                    if (!Directory.Exists(parent))
                        CreateDirectory(parent);
                    Directory.Move(oldPath, newPath);
                }
                catch (ArgumentException argumentException)
                {
                    ex = argumentException;
                }
                catch (DirectoryNotFoundException directoryNotFoundException)
                {
                    ex = directoryNotFoundException;
                }
                catch (PathTooLongException pathTooLongException)
                {
                    ex = pathTooLongException;
                }
                catch (IOException ioException)
                {
                    ex = ioException;
                }
                catch (UnauthorizedAccessException unauthorizedAccessException)
                {
                    ex = unauthorizedAccessException;
                }
                catch (System.Security.SecurityException securityException)
                {
                    ex = securityException;
                }

                if (ex != null)
                {
                    response.AddError(Resources.FOLDERCANTMOVE, oldPath, newPath,
                                      ExceptionHelper.GetExceptionInfo(ex));
                }
            }

            return response;
        }

        /// <summary>
        /// It creates the file at path local File System with content
        /// </summary>
        /// <param name="path">file path</param>
        /// <param name="content">content to save to file system</param>
        /// <exception cref="FileSystemException">thrown when could not complete desired action</exception>
        public static void CreateFile(string path, string content)
        {
            // An existing file is deleted first, even when it is read-only, so the new content
            // always replaces the old.
            path = PathHelper.Normalize(path, PathNormalizeType.LocalDelimiter);

            try
            {
                if (File.Exists(path))
                {
                    ClearReadOnlyAttribute(path);
                    File.Delete(path);
                }

                using (FileStream fileStream = File.Create(path))
                {
                    if (!string.IsNullOrEmpty(content))
                    {
                        byte[] bytes = new UTF8Encoding(false).GetBytes(content);
                        fileStream.Write(bytes, 0, bytes.Length);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new FileSystemException(Resources.ERRORCREATINGFILE, ex, path);
            }
        }

        /// <summary>
        /// It deletes file located at path local File System
        /// </summary>
        /// <param name="path">file path</param>
        /// <exception cref="FileSystemException">thrown when could not complete desired action</exception>
        public static void DeleteFile(string path)
        {
            path = PathHelper.Normalize(path, PathNormalizeType.LocalDelimiter);

            try
            {
                // Throws FileSystemException when the file is missing, because GetAttributes fails
                // before File.Delete could ignore it.
                ClearReadOnlyAttribute(path);
                File.Delete(path);
            }
            catch (ArgumentException ex)
            {
                throw new FileSystemException(Resources.ERRORDELETEFILE, ex, path);
            }
            catch (IOException ex)
            {
                throw new FileSystemException(Resources.ERRORDELETEFILE, ex, path);
            }
            catch (NotSupportedException ex)
            {
                throw new FileSystemException(Resources.ERRORDELETEFILE, ex, path);
            }
            catch (UnauthorizedAccessException ex)
            {
                throw new FileSystemException(Resources.ERRORDELETEFILE, ex, path);
            }
        }

        /// <summary>
        /// It clears read-only attribute if needed
        /// </summary>
        /// <param name="path">file path or folder path</param>
        /// <returns>True if read-only attribute was present, otherwise False</returns>
        public static bool ClearReadOnlyAttribute(string path)
        {
            // Returns whether the attribute was set, so callers can put it back later, as
            // RenameFile does.
            path = PathHelper.Normalize(path, PathNormalizeType.LocalDelimiter);
            try
            {
                FileAttributes fileAttributes = File.GetAttributes(path);
                if ((fileAttributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                {
                    //Read-only is set - remove it
                    File.SetAttributes(path,
                                       fileAttributes & ~FileAttributes.ReadOnly);
                    return true;
                }

                return false;
            }
            catch (ArgumentException ex)
            {
                throw new FileSystemException(Resources.ERRORCLEARATTR, ex, path);
            }
            catch (IOException ex)
            {
                throw new FileSystemException(Resources.ERRORCLEARATTR, ex, path);
            }
            catch (NotSupportedException ex)
            {
                throw new FileSystemException(Resources.ERRORCLEARATTR, ex, path);
            }
            catch (UnauthorizedAccessException ex)
            {
                throw new FileSystemException(Resources.ERRORCLEARATTR, ex, path);
            }
        }

        /// <summary>
        /// It sets read-only attribute
        /// </summary>
        /// <param name="path">file path or folder path</param>
        public static void SetReadOnlyAttribute(string path)
        {
            // Errors are reported with the message used for clearing the attribute.
            path = PathHelper.Normalize(path, PathNormalizeType.LocalDelimiter);
            try
            {
                FileAttributes fileAttributes = File.GetAttributes(path);
                if ((fileAttributes & FileAttributes.ReadOnly) != FileAttributes.ReadOnly)
                {
                    //Read-only attribute is not set - set it
                    File.SetAttributes(path,
                                       fileAttributes | FileAttributes.ReadOnly);
                }
            }
            catch (ArgumentException ex)
            {
                throw new FileSystemException(Resources.ERRORCLEARATTR, ex, path);
            }
            catch (IOException ex)
            {
                throw new FileSystemException(Resources.ERRORCLEARATTR, ex, path);
            }
            catch (NotSupportedException ex)
            {
                throw new FileSystemException(Resources.ERRORCLEARATTR, ex, path);
            }
            catch (UnauthorizedAccessException ex)
            {
                throw new FileSystemException(Resources.ERRORCLEARATTR, ex, path);
            }
        }

        /// <summary>
        /// It simply copies a file that exists at the source path as a file to the destination path
        /// </summary>
        /// <param name="source">file path that will be copied, including the filename.</param>
        /// <param name="destination">file path of the new copy of the file, including a new filename.</param>
        /// <param name="overwrite">True: the file will be copied over an existing file or False: the file won’t be copied over an existing file.</param>
        /// <returns>If the file was copied successfully return true, otherwise false.</returns>
        public static bool CopyFile(string source, string destination, bool overwrite)
        {
            // Returns false without throwing for a missing source, or an existing destination when
            // overwrite is off. A missing destination folder is created.
            if (PathHelper.Compare(source, destination, false, CompareType.Equal))
                return true;

            if (!File.Exists(source))
                return false;

            bool destinationExisted = File.Exists(destination);
            if (destinationExisted && overwrite == false)
                return false;

            string destinationFolder = Path.GetDirectoryName(destination);
            if (!Directory.Exists(destinationFolder))
                CreateDirectory(destinationFolder);

            bool success = false;

            try
            {
                File.Copy(source, destination, overwrite);
                success = true;
            }
            catch (UnauthorizedAccessException)
            {
                //Do nothing
            }
            catch (ArgumentException)
            {
                //Do nothing
            }
            catch (IOException)
            {
                //Do nothing
            }
            catch (NotSupportedException)
            {
                //Do nothing
            }

            if (!success)
            {
                // Cleans up a partial copy. Only a file this copy created at the destination is
                // removed.
                if (!destinationExisted && File.Exists(destination))
                    DeleteFile(destination);
                return false;
            }
            return true;
        }

        /// <summary>
        /// It renames file. Destination file name is deleted if exists.
        /// </summary>
        /// <param name="oldPath">source path</param>
        /// <param name="newPath">destination path</param>
        /// <returns>SourceControlResponse object</returns>
        public static SourceControlResponse RenameFile(string oldPath, string newPath)
        {
            return RenameFile(oldPath, newPath, true);
        }

        /// <summary>
        /// It renames file. Destination file name is deleted if exists.
        /// </summary>
        /// <param name="oldPath">source path</param>
        /// <param name="newPath">destination path</param>
        /// <param name="ignoreMissing">true if missing file on source path should be ignored</param>
        /// <returns>SourceControlResponse object</returns>
        public static SourceControlResponse RenameFile(string oldPath, string newPath, bool ignoreMissing)
        {
            SourceControlResponse response = new SourceControlResponse();
            oldPath = PathHelper.Normalize(oldPath, PathNormalizeType.LocalDelimiter);
            newPath = PathHelper.Normalize(newPath, PathNormalizeType.LocalDelimiter);

            bool renamed = false;
            try
            {
                // A read-only source keeps its read-only flag after the move, because the flag is
                // cleared first and set again on the new path.
                if (File.Exists(oldPath))
                {
                    bool oldPathReadonly = ClearReadOnlyAttribute(oldPath);

                    if (File.Exists(newPath))
                    {
                        DeleteFile(newPath);
                    }

                    File.Move(oldPath, newPath);

                    if (oldPathReadonly)
                    {
                        SetReadOnlyAttribute(newPath);
                    }

                    renamed = true;
                }
                else if (ignoreMissing)
                {
                    // A missing source counts as success only when ignoreMissing is true.
                    renamed = true;
                }
            }
            catch (InvalidArgumentException)
            {
                //Do nothing
            }
            catch (IOException)
            {
                //Do nothing
            }
            catch (ArgumentException)
            {
                //Do nothing
            }
            catch (UnauthorizedAccessException)
            {
                //Do nothing
            }
            catch (NotSupportedException)
            {
                //Do nothing
            }

            if (!renamed)
            {
                response.AddError(Resources.ERRORMOVEFILE, oldPath, newPath);
            }

            return response;
        }

        /// <summary>
        /// It reads all data from file located at path
        /// </summary>
        /// <param name="path">file path</param>
        /// <returns>data from file</returns>
        /// <exception cref="FileSystemException">thrown when could not complete desired action</exception>
        public static string ReadFile(string path)
        {
            path = PathHelper.Normalize(path, PathNormalizeType.LocalDelimiter);

            try
            {
                // File.ReadAllText detects the encoding from a byte order mark and otherwise reads
                // UTF-8, which matches the writing in CreateFile.
                return File.ReadAllText(path);
            }
            catch (Exception ex)
            {
                throw new FileSystemException(Resources.ERROREADINGFILE, ex, path);
            }
        }

        /// <summary>
        /// Tests if path to folder or file exists
        /// </summary>
        /// <param name="path">path to folder or file</param>
        /// <returns>true is true is file exists, otherwise false</returns>
        public static bool IsExistFileSystemObject(string path)
        {
            return (File.Exists(path) || Directory.Exists(path));
        }

        /// <summary>
        /// It deletes file or folder located at path
        /// </summary>
        /// <param name="path">path</param>
        public static void DeleteFileSystemObject(string path)
        {
            // Any path that is not an existing file goes to DeleteDirectory, which ignores a
            // missing folder.
            if (File.Exists(path))
            {
                DeleteFile(path);
                return;
            }

            DeleteDirectory(path);
        }
    }
}
