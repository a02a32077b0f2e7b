/*
 * Holds one process-wide table of update entries, loaded from an XML file whose path comes from
 * the UpdateInfoFile app setting, and answers manifest and update queries from it. The lazy
 * singleton loads the table once and starts a file watcher. A write to the file only raises a
 * flag, and the next query reloads the table under a lock before reading it. The table reference
 * is replaced whole rather than edited, so queries that read it without the lock see either the
 * old table or the new one.
 */
using System;
using System.Configuration;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.IO;
using System.Web;
using SelsaRen.Common.Logging;

namespace SelsaRen.Updater.Web.Classes
{
    public class UpdateData
    {
        #region Fields

        private static readonly Lazy<UpdateData> s_instance = new Lazy<UpdateData>(() => new UpdateData());
        private object m_lock = new object();
        /// <summary>
        /// Volatile so that a table swapped in by a reload is seen by threads that read it without
        /// taking the lock. It is keyed by each entry's Key.
        /// </summary>
        private volatile Dictionary<string, UpdateInfo> m_updateInfos = new Dictionary<string, UpdateInfo>();
        /// <summary>
        /// Set by the watcher and cleared only by a successful load, so a failed reload is retried
        /// on the next query.
        /// </summary>
        private bool m_reloadConfiguration = false;
        private FileSystemWatcher m_watcher;

        #endregion

        #region Constructor

        private UpdateData()
        {
            LoadData();
            CreateConfigurationWatcher();
        }
        #endregion
     
        #region Properties

        public static UpdateData Instance
        {
            get { return s_instance.Value; }
        }

        private string UpdateFilePath
        {
            // Mapped through the current request on every access, so the first use of Instance has
            // to happen during a request.
            get { return HttpContext.Current.Server.MapPath(ConfigurationManager.AppSettings["UpdateInfoFile"]); }
        }

        #endregion

        #region Methods

        public bool GenerateManifest(TextWriter writer, string key)
        {
            ReloadConfiguration();

            UpdateInfo info;
            if (!m_updateInfos.TryGetValue(key, out info))
            {
                return false;
            }

            try
            {
                // For a URL ending in a/b/pkg.zip, the text after the last slash (pkg.zip) is the
                // file name and everything up to and including that slash is the base. With no
                // slash the index is -1, so the whole URL becomes the file name and the base is
                // empty.
                string filename = info.Release.DownloadURL.Substring(info.Release.DownloadURL.LastIndexOf('/')+ 1);
                string baseUrl = info.Release.DownloadURL.Substring(0, info.Release.DownloadURL.Length - filename.Length);

                ManifestGenerator.CreateManifest(writer, info.Release.Version, baseUrl, filename);

                return true;
            }
            catch
            {
                // Any failure, such as an entry with no Release or no DownloadURL, is reported the
                // same way as an unknown key.
                return false;
            }

        }

        public bool GenerateUpdatesForProduct(TextWriter writer, string productName, string version)
        {
            if (string.IsNullOrEmpty(productName) || string.IsNullOrEmpty(version))
            {
                return false;
            }

            ReloadConfiguration();

            Version appVersion = new Version(version);

            UpdateInfo info = new UpdateInfo(productName);

            UpdateInfo baseInfo;
            if (m_updateInfos.TryGetValue(info.Key, out baseInfo))
            {

                // Release and Patch are checked separately, so a client can be offered one, both
                // or neither. An unknown product still gets a document with neither filled in.
                if (UpdateApplicable(baseInfo.Release, appVersion))
                {
                    info.Release = baseInfo.Release;
                }

                if (UpdateApplicable(baseInfo.Patch, appVersion))
                {
                    info.Patch = baseInfo.Patch;
                }
            }

            XmlSerializer serializer = new XmlSerializer(typeof(UpdateInfo));
            serializer.Serialize(writer, info);

            return true;
        }

        private void CreateConfigurationWatcher()
        {
            try
            {
                if (m_watcher != null)
                {
                    m_watcher.EnableRaisingEvents = false;
                    m_watcher.Changed -= new FileSystemEventHandler(watcher_Changed);
                }

                m_watcher = new FileSystemWatcher(Path.GetDirectoryName(UpdateFilePath));
                m_watcher.NotifyFilter = NotifyFilters.LastWrite;
                m_watcher.Filter = Path.GetFileName(UpdateFilePath);
                m_watcher.Changed += watcher_Changed;
                m_watcher.EnableRaisingEvents = true;
            }
            catch (Exception ex)
            {
                // The error is logged and swallowed, so the instance keeps serving its first load
                // and never reloads.
                Logger.Exception(ex);
            }
        }

        private bool LoadData()
        {
            // A missing file leaves the current table in place and returns false, so a pending
            // reload stays pending.
            if (!File.Exists(UpdateFilePath))
            {
                return false;
            }

            try
            {
                // Built apart and swapped in after parsing, so readers never see it half filled. A
                // failed parse leaves the table empty until a later load succeeds.
                Dictionary<string, UpdateInfo> updateInfos = new Dictionary<string, UpdateInfo>();
                using (FileStream stream = new FileStream(UpdateFilePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(List<UpdateInfo>));
                    List<UpdateInfo> list = (List<UpdateInfo>)serializer.Deserialize(new System.Xml.XmlTextReader(stream) { XmlResolver = null });

                    foreach(var info in list)
                    {
                        // Duplicate keys do not throw; the later entry in the file wins.
                        updateInfos[info.Key] = info;
                    }
                }

                m_updateInfos = updateInfos;
                return true;
            }
            catch (Exception ex)
            {
                m_updateInfos = new Dictionary<string, UpdateInfo>();
                Logger.Exception(ex);
                return false;
            }
        }

        private void ReloadConfiguration()
        {
            lock (m_lock)
            {
                if (!m_reloadConfiguration)
                {
                    return;
                }

                // Readers outside the lock keep using the previous table until the new one is
                // swapped in.
                m_reloadConfiguration = !LoadData();
            }
        }

        private bool UpdateApplicable(ReleaseInfo updateInfo, Version applicationVersion)
        {
            if (applicationVersion == null || updateInfo == null)
            {
                return false;
            }

            // Only a strictly newer version applies. A SystemVersion of 2.1 against an application
            // at 2.0 returns true, and against an application at 2.1 returns false.
            return updateInfo.SystemVersion > applicationVersion;
        }

        #endregion

        #region Event handlers

        private void watcher_Changed(object sender, FileSystemEventArgs e)
        {
            lock(m_lock)
            {
                // This only marks the table as stale, and the file is not read on the watcher's
                // thread. Several change events from one write collapse into a single reload.
                m_reloadConfiguration = true;
            }
        }

        #endregion

    }
}
