namespace SelsaRen.Monitor.Reporting.Expressions
{
    /// <summary>
    /// Provides an human-readable representation of XML strings. 
    /// </summary>
    public static class ReadableXml
    {
        public const string LessThanOrEqualTo = "≤";
        public const string GreaterThanOrEqualTo = "≥";
        public const char Precedes = '≺';
        public const char Succeeds = '≻';

        /// <summary>
        /// Converts the human-readable substitute characters back to their plain text form
        /// </summary>
        /// <param name="xmlString">XML string to be converted</param>
        /// <returns>Original XML string</returns>
        public static string ToPlainText(string xmlString)
        {
            // The two-character forms are replaced first; for the characters used here the order
            // does not change the result.
            return xmlString
                .Replace(LessThanOrEqualTo, "<=")
                .Replace(GreaterThanOrEqualTo, ">=")
                .Replace(Precedes, '<')
                .Replace(Succeeds, '>');
        }
    }
}
