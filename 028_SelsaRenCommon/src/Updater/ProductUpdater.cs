/*
 * Checks a web endpoint for newer releases or patches of a product, downloads the chosen installer
 * to the temp folder and launches it. The static entry points build an instance from an
 * IProductInfo, falling back to ProductInfo.Instance, and show an UpdaterForm with it.
 * DownloadUpdateInfo must run before the availability properties mean anything: it fetches XML
 * into UpdateInfo, which those properties read under m_lock. DownloadUpdate then streams the
 * selected file through DownloadFile, raising OnDownloadProgress, and ApplyDownloadedInstaller
 * runs it unless CancelDownload has set the shared cancel flag.
 */
#region USING DIRECTIVES

using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using SelsaRen.Updater;
using SelsaRen.Updater.Shared.Classes;
using SelsaRen.Common.Misc;

#endregion

namespace SelsaRen.Common.Updater
{
    public class ProductUpdater
    {
        #region FIELDS

        /// <summary>
        /// Base address of the update service; DownloadFile appends the product name and version to
        /// it as a query string.
        /// </summary>
        private const string UPDATE_URL = "http://updates.example/Updater/Update.aspx";
        /// <summary>
        /// Request timeout in milliseconds, passed to HttpWebRequest.Timeout.
        /// </summary>
        private const int WEB_TIMEOUT = 3000;
        /// <summary>
        /// Volatile so a CancelDownload call from another thread is seen by the running read loop;
        /// DownloadUpdate and DownloadFile reset it to false when they start.
        /// </summary>
        private volatile bool m_downloadCancelled;
        /// <summary>
        /// Set by DownloadUpdate and run later by ApplyDownloadedInstaller, so the download must
        /// come first.
        /// </summary>
        private string m_downloadPath;
        /// <summary>
        /// Guards UpdateInfo so the availability properties never read it while Deserialize is
        /// replacing it.
        /// </summary>
        private object m_lock = new object();
        
        /// <summary>
        /// Receives a percentage after every chunk that DownloadFile reads.
        /// </summary>
        public event Action<int> OnDownloadProgress;

        #endregion

        #region PROPERTIES

        public IProductInfo Info { get; private set; }
        public IUpdaterOptions Options { get; private set; }

        public bool PatchUpdateAvailable
        {
            get
            {
                lock (m_lock)
                {
                    return Info != null
                           && UpdateInfo != null
                           && UpdateInfo.Patch != null;
                }
            }
        }

        public bool ReleaseUpdateAvailable
        {
            get
            {
                lock (m_lock)
                {
                    return Info != null
                           && UpdateInfo != null
                           && UpdateInfo.Release != null;
                }
            }
        }

        public UpdateType ReleaseUpdateType
        {
            get
            {
                lock (m_lock)
                {
                    // Only the Major parts are compared: current 2.5 against a release of 3.0
                    // gives MajorRelease, while 2.5 against 2.9 gives MinorRelease. Reading
                    // ReleaseUpdateAvailable here takes m_lock a second time, which works because
                    // C# locks are reentrant.
                    return ReleaseUpdateAvailable && (Info.Version.Major != UpdateInfo.Release.SystemVersion.Major)
                              ? UpdateType.MajorRelease
                              : UpdateType.MinorRelease;
                }
            }
        }

        public UpdateInfo UpdateInfo { get; private set; }

        #endregion



        #region "METHODS"

        public static bool CheckForUpdates(IWin32Window owner, IProductInfo info = null)
        {
            return CreateUpdater(info).CheckForUpdatesInternal(owner);
        }

        public static bool CheckForUpdatesAtStartup(IWin32Window owner, IProductInfo info = null)
        {
            return CreateUpdater(info).CheckForUpdatesAtStartupInternal(owner);
        }

        public bool ApplyDownloadedInstaller()
        {
            // A cancelled download leaves only a partial file at m_downloadPath, so the installer
            // is not started.
            if (m_downloadCancelled)
                return false;
            // Starts the downloaded installer with the /autoupdate switch.
            Process.Start(m_downloadPath, "/autoupdate");
            return true;
        }

        public void CancelDownload()
        {
            m_downloadCancelled = true;
        }

        public bool DownloadUpdate(bool isPatch)
        {
            m_downloadCancelled = false;

            if (UpdateInfo == null)
                return false;

            var release = !isPatch ? UpdateInfo.Release : UpdateInfo.Patch;
            if (release == null)
                return false;

            // The file is named after ProductName, so a product "Foo" is saved as Foo.exe in the
            // temp folder; FileMode.Create overwrites any earlier copy.
            m_downloadPath = Path.Combine(Path.GetTempPath(), string.Format("{0}.exe", Path.GetFileName(release.ProductName)));
            using (var outputStream = new FileStream(m_downloadPath, FileMode.Create))
            {
                DownloadFile(release.DownloadURL, outputStream);
            }

            // Cancellation ends DownloadFile without an exception, so this also returns true after
            // a cancel; the cancel flag is checked in ApplyDownloadedInstaller.
            return true;
        }

        public void DownloadUpdateInfo(bool force = false)
        {
            // The stored result is reused unless force is set, so repeated calls make only one
            // request.
            if (!force
                && UpdateInfo != null)
            {
                return;
            }

            MemoryStream tempOutputStream = new MemoryStream();

            var productName = UpdateInfo.GenerateKey(Info.ProductName);
            var postData = string.Format("{0}={1}&{2}={3}",
                WebParams.PRODUCT_NAME,
                productName,
                WebParams.VERSION,
                Info.Version.ToString());
            DownloadFile(UPDATE_URL, tempOutputStream, postData);
            Deserialize(tempOutputStream);
        }

        private void Deserialize(Stream input)
        {
            // DownloadFile leaves the stream positioned at its end, so it is rewound before
            // parsing.
            input.Position = 0;

            var serializer = new XmlSerializer(typeof (UpdateInfo));
            lock (m_lock)
            {
                // DTDs are refused and no resolver is set, so the XML cannot pull in external
                // entities; the whole object is swapped in one assignment under the lock.
                UpdateInfo = (UpdateInfo) serializer.Deserialize(new XmlTextReader(input)
                {
                    DtdProcessing = DtdProcessing.Prohibit,
                    XmlResolver = null
                });
            }
        }


        private static ProductUpdater CreateUpdater(IProductInfo info = null)
        {
            if (info == null)
                info = ProductInfo.Instance;

            return new ProductUpdater(info);
        }

        private void DownloadFile(string urlPath, Stream outputStream, string postData = "")
        {
            // Every transfer starts uncancelled, including the small info request.
            m_downloadCancelled = false;

            HttpWebResponse response = null;

            try
            {
                if (!string.IsNullOrEmpty(postData)
                    && postData.Trim() != "")
                {
                    // Parameters travel in the URL of a GET request, not in a request body.
                    urlPath = string.Format("{0}?{1}", urlPath, postData);
                }

                var webRequest = (HttpWebRequest) WebRequest.Create(urlPath);
                webRequest.Timeout = WEB_TIMEOUT;
                webRequest.AllowAutoRedirect = true;
                webRequest.UserAgent = GenerateUserAgent();

                response = (HttpWebResponse) webRequest.GetResponse();

                var actualTotalSize = response.ContentLength;
                var totalSize = actualTotalSize;

                // ContentLength is -1 when the server sends no length; that value and any above
                // int.MaxValue are clamped so the int cast below cannot overflow, while
                // actualTotalSize keeps the real figure for progress and the length check.
                if (totalSize == -1L || totalSize > int.MaxValue)
                    totalSize = int.MaxValue;

                // Chunks are at most 1024 bytes, and smaller for short bodies: a 500-byte response
                // uses a 500-byte buffer.
                var buffer = new byte[Math.Min(1024, (int) totalSize)];
                using (Stream inputStream = response.GetResponseStream())
                {
                    long totalRead = 0;
                    int read;
                    do
                    {
                        // Read returns 0 at the end of the stream; that last pass writes nothing
                        // and ends the loop.
                        read = inputStream.Read(buffer, 0, buffer.Length);
                        totalRead += read;
                        outputStream.Write(buffer, 0, read);

                        if (m_downloadCancelled)
                        {
                            // Returning inside the try still runs the finally, so the response is
                            // closed; data already written stays in outputStream.
                            return;
                        }

                        // Percentage of the announced size: 512 of 2048 bytes read gives 25.
                        var progress = (int) ((totalRead/(double) actualTotalSize)*100.0);
                        if (OnDownloadProgress != null)
                        {
                            OnDownloadProgress(progress);
                        }
                    } while (read != 0);

                    outputStream.Flush();

                    // Checked only when the server announced a length; a short read then throws
                    // instead of being treated as a complete file.
                    if (actualTotalSize > 0L && actualTotalSize != totalRead)
                    {
                        throw new ApplicationException(string.Format("File length mismatch: expected {0} bytes, read {1} bytes.", actualTotalSize, totalRead));
                    }

                    inputStream.Close();
                }
            }

            finally
            {
                // Closes the response after success, cancellation and exceptions alike.
                if (response != null)
                    response.Close();
            }
        }


        private string GenerateUserAgent()
        {
            Assembly thisAssembly = Assembly.GetExecutingAssembly();
            AssemblyName assemblyName = thisAssembly.GetName();
            return string.Format("{0} {1}", assemblyName.Name, assemblyName.Version);
        }


        private bool CheckForUpdatesAtStartupInternal(IWin32Window owner)
        {
            if (!Options.CheckForUpdatesAtStartup)
                return false;

            try
            {
                // Any failure, such as no network or malformed XML, is swallowed so startup goes
                // on and the method reports false.
                DownloadUpdateInfo();
            }

            catch
            {
                return false;
            }

            // && binds tighter than ||, so a release always opens the dialog, while a patch opens
            // it only when ShowPatches is on.
            if (ReleaseUpdateAvailable
                || PatchUpdateAvailable
                && Options.ShowPatches)
            {
                using (UpdaterForm updater = new UpdaterForm(this))
                {
                    return updater.ShowDialog() == DialogResult.OK;
                }
            }
            return false;
        }

        private bool CheckForUpdatesInternal(IWin32Window owner)
        {
            // The manual check shows the dialog directly, without fetching info first or
            // consulting the options.
            using (UpdaterForm updater = new UpdaterForm(this))
            {
                return updater.ShowDialog() == DialogResult.OK;
            }
        }

        private ProductUpdater(IProductInfo info)
        {
            Info = info;
            Options = UpdaterOptions.Create(Info);
        }

        #endregion
    }
}
