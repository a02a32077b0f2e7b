/*
 * Uses SharpZipLib to pack a directory tree into a zip byte array, unpack a zip byte array into a
 * version-specific folder, and bundle .log files into a memory stream. Zipping a directory goes
 * through a temporary file named by a new GUID under the default folder's Temp directory; that
 * file is read back and deleted. Extraction writes the bytes to a fixed Temp\CurrentVersion.zip.
 * UnzipFile then checks each entry's target path against the destination root and writes the entry
 * through a .tmp file. Entry names are paths relative to the zipped root.
 */
using System;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;

namespace SelsaRen.Comply.Shared.Helpers
{
    public class ZipHelper
    {
        public static byte[] GetApplicationFilesZipped()
        {
            return GetDirectoryZipped(ComplyFileSystem.GetVersionSpecificBinFolder(), GetApplicationFilesZipFilename());
        }

        public static string GetApplicationFilesZipFilename()
        {
            // A fresh GUID on each call keeps concurrent zips from sharing a temp file. Only the
            // name is built here; the file is created later.
            return Path.Combine(ComplyFileSystem.DefaultFolder, "Temp\\{0}.zip".With(Guid.NewGuid()));
        }

        /// <summary>
        /// Zip directory into byte array
        /// </summary>
        /// <param name="path">Directory to zip</param>
        /// <param name="zipFileName">temporary zip file name, will be deleted after file is zipped</param>
        /// <returns>Return zipped file in byte array</returns>
        private static byte[] GetDirectoryZipped(string path, string zipFileName)
        {
            CreateDirectoryZipped(path, zipFileName);

            try
            {
                // The finally block deletes the temporary zip whether or not reading succeeds.
                return File.ReadAllBytes(zipFileName);
            }
            finally
            {
                if (File.Exists(zipFileName))
                {
                    File.Delete(zipFileName);
                }
            }
        }

        /// <summary>
        /// Zip directory using name to file, 
        /// </summary>
        /// <param name="path">Directory to zip</param>
        /// <param name="zipFileName">Location to zipped file, if file exist will be overwritten</param>
        private static void CreateDirectoryZipped(string path, string zipFileName)
        {
            string oldPath = Directory.GetCurrentDirectory();
            string directory = Path.GetDirectoryName(zipFileName);

            if (!Directory.Exists(directory))
                Directory.CreateDirectory(directory);

            Directory.SetCurrentDirectory(directory);

            // Disposing the ZipOutputStream writes the zip's central directory and closes the
            // FileStream it owns. Level 5 is midway on SharpZipLib's 0 to 9 scale.
            using (ZipOutputStream zos = new ZipOutputStream(new FileStream(zipFileName, FileMode.OpenOrCreate, FileAccess.Write)))
            {
                zos.SetLevel(5);
                AddFilesRecursively(path, path, zos);
            }

            Directory.SetCurrentDirectory(oldPath);
        }

        /// <summary>
        /// Goes trough all directories and subdirectories and add all files from them into zip file
        /// </summary>
        /// <param name="rootPath">Root path to directory, have to be absolute</param>
        /// <param name="path">Path to directory we want to zip</param>
        /// <param name="zos">ZipOutputStream we use to create zip file</param>
        private static void AddFilesRecursively(string rootPath, string path, ZipOutputStream zos)
        {
            // Files are added before subdirectories are walked, and each file is read fully into
            // memory. A directory with no files produces no entry, because only file entries are
            // written.
            foreach (string filePath in Directory.GetFiles(path))
            {
                string fileName = GetRelativePath(filePath, rootPath);
                ZipEntry entry = new ZipEntry(fileName);
                zos.PutNextEntry(entry);
                byte[] data = File.ReadAllBytes(filePath);
                zos.Write(data, 0, data.Length);
                zos.CloseEntry();
            }

            foreach (string dir in Directory.GetDirectories(path))
            {
                AddFilesRecursively(rootPath, dir, zos);
            }

        }

        private static string GetRelativePath(string filespec, string folder)
        {
            Uri pathUri = new Uri(filespec);
            // The trailing separator makes Uri treat the folder as a directory. For folder C:\bin
            // and file C:\bin\sub\a.dll the result is sub\a.dll. Without the separator,
            // MakeRelativeUri yields bin/sub/a.dll.
            if (!folder.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                folder += Path.DirectorySeparatorChar;
            }
            Uri folderUri = new Uri(folder);
            // MakeRelativeUri returns forward slashes and percent-escapes characters such as
            // spaces, so both are converted back to a file system path.
            return Uri.UnescapeDataString(folderUri.MakeRelativeUri(pathUri).ToString().Replace('/', Path.DirectorySeparatorChar));
        }

        public static void ExtractApplicationFiles(byte[] zipFileContents, string newVersion)
        {
            LogHelper.Log("Extracting application files to version specific ProgramData folder.");
            var tempDir = Path.Combine(ComplyFileSystem.DefaultFolder, "Temp");
            if (!Directory.Exists(tempDir)) Directory.CreateDirectory(tempDir);
            // Because the name is fixed, each call overwrites the temp zip written by the previous
            // call.
            var zipFilename = Path.Combine(tempDir, "CurrentVersion.zip");
            LogHelper.Log("Writing the temp zip file:", zipFilename);
            File.WriteAllBytes(zipFilename, zipFileContents);

            var targetDirectory = Constants.GetVersionSpecificBinPath(newVersion);
            LogHelper.Log("Unzipping the temp zip file to target location:", targetDirectory);
            UnzipFile(zipFilename, targetDirectory);
            LogHelper.Log("Finished unzipping.");
        }

        /// <summary>
        /// Extracts package from zip file to designated directory
        /// </summary>
        /// <param name="zipFilename">The zip file.</param>
        /// <param name="dstDir">The target directory.</param>
        public static void UnzipFile(string zipFilename, string dstDir)
        {
            using (FileStream fs = File.OpenRead(zipFilename))
            {
                ZipFile zf = new ZipFile(fs);
                try
                {
                    // The destination is normalised once and ends with a separator. This lets the
                    // prefix test below reject sibling folders, such as C:\app\1501x when the
                    // target is C:\app\1501.
                    string rootDir = GetDirectoryRoot(dstDir);
                    foreach (ZipEntry zipEntry in zf)
                    {
                        string dstFilename = Path.GetFullPath(Path.Combine(dstDir, zipEntry.Name));
                        // Entry names are resolved to full paths first. Under C:\app\1501, the
                        // name ..\other.dll resolves to C:\app\other.dll, fails this
                        // case-insensitive prefix test and stops extraction with an IOException.
                        if (!dstFilename.StartsWith(rootDir, StringComparison.OrdinalIgnoreCase))
                        {
                            throw new IOException("Zip entry is outside of the target directory: " + zipEntry.Name);
                        }
                        // Each entry is written to a .tmp file first. An existing target file is
                        // replaced only after the new content has been written in full.
                        string dstTmpFilename = dstFilename + ".tmp";

                        string dstDirName = Path.GetDirectoryName(dstFilename);
                        if (!Directory.Exists(dstDirName)) Directory.CreateDirectory(dstDirName);

                        Stream zipStream = zf.GetInputStream(zipEntry);
                        byte[] buffer = new byte[8192];
                        using (FileStream streamWriter = File.Create(dstTmpFilename))
                        {
                            int size;
                            do
                            {
                                // Copies in 8 KB chunks until Read returns 0.
                                size = zipStream.Read(buffer, 0, buffer.Length);
                                if (size > 0) streamWriter.Write(buffer, 0, size);
                            } while (size > 0);
                            streamWriter.Close();
                            zipStream.Close();
                        }

                        // File.Delete does nothing when the target is absent, and File.Move fails
                        // if the target exists, so the old file is removed first.
                        File.Delete(dstFilename);
                        File.Move(dstTmpFilename, dstFilename);
                    }
                }
                catch (Exception ex)
                {
                    LogHelper.Log(ex, "Error unpacking file:", zipFilename);
                    // The error is logged with the zip's name and rethrown with its original stack
                    // trace.
                    throw;
                }
                finally
                {
                    try
                    {
                        fs.Close();
                    }
                    catch (Exception)
                    { }
                }
            }
        }

        private static string GetDirectoryRoot(string dir)
        {
            // Combining with . and taking the full path normalises the destination. A null dir
            // resolves to the current directory.
            string root = Path.GetFullPath(Path.Combine(dir ?? string.Empty, "."));
            if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                root += Path.DirectorySeparatorChar;
            }
            return root;
        }

        /// <summary>
        /// Collects every .log file under each given directory, at any depth, into one zip held in
        /// memory.
        /// </summary>
        public static MemoryStream ZipLogFiles(DirectoryInfo[] complyDirs)
        {
            var stream = new MemoryStream();
            var zos = new ZipOutputStream(stream);
            zos.IsStreamOwner = false;
            try
            {
                foreach (var dir in complyDirs)
                {
                    var filesToZip = dir.GetFiles("*.log", SearchOption.AllDirectories);
                    zos.SetLevel(5);
                    foreach (var file in filesToZip)
                    {
                        // Entry names drop the owning directory's path, so D:\Logs\svc\a.log under
                        // D:\Logs becomes svc\a.log.
                        var relativeFilePath = file.FullName.Replace(dir.FullName, string.Empty).TrimStart(Path.DirectorySeparatorChar);
                        ZipEntry entry = new ZipEntry(relativeFilePath);
                        zos.PutNextEntry(entry);

                        byte[] data = File.ReadAllBytes(file.FullName);
                        zos.Write(data, 0, data.Length);
                        zos.CloseEntry();
                    }
                }
            }
            finally
            {
                // Finish writes the central directory; without it the memory stream would not hold
                // a readable zip.
                zos.Finish();
                zos.Close();
            }
            // The zip stream does not own the memory stream, so closing it leaves the memory
            // stream open. The returned stream is positioned at its end. Callers must rewind it or use ToArray.
            return stream;
        }
    }
}
