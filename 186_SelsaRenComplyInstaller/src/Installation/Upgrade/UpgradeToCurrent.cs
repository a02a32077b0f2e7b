/*
 * Supports upgrading an installed copy of the product. It reads the application's Uninstall
 * registry entry to find its uninstall command and install path. It checks that the current user
 * is sysadmin on every auditing SQL Server instance, and reports any failure through a warning
 * string on the installer options. It can also stop and close server-side SQL traces whose file
 * path contains the product's trace marker.
 */
using System.Text.RegularExpressions;
using SelsaRen.Comply.Installer.Installation.Model;
using SelsaRen.Comply.Installer.Wizardry.Resources;
using SelsaRen.Comply.Shared.Helpers;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace SelsaRen.Comply.Installer.Installation.Upgrade
{
    /// <summary>
    /// All the logic for upgrading from a previous version to the current one
    /// </summary>
    public class UpgradeToCurrent
    {
        /// <summary>
        /// Marker searched for, ignoring case, in each trace's file path to pick out the product's
        /// traces.
        /// </summary>
        public const string FILE_SUFFIX = "SelsaRenComplyTrace";
        /// <summary>
        /// The {0} placeholder takes the application's uninstall key name, read under
        /// HKEY_LOCAL_MACHINE.
        /// </summary>
        public const string UNINSTALL_REGISTRY_PATH_FORMAT_STRING = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\{0}";

        /// <summary>
        /// Gets the silent uninstall string for given version.
        /// </summary>
        /// <param name="applicationUninstallName">Name of the application.</param>
        /// <returns></returns>
        public static string GetSilentUninstallPath(string applicationUninstallName)
        {
            return RegistryExtension.GetRegKey(RegistryExtension.HKEY_LOCAL_MACHINE, string.Format(UNINSTALL_REGISTRY_PATH_FORMAT_STRING, applicationUninstallName), "UninstallString");
        }


        public static string GetInstalledAppPath(string applicationUninstallName)
        {
            return RegistryExtension.GetRegKey(RegistryExtension.HKEY_LOCAL_MACHINE, string.Format(UNINSTALL_REGISTRY_PATH_FORMAT_STRING, applicationUninstallName), "Inno Setup: App Path");
        }
     
        /// <summary>
        /// Checks whether the upgrade prerequisites are met.
        /// </summary>
        /// <returns></returns>
        public static bool AreUpgradePrerequisitesMet(InstallerOptions options)
        {
            // Every auditing instance is checked, and each one where the current user is not
            // sysadmin is collected for the warning.
            IEnumerable<InstanceData> instances = SystemConfig.Read().GetAuditingInstances();

            var instancesWithNonsysadminSqlUser = new List<InstanceName>();
            foreach (var instanceData in instances)
            {
                var isUserSysAdmin = Utils.CheckConnectionAndSqlUserIsSysAdmin(instanceData.Instance.Name);
                if (!isUserSysAdmin)
                {
                    instancesWithNonsysadminSqlUser.Add(instanceData.Instance.Name);
                }
            }

            if (instancesWithNonsysadminSqlUser.Count > 0)
            {
                // The warning names the current user's full credentials and lists each failing
                // instance's AccessName on its own line. For example, two failing instances give
                // two lines.
                options.UpgradePrerequsitesWarning = MiscFormatting.FormatAuto(InstallerStrings.UpgradePrerequsites_NotSysadmin, 
                    DomainCredentials.GetCurrentUserCredentials().FullCredentialsName, 
                    string.Join(Environment.NewLine, instancesWithNonsysadminSqlUser.Select(i => i.AccessName).ToArray()));
            }

            // Returns true only when every instance passed. With no auditing instances it returns
            // true and leaves the warning untouched.
            return instancesWithNonsysadminSqlUser.Count == 0;
        }

        /// <summary>
        /// Stops the current traces
        /// </summary>
        /// <param name="instance"></param>
        private static void StopAllTracesForInstance(InstanceId instance)
        {
            LogHelper.Log("Stopping all traces for instance: ", instance.Name);
            try
            {
                string connectionString = instance.Name.AsConnectionString(null);

                //fn_trace_getinfo(default) -> gets info for all traces on instance
                //see: http://technet.microsoft.com/en-us/library/ms176034.aspx
                string getAllTracesQuery = "SELECT traceid, value FROM ::fn_trace_getinfo(default) where property = 2";

                // Rows with property 2 hold each trace's file path, so Value is the path that is
                // tested against the marker.
                var getAllTracesResuls = SqlHelper.GetData(connectionString, getAllTracesQuery,
                    (r) => new { TraceId = r.GetInt32(0), Value = r.GetString(1) });

                // The marker contains no regex special characters, so this is a case-insensitive
                // substring test.
                var tracesToStop = getAllTracesResuls
                 .Where(r => Regex.Match(r.Value, FILE_SUFFIX, RegexOptions.IgnoreCase).Success)
                 .Select(r => r.TraceId);

                foreach (int traceId in tracesToStop)
                {
                    // Status 0 stops the trace. A trace must be stopped before status 2 can close
                    // it and remove its definition, so the stop query runs first.
                    string stopTraceQuery = MiscFormatting.FormatWith(@"
					DECLARE @rc INT
					EXEC @rc = sp_trace_setstatus {0}, 0
					SELECT @rc;", traceId);

                    string closeTraceQuery = MiscFormatting.FormatWith(@"
					DECLARE @rc INT
					EXEC @rc = sp_trace_setstatus {0}, 2
					SELECT @rc;", traceId);

                    SqlHelper.ExecuteQuery(connectionString, stopTraceQuery, 120);

                    SqlHelper.ExecuteQuery(connectionString, closeTraceQuery, 120);
                }
            }
            catch(Exception ex)
            {
                // Errors are logged and swallowed, so an upgrade continues. Any traces stopped
                // before the failure stay stopped.
                LogHelper.Log(ex, "Error stopping all traces for instance. ");
            }
        }
    }
}
