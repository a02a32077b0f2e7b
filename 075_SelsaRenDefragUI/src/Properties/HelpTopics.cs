namespace SelsaRen.Defrag.UI.Properties
{
    /// <summary>
    /// The help and product web pages the console's Help button and Resources tab open.
    /// </summary>
    internal static class HelpTopics
    {
        public const string KnowledgeBase = "http://knowledgebase.sqltools.example/category/defrag/";
        public const string ProductPage = "https://www.sqltools.example/sql-tools-defrag.aspx";
    }
}
