namespace FastColoredTextBoxNS.Forms
{
    /// <summary> Specifies the search type.
    /// </summary>
    public enum FindReplaceSearchType
    {
        /// <summary> 
        /// Normal
        /// </summary>
        Normal = 0,

        /// <summary>
        /// Regular expression
        /// </summary>
        RegularExpression = 1,

        /// <summary>
        /// Wildcard (the pattern matching)
        /// </summary>
        Wildcard = 2,
    }
}
