namespace SelsaRen.Common.SCC.Enums
{
    /// <summary>
    /// File types.
    /// </summary>
    public enum FileType
    {
        /// <summary>
        /// Autodetect file type.
        /// </summary>
        Auto = 0x00000000,
        /// <summary>
        /// Textual diff.
        /// </summary>
        Text = 0x00000001,
        /// <summary>
        /// Binary diff is not available.
        /// </summary>
        Binary = 0x00000002
    }
}
