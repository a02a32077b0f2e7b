/*
 * Collects log files and packs them into zip archives. GetZippedServerLogFiles searches the
 * default folder tree for ".log" files using GetFiles and passes them to ZippFileCollection, which
 * adds each file as an entry named after the file. CreateZipFile does the same for logs already
 * held in memory as name/bytes pairs. Both zip writers switch the process-wide current directory
 * to the zip's folder while writing, then restore it. They report success by checking that the zip
 * file exists afterwards.
 */
using ICSharpCode.SharpZipLib.Zip;
using SelsaRen.Common.Logging;
using System;
using System.Collections.Generic;
using System.IO;

namespace SelsaRen.Comply.Shared.Helpers
{
    public class LogFileHelper
    {
        public const string INSTANCE_LOG_FILENAME_FORMAT = "SelsaRenComply_{0}_{1}.zip";
        /// <summary>
        /// The single placeholder is filled by GetNewLogsZipFilename with a local timestamp.
        /// </summary>
        public const string INSTANCE_LOGS_ZIP_FILENAME_FORMAT = "SelsaRenComplyInstanceLogs_{0}.zip";

        /// <summary>
        /// Zip all SelsaRen Comply Central Server logs
        /// </summary>
        public static string GetZippedServerLogFiles()
        {
            // GetFiles compares extensions exactly, leading dot included: "a.log" matches, but
            // "a.LOG" does not, and neither does "a.log.1", whose extension is ".1".
            var logFiles = GetFiles(ComplyFileSystem.DefaultFolder, ".log");
            string zipLogFile = Path.Combine(ComplyFileSystem.ComplyGuiProgramDataFolder, "SelsaRenLogsServer.zip");

            // Callers get an empty string, not an exception, when the zip file is not present
            // afterwards.
            if (ZippFileCollection(zipLogFile, logFiles))
                return zipLogFile;
            
            return string.Empty;
        }

        /// <summary>
        /// Creates a zip file containing all emcountered log files
        /// </summary>
        public static bool ZippFileCollection(string zipFileName,
            IEnumerable<string> logFiles)
        {
            var currentDir = Directory.GetCurrentDirectory();
            // The current directory is shared by the whole process, so other threads see this
            // change until it is restored after the zip is written.
            Directory.SetCurrentDirectory(Path.GetDirectoryName(zipFileName));

            // FileMode.Create overwrites any earlier zip with the same name.
            using (ZipOutputStream zipStream = new ZipOutputStream(
                new FileStream(zipFileName, FileMode.Create, FileAccess.Write)))
            {
                // Compression level on SharpZipLib's 0 to 9 scale; 5 is a middle setting.
                zipStream.SetLevel(5);
                foreach (var logFile in logFiles)
                {
                    try
                    {
                        // FileShare.ReadWrite allows reading log files that a logger still has
                        // open for writing.
                        FileStream fs = File.Open(logFile,
                            FileMode.Open,
                            FileAccess.Read,
                            FileShare.ReadWrite);
                        byte[] buffer = new byte[fs.Length];
                        fs.Read(buffer, 0, (int)fs.Length);

                        // Only the bare file name is kept, so logs with the same name in different
                        // subfolders produce entries with the same name.
                        var entry = new ZipEntry(Path.GetFileName(logFile));
                        zipStream.PutNextEntry(entry);
                        zipStream.Write(buffer, 0, buffer.Length);
                        zipStream.CloseEntry();
                        fs.Close();
                    }
                    catch (IOException) { }
                    catch (UnauthorizedAccessException) { }
                }
            }
            Directory.SetCurrentDirectory(currentDir);

            // Returns true even if every file was skipped, because the empty zip was still
            // created.
            return File.Exists(zipFileName);
        }

        /// <summary>
        /// Creates a zip file containing all encountered log files.
        /// </summary>
        /// <param name="zipFileName">Filename of the new zip file.</param>
        /// <param name="logs">Logs are passed as a tuple list where each item has instance name and log content.</param>
        public static bool CreateZipFile(string zipFileName, IEnumerable<Tuple<string, byte[]>> logs)
        {
            var currentDir = Directory.GetCurrentDirectory();
            Directory.SetCurrentDirectory(Path.GetDirectoryName(zipFileName));

            {
                using (ZipOutputStream zipStream = new ZipOutputStream(
                    new FileStream(zipFileName, FileMode.Create, FileAccess.Write)))
                {
                    zipStream.SetLevel(5);

                    foreach (var log in logs)
                    {
                        // Each entry is named after the instance, for example "Inst1" becomes
                        // "Inst1.log", and holds the bytes of Item2 unchanged.
                        var entry = new ZipEntry(String.Format("{0}.log", log.Item1));
                        zipStream.PutNextEntry(entry);
                        zipStream.Write(log.Item2, 0, log.Item2.Length);
                        zipStream.CloseEntry();
                    }
                }
            }
            Directory.SetCurrentDirectory(currentDir);

            return File.Exists(zipFileName);
        }

        /// <summary>
        /// Walks the tree breadth-first from path, using a queue of folders. A folder whose
        /// subfolders or files cannot be listed is reported on standard error, and only that part
        /// of the walk is skipped.
        /// </summary>
        public static IEnumerable<string> GetFiles(string path, string ext)
        {
            var acceptedFiles = new List<string>();
            Queue<string> queue = new Queue<string>();
            queue.Enqueue(path);
            while (queue.Count > 0)
            {
                path = (string)queue.Dequeue();
                try
                {
                    foreach (string subDir in Directory.GetDirectories(path))
                    {
                        queue.Enqueue(subDir);
                    }
                }
                catch (Exception ex)
                {
                    Console.Error.WriteLine(ex);
                }
                string[] files = null;
                try
                {
                    files = Directory.GetFiles(path);
                }
                catch (Exception ex)
                {
                    Console.Error.WriteLine(ex);
                }
                if (files != null)
                {
                    for (int i = 0; i < files.Length; i++)
                    {
                        if (Path.GetExtension(files[i]) == ext)
                        {
                            acceptedFiles.Add(files[i]);
                        }
                    }
                }
            }
            return acceptedFiles;
        }

        public static string GetNewLogsZipFilename()
        {
            // The time has second resolution, so two calls within the same second return the same
            // name.
            return String.Format(INSTANCE_LOGS_ZIP_FILENAME_FORMAT, DateTime.Now.ToString("yyyy-MM-dd HH-mm-ss"));
        }

        public static byte[] ReadLogFile(InstanceId instance)
        {
            var filename = GetLogLocation(instance);
            // Reads the instance's whole service log into memory at once.
            return File.ReadAllBytes(filename);
        }

        public static string GetLogLocation(InstanceId instance)
        {
            return Path.Combine(instance.GetInternalFolder("LOG"), "SelsaRen.Comply.Service.log");
        }
    }
}
