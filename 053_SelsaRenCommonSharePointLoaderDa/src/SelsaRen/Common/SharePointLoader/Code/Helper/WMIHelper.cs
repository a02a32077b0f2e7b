/*
 * Runs WMI queries against the root\cimv2 namespace of a named server and turns the results into
 * lists or strings. Each public method builds a searcher from GetManagementScope and a query
 * string, then reads properties by name from the returned objects. The searcher and the result
 * collection sit inside using blocks, so both are disposed. GetListObjectValue copies WMI
 * properties onto a new T by matching names, and GetAdministrators parses account paths from the
 * PartComponent property.
 */
using SelsaRen.Common.SharePointLoader.Code.Resources;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Server;
using System;
using System.Collections.Generic;
using System.Management;
using System.Reflection;

namespace SelsaRen.Common.SharePointLoader.Code.Helper
{
    /// <summary>
    /// WMI helper
    /// </summary>
    public static class WMIHelper
    {
        #region Public methods

        public static List<AdministratorMetadata> GetAdministrators(string serverName)
        {
            List<AdministratorMetadata> administrators = new List<AdministratorMetadata>();
            // AdministratorsQuery is formatted with the server name as argument {0}.
            using (ManagementObjectSearcher mos = new ManagementObjectSearcher(GetManagementScope(serverName), String.Format(WMIQueries.AdministratorsQuery, serverName)))
            {
                using (ManagementObjectCollection items = mos.Get())
                {
                    foreach (ManagementObject item in items)
                    {
                        ManagementPath path = new ManagementPath(item["PartComponent"].ToString());
                        // Only user accounts are kept, and every other member class, such as a
                        // group, is skipped.
                        if (path.ClassName == "Win32_UserAccount")
                        {
                            string[] splittedPath = path.RelativePath.Split(',');
                            // RelativePath has the form
                            // Win32_UserAccount.Domain="DOM",Name="user1". Splitting at the comma
                            // and taking the text after the first '=' gives "DOM" and "user1" once
                            // the quotes are turned into spaces and trimmed.
                            string domainName = splittedPath[0].Substring(splittedPath[0].IndexOf("=") + 1).Replace('"', ' ').Trim();
                            string userName = splittedPath[1].Substring(splittedPath[1].IndexOf("=") + 1).Replace('"', ' ').Trim();
                            administrators.Add(new AdministratorMetadata { Domain = domainName, Name = userName });
                        }
                    }
                }
            }
            return administrators;
        }
        /// <summary>
        /// Builds one new T per WMI object. Each property of T, public or not, is copied from the
        /// WMI property of the same name unless it carries IgnoreAttribute.
        /// </summary>
        public static List<T> GetListObjectValue<T>(string serverName, string query) where T : class, new()
        {
            List<T> result = new List<T>();
            using (ManagementObjectSearcher mos = new ManagementObjectSearcher(GetManagementScope(serverName), query))
            {
                using (ManagementObjectCollection items = mos.Get())
                {
                    foreach (ManagementObject item in items)
                    {
                        T obj = new T();
                        foreach (PropertyInfo p in typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.NonPublic))
                        {
                            if (p.GetCustomAttributes(typeof(SelsaRen.Common.SharePointLoader.Data.IgnoreAttribute), true).Length == 0)
                            {
                                // The read sits outside the try, so every non-ignored property of
                                // T must exist in the query's result or the indexer throws. Only
                                // the assignment is guarded.
                                object value = item[p.Name];
                                try
                                {
                                    // A failed assignment, such as a type mismatch, is swallowed
                                    // and leaves the property at its default value.
                                    p.SetValue(obj, value, null);
                                }
                                catch { }
                            }
                        }
                        result.Add(obj);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// The query is a format string whose {0} receives the field name. The field must hold a
        /// string array, and the arrays from all results are flattened into one list.
        /// </summary>
        public static List<string> GetListStringValue(string serverName, string query, string field)
        {
            List<string> result = new List<string>();
            using (ManagementObjectSearcher mos = new ManagementObjectSearcher(GetManagementScope(serverName), GetQuery(query, field)))
            {
                using (ManagementObjectCollection items = mos.Get())
                {
                    foreach (ManagementObject item in items)
                    {
                        if (item[field] != null)
                        {
                            foreach (string value in (string[])item[field])
                            {
                                result.Add(value);
                            }
                        }
                    }
                }
            }
            return result;
        }

        public static string GetStringValue(string serverName, string query, string field)
        {
            // Stays empty when no result has a non-null value. Otherwise the last result that has
            // a value wins.
            string result = "";
            using (ManagementObjectSearcher mos = new ManagementObjectSearcher(GetManagementScope(serverName), GetQuery(query, field)))
            {
                using (ManagementObjectCollection items = mos.Get())
                {
                    foreach (ManagementObject item in items)
                    {
                        if (item[field] != null)
                        {
                            result = item[field].ToString();
                        }
                    }
                }
            }
            return result;
        }
        #endregion
        #region Private methods

        private static string GetManagementScope(string serverName)
        {
            // Example: server "web1" gives \\web1\root\cimv2.
            return String.Concat(@"\\", serverName, @"\root\cimv2");
        }
        private static string GetQuery(string queryBase, string fieldName)
        {
            return String.Format(queryBase, fieldName);
        }
        #endregion
    }
}
