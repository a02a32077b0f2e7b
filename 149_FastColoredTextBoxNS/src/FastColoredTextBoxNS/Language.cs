namespace FastColoredTextBoxNS
{
    /// <summary> Code snippet language
    /// </summary>
    public enum Language
    {
        /// <summary> Custom language
        /// </summary>
        Custom,

        /// <summary> C# language
        /// </summary>
        CSharp,

        /// <summary> Visual Basic language
        /// </summary>
        VB,

        /// <summary> HyperText Markup Language
        /// </summary>
        HTML,

        /// <summary> Extensible Markup Language
        /// </summary>
        XML,

        /// <summary> Structured Query Language
        /// </summary>
        SQL,

        /// <summary> Hypertext Processor
        /// </summary>
        PHP,

        /// <summary> JavaScript
        /// </summary>
        JS,

        /// <summary> Lua scripting language
        /// </summary>
        Lua
    }
}
