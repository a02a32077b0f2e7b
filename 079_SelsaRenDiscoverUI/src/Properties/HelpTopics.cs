namespace SelsaRen.Discover.UI.Properties
{
    /// <summary>
    /// The help and product web pages the Resources tab opens.
    /// </summary>
    internal static class HelpTopics
    {
        public const string KnowledgeBase = "http://knowledgebase.sqltools.example/category/discover/";
        public const string ProductPage = "https://www.sqltools.example/sql-tools-discover.aspx";
    }
}
