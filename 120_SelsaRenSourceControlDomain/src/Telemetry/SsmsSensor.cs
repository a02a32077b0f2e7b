/*
 * Reports each installed SQL Server Management Studio release to telemetry. Send starts a
 * background task that builds an instance, and the private constructor calls GetInstalledSsms and
 * logs one target-system entry per label it returns. GetInstalledSsms queries WMI's Win32_Product
 * class, keeps names that fit the SSMS pattern, and turns each product's build number into a label
 * of "SSMS" plus a release suffix computed by the nested class. The task is not awaited, so Send
 * returns at once and any exception stays inside the task.
 */
using System.Collections.Generic;
using System.Management;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using SelsaRen.Common.ReactiveTelemetry;

namespace SelsaRen.SourceControl.Domain.Telemetry
{
    public class SsmsSensor
    {
        private SsmsSensor()
        {
            var ssmsList = GetInstalledSsms();
            foreach (var item in ssmsList)
            {
                SelsaRen.Common.ReactiveTelemetry.Telemetry.Instance.LogTargetSystem("Console application installed", "SQL Server Management Studio", item);
            }
        }

        public static void Send()
        {
            // The constructor does all the work, so creating the instance inside the task is what
            // runs the query and the logging off the caller's thread.
            Task.Run(() =>
            {
                SsmsSensor sensor = new SsmsSensor();
                return sensor;
            });
        }

        public static IEnumerable<string> GetInstalledSsms()
        {
            List<string> result = new List<string> { };
            // The WQL LIKE with its % wildcard only pre-filters; the regex below decides which
            // names are kept.
            var searcher = new ManagementObjectSearcher("SELECT * FROM Win32_Product " +
                                                        "WHERE Name LIKE 'SQL Server%Management Studio'");
            // collection to store all management objects
            var collection = searcher.Get();
            foreach (var appObject in collection)
            {
                if (appObject?.GetPropertyValue("Name") != null &&
                appObject.GetPropertyValue("Name").ToString().Contains("SQL Server") &&
                appObject.GetPropertyValue("Name").ToString().Contains("Management Studio") &&
                Regex.Match(appObject.GetPropertyValue("Name").ToString(),
                    @"^SQL Server (\d{2}(?:\d{2})?\s)?Management Studio$",
                    RegexOptions.IgnoreCase).Success)
                {
                    string version = appObject.GetPropertyValue("Version").ToString();
                    string instanceString = $"SSMS";
                    SqlServerManagementStudioInstance ssmsInstance = new SqlServerManagementStudioInstance(version);

                    // Example: build "15.0.18330.0" gives "SSMS 18"; a build shorter than five
                    // characters or with an unlisted major number gives plain "SSMS".
                    instanceString += ssmsInstance.Version;
                    // Several products of the same release map to the same label, and only the
                    // first is kept.
                    if (!result.Contains(instanceString))
                    {
                        result.Add(instanceString);
                    }
                }
            }

            return result;
        }

        private class SqlServerManagementStudioInstance
        {
            public SqlServerManagementStudioInstance(string build)
            {
                Version = GetVersionId(build);
            }

            public string Version { get; }

            /// <summary>
            /// Reads characters 0-1 as the major and 3-4 as the minor number, assuming an
            /// "NN.NN..." layout; e.g. "10.50.1600.1" gives major "10", minor "50" and so " 2008
            /// R2". The result starts with a space so it can be appended straight to "SSMS"; a
            /// single-digit major such as "9.00" yields "9." and matches no case.
            /// </summary>
            private static string GetVersionId(string buildNumber)
            {
                if (buildNumber.Length < 5)
                {
                    return string.Empty;
                }

                string versionNumber = buildNumber.Substring(0, 2);
                string minorVersionNumber = buildNumber.Substring(3, 2);
                string versionAsString = string.Empty;
                switch (versionNumber)
                {
                    case "15":
                        versionAsString += " 18";
                        break;
                    case "14":
                        versionAsString += " 17";
                        break;
                    case "13":
                        versionAsString += " 16";
                        break;
                    case "12":
                        versionAsString += " 2014";
                        break;
                    case "11":
                        versionAsString += " 2012";
                        break;
                    case "10":
                        if (minorVersionNumber.Equals("50"))
                        {
                            versionAsString += " 2008 R2";
                        }
                        else
                        {
                            versionAsString += " 2008";
                        }
                        break;
                }

                return versionAsString;
            }
        }
    }
}
