/*
 * Ties an audited instance identity to a base folder and derives per-instance working directories
 * beneath it. Each folder property computes its path once through GetFolder, which combines
 * Folder, the instance's sub-folder part from ComplyFileSystem and a subfolder name, creates the
 * directory when missing, and caches the result in a backing field. Equality and hashing go by
 * Instance alone, so Folder plays no part when entries are compared or used as dictionary keys.
 */
using System.IO;
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.Helpers;
using SelsaRen.Common.Logging;

namespace SelsaRen.Comply
{
    /// <summary>
    /// A data structure representing instance data, containing instance information and a folder
    /// </summary>
    public class InstanceData
    {
        /// <summary>
        /// Lazily filled path caches, where null means not yet computed. Once a path is set it is
        /// never recomputed, so changing Folder or Instance afterwards leaves it pointing at the
        /// old location.
        /// </summary>
        private string m_dumpFolder;
        private string m_quarantineFolder;
        private string m_receivedPackagesFolder;
        private string m_activeTraceFolder;
        private string m_packagesFolder;
        private string m_failedScriptsFolder;

        /// <summary>
        /// Leaves Instance and Folder null, so both must be set before hashing or any folder
        /// property is used: GetHashCode dereferences Instance, and Path.Combine rejects a null
        /// Folder.
        /// </summary>
        public InstanceData()
        {
            
        }

        /// <summary>
        /// Creates an instance of the InstanceData class
        /// </summary>
        /// <param name="instance">Instance ID</param>
        /// <param name="folder">Associated folder</param>
        public InstanceData(InstanceId instance, string folder)
        {
            Instance = instance;
            Folder = folder;
        }

        /// <summary>
        /// Creates an instance of the InstanceData class
        /// </summary>
        /// <param name="fullInstanceName">Instance full name</param>
        /// <param name="isCentral">A boolean value indicating whether this is the Comply central server instance</param>
        /// <param name="folder">Associated folder</param>
        public InstanceData(InstanceName fullInstanceName, bool isCentral, string folder)
        {
            Instance = new InstanceId(fullInstanceName, isCentral);
            Folder = folder;
        }

        /// <summary>
        /// Creates an instance of the InstanceData class
        /// </summary>
        /// <param name="fullInstanceName">Instance full name</param>
        /// <param name="isCentral">A boolean value indicating whether this is the Comply central server instance</param>
        /// <param name="folder">Associated folder</param>
        public InstanceData(string fullInstanceName, bool isCentral, string folder)
        {
            Instance = new InstanceId(new InstanceName(fullInstanceName, false, null), isCentral);
            Folder = folder;
        }

        public InstanceId Instance { get; set; }
        public string Folder { get; set; }

        /// <summary>
        /// Compares only Instance, through InstanceId's == operator, so two entries with the same
        /// Instance but different Folder values are equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            if(obj == null || !(obj is InstanceData))
            {
                return false;
            }

            InstanceData other = (InstanceData)obj;
            return this.Instance == other.Instance;
        }

        public override int GetHashCode()
        {
            return this.Instance.GetHashCode();
        }

        /// <summary>
        /// The first read runs GetFolder, which can create the directory on disk. Later reads
        /// return the cached string without touching the disk.
        /// </summary>
        public string DumpFolder
        {
            get
            {
                if (m_dumpFolder == null)
                    m_dumpFolder = GetFolder("Dump");

                return m_dumpFolder;
            }
        }

        public string QuarantineFolder
        {
            get
            {
                if (m_quarantineFolder == null)
                    m_quarantineFolder = GetFolder("Quarantine");

                return m_quarantineFolder;
            }
        }

        public string ReceivedPackagesFolder
        {
            get
            {
                if (m_receivedPackagesFolder == null)
                    m_receivedPackagesFolder = GetFolder("ReceivedPackages");

                return m_receivedPackagesFolder;
            }
        }

        public string ActiveTraceFolder
        {
            get
            {
                if (m_activeTraceFolder == null)
                    m_activeTraceFolder = GetFolder("ActiveTraces");

                return m_activeTraceFolder;
            }
        }

        public string PackagesFolder
        {
            get
            {
                if (m_packagesFolder == null)
                    m_packagesFolder = GetFolder("Packages");

                return m_packagesFolder;
            }
        }

        public string FailedScriptsFolder
        {
            get
            {
                if (m_failedScriptsFolder == null)
                    m_failedScriptsFolder = GetFolder("FailedScripts");

                return m_failedScriptsFolder;
            }
        }

        /// <summary>
        /// The result is Folder, then the instance part, then subFolder; for example "Dump" gives
        /// Path.Combine(Folder, Path.Combine(part, "Dump")). A null or whitespace subFolder returns
        /// the instance's own folder.
        /// </summary>
        public string GetFolder(string subFolder = null)
        {
            string instanceSubFolderPart = ComplyFileSystem.GetInstanceSubFolderPart(Instance);

            // A name with an extension is logged as an error but still used, so a directory with
            // that dotted name gets created.
            if (Path.HasExtension(subFolder))
            {
                LogHelper.Error("GetFolder expects a relative directory path, not a relative filename path:", subFolder);
            }

            if (!StringHelper.IsNullOrWhiteSpace(subFolder))
            {
                instanceSubFolderPart = Path.Combine(instanceSubFolderPart, subFolder);
            }

            var trcFolder = Path.Combine(Folder, instanceSubFolderPart);

            // CreateDirectory also builds any missing parent directories, so callers can write
            // into the returned path straight away.
            if (!Directory.Exists(trcFolder))
                Directory.CreateDirectory(trcFolder);

            return trcFolder;   
        }
    }
}
