namespace FastColoredTextBoxNS
{
    /// <summary> Code snippet manager compare result
    /// </summary>
    public enum CompareResult
    {
        /// <summary> Snippet is hidden and not visible
        /// </summary>
        Hidden,

        /// <summary> Snippet is visible
        /// </summary>
        Visible,

        /// <summary> Snippet is visible and selected
        /// </summary>
        VisibleAndSelected
    }
}
