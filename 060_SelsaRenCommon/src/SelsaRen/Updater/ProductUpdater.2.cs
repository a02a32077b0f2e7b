/*
 * Checks a web endpoint for newer releases or patches of the running product, shows an updater
 * dialog, and downloads and launches the chosen installer from the temp folder. At startup it
 * first reports a finished auto-update via a marker file. It then reads a settings XML under
 * common application data to see whether updating is enabled for this product id, and opens the
 * dialog only when a release or patch exists; otherwise it falls through to the license renewal
 * notice. An instance holds the fetched UpdateInfo, the download path and a cancel flag, so
 * DownloadUpdateInfo must run before DownloadUpdate, and that before ApplyDownloadedInstaller.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using SelsaRen.Activation;
using SelsaRen.Common.Misc;
using Microsoft.Win32;
using SelsaRen.Common.UI;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Common.UI.Properties;
using SelsaRen.Updater.Forms;
using SelsaRen.Updater;
using File = System.IO.File;

namespace SelsaRen.Updater
{
    /// <summary>
    /// Helper class to check for SelsaRen product updates through web
    /// </summary>
    public class ProductUpdater
    {
        /// <summary>
        /// Uninstall key whose InstallLocation value tells ManageUpdates where the updater
        /// executable lives.
        /// </summary>
        private const string SELSAREN_UPDATER_REGISTRY_PATH = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\SelsaRen Updater_is1";

        /// <summary>
        /// Lazily filled cache behind UpdaterBaseFolder.
        /// </summary>
        private static string s_selsaRenUpdaterFolder;
        private Downloader m_downloader = new Downloader();

        /// <summary>
        /// Timeout for the small update-info request, a twentieth of the one given to the installer
        /// download below.
        /// </summary>
        private const int TIMEOUT_CHECK_UPDATE = 3000;
        private const int TIMEOUT_DOWNLOAD = 60000;

        /// <summary>
        /// URL address to check for updates
        /// </summary>
        private const string UPDATE_URL = "http://updates.example/Updater/Update.aspx";

        /// <summary>
        /// Volatile so a cancel set on another thread is seen by ApplyDownloadedInstaller.
        /// </summary>
        private volatile bool m_downloadCancelled = false;
        private string m_downloadPath;

        /// <summary>
        /// Guards the reads of UpdateInfo in the availability and update-type properties.
        /// </summary>
        private object m_lock = new object();

        /// <summary>
        /// Checks for updates and shows update dialog when update is available
        /// </summary>
        public static bool CheckForUpdates(IWin32Window owner, ActivationManager manager)
        {
            return CheckForUpdates(owner, manager, new ProductUpdater());
        }

        public static bool CheckForUpdates(IWin32Window owner, IUpdaterOptions options, ActivationManager manager)
        {
            return CheckForUpdates(owner, manager);
        }

        /// <summary>
        /// Checks for updates at startup and shows update dialog when update is enabled and available
        /// </summary>
        public static bool CheckForUpdatesAndRenewalAtStartup(IWin32Window owner, IUpdaterOptions options, ActivationManager manager)
        {
            // Runs before the enabled check, so a finished auto-update is reported even when
            // checking is switched off.
            NotifyIfAutoUpdateDeployed(owner);

            // A value means the dialog was shown or the info download failed; null means checking
            // is disabled or nothing new was found.
            bool? ret = CheckForUpdatesAtStartup(owner, manager);

            if (ret.HasValue)
            {
                return ret.Value;
            }

            //If there was no new release, check for license renewal
            RenewalNotificationForm.ShowRenewalNotificationIfNeeded(owner, manager, options);

            return false;
        }

        public bool PatchUpdateAvailable
        {
            get
            {
                lock (m_lock)
                {
                    // Stays false until DownloadUpdateInfo has stored a result.
                    return UpdateInfo?.Patch != null;
                }
            }
        }

        public UpdateType PatchUpdateTypeVsCurrentVersion
        {
            get
            {
                lock (m_lock)
                {
                    // The nested property takes the same lock again, which Monitor allows on one
                    // thread. For example, running 5.x against a patch with system version 6.0
                    // gives Major; no patch gives Minor.
                    return PatchUpdateAvailable &&
                           ProductInfo.Instance.Version.Major != UpdateInfo.Patch.SystemVersion.Major
                        ? UpdateType.Major
                        : UpdateType.Minor;
                }
            }
        }

        public bool ReleaseUpdateAvailable
        {
            get
            {
                lock (m_lock)
                {
                    return UpdateInfo?.Release != null;
                }
            }
        }

        public UpdateType ReleaseUpdateType
        {
            get
            {
                lock (m_lock)
                {
                    return ReleaseUpdateAvailable &&
                           ProductInfo.Instance.Version.Major != UpdateInfo.Release.SystemVersion.Major
                        ? UpdateType.Major
                        : UpdateType.Minor;
                }
            }
        }

        public UpdateInfo UpdateInfo { get; private set; }

        public static string UpdaterBaseFolder
        {
            get
            {
                if (string.IsNullOrEmpty(s_selsaRenUpdaterFolder))
                {
                    // Computed once per process; the unsynchronized cache is harmless because
                    // every caller builds the same string.
                    s_selsaRenUpdaterFolder = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\SelsaRen\SelsaRenUpdater";
                }

                return s_selsaRenUpdaterFolder;
            }
        }

        public event Action<int> OnDownloadProgress
        {
            add
            {
                // Subscriptions go straight to the downloader, so its progress reaches callers
                // without a relay.
                m_downloader.OnDownloadProgress += value;
            }

            remove
            {
                m_downloader.OnDownloadProgress -= value;
            }
        }

        public bool ApplyDownloadedInstaller()
        {
            // A cancelled download leaves an incomplete file, so nothing is launched.
            if (m_downloadCancelled)
            {
                return false;
            }

            // m_downloadPath is only set by DownloadUpdate, so that call must come first.
            Process.Start(m_downloadPath, "/autoupdate");

            return true;
        }

        /// <summary>
        /// Cancels downloading installation package
        /// </summary>
        public void CancelDownload()
        {
            m_downloadCancelled = true;
            m_downloader.CancelDownload();
        }

        /// <summary>
        /// Downloads installer
        /// </summary>
        public bool DownloadUpdate(bool isPatch)
        {
            // Cleared so that a cancel from an earlier attempt doesn't block this one.
            m_downloadCancelled = false;

            if (UpdateInfo == null)
            {
                return false;
            }

            ReleaseInfo releaseInfo = !isPatch ? UpdateInfo.Release : UpdateInfo.Patch;

            if (releaseInfo == null)
            {
                return false;
            }

            // GetFileName strips any directory part from the name, so a ProductName of "Foo"
            // yields "<temp>\Foo.exe". FileMode.Create overwrites an older copy.
            m_downloadPath = Path.Combine(Path.GetTempPath(), Path.GetFileName(releaseInfo.ProductName) + ".exe");

            using (var fs = new FileStream(m_downloadPath, FileMode.Create))
            {
                // The using block closes the file before ApplyDownloadedInstaller can start it.
                m_downloader.DownloadFile(releaseInfo.DownloadURL, fs, TIMEOUT_DOWNLOAD, "");
            }

            return true;
        }

        /// <summary>
        /// Downloads XML update information
        /// </summary>
        public void DownloadUpdateInfo()
        {
            // The result is cached per instance, so repeated calls make no second request.
            if (UpdateInfo != null)
            {
                return;
            }

            string data = string.Format("ProductName={0}&Version={1}",
                UpdateInfo.GenerateKey(ProductInfo.Instance.ProductName), ProductInfo.Instance.Version);

            try
            {
                // Any download or deserialization failure is replaced by one generic exception
                // carrying the localized parsing-error text.
                UpdateInfo = m_downloader.DownloadAndDeserialize<UpdateInfo>(UPDATE_URL, TIMEOUT_CHECK_UPDATE, data);
            }
            catch
            {
                throw new Exception(GuiStrings.UpdaterXmlParsingError);
            }
        }
        public static bool ManageUpdates()
        {
            // The executable name is appended directly, so InstallLocation must end with a path
            // separator.
            string updatePath = RegistryReader.GetRegValueAnyHiveAndBase(
                SELSAREN_UPDATER_REGISTRY_PATH,
                "InstallLocation") + "SelsaRen.Updater.UI.exe";

            // UseShellExecute false starts the executable directly, without the shell.
            Process manageUpdatesProcess = new Process(){StartInfo = new ProcessStartInfo(updatePath){UseShellExecute = false}};

            return manageUpdatesProcess.Start();
        }

        public static void NotifyIfAutoUpdateDeployed(IWin32Window owner)
        {
            // The marker is named after the numeric product id, e.g. id 42 gives
            // "<base>\42.updated".
            string markerFile = string.Format("{0}\\{1}.updated", UpdaterBaseFolder, (long)ProductInfo.Instance.ProductId);

            if (!File.Exists(markerFile))
            {
                return;
            }

            MetroMessage.Info(owner, string.Format("{0} is updated to latest version {1}", ProductInfo.Instance.ProductName, ProductInfo.Instance.Version));

            // Deleted after the message so the notice appears only once.
            File.Delete(markerFile);
        }

        private static bool CheckForUpdates(IWin32Window owner, ActivationManager manager, ProductUpdater updater)
        {

            // Invoke runs the same method again on the owner's UI thread and blocks until it
            // returns the dialog result.
            if (owner is ISynchronizeInvoke owner1 &&
                owner1.InvokeRequired)
            {
                return (bool)owner1.Invoke(new Func<bool>(() => CheckForUpdates(owner, manager, updater)), null);
            }

            using (var frm = new UpdaterForm(updater, manager))
            {
                // With no owner to center on, the dialog is placed in the middle of the screen.
                if (owner == null)
                {
                    frm.StartPosition = FormStartPosition.CenterScreen;
                }

                // True only when the dialog closes with OK.
                return frm.ShowDialog(owner) == DialogResult.OK;
            }
        }

        private static bool? CheckForUpdatesAtStartup(IWin32Window owner, ActivationManager manager)
        {
            // Null lets the caller go on to the renewal check.
            if (!CheckForUpdatesEnabled((long)ProductInfo.Instance.ProductId))
            {
                return null;
            }

            ProductUpdater updater = new ProductUpdater();

            try
            {
                updater.DownloadUpdateInfo();
            }
            catch
            {
                // A failed info request returns false, which also skips the renewal check in the
                // caller.
                return false;
            }

            if (updater.ReleaseUpdateAvailable || updater.PatchUpdateAvailable)
            {
                return CheckForUpdates(owner, manager, updater);
            }

            return null;
        }

        private static bool CheckForUpdatesEnabled(long productId)
        {
            string updaterSettingsFile = Path.Combine(ProductUpdater.UpdaterBaseFolder, "ProductUpdater.xml");

            // A missing settings file means checking is enabled by default.
            if (!File.Exists(updaterSettingsFile))
            {
                return true;
            }

            try
            {
                XmlDocument updaterXmlDocument = new XmlDocument();
                using (var fileStream = new StreamReader(updaterSettingsFile))
                {
                    updaterXmlDocument.Load(fileStream);
                    // Finds the entry whose Id attribute equals the product id and reads its
                    // AutoUpdateEnabled child.
                    var xmlElements = updaterXmlDocument.GetElementsByTagName("ApplicationUpdateOptions");
                    for (int i = 0; i < xmlElements.Count; i++)
                    {
                        var node = xmlElements.Item(i);
                        if (node?.Attributes?["Id"].Value == productId.ToString())
                        {
                            var nodes = node.ChildNodes;
                            for (int j = 0; j < nodes.Count; j++)
                            {
                                if (nodes[j].Name == "AutoUpdateEnabled")
                                {
                                    // bool.Parse accepts "true" or "false" in any case; any other
                                    // text throws, is swallowed below, and falls back to enabled.
                                    return bool.Parse(nodes[j].InnerText);
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
                // ignored
            }

            // No matching entry, no AutoUpdateEnabled child, or an unreadable file all count as
            // enabled.
            return true;
        }
    }
}
