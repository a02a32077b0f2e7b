using System;
using System.Collections.Generic;
using System.IO;
using SelsaRen.SourceControl.SC.Utility;

namespace SelsaRen.SourceControl.SC.Interfaces
{
    /// <summary>
    /// The SCCHelper implements some useful methods for source control.
    /// </summary>
    internal static class SCCHelper
    {
        /// <summary>
        /// Deletes folder no exception.
        /// </summary>
        public static void DeleteFolderNoException(string path)
        {
            try
            {
                // Any failure, such as a file still in use, is swallowed, so callers must not
                // assume the folder is gone.
                SCCHelper.DeleteFolder(path);
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Mirrors the tree under path into newPath, clearing read-only on copied files. Extensions
        /// in excludeExts need the leading dot, e.g. ".bak", because that is what Path.GetExtension
        /// returns.
        /// </summary>
        static public void CopyFolder(string path, string newPath, List<string> excludeExts)
        {
            if (!Directory.Exists(newPath))
            {
                Directory.CreateDirectory(newPath);
            } 
            
            foreach (string dirPath in Directory.GetDirectories(path, "*", SearchOption.AllDirectories))
            {
                // Plain text Replace also rewrites any later occurrence of path inside the string,
                // not just the prefix.
                Directory.CreateDirectory(dirPath.Replace(path, newPath));
            }

            foreach (string filePath in Directory.GetFiles(path, "*", SearchOption.AllDirectories))
            {
                if (excludeExts != null && excludeExts.Contains(Path.GetExtension(filePath)))
                    continue;

                string newFilePath = filePath.Replace(path, newPath);
                File.Copy(filePath, newFilePath, true);
                File.SetAttributes(newFilePath, FileAttributes.Normal);
            }
        }
        /// <summary>
        /// Creates a randomly named temp folder, in the same temp folder used for refactoring
        /// </summary>
        public static string CreateTempFolder()
        {
            // A new GUID folder per call keeps sessions from sharing or clobbering each other's
            // files.
            string newPath = GetTempFolderPath(); 
            Directory.CreateDirectory(newPath);
            return newPath;
        }

        /// <summary>
        ///     Gets a unique random folder path for one source control session
        /// </summary>
        /// <value>
        ///     The temporary folder path.
        /// </value>
        private static string GetTempFolderPath()
        {
            return Path.Combine(Path.Combine(Path.GetTempPath(), "SelsaRenSourceControl"), Guid.NewGuid().ToString());
        }

        private static void DeleteFolder(string path)
        {
            if (Directory.Exists(path))
            {
                // Temporarily, the system path contains files and directories which
                // have read-only attribute ON.
                // Fix: remove read-only attribute before removing them...
                foreach (string file in Directory.GetFiles(path, "*", SearchOption.AllDirectories))
                {
                    // Directory.Delete fails on read-only files, so their attributes are cleared
                    // first.
                    File.SetAttributes(file, FileAttributes.Normal);
                }

                Directory.Delete(path, true);
            }
        }

        
    }
}
