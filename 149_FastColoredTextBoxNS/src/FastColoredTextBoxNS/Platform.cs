namespace FastColoredTextBoxNS
{
    /// <summary> Platform types
    /// </summary>
    public enum Platform
    {
        /// <summary>
        /// x86
        /// </summary>
        X86,

        /// <summary>
        /// x64
        /// </summary>
        X64,

        /// <summary>
        /// Unrecognized CPU
        /// </summary>
        Unknown
    }
}
