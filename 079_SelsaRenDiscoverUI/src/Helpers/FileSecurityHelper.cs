using System;
using SelsaRen.Common.Logging;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.AccessControl;
using System.Security.Principal;

namespace SelsaRen.Discover.UI.Helpers
{
    /// <summary>
    /// Set permissions for file/folders
    /// </summary>
    //------------------------------------------------------------------------------
    // NOTES:
    // /System.Security.Principal.SecurityIdentifier(System.Security.Principal.WellKnownSidType, System.Security.Principal.SecurityIdentifier)
    // Constructor creates a SecurityIdentifier object by using the specified security identifier constructor.
    // The SecurityIdentifier value comes from the WellKnownSidTypeconstant.
    //------------------------------------------------------------------------------
    public static class FileSecurityHelper
    {
        /// <summary>
        /// deletes the given path (file or folder)
        /// </summary>
        /// <param name="path">The path.</param>
        public static bool DeletePath(string path)
        {
            try
            {
                var isFolder = IsPath(path);
                if (isFolder == true && Directory.Exists(path))
                    Directory.Delete(path, true);
                else if (isFolder != true)
                    if (File.Exists(path))
                    {
                        File.SetAttributes(path, FileAttributes.Normal);
                        File.Delete(path);
                    }

                return true;
            }
            catch (Exception e)
            {
                Logger.Error("Unable to delete file/folder {0}", path);
                Logger.Exception(e);
                return false;
            }
        }

        /// <summary>
        /// Obtain a list of string which representing the file paths from the specific directory
        /// </summary>
        /// <param name="path">The directory path</param>
        /// <returns>Returns a list of string which representing the file paths from the specific directory</returns>
        public static List<string> GetDirectoryFiles(string path)
        {
            var result = new List<string>();

            try
            {
                var isFolder = IsPath(path);
                if (isFolder == true && Directory.Exists(path))
                {
                    var directory = new DirectoryInfo(path);
                    var files = directory.GetFiles().Select(x => x.FullName);
                    result.AddRange(files);
                }
            }
            catch (Exception e)
            {
                Logger.Error("Unable to find files in {0}", path);
                Logger.Exception(e);
            }

            return result;
        }

        /// <summary>
        /// Creates the folder at the specified path.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <param name="setAllAccess">if set to <c>true</c> [set all access].</param>
        public static bool CreateFolder(string path, bool setAllAccess = true)
        {
            try
            {
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                    if (setAllAccess) SetAllAccess(path);
                }

                return true;
            }
            catch (Exception e)
            {
                Logger.Error("Unable to create folder {0}", path);
                Logger.Exception(e);
                return false;
            }
        }

        /// <summary>
        /// Set full control to the specified path (file/folder)
        /// </summary>
        /// <param name="path">The path.</param>
        public static void SetAllAccess(string path)
        {
            try
            {
                var isFolder = IsPath(path);
                if (isFolder == null) return;
                if (isFolder == true)
                {
                    var folderInfo = new DirectoryInfo(path);
                    var ds = folderInfo.GetAccessControl();
                    ds.ModifyAccessRule(AccessControlModification.Set, GetAllAccessSecurity(), out var modification);
                    ds.ModifyAccessRule(AccessControlModification.Add, GetInheritanceAccessSecurity(), out modification);
                    folderInfo.SetAccessControl(ds);
                }
                else
                {
                    var fileInfo = new FileInfo(path);
                    var fs = fileInfo.GetAccessControl();
                    fs.ModifyAccessRule(AccessControlModification.Set, GetAllAccessSecurity(), out var modification);
                    fileInfo.SetAccessControl(fs);
                }
            }
            catch (Exception e)
            {
                Logger.Error("Failed to set full control for {0}", path);
                Logger.Error(e.Message);
            }
        }

        /// <summary>
        /// Gets the inheritance access security.
        /// </summary>
        public static AccessRule GetInheritanceAccessSecurity()
        {
            return new FileSystemAccessRule(new SecurityIdentifier(WellKnownSidType.BuiltinUsersSid, null),
                                            FileSystemRights.FullControl, InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit,
                                            PropagationFlags.InheritOnly, AccessControlType.Allow);
        }

        /// <summary>
        /// Gets the all access security.
        /// </summary>
        public static AccessRule GetAllAccessSecurity()
        {
            return new FileSystemAccessRule(new SecurityIdentifier(WellKnownSidType.BuiltinUsersSid, null),
                FileSystemRights.FullControl, InheritanceFlags.None, PropagationFlags.NoPropagateInherit, AccessControlType.Allow);
        }

        /// <summary>
        /// Check is the path is file or directory
        /// </summary>
        /// <param name="path">The path.</param>
        public static bool? IsPath(string path)
        {
            try
            {
                var isFolder = File.GetAttributes(path).HasFlag(FileAttributes.Directory);
                return isFolder;
            }
            catch
            {
                return null;
            }
        }
    }
}
