using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using System.Xml.Serialization;
using SelsaRen.Common.SsisLoader.Connections;
using SelsaRen.Common.SsisLoader.MetadataModels.SsisModel;

namespace SelsaRen.Common.SsisLoader.Loaders
{
    /// <summary>
    /// Deserializes each project file named by the connection and appends the result to
    /// ProjectMetadataList.
    /// </summary>
    public class SsisProjectMetadataLoader
    {
        /// <summary>
        /// Is loading in progress
        /// </summary>
        public bool IsLoadingInProgress
        {
            get
            {
                return m_isLoadingInProgress;
            }
        }

        /// <summary>
        /// Gets / sets the connection
        /// </summary>
        public SsisProjectFileSystemConnection Connection
        {
            get;
            private set;
        }

        /// <summary>
        /// A list holding SSIS project models 
        /// </summary>
        public List<SsisProjectMetadata> ProjectMetadataList { get; } = new List<SsisProjectMetadata>();

        /// <summary>
        /// Sets the connection to SSIS project file system
        /// </summary>
        /// <param name="connection"></param>
        public void ConnectToFileSystem(SsisProjectFileSystemConnection connection)
        {
            Connection = connection;
        }

        /// <summary>
        /// On loading completed event
        /// </summary>
        public event LoadingCompletedHandler LoadingCompleted
        {
            add
            {
                m_loadingCompleted += value;
            }
            remove
            {
                m_loadingCompleted -= value;
            }
        }  

        /// <summary>
        /// Reloads projects metadata
        /// </summary>
        /// <param name="asynchronous"></param>
        public void ReloadProjectMetadata(bool asynchronous)
        {
            if (Connection == null)
            {
                // Thrown when ConnectToFileSystem has not been called first.
                throw new NullReferenceException("m_connection is null");
            }

            if (asynchronous)
            {
                // Runs on a pool thread; exceptions from reading stay inside the task, and the
                // completion event is still raised.
                Task.Factory.StartNew(DoProjectMetadataReload);
            }
            else
            {
                DoProjectMetadataReload();
            }
        }

        private void DoProjectMetadataReload()
        {
            // Volatile flag lets other threads poll progress while the loop runs.
            m_isLoadingInProgress = true;
            try
            {
                // Previous results are cleared so each reload starts from an empty list.
                ProjectMetadataList.Clear();
                foreach (var filePath in Connection.FileNames)
                {
                    // A file that deserializes to another type adds a null entry.
                    ProjectMetadataList.Add(ReadProject(filePath));
                }
            }
            finally
            {
                m_isLoadingInProgress = false;
                // Raised on the loading thread, which is a pool thread in asynchronous mode.
                if (m_loadingCompleted != null)
                {
                    m_loadingCompleted(this, new LoadingEventArgs());
                }
            }
        }

        private SsisProjectMetadata ReadProject(string path)
        {
            // FileMode.Open throws if the file is missing; the stream is closed even when
            // deserialization throws.
            using (var sr = new FileStream(path, FileMode.Open))
            {
                var xmlSerializer = new XmlSerializer(typeof(SsisProjectMetadata));
                var project = xmlSerializer.Deserialize(sr) as SsisProjectMetadata;
                if (project != null)
                {
                    project.Path = path;
                    // Name keeps the extension, unlike the solution loader which strips it.
                    project.Name = Path.GetFileName(path);
                }
                return project;
            }
        }

        private volatile bool m_isLoadingInProgress = false;
        private event LoadingCompletedHandler m_loadingCompleted;
    }
}
