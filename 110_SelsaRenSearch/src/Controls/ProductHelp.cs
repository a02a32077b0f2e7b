using System.Diagnostics;

namespace SelsaRen.Search.Controls
{
    public static class ProductHelp
    {
        /// <summary>
        /// Help address. ShowHelp does not read it.
        /// </summary>
        public static string DefaultHelpUrl { get; set; } = "https://www.sqltools.example/sql_tools_search.aspx";
        
        public static void ShowHelp(string topicName = "", string helpUrl = "")
        {
            // topicName is ignored. An empty helpUrl makes Process.Start throw.
            Process.Start(helpUrl);
        }
    }
}
