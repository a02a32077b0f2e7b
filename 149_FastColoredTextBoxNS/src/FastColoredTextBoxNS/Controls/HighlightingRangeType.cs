namespace FastColoredTextBoxNS.Controls
{
    /// <summary>
    /// Specifying a text range for parsing
    /// </summary>
    public enum HighlightingRangeType
    {
        /// <summary>
        /// Changed range
        /// </summary>
        ChangedRange,

        /// <summary>
        /// Visible range
        /// </summary>
        VisibleRange,

        /// <summary>
        /// All text
        /// </summary>
        AllTextRange
    }
}
