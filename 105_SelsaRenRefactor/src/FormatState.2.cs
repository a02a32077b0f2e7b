namespace SelsaRen.Refactor
{
    /// <summary>
    /// Defines format states of SQL objects
    /// </summary>
    public enum FormatState
    {
        /// <summary>
        /// First member, so a default or unset value reads as not checked.
        /// </summary>
        NotChecked,             // 0
        Formatted,              // 1
        NotFormatted            // 2
    }
}
