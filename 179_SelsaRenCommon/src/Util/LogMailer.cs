using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using SelsaRen.Common.Compress.Zip;
using SelsaRen.Common.Logging;
using SelsaRen.Common.Misc;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Common.Utils;
using SelsaRen.Common.Win32.Mapi2;
using SelsaRen.Common.Properties;
using System.Windows.Forms;

namespace SelsaRen.Common.Util
{
    /// <summary>
    /// Static helper that zips log files or folders into DestinationFolder and opens a pre-filled
    /// mail with the archives attached.
    /// </summary>
    public static class LogMailer
    {
        #region Props
        /// <summary>
        /// Gets or sets the indicator for showing log path only (in order prevent receive bug report) after failure for mail sending
        /// </summary>
        /// <value>true if showing log path is desired, false - otherwise.</value>
        public static bool ShowPathAfterSendingFailure { get; set; }
        #endregion

        #region Construction
        /// <summary>
        /// Defaults to showing the destination folder after a failure so the user can still reach
        /// the archives by hand.
        /// </summary>
        static LogMailer()
        {
            ShowPathAfterSendingFailure = true;
        }

        /// <summary>
        /// Must name an existing folder before any SendLogs call; otherwise SendLogs returns
        /// without doing anything.
        /// </summary>
        public static string DestinationFolder { get; set; }
        #endregion

        #region Public methods

        /// <summary>
        /// Sends the logs.
        /// </summary>
        /// <param name="handle">A handle to parent form.</param>
        /// <param name="logZipFileName">Name of the log ZIP file.</param>
        public static void SendLogs(IntPtr handle, string logZipFileName)
        {
            string subject = string.Format("{0} {1} Logs", ProductInfo.Instance.ProductName, ProductInfo.Instance.Version);
            // The third Attachment argument is passed as true here, and the archive is built from
            // Logger.LogFolder.
            SendLogs(handle, GuiStrings.DefaultBugsMail, subject, new Attachment(logZipFileName, Logger.LogFolder, true));
        }
        /// <summary>
        /// Sends logs.
        /// </summary>
        /// <param name="handle">A handle to parent form.</param>
        /// <param name="attachments">Attachments that will be added.</param>
        public static void SendLogs(IntPtr handle, params Attachment[] attachments)
        {
            string subject = string.Format("{0} {1} Logs", ProductInfo.Instance.ProductName, ProductInfo.Instance.Version);
            SendLogs(handle, GuiStrings.DefaultBugsMail, subject, attachments);
        }

        /// <summary>
        /// Sends the logs.
        /// </summary>
        /// <param name="handle">A handle to parent form.</param>
        /// <param name="subject">The subject.</param>
        /// <param name="attachments">The attachments.</param>
        public static void SendLogs(IntPtr handle, string subject, params Attachment[] attachments)
        {
            SendLogs(handle, GuiStrings.DefaultBugsMail, subject, attachments);
        }

        /// <summary>
        /// Sends the logs.
        /// </summary>
        /// <param name="handle">A handle to parent form.</param>
        /// <param name="mail">The mail.</param>
        /// <param name="subject">The subject.</param>
        /// <param name="attachments">The attachments.</param>
        public static void SendLogs(IntPtr handle, string mail, string subject, params Attachment[] attachments)
        {
            // No destination folder means there is nowhere to write the archives, so the call is
            // silently dropped.
            if (string.IsNullOrEmpty(DestinationFolder))
            {
                return;
            }

            if (!Directory.Exists(DestinationFolder))
            {
                return;
            }

            // 5 MB, that is 1024 * 1024 * 5 = 5,242,880 bytes, is the ceiling for the combined
            // size of all archives.
            long maxAttachmentFileSize = 1024L * 1024L * 5L; //It's Windows Live mail limit
            long totalAttachmentSize = 0;

            List<string> filesToSend = new List<string>();

            // Each attachment gets its own archive; one that fails to zip is skipped and does not
            // stop the others.
            for (int i = 0; i < attachments.Length; i++)
            {
                string zipName = ZipAttachment(attachments[i]);
                if (zipName != null)
                {
                    filesToSend.Add(zipName);

                    FileInfo info = new FileInfo(zipName);
                    totalAttachmentSize += info.Length;
                }
            }

            // Nothing was zipped, so the folder is opened instead of sending an empty mail.
            if (totalAttachmentSize == 0 && ShowPathAfterSendingFailure)
            {
                Process.Start(DestinationFolder);
                return;
            }

            // The comparison is strict, so a total of exactly 5,242,880 bytes takes the too-big
            // branch.
            if (totalAttachmentSize < maxAttachmentFileSize)
            {
                if (!SendLogMail(handle, mail, subject, filesToSend))
                {
                    MetroMessage.Warning(GuiStrings.ErrorSendingMailFailedCloseDefaultMail, MessageBoxButtons.OK);
                    if (ShowPathAfterSendingFailure)
                    {
                        Process.Start(DestinationFolder);
                    }
                }
            }
            else
            {
                MetroMessage.Warning(GuiStrings.ErrorAttachmentToBig, MessageBoxButtons.OK);
                if (ShowPathAfterSendingFailure)
                {
                    // When too big, each source location is opened so the user can pick files by
                    // hand.
                    for (int i = 0; i < attachments.Length; i++)
                    {
                        attachments[i].OpenPath();
                    }
                }
            }
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Sends the log mail.
        /// </summary>
        /// <param name="handle">The handle.</param>
        /// <param name="mail">The mail.</param>
        /// <param name="subject">The subject.</param>
        /// <param name="filesToSend">The files to send.</param>
        /// <returns></returns>
        private static bool SendLogMail(IntPtr handle, string mail, string subject, List<string> filesToSend)
        {
            try
            {
                string tab = String.Empty;
                // The mail counts as shown only when ShowMail returns null or an empty string; any
                // exception also counts as failure.
                return string.IsNullOrEmpty(Mapi2.ShowMail(mail, subject, tab, filesToSend.ToArray()));
            }
            catch
            {
                return false;
            }
        }
        #endregion

        #region Helpers
        /// <summary>
        /// Zips the attachment.
        /// </summary>
        /// <param name="attachment">The attachment.</param>
        /// <returns>
        /// Path to zipped attachment.
        /// </returns>
        private static string ZipAttachment(Attachment attachment)
        {

            // The archive is named after the attachment and placed in DestinationFolder, so
            // equally named attachments overwrite one another.
            string zipArchiveName = Path.Combine(DestinationFolder, attachment.AttachmentName);

            //delete archive if it already exists
            try
            {
                // A stale archive is removed first; if it is locked or protected, this attachment
                // is skipped.
                File.Delete(zipArchiveName);
            }
            catch (System.IO.IOException)
            {
                return null;
            }
            catch (System.UnauthorizedAccessException)
            {
                return null;
            }

            // Compress logs into one zip file
            ZipOutputStream stream = new ZipOutputStream(new FileStream(zipArchiveName, FileMode.OpenOrCreate, FileAccess.Write));

            // Compression is on
            stream.SetLevel(5);

            // The process-wide current directory is changed below so entries can be opened by bare
            // file name; it is put back at the end.
            string currentDirectory = Directory.GetCurrentDirectory();

            try
            {
                string directory = attachment.AttachmentPath;

                if (!attachment.IsFolder)
                {
                    directory = Path.GetDirectoryName(attachment.AttachmentPath);
                }

                // For a single file the current directory becomes the file's parent folder, and
                // for a folder it becomes the folder itself.
                Directory.SetCurrentDirectory(directory);
            }
            catch (Exception)
            {
                return null;
            }

            string[] filesToZip = {
                                      attachment.AttachmentPath
                                  };

            if (attachment.IsFolder)
            {
                // Only the top level of the folder is zipped; subfolders are not traversed.
                filesToZip = Directory.GetFiles(attachment.AttachmentPath);
            }

            foreach (string fileName in filesToZip)
            {
                try
                {
                    // Opened by bare name relative to the current directory set above, so the
                    // ordering of these steps matters.
                    using (
                        FileStream fileStream = File.Open(Path.GetFileName(fileName), FileMode.Open, FileAccess.Read))
                    {

                        // These lines are for compressing
                        byte[] buffer = new byte[fileStream.Length];
                        // The whole file is read into memory in one call, and the cast limits the
                        // length to int.MaxValue bytes.
                        fileStream.Read(buffer, 0, (int)fileStream.Length);
                        // Entries are stored flat by file name, without any folder structure.
                        ZipEntry entry = new ZipEntry(Path.GetFileName(fileName));
                        stream.PutNextEntry(entry);
                        stream.Write(buffer, 0, buffer.Length);
                        stream.CloseEntry();

                    }
                }
                catch (System.IO.IOException)
                {
                    // Files that are locked or denied are left out of the archive, and the archive
                    // is still returned.
                    continue;
                }
                catch (System.UnauthorizedAccessException)
                {
                    continue;
                }
            }

            stream.Finish();
            stream.Close();

            Directory.SetCurrentDirectory(currentDirectory);

            return zipArchiveName;
        }
        #endregion
    }

}
