/*
 * Forwards installer events to the shared reactive telemetry instance, usually after writing a
 * matching log line. Every public method catches all exceptions and only logs them, so a telemetry
 * failure never reaches the installer script. InstallStartTelemetry is the only method here that
 * calls Initialize on that instance, binding it to the Free tier and InnoSetupOptions.Instance. It
 * also reads ProductInfo.Instance, which Initializer.InitializeInstaller sets up. Install and
 * uninstall events share one category and differ only by their action string.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using SelsaRen.Common.Logging;
using SelsaRen.Common.Misc;
using CommonTelemetry = SelsaRen.Common.ReactiveTelemetry.Telemetry;

namespace SelsaRen.InnoSetup
{
    [ComVisible(true)]
    public class Telemetry
    {
        /// <summary>
        /// INSTALL_ACTION is the shared category name. INSTALL and UNINSTALL are the action values
        /// sent under it.
        /// </summary>
        private const string INSTALL = "Install";
        private const string INSTALL_ACTION = "Install Action";
        private const string TIER = "Free";
        private const string UNINSTALL = "Uninstall";

        /// <summary>
        /// Sends the host string as the value of an "AddinIntegration" config entry.
        /// StandaloneIntegrationTelemetry does the same under "StandaloneIntegration".
        /// </summary>
        public static void AddinIntegrationTelemetry([MarshalAs(UnmanagedType.LPWStr)] string host)
        {
            try
            {
                Logger.Info("AddinIntegration: " + host);

                CommonTelemetry.Instance.Config("AddinIntegration", host);
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
            }
        }

        public static void BundleSelectedTelemetry([MarshalAs(UnmanagedType.LPWStr)] string bundle)
        {
            try
            {
                Logger.Info("SelectedBundle: " + bundle);

                CommonTelemetry.Instance.Config("SelectedBundle", bundle);
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
            }
        }

        public static void InstallAppTelemetry([MarshalAs(UnmanagedType.LPWStr)] string appName, [MarshalAs(UnmanagedType.LPWStr)] string version)
        {
            try
            {
                // The Application and Version keys carry the arguments as given. A null argument
                // is stored as null in the dictionary and prints as empty in the log line.
                var dict = new Dictionary<string, string> { { "Application", appName }, { "Version", version } };

                Logger.Info("Installing: " + appName + " " + version);

                CommonTelemetry.Instance.Config(INSTALL_ACTION, INSTALL, dict);
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
            }
        }

        public static void InstallationErrorTelemetry(int errorCode, [MarshalAs(UnmanagedType.LPWStr)] string exceptionDescription)
        {
            try
            {
                Logger.Info(string.Format("Install exception: {0} {1}", errorCode, exceptionDescription));

                // The numeric code is folded into text, so 5 becomes "Error code: 5", and the
                // description is passed through unchanged.
                CommonTelemetry.Instance.InstallerException($"Error code: {errorCode}", exceptionDescription);
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
            }
        }

        public static void InstallCancelTelemetry([MarshalAs(UnmanagedType.LPWStr)] string installerPage)
        {
            try
            {
                Logger.Info("Install canceled on page: " + installerPage + " ");

                CommonTelemetry.Instance.InstallerCancel(installerPage);
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
            }
        }

        public static void InstallFailTelemetry()
        {
            try
            {
                // No reason or detail is sent, only two empty strings.
                CommonTelemetry.Instance.InstallerFail("", "");
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
            }
        }

        public static void InstallStartTelemetry([MarshalAs(UnmanagedType.LPWStr)] string installerType)
        {
            try
            {
                // Called on every invocation of this method, with the shared options object whose
                // TelemetryOn starts as true.
                CommonTelemetry.Instance.Initialize(TIER, InnoSetupOptions.Instance);

                var dict = new Dictionary<string, string>()
                {
                    {"Version", ProductInfo.Instance.FormatVersion},
                    {"Type", installerType}
                };

                CommonTelemetry.Instance.InstallerStart(dict);
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
            }
        }

        public static void InstallSuccessTelemetry()
        {
            try
            {
                CommonTelemetry.Instance.InstallerSuccess();
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
            }
        }

        public static void RegisterQuestIdTelemetry()
        {
            try
            {
                Logger.Info("RegisterQuestIdTelemetry}");

                // RegisterQuestIdTelemetry and SkipQuestIdTelemetry send the same feature name
                // with opposite outcomes.
                CommonTelemetry.Instance.FeatureClick("QuestID", "Registered");
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
            }
        }

        public static void SkipQuestIdTelemetry()
        {
            try
            {
                Logger.Info($"SkipQuestIdTelemetry");

                CommonTelemetry.Instance.FeatureClick("QuestID", "Skipped");
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
            }
        }

        public static void StandaloneIntegrationTelemetry([MarshalAs(UnmanagedType.LPWStr)] string host)
        {
            try
            {
                Logger.Info("StandaloneIntegration: " + host);

                CommonTelemetry.Instance.Config("StandaloneIntegration", host);
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
            }
        }

        public static void UninstallAppTelemetry([MarshalAs(UnmanagedType.LPWStr)] string appName, [MarshalAs(UnmanagedType.LPWStr)] string version)
        {
            try
            {
                // Uses the same payload shape as InstallAppTelemetry, so uninstall events are told
                // apart only by the UNINSTALL action.
                var dict = new Dictionary<string, string> { { "Application", appName }, { "Version", version } };

                Logger.Info("Uninstalling: " + appName + " " + version);
                CommonTelemetry.Instance.Config(INSTALL_ACTION, UNINSTALL, dict);
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
            }
        }
    }
}
