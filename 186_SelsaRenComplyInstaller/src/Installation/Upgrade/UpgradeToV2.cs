using SelsaRen.Comply.Crd.Api;
using SelsaRen.Comply.Installer.Installation.Model;
using SelsaRen.Comply.Installer.Wizardry.Resources;
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.Helpers;
using SelsaRen.Comply.Shared.Service;
using SelsaRen.Comply.Shared.Service.Legacy_R1;
using SelsaRen.Comply.Shared.Types;
using System;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace SelsaRen.Comply.Installer.Installation.Upgrade
{
    public class UpgradeToV2
    {
        /// <summary>
        /// format string for uninstall registry path.
        /// use string.Format and put product name in place {0}
        /// </summary>
        public const string UNINSTALL_REGISTRY_PATH_FORMAT_STRING = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\{0}"; 

        /// <summary>
        /// Upgrading to version 2 uses silent method to uninstall old app.
        /// </summary>
        public static void UninstallSelsaRenDistributedR1Silently()
        {
            // Blocks until the old distributed uninstaller exits, so its files are gone before any
            // data folder is moved. The registry entry must exist, or there is no path to start.
            var uninstallPath = GetSilentUninstallPath("SelsaRen Comply 2013 Distributed_is1");            
            LogHelper.Log("Detected quiet uninstall exe path for SelsaRen Comply Distributed: \"{0}\".", uninstallPath);            
            var p = Process.Start(uninstallPath, "/SILENT");
            LogHelper.Log("Running distributed uninstaller with /SILENT option."); 
            p.WaitForExit();
            LogHelper.Log("SelsaRen Comply 2013 Distributed has been uninstalled.");            
        }

        /// <summary>
        /// Upgrading to version 2 uses silent method to uninstall old app.
        /// </summary>
        public static void UninstallSelsaRenCentralR1Silently()
        {
            // Same as the distributed removal, using the central product's uninstall key.
            // WaitForExit keeps the later steps from running while the old central release is
            // still being removed.
            var uninstallPath = GetSilentUninstallPath("SelsaRen Comply 2013_is1");
            LogHelper.Log("Detected quiet uninstall exe path for SelsaRen Comply Central: \"{0}\".", uninstallPath);
            var p = Process.Start(uninstallPath, "/SILENT");
            LogHelper.Log("Running central uninstaller with /SILENT option.");
            p.WaitForExit();
            LogHelper.Log("SelsaRen Comply 2013 has been uninstalled.");
        }

        /// <summary>
        /// Retreives silent uninstall path from registry.
        /// Builds the uninstall registry path for the given application name
        /// and retreives key UninstallString
        /// </summary>
        /// <param name="applicationUninstallName">
        /// Can be:
        /// 1. "SelsaRen Comply 2013 Distributed_is1" - for upgrading distributed only
        /// 2. "SelsaRen Comply 2013_is1" - for central installation
        /// </param>
        /// <returns></returns>
        public static string GetSilentUninstallPath(string applicationUninstallName)
        {
            // Reads "UninstallString" under HKLM; for example "SelsaRen Comply 2013_is1" is read
            // from SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\SelsaRen Comply 2013_is1.
            return RegistryExtension.GetRegKey(RegistryExtension.HKEY_LOCAL_MACHINE, string.Format(UNINSTALL_REGISTRY_PATH_FORMAT_STRING, applicationUninstallName), "UninstallString");
        }

        /// <summary>
        /// Gets an Inno Setup application path from registry.
        /// </summary>
        /// <param name="applicationUninstallName"></param>
        /// <returns></returns>
        public static string GetInstalledAppPath(string applicationUninstallName)
        {
            return RegistryExtension.GetRegKey(RegistryExtension.HKEY_LOCAL_MACHINE, string.Format(UNINSTALL_REGISTRY_PATH_FORMAT_STRING, applicationUninstallName), "Inno Setup: App Path");   
        }

        /// <summary>
        /// This will be called after upgrade if and when needed since this is costly.
        /// At this point, it has already been determined that there is something to reorganize.
        /// </summary>
        public static void ReorganizeDataFolders()
        {
            LogHelper.Log("Preparing to reorganize folders in ProgramData.");
            try
            {
                // Reads the R1 system configuration saved to a temporary file earlier in the
                // upgrade. CleanUp removes that file, so this must run before it.
                SystemConfig r1 = ServiceUpgradeFromR1.GetSystemConfigFromTempFile();
                // The central instance is handled first. An audited instance with the same name is
                // then split from the already moved central folder instead of being moved a second
                // time.
                if (r1.CentralData != null)
                {
                    LogHelper.Log("Moving folder for central instance: ", r1.CentralData.Instance);
                    MoveInstanceFolder(r1.CentralData.Instance);
                    DeleteConfigFolder(r1.CentralData.Instance);
                }
                foreach (var instanceData in r1.GetAuditingInstances())
                {
                    LogHelper.Log("Moving folder for instance: ", instanceData.Instance);
                    // When no central instance exists, every audited instance is moved as an
                    // ordinary auditing instance.
                    if (r1.CentralData == null || !instanceData.Instance.Name.Equals(r1.CentralData.Instance.Name))
                    {
                        LogHelper.Log("Moving non central instance:", instanceData.Instance);
                        MoveInstanceFolder(instanceData.Instance);
                        DeleteConfigFolder(instanceData.Instance);
                    }
                    else
                    {
                        LogHelper.Log("Special case detected: Central instance was audited: ", instanceData.Instance);
                        SplitCentralAndDistributed(instanceData.Instance.Name);
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log(ex, "Error reorganizing data folders.");
                // Rethrown after logging so the upgrade stops instead of continuing with
                // half-moved folders.
                throw;
            }
        }

        /// <summary>
        /// Moves instance folder from r1 delta location, to a new data folder. 
        /// In case instance is central, folder is recursively moved under the central folder.
        /// In case instance is distributed, folder is moved under since folder name is the instance name.
        /// </summary>
        /// <param name="instance"></param>
        private static void MoveInstanceFolder(InstanceId instance)
        {
            // Traces are stopped first so SQL Server no longer holds trace files open inside the
            // folder being moved.
            StopAllTracesForInstance(instance);
            string target = instance.GetInternalFolder(null);
            string source = ServiceUpgradeFromR1.GetOldInstanceFolder(instance.Name);
            // Directory.Move fails if the target exists, so the new empty folder is removed first.
            // This Delete throws if the target folder does not already exist.
            Directory.Delete(target, true);
            LogHelper.Log(@"Moving data folder for instance ""{0}""{1} (""{2}"" to ""{3}"")", instance.Name, instance.IsCentral ? " (Central)" : "", source, target);
            Directory.Move(source, target);
        }

        public static bool AreUpgradePrerequisitesMet(InstallerOptions options)
        {
            // Every audited instance is checked, so the warning can list all instances that lack
            // sysadmin, not just the first one.
            var instances = ServiceUpgradeFromR1.GetAuditedInstances();            
            var notSysadmins = new List<InstanceName>();
            foreach (var instance in instances)
            {
                var isSysAdmin = Utils.CheckConnectionAndSqlUserIsSysAdmin(instance);
                if (!isSysAdmin)
                {
                    notSysadmins.Add(instance);
                    continue;
                }
            }

            if (notSysadmins.Count > 0)
            {
                // The warning is set only when at least one instance fails. It names the current
                // Windows user and lists one instance per line.
                options.UpgradePrerequsitesWarning =
                    InstallerStrings.UpgradePrerequsites_NotSysadmin.FormatAuto(DomainCredentials.GetCurrentUserCredentials().FullCredentialsName, string.Join(Environment.NewLine, notSysadmins.Select(i => i.FullName).ToArray()));                    
            }
            return notSysadmins.Count == 0;
        }

        /// <summary>
        /// This will stop all traces for the given instance
        /// </summary>
        /// <param name="instance"></param>
        private static void StopAllTracesForInstance(InstanceId instance)
        {
            LogHelper.Log("Stopping all traces for instance: ", instance.Name);
            try
            {
                // Connects to master with Windows authentication, so the installer's own account
                // must be allowed to manage traces.
                var cs = new SelsaRen.Common.Db.CurrentSession();
                cs.ServerName = instance.Name.FullName;
                cs.DatabaseName = "master";
                cs.TrustedConnection = true;                
                // get all traces:          
                var traces = SqlHelper.GetData(cs.ConnectionString,
                                               "SELECT traceid, value FROM ::fn_trace_getinfo(default) where property = 2",
                                               (SqlDataReader r) => new { TraceId = r.GetInt32(0), Value = r.GetString(1) });
                // Property 2 of fn_trace_getinfo is the trace file path. Only traces whose file
                // name contains "SelsaRenComplyTrace", in any case, are closed.
                var comlyTraces = from r in traces where Regex.Match(r.Value, "SelsaRenComplyTrace", RegexOptions.IgnoreCase).Success select r.TraceId;

                foreach (var id in comlyTraces)
                {
                    // Status 0 stops the trace and status 2 closes it and removes its definition.
                    // A trace must be stopped before it can be closed, so q1 runs before q2. Each
                    // query has a 120-second timeout.
                    var q1 = string.Format(@"
					DECLARE @rc INT
					EXEC @rc = sp_trace_setstatus {0}, 0
					SELECT @rc;", id);
                    var q2 = string.Format(@"
					DECLARE @rc INT
					EXEC @rc = sp_trace_setstatus {0}, 2
					SELECT @rc;", id);
                    SqlHelper.ExecuteQuery(cs.ConnectionString, q1, 120);
                    SqlHelper.ExecuteQuery(cs.ConnectionString, q2, 120);
                }                
            }
            catch (Exception e)
            {
                // Failures are logged and swallowed, so a server that cannot be reached does not
                // stop the folder move.
                LogHelper.Log(e, "Error stopping all traces for instance. ");                
            }
        }

        /// <summary>
        /// Deletes configuration path in data folders.  This is not used and is a duplicate location.
        /// </summary>
        /// <param name="instance"></param>
        private static void DeleteConfigFolder(InstanceId instance)
        {
            string path = instance.GetInternalFolder("Config");
            LogHelper.Log(@"Deleting Config folder: ""{0}""", path);
            // Recursive delete; this throws if the Config folder does not exist.
            Directory.Delete(path, true);
        }
              
        /// <summary>
        /// Needs to:
        /// 1. copy folder
        /// 2. delete incorrect folders from central and distributed
        /// </summary>
        /// <param name="name"></param>
        private static void SplitCentralAndDistributed(InstanceName name)
        {
            LogHelper.Log("SQL Server instance hosting central instance was audited. Splitting data folders to central and auditing.");
            var centralId = new InstanceId(name, true);
            var auditId = new InstanceId(name, false);
            var centralFolder = centralId.GetInternalFolder(null);
            var auditingFolder = auditId.GetInternalFolder(null);
            LogHelper.Log(@"Copying folders: central to auditing (""{0}"" to ""{1}"").", centralFolder, auditingFolder);
            // The whole central folder is copied into the auditing folder. Each side then drops
            // the subfolders that belong to the other role: central loses ActiveTraces and
            // Packages, and auditing loses the three receiving and quarantine folders.
            IOHelper.DirectoryCopy(centralFolder, auditingFolder, true);
            var centralFoldersToDelete = new string[] { centralId.GetInternalFolder("ActiveTraces"), centralId.GetInternalFolder("Packages") }; 
            var auditFoldersToDelete = new string[] { auditId.GetInternalFolder("ReceivingPackages"), auditId.GetInternalFolder("ReceivedPackages"), auditId.GetInternalFolder("Quarantine") };
            var folders = centralFoldersToDelete.Union(auditFoldersToDelete);
            foreach (var folder in folders)
            {
                LogHelper.Log(@"Splitting central and distributed folders: deleting folder ""{0}"".", folder);
                Directory.Delete(folder, true);
            }
        }

        /// <summary>
        /// Updates CRD configurations to fix paths as needed for files and data folders in ProgramData.
        /// </summary>
        /// <param name="connectionString"></param>
        public static void UpdateConfigurationsInCRD(string connectionString)
        {
            LogHelper.Log("Updating paths in CRD configurations.");
            try
            {
                var crd = new ComplyDbManager(connectionString);
                // Each stored configuration is decrypted, has its paths rewritten and is encrypted
                // again. Save runs once after the loop, so nothing is saved if any entry throws.
                foreach (ConfigurationEntity configEntity in ((dynamic)crd).Configurations)
                {
                    var configuration = Serialization.CryptoDeserialize<Configuration>(configEntity.Data);
                    var builder = new ConfigurationBuilder(configuration);
                    UpdateR1PathsInConfiguration(builder, configuration.IsCentralComply);
                    configEntity.Data = Serialization.CryptoSerialize(builder.BuildConfiguration());
                }
                crd.Save();
            }
            catch (Exception ex)
            {
                LogHelper.Log(ex, "Error updating paths in CRD configurations.");                
                throw;
            }
        }

        /// <summary>
        /// Updates all paths of the given Configuration builder that have been altered in R2
        /// </summary>
        /// <param name="builder"></param>
        /// <param name="isCentral"></param>
        private static void UpdateR1PathsInConfiguration(ConfigurationBuilder builder, bool isCentral)
        {
            builder.ActiveTraceFilePath = UpdateR1Path(builder.ActiveTraceFilePath, isCentral);
            builder.PackagesPath = UpdateR1Path(builder.PackagesPath, isCentral);
            builder.QuarantinedFilesPath = UpdateR1Path(builder.QuarantinedFilesPath, isCentral);
            builder.ReceivedPackagesPath = UpdateR1Path(builder.ReceivedPackagesPath, isCentral);
            builder.ReceivingPackagesPath = UpdateR1Path(builder.ReceivingPackagesPath, isCentral);            
        }
        /// <summary>
        /// Takes the R1 direcotory path and updates it for R2 file system.
        /// A R1/Delta folder would typically have this format:
        /// 
        /// C:\ProgramData\SelsaRenComply\MSSQLSERVER\1xyz4kljdfdsf5lkjfdlghsdfg
        /// 
        /// The function inserts Central or Auditing after the base folder, since configurations
        /// are now separated to their own folders.
        /// Then it replaces the machine name with MSSQLSERVER if the instance folder is named after the machine.
        /// </summary>
        /// <param name="r1Path"></param>
        /// <param name="isCentral"></param>
        /// <returns>Returns the new path for the input path.</returns>
        public static string UpdateR1Path(string r1Path, bool isCentral)
        {
            if (string.IsNullOrEmpty(r1Path))
                throw new Exception("A path in configuration was null or empty.");
            if (!r1Path.StartsWith(ComplyFileSystem.DefaultFolder))
                throw new Exception(String.Format(@"The specified R1 path (""{0}"")can't be updated because it doesn't start with: ""{1}""", r1Path, ComplyFileSystem.DefaultFolder));
            // For example, "C:\ProgramData\SelsaRenComply\MSSQLSERVER\abc" splits into 5 parts.
            // The first 3 parts end in SelsaRenComply, and the last 2 are the instance and leaf
            // folders. The result is "C:\ProgramData\SelsaRenComply\Central\MSSQLSERVER\abc".
            var parts = r1Path.Split(Path.DirectorySeparatorChar);
            if (parts.Length < 5)
                throw new Exception(String.Format(@"The specified R1 path (""{0}"") doesn't contain the expected number of levels (it should be more than 4).", r1Path));
            // Only the last two segments are treated as instance and leaf, so the base must end
            // exactly two levels above the end of the path.
            var baseParts = parts.Take(parts.Length - 2);
            if (baseParts.LastOrDefault() != "SelsaRenComply")
                throw new Exception(@"Base part of R1 path doesn't end with ""SelsaRenComply""");
            var instanceType = isCentral ? "Central" : "Auditing";
            var instanceParts = parts.Skip(parts.Length - 2).ToArray();
            // A default instance stored under the machine name is renamed to MSSQLSERVER, matching
            // the new folder layout.
            if (instanceParts[0] == Environment.MachineName)
                instanceParts[0] = "MSSQLSERVER";
            var replacedParts = baseParts.Union(new string[] { instanceType }).Union(instanceParts).ToArray();
            var replacedPath = string.Join(Path.DirectorySeparatorChar.ToString(), replacedParts);
            LogHelper.Log(@"Updating path ""{0}"" to ""{1}"".", r1Path, replacedPath);
            return replacedPath;
        }

        /// <summary>
        /// Removes all temporary files or configuration settings required for the upgrade.
        /// </summary>
        public static void CleanUp()
        {
            ServiceUpgradeFromR1.RemoveSystemConfigTempFile();
        }
    }
}
