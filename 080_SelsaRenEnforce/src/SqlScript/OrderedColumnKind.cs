namespace SelsaRen.Enforce.SqlScript
{
    /// <summary>
    /// kinds of grouped column.
    /// </summary>
    public enum OrderedColumnKind
    {
        /// <summary>
        /// ByColumnName
        /// </summary>
        ByColumnName = 0,
        /// <summary>
        /// ByNumber marks ordinal positions, such as ORDER BY 1.
        /// </summary>
        ByNumber,
        ByConstant
    }
}
