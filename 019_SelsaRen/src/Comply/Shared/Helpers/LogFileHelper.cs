/*
 * Gathers log files and packs them into zip archives. GetZippedServerLogFiles walks the default
 * data folder through GetFiles for .log files and hands the list to ZippFileCollection. That
 * method writes the archive into the GUI program data folder, while CreateZipFile packs log
 * contents already held in memory. Both zip writers switch the process-wide current directory to
 * the archive's folder while writing and set it back afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SelsaRen.Comply.Shared.Helpers;
using SelsaRen.Common.Compress.Zip;

namespace SelsaRen.Comply.Shared.Helpers
{
	public class LogFileHelper
	{
        public const string INSTANCE_LOG_FILENAME_FORMAT = "SelsaRenAudit_{0}_{1}.zip";        
		public const string INSTANCE_LOGS_ZIP_FILENAME_FORMAT = "SelsaRenAuditInstanceLogs_{0}.zip";
        /// <summary>
        /// Returns the zip path when the archive file exists afterwards, otherwise an empty string.
        /// </summary>
        public static string GetZippedServerLogFiles()
        {
            var networkLogFiles = GetFiles(ComplyFileSystem.DefaultFolder, ".log");
            var localZipFileName = Path.Combine(ComplyFileSystem.ComplyGuiProgramDataFolder, "SelsaRenLogsServer.zip");

            if (ZippFileCollection(localZipFileName, networkLogFiles))
                return localZipFileName;

            return String.Empty;
        }

		public static bool ZippFileCollection(string zipFileName, IEnumerable<string> logFiles)
		{
            var currentDir = Directory.GetCurrentDirectory();
            Directory.SetCurrentDirectory(Path.GetDirectoryName(zipFileName));

            // FileMode.Create overwrites any earlier archive with the same name.
            using (var output = new ZipOutputStream(new FileStream(zipFileName, FileMode.Create, FileAccess.Write)))
			{
				output.SetLevel(5);

				foreach (string filename in logFiles)
				{
				    try
				    {
                        // FileShare.ReadWrite lets the read succeed while another process still
                        // has the log open for writing. Files that throw IOException or
                        // UnauthorizedAccessException are skipped, and the rest are still
                        // archived.
                        FileStream input = File.Open(filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);

                        byte[] data = new byte[input.Length];
                        input.Read(data, 0, (int) input.Length);

                        // Entries are named by file name only, so the folder structure found by
                        // GetFiles is flattened.
                        ZipEntry entry = new ZipEntry(Path.GetFileName(filename));
                        output.PutNextEntry(entry);

                        output.Write(data, 0, data.Length);
                        output.CloseEntry();
						input.Close();
				    }
				    catch (IOException)
				    {

				    }
				    catch (UnauthorizedAccessException)
				    {

				    }
				}
			}

		    Directory.SetCurrentDirectory(currentDir);
            // Returns true whenever the archive file exists, even if every input was skipped and
            // the archive has no entries.
            return File.Exists(zipFileName);
		}

        public static bool CreateZipFile(string zipFileName, IEnumerable<Tuple<string, byte[]>> logs)
        {
            var currentDir = Directory.GetCurrentDirectory();
            Directory.SetCurrentDirectory(Path.GetDirectoryName(zipFileName));

            using (var output = new ZipOutputStream(new FileStream(zipFileName, FileMode.Create, FileAccess.Write)))
            {
                output.SetLevel(5);

                foreach (var log in logs)
                {
                    // Each tuple becomes one entry named Item1 plus .log; for example ("Server1",
                    // bytes) gives Server1.log holding those bytes.
                    var entry = new ZipEntry(string.Format("{0}.log", log.Item1));
                    output.PutNextEntry(entry);

                    output.Write(log.Item2, 0, log.Item2.Length);
                    output.CloseEntry();
                }
            }

            Directory.SetCurrentDirectory(currentDir);
            return File.Exists(zipFileName);
        }

        public static IEnumerable<string> GetFiles(string path, string ext)
        {
            List<string> files = new List<string>();

            var queue = new Queue<string>();
            queue.Enqueue(path);

            // Walks breadth-first: each dequeued folder queues its subfolders, then its own files
            // are checked. A folder that cannot be listed is reported on standard error, and the
            // walk goes on with the rest.
            while (queue.Count > 0)
            {
                try
                {
                    path = queue.Dequeue();
                    foreach (var subDir in Directory.GetDirectories(path))
                    {
                        queue.Enqueue(subDir);
                    }
                }
                catch (Exception ex)
                {
                    Console.Error.WriteLine(ex);
                }
                string[] files1 = null;

                try { files1 = Directory.GetFiles(path); }
                catch (Exception ex) { Console.Error.WriteLine(ex); }

                if (files1 != null)
                    for (int i = 0; i < files1.Length; i++)
                    {                        
                        // The match against the dotted extension is exact and case-sensitive, so
                        // ".log" matches app.log but not app.LOG or app.log.1.
                        if (Path.GetExtension(files1[i]) == ext)
                            files.Add(files1[i]);
                    }
            }

            return files;
        }

        public static string GetNewLogsZipFilename()
	    {
            // Uses local time with hyphens in place of colons, giving SelsaRenAuditInstanceLogs_
            // followed by year-month-day hour-minute-second.
            return String.Format(INSTANCE_LOGS_ZIP_FILENAME_FORMAT, DateTime.Now.ToString("yyyy-MM-dd HH-mm-ss"));
        }

        public static byte[] ReadLogFile(InstanceId instance)
        {
            return File.ReadAllBytes(GetLogLocation(instance));
        }

        public static string GetLogLocation(InstanceId instance)
        {
            // The log sits in the instance's internal LOG folder. ReadLogFile reads it whole and
            // throws if the file is missing.
            return Path.Combine(instance.GetInternalFolder("LOG"), "SelsaRen.Audit.Service.log");
        }
	}
}
