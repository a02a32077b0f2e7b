namespace FastColoredTextBoxNS.Controls
{
    /// <summary>
    /// Look fo EndFoldingLine strategy
    /// </summary>
    public enum FindEndOfFoldingBlockStrategy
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
