namespace SelsaRen.Monitor.Reporting.Helper
{
    /// <summary>
    /// Makes exceptions for titles to be concrete. default title is based on value which
    /// is changing. Replacing value with wait type, database name, etc...
    /// </summary>
    public static class TitleAdditionalOptionsConverter
    {
        /// <summary>
        /// Replaces words to replenish with real properties.
        /// x% with fragmentation - fragmentation index
        /// specific with wait type - wait statistics
        /// </summary>
        public static string ReplaceTitleWordsToAdditionalOptions(string title, string waitType, string fragmentation)
        {
            // Both replacements are plain substring replaces, so every occurrence is changed,
            // including "specific" inside longer words. Example: fragmentation "30" turns "x%
            // fragmented" into "30% fragmented".
            return title.Replace("specific", waitType).Replace("x%", fragmentation + "%");
        }
    }
}
