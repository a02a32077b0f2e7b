namespace FastColoredTextBoxNS.Controls
{
    /// <summary>
    /// Highlight brackets strategy
    /// </summary>
    public enum BracketsHighlightStrategy
    {
        /// <summary>
        /// Strategy 1
        /// </summary>
        Strategy1,

        /// <summary>
        /// Strategy 2
        /// </summary>
        Strategy2
    }
}
