/*
 * Finds which known products are installed and asks the update service whether each has something
 * newer. The single instance builds one ApexApplication per product enum value, each resolving its
 * registry key at that moment. ScanInstalled turns those with an install location into
 * InstalledApplication objects and fills their preferences from UpdaterConfiguration or, failing
 * that, from a per-user legacy Options.xml. GetAvailableUpdates then downloads update information
 * for the ones that allow it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SelsaRen.Updater.Core.Classes;
using SelsaRen.Common.Logging;
using SelsaRen.Common.Misc;

namespace SelsaRen.Updater.Core.Controllers
{
    public class ApplicationController
    {
        public const string LOG_FILENAME = "SelsaRenUpdater.log";

        public const string LOG_FOLDER = @"\Log";
        private const int TIMEOUT_CHECK_UPDATE = 3000;

        private const string UPDATE_URL = "http://updates.example/Updater/Update.aspx";
        private static readonly Lazy<ApplicationController> s_instance = new Lazy<ApplicationController>(() => new ApplicationController());
        private List<ApexApplication> m_applicationList = new List<ApexApplication>();

        private ApplicationController()
        {
            Initialize();
        }

        public static ApplicationController Instance => s_instance.Value;

        public static void InitializeLogging(string header = "")
        {
            Logger.LogFolder = UpdaterConfiguration.BaseFolder + @"\\Log";
            Logger.LogFileName = LOG_FILENAME;
            Logger.Level = LoggingLevel.Debug;
            Logger.MaxLogSize = 10 * 1024 * 1024;
            Logger.Header = header;
        }

        /// <summary>
        /// Keeps only products whose downloaded info has a patch or a release; any exception during
        /// the scan or a download is logged and yields null instead of a partial list, so callers
        /// must check for null.
        /// </summary>
        public List<AvailableVersion> GetAvailableUpdates(bool ignoreAutoUpdateEnabled = false)
        {
            List<AvailableVersion> result = new List<AvailableVersion>();
            try
            {
                foreach (var app in Instance.ScanInstalled())
                {
                    // ignoreAutoUpdateEnabled lets a caller query every installed product
                    // regardless of its preference.
                    if (app.AutoUpdateEnabled || ignoreAutoUpdateEnabled)
                    {
                        var downloadedVersion = new AvailableVersion(app);
                        downloadedVersion.UpdateInfo = DownloadUpdateInfo(app.Application.ProductId, app.InstalledVersion);
                        if (downloadedVersion.UpdateInfo.Patch != null || downloadedVersion.UpdateInfo.Release != null)
                        {
                            result.Add(downloadedVersion);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                return null;
            }
            return result;
        }

        /// <summary>
        /// Goes two levels up from the shared documents folder to the users root, e.g.
        /// C:\Users\Public\Documents gives C:\Users, then appends the user name the installer
        /// stored in the product's uninstall key.
        /// </summary>
        public string GetUserAppFolderForApplication(ApexApplication application)
        {
            var root = Path.GetDirectoryName(Path.GetDirectoryName(
                Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments)));
            var user = RegistryReader.GetRegValueAnyHiveAndBase(application.RegistryPath, "Inno Setup: User");
            return root + "\\" + user + "\\AppData\\Local\\SelsaRen";
        }

        public List<InstalledApplication> ScanInstalled(bool fromUI = false)
        {
            List<InstalledApplication> result = new List<InstalledApplication>();
            foreach (var app in this.m_applicationList)
            {
                // A blank install location means the product is not installed; the updater itself
                // is also skipped when fromUI is true.
                var path = RegistryReader.GetRegValueAnyHiveAndBase(app.RegistryPath, "InstallLocation");

                if (!string.IsNullOrWhiteSpace(path) && (app.ProductId != SelsaRenProductId.Updater || !fromUI))
                {
                    // Both flags start true and keep that value when neither options source
                    // supplies one.
                    InstalledApplication installedApp = new InstalledApplication(app, path, true, true);

                    if (!ReadUserOptions(installedApp))
                    {
                        ReadLegacyOptions(installedApp);
                    }

                    result.Add(installedApp);
                }
            }
            return result;
        }

        private UpdateInfo DownloadUpdateInfo(SelsaRenProductId productId, Version version)
        {
            var applicationKey = UpdateInfo.GenerateKey(productId.ProductName());

            var data = $"ProductName={applicationKey}&Version={version}";
            return Downloader.DownloadClass<UpdateInfo>(UPDATE_URL, TIMEOUT_CHECK_UPDATE, data);
        }

        /// <summary>
        /// Called from the private constructor, so the list is complete before any scan; each new
        /// ApexApplication reads the registry here.
        /// </summary>
        private void Initialize()
        {
            foreach (SelsaRenProductId item in Enum.GetValues(typeof(SelsaRenProductId)))
                this.m_applicationList.Add(new ApexApplication(item));            
        }

        /// <summary>
        /// Tries &lt;user app folder&gt;\&lt;Name&gt;\Options.xml, then the same path with every
        /// space removed, including any in the folder part.
        /// </summary>
        private void ReadLegacyOptions (InstalledApplication appOptions)
        {
            var path = GetUserAppFolderForApplication(appOptions.Application) + "\\" + appOptions.Application.Name + "\\Options.xml";
            if (!File.Exists(path))
            {
                path = path.Replace(" ", string.Empty);
                if (!File.Exists(path))
                {
                    Logger.Debug("Legacy options not present, using defaults");
                    return;
                }
            }

            try
            {
                System.Xml.XmlDocument options = new System.Xml.XmlDocument();
                using (StreamReader streamOptions = new StreamReader(path))
                {
                    options.Load(streamOptions);
                    // The flags are set one after another, so if ShowPatches is missing or not a
                    // boolean, AutoUpdateEnabled keeps its new value while FastRingEnabled keeps
                    // its previous one.
                    appOptions.AutoUpdateEnabled = bool.Parse(options.GetElementsByTagName("CheckForUpdatesAtStartup")[0].InnerText);
                    appOptions.FastRingEnabled = bool.Parse(options.GetElementsByTagName("ShowPatches")[0].InnerText);
                }
            }
            catch
            {
                Logger.Debug("Couldn't find legacy options");
            }
        }

        /// <summary>
        /// Returns false only when no configured entry matches the product, including when the list
        /// is null, which makes ScanInstalled fall back to legacy options.
        /// </summary>
        private bool ReadUserOptions(InstalledApplication appOptions)
        {
            //Activation manager is for fast ring only, we don't need to check if we are on StableRing
            if (appOptions.Application.ProductId == SelsaRenProductId.Updater)
            {
                appOptions.AutoUpdateEnabled = true;
                appOptions.FastRingEnabled = true;
                return true;
            }

            var userOptions = UpdaterConfiguration.Instance.ApexApplicationOptions?.FirstOrDefault(item =>
                item.ProductId == (long)appOptions.Application.ProductId);

            if (userOptions == null)
                return false;

            appOptions.AutoUpdateEnabled = userOptions.AutoUpdateEnabled;
            appOptions.FastRingEnabled = userOptions.FastRingEnabled;

            return true;
        }
    }
}
