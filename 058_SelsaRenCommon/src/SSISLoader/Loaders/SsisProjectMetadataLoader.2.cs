/*
 * Reads the SSIS project files named by a file-system connection into a shared list of
 * deserialized project metadata, and raises a completion event once per reload. A caller first
 * passes a connection to ConnectToFileSystem and then calls ReloadProjectMetadata, which runs the
 * reload either on the calling thread or on a started task. The reload clears the list,
 * deserializes each file with XmlSerializer, and stamps each result with its file path and name.
 * IsLoadingInProgress and ProjectMetadataList let callers follow the reload from outside.
 */
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using System.Xml.Serialization;
using SelsaRen.Common.SsisLoader.Connections;
using SelsaRen.Common.SsisLoader.MetadataModels.SsisModel;
using Path = System.IO.Path;

namespace SelsaRen.Common.SsisLoader.Loaders {
    public class SsisProjectMetadataLoader {
        private SsisProjectFileSystemConnection m_connection = null;
        private readonly List<SsisProjectMetadata> m_projectMetadataList = new List<SsisProjectMetadata>();

        /// <summary>
        /// Volatile, so a thread polling IsLoadingInProgress sees the value written by a reload
        /// running on a task.
        /// </summary>
        private volatile bool m_isLoadingInProgress = false;

        public bool IsLoadingInProgress {
            get {
                return m_isLoadingInProgress;
            }
        }

        /// <summary>
        /// Returns the live list rather than a copy, so callers see the same instance that a reload
        /// clears and refills, possibly on another thread.
        /// </summary>
        public List<SsisProjectMetadata> ProjectMetadataList {
            get {
                return m_projectMetadataList;
            }
        }

        public SsisProjectFileSystemConnection Connection {
            get {
                return m_connection;
            }
        }

        public void ConnectToFileSystem(SsisProjectFileSystemConnection connection) {
            m_connection = connection;
        }

        private event LoadingCompletedHandler m_loadingCompleted;

        /// <summary>
        /// The accessors combine handlers into the private delegate with + and -; removing a
        /// handler that was never added leaves the delegate unchanged.
        /// </summary>
        public event LoadingCompletedHandler LoadingCompleted {
            add {
                m_loadingCompleted = m_loadingCompleted + value;
            }
            remove {
                m_loadingCompleted = m_loadingCompleted - value;
            }
            }

        /// <summary>
        /// Throws when ConnectToFileSystem has not supplied a connection. In asynchronous mode the
        /// started task is not kept, so completion is seen only through LoadingCompleted or
        /// IsLoadingInProgress.
        /// </summary>
        public void ReloadProjectMetadata(bool asynchronous) {
            if (m_connection == null)
                throw new System.NullReferenceException("m_connection is null");

            if (asynchronous)
                Task.Factory.StartNew(DoProjectMetadataReload);
            else
                DoProjectMetadataReload();
        }

        private void DoProjectMetadataReload() {
            m_isLoadingInProgress = true;
            try {
                // The list is cleared first, then gets one entry per file name, possibly null.
                m_projectMetadataList.Clear();
                foreach (string fileName in m_connection.FileNames)
                    m_projectMetadataList.Add(ReadProject(fileName));
            }
            finally {
                // Runs even when reading a file throws, so the flag is reset and the event still
                // fires, with the list holding only the entries added before the failure.
                m_isLoadingInProgress = false;

                //by notifying after the loop has completely executed to the end, we can ensure that this notification gets raised ONLY ONE TIME
                if (m_loadingCompleted != null) { m_loadingCompleted(this, new LoadingEventArgs()); }
            }
        }

        /// <summary>
        /// Opens the file read-only while letting other readers share it. Path keeps the path as
        /// given and Name its file name with extension, so C:\p\Etl.dtproj gives Name Etl.dtproj.
        /// </summary>
        private SsisProjectMetadata ReadProject(string path) {
            using (FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read)) {
                var s = new XmlSerializer(typeof(SsisProjectMetadata));
                var project = s.Deserialize(stream) as SsisProjectMetadata;
                if (project != null) {
                    project.Path = path;
                    project.Name = Path.GetFileName(path);
                }
                return project;
            }
        }
    }
}
