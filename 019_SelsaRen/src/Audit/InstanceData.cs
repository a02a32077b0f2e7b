/*
 * Ties one instance identity to a base directory and derives per-instance working folders from
 * them. Every folder path is Folder, then the instance's part from AuditFileSystem, then an
 * optional subfolder. GetFolder creates the directory if missing, and each named folder property
 * calls it once and caches the path. Folder and Instance must therefore be set before any folder
 * property is first read, since later changes do not reach cached paths.
 */
using System.IO;
using SelsaRen.Audit.Shared;
using SelsaRen.Common.Logging;

namespace SelsaRen.Audit
{
    public class InstanceData
    {
        /// <summary>
        /// Cached folder paths, null until the matching property is first read.
        /// </summary>
        string m_activeTraceFolder;
        string m_failedScriptsFolder;
        string m_packagesFolder;
        string m_quarantineFolder;
        string m_receivedPackagesFolder;

        public InstanceData()
        {

        }

        public InstanceData(InstanceName fullInstanceName, bool isCentral, string folder)
        {
            Instance = new InstanceId(fullInstanceName, isCentral);
            Folder = folder;
        }

        /// <summary>
        /// Wraps the string in an InstanceName, passing null as its second argument, and delegates
        /// to the constructor above.
        /// </summary>
        public InstanceData(string fullInstanceName, bool isCentral, string folder)
            : this(new InstanceName(fullInstanceName, null), isCentral, folder)
        {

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

        public string FailedScriptsFolder
        {
            get
            {
                if (m_failedScriptsFolder == null)
                    m_failedScriptsFolder = GetFolder("FailedScripts");
                return m_failedScriptsFolder;
            }
        }

        public string Folder
        {
            get;
            set;
        }

        public InstanceId Instance
        {
            get;
            set;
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

        /// <summary>
        /// Equality and the hash code rest on Instance alone; Folder and the cached paths are
        /// ignored, so two objects for one instance under different folders compare equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null || !(obj is InstanceData))
                return false;
            var data = (InstanceData)obj;
            var result = Instance == data.Instance;
            return result;
        }

        public string GetFolder(string subFolder = null)
        {
            string temp = AuditFileSystem.GetInstanceSubFolderPart(Instance);
            // A subfolder with an extension is only logged at debug level; the path is still built
            // and created as a directory.
            if (Path.HasExtension(subFolder))
            {
                Logger.Debug("GetFolder expects a relative directory path, not a relative filename path: {0}", subFolder);
            }
            // A null or blank subFolder yields the instance's own folder.
            if (!string.IsNullOrWhiteSpace(subFolder))
            {
                temp = Path.Combine(temp, subFolder);
            }
            // Path.Combine throws if Folder is null, so Folder must be set first.
            string path = Path.Combine(Folder, temp);

            // Because the directory is created here, merely reading a folder property can create a
            // directory on disk.
            if (!Directory.Exists(path))
                Directory.CreateDirectory(path);

            return path;
        }

        public override int GetHashCode()
        {
            return Instance.GetHashCode();
        }
    }
}
