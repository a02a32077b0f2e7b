namespace SelsaRen.Enforce.SqlServer
{
    /// <summary>
    /// Left is zero and is the default.
    /// </summary>
    public enum RangeType
    {
        /// <summary>
        /// Less
        /// </summary>
        Left = 0,
        /// <summary>
        /// Great or equal
        /// </summary>
        Right = 1
    }
}
