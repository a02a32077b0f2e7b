/*
 * Zips log files and uploads a file as a multipart form post, reporting progress through two
 * events and allowing cancellation. ZipLogFiles first counts the planned entries and announces
 * that count through SetProgressSetps. It then writes a system info entry, the matching files of
 * each existing log folder, and any additional files, raising UploadProgress with -1 after each
 * entry. SendLogs posts form fields plus a file stream and turns stream progress into per-thousand
 * UploadProgress values. Both methods read m_cancel.Token, so Initialize must run first.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.Http.Headers;
using SelsaRen.Common.Misc;
using System.Threading;

namespace SelsaRen.Common.Logging
{
    public class LogsSender
    {
        private const string SEND_LOGS_URL = "https://sendlog.vendor.example/api/SendLogsController";
        public List<string> AdditionalFiles { get; } = new List<string>();
        public List<string> LogFolders { get; } = new List<string>();
        public string OutputFolder { get; set; } = Logger.CollectedLogsFolder;
        private CancellationTokenSource m_cancel;
        /// <summary>
        /// The leading space is kept, so the zip name is the product name followed by " Logs.zip".
        /// </summary>
        private const string ZIPPED_FILENAME = " Logs.zip";
        private Exception m_exception;

        private static readonly string[] s_logExtensions = { "*.log", "*.1", "*.2", "*.3" };

        public LogsSender(Exception exception = null)
        {
            // The logger's folder is always included; callers may add more folders before zipping.
            LogFolders.Add(Logger.LogFolder);
            // Kept so the system info entry can describe this exception.
            m_exception = exception;
        }

        public void CancelUpload()
        {
            // Does nothing if Initialize has not run yet.
            m_cancel?.Cancel();
        }

        public void Initialize()
        {
            // A fresh source per call, so a cancel from an earlier run does not stop the next one.
            m_cancel = new CancellationTokenSource();
        }

        /// <summary>
        /// logFiles is the path of the file to upload, such as the path ZipLogFiles returns.
        /// </summary>
        public bool SendLogs(string logFiles, string email, string description)
        {
            HttpClient httpClient = new HttpClient();

            // Build the multi-part form data
            LogsData logsData = new LogsData
            {
                Application = ProductInfo.Instance.ProductName,
                Description = description,
                Email = email
            };

            // Create the request
            MultipartFormDataContent formData = new MultipartFormDataContent();
            // Each key and value pair becomes a text part named by its key.
            foreach (var kvp in logsData.ToRequestData())
            {
                // Add multi-part form
                formData.Add(new StringContent(kvp.Value), kvp.Key);
            }

            // The using block encloses the blocking post, so the stream stays open until the
            // upload finishes.
            using (FileStream fileStream = new FileStream(logFiles, FileMode.Open, FileAccess.Read))
            {
                // Add the file
                ProgressStreamContent streamContent = new ProgressStreamContent(fileStream, m_cancel.Token);
                streamContent.Progress += StreamProgress;
                // The quotes are part of the values and go into the header as written.
                streamContent.Headers.ContentDisposition = new ContentDispositionHeaderValue("form-data")
                {
                    Name = "\"file\"",
                    FileName = "\"Logs\"",
                };
                formData.Add(streamContent, "Logs");

                try
                {
                    // Send the post request
                    var response = httpClient.PostAsync(SEND_LOGS_URL, formData, m_cancel.Token).ConfigureAwait(false).GetAwaiter().GetResult();
                    // A non-success status returns false without being logged.
                    return response.IsSuccessStatusCode;
                }
                catch (Exception ex)
                {
                    Logger.Exception(ex);
                    return false;
                }
            }
        }

        public event Action<int> SetProgressSetps;
        public event Action<int> UploadProgress;

        public string ZipLogFiles()
        {
            var folders = LogFolders;
            var additionalFiles = AdditionalFiles;

            int max = CountLogFiles(folders, additionalFiles);

            // Listeners get the step total before the first -1 step arrives.
            SetProgressSetps?.Invoke(max);

            if (!Directory.Exists(OutputFolder))
            {
                Directory.CreateDirectory(OutputFolder);
            }
            string compressedFile = Path.Combine(OutputFolder, ProductInfo.Instance.ProductName + ZIPPED_FILENAME);
            // FileMode.Create overwrites a zip left by an earlier run.
            using (var fileStream = new FileStream(compressedFile, FileMode.Create))
            {
                using (ZipArchive archive = new ZipArchive(fileStream, ZipArchiveMode.Create))
                {
                    // Add system info
                    var systemInfo = SystemInfo.GetSystemInfo(m_exception);
                    using (StreamWriter stream = new StreamWriter(archive.CreateEntry($"!SystemInfo.txt").Open()))
                        stream.Write(systemInfo);

                    // On cancel the method returns null instead of the zip path.
                    if (UpdateProgressAndCheckCancel()) return null;

                    // log files
                    foreach (var folder in folders)
                    {
                        DirectoryInfo logFolder = new DirectoryInfo(folder);
                        if (!logFolder.Exists)
                        {
                            continue;
                        }

                        var filesToArchive = GetLogFiles(logFolder);
                        foreach (var logFile in filesToArchive)
                        {
                            string fileName = logFile.Name;
                            // Entries are named by file name alone, so equal names from two
                            // folders give two entries with the same name.
                            archive.CreateEntryFromFile(logFile.FullName, fileName, CompressionLevel.Optimal);
                            if (UpdateProgressAndCheckCancel()) return null;
                        }
                    }

                    // additional files
                    if (additionalFiles != null)
                    {
                        foreach (var file in additionalFiles)
                        {
                            var fileName = Path.GetFileName(file);
                            archive.CreateEntryFromFile(file, fileName, CompressionLevel.Optimal);
                            if (UpdateProgressAndCheckCancel()) return null;
                        }
                    }
                }
            }

            return compressedFile;
        }

        private int CountLogFiles(List<string> logFolders, List<string> additionalFiles = null)
        {
            // Starts at 1 for the system info entry, matching the one extra step in ZipLogFiles.
            int count = 1; // system info text

            foreach (var folder in logFolders)
            {
                DirectoryInfo logFolder = new DirectoryInfo(folder);
                if (!logFolder.Exists)
                {
                    continue;
                }
                var filesToArchive = GetLogFiles(logFolder);
                count += filesToArchive.Length;
            }

            if (additionalFiles != null)
            {
                // Additional files are counted whether or not they exist.
                count += additionalFiles.Count();
            }

            return count;
        }

        private FileInfo[] GetLogFiles(DirectoryInfo logFolder)
        {
            // Each pattern is searched in the top folder only, and results are concatenated in
            // pattern order.
            return s_logExtensions
                .SelectMany(extension => logFolder.GetFiles(extension, SearchOption.TopDirectoryOnly))
                .ToArray();
        }

        private void StreamProgress(long bytesRead, long totalBytesExpected)
        {
            if (totalBytesExpected <= 0)
                return; // avoid division by zero

            // For example, 250 of 1000 bytes gives 0.25 * 1000 = 250.
            int progressInPer1000 = (int)((double)bytesRead / totalBytesExpected * 1000);
            UploadProgress?.Invoke(progressInPer1000);
        }

        private bool UpdateProgressAndCheckCancel()
        {
            // -1 marks one finished zip entry rather than a per-thousand value.
            UploadProgress?.Invoke(-1);
            return m_cancel.Token.IsCancellationRequested;
        }
    }
}
