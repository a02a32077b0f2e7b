namespace FastColoredTextBoxNS
{
    /// <summary> Brace in Line flag
    /// </summary>
    public enum IndentMarker
    {
        /// <summary> No open or close brace
        /// </summary>
        None,

        /// <summary> Open { brace
        /// </summary>
        Increased,

        /// <summary> Close } brace
        /// </summary>
        Decreased
    }
}
