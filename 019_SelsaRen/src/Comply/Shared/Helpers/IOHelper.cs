/*
 * Directory copy and creation helpers over System.IO. DirectoryCopy copies a directory's files
 * and, when asked, recurses into each subdirectory with the same flag.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace SelsaRen.Comply.Shared.Helpers
{
    public class IOHelper
    {

        public static void DirectoryCopy(string sourceDirName, string destDirName, bool copySubDirs)
        {
            var dir = new DirectoryInfo(sourceDirName);
            var dirs = dir.GetDirectories();

            if (!dir.Exists)
            {
                throw new DirectoryNotFoundException("Source directory does not exist or could not be found: " + sourceDirName);
            }

            if (!Directory.Exists(destDirName))
            {
                // CreateDirectory also creates any missing parent directories of the destination.
                Directory.CreateDirectory(destDirName);
            }

            var files = dir.GetFiles();
            foreach (var file in files)
            {
                var temppath = Path.Combine(destDirName, file.Name);
                // Overwrite is false, so an existing file at the destination throws IOException
                // and stops the copy partway, leaving earlier copied files in place.
                file.CopyTo(temppath, false);
            }

            if (copySubDirs)
            {
                foreach (var subdir in dirs)
                {
                    var temppath = Path.Combine(destDirName, subdir.Name);
                    DirectoryCopy(subdir.FullName, temppath, copySubDirs);
                }
            }
        }
        
        public static void EnsureDirectoryExists(string path)
        {
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
        }
    }
}
