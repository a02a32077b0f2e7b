/*
 * Holds the updater's global settings in one lazily created instance, persisted as XML in
 * ProductUpdater.xml under the updater base folder. Creation loads the file, or writes defaults
 * when it is absent or unreadable, and only then starts a file watcher, so that first save does
 * not trigger a reload. After that, each write to the file reloads the settings into the same
 * instance and raises ConfigurationChanged. Saving creates the base folder if needed and grants
 * the Everyone group Modify rights on the folder and the file.
 */
using System;
using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;
using SelsaRen.Common.Logging;
using SelsaRen.Updater;
using System.Threading;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace SelsaRen.Updater.Core.Classes
{
    public class UpdaterConfiguration
    {
        /// <summary>
        /// Lazy defers Load and the watcher setup until Instance is first read and, in its default
        /// mode, runs Create only once even with concurrent callers.
        /// </summary>
        private static readonly Lazy<UpdaterConfiguration> s_instance = new Lazy<UpdaterConfiguration>(() => Create());
        private static string s_optionsFileName;
        private FileSystemWatcher m_watcher;

        private UpdaterConfiguration()
        {
        }

        public List<ApplicationUpdateOptions> ApexApplicationOptions
        {
            get;
            set;
        }

        public static string BaseFolder
        {
            get
            {
                return ProductUpdater.UpdaterBaseFolder;
            }
        }

        public bool DisableAutoUpdate
        {
            get;
            set;
        } = false;

        public static UpdaterConfiguration Instance => s_instance.Value;

        /// <summary>
        /// Resolved on first access and cached, so BaseFolder is not consulted again afterwards.
        /// </summary>
        private static string OptionsFileName => s_optionsFileName ?? (s_optionsFileName = Path.Combine(BaseFolder, "ProductUpdater.xml"));

        public int UpdateCheckIntervalSeconds
        {
            get;
            set;
        }

        /// <summary>
        /// Adds the Modify rule to an existing file's access list; a missing file is ignored and
        /// any failure is only logged.
        /// </summary>
        public static void AddAllAccessToFile(string filepath)
        {
            try
            {
                if (!File.Exists(filepath))
                    return;

                FileInfo fileInfo = new FileInfo(filepath);
                FileSecurity fileSecurity = fileInfo.GetAccessControl();
                bool isChanged;
                fileSecurity.ModifyAccessRule(AccessControlModification.Add, GetAllAccessSecurity(), out isChanged);
                fileInfo.SetAccessControl(fileSecurity);
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
            }
        }

        public event Action ConfigurationChanged;

        /// <summary>
        /// The rule allows Modify rather than full control, granted to the world SID, which needs
        /// no domain and so takes null.
        /// </summary>
        public static AccessRule GetAllAccessSecurity()
        {
            return new FileSystemAccessRule(new SecurityIdentifier(WellKnownSidType.WorldSid, null), FileSystemRights.Modify, AccessControlType.Allow);
        }

        /// <summary>
        /// Overwrites the file with the public settings; a serialization error is logged, but the
        /// StreamWriter is opened outside the try, so an I/O failure there reaches the caller.
        /// </summary>
        public void Save()
        {
            UpdateFolders();
            using (StreamWriter writer = new StreamWriter(OptionsFileName))
            {
                try
                {
                    new XmlSerializer(typeof(UpdaterConfiguration)).Serialize(writer, this);
                }
                catch (Exception ex)
                {
                    Logger.Exception(ex);
                }
            }

            AddAllAccessToFile(OptionsFileName);
        }

        /// <summary>
        /// The list is assigned by reference, so this instance then holds the freshly deserialized
        /// list.
        /// </summary>
        private void CopyTo(UpdaterConfiguration options)
        {
            options.UpdateCheckIntervalSeconds = this.UpdateCheckIntervalSeconds;
            options.DisableAutoUpdate = this.DisableAutoUpdate;
            options.ApexApplicationOptions = this.ApexApplicationOptions;
        }

        private static UpdaterConfiguration Create()
        {
            var result = new UpdaterConfiguration();
            result.Load();
            result.CreateConfigurationWatcher();
            return result;
        }

        private void CreateConfigurationWatcher()
        {
            try
            {
                if (m_watcher != null)
                {
                    m_watcher.EnableRaisingEvents = false;
                    m_watcher.Changed -= watcher_Changed;
                }

                // Watches only last-write changes to the options file within its folder; if the
                // folder is missing the constructor throws, which is logged and leaves no watcher
                // running.
                m_watcher = new FileSystemWatcher(Path.GetDirectoryName(OptionsFileName));
                m_watcher.NotifyFilter = NotifyFilters.LastWrite;
                m_watcher.Filter = Path.GetFileName(OptionsFileName);
                m_watcher.Changed += watcher_Changed;
                m_watcher.EnableRaisingEvents = true;

                Logger.Debug("Configuration watcher initialized: " + OptionsFileName);
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
            }
        }

        /// <summary>
        /// Replaces the current settings with the file's contents; a missing file or any read or
        /// parse error falls back to SetDefaults, which also rewrites the file.
        /// </summary>
        private void Load()
        {
            Logger.Debug("Loading options from: " + OptionsFileName);

            if (!File.Exists(OptionsFileName))
            {
                Logger.Info("Options not present, creating defaults");
                SetDefaults();
                return;
            }

            try
            {
                //wait for file release - .Net file save is slow!
                Thread.Sleep(200);
                using (StreamReader reader = new StreamReader(OptionsFileName))
                {
                    var options = (UpdaterConfiguration)new XmlSerializer(typeof(UpdaterConfiguration)).Deserialize(reader);
                    options.CopyTo(this);
                }
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                SetDefaults();
            }
        }

        private void SetDefaults()
        {
            // One day: 24 × 3600 = 86,400 seconds. Only the interval is reset; the other
            // properties keep their current values when saved.
            UpdateCheckIntervalSeconds = (int)new TimeSpan(1, 0, 0, 0).TotalSeconds;
            Save();
        }

        /// <summary>
        /// Errors here are logged rather than thrown, so Save still attempts to write the file.
        /// </summary>
        private static void UpdateFolders()
        {
            try
            {
                if (!Directory.Exists(BaseFolder))
                    Directory.CreateDirectory(BaseFolder);

                var directoryInfo = new DirectoryInfo(BaseFolder);
                var directorySecurity = directoryInfo.GetAccessControl();
                bool isChanged;
                directorySecurity.ModifyAccessRule(AccessControlModification.Add, GetAllAccessSecurity(), out isChanged);
                directoryInfo.SetAccessControl(directorySecurity);
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
            }
        }

        /// <summary>
        /// Runs on a watcher thread; one save can raise several Changed events, so the file may be
        /// reloaded and subscribers notified more than once.
        /// </summary>
        private void watcher_Changed(object sender, FileSystemEventArgs e)
        {
            Logger.Info("Options change detected");
            Load();

            ConfigurationChanged?.Invoke();
        }
    }
}
