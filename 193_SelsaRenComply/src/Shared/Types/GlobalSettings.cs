using System;
using System.IO;
using System.Reflection;
using System.Threading;
using SelsaRen.Comply.Shared.Types.Entities;
using SelsaRen.Comply.Shared.Helpers;
using SelsaRen.Common.Logging;

namespace SelsaRen.Comply.Shared.Types
{
    /// <summary>
    /// A class that holds global settings for the application
    /// </summary>
    [Serializable]
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    public class GlobalSettings
    {
        private const string FILENAME = @"GlobalSettings.xml";
        private const int DEFAULT_FREE_SPACE_CHECKING_PERIOD_SECONDS = 30;
        private const int DEFAULT_TRACE_RENEWAL_PERIOD_SECONDS = 5;
        private const int DEFAULT_MINIMUM_FREE_SPACE_MB = 2048;

        /// <summary>
        /// This holds the settings read on the first access to Default and is reused for the life
        /// of the process.
        /// </summary>
        private static GlobalSettings _default;

        /// <summary>
        /// Limit of minimum free space on server hard drive. Below this limit new processing requests will be sent and when reached tracing will be stopped on the server
        /// </summary>
        public int MinimumFreeSpaceMB { get; set; }

        /// <summary>
        /// Interval is seconds between server free space checks
        /// </summary>
        public int FreeSpaceCheckingPeriodInSeconds { get; set; }

        /// <summary>
        /// Interval is seconds that a trace will be restarted and account for retention
        /// </summary>
        public int TraceRenewalPeriodInSeconds { get; set; }

        /// <summary>
        /// Name of the file to used to internally store global settings
        /// </summary>
        public static string GlobalSettingsFilename
        {
            get
            {
                return Path.Combine(ComplyFileSystem.DefaultFolder, FILENAME);
            }
        }

        /// <summary>
        /// Gets the default global settings
        /// </summary>
        public static GlobalSettings Default
        {
            get
            {
                // There is no lock, so two threads arriving together may both read the file. The
                // last one to finish wins.
                if (_default == null)
                    _default = ReadGlobalSettings();

                return _default;
            }
        }


        /// <summary>
        /// Reads global settings from file
        /// </summary>
        private static GlobalSettings ReadGlobalSettings()
        {
            try
            {
                // A missing file is written out with the built-in defaults first, so the read
                // below always goes through the file.
                if (!File.Exists(GlobalSettingsFilename))
                {
                    LogHelper.Log("Global settings file doesn't exist. Saving default.");
                    GetDefaultGlobalSettings().Save();
                }
                
                GlobalSettings globalSettings = Serialization.FromFile<GlobalSettings>(GlobalSettingsFilename);

                // When deserialization returns null, built-in defaults are returned, but nothing
                // is written back to the file.
                if (globalSettings == null)
                {
                    LogHelper.Error("Global settings file was not found or could not be read. Using default built in settings.");

                    return GetDefaultGlobalSettings();
                }

                // A zero or negative renewal period is replaced with 5 seconds. The other two
                // values are taken as stored, without any range check.
                if (globalSettings.TraceRenewalPeriodInSeconds <= 0)
                    globalSettings.TraceRenewalPeriodInSeconds = DEFAULT_TRACE_RENEWAL_PERIOD_SECONDS;

                LogHelper.Log("Global settings were read successfully.");

                return globalSettings;
            }
            catch (System.Exception ex)
            {
                LogHelper.Error("Error reading global settings.", ex);
                // The exception is rethrown after logging, so a broken file makes Default throw
                // instead of falling back to the defaults.
                throw;
            }
        }

        /// <summary>
        /// Save globalsettings to config xml file
        /// </summary>
        private void Save()
        {
            // The named mutex is visible to every process on the machine, so writers of this file
            // in separate processes are serialized.
            using (Mutex singleInstanceMutex = new Mutex(false, "SelsaRenComply.GlobalSettingsFile"))
            {
                LogHelper.Log("Created a mutex.");
                // If the mutex is not obtained within 3 seconds, nothing is saved and no error is
                // raised.
                if (singleInstanceMutex.WaitOne(TimeSpan.FromSeconds(3), false))
                {
                    LogHelper.Log("WaitOne ended. Trying to save global settings.");
                    Serialization.ToFile(this, GlobalSettings.GlobalSettingsFilename);
                }
            }
        }

        /// <summary>
        /// Gets the default global settings
        /// </summary>
        private static GlobalSettings GetDefaultGlobalSettings()
        {
            return new GlobalSettings
            {
                FreeSpaceCheckingPeriodInSeconds = DEFAULT_FREE_SPACE_CHECKING_PERIOD_SECONDS,
                MinimumFreeSpaceMB = DEFAULT_MINIMUM_FREE_SPACE_MB,
                TraceRenewalPeriodInSeconds = DEFAULT_TRACE_RENEWAL_PERIOD_SECONDS
            };
        }

    }
}
