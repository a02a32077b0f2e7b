using System.Diagnostics;

namespace SelsaRen.Search.Controls
{
    public static class ProductHelp
    {
        /// <summary>
        /// Help address. ShowHelp uses it when no address is given.
        /// </summary>
        public static string DefaultHelpUrl { get; set; } = "https://www.sqltools.example/sql_tools_search.aspx";
        
        public static void ShowHelp(string topicName = "", string helpUrl = "")
        {
            // topicName is ignored. An empty helpUrl falls back to DefaultHelpUrl.
            if (string.IsNullOrEmpty(helpUrl))
                helpUrl = DefaultHelpUrl;
            Process.Start(helpUrl);
        }
    }
}
