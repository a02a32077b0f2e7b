/*
 * Builds the trigger names for a table from the table name, a fixed marker text and a suffix for
 * the change type or the pre-operation trigger. The bracketed, schema-qualified forms are used in
 * DDL, and the bare forms are used for sys.triggers lookups and change tracking. ExtractTableName
 * reverses the mapping.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace SelsaRen.Audit.BeforeAfter.AppLogic.Installation
{
    /// <summary>
    /// Provides a utility interface to determine the names of triggers for tables
    /// </summary>
    public static class NameFactory
    {
        /// <summary>
        /// Each part is bracketed so the space in the marker text is valid in DDL. For schema dbo
        /// and table Orders, the Insert entry is [dbo].[Orders + marker + InsTrig].
        /// </summary>
        public static Dictionary<TableChangeType, string> AuditTriggerNamesDelimited(string schema, string tableName)
        {
            return new Dictionary<TableChangeType, string>()
            {
                {TableChangeType.Insert, string.Format("[{0}].[{1}{2}InsTrig]", schema, tableName, "SelsaRen Audit")},
                {TableChangeType.Update, string.Format("[{0}].[{1}{2}UpdTrig]", schema, tableName, "SelsaRen Audit")},
                {TableChangeType.Delete, string.Format("[{0}].[{1}{2}DelTrig]", schema, tableName, "SelsaRen Audit")}
            };
        }
        /// <summary>
        /// Gives the same names without brackets or schema, which are the values stored in
        /// sys.triggers.name.
        /// </summary>
        public static Dictionary<TableChangeType, string> AuditTriggerNamesNoSchema(string tableName)
        {
            return new Dictionary<TableChangeType, string>()
            {
                {TableChangeType.Insert, string.Format("{0}{1}InsTrig", tableName, "SelsaRen Audit")},
                {TableChangeType.Update, string.Format("{0}{1}UpdTrig", tableName, "SelsaRen Audit")},
                {TableChangeType.Delete, string.Format("{0}{1}DelTrig", tableName, "SelsaRen Audit")}
            };
        }
        public static Dictionary<TableChangeType, string> AuditTriggerNamesNoSchemaDelimited(string tableName)
        {
            return new Dictionary<TableChangeType, string>()
            {
                {TableChangeType.Insert, string.Format("[{0}{1}InsTrig]", tableName, "SelsaRen Audit")},
                {TableChangeType.Update, string.Format("[{0}{1}UpdTrig]", tableName, "SelsaRen Audit")},
                {TableChangeType.Delete, string.Format("[{0}{1}DelTrig]", tableName, "SelsaRen Audit")}
            };
        }
        /// <summary>
        /// Attempts to extract the table name from the trigger name
        /// </summary>
        /// <param name="triggerName"></param>
        /// <returns></returns>
        public static string ExtractTableName(string triggerName)
        {
            // The match is not anchored, so it starts at the first spot where the pattern fits.
            // For [dbo].[Orders + marker + UpdTrig], the dot and brackets are not in [\s\w], so
            // the Table group captures Orders. The group holds the run of letters, digits,
            // underscores and whitespace directly before the marker.
            var r = new Regex(string.Format(@"(?<Table>[\s\w]*){0}(Ins|Upd|Del|Before)Trig", "SelsaRen Audit"));
            var m = r.Match(triggerName);
            // A name without the marker and one of the four suffixes throws instead of returning
            // an empty table name.
            if (!m.Success)
                throw new ApplicationException("Invalid trigger name format: " + triggerName);
            return m.Groups["Table"].Value;
        }

        /// <summary>
        /// One pre-operation trigger is used per table, whatever its change types, so these names
        /// take no change type.
        /// </summary>
        public static string PreTriggerNameDelimited(string schema, string tableName)
        {
            return string.Format("[{0}].[{1}{2}BeforeTrig]", schema, tableName, "SelsaRen Audit");
        }
        public static string PreTriggerNameNoSchema(string tableName)
        {
            return string.Format("{0}{1}BeforeTrig", tableName, "SelsaRen Audit");
        }

        public static string PreTriggerNameNoSchemaDelimited(string tableName)
        {
            return string.Format("[{0}{1}BeforeTrig]", tableName, "SelsaRen Audit");
        }
    }
}
