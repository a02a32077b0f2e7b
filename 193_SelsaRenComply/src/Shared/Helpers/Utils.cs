/*
 * Static helpers for checking sysadmin rights, listing installed instances, reading local SQL
 * Server instance names and resolving the current user. One sysadmin check tests the session's own
 * login against master and swallows failures. The other looks up a named login in syslogins and
 * lets failures propagate. The helpers share no state.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using Microsoft.Win32;
using SelsaRen.Common.Logging;



namespace SelsaRen.Comply.Shared.Helpers
{
    public static class Utils
    {
        #region policy tests utils
        /// <summary>
        /// A false result does not distinguish a failed connection or query from a login that
        /// simply lacks the role, because every exception is swallowed.
        /// </summary>
        public static Boolean CheckConnectionAndSqlUserIsSysAdmin(Common.Db.CurrentSession session)
        {
            try
            {
                // The check runs against master regardless of which catalog the session's
                // connection string names.
                String connString = SqlHelper.SetInitialCatalogMaster(session.ConnectionString);
                using (SqlConnection conn = new SqlConnection(connString))
                {

                    // try opening it.
                    conn.Open();

                    // check sysadmin role membership
                    SqlCommand PidCommand = new SqlCommand("SELECT IS_SRVROLEMEMBER('sysadmin') AS Result");
                    PidCommand.Connection = conn;
                    // The scalar is compared as text. IS_SRVROLEMEMBER gives 1 for members and 0
                    // or NULL otherwise, and a NULL comes back as DBNull whose ToString is empty,
                    // so it also ends in false.
                    String result = PidCommand.ExecuteScalar().ToString();
                    if (result.Equals("1"))
                        return true;
                }
            }
            catch 
            {
                // connecting or checking the role failed.
            }
            return false;
        }

        /// <summary>
        /// Unlike the session check above, errors from connecting or querying reach the caller, but
        /// the finally block closes the connection either way.
        /// </summary>
        public static Boolean CheckSqlUserIsSysAdmin(Common.Db.IDatabaseInfo session, String loginName)
        {
            Common.Db.Database db = new Common.Db.Database(session);

            try
            {
                db.Connect();
                // ISNULL turns a login with no row into 0, so an unknown name reads as not
                // sysadmin rather than returning null.
                SqlCommand com = new SqlCommand("SELECT ISNULL((SELECT sysadmin FROM master..syslogins WHERE name = @LoginName), 0)", db.Connection);

                SqlParameter pname = new SqlParameter("@LoginName", System.Data.SqlDbType.NVarChar, 1000);
                pname.Value = loginName;
                com.Parameters.Add(pname);

                // The (int) cast requires the scalar to come back boxed as an int. Only exactly 1
                // counts as sysadmin.
                return (int)db.ExecuteScalar(com) == 1;

            }
            finally
            {
                db.CloseConnection();
            }

        }
        #endregion

        /// <summary>
        /// Returns instance ids of all installed Comply instances.
        /// </summary>
        /// <param name="includeCa">if set to <c>true</c>, central instances are included.</param>
        /// <param name="includeDa">if set to <c>true</c>, non-central instances are included.</param>
        /// <returns>The matching instance ids.</returns>
        public static List<InstanceId> GetInstalledComplyInstances(bool includeCa, bool includeDa)
        {
            SystemConfig config = SystemConfig.Read();
            List<InstanceId> instances = new List<InstanceId>();

            // A missing system configuration gives an empty list rather than null, so callers can
            // always enumerate the result.
            if (config == null)
                return instances;

            foreach (InstanceData instance in config.Instances)
            {
                // && binds tighter than ||, so this reads as (includeDa and not central) or
                // (includeCa and central). With includeCa true and includeDa false, only central
                // instances are kept. With both false, the list stays empty.
                if (includeDa == true && instance.Instance.IsCentral == false ||
                    includeCa == true && instance.Instance.IsCentral == true)
                    instances.Add(instance.Instance);
            }

            return instances;
        }

        /// <summary>
        /// Reads local servers from registry.
        /// </summary>
        /// <returns>The local server instances.</returns>
        public static IEnumerable<InstanceName> ReadLocalServersFromRegistry()
        {
            object localMachineSqlServerInstallations = Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Microsoft SQL Server", "InstalledInstances", null);
            // Registry.GetValue returns null here both when the key is missing and when the value
            // name is missing. A value that is not a multi-string array is treated the same as
            // none.
            if (localMachineSqlServerInstallations == null ||
                (localMachineSqlServerInstallations is String[] == false))
            {
                Logger.Info("No SQL Server instances have been detected in registry.");
                return new List<InstanceName>();
            }

            // The value is read a second time rather than reusing the checked object.
            String[] localMachineSqlServerInstances = Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Microsoft SQL Server", "InstalledInstances", null) as String[];

            // The query is deferred, so each InstanceName, paired with the local machine name, is
            // created only when the result is enumerated.
            return from instanceName in localMachineSqlServerInstances select new InstanceName(Environment.MachineName, instanceName);
        }

        /// <summary>
        /// Outside a web request, this gives the process identity as domain and user joined by a
        /// backslash; for example, domain CORP and user svc give CORP\svc.
        /// </summary>
        public static string GetCurrentUsername()
        {
            // For webservice, shared.GetCurrentUsername should return username passed to webservice, not username under which service runs.
            if (System.Web.HttpContext.Current != null)
            {
                return System.Web.HttpContext.Current.User.Identity.Name;
            }

            return Environment.UserDomainName + '\\' + Environment.UserName;
        }
    }
}
