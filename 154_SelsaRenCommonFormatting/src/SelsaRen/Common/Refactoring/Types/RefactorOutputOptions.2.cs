using System;
namespace SelsaRen.Common.Refactoring.Types
{
    /// <summary>
    /// Specifies options for refactor output.
    /// </summary>
    [Flags]
    public enum RefactorOutputOptions
    {
        /// <summary>
        /// No checked option for refactor output.
        /// </summary>
        None = 0x0,

        /// <summary>
        /// Include a summary in script.
        /// </summary>
        IncludeSummaryInScript = 0x1,

        /// <summary>
        /// Include to-dos in text.
        /// </summary>
        ToDoInText = 0x2,

        /// <summary>
        /// All the options are checked.
        /// </summary>
        All = 0x3
    }
}
