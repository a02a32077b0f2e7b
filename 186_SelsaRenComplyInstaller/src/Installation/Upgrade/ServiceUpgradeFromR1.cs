using System.Collections.Generic;
using System.IO;
using System.Linq;
using SelsaRen.Comply.Shared.Service.Generic;

namespace SelsaRen.Comply.Shared.Service.Legacy_R1
{
    /// <summary>
    /// The release 1 (2013) installation that an upgrade replaces: its service, its system configuration (kept in a
    /// temporary file while the upgrade runs) and its data folders (one per instance under the data folder).
    /// </summary>
    public static class ServiceUpgradeFromR1
    {
        private const string SYSTEM_CONFIG_TEMP_FILE = "SelsaRenComplyR1SystemConfig.xml";

        private static string SystemConfigTempFile
        {
            get { return Path.Combine(Path.GetTempPath(), SYSTEM_CONFIG_TEMP_FILE); }
        }

        /// <summary>
        /// Stops the R1 service and its processors, and keeps the R1 system configuration in the temporary file.
        /// </summary>
        public static void StopR1ServicesAndCreateSystemConfigTempFile()
        {
            LogHelper.Log("Stopping R1 service.");
            GenericServiceInstaller.StopServiceWaitForExitKillProcesses(ServiceConstants.SERVICE_NAME, ServiceInstaller.SERVICE_STARTSTOP_TIMEOUT_MILLISECONDS,
                ServiceConstants.SERVICE_FILENAME, ServiceConstants.OTHER_PROCESS_NAMES);

            SystemConfig config = SystemConfig.Read();
            if (config == null)
                throw new System.Exception("R1 system configuration not found in registry.");
            LogHelper.Log("Saving R1 system configuration to: ", SystemConfigTempFile);
            File.WriteAllText(SystemConfigTempFile, config.ToXmlString());
        }

        public static SystemConfig GetSystemConfigFromTempFile()
        {
            return File.ReadAllText(SystemConfigTempFile).FromXmlString<SystemConfig>();
        }

        public static void RemoveSystemConfigTempFile()
        {
            if (File.Exists(SystemConfigTempFile))
                File.Delete(SystemConfigTempFile);
        }

        /// <summary>
        /// Removes the R1 service.
        /// </summary>
        public static void DeleteR1Services()
        {
            LogHelper.Log("Deleting R1 service.");
            GenericServiceInstaller.UninstallService(ServiceConstants.SERVICE_NAME, ServiceInstaller.SERVICE_STARTSTOP_TIMEOUT_MILLISECONDS,
                ServiceConstants.SERVICE_FILENAME, ServiceConstants.OTHER_PROCESS_NAMES);
        }

        /// <summary>
        /// The R1 data folder of an instance: under the data folder, named after the SQL instance, or after the machine
        /// for a default instance.
        /// </summary>
        public static string GetOldInstanceFolder(InstanceName name)
        {
            bool isDefault = string.IsNullOrEmpty(name.SqlInstanceName) || name.SqlInstanceName == InstanceName.DEFAULT_INSTANCE_NAME;
            return Path.Combine(ComplyFileSystem.DefaultFolder, isDefault ? name.HostName : name.SqlInstanceName);
        }

        /// <summary>
        /// The SQL Server instances the installed release audits.
        /// </summary>
        public static IEnumerable<InstanceName> GetAuditedInstances()
        {
            SystemConfig config = SystemConfig.Read();
            return config == null ? Enumerable.Empty<InstanceName>() : config.GetAuditingInstances().Select(i => i.Instance.Name).ToList();
        }
    }
}
