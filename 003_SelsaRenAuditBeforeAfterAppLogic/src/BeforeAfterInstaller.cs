/*
 * Installs or upgrades the before-after database, and checks whether the CLR assembly deployed to
 * a database is older than the running code. CreateOrUpgradeDatabase picks a path by trying to
 * connect. When that fails, CreateDatabase runs the creation script through the master catalog;
 * otherwise Upgrade applies the 2017.01 script when no version row can be read. Both paths end in
 * SetLatestVersion, which leaves Constants.VersionString as the only row of the Version table for
 * GetVersion to read on later runs. Script templates are filled by string.Format and split into
 * GO-separated batches before they run.
 */
using System;
using System.Data.SqlClient;
using System.Threading;
using log = SelsaRen.Common.Logging.Logger;
using SelsaRen.Audit.BeforeAfter.AppLogic.Properties;

namespace SelsaRen.Audit.BeforeAfter.AppLogic
{
    public class BeforeAfterInstaller
    {
        /// <summary>
        /// Prefix searched for in each comma-separated part of a sys.assemblies clr_name; parts are
        /// lower-cased first, so the match ignores case.
        /// </summary>
        private const string VERSION_EQUALS = "version=";
        /// <summary>
        /// Substituted for the {0} placeholder of both script templates through string.Format.
        /// </summary>
        private const string SCRIPT_SALT = "<salt-placeholder>";

        /// <summary>
        /// Reads clr_name for the named assembly from sys.assemblies and returns true only when its
        /// parsed version is below Constants.Version. A missing row, an empty name, an unparsable
        /// version or any exception all give false, so a failure never requests an upgrade.
        /// </summary>
        public static bool ClrAssemblyUpgradeNeeded(string connectionString)
        {
            try
            {
                var clrResult = SqlHelper.ExecuteScalar(connectionString, $"SELECT clr_name FROM sys.assemblies WHERE name = '{SharedConstants.BEFORE_AFTER_CLR_ASSEMBLY_NAME}'", SqlHelper.COMMAND_TIMEOUT);

                if (clrResult == null)
                {
                    return false;
                }

                var clrString = (string)clrResult;

                if (string.IsNullOrEmpty(clrString))
                {
                    return false;
                }

                var dllVersion = ExtractVersion(clrString);

                if (dllVersion == null)
                {
                    return false;
                }

                return dllVersion < Constants.Version;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Returns true only when Upgrade changed an existing database; a freshly created database
        /// returns false even though it was just installed.
        /// </summary>
        public static bool CreateOrUpgradeDatabase(string connectionString)
        {
            if (!SqlHelper.Connectable(connectionString))
            {
                CreateDatabase(connectionString);
                return false;
            }
            else
            {
                return Upgrade(connectionString);
            }
        }

        private static void CreateDatabase(string connectionString)
        {
            try
            {
                log.Info($"Installing Before-after database...");

                var createDatabaseSql = SqlHelper.SplitQueryByGo(string.Format(Scripts.CreateBeforeAfterDatabase, SCRIPT_SALT));

                // The target database does not exist yet, so the creation batches run against
                // master.
                var masterConnection = SqlHelper.SetInitialCatalogMaster(connectionString);

                SqlHelper.ExecuteQueries(masterConnection, createDatabaseSql, SqlHelper.COMMAND_TIMEOUT);
                // Checks the connection five times and sleeps 3 seconds after each failed check,
                // so the wait is at most 15 seconds. The loop does not stop early, and
                // SetLatestVersion runs after it whether or not a connection succeeded.
                for (int i = 0; i < 5; i++)
                {
                    if (!SqlHelper.Connectable(connectionString))
                    {
                        log.Warning("BeforeAfter DB is not yet contactable. Waiting 3 seconds before retrying...");
                        Thread.Sleep(3000);
                    }
                }

                SetLatestVersion(connectionString);

                log.Info($"Before-after database has been installed.");
            }
            catch (Exception ex)
            {
                // Errors are logged and not rethrown, so CreateOrUpgradeDatabase still returns
                // false after a failed install.
                log.Exception(ex);
            }
        }

        private static Version ExtractVersion(string clrString)
        {
            var segments = clrString.Split(',');
            Version dllVersion = null;

            foreach (var item in segments)
            {
                var segment = item.Trim().ToLower();
                if (segment.StartsWith(VERSION_EQUALS))
                {
                    var versionItem = segment.Substring(VERSION_EQUALS.Length);

                    try
                    {
                        dllVersion = new Version(versionItem);
                        break;
                    }
                    catch
                    {
                        continue;
                    }
                }
            }

            return dllVersion;
        }

        /// <summary>
        /// Returns null when the table is missing, is empty or holds an unparsable value, because
        /// every exception is caught. Upgrade treats null as a database that predates 2017.01.
        /// </summary>
        private static Version GetVersion(string connectionString)
        {
            try
            {
                return new Version((string)SqlHelper.ExecuteScalar(connectionString, "SELECT TOP (1) [Version] FROM [dbo].[Version]", SqlHelper.COMMAND_TIMEOUT));
            }
            catch
            {
                return null;
            }
        }

        private static void SetLatestVersion(string connectionString)
        {

            // Deleting first leaves at most one row, which the TOP (1) read in GetVersion relies
            // on.
            SqlHelper.ExecuteQuery(connectionString, $@"DELETE FROM [dbo].[Version]; INSERT INTO [dbo].[Version] ([Version]) VALUES (N'{Constants.VersionString}')", SqlHelper.COMMAND_TIMEOUT);
        }

        /// <summary>
        /// Returns true only when the 2017.01 script ran. If that script fails, false comes back
        /// before the version row is touched.
        /// </summary>
        private static bool Upgrade(string connectionString)
        {
            bool wasChanged = false;

            // check for v2017.01
            var version = GetVersion(connectionString);
            if (version == null)
            {
                if (!UpgradeTo201701(connectionString))
                {
                    return false;
                }
                else
                {
                    wasChanged = true;
                }
            }

            // check for upgrades ...
            version = GetVersion(connectionString);
            // A null read after the upgrade is only logged; the latest version is still written
            // below.
            if (version == null)
            {
                log.Error($@"Error during Before-After database upgrade: cannot read upgraded database version");
            }

            SetLatestVersion(connectionString);
            return wasChanged;
        }

        private static bool UpgradeTo201701(string connectionString)
        {
            try
            {
                log.Info($"Upgrading before-after database to SelsaRen Audit 2017.01");

                var upgradeScript = SqlHelper.SplitQueryByGo(string.Format(Scripts.UpgradeTo2017_01, SCRIPT_SALT));

                // Unlike CreateDatabase, this runs on the target database itself, over a
                // connection opened here and disposed once all batches finish.
                using (var connection = new SqlConnection(connectionString))
                {
                    connection.Open();
                    SqlHelper.ExecuteQueries(connection, upgradeScript, SqlHelper.COMMAND_TIMEOUT);
                }

                return true;
            }
            catch (Exception ex)
            {
                log.Exception(ex);
                return false;
            }
        }
    }
}
