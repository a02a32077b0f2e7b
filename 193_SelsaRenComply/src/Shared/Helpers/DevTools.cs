using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Resources;
using SelsaRen.Comply.Shared.Event;

namespace SelsaRen.Comply.Shared.Helpers
{
    public class DevTools
    {
        /// <summary>
        /// Converts an array of properties to a resource file content
        /// </summary>
        /// <param name="items">Properties</param>
        /// <returns>Formatted resource file content</returns>
        public static string ToResourceFileContent(string[] items)
        {
            // Keys are sorted ordinally by the default string comparer; duplicate names make
            // ToDictionary throw ArgumentException.
            return ToResourceFileContent(items.OrderBy(t => t).Select(i => i).ToDictionary(i => i, i => i.AddSpaceBetweenWords().ToSentenceCase()));
        }

        /// <summary>
        /// Converts a dictionary of key value pairs to a resource file content
        /// </summary>
        /// <param name="items">Dictionary of key value pairs, where key is the item name and value is the friendly name</param>
        /// <returns>Formatted resource file content</returns>
        public static string ToResourceFileContent(Dictionary<string, string> items)
        {
            // Entries are joined with newlines and have no surrounding root element, so the output
            // is meant to be pasted inside an existing resource file.
            return string.Join("\n"
                ,  items.Select(item => ToResourceStringItem(item.Key, item.Value)).ToArray());
            
        }

        /// <summary>
        /// Converts a single item into resource item format
        /// </summary>
        /// <param name="key">Item name</param>
        /// <param name="value">Item value</param>
        /// <returns>Resource item formatted string</returns>
        public static string ToResourceStringItem(string key, string value)
        {
            // Key and value are inserted without XML escaping, so characters like ampersand or
            // angle brackets produce invalid XML.
            return string.Format("\t<data name=\"{0}\" xml:space=\"preserve\">\n\t\t<value>{1}</value>\n\t</data>", key, value);
        }

        /// <summary>
        /// Converts an enum of type TEnum to a resource file content
        /// </summary>
        /// <typeparam name="TEnum">Enum type</typeparam>
        /// <returns>Formatted resource file content</returns>
        public static string ToResourceFileContent<TEnum>()
        {
            return ToResourceFileContent(Enum.GetNames(typeof(TEnum)));
        }

        /// <summary>
        /// Determines whether this is the right computer where the action is taking place or the removable computer.
        /// </summary>
        /// <param name="machineName">Name of the machine.</param>
        /// <returns>
        ///   <c>true</c> if the specified machine name is machine; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsMachine(string machineName)
        {
            // Exact, case-sensitive comparison against COMPUTERNAME; a differently cased name
            // returns false.
            return Environment.GetEnvironmentVariable("COMPUTERNAME") == machineName;

        }

        /// <summary>
        /// Gets the trace event id names formatted as resource file content.
        /// </summary>
        /// <param name="cnnString">The CNN string.</param>
        /// <returns></returns>
        public static string GetTraceEventIdNames(string cnnString)
        {
            using (var conn = new SqlConnection(cnnString))
            {
                conn.Open();
                const string sql = "select trace_event_id, name from sys.trace_events";

                using (var adapter = new SqlDataAdapter(sql, conn))
                {
                    var dataTable = new DataTable();
                    adapter.Fill(dataTable);

                    // The enum is matched to rows by numeric value, so only ids present both in
                    // the enum and on the server appear in the output.
                    var enumList = Enum.GetValues(typeof(TraceEventId)).Cast<TraceEventId>().Select(en => new { Name = en.ToString(), Value = (int)en });
                    // The column is cast to short, so the trace_event_id values returned must be
                    // smallint or the cast fails.
                    var results = from row in dataTable.Rows.Cast<DataRow>()
                                  join enumItem in enumList on (short)row["trace_event_id"] equals enumItem.Value
                                  select new
                                             {
                                                 EnumName = enumItem.Name,
                                                 FriendlyName = row["name"].ToString()
                                             };

                    // Two enum names with the same numeric value would produce duplicate-free
                    // keys, but one row matching two names adds both entries.
                    return ToResourceFileContent(results.ToDictionary(i => i.EnumName, i => i.FriendlyName));
                }

            }
        }

    }
}
