namespace FastColoredTextBoxNS
{
    /// <summary>
    /// Visible state
    /// </summary>
    public enum VisibleState : byte
    {
        /// <summary>
        /// Visible state
        /// </summary>
        Visible,

        /// <summary>
        /// Line is visible, but it is start of invisible range (StartFoldingLine)
        /// </summary>
        StartOfHiddenBlock,

        /// <summary>
        /// Invisible
        /// </summary>
        Hidden
    }
}
