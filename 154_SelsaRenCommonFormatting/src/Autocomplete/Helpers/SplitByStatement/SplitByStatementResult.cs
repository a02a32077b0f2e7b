using Location = SelsaRen.Common.Formatting.SyntaxHighlighting.Location;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers.SplitByStatement
{
    /// <summary>
    /// Bounds of the statement text to analyze
    /// </summary>
    internal class SplitByStatementResult
    {
        public Location BeginLocation { get; set; }

        public Location EndLocation { get; set; }
    }
}
