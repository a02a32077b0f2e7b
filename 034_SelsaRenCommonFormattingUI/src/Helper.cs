using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using SelsaRen.Common.Misc;
using SelsaRen.Common.Formatting.SyntaxHighlighting;
using System.Globalization;
using SelsaRen.Common.Util;
using System.Threading;
using SelsaRen.Common.Utils;

namespace SelsaRen.Common.Formatting.UI
{
    /// <summary>
    /// Helper class for formatting related use, highlighting, snippets
    /// </summary>
    public static class Helper
    {
        /// <summary>
        /// The max log file size
        /// 5 MB
        /// </summary>
        public const int MAX_LOG_SIZE = 1024 * 1024 * 5;

        /// <summary>
        /// A log folder for all installed SelsaRen add-ins
        /// </summary>
        public static string AdddinsLogFolder
        {
            get
            {
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), @"SelsaRen\SelsaRenAddinsLogs");
            }
        }

        /// <summary>
        /// Converts a Point System.Drawing.Point struct to SelsaRen Location class
        /// </summary>
        /// <param name="point"></param>
        /// <returns></returns>
        public static Location PointToLocation(Point point)
        {
            // Location takes the line first and the column second, so Y becomes the line and X the
            // column. For example, Point(4, 10) becomes line 10, column 4.
            return new Location(point.Y, point.X);
        }

        /// <summary>
        /// Converts a Point SelsaRen Location class to System.Drawing.Point struct
        /// </summary>
        /// <param name="location"></param>
        /// <returns></returns>
        public static Point LocationToPoint(Location location)
        {
            if (location == null)
            {
                // A null location maps to (0, 0), which looks the same as a real position at the
                // origin.
                return Point.Empty;
            }
            // This is the reverse of PointToLocation: the column becomes X and the line becomes Y.
            return new Point(location.Column, location.Line);
        }

        /// <summary>
        /// Get SelsaRen product folder used for settings configuration
        /// </summary>
        /// <param name="productInfo">IProductInfo instance</param>
        public static string GetSettingsFolder(IProductInfo productInfo)
        {
            // Spaces are removed from the whole relative path, company part included. For example,
            // a product named "SQL Format" ends up in a folder ending with "\SQLFormat".
            var folderName = $@"{IProductInfo.CompanyName}\{productInfo.ProductName}".Replace(" ", "");
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), folderName);
        }

        /// <summary>
        /// Get the log file name based on the IProductInfo version and name
        /// </summary>
        /// <param name="productInfo">IProductInfo instance</param>
        public static string GetLogFileName(IProductInfo productInfo)
        {
            // Only the major version is used, so all releases with the same major number share one
            // log file. For example, "SQL Format" 3.2 gives "SQLFormat3.log".
            return $"{productInfo.ProductName.Replace(" ", "")}{productInfo.Version.Major}.log";
        }

        /// <summary>
        /// Send email with Log files
        /// </summary>
        /// <param name="productInfo">IProductInfo instance</param>
        /// <param name="blockCallingThread">Block the calling thread aby default if false it's executed in a separate thread</param>
        public static void SendMail(IProductInfo productInfo, bool blockCallingThread)
        {
            //folder for storing log and settings
            var destFolder = GetSettingsFolder(productInfo);

            //begin sending
            var subject = string.Format(CultureInfo.CurrentCulture, "{0} {1} Logs", productInfo.ProductName, productInfo.FormatVersion);
            // This is static state, so concurrent SendMail calls for different products overwrite
            // each other's folder.
            LogMailer.DestinationFolder = destFolder;

            //copy all logs to destination folder
            var filesCopied = DirectoryCopy(AdddinsLogFolder, destFolder, true);

            // For example, "SQL Format" gives "SQLFormatLog.zip".
            var archiveName = productInfo.ProductName.Replace(" ", "") + "Log.zip";

            //send email
            if (blockCallingThread)
            {
                //send email
                LogMailer.SendLogs(IntPtr.Zero, subject, new Attachment[] { new Attachment(archiveName, destFolder, true) });

                DeleteFiles(filesCopied);
            }
            else
            {
                // The lambda captures subject, archiveName, destFolder and filesCopied, so the
                // caller can return right away.
                var th = new Thread(() =>
                {
                    //send email
                    LogMailer.SendLogs(IntPtr.Zero, subject, new Attachment[] { new Attachment(archiveName, destFolder, true) });

                    DeleteFiles(filesCopied);
                })
                {
                    // A foreground thread keeps the process alive until sending and deleting have
                    // finished.
                    IsBackground = false,
                };
                // The apartment state must be set before Start. It copies the caller's state so
                // the mailer runs in the same apartment as the calling thread.
                th.SetApartmentState(Thread.CurrentThread.GetApartmentState());
                th.Start();
            }
        }

        /// <summary>
        /// Copies folders and files inside of it from one location to another
        /// </summary>
        /// <param name="sourceDirName">Source folder</param>
        /// <param name="destDirName">Target destination</param>
        /// <param name="copySubDirs">Specify if sub folders should also be copied or not</param>
        /// <returns>Returns an array with moved files</returns>
        public static FileInfo[] DirectoryCopy(string sourceDirName, string destDirName, bool copySubDirs)
        {
            var dir = new DirectoryInfo(sourceDirName);
            var dirs = dir.GetDirectories();

            // If the source directory does not exist, throw an exception.
            if (!dir.Exists)
                throw new DirectoryNotFoundException(
                    "Source directory does not exist or could not be found: "
                    + sourceDirName);

            // If the destination directory does not exist, create it., 
            if (!Directory.Exists(destDirName))
            {
                Directory.CreateDirectory(destDirName);
            }


            // Get the file contents of the directory copy.
            var files = dir.GetFiles();
            foreach (var file in files)
            {
                var temppath = Path.Combine(destDirName, file.Name);
                // Files with the same name in the destination are overwritten.
                file.CopyTo(temppath, true);
            }

            // copy also all subdirectories (should do this case)
            if (copySubDirs)
            {
                foreach (var subdir in dirs)
                {
                    string temppath = Path.Combine(destDirName, subdir.Name);
                    // The recursion copies subfolder files, but the array returned at the end
                    // holds only this folder's top-level files.
                    DirectoryCopy(subdir.FullName, temppath, copySubDirs);
                }
            }

            return files;
        }

        /// <summary>
        /// Deletes list of files
        /// </summary>
        /// <param name="files">List of source</param>
        private static void DeleteFiles(FileInfo[] files)
        {
            foreach (var file in files)
            {
                file.Delete();
            }
        }

        /// <summary>
        /// Convert IntPtr to IWin32Window instance
        /// </summary>
        /// <param name="hwnd">IntPtr instance</param>
        public static IWin32Window IntPtrToIWin32Window(IntPtr hwnd)
        {
            return new WindowWrapper(hwnd);
        }

        /// <summary>
        /// This wraps a raw handle so it can be passed where an IWin32Window owner is expected. The
        /// handle is stored as given, with no check.
        /// </summary>
        class WindowWrapper : IWin32Window
        {
            private readonly IntPtr m_hwnd;

            public WindowWrapper(IntPtr handle)
            {
                m_hwnd = handle;
            }

            public IntPtr Handle { get { return m_hwnd; } }
        }
    }
}
