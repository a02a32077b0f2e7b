namespace SelsaRen.Common.Formatting.Formatting.Enums
{
    /// <summary>
    /// Enum for describing case formatter type
    /// </summary>
    internal enum CaseType
    {
        /// <summary>
        /// Uppercase
        /// </summary>
        Upper = 0,

        /// <summary>
        /// Lowercase
        /// </summary>
        Lower,

        /// <summary>
        /// Proper case, applied through the terminal's camel conversion with no offset.
        /// </summary>
        Proper,

        /// <summary>
        /// Proper case with the formatter's configured offset passed to the camel conversion.
        /// </summary>
        ProperOffset,
        
        /// <summary>
        /// Camel case capitalized word, first character is always lowercase
        ///</summary>
        LowerCamelCase,

        /// <summary>
        /// Camel case capitalized word
        ///</summary>
        UpperCamelCase
    }
}
