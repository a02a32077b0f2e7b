using System;

namespace SelsaRen.Defrag.UI.Reports
{
    /// <summary>
    /// Fills the variables of an export file name template (%Server%, %Database%, %Table%, %Index%, %Date%, %Time12h%):
    /// an object the report does not cover gives an empty text, the date and time are those of the export.
    /// </summary>
    internal static class VariablesProcessor
    {
        public static string Process(string template, string serverName, string databaseName, string tableName, string indexName = null)
        {
            if (string.IsNullOrEmpty(template))
                return string.Empty;
            var now = DateTime.Now;
            return template
                .Replace("%Server%", serverName ?? string.Empty)
                .Replace("%Database%", databaseName ?? string.Empty)
                .Replace("%Table%", tableName ?? string.Empty)
                .Replace("%Index%", indexName ?? string.Empty)
                .Replace("%Date%", now.ToString("yyyy-MM-dd"))
                .Replace("%Time12h%", now.ToString("hh-mm-ss tt"));
        }
    }
}
