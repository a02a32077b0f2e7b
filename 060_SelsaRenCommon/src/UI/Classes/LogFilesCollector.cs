using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SelsaRen.Common.Logging;
using SelsaRen.Common.UI.Forms;

namespace SelsaRen.Common.UI.Classes
{
    /// <summary>
    /// Packs the product's log files, and the files that the caller adds, into one zip in the
    /// collected logs folder and tells the user where it is.
    /// </summary>
    public static class LogFilesCollector
    {
        /// <summary>
        /// Returns more files to pack; called while the logs are being packed.
        /// </summary>
        public delegate List<string> CollectAdditionalLogs(IProgressInfo progressInfo);

        public static string PackLogFiles(IWin32Window owner, CollectAdditionalLogs collectAdditionalLogs = null, Exception exception = null)
        {
            var packer = new LogsPacker(exception);
            packer.Initialize();
            string zipPath;
            using (new WaitingOperation((owner as Control)?.FindForm()))
            {
                if (collectAdditionalLogs != null)
                {
                    List<string> files = collectAdditionalLogs(null);
                    if (files != null)
                    {
                        packer.AdditionalFiles.AddRange(files);
                    }
                }
                zipPath = packer.ZipLogFiles();
            }

            if (!string.IsNullOrEmpty(zipPath))
            {
                MetroMessage.Info(owner, "The log files have been packed to:\r\n" + zipPath);
            }
            return zipPath;
        }

        public static string PackLogFilesForException(IWin32Window owner, Exception exception)
        {
            return PackLogFiles(owner, null, exception);
        }
    }
}
