/*
 * Checks a remote update service for a newer release or patch of the running product, downloads
 * the chosen installer into the temp folder and starts it with an auto-update switch. An instance
 * holds the fetched UpdateInfo and a Downloader. DownloadUpdateInfo must run before the
 * availability properties can report anything, and DownloadUpdate must run before
 * ApplyDownloadedInstaller so the download path is set. At startup, a notice is shown first if a
 * marker file shows an auto-update was applied. Then per-product options are read from an XML file
 * in the shared updater folder, and the code either opens the modal updater form or falls through
 * to a renewal notice.
 */
using System;
using System.Xml;
using System.IO;
using SelsaRen.Common.Misc;
using System.Diagnostics;
using System.Windows.Forms;
using SelsaRen.Common.UI;
using SelsaRen.Common.UI.Properties;
using SelsaRen.Updater.Forms;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Activation;
using Microsoft.Win32;
using System.ComponentModel;

namespace SelsaRen.Updater
{
    public class ProductUpdater
    {
        /// <summary>
        /// Uninstall key whose InstallLocation value ManageUpdates reads through
        /// RegistryReader.GetRegValueAnyHiveAndBase to find the updater UI executable.
        /// </summary>
        private const string SELSAREN_UPDATER_REGISTRY_PATH =
          @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\SelsaRen Updater_is1";

        /// <summary>
        /// Cached result of UpdaterBaseFolder, filled on first access and reused afterwards.
        /// </summary>
        private static string s_selsaRenUpdaterFolder;

        /// <summary>
        /// Both timeouts are passed to Downloader: the short one for fetching update info, the long
        /// one for the installer itself.
        /// </summary>
        private const int TIMEOUT_CHECK_UPDATE = 3000;
        private const int TIMEOUT_DOWNLOAD = 60000;
        private const string UPDATE_URL = "https://www.selsaren.example/Updater/Update.aspx";

        #region Private fields
        /// <summary>
        /// Volatile so that a cancel set on one thread is seen by another. Each DownloadUpdate
        /// resets it, and ApplyDownloadedInstaller checks it so a cancelled download is not
        /// started.
        /// </summary>
        private volatile bool m_downloadCancelled;
        private Downloader m_downloader = new Downloader();
        /// <summary>
        /// Null until DownloadUpdate sets it to the temp file it writes.
        /// </summary>
        private string m_downloadPath;
        private object m_lock = new object();
        #endregion Private fields

        #region Public properties
        /// <summary>
        /// Also false when DownloadUpdateInfo has not run yet, because UpdateInfo is then null.
        /// </summary>
        public bool PatchUpdateAvailable
        {
            get { lock (m_lock) return UpdateInfo?.Patch != null; }
        }

        /// <summary>
        /// Compares major versions: running 3.x against a patch of 4.y gives Upgrade, while the
        /// same major or no patch gives NewVersion. The nested lock on m_lock through
        /// PatchUpdateAvailable is allowed because Monitor locks are reentrant on one thread.
        /// </summary>
        public UpdateType PatchUpdateTypeVsCurrentVersion
        {
            get
            {
                lock (m_lock)
                {
                    if (PatchUpdateAvailable && ProductInfo.Instance.Version.Major != UpdateInfo.Patch.SystemVersion.Major)
                        return UpdateType.Upgrade;
                    return UpdateType.NewVersion;
                }
            }
        }

        public bool ReleaseUpdateAvailable
        {
            get { lock (m_lock) return UpdateInfo?.Release != null; } 
        }

        /// <summary>
        /// Same major-version rule as the patch check, applied to UpdateInfo.Release.
        /// </summary>
        public UpdateType ReleaseUpdateType
        {
            get
            {
                lock (m_lock)
                {
                    if (ReleaseUpdateAvailable && ProductInfo.Instance.Version.Major != UpdateInfo.Release.SystemVersion.Major)
                        return UpdateType.Upgrade;
                    return UpdateType.NewVersion;
                }
            }
        }

        public UpdateInfo UpdateInfo { get; private set; }

        /// <summary>
        /// Appends the fixed subfolder to the common application data folder, for example
        /// C:\ProgramData becomes C:\ProgramData\SelsaRen\SelsaRenUpdater.
        /// </summary>
        public static string UpdaterBaseFolder
        {
            get
            {
                if (string.IsNullOrEmpty(s_selsaRenUpdaterFolder))
                {
                    s_selsaRenUpdaterFolder = string.Format("{0}{1}",Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), 
                        @"\SelsaRen\SelsaRenUpdater");
                }

                return s_selsaRenUpdaterFolder;
            }
        }
        #endregion Public properties

        #region Public events
        /// <summary>
        /// Subscriptions go straight to the Downloader, so handlers receive whatever int values it
        /// reports.
        /// </summary>
        public event Action<int> OnDownloadProgress
        {
            add
            {
                m_downloader.OnDownloadProgress += value;
            }
            remove
            {
                m_downloader.OnDownloadProgress -= value;
            }
        }
        #endregion Public events

        #region Public methods
        /// <summary>
        /// Returns false without starting anything if CancelDownload was called since the last
        /// DownloadUpdate began.
        /// </summary>
        public bool ApplyDownloadedInstaller()
        {
            if (m_downloadCancelled)
                return false;
            Process.Start(m_downloadPath, "/autoupdate");
            return true;
        }

        public void CancelDownload()
        {
            // The flag is set before cancelling the Downloader, so ApplyDownloadedInstaller
            // refuses the file even if DownloadFile returns normally.
            m_downloadCancelled = true;
            m_downloader.CancelDownload();
        }

        public static bool CheckForUpdates(IWin32Window owner, ActivationManager manager)
        {
            return CheckForUpdates(owner, manager, new ProductUpdater());
        }

        private static bool CheckForUpdates(IWin32Window owner, ActivationManager manager, ProductUpdater updater)
        {
            // Off the owner's UI thread, the call re-enters itself through Invoke so the form is
            // created on that thread, and the bool result is passed back.
            if (owner is ISynchronizeInvoke && ((ISynchronizeInvoke)owner).InvokeRequired)
            {
                return (bool)((ISynchronizeInvoke)owner).Invoke(new Func<bool>(() => CheckForUpdates(owner, manager, updater)), null);
            }
            using (UpdaterForm updaterForm = new UpdaterForm(updater, manager))
            {
                if (owner == null)
                    updaterForm.StartPosition = FormStartPosition.CenterScreen;
                // True only when the updater form closes with OK.
                return updaterForm.ShowDialog(owner) == DialogResult.OK;
            }
        }

        public static bool CheckForUpdatesAndRenewalAtStartup(IWin32Window owner, IUpdaterOptions options, ActivationManager manager)
        {
            NotifyIfAutoUpdateDeployed(owner);
           // A null result means checks are off or nothing is available, which leads on to the
           // renewal notice. A value, either false from a failed fetch or the form result, ends
           // startup handling without it.
           bool? checkUpdates = CheckForUpdatesAtStartup(owner, manager);
            if (checkUpdates.HasValue)
                return checkUpdates.Value;

            RenewalNotificationForm.ShowRenewalNotificationIfNeeded(owner, manager, options);
            return false;
        }

        public bool DownloadUpdate(bool isPatch)
        {
            m_downloadCancelled = false;
            if (UpdateInfo == null)
                return false;
            ReleaseInfo release;
            if (isPatch)
                release = UpdateInfo.Patch;
            else
                release = UpdateInfo.Release;
            if (release == null)
                return false;
            // The file-name part of ProductName plus .exe is used inside the temp folder, for
            // example Tool gives %TEMP%\Tool.exe. FileMode.Create overwrites an existing file.
            m_downloadPath = Path.Combine(Path.GetTempPath(), Path.GetFileName(release.ProductName) + ".exe");
            using (FileStream fs = new FileStream(m_downloadPath, FileMode.Create))
            {
                m_downloader.DownloadFile(release.DownloadURL, fs, TIMEOUT_DOWNLOAD, "");
            }
            // Returns true once DownloadFile returns, without consulting m_downloadCancelled.
            return true;
        }

        public void DownloadUpdateInfo()
        {
            // Fetches only once: while UpdateInfo is set, later calls return at once.
            if (UpdateInfo != null)
                return;
            string signature = string.Format("ProductName={0}&Version={1}",
                                             UpdateInfo.GenerateKey(ProductInfo.Instance.ProductName),
                                             ProductInfo.Instance.Version);
            try
            {
                UpdateInfo = m_downloader.DownloadAndDeserialize<UpdateInfo>(UPDATE_URL, TIMEOUT_CHECK_UPDATE, signature);
            }
            catch
            {
                throw new Exception(GuiStrings.UpdaterXmlParsingError); 
            }
        }

        public static bool ManageUpdates()
        {
            // The exe name is appended directly to InstallLocation, so the stored value has to end
            // with a path separator.
            string path = RegistryReader.GetRegValueAnyHiveAndBase(SELSAREN_UPDATER_REGISTRY_PATH, "InstallLocation") +
                              "SelsaRen.Updater.UI.exe";

            Process process = new Process
            {
                StartInfo = new ProcessStartInfo(path)
                {
                    UseShellExecute = false
                }
            };

            return process.Start();
        }

        /// <summary>
        /// The marker file is named after the numeric product id, for example 42.updated. It is
        /// deleted after the message so the notice appears once per update.
        /// </summary>
        public static void NotifyIfAutoUpdateDeployed(IWin32Window owner)
        {
            //check if app is auto-updated. 
            string autoUpdateTemplate = string.Format("{0}\\{1}.updated",
                                                  UpdaterBaseFolder,
                                                  (long)ProductInfo.Instance.ProductId);

            if (!File.Exists(autoUpdateTemplate))
                return;

            //Notify user if it is auto-updated.

            MetroMessage.Info(owner, string.Format("{0} is updated to latest version {1}",
                                           ProductInfo.Instance.ProductName,
                                           ProductInfo.Instance.Version));
            File.Delete(autoUpdateTemplate);
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Returns null when checks are disabled or no update exists, false when fetching update
        /// info throws, and otherwise the updater dialog's result.
        /// </summary>
        private static bool? CheckForUpdatesAtStartup(IWin32Window owner, ActivationManager manager)
        {
            if (!CheckForUpdatesEnabled((long)ProductInfo.Instance.ProductId))
                return null;
            ProductUpdater updater = new ProductUpdater();
            try
            {
                updater.DownloadUpdateInfo();
            }
            catch { return false; }

            if (updater.ReleaseUpdateAvailable || updater.PatchUpdateAvailable)
                return CheckForUpdates(owner, manager, updater);
            return null;
        }

        /// <summary>
        /// Defaults to enabled when the file is missing, when no ApplicationUpdateOptions element
        /// has a matching Id, or when AutoUpdateEnabled is absent.
        /// </summary>
        private static bool CheckForUpdatesEnabled(long productId)
        {
            string updateXmlFile = Path.Combine(UpdaterBaseFolder, "ProductUpdater.xml");
            if(!File.Exists(updateXmlFile))
                 return true;
            try
            {
                XmlDocument doc = new XmlDocument();
                // A null XmlResolver stops external resources referenced by the file from being
                // resolved.
                doc.XmlResolver = null;
                using (StreamReader reader = new StreamReader(updateXmlFile))
                {
                    doc.Load(reader);
                    var nodes = doc.GetElementsByTagName("ApplicationUpdateOptions");
                    for (int i = 0; i < nodes.Count; i++)
                    {
                        XmlNode node = nodes.Item(i);
                        // Id is compared as text with productId's decimal string, for example
                        // Id="42" for product 42.
                        if (node?.Attributes?["Id"].Value == productId.ToString())
                        {
                            var options = node.ChildNodes;
                            for (int j = 0; j < options.Count; j++)
                            {
                                if (options[j].Name == "AutoUpdateEnabled")
                                    return Boolean.Parse(options[j].InnerText);
                            }
                        }
                    }
                }
            }
            catch { }
            return true;
        }

    #endregion Private methods
    }
}
