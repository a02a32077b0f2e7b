using System;
using System.IO;
using System.Reflection;
using System.Threading;
using SelsaRen.Common.Logging;

namespace SelsaRen.Comply.Shared.Types
{
    /// <summary>
    /// Settings read from GlobalSettings.xml under the shared folder; a default file is written the
    /// first time it is missing.
    /// </summary>
    [Serializable]
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    public class GlobalSettings
    {
        #region consts

        /// <summary>
        /// The name of the file where settings are saved
        /// </summary>
        private const string FILENAME = "GlobalSettings.xml";

        /// <summary>
        /// The default time in seconds between two free space checks
        /// </summary>
        private const int DEFAULT_FREE_SPACE_CHECKING_PERIOD_SECONDS = 30;

        /// <summary>
        /// The default time in seconds between two trace renewals
        /// </summary>
        private const int DEFAULT_TRACE_RENEWAL_PERIOD_SECONDS = 5;

        /// <summary>
        /// The default minimum free space in MB
        /// </summary>
        private const int DEFAULT_MINIMUM_FREE_SPACE_MB = 2048;

        #endregion

        #region Singleton initalization

        private static GlobalSettings _default = null;

        #endregion

        /// <summary>
        /// Gets or sets the minimum free space MB.
        /// </summary>
        /// <value>
        /// The minimum free space MB.
        /// </value>
        public int MinimumFreeSpaceMB { get; set; }
        
        /// <summary>
        /// Gets or sets the free space checking period.
        /// </summary>
        /// <value>
        /// The free space checking period.
        /// </value>
        public int FreeSpaceCheckingPeriodInSeconds { get; set; }

        /// <summary>
        /// Gets or sets the trace renewal period in seconds.
        /// </summary>
        /// <value>
        /// The trace renewal period in seconds.
        /// </value>
        public int TraceRenewalPeriodInSeconds { get; set; }
        
        /// <summary>
        /// Gets the path to the global settings file.
        /// </summary>
        /// <value>
        /// The global settings filename.
        /// </value>
        public static string GlobalSettingsFilename
        {
            get
            {
                return Path.Combine(ComplyFileSystem.DefaultFolder, FILENAME);
            }
        }

        /// <summary>
        /// Gets the default instance this class. It uses initialization method to be able to throw and catch an exception.
        /// </summary>
        /// <value>
        /// The default.
        /// </value>
        public static GlobalSettings Default
        {
            get
            {
                // The first read is cached for the process lifetime, so later edits to the file
                // are not picked up; the check is not locked, so two threads may each read the
                // file once.
                if (_default == null)
                {
                    _default = ReadGlobalSettings();
                }
                return _default;
            }
        }

        private static GlobalSettings ReadGlobalSettings()
        {
            try
            {
                // A missing file is replaced with defaults before reading, so the normal path
                // always reads from disk.
                if (!File.Exists(GlobalSettingsFilename))
                {
                    LogHelper.Log("Global settings file doesn't exist. Saving default.");

                    GetDefaultGlobalSettings().Save();
                }
                
                GlobalSettings settings = Serialization.FromFile<GlobalSettings>(GlobalSettingsFilename);

                // A null result falls back to in-memory defaults without overwriting the file.
                if (settings == null)
                {
                    LogHelper.Error("Global settings file was not found or could not be read. Using default built in settings.");

                    return GetDefaultGlobalSettings();
                }

                // A zero or negative renewal period is replaced with 5 seconds; the other two
                // values are taken from the file unchecked.
                if (settings.TraceRenewalPeriodInSeconds <= 0)
                {
                    settings.TraceRenewalPeriodInSeconds = DEFAULT_TRACE_RENEWAL_PERIOD_SECONDS;
                }

                LogHelper.Log("Global settings were read successfully.");

                return settings;
            }
            catch (Exception e)
            {
                LogHelper.Error("Error reading global settings.", e);
                
                // Errors are logged and rethrown, so Default throws and stays uncached, and the
                // next access tries again.
                throw;
            }
        }

        private void Save()
        {
            // The named mutex serialises writes to the settings file across processes.
            using (Mutex mutex = new Mutex(false, "SelsaRenAudit.GlobalSettingsFile"))
            {
                LogHelper.Log("Created a mutex.");

                // Waits up to 3 seconds; when the lock is not obtained the save is skipped and the
                // caller then reads whatever file exists.
                bool hasLock = mutex.WaitOne(TimeSpan.FromSeconds(3), false);

                if (hasLock)
                {
                    LogHelper.Log("WaitOne ended. Trying to save global settings.");

                    Serialization.ToFile(this, GlobalSettingsFilename);
                }
            }
        }

        /// <summary>
        /// Defaults: free space checked every 30 s, minimum 2048 MB free, trace renewed every 5 s.
        /// </summary>
        private static GlobalSettings GetDefaultGlobalSettings()
        {
            return new GlobalSettings()
            {
                FreeSpaceCheckingPeriodInSeconds = DEFAULT_FREE_SPACE_CHECKING_PERIOD_SECONDS,
                MinimumFreeSpaceMB = DEFAULT_MINIMUM_FREE_SPACE_MB,
                TraceRenewalPeriodInSeconds = DEFAULT_TRACE_RENEWAL_PERIOD_SECONDS
            };
        }
    }
}
