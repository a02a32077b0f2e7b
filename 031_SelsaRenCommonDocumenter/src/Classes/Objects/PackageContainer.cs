using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Xml;
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.SsisLoader;
using SelsaRen.Common.SsisLoader.Helpers;

namespace SelsaRen.Common.Documenter.Classes.Objects
{
    /// <summary>
    /// The SSIS packages of one server: those stored in its msdb database, or in its
    /// SSIS DB catalog; the packages chosen for documenting, each with its protection level and password, and
    /// those that cannot be loaded.
    /// </summary>
    public class PackageContainer
    {
        private const string SsisRuntimeAssembly = "Microsoft.SqlServer.ManagedDTS";

        private readonly DocOptions m_options;

        private readonly bool m_fileSystem;

        private readonly bool m_catalog;

        /// <param name="options">The run's options.</param>
        /// <param name="fileSystem">The packages lie in the Integration Services service's file-system store.</param>
        /// <param name="catalog">The packages lie in the server's SSIS DB catalog.</param>
        public PackageContainer(DocOptions options, bool fileSystem, bool catalog = false)
        {
            m_options = options;
            m_fileSystem = fileSystem;
            m_catalog = catalog;
        }

        /// <param name="options">The run's options.</param>
        /// <param name="sourceType">Where the packages lie; an SSIS project file lists its packages itself.</param>
        public PackageContainer(DocOptions options, SourceType sourceType)
            : this(options, false, false)
        {
            m_projectFile = sourceType == SourceType.SsisProjectFile;
        }

        private readonly bool m_projectFile;

        public DatabaseSelection<ShortPackageInfo> Packages { get; } = new DatabaseSelection<ShortPackageInfo>(false);

        public DocConnectionInfo ServerInfo { get; } = new DocConnectionInfo();

        /// <summary>
        /// The chosen packages that the last test found could not be loaded.
        /// </summary>
        public List<string> FailedPackagePaths { get; } = new List<string>();

        public string ErrorMessage { get; private set; } = string.Empty;

        /// <summary>
        /// Whether the Integration Services runtime, which loads packages, is installed on this machine.
        /// </summary>
        public static bool CheckIntegrationServiceInstalled()
        {
            try
            {
                System.Reflection.Assembly.Load(SsisRuntimeAssembly);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Reads the list of the server's packages afresh; false where the server cannot be read.
        /// </summary>
        public bool LoadPackagesList()
        {
            Packages.CheckedDatabases.Clear();
            return ReloadPackagesList(false);
        }

        /// <summary>
        /// Reads the list of the server's packages; with keepChecked the chosen packages that are still there stay
        /// chosen, with their passwords.
        /// </summary>
        public bool ReloadPackagesList(bool keepChecked)
        {
            var previous = new Dictionary<string, ShortPackageInfo>(StringComparer.OrdinalIgnoreCase);
            foreach (string name in Packages.AllDatabases.Keys)
                previous[name] = Packages.AllDatabases[name];

            ErrorMessage = string.Empty;
            if (m_fileSystem)
            {
                ErrorMessage = "The packages of the Integration Services file-system store are read through the Integration Services service.";
                if (!CheckIntegrationServiceInstalled())
                    return false;
            }

            var found = new List<ShortPackageInfo>();
            if (m_projectFile)
                ReadProjectPackages(found);
            else
                ReadServerPackages(found);

            Packages.AllDatabases.Clear();
            if (!keepChecked)
                Packages.CheckedDatabases.Clear();
            foreach (ShortPackageInfo package in found)
            {
                ShortPackageInfo old;
                if (keepChecked && previous.TryGetValue(package.Name, out old))
                    package.Password = old.Password;
                if (!Packages.AllDatabases.Contains(package.Name))
                    Packages.AllDatabases.Add(package.Name, package);
            }
            foreach (string name in new List<string>(Packages.CheckedDatabases.Keys))
            {
                if (!Packages.AllDatabases.Contains(name))
                    Packages.CheckedDatabases.Remove(name);
                else
                    Packages.CheckedDatabases[name] = Packages.AllDatabases[name];
            }
            return true;
        }

        /// <summary>
        /// The packages of the server's msdb store (with their folder paths and protection levels) or of its SSIS DB
        /// catalog.
        /// </summary>
        private void ReadServerPackages(List<ShortPackageInfo> found)
        {
            using (var connection = new SqlConnection(ServerInfo.BuildConnectionString()))
            {
                connection.Open();
                using (SqlCommand command = connection.CreateCommand())
                {
                    command.CommandText = m_catalog
                        ? "SELECT '\\SSISDB\\' + f.name + '\\' + p.name + '\\' + k.name, NULL FROM SSISDB.catalog.packages k JOIN SSISDB.catalog.projects p ON p.project_id = k.project_id JOIN SSISDB.catalog.folders f ON f.folder_id = p.folder_id"
                        : "WITH folders(folderid, path) AS (SELECT folderid, CAST('' AS nvarchar(4000)) FROM msdb.dbo.sysssispackagefolders WHERE parentfolderid IS NULL UNION ALL SELECT c.folderid, CAST(f.path + '\\' + c.foldername AS nvarchar(4000)) FROM msdb.dbo.sysssispackagefolders c JOIN folders f ON c.parentfolderid = f.folderid) SELECT f.path + '\\' + p.name, CAST(CAST(p.packagedata AS varbinary(max)) AS varchar(max)) FROM msdb.dbo.sysssispackages p JOIN folders f ON p.folderid = f.folderid";
                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            string path = reader.GetString(0);
                            PackageProtection protection = reader.IsDBNull(1) ? PackageProtection.ServerStorage : Package.GetProtectionLevel(reader.GetString(1));
                            found.Add(new ShortPackageInfo(path, string.Empty, protection));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The packages an SSIS project file names, each with the protection level of its file beside the project.
        /// </summary>
        private void ReadProjectPackages(List<ShortPackageInfo> found)
        {
            string projectPath = ServerInfo.PackagePath;
            var project = new XmlDocument { XmlResolver = null };
            project.Load(projectPath);
            foreach (XmlAttribute name in project.SelectNodes("//*[local-name()='Package']/@*[local-name()='Name']"))
            {
                string packagePath = Path.Combine(Path.GetDirectoryName(projectPath) ?? string.Empty, name.Value);
                PackageProtection protection = File.Exists(packagePath) ? Package.GetProtectionLevel(File.ReadAllText(packagePath)) : PackageProtection.Unknown;
                found.Add(new ShortPackageInfo(name.Value, string.Empty, protection));
            }
        }

        /// <summary>
        /// Tests whether each package to document can be loaded: one encrypted with a password needs its password.
        /// Fills FailedPackagePaths; true when none fails.
        /// </summary>
        public bool TestPackageCorrectness()
        {
            FailedPackagePaths.Clear();
            foreach (ShortPackageInfo package in Packages.Databases.Values)
            {
                bool needsPassword = package.EncryptionType == PackageProtection.EncryptAllWithPassword
                    || package.EncryptionType == PackageProtection.EncryptSensitiveWithPassword;
                package.PackageValidated = !needsPassword || !string.IsNullOrEmpty(package.Password);
                if (!package.PackageValidated)
                    FailedPackagePaths.Add(package.Name);
            }
            return FailedPackagePaths.Count == 0;
        }
    }
}
