/*
 * Records where a known product is installed, its two update preferences and the version read from
 * its main file when constructed. ApplicationController creates one per product found in the
 * registry, then overwrites the preference flags from user or legacy options.
 */
using System;
using System.Diagnostics;
using System.IO;
using SelsaRen.Activation;
using SelsaRen.Common.Logging;

namespace SelsaRen.Updater.Core.Classes
{
    public class InstalledApplication
    {
        public InstalledApplication(ApexApplication application, string installationPath, bool autoUpdateEnabled, bool fastRingEnabled)
        {
            Application = application;
            InstallationPath = installationPath;
            AutoUpdateEnabled = autoUpdateEnabled;
            FastRingEnabled = fastRingEnabled;
            UpdateApplicationVersion();

            UpdateActivationManager();
        }

        public ActivationManager ActivationManager
        {
            get;
            private set;
        }

        public ApexApplication Application
        {
            get;
        }

        public ApplicationUpdateOptions ApplicationOptions
        {
            get;
        }

        public bool AutoUpdateEnabled
        {
            get;
            set;
        }

        public bool FastRingEnabled
        {
            get;
            set;
        }

        public string InstallationPath
        {
            get;
        }

        public Version InstalledVersion
        {
            get;
            private set;
        }

        public void UpdateApplicationVersion()
        {
            try
            {
                FileVersionInfo versionInfo = FileVersionInfo.GetVersionInfo(Path.Combine(InstallationPath, Application.ApplicationExe));
                InstalledVersion = new Version(versionInfo.ProductVersion);
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
            }
        }

        internal void UpdateActivationManager()
        {
        }
    }
}
